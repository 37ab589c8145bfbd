/*
 * Unity component that logs the persistent data path, device, graphics and machine details once on
 * Awake, then pumps the sTimer and sWorker dispatchers on each frame it is updated.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.
#pragma warning disable 0162 // unreachable code.
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0067 // event never invoked

[Serializable]
public class UtilityScript : MonoBehaviour {
		
	public virtual void Awake (){
		
		sLog.writeln("UtilityScript Awake");
		sLog.writeln( new string[]{"DataPath",Application.persistentDataPath} );
		
		// The deviceUniqueIdentifier logged here is the same value sUtility.uid starts from.
		sLog.writeln( new string[]{"SystemInfo",SystemInfo.deviceModel,SystemInfo.deviceName,SystemInfo.deviceUniqueIdentifier} );
		sLog.writeln( new object[]{"SystemInfo",SystemInfo.graphicsDeviceID,SystemInfo.graphicsDeviceName,SystemInfo.graphicsDeviceVersion} );
		sLog.writeln( new object[]{"SystemInfo",SystemInfo.graphicsDeviceVendor,SystemInfo.graphicsDeviceVendorID,} );
		
		sLog.writeln( new string[]{"Environment",System.Environment.MachineName,System.Environment.UserName} );
		}
		
		
	public virtual void Start (){
		sLog.writeln( "UtilityScript Start");
		}
	
	
	public virtual void Update (){
		// Timer dispatch runs before worker dispatch within each frame.
		sTimer.Dispatch();
		sWorker.dispatch();
		}
	public virtual void Main (){
		}

}
