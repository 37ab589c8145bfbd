/*
 * Serializable pair of an index and a cover GameObject, with the index starting at -1.
 */
using UnityEngine;

[System.Serializable]
public class cZoneCover
{
	public int iIndex;
	public GameObject objZoneCover;

	public cZoneCover() { iIndex = -1; }
}
