/*
 * Declares a behaviour component whose Awake, Start, Update and Main methods are all empty.
 */
using System;
using UnityEngine;

[Serializable]
public class GameMain : MonoBehaviour
{
	public void Awake() {}

	public void Start() {}

	public void Update() {}

	public void Main() {}

}
