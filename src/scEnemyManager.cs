/*
 * Holds the UFO's whole state in static fields and runs it as a state machine that Update steps
 * once per frame. The states are 0 idle, 1 warning flash, 3 pick a target, 4 fly toward it, 5
 * shake after a hit and 6 explode and reward; no state 2 is used. AppearUFO moves state 0 to 1 and
 * TouchUfo moves 4 to 5. Each hit costs one of three hit points, and at zero Move switches to 6.
 * Destroy resets the fields to state 0 and sets lResetTime for the next appearance.
 */
using System;
using UnityEngine;

[Serializable]
public static class scEnemyManager
{
	/// <summary>
	/// Set once Create has fired eEvent, which prevents a second spawn.
	/// </summary>
	public static bool bCreate;
	public static GameObject gUfoObj;
	public static GameObject gWarningObj;
	public static bool bVisible;
	public static bool bAppear;
	public static bool bDamage;
	public static bool bDestroy;
	public static bool bDir;
	public static float fTime;
	public static float fDamage;
	public static Vector3 vOldPos = new Vector3(0, 0, 0);
	public static int nHp = 3;
	public static int nState = 0;
	public static float fSpeed = 0.16f;
	public static EventMulticaster eEvent = new EventMulticaster();
	public static Vector3 vRandom = new Vector3(0, 0, 0);
	/// <summary>
	/// The time, as given by sGameDB.GetTime, at or after which the idle UFO may appear again.
	/// </summary>
	public static long lResetTime = 0;
    public static int nTarget = 0;
	public static void Create()
	{
		if (bCreate)
			return;
		// Listeners run before bCreate is set.
		eEvent.invoke();
		bCreate = true;
	}
	public static bool IsVisible()
	{
		return bVisible;
	}
	public static void TouchUfo()
	{
		// Touches count only during flight (state 4); while the UFO shakes, further touches are
		// ignored, so each shake takes exactly one hit.
		if (nState != 4)
			return;
		nState = 5;
		// Damage shakes around this saved position.
		vOldPos = gUfoObj.transform.localPosition;
	}
	public static void AppearUFO()
	{
		// bAppear stays set until Destroy clears it, so repeated calls during one appearance do
		// nothing.
		if (bAppear)
			return;
		bAppear = true;
		nState = 1;
		gWarningObj.gameObject.SetActiveRecursively(true);
		gUfoObj.transform.FindChild("ufo").gameObject.renderer.material.mainTexture = TMgr.Get("Zone/ufo");
		gUfoObj.gameObject.SetActiveRecursively(true);
		(gWarningObj.transform.FindChild("text").GetComponent("SpriteText") as SpriteText).text = scMultiLanguage.GetV("ufo");
	}
	public static int GetState()
	{
		return nState;
	}
	public static void Update()
	{
		switch (nState)
		{
			case 0:
				break;
			case 1:
				Init();
				break;
			case 3:
				FindTarget();
				break;
			case 4:
				Move();
				break;
			case 5:
				Damage();
				break;
			case 6:
				Destroy();
				break;
		}
	}
	public static void FindTarget()
	{
		vRandom = GetRandPos();
		nState = 4;
	}
	public static void Init()
	{
		fTime += Time.deltaTime;
		fDamage += Time.deltaTime;
		// The banner background alpha toggles between 1 and 0 every 0.1 s; after 2.6 s the banner
		// hides and targeting starts.
		if (fDamage > 0.1f)
		{
			bDir = !bDir;
			fDamage = 0;
			if (bDir)
			{
				Color c = gWarningObj.transform.FindChild("bg").renderer.material.color;
				c.a = 1.0f;
				gWarningObj.transform.FindChild("bg").renderer.material.color = c;
			}
			else
			{
				Color c = gWarningObj.transform.FindChild("bg").renderer.material.color;
				c.a = 0;
				gWarningObj.transform.FindChild("bg").renderer.material.color = c;
			}
		}
		if (fTime > 2.6f)
		{
			gWarningObj.gameObject.SetActiveRecursively(false);
			nState = 3;
			fTime = 0;
			bDir = false;
		}
	}
	public static void Move()
	{
		if (nHp <= 0)
		{
			nState = 6;
			return;
		}
		float fUfoX = gUfoObj.transform.localPosition.x;
		Vector2 ufoPos = new Vector2(fUfoX, gUfoObj.transform.localPosition.z);
		// Movement happens on the x/z plane, and the 2D vector's y holds world z.
		Vector2 target = new Vector2(vRandom.x, vRandom.z);
		Vector2 moveDir = target - ufoPos;
		moveDir.Normalize();
		float dis = Vector2.Distance(ufoPos, target);
		// Steps fSpeed (0.16) per frame, not scaled by deltaTime; once within 0.1 of the target, a
		// new target is picked.
		if (dis > 0.1f)
		{
			float fNewX = gUfoObj.transform.localPosition.x + moveDir.x * fSpeed;
			Vector3 tempPos = gUfoObj.transform.localPosition;
			tempPos.x = fNewX;
			gUfoObj.transform.localPosition = tempPos;
			float fNewZ = gUfoObj.transform.localPosition.z + moveDir.y * fSpeed;
			Vector3 tempPos2 = gUfoObj.transform.localPosition;
			tempPos2.z = fNewZ;
			gUfoObj.transform.localPosition = tempPos2;
		}
		else
		{
			nState = 3;
		}
	}
	public static void Damage()
	{
		// The first frame of state 5 only applies the hit: one point is lost and the texture
		// changes to ufo1 at 2 points left or ufo2 at 1.
		if (!bDamage)
		{
			bDamage = true;
			nHp--;
			fTime = 0;
			switch (nHp)
			{
				case 2:
					gUfoObj.transform.FindChild("ufo").gameObject.renderer.material.mainTexture = TMgr.Get("Zone/ufo1");
					break;
				case 1:
					gUfoObj.transform.FindChild("ufo").gameObject.renderer.material.mainTexture = TMgr.Get("Zone/ufo2");
					break;
			}
			return;
		}
		fTime += Time.deltaTime;
		fDamage += Time.deltaTime;
		// After 0.4 s the shake ends and a new target is chosen; if nHp has reached 0, the next
		// Move switches to state 6.
		if (fTime > 0.4f)
		{
			nState = 3;
			bDamage = false;
			fDamage = 0;
			fTime = 0;
			return;
		}
		if (fDamage > 0.02f)
		{
			// Every 0.02 s the UFO jumps 0.3 from vOldPos along a random x/z direction with a
			// random sign; offsets are always taken from the saved position, so it does not drift.
			float x = UnityEngine.Random.Range(0, 1.0f);
			float z = UnityEngine.Random.Range(0, 1.0f);
			Vector3 vDir = new Vector3(x, 0, z);
			vDir.Normalize();
			if (UnityEngine.Random.Range(0, 2) > 0)
			{
				gUfoObj.transform.localPosition = vOldPos + vDir * 0.3f;
			}
			else
			{
				gUfoObj.transform.localPosition = vOldPos - vDir * 0.3f;
			}
			fDamage = 0;
			bDir = !bDir;
		}
	}
	public static void Destroy()
	{
		EffectNode eNode1 = cEffectManager.GetNode(1);
		// The first call starts the effect and sets bDestroy. Later calls wait until effect node
		// 1's GetPlayTime returns nonzero, then grant the reward and reset.
		if (bDestroy)
		{
			fTime += Time.deltaTime;
			if (eNode1.GetPlayTime() != 0)
			{
				EffectSystem eS = (EffectSystem)GameObject.Find("MainObject").GetComponent("EffectSystem");
				string str = scGameSettingInfo.GetS("UFORewardSocial") + " " + scMultiLanguage.GetV("social");
				eS.AddText(gUfoObj.transform.position, new Vector2(0, 1), str, 1.2f, true);
				sGameDB.UFOReward();
				gUfoObj.gameObject.SetActiveRecursively(false);
				nState = 0;
				bDestroy = false;
				bAppear = false;
				fTime = 0;
				nHp = 3;
                // Next appearance is UFOResetPeriod times 60000, plus 1000 to 4000, after now; a
                // period of 5 gives 301000 to 304000. int.Parse throws if the setting is not an
                // integer.
                lResetTime = sGameDB.GetTime() + 60000 * int.Parse(scGameSettingInfo.GetS("UFOResetPeriod")) + UnityEngine.Random.Range(1, 5) * 1000;
				return;
			}
		}
		Vector3 vPos1 = gUfoObj.transform.localPosition;
		vPos1.z = vPos1.z + 1.0f;
		eNode1.SetScale(new Vector3(6.0f, 6.0f, 6.0f));
		eNode1.SetPos(vPos1);
		eNode1.Play();
		bDestroy = true;
		fTime = 0;
	}
	public static Vector3 GetRandPos()
	{
		int x = 0;
		int y = 0;
		int rand = UnityEngine.Random.Range(0, 8);
		if (rand == 0)
		{
			x = 0 - Screen.width / 10;
			y = 0 - Screen.height / 10;
		}
		else if (rand == 1)
		{
			x = Screen.width / 4;
			y = 0 - Screen.height / 10;
		}
		else if (rand == 2)
		{
			x = Screen.width + Screen.width / 10;
			y = 0 - Screen.height / 10;
		}
		else if (rand == 3)
		{
			x = 0 - Screen.width / 10;
			y = Screen.height / 4;
		}
		else if (rand == 4)
		{
			// Unlike the other seven cases, case 4 uses the exact corner (width, height) with no
			// 10% margin.
			x = Screen.width;
			y = Screen.height;
		}
		else if (rand == 5)
		{
			x = 0 - Screen.width / 10;
			y = Screen.height + Screen.height / 10;
		}
		else if (rand == 6)
		{
			x = Screen.width / 4;
			y = Screen.height + Screen.height / 10;
		}
		else if (rand == 7)
		{
			x = Screen.width + Screen.width / 10;
			y = Screen.height + Screen.height / 10;
		}
		Vector3 screenPos = new Vector3(x, y, 0);
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		float fRayX = ray.origin.x;
		// Unlike funcCreate's spawn point, the ray origin's x and z are used directly, with no
		// rotation or scaling.
		float fRayZ = ray.origin.z;
		return new Vector3(fRayX, -89, fRayZ);
	}
}
