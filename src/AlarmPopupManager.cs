/*
 * Queues popup requests and shows them one at a time through the PopupManager component on the
 * "HUDManager" object. On park load, AlarmPopupManager's callback runs Create, which looks up that
 * component and sets bUpdate. From then on, each frame drives scAlarmPopupMgr.Update. It waits
 * until the queue holds an entry and no popup is flagged as showing. After more than fPopupTime
 * seconds it sends the oldest node to SetPopupShareType, removes that node and sets bShowPopup.
 * Later entries stay queued until bShowPopup is set back to false.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;


[System.Serializable]
public class PopupNode : System.Object
{
	public int		iType				;
	public int		iDinoIndex			;
	public string	strRank				;
	public PopupNode()
	{
    }
	public virtual  void Init()
	{
		iType = 0;
		iDinoIndex = 0;
		strRank = string.Empty;
		return;
	}
	public virtual  void SetInfo( System.Object iT , System.Object iD , System.Object strR )
	{
		iType = RuntimeServices.UnboxInt32(iT);
		iDinoIndex = RuntimeServices.UnboxInt32(iD);
		// Keeps a string argument as it is and converts any other value to string through the Boo
		// runtime.
		strRank = (strR is string) ? (strR as string) : (string)RuntimeServices.Coerce(strR, typeof(string));
		return;
	}
}
[System.Serializable]
public static class scAlarmPopupMgr
{
	public static PopupManager							PopMgr				= null;
	/// <summary>
	/// Holds PopupNode entries in arrival order; index 0 is the next one shown.
	/// </summary>
	public static UnityScript.Lang.Array				apPopup				= new UnityScript.Lang.Array();
	public static float									fPopupTime			= 0.2f;
	public static float									fTime				;
	public static bool									bShowPopup			= false;
	public static bool									bUpdate				= false;
	public static  void Create()
	{
		PopMgr = (((GameObject)GameObject.Find("HUDManager")).GetComponent("PopupManager") as PopupManager);
		bUpdate = true;
		return;
	}
	public static  void AddPopup( int iType , int iDinoIndex , string strRank )
	{
		global::PopupNode obj = new global::PopupNode();
		obj.Init();
		obj.SetInfo(iType, iDinoIndex, strRank);
		apPopup.Add(obj);
	}
 	public static void Update()
	{
		// Time only accumulates while something is waiting and nothing is shown, so each popup's
		// delay starts fresh.
		if( apPopup.length < 1 || bShowPopup )
		{
			return;
		}
		fTime += Time.deltaTime;
		// At 60 fps (deltaTime about 0.0167), the strict comparison passes on the 13th frame.
		if( fTime > fPopupTime )
		{
			global::PopupNode obj = (apPopup[0] as global::PopupNode);
			PopMgr.SetPopupShareType(obj.iType, obj.iDinoIndex, obj.strRank);
			apPopup.Remove(obj);
			bShowPopup = true;
			fTime = 0;
		}
	}
}
[System.Serializable]
public class AlarmPopupManager : MonoBehaviour
{
	private class ParkLoadCallable : Boo.Lang.ICallable
	{
		public object Call( object[] args )
		{
			scAlarmPopupMgr.Create();
			return null;
		}
	}

	public AlarmPopupManager()
	{
	}

	public virtual void Start()
	{
		// Defers the HUD lookup until the park has loaded, so PopMgr is found before updates
		// begin.
		sGameEvent.onParkLoad.add( new ParkLoadCallable() );
		return;
	}
	
	public virtual void Update()
	{
		if( scAlarmPopupMgr.bUpdate )
		{
			scAlarmPopupMgr.Update();
		}
		return;
	}

	public virtual void Main()
	{
	}
}
