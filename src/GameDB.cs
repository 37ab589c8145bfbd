/*
 * Declares an empty serializable behaviour component; its Main method does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class GameDB : MonoBehaviour
{
	public void Main() {}

}
