/*
 * Publishes button and progress transforms and colors through a static instance assigned in Awake.
 */
using UnityEngine;

[System.Serializable]
public class BtnPrefabs : MonoBehaviour
{
	public static BtnPrefabs instance = null;

	public Transform btn;
	public Transform Progress;
	public Color[] colors;


	public string btnID = string.Empty;


	void Awake()
	{
		instance = this;
	}
}
