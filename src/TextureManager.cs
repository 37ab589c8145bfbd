/*
 * Empty MonoBehaviour component that declares no fields, methods or callbacks.
 */
using UnityEngine;
using System;

[Serializable]
public class TextureManager : MonoBehaviour{
	
}
