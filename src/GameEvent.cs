/*
 * Declares an empty serializable behaviour component whose Main method has no body.
 */
using System;
using UnityEngine;

[Serializable]
public class GameEvent : MonoBehaviour
{
	public void Main() {}

}
