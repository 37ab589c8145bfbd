/*
 * Spins a loading indicator: Update lowers the shared angle scLoadingRotate.vfRot at 30 degrees
 * per second and sets it as g_RTGO's Z rotation, and Start applies the stored angle once.
 */
using System;
using UnityEngine;

[Serializable]
public class GameLoadScene : MonoBehaviour
{
	public Texture2D[] g_RTex;
	protected int icurrentrt = 0;
	public GameObject g_RTGO;
	protected float vadddelta = 0;

	public void Start () {
		g_RTGO.transform.localRotation = Quaternion.Euler(0, 0, scLoadingRotate.vfRot);

	}

	public void Update ()
	{
		float deltaTime = Time.deltaTime;
		float rot = 30 * deltaTime;
		// A frame longer than a third of a second still steps only 10 degrees.
		if (10 < rot) { rot = 10; }
		scLoadingRotate.vfRot -= rot;
		if (0 > scLoadingRotate.vfRot) { scLoadingRotate.vfRot = 360; }

		g_RTGO.transform.localRotation = Quaternion.Euler(0, 0, scLoadingRotate.vfRot);
	}

	public void Main (){}
}
