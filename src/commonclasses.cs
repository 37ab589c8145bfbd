/*
 * Unity component whose Update and Main bodies are empty, so attaching it adds no per-frame
 * behaviour.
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
public class commonclasses : MonoBehaviour {
		
	public virtual void Update (){
		
		}
	public virtual void Main (){
		}

}
