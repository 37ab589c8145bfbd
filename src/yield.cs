/*
 * Downloads textures for WWW_Texture requests and polls them once per frame from
 * yieldScript.Update. Add starts a WWW only for a texture still in state None and marks it Ing.
 * Dispatch stores the texture with Done_S, or null with Done_F when the request reports an error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
public class cWWWTExtureLoader{
	public WWW vWWW;
	public WWW_Texture vtexture;
	
	}

[Serializable]
public static class scWWWTextureLoadManager{
	
	public static List<cWWWTExtureLoader> list = new List<cWWWTExtureLoader>();
	
	public static Boolean Add(WWW_Texture vtexture){
		if( eWWW_LOAD_STATE.None != vtexture.eState ) return false;
	
		cWWWTExtureLoader newclass = new cWWWTExtureLoader();
		newclass.vWWW = new WWW(vtexture.strUrl);
		newclass.vtexture = vtexture;
		vtexture.eState = eWWW_LOAD_STATE.Ing;
		list.Add(newclass);
		
		return false;			
		}
	
	public static void Dispatch(){
	
		cWWWTExtureLoader cwl;
		for(  int i=0; i<list.Count;i++){
			cwl = list[i] as cWWWTExtureLoader;
		
			if( cwl.vWWW.isDone) {
				if( null == cwl.vWWW.error ){
					cwl.vtexture.Img = cwl.vWWW.texture;
					cwl.vtexture.eState = eWWW_LOAD_STATE.Done_S;
				}
				else{
					cwl.vtexture.Img = null;
					cwl.vtexture.eState = eWWW_LOAD_STATE.Done_F;
				}		
				cwl.vWWW = null;
			
				// destory
				list.Remove(cwl);
				// Stops after one finished request, so at most one completes per frame and the
				// rest wait for later frames.
				break;
				}
			}
		}
	}

[Serializable]
public class yieldScript : MonoBehaviour {
		
		
	public virtual void Update (){
		scWWWTextureLoadManager.Dispatch();
		
		}
	public virtual void Main (){
		
		}

}
