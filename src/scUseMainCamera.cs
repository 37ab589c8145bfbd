/*
 * Keeps two camera bounding boxes on the x/z plane, a small one and a large one, grown by LimitSet
 * around each zone locker position, and keeps the main camera inside them. LimmitCheck snaps the
 * camera straight back into the large box, while LimitCheckS moves it toward the small box at up
 * to 7 units per second. Both shrink their box by a margin that grows with orthographic size. The
 * boxes only ever grow, so CameraClear must run before a new series of LimitSet calls.
 */
using System;
using UnityEngine;

[Serializable]
public static class scUseMainCamera
{
	public static float fCameraPowerLimit;
	/// <summary>
	/// Minimums start at 9999 and maximums at -9999, so the first LimitSet call replaces both; the
	/// S fields are the small box and the L fields the large, with y holding world z.
	/// </summary>
	public static Vector2 vSMin = new Vector2(9999, 9999);
	public static Vector2 vSMax = new Vector2(-9999, -9999);
	public static Vector2 vLMin = new Vector2(9999, 9999);
	public static Vector2 vLMax = new Vector2(-9999, -9999);
	public static float fMoveWeight = 10.0f / 11.0f;
	/// <summary>
	/// Half-widths and half-depths around each locker: 5 by 3.5 for the small box and 6 by 4.5 for
	/// the large.
	/// </summary>
	public static float fSLcx = 5.0f, fSLcy = 3.5f, fLLcx = 6.0f, fLLcy = 4.5f;
	public static void SetMoveWeight()
	{
		// Scales with zoom: orthographic size 3.85 gives a weight of 1, and 7.7 gives 2.
		fMoveWeight = Camera.main.orthographicSize / 3.85f;
	}
	public static float GetMoveWeight()
	{
		return fMoveWeight;
	}
	public static void CameraClear()
	{
		fSLcx = 5.0f; fSLcy = 3.5f; fLLcx = 6.0f; fLLcy = 4.5f;
		vSMin = new Vector2(9999, 9999);
		vSMax = new Vector2(-9999, -9999);
		vLMin = new Vector2(9999, 9999);
		vLMax = new Vector2(-9999, -9999);
		fMoveWeight = 10.0f / 11.0f;
	}
	public static void LimitSet(cZoneLocker vZoneLocker)
	{
		// A locker at x 10, z 4 after CameraClear gives a small box of x 5..15, z 0.5..7.5 and a
		// large box of x 4..16, z -0.5..8.5.
		if (vSMin.x > vZoneLocker.vPos.x - fSLcx)
			vSMin.x = vZoneLocker.vPos.x - fSLcx;
		if (vSMax.x < vZoneLocker.vPos.x + fSLcx)
			vSMax.x = vZoneLocker.vPos.x + fSLcx;
		if (vSMin.y > vZoneLocker.vPos.z - fSLcy)
			vSMin.y = vZoneLocker.vPos.z - fSLcy;
		if (vSMax.y < vZoneLocker.vPos.z + fSLcy)
			vSMax.y = vZoneLocker.vPos.z + fSLcy;
		if (vLMin.x > vZoneLocker.vPos.x - fLLcx)
			vLMin.x = vZoneLocker.vPos.x - fLLcx;
		if (vLMax.x < vZoneLocker.vPos.x + fLLcx)
			vLMax.x = vZoneLocker.vPos.x + fLLcx;
		// Half the large box's width, from its x bounds only; with x 4..16 it is 6.
		fCameraPowerLimit = (vLMax.x - vLMin.x) * 0.5f;
		if (vLMin.y > vZoneLocker.vPos.z - fLLcy)
			vLMin.y = vZoneLocker.vPos.z - fLLcy;
		if (vLMax.y < vZoneLocker.vPos.z + fLLcy)
			vLMax.y = vZoneLocker.vPos.z + fLLcy;
	}
	public static bool LimmitCheckNoneMove(bool bAccDelta)
	{
		// Records a zero move in both delta buffers, which pulls the averaged drag toward zero,
		// then clamps; the clamp result is discarded and false returned.
		scAccTouchDelta.AddX(0);
		scAccTouchDelta.AddY(0);
		LimmitCheck(bAccDelta);
		return false;
	}
	public static bool LimitCheckS()
	{
		bool bSmall = false;
		// The margin is orthographic size minus 3.5, truncated to int, and halved for z; size 6.2
		// gives 2 on x and 1 on z, and any size below 4.5 gives 0 on x.
		int SLimit = (int)(Camera.main.orthographicSize - 3.5f);
		int SLimit2 = (int)((Camera.main.orthographicSize - 3.5f) * 0.5f);
		if (vSMin.x + SLimit > Camera.main.transform.position.x)
		{
			bSmall = true;
			// Moves toward the edge by up to 7 units per second; when the edge is nearer than this
			// frame's step, the camera lands exactly on it instead.
			if (vSMin.x + SLimit < Camera.main.transform.position.x + 7.0f * Time.deltaTime)
			{
				float f = vSMin.x + SLimit;
				Vector3 tempPos = Camera.main.transform.position;
				tempPos.x = f;
				Camera.main.transform.position = tempPos;
			}
			else
			{
				float f = Camera.main.transform.position.x + 7.0f * Time.deltaTime;
				Vector3 tempPos = Camera.main.transform.position;
				tempPos.x = f;
				Camera.main.transform.position = tempPos;
			}
		}
		else if (vSMax.x - SLimit < Camera.main.transform.position.x)
		{
			bSmall = true;
			if (vSMax.x - SLimit > Camera.main.transform.position.x - 7.0f * Time.deltaTime)
			{
				float f = vSMax.x - SLimit;
				Vector3 tempPos = Camera.main.transform.position;
				tempPos.x = f;
				Camera.main.transform.position = tempPos;
			}
			else
			{
				float f = Camera.main.transform.position.x - 7.0f * Time.deltaTime;
				Vector3 tempPos = Camera.main.transform.position;
				tempPos.x = f;
				Camera.main.transform.position = tempPos;
			}
		}
		if (vSMin.y + SLimit2 > Camera.main.transform.position.z)
		{
			bSmall = true;
			if (vSMin.y + SLimit2 < Camera.main.transform.position.z + 7.0f * Time.deltaTime)
			{
				float f = vSMin.y + SLimit2;
				Vector3 tempPos = Camera.main.transform.position;
				tempPos.z = f;
				Camera.main.transform.position = tempPos;
			}
			else
			{
				float f = Camera.main.transform.position.z + 7.0f * Time.deltaTime;
				Vector3 tempPos = Camera.main.transform.position;
				tempPos.z = f;
				Camera.main.transform.position = tempPos;
			}
		}
		else if (vSMax.y - SLimit2 < Camera.main.transform.position.z)
		{
			bSmall = true;
			if (vSMax.y - SLimit2 > Camera.main.transform.position.z - 7.0f * Time.deltaTime)
			{
				float f = vSMax.y - SLimit2;
				Vector3 tempPos = Camera.main.transform.position;
				tempPos.z = f;
				Camera.main.transform.position = tempPos;
			}
			else
			{
				float f = Camera.main.transform.position.z - 7.0f * Time.deltaTime;
				Vector3 tempPos = Camera.main.transform.position;
				tempPos.z = f;
				Camera.main.transform.position = tempPos;
			}
		}
		// Returns false whether or not the camera moved.
		return false;
	}
	public static bool LimmitCheck(bool bAccDelta)
	{
		bool bCheck = false;
		int SLimit = (int)(Camera.main.orthographicSize - 3.5f);
		int SLimit2 = (int)((Camera.main.orthographicSize - 3.5f) * 0.5f);
		// A hard clamp with no easing, checked separately on x and z; the result is true if either
		// axis was moved.
		if (vLMin.x + SLimit > Camera.main.transform.position.x)
		{
			bCheck = true;
			float f = vLMin.x + SLimit;
			Vector3 tempPos = Camera.main.transform.position;
			tempPos.x = f;
			Camera.main.transform.position = tempPos;
		}
		else if (vLMax.x - SLimit < Camera.main.transform.position.x)
		{
			bCheck = true;
			float f = vLMax.x - SLimit;
			Vector3 tempPos = Camera.main.transform.position;
			tempPos.x = f;
			Camera.main.transform.position = tempPos;
		}
		if (vLMin.y + SLimit2 > Camera.main.transform.position.z)
		{
			bCheck = true;
			float f = vLMin.y + SLimit2;
			Vector3 tempPos = Camera.main.transform.position;
			tempPos.z = f;
			Camera.main.transform.position = tempPos;
		}
		else if (vLMax.y - SLimit2 < Camera.main.transform.position.z)
		{
			bCheck = true;
			float f = vLMax.y - SLimit2;
			Vector3 tempPos = Camera.main.transform.position;
			tempPos.z = f;
			Camera.main.transform.position = tempPos;
		}
		return bCheck;
	}
}
