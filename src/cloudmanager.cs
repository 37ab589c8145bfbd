/*
 * Spawns cloud objects around the main camera and animates them each frame. Update adds at most
 * one cloud every 2 seconds while fewer than 16 exist, and stores its random speed, lifetime and
 * size bounds in a cCloudIns held in arCos. It then drifts each cloud along x, fades it in and
 * out, and pulses its scale. SetZumRate sets the zoom factor that scales every cloud's opacity.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Random = UnityEngine.Random;
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.
#pragma warning disable 0162 // unreachable code.
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0067 // event never invoked

/// <summary>
/// Per-cloud animation state. fDeathAlpha starts at 1 but birth alpha starts at 0, so a new cloud
/// fades in from transparent.
/// </summary>
[Serializable]
public class cCloudIns{
	
	public GameObject vgo;
	public Renderer vvoR;
	public Vector3 vVel;
	public float fLife;
	
	public Vector2 vSizeVec2;
	public Boolean bDirAdd;
	public float fCSize;
	
	public Boolean bBirth;
	public float fBirthAlpha;
	
	public float vfaLifeTime;

	public Boolean bDeath;
	public float fDeathAlpha;
	
	public cCloudIns(){
		vVel = new Vector3(0,0,0);
		vSizeVec2 = new Vector2(1,1);
		bDirAdd=true;
		fCSize=1;
		bBirth = true;
		fDeathAlpha = 1;
		}
	}

[Serializable]
public class cloudmanager : MonoBehaviour {
	public GameObject co_base00;
	public GameObject co_base01;
	
	/// <summary>
	/// Starts above the 2-second threshold, so the first cloud spawns on the first Update.
	/// </summary>
	public float fAddDelta = 8;
	public UnityScript.Lang.Array arCos = new UnityScript.Lang.Array();
	
	public float fzr = 1;
		
	public virtual void SetZumRate (float vfzr){
		fzr = vfzr;
		}
	
	
	public virtual void Start (){
		}
	
	
	public virtual void Update (){
		float dlt = Time.deltaTime;
		fAddDelta += dlt;
		
		cCloudIns cci=null;
		if( 2 < fAddDelta && arCos.length < 16){
			fAddDelta = 0;
		
			// create 
			float x = Camera.main.transform.position.x;
			// Integer Range excludes its maximum, so the offset runs from -18 to just under 18
			// units on each axis.
			x += Random.Range(-18000,18000) * 0.001f ;
			float z = Camera.main.transform.position.z;
			z += Random.Range(-18000,18000) * 0.001f ;
			Vector3 vpos = new Vector3( x,
						-80,
						z
						); 

			int rnd = Random.Range(0,10);
			GameObject go = null;
			// rnd is 0 to 9, so values 6 to 9 (four in ten) pick co_base00 and the rest pick
			// co_base01.
			if( 5 < rnd) 
				go = (GameObject)Instantiate(co_base00
					,vpos
					,Quaternion.identity);
			else
				go = (GameObject)Instantiate(co_base01
					,vpos
					,Quaternion.identity);
			
			cci = new cCloudIns();
			
			cci.vgo = go;
			cci.vvoR = go.transform.FindChild("view").renderer;
			cci.vVel.x = Random.Range(100,300) * 0.001f;
			cci.fLife = Random.Range(1500,2000) * 0.01f;
			
			float small = Random.Range(500,750) * 0.001f;
			// This uses the float Range, so the large bound lies within one unit above small. For
			// example, small 0.6 gives 0.6 to 1.6.
			float slgr = Random.Range(small*1000,small*1000 + 1000) * 0.001f;
			cci.vSizeVec2.x = small;
			cci.vSizeVec2.y = slgr;
			
			int slt = Random.Range(0,100);
			if( 50 < slt)
				cci.fCSize = small;
			else 
				cci.fCSize = slgr;
			
			cci.bDirAdd = true;
			
			arCos.Add(cci);
			}
			
		for( int i=0;i < arCos.length;i++){
			cci = arCos[i] as cCloudIns;
			
			if( cci == null )continue;
			
			// move
			float x =cci.vgo.transform.localPosition.x + cci.vVel.x * dlt;
			Vector3 tpos = cci.vgo.transform.localPosition;
			tpos.x=x;
			cci.vgo.transform.localPosition = tpos;

			// life
			cci.vfaLifeTime = cci.vfaLifeTime + dlt;
			// Lifetime is 15 to 19.99 s. After that, fDeathAlpha drops by 0.6 per second, so the
			// fade-out takes about 1.7 s.
			if( cci.fLife < cci.vfaLifeTime) cci.bDeath=true;
			
			if( cci.bDeath ){
				cci.fDeathAlpha = cci.fDeathAlpha - 0.6f * dlt;
				if( 0>= cci.fDeathAlpha ){
					cci.bDeath = false;

					Destroy(cci.vgo);
					arCos.Remove(cci);
					// Leaves the loop after a removal so the index does not run over the shifted
					// array; the remaining clouds are updated again next frame.
					break;
					}
				}
			if( cci.bBirth ){
				cci.fBirthAlpha = cci.fBirthAlpha + 0.6f * dlt;
				if( 1<= cci.fBirthAlpha) cci.bBirth=false;
				}
			
			// At the default fzr of 1 the factor is 0, so clouds are invisible. With fzr 2 and
			// both alphas at 1, the alpha is 0.4.
			float loalpha = cci.fDeathAlpha * cci.fBirthAlpha * ((fzr-1) * 0.4f);
			Color cr = cci.vvoR.material.color;
			cr.a = loalpha;
			cci.vvoR.material.color = cr;
				
			if( cci.bDirAdd ){
				// Grows by 0.005 per second up to the large bound, then shrinks by 0.002 per
				// second down to the small bound, and repeats.
				cci.fCSize = cci.fCSize + dlt * 0.005f;
				if( cci.fCSize > cci.vSizeVec2.y ){
					cci.fCSize = cci.vSizeVec2.y;
					cci.bDirAdd = false;
					}
				}
			else{
				cci.fCSize = cci.fCSize - dlt * 0.002f;
				if( cci.fCSize < cci.vSizeVec2.x ){
					cci.fCSize = cci.vSizeVec2.x;
					cci.bDirAdd = true;
					}
				}
			
			cci.vgo.transform.localScale=new Vector3(cci.fCSize,cci.fCSize,cci.fCSize);
			}
		}
		
	public virtual void Main (){
		}

}
