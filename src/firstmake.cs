/*
 * Shows the loading object at start. When SetLoading is called while that object is active, it
 * hides it, activates the HUD object and calls CreateHUDAfter.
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
public class firstmake : MonoBehaviour {
	public GameObject vlsgo;
	
	public HUDScript HUDMgr;
	
	public virtual void Start (){
		// HUDMgr is found by object name here, so SetLoading must not run before Start.
		HUDMgr = (HUDScript)GameObject.Find("HUDManager").GetComponent("HUDScript");
		vlsgo.SetActiveRecursively(true);
		
		}
	public virtual void SetLoading (){
		bool active = true;
		if( active == vlsgo.active){
			vlsgo.SetActiveRecursively(false);
			HUDMgr.GetHUD().gameObject.SetActiveRecursively(true);
			HUDMgr.CreateHUDAfter();
			}
		}
	
	public virtual void Update (){
	}
	public virtual void Main (){
		
		}

}
