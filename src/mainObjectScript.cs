/*
 * Drives the main park view. It turns mouse and touch input on an 80×80 node grid into panning,
 * zooming, taps and object placement. It also keeps the on-screen objects, NPCs, zone covers and
 * trash in step with the game model. Update runs GameStart once, which adds this class's handlers
 * to the scGameModel and sGameEvent lists, so model changes arrive as calls to ArrangeObjectView,
 * NpcArrange, ZoneLockerOpen and the rest. Each frame Update refreshes the placement cursor, moves
 * and animates NPCs, toggles reward markers and steps object animations. The input handlers turn a
 * screen point into a node index, record the picked collider or node on press and act on release
 * according to the mode in sc_iBase_Move_Sel_Nei, sharing the pick, cursor and touch-mode fields
 * across frames.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class MainObjectScript : MonoBehaviour
{
	public Texture2D sc_NoneTexture;
	public Camera cUiCamera;
	public GameObject ArrangeObject;
	public GameObject ArrangeObjectUI;
	public GameObject ArrangeObjectViewPlane;
	public GameObject ArrangeObjectViewDino;
	public GameObject ArrangeObjectLoading;
	public GameObject DinoCageObject;
	
	/// <summary>
	/// Readonly node-use markers set only in the constructor: ZoneLock is -1 and Cage is 1, while
	/// None is never assigned and so keeps the default 0.
	/// </summary>
	protected readonly int final_TypeNodeUse_ZoneLock;
	protected readonly int final_TypeNodeUse_None;
	protected readonly int final_TypeNodeUse_Cage;
	
	/// <summary>
	/// Trash prefabs indexed by the iUseTrash argument of AddTrashDetail; AddTrash uses indexes 0
	/// through 7.
	/// </summary>
	public GameObject[] sc_TrahchModel;
	public GameObject sc_Prefab_NpcModel;
	protected int sc_iUseNpcCount;
	public HUDScript comHud;
	/// <summary>
	/// Static, so it is shared by every instance and GameStart runs once per process; Update sets
	/// it before calling GameStart.
	/// </summary>
	protected static bool sc_Started;
	
	/// <summary>
	/// Bounds for the main camera's orthographic size. fCameraPower is clamped to them first and
	/// then to scUseMainCamera.fCameraPowerLimit.
	/// </summary>
	public static float final_fCameraPowerMin = 3.5f;
	public static float final_fCameraPowerMax = 38.5f;
	/// <summary>
	/// Current orthographic size of the main camera; a smaller value shows fewer nodes. ZumRateSet
	/// receives this value divided by final_fCameraPowerMin.
	/// </summary>
	protected float fCameraPower = 5.0f;
	
	/// <summary>
	/// Receives the drag distance text when a touch drag cancels a pick in InputProcessTouch.
	/// </summary>
	public GUIText sc_guitestText;
	
	public GameObject sc_ZoneCoverModel;
	public GameObject sc_ZoneNotUseModel;
	protected cZoneCover[] sc_cZoneCovers;
	/// <summary>
	/// Frame time cached by Update before NpcProcess runs; ArrangeObjectMoveInputProcess also reads
	/// it for edge scrolling.
	/// </summary>
	protected float sf_DeltaTime;
	
	public Texture2D[] g_CageRankTexteres;
	/// <summary>
	/// Sixteen textures for each road table index from 4000 to 4004, filled in GameStart and
	/// indexed by the 4-bit neighbour mask built in ArrangeObjectTexture_Road.
	/// </summary>
	protected Texture2D[] g_RoadTextures4000;
	protected Texture2D[] g_RoadTextures4001;
	protected Texture2D[] g_RoadTextures4002;
	protected Texture2D[] g_RoadTextures4003;
	protected Texture2D[] g_RoadTextures4004;
	
	public GameObject Prefab_RewardText;
	
	public ButtonManagerScript com;
	/// <summary>
	/// Table index of the object shown on the placement cursor, or -1. Update passes it to
	/// ArrangeObjectChangeTexture every frame, and ArrangeObjectHide resets it.
	/// </summary>
	public int g_ObjInfoIndexForCurror;
	public EffectSystem vEffectSystem;
	/// <summary>
	/// Delegate wrappers around this class's handlers. They are built once in the constructor and
	/// added to the model and event lists in GameStart.
	/// </summary>
	public CompilerGenerated.bo onGameLogicReward;
	public CompilerGenerated.bp funcNpcDeArrange;
	public CompilerGenerated.bq funcNpcArrange;
	public CompilerGenerated.bj funcReservationZoneOpen;
	/// <summary>
	/// Trash objects turned white when their zone opens. DestroyAllWhiteTrash destroys them and
	/// replaces this array with an empty one.
	/// </summary>
	public UnityScript.Lang.Array aWhiteTrash;
	public CompilerGenerated.br funcZoneLockerOpen;
	public CompilerGenerated.bj funcZoneLockerAdd;
	public CompilerGenerated.bj funcNotUseAdd;
	public CompilerGenerated.bs funcObjectRankSet;
	/// <summary>
	/// Picture cache keyed by the full request URL. ObjectNeighbor reads it, and its download
	/// callback adds to it.
	/// </summary>
	public Hashtable vFaceBookPics;
	public CompilerGenerated.bt fObjTexSet;
	public CompilerGenerated.bs funcArrangeObject;
	public CompilerGenerated.bs funcDeleteObject;
	protected PopupManager g_PopMgr;
	/// <summary>
	/// Interaction mode read by every release handler: 0 runs NomarModeDo, 1 MoveModeStart, 2
	/// SellModeDo and 3 NeighborModeDo. Mode 3 also hides opener arrows and skips trash and reward
	/// taps. ChangeBaseMoveSel sets it.
	/// </summary>
	protected int sc_iBase_Move_Sel_Nei;
	protected bool sc_bLastTouched;
	/// <summary>
	/// Touch count from the previous InputProcessTouch call. 0 marks the first frame of a new
	/// touch, and 1 on a frame with no touches marks a single-finger release.
	/// </summary>
	protected int sc_iLastTouchCount;
	protected Ray sc_vUiCaemraRay;
	protected RaycastHit sc_vHit;
	protected GameObject sc_vUiTouchObject;
	/// <summary>
	/// Node index under the pointer from the latest input call; each input handler writes it.
	/// </summary>
	protected int sc_iLastUseNodeIndex;
	protected int sc_iTouchMod;
	protected GameObject sc_vRealGameUiTouchObject;
	/// <summary>
	/// Finger distance in pixels from the previous two-finger frame, used for pinch zoom.
	/// </summary>
	protected float sc_fLastTouch0to1Size;
	/// <summary>
	/// 0 means a drag pans the camera and 1 means it moves the placement cursor. ArrangeObjCreate
	/// and MoveModeStart set it to 1, and it returns to 0 when placement ends.
	/// </summary>
	protected int sc_iGameTouchMode;
	/// <summary>
	/// Table index of the object being placed or moved.
	/// </summary>
	protected int sc_iArrangeObjInfoIndex;
	/// <summary>
	/// Node the placement cursor sits on; confirming with arrangeok_ui places or drops the object
	/// here.
	/// </summary>
	protected int sc_iLastArrargementNodeIndex;
	/// <summary>
	/// Rotation flag of the cursor, passed to ObjectArrange or ObjectReArrangeDo on confirm.
	/// </summary>
	protected bool sc_bCurrentCurrorRot;
	/// <summary>
	/// True while an existing object has been lifted by MoveModeStart and has not yet been dropped
	/// or returned.
	/// </summary>
	protected bool sc_bMoveSelect;
	protected int sc_iMoveSelectNode;
	protected int sc_iMoveObjArrangeInfoIndex;
	protected bool sc_bMoveObjRot;
	protected int sc_iMoveObjBaseYear;
	protected int sc_iMoveObjBaseDay;
	protected int sc_iMoveObjBaseTime;
	protected int sc_iMoveObjBaseMinute;
	protected int sc_iMoveObjBaseSecond;
	protected bool sc_bTouchedLock0;
	protected int sc_iJustArrangeObjectIndex;
	/// <summary>
	/// Accumulates frame time for the reward-marker pass in Update. It starts at 10000, so the very
	/// first frame runs that pass.
	/// </summary>
	protected float sc_faccMoneyCheckTick;
	protected int g_iLastPopupState;
	protected bool _bTickTokDeltaAdd;
	protected Ray _vRay;
	protected RaycastHit _vHit;
	protected GameObject _PickObjectMainCamera;
	protected GameObject _PickLastObjectMainCamera;
	/// <summary>
	/// Node pressed on button down, or -1. It is cleared when the pointer reaches another node, so
	/// only a press and release on the same node acts.
	/// </summary>
	protected int _SelectedNode;
	protected int _iUseMouseLeftButton;
	/// <summary>
	/// Pointer position from the previous frame, used for mouse drag deltas.
	/// </summary>
	protected Vector3 _iLastMousePos;
	/// <summary>
	/// Set by InputProcessMouse2 when a second, different collider is pressed in mode 1; it enables
	/// the CheckPicking camera drag.
	/// </summary>
	protected bool bSelectObj;
	/// <summary>
	/// Grid-space point recorded for that drag and moved by CheckPicking.
	/// </summary>
	protected Vector2 vSelPos;
	protected cArrangeObject _PickArrangeObj;
	/// <summary>
	/// World x and doubled world z of the ray origin at press time. The touch handler measures drag
	/// distance from this point.
	/// </summary>
	public Vector2 g_vPickVertor2;
	/// <summary>
	/// Occupancy of the 100 cells (10×10) of one zone while AddTrash scatters trash, so two pieces
	/// never share a cell.
	/// </summary>
	protected bool[] aiTrashACV;
	/// <summary>
	/// Binds each handler into its delegate once, so GameStart adds these same instances to the
	/// event lists. Index fields start at -1, which every method here reads as none.
	/// </summary>
	public MainObjectScript() {
		final_TypeNodeUse_ZoneLock = -1;
		final_TypeNodeUse_Cage = 1;
		fCameraPower = 5;
		g_ObjInfoIndexForCurror = -1;
		onGameLogicReward = new CompilerGenerated.bo(GameLogicReward);
		funcNpcDeArrange = new CompilerGenerated.bp(NpcDeArrange);
		funcNpcArrange = new CompilerGenerated.bq(NpcArrange);
		funcReservationZoneOpen = new CompilerGenerated.bj(ReservationZoneOpen);
		aWhiteTrash = new UnityScript.Lang.Array();
		funcZoneLockerOpen = new CompilerGenerated.br(ZoneLockerOpen);
		funcZoneLockerAdd = new CompilerGenerated.bj(ZoneLockerAdd);
		funcNotUseAdd = new CompilerGenerated.bj(ZoneNotUseAdd);
		funcObjectRankSet = new CompilerGenerated.bs(ObjectRankSet);
		vFaceBookPics = new Hashtable();
		fObjTexSet = new CompilerGenerated.bt(ObjectTextureSet);
		funcArrangeObject = new CompilerGenerated.bs(ArrangeObjectView);
		funcDeleteObject = new CompilerGenerated.bs(DeleteObjectView);
		sc_iLastUseNodeIndex = -1;
		sc_iTouchMod = -1;
		sc_iArrangeObjInfoIndex = -1;
		sc_iLastArrargementNodeIndex = -1;
		sc_iMoveSelectNode = -1;
		sc_iMoveObjArrangeInfoIndex = -1;
		sc_iJustArrangeObjectIndex = -1;
		sc_faccMoneyCheckTick = 10000f;
		g_iLastPopupState = -1;
		_SelectedNode = -1;
		_iLastMousePos = new Vector3(0f, 0f, 0f);
		vSelPos = new Vector2(0f, 0f);
		g_vPickVertor2 = new Vector2(0f, 0f);
		aiTrashACV = new bool[100];
	}
	public virtual void DestroyGameObject (GameObject v) {
		Destroy(v);
	}
	/// <summary>
	/// Marks a locked zone next to a zone that has just opened. Its cover drops to half alpha and,
	/// outside mode 3, one ZoneOpener child is activated: idir 0 shows ZoneOpener01, 1 shows 00, 2
	/// shows 03 and 3 shows 02. ZoneLockerOpen passes 0 for zone +8, 1 for -8, 2 for +1, 3 for -1
	/// and -1 for diagonals, which only change the alpha. Only locked zones with bContentCheck
	/// change.
	/// </summary>
	public virtual void ZoneOpenAround (int iIndex, int idir) {
		cZoneLocker vZoneLocker = scGameModel.GetZoneLocker(iIndex);
		if (vZoneLocker.bLock && vZoneLocker != null && vZoneLocker.bLock && vZoneLocker.bContentCheck) {
			float fAlpha = 0.5f;
			// The 0.5 alpha is also the marker ServerLoadAddTrash tests to find zones like this
			// one.
			Color vColor = vZoneLocker.ViewObject.transform.FindChild("view_zonecover").renderer.material.color;
			vColor.a = fAlpha;
			vZoneLocker.ViewObject.transform.FindChild("view_zonecover").renderer.material.color = vColor;
			if (3 != sc_iBase_Move_Sel_Nei) {
				if (0 == idir) {
					vZoneLocker.ViewObject.transform.FindChild("ZoneOpener01").gameObject.active = true;
				} else if (1 == idir) {
					vZoneLocker.ViewObject.transform.FindChild("ZoneOpener00").gameObject.active = true;
				} else if (2 == idir) {
					vZoneLocker.ViewObject.transform.FindChild("ZoneOpener03").gameObject.active = true;
				} else if (3 == idir) {
					vZoneLocker.ViewObject.transform.FindChild("ZoneOpener02").gameObject.active = true;
				}
			}
		}
	}
	/// <summary>
	/// Gives trash to each zone whose cover was dimmed to 0.5 alpha by ZoneOpenAround and has none
	/// yet. bAddTrash keeps a zone from being filled twice. The loop covers the 64 zones of the 8×8
	/// zone grid.
	/// </summary>
	public virtual void ServerLoadAddTrash () {
		cZoneLocker vZoneLocker = null;
		for (int iZone = 0; iZone < 64; iZone++) {
			vZoneLocker = scGameModel.GetZoneLocker(iZone);
			// Opened zones have no ViewObject, because ZoneLockerOpen clears it.
			if (null == vZoneLocker.ViewObject) {
				continue;
			}
			if (0.5f != vZoneLocker.ViewObject.transform.FindChild("view_zonecover").renderer.material.color.a) {
				continue;
			}
			if (vZoneLocker.bAddTrash) {
				continue;
			}
			
			// AddTrashDetail appends every new trash object for this zone to this array.
			vZoneLocker.avTrash = new UnityScript.Lang.Array();
			vZoneLocker.bAddTrash = true;
			AddTrash(iZone);
		}
	}
	/// <summary>
	/// ToBool skips entries that convert to false, such as null ones.
	/// </summary>
	public virtual void DestroyAllWhiteTrash () {
		for (int i = 0; i < aWhiteTrash.length; i++) {
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(aWhiteTrash[i])) {
				Destroy(aWhiteTrash[i] as UnityEngine.Object);
			}
		}
		// A fresh array replaces the old one, so references to destroyed objects are not kept.
		aWhiteTrash = new UnityScript.Lang.Array();
	}
	/// <summary>
	/// Shows a picture frame on an object for its favor id. The value -2 leaves the frame hidden,
	/// -1 shows an empty frame, and any other id loads that user's picture. The picture comes from
	/// the cache when present, otherwise from an async download. fnTouchNeighbor hides the frame
	/// again.
	/// </summary>
	public virtual void ObjectNeighbor (cArrangeObject vao) {
		long llMyFaceBook = sGameDB.GetItemFavor(vao.iItemId);
		if (-2 == llMyFaceBook) return;
		GameObject vPicFrame = vao.ViewObject.transform.FindChild("picframe").gameObject;
		vPicFrame.renderer.enabled = true;
		vPicFrame.collider.enabled = true;
		GameObject vPicUser = vPicFrame.transform.FindChild("picuser").gameObject;
		vPicUser.renderer.enabled = true;
		if (-1 == llMyFaceBook) return;
		// The full URL string is also the cache key.
		string szFacebookTex = "http://graph.facebook.com/" + llMyFaceBook.ToString() + "/picture";
		Texture2D vTexture1 = vFaceBookPics[szFacebookTex] as Texture2D;
		if (vTexture1) {
			vPicUser.renderer.material.mainTexture = vTexture1;
		} else {
			// The callback receives its targets through the argument array rather than captured
			// locals: index 0 is the picture object, 1 the cache and 2 the key.
			WWW wwwAsync = scPackageSystem.AsyncWWW(szFacebookTex, new ArgCallback((UnityScript.Lang.Array)(System.Array)new object[] {
						vPicUser, 
						vFaceBookPics, 
						szFacebookTex
					}, new CompilerGenerated.bz((UnityScript.Lang.Array args, object www) => {
						WWW wwwAsyncTex = www as WWW;
						// Only a finished download larger than 550 bytes is applied. Anything else
						// leaves the frame without a picture and adds nothing to the cache.
						if (wwwAsyncTex.isDone && 550 < wwwAsyncTex.size) {
							GameObject vPicUserObject = args[0] as GameObject;
							vPicUserObject.renderer.material.mainTexture = wwwAsyncTex.texture;
							Hashtable vHashtableFaceBookPics = args[1] as Hashtable;
							string szFacebookTexArgs = args[2] as string;
							// Another download for the same key may have finished first, and
							// Hashtable.Add throws on a duplicate key.
							if (null == vHashtableFaceBookPics[szFacebookTexArgs]) {
								vHashtableFaceBookPics.Add(szFacebookTexArgs, wwwAsyncTex.texture);
							}
						}
					})));
		}
	}
	/// <summary>
	/// For iKind 4, picks one of 16 textures according to which grid neighbours hold a road of the
	/// same family. The bits are 1 for node+80, 2 for node-1, 4 for node+1 and 8 for node-80.
	/// Tables 4000 and 4001 join each other; 4002, 4003 and 4004 each join only themselves.
	/// Example: matching neighbours at +1 and -80 give 4|8 = 12. Returns true only for kind 4.
	/// </summary>
	public virtual bool ArrangeObjectTexture_Road (cArrangeObject UseObject, cArrangeObjectInfo vArrangeInfo, bool bPoint) {
		int ret_bool = 0;
		if (4 == vArrangeInfo.iKind) {
			int iLogicRoad = 0;
			cArrangeObject vArrangeObjectEx = null;
			cArrangeObjectInfo vArrangeInfoEx = null;
			cNode vNodeEx = null;
			// Roads show no loading sprite; their texture comes from the road arrays loaded in
			// GameStart.
			UseObject.vLoadingRenderer.enabled = false;
			bool bSame = false;
			// 6320 is the first node of the last row (79×80), so node+80 exists only below it.
			if (UseObject.iArrangeNodeIndex < 6320) {
				bSame = false;
				vNodeEx = scGameModel.GetNode(UseObject.iArrangeNodeIndex + 80);
				if (-1 != vNodeEx.iArrangeIndex) {
					vArrangeObjectEx = scGameModel.GetArrangeObject(vNodeEx.iArrangeIndex);
					if ((4000 == UseObject.iArrangeObjTableIndex || 4001 == UseObject.iArrangeObjTableIndex) && (4000 == vArrangeObjectEx.iArrangeObjTableIndex || 4001 == vArrangeObjectEx.iArrangeObjTableIndex)) {
						bSame = true;
					} else if (4002 == UseObject.iArrangeObjTableIndex && 4002 == vArrangeObjectEx.iArrangeObjTableIndex) {
						bSame = true;
					} else if (4003 == UseObject.iArrangeObjTableIndex && 4003 == vArrangeObjectEx.iArrangeObjTableIndex) {
						bSame = true;
					} else if (4004 == UseObject.iArrangeObjTableIndex && 4004 == vArrangeObjectEx.iArrangeObjTableIndex) {
						bSame = true;
					}
					
					// Only a call with bPoint true recomputes its neighbours, and they are called
					// with false, so recursion stops after one level.
					if (bSame) {
						iLogicRoad |= 1;
						if (bPoint) {
							vArrangeInfoEx = scDataTable.GetArrangeObjectInfo(vArrangeObjectEx.iArrangeObjTableIndex);
							ArrangeObjectTexture_Road(vArrangeObjectEx, vArrangeInfoEx, false);
						}
					}
				}
			}
			
			int mod = 0;
			// Column 0 has no left neighbour; node-1 from there would be the end of the previous
			// row.
			mod = UseObject.iArrangeNodeIndex % 80;
			if (0 != mod) {
				bSame = false;
				vNodeEx = scGameModel.GetNode(UseObject.iArrangeNodeIndex - 1);
				if (-1 != vNodeEx.iArrangeIndex) {
					vArrangeObjectEx = scGameModel.GetArrangeObject(vNodeEx.iArrangeIndex);
					vArrangeObjectEx = scGameModel.GetArrangeObject(vNodeEx.iArrangeIndex);
					if ((4000 == UseObject.iArrangeObjTableIndex || 4001 == UseObject.iArrangeObjTableIndex) && (4000 == vArrangeObjectEx.iArrangeObjTableIndex || 4001 == vArrangeObjectEx.iArrangeObjTableIndex)) {
						bSame = true;
					} else if (4002 == UseObject.iArrangeObjTableIndex && 4002 == vArrangeObjectEx.iArrangeObjTableIndex) {
						bSame = true;
					} else if (4003 == UseObject.iArrangeObjTableIndex && 4003 == vArrangeObjectEx.iArrangeObjTableIndex) {
						bSame = true;
					} else if (4004 == UseObject.iArrangeObjTableIndex && 4004 == vArrangeObjectEx.iArrangeObjTableIndex) {
						bSame = true;
					}
					
					if (bSame) {
						iLogicRoad |= 2;
						if (bPoint) {
							vArrangeInfoEx = scDataTable.GetArrangeObjectInfo(vArrangeObjectEx.iArrangeObjTableIndex);
							ArrangeObjectTexture_Road(vArrangeObjectEx, vArrangeInfoEx, false);
						}
					}
				}
			}
			
			// The last column, where (index+1)%80 is 0, has no right neighbour.
			mod = (UseObject.iArrangeNodeIndex + 1) % 80;
			if (0 != mod) {
				bSame = false;
				vNodeEx = scGameModel.GetNode(UseObject.iArrangeNodeIndex + 1);
				if (-1 != vNodeEx.iArrangeIndex) {
					vArrangeObjectEx = scGameModel.GetArrangeObject(vNodeEx.iArrangeIndex);
					if ((4000 == UseObject.iArrangeObjTableIndex || 4001 == UseObject.iArrangeObjTableIndex) && (4000 == vArrangeObjectEx.iArrangeObjTableIndex || 4001 == vArrangeObjectEx.iArrangeObjTableIndex)) {
						bSame = true;
					} else if (4002 == UseObject.iArrangeObjTableIndex && 4002 == vArrangeObjectEx.iArrangeObjTableIndex) {
						bSame = true;
					} else if (4003 == UseObject.iArrangeObjTableIndex && 4003 == vArrangeObjectEx.iArrangeObjTableIndex) {
						bSame = true;
					} else if (4004 == UseObject.iArrangeObjTableIndex && 4004 == vArrangeObjectEx.iArrangeObjTableIndex) {
						bSame = true;
					}
					
					if (bSame) {
						iLogicRoad |= 4;
						if (bPoint) {
							vArrangeInfoEx = scDataTable.GetArrangeObjectInfo(vArrangeObjectEx.iArrangeObjTableIndex);
							ArrangeObjectTexture_Road(vArrangeObjectEx, vArrangeInfoEx, false);
						}
					}
				}
			}
			
			// Row 0 (nodes 0 to 79) has no node-80.
			if (79 < UseObject.iArrangeNodeIndex) {
				bSame = false;
				vNodeEx = scGameModel.GetNode(UseObject.iArrangeNodeIndex - 80);
				if (-1 != vNodeEx.iArrangeIndex) {
					vArrangeObjectEx = scGameModel.GetArrangeObject(vNodeEx.iArrangeIndex);
					if ((4000 == UseObject.iArrangeObjTableIndex || 4001 == UseObject.iArrangeObjTableIndex) && (4000 == vArrangeObjectEx.iArrangeObjTableIndex || 4001 == vArrangeObjectEx.iArrangeObjTableIndex)) {
						bSame = true;
					} else if (4002 == UseObject.iArrangeObjTableIndex && 4002 == vArrangeObjectEx.iArrangeObjTableIndex) {
						bSame = true;
					} else if (4003 == UseObject.iArrangeObjTableIndex && 4003 == vArrangeObjectEx.iArrangeObjTableIndex) {
						bSame = true;
					} else if (4004 == UseObject.iArrangeObjTableIndex && 4004 == vArrangeObjectEx.iArrangeObjTableIndex) {
						bSame = true;
					}
					
					if (bSame) {
						iLogicRoad |= 8;
						if (bPoint) {
							vArrangeInfoEx = scDataTable.GetArrangeObjectInfo(vArrangeObjectEx.iArrangeObjTableIndex);
							ArrangeObjectTexture_Road(vArrangeObjectEx, vArrangeInfoEx, false);
						}
					}
				}
			}
			
			// iLogicRoad ranges from 0 to 15, matching the 16 entries loaded per table index.
			if (4000 == UseObject.iArrangeObjTableIndex) {
				UseObject.ViewObjectRender.material.mainTexture = g_RoadTextures4000[iLogicRoad];
			} else if (4001 == UseObject.iArrangeObjTableIndex) {
				UseObject.ViewObjectRender.material.mainTexture = g_RoadTextures4001[iLogicRoad];
			} else if (4002 == UseObject.iArrangeObjTableIndex) {
				UseObject.ViewObjectRender.material.mainTexture = g_RoadTextures4002[iLogicRoad];
			} else if (4003 == UseObject.iArrangeObjTableIndex) {
				UseObject.ViewObjectRender.material.mainTexture = g_RoadTextures4003[iLogicRoad];
			} else if (4004 == UseObject.iArrangeObjTableIndex) {
				UseObject.ViewObjectRender.material.mainTexture = g_RoadTextures4004[iLogicRoad];
			}
			
			ret_bool = 1;
		} else {
			ret_bool = 0;
		}
		
		return (ret_bool != 0);
	}
	public virtual void Awake () {
	}
	/// <summary>
	/// One-time setup, run by Update on the first frame with no popup rendering. Settings, g and
	/// the Android helper are initialised first. This class's handlers are then added to the
	/// scGameModel and sGameEvent lists before scDataTable and scGameModel are initialised. Finally
	/// it caches the HUDManager and MainObject components, hides the cursor, fills the five road
	/// texture arrays and loads the tutorial, quest and fly tables.
	/// </summary>
	public virtual void GameStart () {
		
		scGameSettingInfo.init();
		g.Init();
		
		scAndroidJava.init();
		((AndroidJavaObject)scAndroidJava.GetClass()).CallStatic("g_DelNotiAll", new object[0]);
		scPackageSystem.SetSeed(g.DevCfg.version);
		scGameSettingInfo.init2();
		g.DevCfg.init2();
		scGameModel.eNpcArrange.add(funcNpcArrange);
		scGameModel.eNpcDeArrange.add(funcNpcDeArrange);
		scGameModel.eZoneLockerAdd.add(funcZoneLockerAdd);
		scGameModel.eZoneNotUseAdd.add(funcNotUseAdd);
		scGameModel.eZoneLockerOpen.add(funcZoneLockerOpen);
		scGameModel.efnReservationZoneOpen.add(funcReservationZoneOpen);
		scGameModel.eObjectRankSet.add(funcObjectRankSet);
		sGameEvent.onGameLogicReward.add(onGameLogicReward);
		sGameEvent.onGameLogicArrangeObj.add(funcArrangeObject);
		sGameEvent.onGameLogicDeArrangeObj.add(funcDeleteObject);
		
		
		// Update reads com to hold input during the battle tutorial; it is also used for sounds
		// and store or hybrid cards.
		com = (ButtonManagerScript)GameObject.Find("HUDManager").GetComponent("ButtonManagerScript");
		
		scDataTable.init_yield();
		scDataTable.init();
		scDataTable.SetNoneTexture(sc_NoneTexture);
		scGameModel.init();
		
		scAccTouchDelta.Clear();
		
		
		// Applies the starting size of 5.
		Camera.main.orthographicSize = fCameraPower;
		ArrangeObjectUI.transform.localScale = new Vector3(1f, 1f, 1f);
		// Hides the placement cursor and colours its plane green until a placement begins.
		ArrangeObjectHide();
		ArrangeObjectColor(true);
		vEffectSystem = (EffectSystem)GameObject.Find("MainObject").GetComponent("EffectSystem");
		g_PopMgr = (PopupManager)GameObject.Find("HUDManager").GetComponent("PopupManager");
		string szTexName = String.Empty;
		g_RoadTextures4000 = new Texture2D[16];
		g_RoadTextures4001 = new Texture2D[16];
		g_RoadTextures4002 = new Texture2D[16];
		g_RoadTextures4003 = new Texture2D[16];
		g_RoadTextures4004 = new Texture2D[16];
		// Each name ends in the mask value 0 to 15; for example, table 4000 with mask 12 uses
		// road/road12.
		for (int i = 0; i < 16; i++) {
			szTexName = "road/road" + i;
			g_RoadTextures4000[i] = TMgr.Get(szTexName);
			szTexName = "road/2road" + i;
			g_RoadTextures4001[i] = TMgr.Get(szTexName);
			szTexName = "road/3road" + i;
			g_RoadTextures4002[i] = TMgr.Get(szTexName);
			szTexName = "road/rockeka" + i;
			g_RoadTextures4003[i] = TMgr.Get(szTexName);
			szTexName = "road/woodeka" + i;
			g_RoadTextures4004[i] = TMgr.Get(szTexName);
		}
		comHud = (HUDScript)GameObject.Find("HUDManager").GetComponent("HUDScript");
		
		ArrangeObjectHide();
		
		scTutorial.m_PopMgr = (PopupManager)GameObject.Find("HUDManager").GetComponent("PopupManager");
		scTutorial.m_HUDMgr = (HUDScript)GameObject.Find("HUDManager").GetComponent("HUDScript");
		scTutorial.LoadTable();
		
		scQuestMgr.Create(scTutorial.m_HUDMgr);
		
		scFlyManager.LoadTable();
		
		g.Start();
	}
	/// <summary>
	/// Per-frame driver. While PopupManager reports a UI render, the main camera's culling mask is
	/// 0 and nothing else runs. Otherwise the mask goes back to 1, which is layer 0 only. GameStart
	/// runs on the first such frame, then the update lists run, and the rest of the frame is
	/// skipped during the battle tutorial.
	/// </summary>
	public virtual void Update () {
		if (g_PopMgr && g_PopMgr.UIRenderCheck()) {
			if (0 != Camera.mainCamera.cullingMask) {
				Camera.mainCamera.cullingMask = 0;
			}
			
		} else {
			if (0 == Camera.mainCamera.cullingMask) {
				Camera.mainCamera.cullingMask = 1;
			}
			
			if (!sc_Started) {
				sc_Started = true;
				GameStart();
			}
			
			// onUpdate listeners and g.Update run before the battle tutorial check, so they keep
			// running during it.
			sGameEvent.onUpdate.invoke();
			g.Update();
			if (com && ButtonManagerScript.bBattleTutorial) {
				return;
			}
			
			// Escape runs the model's alarm check and calls SetProcessOffVisible on the
			// PopupManager under HUDManager.
			if (Input.GetKeyUp(KeyCode.Escape)) {
				scGameModel.AlarmCheck();
				PopupManager vPopupManager = (PopupManager)GameObject.Find("HUDManager").GetComponent("PopupManager");
				if (vPopupManager) {
					vPopupManager.SetProcessOffVisible();
				}
			}
			
			// NpcProcess and edge scrolling read this cached value.
			sf_DeltaTime = Time.deltaTime;
			// Refreshed every frame, so the cursor sprite appears as soon as its texture finishes
			// loading.
			ArrangeObjectChangeTexture(g_ObjInfoIndexForCurror);
			NpcProcess();
			float fDeltaTime = Time.deltaTime;
			sc_faccMoneyCheckTick += fDeltaTime;
			bool bMoneyCheck = false;
			if (-1 < sc_faccMoneyCheckTick) {
				sc_faccMoneyCheckTick = 0;
				bMoneyCheck = true;
			}
			
			// Reward markers on kinds 0 and 1 become visible and tappable once sGameDB's time
			// reaches the item's reward time, and are hidden before that. Mode 3 skips this pass.
			if (bMoneyCheck && 3 != sc_iBase_Move_Sel_Nei) {
				cArrangeObjectInfo vArrangeObjectInfo = null;
				int iCount = scGameModel.GetArrangeObjCount();
				for (int i = 0; i < iCount; i++) {
					cArrangeObject vArrangeObject = scGameModel.GetArrangeObject(i);
					if (null != vArrangeObject) {
						vArrangeObjectInfo = scDataTable.GetArrangeObjectInfo(vArrangeObject.iArrangeObjTableIndex);
						if (0 == vArrangeObjectInfo.iKind || 1 == vArrangeObjectInfo.iKind) {
							GameObject vViewReward = vArrangeObject.ViewObject.transform.FindChild("dino_reward").gameObject;
							long llRewardTime = sGameDB.GetRewardTime(vArrangeObject.iItemId);
							if (sGameDB.GetTime() >= llRewardTime) {
								vViewReward.renderer.enabled = true;
								vViewReward.collider.enabled = true;
							} else {
								vViewReward.renderer.enabled = false;
								vViewReward.collider.enabled = false;
							}
						}
					}
				}
			}
			
			// Texture pass over every non-road object: it swaps in frame 0 once that frame has
			// loaded, then steps any animation.
			int iObjCount = scGameModel.GetArrangeObjCount();
			for (int i = 0; i < iObjCount; i++) {
				cArrangeObject vArrangeObject = scGameModel.GetArrangeObject(i);
				if (null == vArrangeObject) {
					continue;
				}
				
				cArrangeObjectInfo vArrangeObjectInfo = scDataTable.GetArrangeObjectInfo(vArrangeObject.iArrangeObjTableIndex);
				if (4 == vArrangeObjectInfo.iKind) {
					continue;
				}
				
				// Objects still showing the placeholder wait for frame 0. Until it has loaded, the
				// view is hidden, the loading sprite shows and animation is skipped.
				if (sc_NoneTexture == vArrangeObject.ViewObjectRender.material.mainTexture) {
					if (-1 != vArrangeObjectInfo.iLoadTexture && vArrangeObjectInfo.bTextureLoaded[0] && null != vArrangeObjectInfo.tTextures[0]) {
						vArrangeObject.ViewObjectRender.enabled = true;
						vArrangeObject.ViewObjectRender.material.mainTexture = vArrangeObjectInfo.tTextures[0];
					} else {
						vArrangeObject.ViewObjectRender.enabled = false;
						vArrangeObject.vLoadingRenderer.enabled = true;
						continue;
					}
				}
				
				vArrangeObject.vLoadingRenderer.enabled = false;
				// iAniMoveType 2 never animates; 0 plays the frames forward once, and 1 plays
				// forward and then back.
				if (2 == vArrangeObjectInfo.iAniMoveType) {
					continue;
				}
				
				// Only infos whose iLoadTexture is 2 animate.
				if (2 == vArrangeObjectInfo.iLoadTexture) {
					if (vArrangeObject.bAniUse) {
						vArrangeObject.fAccAniTime += fDeltaTime;
						if (0 == vArrangeObjectInfo.iAniMoveType) {
							// Reaching the frame count ends a one-way play and rewinds to frame 0
							// before a frame is shown.
							if (vArrangeObjectInfo.iTextureCount <= vArrangeObject.iCurrentAniIndex) {
								vArrangeObject.iCurrentAniIndex = 0;
								vArrangeObject.bAniUse = false;
							}
							
							vArrangeObject.ViewObjectRender.material.mainTexture = vArrangeObjectInfo.tTextures[vArrangeObject.iCurrentAniIndex];
							// A frame lasts 0.33×fAniSpeed seconds; with fAniSpeed 1 it advances
							// after more than 0.33 s.
							if (0.33f * vArrangeObjectInfo.fAniSpeed < vArrangeObject.fAccAniTime) {
								vArrangeObject.fAccAniTime = 0;
								vArrangeObject.iCurrentAniIndex += 1;
							}
						}
						
						if (1 == vArrangeObjectInfo.iAniMoveType) {
							vArrangeObject.ViewObjectRender.material.mainTexture = vArrangeObjectInfo.tTextures[vArrangeObject.iCurrentAniIndex];
							// With bAniPMMode true the play runs forward. At the end the index
							// clamps to the last frame and the direction flips. Running backward,
							// reaching frame 0 ends the play and sets the direction forward again
							// for next time.
							if (vArrangeObject.bAniPMMode) {
								if (0.33f * vArrangeObjectInfo.fAniSpeed < vArrangeObject.fAccAniTime) {
									vArrangeObject.fAccAniTime = 0;
									vArrangeObject.iCurrentAniIndex += 1;
								}
								
								if (vArrangeObjectInfo.iTextureCount <= vArrangeObject.iCurrentAniIndex) {
									vArrangeObject.iCurrentAniIndex = vArrangeObjectInfo.iTextureCount - 1;
									vArrangeObject.bAniPMMode = false;
								}
								
							} else if (!vArrangeObject.bAniPMMode) {
								if (0.33f * vArrangeObjectInfo.fAniSpeed < vArrangeObject.fAccAniTime) {
									vArrangeObject.fAccAniTime = 0;
									vArrangeObject.iCurrentAniIndex -= 1;
								}
								
								if (0 >= vArrangeObject.iCurrentAniIndex) {
									vArrangeObject.iCurrentAniIndex = 0;
									vArrangeObject.bAniPMMode = true;
									vArrangeObject.bAniUse = false;
								}
							}
						}
						
					} else {
						// While idle, a new random delay between fAniReStart and fAniReStart+30 is
						// drawn every frame and compared with the time since the last play, so
						// restarts come at irregular intervals.
						vArrangeObject.fCurrentAniStart += fDeltaTime;
						float RandomAniStart = UnityEngine.Random.Range(vArrangeObjectInfo.fAniReStart, vArrangeObjectInfo.fAniReStart + 30f);
						if (RandomAniStart < vArrangeObject.fCurrentAniStart) {
							vArrangeObject.bAniUse = true;
							vArrangeObject.fCurrentAniStart = 0f;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Switches an NPC to its skill action (iNpcAction 1), restarts its skill animation and starts
	/// the animation of the object on iNode. iNode arrives boxed and is unboxed as an int;
	/// NpcProcess passes the cage node the NPC was facing.
	/// </summary>
	public virtual void NpcNewAction (cNpcObject vNpcObject, object iNode) {
		vNpcObject.iNpcAction = 1;
		vNpcObject.iCurrentSkillPlayCount = 0;
		vNpcObject.iCurrentAniIndex = 0;
		vNpcObject.fAccAniTime = 0f;
		cNode aNpcNode = scGameModel.GetNode(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(iNode));
		// When no object is found, only the NPC changes.
		cArrangeObject vNpcArangeObject = scGameModel.GetArrangeObject(aNpcNode.iArrangeIndex);
		if (null != vNpcArangeObject) {
			vNpcArangeObject.bAniUse = true;
		}
	}
	/// <summary>
	/// Moves and animates every NPC. The quadrant of vDir sets the sprite rotation and iDir, which
	/// also decides the next grid step: iDir 0 is +1, 1 is +80, 2 is -1 and 3 is -80. Boundary
	/// values go to the first matching test, so vDir (0,0) counts as iDir 0. A walking NPC heads
	/// for iNpcMoveDestination and picks a new node when it arrives.
	/// </summary>
	public virtual void NpcProcess () {
		int iNpcCount = scGameModel.GetNpcObjectCount();
		for (int i = 0; i < iNpcCount; i++) {
			cNpcObject vNpcObject = scGameModel.GetNpcObject(i);
			if (null == vNpcObject) {
				continue;
			}
			
			cNpcInfo vNpcInfo = scDataTable.GetNpcInfo(vNpcObject.iInfoIndex);
			vNpcObject.faccSkillGenTime += sf_DeltaTime;
			int iDir = 0;
			if (0 <= vNpcObject.vDir.x && 0 <= vNpcObject.vDir.y) {
				vNpcObject.rForAniNpcRender.transform.rotation = Quaternion.Euler(270f, 180f, 0f);
				iDir = 0;
			} else if (0 >= vNpcObject.vDir.x && 0 <= vNpcObject.vDir.y) {
				vNpcObject.rForAniNpcRender.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
				iDir = 1;
			} else if (0 >= vNpcObject.vDir.x && 0 >= vNpcObject.vDir.y) {
				vNpcObject.rForAniNpcRender.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
				iDir = 2;
			} else if (0 <= vNpcObject.vDir.x && 0 >= vNpcObject.vDir.y) {
				vNpcObject.rForAniNpcRender.transform.rotation = Quaternion.Euler(270f, 180f, 0f);
				iDir = 3;
			}
			
			// During a skill the skill timer is held at 0, so only walking time counts toward
			// iSkillDelay.
			if (1 == vNpcObject.iNpcAction) {
				vNpcObject.faccSkillGenTime = 0;
			} else if (0 == vNpcObject.iNpcAction) {
				// Offset to the destination node's origin, measured before this frame's step.
				float iGoalPosx = scGameModel.GetNode(vNpcObject.iNpcMoveDestination).fOriginx - vNpcObject.gNpcObject.transform.position.x;
				float iGoalPosy = scGameModel.GetNode(vNpcObject.iNpcMoveDestination).fOriginy - vNpcObject.gNpcObject.transform.position.z;
				Vector2 vGoalv = new Vector2(iGoalPosx, iGoalPosy);
				Vector2 vOriginv = new Vector2(0f, 0f);
				float fdis = Vector2.Distance(vGoalv, vOriginv);
				vGoalv.Normalize();
				vNpcObject.vDir = vGoalv;
				Vector3 vNpcPos = vNpcObject.gNpcObject.transform.position;
				// Speed is 0.3 world units per second along the normalized direction, applied to x
				// and z separately.
				vNpcPos.x += vGoalv.x * sf_DeltaTime * 0.3f;
				vNpcObject.gNpcObject.transform.position = vNpcPos;
				vNpcPos = vNpcObject.gNpcObject.transform.position;
				vNpcPos.z += vGoalv.y * sf_DeltaTime * 0.3f;
				vNpcObject.gNpcObject.transform.position = vNpcPos;
				// Depth value y = -90 - 0.001×(x²+z²); at x 10 and z 20 it gives -90.5.
				// NpcArrange, AddTrashDetail and ArrangeObjectView use the same formula.
				float fAddZOrder = Vector2.SqrMagnitude(new Vector2(vNpcObject.gNpcObject.transform.position.x, vNpcObject.gNpcObject.transform.position.z)) * 0.001f;
				vNpcPos = vNpcObject.gNpcObject.transform.position;
				vNpcPos.y = -90 - fAddZOrder;
				vNpcObject.gNpcObject.transform.position = vNpcPos;
				bool bSkillEnable = false;
				if (vNpcInfo.iSkillDelay < vNpcObject.faccSkillGenTime) {
					bSkillEnable = true;
				}
				
				// Arrived. Random.Range(0,100) yields 0 to 99, so values above 10 (89 of 100)
				// first try to keep going straight.
				if (fdis < 0.01f) {
					int Forutin = UnityEngine.Random.Range(0, 100);
					bool bMoveDetail = false;
					int pos_x = 3;
					if (10 < Forutin) {
						if (0 <= vNpcObject.vDir.x && 0 <= vNpcObject.vDir.y) {
							// EnableNpcMove returns 0 for a free node and 2 for a cage. A cage
							// starts a skill only when bSkillEnable is set; otherwise the turn
							// logic below runs.
							pos_x = EnableNpcMove(vNpcObject.iNpcMoveDestination, 1);
							if (0 == pos_x) {
								bMoveDetail = true;
								vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
								vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination + 1;
							} else if (2 == pos_x) {
								if (bSkillEnable) {
									bMoveDetail = true;
									NpcNewAction(vNpcObject, vNpcObject.iNpcMoveDestination + 1);
								}
							}
							
						} else if (0 >= vNpcObject.vDir.x && 0 <= vNpcObject.vDir.y) {
							pos_x = EnableNpcMove(vNpcObject.iNpcMoveDestination, 80);
							if (0 == pos_x) {
								bMoveDetail = true;
								vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
								vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination + 80;
							} else if (2 == pos_x) {
								if (bSkillEnable) {
									bMoveDetail = true;
									NpcNewAction(vNpcObject, vNpcObject.iNpcMoveDestination + 80);
								}
							}
							
						} else if (0 >= vNpcObject.vDir.x && 0 >= vNpcObject.vDir.y) {
							pos_x = EnableNpcMove(vNpcObject.iNpcMoveDestination, -1);
							if (0 == pos_x) {
								bMoveDetail = true;
								vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
								vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination - 1;
							} else if (2 == pos_x) {
								if (bSkillEnable) {
									bMoveDetail = true;
									NpcNewAction(vNpcObject, vNpcObject.iNpcMoveDestination - 1);
								}
							}
							
						} else if (0 <= vNpcObject.vDir.x && 0 >= vNpcObject.vDir.y) {
							pos_x = EnableNpcMove(vNpcObject.iNpcMoveDestination, -80);
							if (0 == pos_x) {
								bMoveDetail = true;
								vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
								vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination - 80;
							} else if (2 == pos_x) {
								if (bSkillEnable) {
									bMoveDetail = true;
									NpcNewAction(vNpcObject, vNpcObject.iNpcMoveDestination - 80);
								}
							}
						}
					}
					
					// When there is no straight step, a coin flip picks one of two fixed orders
					// for trying the other three directions. If every test fails, the destination
					// is unchanged and fdis stays below 0.01, so the choice is retried next frame.
					if (!bMoveDetail) {
						Forutin = UnityEngine.Random.Range(0, 2);
						bool Mov_success = true;
						if (1 == Forutin) {
							Mov_success = false;
						}
						
						if (0 <= vNpcObject.vDir.x && 0 <= vNpcObject.vDir.y) {
							if (Mov_success) {
								if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, 80)) {
									bMoveDetail = true;
									vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
									vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination + 80;
								} else if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, -1)) {
									bMoveDetail = true;
									vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
									vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination - 1;
								} else if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, -80)) {
									bMoveDetail = true;
									vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
									vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination - 80;
								}
								
							} else if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, -80)) {
								bMoveDetail = true;
								vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
								vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination - 80;
							} else if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, -1)) {
								bMoveDetail = true;
								vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
								vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination - 1;
							} else if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, 80)) {
								bMoveDetail = true;
								vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
								vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination + 80;
							}
							
						} else if (0 >= vNpcObject.vDir.x && 0 <= vNpcObject.vDir.y) {
							if (Mov_success) {
								if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, -1)) {
									bMoveDetail = true;
									vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
									vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination - 1;
								} else if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, -80)) {
									bMoveDetail = true;
									vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
									vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination - 80;
								} else if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, 1)) {
									bMoveDetail = true;
									vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
									vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination + 1;
								}
								
							} else if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, 1)) {
								bMoveDetail = true;
								vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
								vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination + 1;
							} else if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, -80)) {
								bMoveDetail = true;
								vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
								vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination - 80;
							} else if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, -1)) {
								bMoveDetail = true;
								vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
								vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination - 1;
							}
							
						} else if (0 >= vNpcObject.vDir.x && 0 >= vNpcObject.vDir.y) {
							if (Mov_success) {
								if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, -80)) {
									bMoveDetail = true;
									vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
									vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination - 80;
								} else if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, 1)) {
									bMoveDetail = true;
									vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
									vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination + 1;
								} else if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, 80)) {
									bMoveDetail = true;
									vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
									vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination + 80;
								}
								
							} else if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, 80)) {
								bMoveDetail = true;
								vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
								vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination + 80;
							} else if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, 1)) {
								bMoveDetail = true;
								vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
								vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination + 1;
							} else if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, -80)) {
								bMoveDetail = true;
								vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
								vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination - 80;
							}
							
						} else if (0 <= vNpcObject.vDir.x && 0 >= vNpcObject.vDir.y) {
							if (Mov_success) {
								if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, 1)) {
									bMoveDetail = true;
									vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
									vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination + 1;
								} else if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, 80)) {
									bMoveDetail = true;
									vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
									vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination + 80;
								} else if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, -1)) {
									bMoveDetail = true;
									vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
									vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination - 1;
								}
								
							} else if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, -1)) {
								bMoveDetail = true;
								vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
								vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination - 1;
							} else if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, 80)) {
								bMoveDetail = true;
								vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
								vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination + 80;
							} else if (0 == EnableNpcMove(vNpcObject.iNpcMoveDestination, 1)) {
								bMoveDetail = true;
								vNpcObject.iNpcMoveCurrent = vNpcObject.iNpcMoveDestination;
								vNpcObject.iNpcMoveDestination = vNpcObject.iNpcMoveDestination + 1;
							}
						}
					}
				}
			}
			
			// Walk frames loop. iDir 0 and 1 use the B texture set and 2 and 3 the F set, and each
			// frame lasts 0.1×fAniSpeed seconds.
			vNpcObject.fAccAniTime += sf_DeltaTime;
			if (0 == vNpcObject.iNpcAction) {
				if (vNpcInfo.vUseTexture.iAniCount <= vNpcObject.iCurrentAniIndex) {
					vNpcObject.iCurrentAniIndex = 0;
				}
				
				if (0 == iDir || 1 == iDir) {
					vNpcObject.rForAniNpcRender.material.mainTexture = vNpcInfo.vUseTexture.tx_aniTextureB[vNpcObject.iCurrentAniIndex];
				} else {
					vNpcObject.rForAniNpcRender.material.mainTexture = vNpcInfo.vUseTexture.tx_aniTextureF[vNpcObject.iCurrentAniIndex];
				}
				
				if (0.1f * vNpcInfo.fAniSpeed < vNpcObject.fAccAniTime) {
					vNpcObject.fAccAniTime = 0;
					vNpcObject.iCurrentAniIndex += 1;
				}
				
			} else if (1 == vNpcObject.iNpcAction) {
				// Each full skill cycle raises the play count, and the NPC walks again once the
				// count exceeds iSkillPlayCount-1. With iSkillPlayCount 2 that happens after the
				// second cycle.
				if (vNpcInfo.vUseTexture.iSkillCount <= vNpcObject.iCurrentAniIndex) {
					vNpcObject.iCurrentSkillPlayCount += 1;
					if ((vNpcInfo.iSkillPlayCount - 1) < vNpcObject.iCurrentSkillPlayCount) {
						vNpcObject.iNpcAction = 0;
					}
					
					vNpcObject.iCurrentAniIndex = 0;
				}
				
				if (0 == iDir || 1 == iDir) {
					vNpcObject.rForAniNpcRender.material.mainTexture = vNpcInfo.vUseTexture.tx_SkillTextureB[vNpcObject.iCurrentAniIndex];
				} else {
					vNpcObject.rForAniNpcRender.material.mainTexture = vNpcInfo.vUseTexture.tx_SkillTextureF[vNpcObject.iCurrentAniIndex];
				}
				
				if (0.1f * vNpcInfo.fAniSpeed < vNpcObject.fAccAniTime) {
					vNpcObject.fAccAniTime = 0;
					vNpcObject.iCurrentAniIndex += 1;
				}
			}
		}
	}
	/// <summary>
	/// Press-only mouse picking. Each call updates the pointer node and the wheel zoom; on a
	/// left-button press it stores the hit in _PickArrangeObj. A collider hit maps to its object,
	/// or to null for trash or after a reward is collected. A miss looks up the node under the
	/// pointer. The press point goes to g_vPickVertor2 and the HUD mode buttons are refreshed.
	/// </summary>
	public virtual void InputProcessMouse3 () {
		// Screen to grid: the ray origin's z is doubled, then the point is rotated by -π/4 and
		// divided by √2. Example: origin x 1, z 0.5 becomes (1, 1), rotates to (1.414, 0) and
		// divides to (1, 0), which is node index 1. The int casts truncate toward zero, so small
		// negative values also give 0.
		_vRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		float MouseDx = _vRay.origin.x;
		float MouseDy = _vRay.origin.z * 2f;
		float sinTheta = -0.7853982f;
		float fPointMoveDx = ((MouseDx * Mathf.Cos(sinTheta)) - (MouseDy * Mathf.Sin(sinTheta))) / 1.4142135f;
		float fPointMoveDy = ((MouseDx * Mathf.Sin(sinTheta)) + (MouseDy * Mathf.Cos(sinTheta))) / 1.4142135f;
		int MouseX = (int)fPointMoveDx;
		int MouseY = (int)fPointMoveDy;
		// Row-major index over the 80-wide grid; it is not range-checked here.
		int index = (MouseY * 80) + MouseX;
		sc_iLastUseNodeIndex = index;
		SetWheel();
		if (Input.GetMouseButtonDown(0)) {
			scAccTouchDelta.ClearInvers();
			if (Physics.Raycast(_vRay, out _vHit, 200f)) {
				_PickObjectMainCamera = _vHit.collider.gameObject;
				if (_PickObjectMainCamera.name != "trashview") {
					_PickArrangeObj = FindPickArrangeObject(_PickObjectMainCamera);
				} else {
					_PickArrangeObj = null;
				}
				
				Debug.Log("1번 값 : " + _PickArrangeObj);
			} else {
				bool bTouched = FindPickObject(index);
				if (!bTouched) {
					Debug.Log("값 : " + _PickArrangeObj);
					_PickArrangeObj = null;
				}
				
				Debug.Log("2번 값 : " + _PickArrangeObj + " / " + index);
			}
			
			g_vPickVertor2.x = MouseDx;
			g_vPickVertor2.y = MouseDy;
			comHud.SetModeBtn();
		}
	}
	/// <summary>
	/// Wheel zoom, ignored while a collider is picked. The size changes by -val×fCameraPowerLimit
	/// and is clamped to 3.5–38.5, then to fCameraPowerLimit, which therefore wins over the
	/// minimum. Example: size 5, limit 20 and val 0.1 give 3, which is raised to 3.5. The camera
	/// size, move weight and zoom-dependent scales then follow.
	/// </summary>
	public virtual void SetWheel () {
		float val = Input.GetAxis("Mouse ScrollWheel");
		if (0 != val && null == _PickObjectMainCamera) {
			float vBackup = val * -1;
			fCameraPower += vBackup * scUseMainCamera.fCameraPowerLimit;
			if (final_fCameraPowerMin > fCameraPower) {
				fCameraPower = final_fCameraPowerMin;
			}
			
			if (final_fCameraPowerMax < fCameraPower) {
				fCameraPower = final_fCameraPowerMax;
			}
			
			if (scUseMainCamera.fCameraPowerLimit < fCameraPower) {
				fCameraPower = scUseMainCamera.fCameraPowerLimit;
			}
			
			Camera.main.orthographicSize = fCameraPower;
			scUseMainCamera.SetMoveWeight();
			// ZumRateSet gets the size relative to the minimum; for example, 7 / 3.5 gives 2.
			float fZumss = fCameraPower / final_fCameraPowerMin;
			ZumRateSet(fZumss);
			scUseMainCamera.LimmitCheck(false);
		}
	}
	/// <summary>
	/// Looks up the object on a node. A null node or iNodeUseType 0 or 1 returns false and leaves
	/// _PickArrangeObj unchanged. Any other type sets it from the node's iArrangeIndex and returns
	/// true.
	/// </summary>
	public virtual bool FindPickObject (int index) {
		int ret_bool = 0;
		cNode PickNode = scGameModel.GetNode(index);
		if (null == PickNode) {
			ret_bool = 0;
		} else if (0 == PickNode.iNodeUseType) {
			ret_bool = 0;
		} else if (1 == PickNode.iNodeUseType) {
			ret_bool = 0;
		} else {
			_PickArrangeObj = scGameModel.GetArrangeObject(PickNode.iArrangeIndex);
			ret_bool = 1;
		}
		
		return (ret_bool != 0);
	}
	/// <summary>
	/// A picked collider sits two levels below the object root. The root's MoveInfoScript holds in
	/// iPassInt00 the object index set by ArrangeObjectView. If the reward marker is visible, the
	/// tap collects it and null is returned, so the press is spent on the reward.
	/// </summary>
	public virtual cArrangeObject FindPickArrangeObject (GameObject UseObject) {
		GameObject vPickParent = UseObject.transform.parent.parent.gameObject;
		MoveInfoScript vMoveInfoScript = (MoveInfoScript)vPickParent.GetComponent(typeof(MoveInfoScript));
		int iItemIndex = vMoveInfoScript.iPassInt00;
		GameObject vDinoReward = vPickParent.transform.FindChild("dino_reward").gameObject;
		cArrangeObject ret;
		if (vDinoReward.renderer.enabled) {
			fnTouchDinoReward(vDinoReward);
			ret = null;
		} else {
			ret = scGameModel.GetArrangeObject(iItemIndex);
		}
		
		return ret;
	}
	/// <summary>
	/// Mouse handler like InputProcessMouse with an extra drag for mode 1. Pressing a non-trash
	/// collider different from the last one pressed sets bSelectObj and stores the grid point.
	/// While the button is held, CheckPicking then lets a large pointer jump pan the camera and end
	/// the frame early. Everything else follows InputProcessMouse.
	/// </summary>
	public virtual void InputProcessMouse2 () {
		_vRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		float MouseDx = _vRay.origin.x;
		float MouseDy = _vRay.origin.z * 2f;
		float sinTheta = -0.7853982f;
		float fPointMoveDx = ((MouseDx * Mathf.Cos(sinTheta)) - (MouseDy * Mathf.Sin(sinTheta))) / 1.4142135f;
		float fPointMoveDy = ((MouseDx * Mathf.Sin(sinTheta)) + (MouseDy * Mathf.Cos(sinTheta))) / 1.4142135f;
		int MouseX = (int)fPointMoveDx;
		int MouseY = (int)fPointMoveDy;
		int index = (MouseY * 80) + MouseX;
		sc_iLastUseNodeIndex = index;
		float val = Input.GetAxis("Mouse ScrollWheel");
		if (0 != val && null == _PickObjectMainCamera) {
			float vBackup = val * -1;
			fCameraPower += vBackup * scUseMainCamera.fCameraPowerLimit;
			if (final_fCameraPowerMin > fCameraPower) {
				fCameraPower = final_fCameraPowerMin;
			}
			
			if (final_fCameraPowerMax < fCameraPower) {
				fCameraPower = final_fCameraPowerMax;
			}
			
			if (scUseMainCamera.fCameraPowerLimit < fCameraPower) {
				fCameraPower = scUseMainCamera.fCameraPowerLimit;
			}
			
			Camera.main.orthographicSize = fCameraPower;
			scUseMainCamera.SetMoveWeight();
			float fZumss = fCameraPower / final_fCameraPowerMin;
			ZumRateSet(fZumss);
			scUseMainCamera.LimmitCheck(false);
		}
		
		if (Input.GetMouseButtonDown(0)) {
			scAccTouchDelta.ClearInvers();
			if (Physics.Raycast(_vRay, out _vHit, 200f)) {
				_PickObjectMainCamera = _vHit.collider.gameObject;
				Debug.Log("뭐지 : " + _PickObjectMainCamera.name + " / " + _PickLastObjectMainCamera);
				if (_PickObjectMainCamera.name != "trashview" && 1 == sc_iBase_Move_Sel_Nei && null != _PickLastObjectMainCamera && _PickLastObjectMainCamera != _PickObjectMainCamera) {
					bSelectObj = true;
					vSelPos = new Vector2(fPointMoveDx, fPointMoveDy);
				}
				
				// Kept across presses so that the next press can tell whether a different collider
				// was hit.
				_PickLastObjectMainCamera = _PickObjectMainCamera;
			} else {
				Debug.Log("ㅎㅎㅎㅎㅎ");
				_SelectedNode = index;
			}
			
			g_vPickVertor2.x = MouseDx;
			g_vPickVertor2.y = MouseDy;
			comHud.SetModeBtn();
		}
		
		float fDeltaX = 0f;
		float fDeltaY = 0f;
		Vector3 vCameraPos;
		if (Input.GetMouseButton(0)) {
			// A collider pick lasts only while the ray still hits the same collider; sliding off
			// cancels it.
			if (null != _PickObjectMainCamera) {
				if (Physics.Raycast(_vRay, out _vHit, 200f)) {
					if (_PickObjectMainCamera != _vHit.collider.gameObject) {
						_PickObjectMainCamera = null;
					}
				} else {
					_PickObjectMainCamera = null;
				}
			}
			
			// Reaching another node turns the press into a drag, so releasing does nothing for the
			// node.
			if (-1 != _SelectedNode && _SelectedNode != index) {
				_SelectedNode = -1;
			}
			
			Vector3 vMouseMove;
			if (bSelectObj) {
				vMouseMove = Input.mousePosition - _iLastMousePos;
				// True only when the pointer is 1.5 grid units or more from vSelPos; a closer
				// position just moves vSelPos.
				if (CheckPicking(fPointMoveDx, fPointMoveDy)) {
					if (1f < Mathf.Abs(vMouseMove.x)) {
						fDeltaX = vMouseMove.x * Time.deltaTime * scUseMainCamera.GetMoveWeight();
						vCameraPos = Camera.main.transform.position;
						vCameraPos.x -= fDeltaX;
						Camera.main.transform.position = vCameraPos;
						scAccTouchDelta.AddX(fDeltaX);
					} else {
						scAccTouchDelta.AddX(0f);
					}
					
					if (1f < Mathf.Abs(vMouseMove.y)) {
						fDeltaY = vMouseMove.y * Time.deltaTime * scUseMainCamera.GetMoveWeight();
						vCameraPos = Camera.main.transform.position;
						vCameraPos.z -= fDeltaY;
						Camera.main.transform.position = vCameraPos;
						scAccTouchDelta.AddY(fDeltaY);
					} else {
						scAccTouchDelta.AddY(0f);
					}
					
					_iLastMousePos = Input.mousePosition;
					// Returns before the normal pan so the camera does not move twice this frame;
					// _iLastMousePos has already been updated.
					return;
				}
			}
			
			// In touch mode 0 a move of more than 1 pixel shifts the camera against the drag,
			// scaled by frame time and the zoom-dependent move weight. Smaller moves record 0, so
			// the average used for inertia falls.
			if (0 == sc_iGameTouchMode && null == _PickObjectMainCamera) {
				vMouseMove = Input.mousePosition - _iLastMousePos;
				if (1f < Mathf.Abs(vMouseMove.x)) {
					fDeltaX = vMouseMove.x * Time.deltaTime * scUseMainCamera.GetMoveWeight();
					vCameraPos = Camera.main.transform.position;
					vCameraPos.x -= fDeltaX;
					Camera.main.transform.position = vCameraPos;
					scAccTouchDelta.AddX(fDeltaX);
				} else {
					scAccTouchDelta.AddX(0f);
				}
				
				if (1f < Mathf.Abs(vMouseMove.y)) {
					fDeltaY = vMouseMove.y * Time.deltaTime * scUseMainCamera.GetMoveWeight();
					vCameraPos = Camera.main.transform.position;
					vCameraPos.z -= fDeltaY;
					Camera.main.transform.position = vCameraPos;
					scAccTouchDelta.AddY(fDeltaY);
				} else {
					scAccTouchDelta.AddY(0f);
				}
				
				scUseMainCamera.LimmitCheck(false);
			} else if (1 == sc_iGameTouchMode && null == _PickObjectMainCamera) {
				if (0 <= fPointMoveDx && 80f > fPointMoveDx && 0 <= fPointMoveDy && 80f > fPointMoveDy) {
					ArrangeObjectMoveInputProcess(index, 2);
				}
				
				scUseMainCamera.LimmitCheckNoneMove(false);
			}
			
		} else {
			bool bUiObject = false;
			// On release, a collider whose name starts with dinoviewcoll0 counts as a tap on its
			// object's first node. Any other collider goes to fnPickObjectMainCameraProcess and
			// skips the node dispatch.
			if (_PickObjectMainCamera && 0 == _PickObjectMainCamera.name.IndexOf("dinoviewcoll0")) {
				_SelectedNode = fnTouchACollider(_PickObjectMainCamera);
			} else if (_PickObjectMainCamera) {
				bUiObject = true;
				fnPickObjectMainCameraProcess(_PickObjectMainCamera);
			}
			
			if (!bUiObject) {
				// Node dispatch by mode; mode 1 starts a move only when none is active.
				if (0 == sc_iBase_Move_Sel_Nei && -1 != _SelectedNode) {
					NomarModeDo(_SelectedNode);
				} else if (1 == sc_iBase_Move_Sel_Nei && !sc_bMoveSelect && -1 != _SelectedNode) {
					MoveModeStart(_SelectedNode);
				} else if (2 == sc_iBase_Move_Sel_Nei && -1 != _SelectedNode) {
					SellModeDo();
				} else if (3 == sc_iBase_Move_Sel_Nei && -1 != _SelectedNode) {
					NeighborModeDo(_SelectedNode);
				}
			}
			
			// Inertia: the averaged drag keeps moving the camera each released frame, and adding a
			// quarter of it back makes the next average smaller, so the glide slows.
			float fAvgX = scAccTouchDelta.GetAverageDeltaX();
			if (0.001f < Mathf.Abs(fAvgX)) {
				vCameraPos = Camera.main.transform.position;
				vCameraPos.x -= fAvgX;
				Camera.main.transform.position = vCameraPos;
				scAccTouchDelta.AddX(fAvgX * 0.25f);
			}
			
			float fAvgZ = scAccTouchDelta.GetAverageDeltaY();
			if (0.001f < Mathf.Abs(fAvgZ)) {
				vCameraPos = Camera.main.transform.position;
				vCameraPos.z -= fAvgZ;
				Camera.main.transform.position = vCameraPos;
				scAccTouchDelta.AddY(fAvgZ * 0.25f);
			}
			
			_PickObjectMainCamera = null;
			_SelectedNode = -1;
			// When LimmitCheck(true) returns true, the recorded deltas are cleared.
			if (scUseMainCamera.LimmitCheck(true)) {
				scAccTouchDelta.Clear();
			}
			
			scUseMainCamera.LimitCheckS();
		}
		
		_iLastMousePos = Input.mousePosition;
	}
	/// <summary>
	/// Returns true when (x, y) is at least 1.5 units from vSelPos. Otherwise vSelPos moves to (x,
	/// y) and the result is false, so only a jump of 1.5 or more between two checks returns true.
	/// </summary>
	public virtual bool CheckPicking (float x, float y) {
		int ret_bool = 0;
		if (Vector2.Distance(vSelPos, new Vector2(x, y)) < 1.5f) {
			Debug.Log("이것이여!!!!");
			vSelPos.x = x;
			vSelPos.y = y;
			ret_bool = 0;
		} else {
			ret_bool = 1;
		}
		
		return (ret_bool != 0);
	}
	/// <summary>
	/// Full per-frame mouse handler. A press records either the collider hit or the node under the
	/// pointer. While the button is held, the camera pans in touch mode 0 or the cursor is dragged
	/// in mode 1. On release it acts on whichever pick survived and applies drag inertia.
	/// _iLastMousePos is written last so the next call can compute the drag delta.
	/// </summary>
	public virtual void InputProcessMouse () {
		_vRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		float MouseDx = _vRay.origin.x;
		float MouseDy = _vRay.origin.z * 2f;
		float sinTheta = -0.7853982f;
		float fPointMoveDx = ((MouseDx * Mathf.Cos(sinTheta)) - (MouseDy * Mathf.Sin(sinTheta))) / 1.4142135f;
		float fPointMoveDy = ((MouseDx * Mathf.Sin(sinTheta)) + (MouseDy * Mathf.Cos(sinTheta))) / 1.4142135f;
		int MouseX = (int)fPointMoveDx;
		int MouseY = (int)fPointMoveDy;
		int index = (MouseY * 80) + MouseX;
		sc_iLastUseNodeIndex = index;
		float val = Input.GetAxis("Mouse ScrollWheel");
		if (0 != val && null == _PickObjectMainCamera) {
			float vBackup = val * -1;
			fCameraPower += vBackup * scUseMainCamera.fCameraPowerLimit;
			if (final_fCameraPowerMin > fCameraPower) {
				fCameraPower = final_fCameraPowerMin;
			}
			
			if (final_fCameraPowerMax < fCameraPower) {
				fCameraPower = final_fCameraPowerMax;
			}
			
			if (scUseMainCamera.fCameraPowerLimit < fCameraPower) {
				fCameraPower = scUseMainCamera.fCameraPowerLimit;
			}
			
			Camera.main.orthographicSize = fCameraPower;
			scUseMainCamera.SetMoveWeight();
			float fZumss = fCameraPower / final_fCameraPowerMin;
			ZumRateSet(fZumss);
			scUseMainCamera.LimmitCheck(false);
		}
		
		if (Input.GetMouseButtonDown(0)) {
			scAccTouchDelta.ClearInvers();
			// A collider hit takes priority over the grid, so _SelectedNode stays -1.
			if (Physics.Raycast(_vRay, out _vHit, 200f)) {
				_PickObjectMainCamera = _vHit.collider.gameObject;
			} else {
				_SelectedNode = index;
			}
			
			g_vPickVertor2.x = MouseDx;
			g_vPickVertor2.y = MouseDy;
			comHud.SetModeBtn();
		}
		
		float fDeltaX = 0f;
		float fDeltaY = 0f;
		Vector3 vCameraPos;
		if (Input.GetMouseButton(0)) {
			if (null != _PickObjectMainCamera) {
				if (Physics.Raycast(_vRay, out _vHit, 200f)) {
					if (_PickObjectMainCamera != _vHit.collider.gameObject) {
						_PickObjectMainCamera = null;
					}
				} else {
					_PickObjectMainCamera = null;
				}
			}
			
			if (-1 != _SelectedNode && _SelectedNode != index) {
				_SelectedNode = -1;
			}
			
			if (0 == sc_iGameTouchMode && null == _PickObjectMainCamera) {
				Vector3 vMouseMove = Input.mousePosition - _iLastMousePos;
				if (1f < Mathf.Abs(vMouseMove.x)) {
					fDeltaX = vMouseMove.x * Time.deltaTime * scUseMainCamera.GetMoveWeight();
					vCameraPos = Camera.main.transform.position;
					vCameraPos.x -= fDeltaX;
					Camera.main.transform.position = vCameraPos;
					scAccTouchDelta.AddX(fDeltaX);
				} else {
					scAccTouchDelta.AddX(0f);
				}
				
				if (1f < Mathf.Abs(vMouseMove.y)) {
					fDeltaY = vMouseMove.y * Time.deltaTime * scUseMainCamera.GetMoveWeight();
					vCameraPos = Camera.main.transform.position;
					vCameraPos.z -= fDeltaY;
					Camera.main.transform.position = vCameraPos;
					scAccTouchDelta.AddY(fDeltaY);
				} else {
					scAccTouchDelta.AddY(0f);
				}
				
				scUseMainCamera.LimmitCheck(false);
			} else if (1 == sc_iGameTouchMode && null == _PickObjectMainCamera) {
				if (0 <= fPointMoveDx && 80f > fPointMoveDx && 0 <= fPointMoveDy && 80f > fPointMoveDy) {
					ArrangeObjectMoveInputProcess(index, 2);
				}
				
				scUseMainCamera.LimmitCheckNoneMove(false);
			}
			
		} else {
			bool bUiObject = false;
			if (_PickObjectMainCamera && 0 == _PickObjectMainCamera.name.IndexOf("dinoviewcoll0")) {
				_SelectedNode = fnTouchACollider(_PickObjectMainCamera);
			} else if (_PickObjectMainCamera) {
				bUiObject = true;
				fnPickObjectMainCameraProcess(_PickObjectMainCamera);
			}
			
			if (!bUiObject) {
				if (0 == sc_iBase_Move_Sel_Nei && -1 != _SelectedNode) {
					NomarModeDo(_SelectedNode);
				} else if (1 == sc_iBase_Move_Sel_Nei && !sc_bMoveSelect && -1 != _SelectedNode) {
					MoveModeStart(_SelectedNode);
				} else if (2 == sc_iBase_Move_Sel_Nei && -1 != _SelectedNode) {
					SellModeDo();
				} else if (3 == sc_iBase_Move_Sel_Nei && -1 != _SelectedNode) {
					NeighborModeDo(_SelectedNode);
				}
			}
			
			// Both picks are cleared so the next press starts fresh.
			_PickObjectMainCamera = null;
			_SelectedNode = -1;
			float fAvgX = scAccTouchDelta.GetAverageDeltaX();
			if (0.001f < Mathf.Abs(fAvgX)) {
				vCameraPos = Camera.main.transform.position;
				vCameraPos.x -= fAvgX;
				Camera.main.transform.position = vCameraPos;
				scAccTouchDelta.AddX(fAvgX * 0.25f);
			}
			
			float fAvgZ = scAccTouchDelta.GetAverageDeltaY();
			if (0.001f < Mathf.Abs(fAvgZ)) {
				vCameraPos = Camera.main.transform.position;
				vCameraPos.z -= fAvgZ;
				Camera.main.transform.position = vCameraPos;
				scAccTouchDelta.AddY(fAvgZ * 0.25f);
			}
			
			if (scUseMainCamera.LimmitCheck(true)) {
				scAccTouchDelta.Clear();
			}
			
			scUseMainCamera.LimitCheckS();
		}
		
		_iLastMousePos = Input.mousePosition;
	}
	/// <summary>
	/// Touch version of the handler. The first frame of a touch records the pick and
	/// g_vPickVertor2. Two fingers zoom by pinch, one finger pans or drags the cursor, and the
	/// frame after a single-finger touch ends dispatches the tap and applies inertia.
	/// sc_iLastTouchCount is written last, so each call compares with the previous frame.
	/// </summary>
	public virtual void InputProcessTouch () {
		_bTickTokDeltaAdd = !_bTickTokDeltaAdd;
		bool bTouched = false;
		int iCurrentTouch = 0;
		float MouseDx = 0;
		float MouseDy = 0;
		float fPointMoveDx = 0;
		float fPointMoveDy = 0;
		float sinTheta = -0.7853982f;
		int MouseX = 0;
		int MouseY = 0;
		int index = 0;
		Touch[] aTouches = Input.touches;
		// Only the count matters; bTouched is true whenever any touch exists.
		for (int i = 0; i < aTouches.Length; i++) {
			bTouched = true;
			iCurrentTouch += 1;
		}
		
		float fDeltaX;
		float fDeltaY;
		Vector3 vCameraPos;
		if (0 < iCurrentTouch) {
			comHud.SetModeBtn();
			scAccTouchDelta.ClearInvers();
			// Picking and panning use only the first touch.
			_vRay = Camera.main.ScreenPointToRay(Input.touches[0].position);
			MouseDx = _vRay.origin.x;
			MouseDy = _vRay.origin.z * 2f;
			sinTheta = -0.7853982f;
			fPointMoveDx = ((MouseDx * Mathf.Cos(sinTheta)) - (MouseDy * Mathf.Sin(sinTheta))) / 1.4142135f;
			fPointMoveDy = ((MouseDx * Mathf.Sin(sinTheta)) + (MouseDy * Mathf.Cos(sinTheta))) / 1.4142135f;
			MouseX = (int)fPointMoveDx;
			MouseY = (int)fPointMoveDy;
			index = (MouseY * 80) + MouseX;
			sc_iLastUseNodeIndex = index;
			if (0 == sc_iLastTouchCount) {
				if (Physics.Raycast(_vRay, out _vHit, 200f)) {
					_PickObjectMainCamera = _vHit.collider.gameObject;
				} else {
					_SelectedNode = index;
				}
				
				g_vPickVertor2.x = MouseDx;
				g_vPickVertor2.y = MouseDy;
			}
			
			// Sum of absolute offsets in world units from the press point. For example, moves of
			// 0.2 in x and 0.15 in doubled z give 0.35, which cancels the tap.
			float fDragPower = 0f;
			fDragPower += Mathf.Abs(MouseDx - g_vPickVertor2.x);
			fDragPower += Mathf.Abs(MouseDy - g_vPickVertor2.y);
			// A picked collider is dropped once the finger has dragged 0.3 or more or no longer
			// hits that collider.
			if (null != _PickObjectMainCamera) {
				if (0.3f <= fDragPower) {
					sc_guitestText.text = "@@ :: " + fDragPower;
					_PickObjectMainCamera = null;
				} else if (Physics.Raycast(_vRay, out _vHit, 200f)) {
					if (_PickObjectMainCamera != _vHit.collider.gameObject) {
						_PickObjectMainCamera = null;
					}
				} else {
					_PickObjectMainCamera = null;
				}
			}
			
			// A pressed node is dropped after a drag of 0.3 or more, or when the finger reaches
			// another node.
			if (-1 != _SelectedNode) {
				if (0.3f <= fDragPower) {
					sc_guitestText.text = "@@ :: " + fDragPower;
					_SelectedNode = -1;
				}
				
				if (_SelectedNode != index) {
					_SelectedNode = -1;
				}
			}
			
			fDeltaX = 0f;
			fDeltaY = 0f;
			// Pinch zoom: the size changes by (previous distance - current
			// distance)×fCameraPowerLimit×0.001, so spreading the fingers zooms in. Example: going
			// from 200 to 250 pixels with limit 20 gives -1. It applies only when the previous
			// frame also had two touches, so the first two-finger frame just records the distance.
			if (2 == iCurrentTouch) {
				_PickObjectMainCamera = null;
				float fCurrentTouch0to1Size = Vector3.Distance(Input.touches[0].position, Input.touches[1].position);
				if (2 == sc_iLastTouchCount) {
					float fMoveMagnitude = sc_fLastTouch0to1Size - fCurrentTouch0to1Size;
					fCameraPower += fMoveMagnitude * scUseMainCamera.fCameraPowerLimit * 0.001f;
					if (final_fCameraPowerMin > fCameraPower) {
						fCameraPower = final_fCameraPowerMin;
					}
					
					if (final_fCameraPowerMax < fCameraPower) {
						fCameraPower = final_fCameraPowerMax;
					}
					
					if (scUseMainCamera.fCameraPowerLimit < fCameraPower) {
						fCameraPower = scUseMainCamera.fCameraPowerLimit;
					}
					
					Camera.main.orthographicSize = fCameraPower;
					scUseMainCamera.SetMoveWeight();
					float fZumss = fCameraPower / final_fCameraPowerMin;
					ZumRateSet(fZumss);
				}
				
				// Stored on every two-finger frame so the next frame compares against it.
				sc_fLastTouch0to1Size = fCurrentTouch0to1Size;
				scUseMainCamera.LimmitCheck(false);
			} else if (1 == iCurrentTouch && null == _PickObjectMainCamera) {
				if (0 == sc_iGameTouchMode) {
					// Uses the touch's own deltaPosition, so no last-position field is needed.
					if (1f < Mathf.Abs(Input.touches[0].deltaPosition.x)) {
						fDeltaX = Input.touches[0].deltaPosition.x * Time.deltaTime * scUseMainCamera.GetMoveWeight();
						vCameraPos = Camera.main.transform.position;
						vCameraPos.x -= fDeltaX;
						Camera.main.transform.position = vCameraPos;
						scAccTouchDelta.AddX(fDeltaX);
					} else {
						scAccTouchDelta.AddX(0f);
					}
					
					if (1f < Mathf.Abs(Input.touches[0].deltaPosition.y)) {
						fDeltaY = Input.touches[0].deltaPosition.y * Time.deltaTime * scUseMainCamera.GetMoveWeight();
						vCameraPos = Camera.main.transform.position;
						vCameraPos.z -= fDeltaY;
						Camera.main.transform.position = vCameraPos;
						scAccTouchDelta.AddY(fDeltaY);
					} else {
						scAccTouchDelta.AddY(0f);
					}
					
					scUseMainCamera.LimmitCheck(false);
				} else if (1 == sc_iGameTouchMode) {
					if (0 <= fPointMoveDx && 80f > fPointMoveDx && 0 <= fPointMoveDy && 80f > fPointMoveDy) {
						// Touch mode 1: the cursor follows the finger while it is inside the grid.
						ArrangeObjectMoveInputProcess(index, 1);
					}
					
					scUseMainCamera.LimmitCheckNoneMove(false);
				}
			}
		}
		
		if (0 == iCurrentTouch) {
			// A tap is dispatched only when the previous frame had exactly one touch, so lifting
			// two fingers at once dispatches nothing.
			if (1 == sc_iLastTouchCount) {
				bool bUiObject = false;
				if (_PickObjectMainCamera && 0 == _PickObjectMainCamera.name.IndexOf("dinoviewcoll0")) {
					_SelectedNode = fnTouchACollider(_PickObjectMainCamera);
				} else if (_PickObjectMainCamera) {
					bUiObject = true;
					fnPickObjectMainCameraProcess(_PickObjectMainCamera);
				}
				
				if (!bUiObject) {
					if (0 == sc_iBase_Move_Sel_Nei && -1 != _SelectedNode) {
						NomarModeDo(_SelectedNode);
					} else if (1 == sc_iBase_Move_Sel_Nei && !sc_bMoveSelect && -1 != _SelectedNode) {
						MoveModeStart(_SelectedNode);
					} else if (2 == sc_iBase_Move_Sel_Nei && -1 != _SelectedNode) {
						SellModeDo();
					} else if (3 == sc_iBase_Move_Sel_Nei && -1 != _SelectedNode) {
						NeighborModeDo(_SelectedNode);
					}
				}
			}
			
			// Runs on every frame without touches, so inertia continues while no finger is down.
			_PickObjectMainCamera = null;
			_SelectedNode = -1;
			float fAvgX = scAccTouchDelta.GetAverageDeltaX();
			if (0.001f < Mathf.Abs(fAvgX)) {
				vCameraPos = Camera.main.transform.position;
				vCameraPos.x -= fAvgX;
				Camera.main.transform.position = vCameraPos;
				scAccTouchDelta.AddX(fAvgX * 0.25f);
			}
			
			float fAvgZ = scAccTouchDelta.GetAverageDeltaY();
			if (0.001f < Mathf.Abs(fAvgZ)) {
				vCameraPos = Camera.main.transform.position;
				vCameraPos.z -= fAvgZ;
				Camera.main.transform.position = vCameraPos;
				scAccTouchDelta.AddY(fAvgZ * 0.25f);
			}
			
			if (scUseMainCamera.LimmitCheck(true)) {
				scAccTouchDelta.Clear();
			}
			
			scUseMainCamera.LimitCheckS();
		}
		
		sc_bLastTouched = bTouched;
		sc_iLastTouchCount = iCurrentTouch;
	}
	/// <summary>
	/// Scales zoom-dependent visuals by fr, which is the size divided by 3.5. The cursor UI gets
	/// scale fr and local z (fr-1)×0.5, so at fr 2 it is scaled by 2 and moved to z 0.5. Each
	/// placed object's picframe becomes (0.7, 1.2, 1)×fr, and the cloud and effect components on
	/// MainObject receive the same rate.
	/// </summary>
	public virtual void ZumRateSet (float fr) {
		Vector3 vZumr = new Vector3(fr, fr, fr);
		Vector3 vPicFrame = new Vector3(0.7f, 1.2f, 1f) * fr;
		ArrangeObjectUI.transform.localScale = vZumr;
		float fLocalZ = (fr - 1) * 0.5f;
		Vector3 vLocalPos = ArrangeObjectUI.transform.localPosition;
		vLocalPos.z = fLocalZ;
		ArrangeObjectUI.transform.localPosition = vLocalPos;
		int iMax = scGameModel.GetArrangeObjCount();
		for (int i = 0; i < iMax; i += 1) {
			cArrangeObject vArangeObject = scGameModel.GetArrangeObject(i);
			if (null == vArangeObject) {
				continue;
			}
			
			GameObject vViewObject = vArangeObject.ViewObject;
			Transform tLPicFrame = vViewObject.transform.FindChild("picframe");
			tLPicFrame.localScale = vPicFrame;
		}
		
		cloudmanager Ccloud = (cloudmanager)GameObject.Find("MainObject").GetComponent("cloudmanager");
		Ccloud.SetZumRate(fr);
		EffectSystem ES = (EffectSystem)GameObject.Find("MainObject").GetComponent("EffectSystem");
		ES.SetZumRate(fr);
	}
	/// <summary>
	/// Ends placement by setting touch mode 0 and hiding the cursor. A lifted object is returned
	/// with ObjectReArrangeDo(0, true, true), the same call MoveModeDoCancle makes.
	/// </summary>
	public virtual void fnArrangeCancle () {
		sc_iGameTouchMode = 0;
		ArrangeObjectHide();
		if (sc_bMoveSelect) {
			sc_bMoveSelect = !sc_bMoveSelect;
			scGameModel.ObjectReArrangeDo(0, true, true);
		}
	}
	/// <summary>
	/// Handles a tap released on a collider, chosen by the collider's name. It covers picture
	/// frames, the ufo, zone openers, trash, reward markers and the cursor's confirm, rotate and
	/// cancel buttons. Trash and reward taps are ignored in mode 3.
	/// </summary>
	public virtual void fnPickObjectMainCameraProcess (GameObject PickObject) {
		MoveInfoScript vMoveInfoScript = null;
		cArrangeObjectInfo vInfo = null;
		if (null == PickObject || null == PickObject.name) {
			return;
		}
		
		// picframe is tested on its own; the chain below then finds no further match for that
		// name.
		if ("picframe" == PickObject.name) {
			fnTouchNeighbor(PickObject);
		}
		
		if ("ufo" == PickObject.name) {
			scEnemyManager.TouchUfo();
		} else if (0 == PickObject.name.IndexOf("ZoneOpener")) {
			fnTouchZoneOpen(PickObject);
		} else if ("trashview" == PickObject.name && 3 != sc_iBase_Move_Sel_Nei) {
			// Trash is removed from aWhiteTrash, and is destroyed with effect 2 only if its zone
			// (iPassInt00) is no longer locked.
			aWhiteTrash.Remove(PickObject.transform.parent.gameObject);
			vMoveInfoScript = (MoveInfoScript)PickObject.transform.parent.GetComponent(typeof(MoveInfoScript));
			if (vMoveInfoScript) {
				cZoneLocker temp_loker = scGameModel.GetZoneLocker(vMoveInfoScript.iPassInt00);
				if (!temp_loker.bLock) {
					vEffectSystem.Add(2, PickObject.transform.position);
					Destroy(PickObject.transform.parent.gameObject);
				}
			}
			
		} else if ("dino_reward" == PickObject.name && 3 != sc_iBase_Move_Sel_Nei) {
			fnTouchDinoReward(PickObject);
		} else if ("arrangeok_ui" == PickObject.name) {
			// Confirm acts only when the cursor node accepts the object; otherwise the tap is
			// ignored and the cursor stays.
			if (scGameModel.EnableArrange(sc_iLastArrargementNodeIndex, sc_iArrangeObjInfoIndex)) {
				// A lifted object is dropped on the cursor node.
				if (sc_bMoveSelect) {
					MoveModeDo();
					sc_iGameTouchMode = 0;
					ArrangeObjectHide();
					scFlyManager.CheckFlyDino(sc_iArrangeObjInfoIndex);
				} else {
					vInfo = scDataTable.GetArrangeObjectInfo(sc_iArrangeObjInfoIndex);
					// A hybrid result is placed through sGameDB.HybridEnd with the selected hybrid
					// slot, the cursor node and the rotation as 0 or 1, and its hybrid card is
					// removed. This path returns early.
					if (vInfo.bHybired) {
						int iBackupRot = 0;
						if (sc_bCurrentCurrorRot) {
							iBackupRot = 1;
						} else {
							iBackupRot = 0;
						}
						
						scAlarmPopupMgr.AddPopup((int)POPUP_TYPE.POPUP_TYPE_LV_SKILL, sc_iArrangeObjInfoIndex, string.Empty);
						sGameDB.HybridEnd(PopupManager.iSelectHybrid, sc_iLastArrargementNodeIndex, iBackupRot);
						com.DeleteDinoHybridCard(sc_iArrangeObjInfoIndex);
						sc_iGameTouchMode = 0;
						ArrangeObjectHide();
						CheckTutorial(sc_iArrangeObjInfoIndex);
						return;
					}
					
					// A new object removes its store card and is placed by the model at the cursor
					// node.
					com.DeleteDinoStoreCard(sc_iArrangeObjInfoIndex);
					scGameModel.ObjectArrange(sc_iLastArrargementNodeIndex, sc_iArrangeObjInfoIndex, sc_bCurrentCurrorRot);
					// Kinds 4, 5 and 6 (road, river and wall by their texture folders) keep the
					// cursor open for repeated placement. It moves to the first free, unused
					// neighbour in the order +80, +1, -1, -80. If none is free it still moves to
					// +80, or stays put on the last row.
					if (6 != vInfo.iKind && 4 != vInfo.iKind && 5 != vInfo.iKind) {
						sc_iGameTouchMode = 0;
						ArrangeObjectHide();
					} else {
						int iBaseNode = sc_iLastArrargementNodeIndex;
						int[] vMoveAdd = new int[] {
								sc_iLastArrargementNodeIndex + 80, 
								sc_iLastArrargementNodeIndex + 1, 
								sc_iLastArrargementNodeIndex - 1, 
								sc_iLastArrargementNodeIndex - 80
							};
						if (6400 > vMoveAdd[0]) {
							sc_iLastArrargementNodeIndex = vMoveAdd[0];
						}
						for (int i = 0; i < vMoveAdd.Length; i++) {
							if (0 > vMoveAdd[i] || 6400 <= vMoveAdd[i]) {
								continue;
							}
							// Skips the +1 step from the last column and the -1 step from column
							// 0, which would wrap to another row.
							if ((1 == i && 0 == (iBaseNode + 1) % 80) || (2 == i && 0 == iBaseNode % 80)) {
								continue;
							}
							cNode vNode = scGameModel.GetNode(vMoveAdd[i]);
							if (-1 == vNode.iArrangeIndex && 0 == vNode.iNodeUseType) {
								sc_iLastArrargementNodeIndex = vMoveAdd[i];
								break;
							}
						}
						// Moves the cursor onto the chosen node so the next piece can be confirmed
						// straight away.
						ArrangeObjectMoveInputProcess(sc_iLastArrargementNodeIndex, 0);
					}
					
					CheckTutorial(sc_iArrangeObjInfoIndex);
				}
				
				scFlyManager.CheckFlyDino(sc_iArrangeObjInfoIndex);
			}
			
		} else if ("arrangerot_ui" == PickObject.name) {
			vInfo = scDataTable.GetArrangeObjectInfo(sc_iArrangeObjInfoIndex);
			// Kinds 4 and 5 cannot be rotated.
			if (4 != vInfo.iKind && 5 != vInfo.iKind) {
				sc_bCurrentCurrorRot = !sc_bCurrentCurrorRot;
				ArrangeObjectRot(sc_bCurrentCurrorRot);
			}
			
		} else if ("arrangecal_ui" == PickObject.name) {
			fnArrangeCancle();
			// During the tutorial, cancel rewinds to a fixed earlier step: 3 or 5 go to 2, 9, 10
			// or 11 go to 8, 14, 20 or 22 go to 13, and 40 goes to 39.
			if (scTutorial.IsStart()) {
				int nStep = scTutorial.GetStep();
				if (3 == nStep || 5 == nStep) {
					scTutorial.SetStep(2);
				} else if (9 == nStep || 11 == nStep || 10 == nStep) {
					scTutorial.SetStep(8);
					return;
				} else if (14 == nStep || 22 == nStep || 20 == nStep) {
					scTutorial.SetStep(13);
					return;
				} else if (40 == nStep) {
					scTutorial.SetStep(39);
				}
			}
		}
	}
	/// <summary>
	/// After a placement, moves the tutorial step: 4 to 2, 10 to 8, 11 to the next step, 14 to 13
	/// and 40 to 39. It then sets at most one completion bit: BUY_DINO for table index 1000,
	/// BUY_SEC_DINO for 1001 or HYBRID for 1002, each only if not yet complete. The bit is OR-ed
	/// into sGameDB's stored step value.
	/// </summary>
	public virtual void CheckTutorial (int DinoIndex) {
		if (!scTutorial.IsStart()) {
			return;
		}
		
		int nStep = scTutorial.GetStep();
		if (4 == nStep) {
			scTutorial.SetStep(2);
		} else if (10 == nStep) {
			scTutorial.SetStep(8);
		} else if (11 == nStep) {
			scTutorial.NextStep();
		} else if (14 == nStep) {
			scTutorial.SetStep(13);
		} else if (40 == nStep) {
			scTutorial.SetStep(39);
		}
		
		if (!scTutorial.GetComplete(scTutorial.BUY_DINO) && DinoIndex == 1000) {
			sGameDB.TutorialStep(sGameDB.GetTutorialStep() | scTutorial.BUY_DINO);
		} else if (!scTutorial.GetComplete(scTutorial.BUY_SEC_DINO) && DinoIndex == 1001) {
			sGameDB.TutorialStep(sGameDB.GetTutorialStep() | scTutorial.BUY_SEC_DINO);
		} else if (!scTutorial.GetComplete(scTutorial.HYBRID) && DinoIndex == 1002) {
			sGameDB.TutorialStep(sGameDB.GetTutorialStep() | scTutorial.HYBRID);
		}
	}
	/// <summary>
	/// Turns a tap on one of an object's dinoviewcoll0 colliders into that object's first used
	/// node, which the mode dispatch then treats as the tapped node. If the reward marker is
	/// showing, the reward is collected instead and -1 is returned, so no mode action follows.
	/// </summary>
	public virtual int fnTouchACollider (GameObject UseObject) {
		GameObject vPickParent = UseObject.transform.parent.parent.gameObject;
		MoveInfoScript vMoveInfoScript = (MoveInfoScript)vPickParent.GetComponent(typeof(MoveInfoScript));
		int iItemIndex = vMoveInfoScript.iPassInt00;
		GameObject vDinoReward = vPickParent.transform.FindChild("dino_reward").gameObject;
		int ret;
		if (vDinoReward.renderer.enabled) {
			fnTouchDinoReward(vDinoReward);
			ret = -1;
		} else {
			cArrangeObject thisObject = scGameModel.GetArrangeObject(iItemIndex);
			ret = thisObject.aiUseNodeIndexes[0];
		}
		
		return ret;
	}
	/// <summary>
	/// Collects the reward of the object whose index sits in the marker's parent MoveInfoScript,
	/// plays sound 0 and floats a coin and exp text. The shown values are the info's amounts times
	/// grade+1; for example, iCollectCoin 10 at grade 2 shows +30Coin.
	/// </summary>
	public virtual void fnTouchDinoReward (GameObject UseObject) {
		MoveInfoScript vMoveInfoScript = (MoveInfoScript)UseObject.transform.parent.gameObject.GetComponent(typeof(MoveInfoScript));
		int iItemIndex = vMoveInfoScript.iPassInt00;
		scGameModel.GetArrangeReward(iItemIndex);
		if (com) {
			com.SoundPlay(0);
		}
		
		cArrangeObject QuestCheck = scGameModel.GetArrangeObject(iItemIndex);
		cArrangeObjectInfo vInfo = scDataTable.GetArrangeObjectInfo(QuestCheck.iArrangeObjTableIndex);
		int iGrade = sGameDB.GetItemGrade(QuestCheck.iItemId);
		int iCollectCoin = vInfo.iCollectCoin * (iGrade + 1);
		int iCollectExp = vInfo.iCollectExp * (iGrade + 1);
		HUDScript vHudMgr = (HUDScript)GameObject.Find("HUDManager").GetComponent("HUDScript");
		int iParkPercent = vHudMgr.SetParkPercent();
		int iPlusCollectCoin = 0;
		if (0 < iParkPercent) {
			iPlusCollectCoin = iPlusCollectCoin * (iParkPercent / 100);
		}
		
		iCollectCoin += iPlusCollectCoin;
		string szText = "+" + iCollectCoin + "Coin +" + iCollectExp + "Exp";
		Vector2 vTextVector = new Vector2(0f, 1f);
		vEffectSystem.AddText(UseObject.transform.position, vTextVector, szText, 1.2f, true);
	}
	/// <summary>
	/// Shows the +5 Social text at the object's picture frame and effect 3 shifted 1.5 units left,
	/// the same feedback fnTouchNeighbor gives.
	/// </summary>
	public virtual void fnNeighborEffect (cArrangeObject vo) {
		GameObject vViewObject = vo.ViewObject;
		GameObject vPicFrame = vViewObject.transform.FindChild("picframe").gameObject;
		string szText = "+ 5 Social";
		Vector2 vTextVector = new Vector2(0f, 1f);
		vEffectSystem.AddText(vPicFrame.transform.position, vTextVector, szText, 1.2f, true);
		vEffectSystem.Add(3, new Vector3(vPicFrame.transform.position.x - 1.5f, vPicFrame.transform.position.y, vPicFrame.transform.position.z));
	}
	/// <summary>
	/// Handles a tap on the picture frame of a kind-0 object. In mode 3 it calls
	/// SetLikeAndBattleSet for the object. Otherwise it shows the +5 Social feedback, claims the
	/// favor reward and hides the frame, its collider and the picture that ObjectNeighbor turned
	/// on.
	/// </summary>
	public virtual void fnTouchNeighbor (GameObject UseObject) {
		MoveInfoScript vMoveInfoScript = (MoveInfoScript)UseObject.transform.parent.gameObject.GetComponent(typeof(MoveInfoScript));
		int iItemIndex = vMoveInfoScript.iPassInt00;
		cArrangeObject vQuestCheck = scGameModel.GetArrangeObject(iItemIndex);
		cArrangeObjectInfo vInfo = scDataTable.GetArrangeObjectInfo(vQuestCheck.iArrangeObjTableIndex);
		if (0 != vInfo.iKind) {
			return;
		}
		
		if (3 == sc_iBase_Move_Sel_Nei) {
			PopupManager vPopupManager = (PopupManager)GameObject.Find("HUDManager").GetComponent("PopupManager");
			if (vPopupManager) {
				vPopupManager.SetLikeAndBattleSet(vQuestCheck);
			}
			
		} else {
			string szText = "+ 5 Social";
			Vector2 vTextVector = new Vector2(0f, 1f);
			vEffectSystem.AddText(UseObject.transform.position, vTextVector, szText, 1.2f, true);
			vEffectSystem.Add(3, new Vector3(UseObject.transform.position.x - 1.5f, UseObject.transform.position.y, UseObject.transform.position.z));
			sGameDB.FavorReward(vQuestCheck.iItemId);
			GameObject vPicFrame = vQuestCheck.ViewObject.transform.FindChild("picframe").gameObject;
			vPicFrame.renderer.enabled = false;
			vPicFrame.collider.enabled = false;
			GameObject vPicUser = vPicFrame.transform.FindChild("picuser").gameObject;
			vPicUser.renderer.enabled = false;
		}
	}
	/// <summary>
	/// Opens the zone-open popup for the zone whose index is stored on the opener's parent cover by
	/// ZoneLockerAdd. The first argument is true when sGameDB.GetZoneOpenIndex() is 0 or more.
	/// Nothing happens when either PopupManager or its PopupZoneOpen is not set.
	/// </summary>
	public virtual void fnTouchZoneOpen (GameObject UseObject) {
		PopupManager vPopupManager = (PopupManager)GameObject.Find("HUDManager").GetComponent("PopupManager");
		if (vPopupManager) {
			MoveInfoScript vMoveInfoScript = (MoveInfoScript)UseObject.transform.parent.GetComponent(typeof(MoveInfoScript));
			if (vPopupManager.PopupZoneOpen) {
				bool tZoneOpenAble = false;
				if (0 <= sGameDB.GetZoneOpenIndex()) {
					tZoneOpenAble = true;
				} else {
					tZoneOpenAble = false;
				}
				
				vPopupManager.SetZoneOpenData(tZoneOpenAble, vMoveInfoScript.iPassInt00);
				vPopupManager.PopupZoneOpen.gameObject.SetActiveRecursively(true);
			}
		}
	}
	/// <summary>
	/// Tap in mode 0 on an occupied node. It first collects a visible reward. For kind 0 it then
	/// reserves the card texture and fills the HUD bottom panel with grade, info and seconds left
	/// until the reward, computed as (reward time - now) / 1000, so 90000 ms gives 90. iNodeIndex
	/// arrives boxed.
	/// </summary>
	public virtual void NomarModeDo (object iNodeIndex) {
		cNode vPickNode = scGameModel.GetNode(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(iNodeIndex));
		if (null != vPickNode && -1 != vPickNode.iArrangeIndex) {
			cArrangeObject vArrange = scGameModel.GetArrangeObject(vPickNode.iArrangeIndex);
			GameObject vDinoReward = vArrange.ViewObject.transform.FindChild("dino_reward").gameObject;
			if (vDinoReward.renderer.enabled) {
				fnTouchDinoReward(vDinoReward);
			}
			
			cArrangeObject vQuestCheck = scGameModel.GetArrangeObject(vPickNode.iArrangeIndex);
			cArrangeObjectInfo vInfo = scDataTable.GetArrangeObjectInfo(vQuestCheck.iArrangeObjTableIndex);
			if (0 == vInfo.iKind) {
				long tRewardTime = sGameDB.GetRewardTime(vQuestCheck.iItemId);
				scObjTexLoadingManager.ReserveLoadCard(vQuestCheck.iArrangeObjTableIndex);
				int iGrade = sGameDB.GetItemGrade(vQuestCheck.iItemId);
				comHud.SetBottomValue(1, iGrade, vInfo, (tRewardTime - sGameDB.GetTime()) / 1000L);
			}
		}
	}
	/// <summary>
	/// Sell request for the object on the _SelectedNode field, which the release handlers clear
	/// only after this call. Sale is refused with lock 1 if an incubating item has the same table
	/// index. It is refused with lock 2 if the object is parent A or B of a hybrid recipe whose C
	/// matches an active hybrid slot. Otherwise the confirm text gets iSellCost×(1+grade), for
	/// example 100 at grade 1 gives 200.
	/// </summary>
	public virtual void SellModeDo () {
		int iArrangeIndex = scGameModel.GetNode(_SelectedNode).iArrangeIndex;
		if (-1 == iArrangeIndex) {
			return;
		}
		
		cArrangeObject vArrangeObject = scGameModel.GetArrangeObject(iArrangeIndex);
		cArrangeObjectInfo vInfo = scDataTable.GetArrangeObjectInfo(vArrangeObject.iArrangeObjTableIndex);
		if (g_PopMgr) {
			for (int iSlot = 0; iSlot < sGameDB.GetIncubateSlotCount(); iSlot += 1) {
				long iItemId = sGameDB.GetIncubateItemId(iSlot);
				cArrangeObject TempObject = scGameModel.FindItem(iItemId);
				if (TempObject != null && vArrangeObject.iArrangeObjTableIndex == TempObject.iArrangeObjTableIndex) {
					g_PopMgr.SetSellLockVisible(1);
					return;
				}
			}
			
			for (int iHybridSlot = 0; iHybridSlot < sGameDB.GetHybridSlotCount(); iHybridSlot += 1) {
				long iHybridTypeId = sGameDB.GetHybridTypeId(iHybridSlot);
				if (-1 != iHybridTypeId) {
					for (int i = 0; i < scDataTable.GetHybridsCount(); i += 1) {
						cHybrid vHybridInfo = scDataTable.GetHybrid(i);
						if (iHybridTypeId == vHybridInfo.C) {
							if (vArrangeObject.iArrangeObjTableIndex == vHybridInfo.A || vArrangeObject.iArrangeObjTableIndex == vHybridInfo.B) {
								g_PopMgr.SetSellLockVisible(2);
								return;
							}
						}
					}
				}
			}
			
			int iSellCost = vInfo.iSellCost * (1 + vArrangeObject.iGrade);
			g_PopMgr.SetSellConformText(vInfo.sLocalName, iSellCost, vInfo.iSellCostCoin, _SelectedNode);
			if (g_PopMgr.PopupConform) {
				g_PopMgr.SetConformDialogOpen();
			}
		}
	}
	/// <summary>
	/// In mode 3, a tap on a kind-0 object calls SetLikeAndBattleSet for it; other nodes do
	/// nothing.
	/// </summary>
	public virtual void NeighborModeDo (object iNodeIndex) {
		cNode vPickNode = scGameModel.GetNode(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(iNodeIndex));
		if (null != vPickNode && -1 != vPickNode.iArrangeIndex) {
			cArrangeObject vArrangeObject = scGameModel.GetArrangeObject(vPickNode.iArrangeIndex);
			cArrangeObjectInfo vInfo = scDataTable.GetArrangeObjectInfo(vArrangeObject.iArrangeObjTableIndex);
			if (0 == vInfo.iKind) {
				g_PopMgr.SetLikeAndBattleSet(vArrangeObject);
			}
		}
	}
	/// <summary>
	/// Returns a lifted object with ObjectReArrangeDo(0, true, true). sc_bMoveSelect is toggled, so
	/// this belongs only where a move is active.
	/// </summary>
	public virtual void MoveModeDoCancle () {
		sc_bMoveSelect = !sc_bMoveSelect;
		scGameModel.ObjectReArrangeDo(0, true, true);
	}
	/// <summary>
	/// Drops the lifted object on the cursor node with the cursor rotation and toggles
	/// sc_bMoveSelect.
	/// </summary>
	public virtual void MoveModeDo () {
		sc_bMoveSelect = !sc_bMoveSelect;
		scGameModel.ObjectReArrangeDo(sc_iLastArrargementNodeIndex, sc_bCurrentCurrorRot, false);
	}
	/// <summary>
	/// Lifts an existing object for moving; nodes of use type 0 or 1 are refused. The cursor takes
	/// the object's table index and rotation, the model's re-arrange begins and the view is
	/// deactivated. The cursor then starts on the object's first node in touch mode 1, so drags
	/// move it.
	/// </summary>
	public virtual void MoveModeStart (int _SelectedNode) {
		cNode vNode = scGameModel.GetNode(_SelectedNode);
		if (null == vNode) {
			return;
		}
		
		if (0 == vNode.iNodeUseType) {
			return;
		}
		
		if (1 == vNode.iNodeUseType) {
			return;
		}
		
		sc_bMoveSelect = true;
		cArrangeObject vArrangeObject = scGameModel.GetArrangeObject(vNode.iArrangeIndex);
		sc_iArrangeObjInfoIndex = vArrangeObject.iArrangeObjTableIndex;
		sc_bCurrentCurrorRot = vArrangeObject.bRot;
		ArrangeObjectRot(sc_bCurrentCurrorRot);
		g_ObjInfoIndexForCurror = vArrangeObject.iArrangeObjTableIndex;
		scObjTexLoadingManager.ReserveLoad(g_ObjInfoIndexForCurror);
		scGameModel.ObjectReArrangeBegin(vNode.iArrangeIndex);
		vArrangeObject.ViewObject.SetActiveRecursively(false);
		// Assigns the parameter, which hides the field of the same name, so the _SelectedNode
		// field is left unchanged.
		_SelectedNode = vArrangeObject.aiUseNodeIndexes[0];
		ArrangeObjectColor(scGameModel.EnableArrange(_SelectedNode, sc_iArrangeObjInfoIndex));
		ArrangeObjectMoveNodeIndex(_SelectedNode, sc_iArrangeObjInfoIndex);
		sc_iLastArrargementNodeIndex = _SelectedNode;
		sc_iGameTouchMode = 1;
		scFlyManager.StopFlyDino(sc_iArrangeObjInfoIndex);
	}
	/// <summary>
	/// Moves the cursor to iUseIndex and colours it by whether placement is allowed there. When the
	/// pointer is in the outer 20% of the screen, the camera scrolls 6 units per second toward the
	/// pointer's side. iInPutMode 1 reads the first touch and 2 the mouse. Example: at the right
	/// edge, centre minus pointer is negative in x, so camera x increases.
	/// </summary>
	public virtual void ArrangeObjectMoveInputProcess (int iUseIndex, int iInPutMode) {
		ArrangeObjectColor(scGameModel.EnableArrange(iUseIndex, sc_iArrangeObjInfoIndex));
		ArrangeObjectMoveNodeIndex(iUseIndex, sc_iArrangeObjInfoIndex);
		sc_iLastArrargementNodeIndex = iUseIndex;
		Vector3 vPos = new Vector3(0f, 0f, 0f);
		if (1 == iInPutMode) {
			vPos = Input.touches[0].position;
		} else if (2 == iInPutMode) {
			vPos = Input.mousePosition;
		}
		
		if (vPos.x > (Screen.width * 0.8f) || vPos.x < (Screen.width * 0.2f) || vPos.y > (Screen.height * 0.8f) || vPos.y < (Screen.height * 0.2f)) {
			Vector2 vecss = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f) - (Vector2)vPos;
			vecss.Normalize();
			Vector3 vCameraPos = Camera.main.transform.position;
			vCameraPos.x = Camera.main.transform.position.x - (vecss.x * sf_DeltaTime * 6f);
			Camera.main.transform.position = vCameraPos;
			float vAngle1 = Camera.main.transform.position.z - (vecss.y * sf_DeltaTime * 6f);
			vCameraPos = Camera.main.transform.position;
			vCameraPos.z = vAngle1;
			Camera.main.transform.position = vCameraPos;
		}
	}
	/// <summary>
	/// Starts placing a new object of table index iTableIndex, only in mode 0 or when no placement
	/// is active. Starting from the node under the screen centre, it searches all 6400 nodes for
	/// the nearest one, by squared centre distance, that is empty, unused and accepted by
	/// EnableArrange. The camera and cursor then move there. It returns false and hides the cursor
	/// when the centre lies off the grid or no node fits.
	/// </summary>
	public virtual bool ArrangeObjCreate (int iTableIndex) {
		bool bIsPossiblePos = false;
		if (0 == sc_iBase_Move_Sel_Nei || 0 == sc_iGameTouchMode) {
			sc_iGameTouchMode = 1;
			Vector2 vScreenCenter = default(Vector2);
			vScreenCenter.x = Screen.width / 2;
			vScreenCenter.y = Screen.height / 2;
			Ray thisRay = Camera.main.ScreenPointToRay(vScreenCenter);
			float MouseDx = thisRay.origin.x;
			float MouseDy = thisRay.origin.z * 2f;
			float sinTheta = -0.7853982f;
			float fPointMoveDx = ((MouseDx * Mathf.Cos(sinTheta)) - (MouseDy * Mathf.Sin(sinTheta))) / 1.4142135f;
			float fPointMoveDy = ((MouseDx * Mathf.Sin(sinTheta)) + (MouseDy * Mathf.Cos(sinTheta))) / 1.4142135f;
			int MouseX = (int)fPointMoveDx;
			int MouseY = (int)fPointMoveDy;
			int index = (MouseY * 80) + MouseX;
			sc_bCurrentCurrorRot = false;
			ArrangeObjectRot(sc_bCurrentCurrorRot);
			int iObjectIndex = iTableIndex;
			sc_iArrangeObjInfoIndex = iObjectIndex;
			if (-1 != iObjectIndex) {
				g_ObjInfoIndexForCurror = sc_iArrangeObjInfoIndex;
				scObjTexLoadingManager.ReserveLoad(g_ObjInfoIndexForCurror);
				if (0 <= fPointMoveDx && 80f > fPointMoveDx && 0 <= fPointMoveDy && 80f > fPointMoveDy) {
					// acNodes is indexed directly; the float range test above keeps index inside 0
					// to 6399.
					Vector2 vOriginv = new Vector2(scGameModel.acNodes[index].fCenterx, scGameModel.acNodes[index].fCentery);
					int iIndex = index;
					float fMin = 900000000f;
					// The scan covers every node. Ties keep the lower index, because only a
					// strictly smaller distance replaces the best.
					for (int i = 0; i < 6400; i += 1) {
						if (0 == scGameModel.acNodes[i].iNodeUseType && -1 == scGameModel.acNodes[i].iArrangeIndex && scGameModel.EnableArrange(i, sc_iArrangeObjInfoIndex)) {
							Vector2 vGoalv = new Vector2(scGameModel.acNodes[i].fCenterx, scGameModel.acNodes[i].fCentery);
							float fdis = Vector2.SqrMagnitude(new Vector2(vOriginv.x - vGoalv.x, vOriginv.y - vGoalv.y));
							if (fdis < fMin) {
								fMin = fdis;
								iIndex = i;
								bIsPossiblePos = true;
							}
						}
					}
					
					// No node on the map can take this object.
					if (!bIsPossiblePos) {
						sc_iGameTouchMode = 0;
						ArrangeObjectHide();
						return false;
					}
					
					index = iIndex;
					Vector3 vCameraPos = Camera.main.transform.position;
					// The camera centres on the chosen node's origin.
					vCameraPos.x = scGameModel.acNodes[index].fOriginx;
					Camera.main.transform.position = vCameraPos;
					vCameraPos = Camera.main.transform.position;
					vCameraPos.z = scGameModel.acNodes[index].fOriginy;
					Camera.main.transform.position = vCameraPos;
					ArrangeObjectColor(scGameModel.EnableArrange(index, sc_iArrangeObjInfoIndex));
					ArrangeObjectMoveNodeIndex(index, sc_iArrangeObjInfoIndex);
					sc_iLastArrargementNodeIndex = index;
					return true;
				} else {
					sc_iGameTouchMode = 0;
					ArrangeObjectHide();
					return false;
				}
			}
		}
		
		return false;
	}
	/// <summary>
	/// Tests whether an NPC on iNodeIndex may step by iMoveNum. It returns 1 when the target is
	/// outside 0 to 6399 and 2 when the target is a cage node (use type 2). It returns 3 for use
	/// type 1, 3 or 5, a type-6 node holding table 4002 to 4004, or a step that wraps past an edge,
	/// and 0 otherwise. Type-6 nodes holding 4000 or 4001 stay walkable. Example: node 79 with +1
	/// targets 80, which is in range, but (79+1)%80 is 0, so the result is 3.
	/// </summary>
	public virtual int EnableNpcMove (int iNodeIndex, int iMoveNum) {
		bool bPossibleMove = false;
		if (0 > iNodeIndex + iMoveNum || 6400 <= iNodeIndex + iMoveNum) {
			return 1;
		}
		
		cNode vNode = scGameModel.GetNode(iNodeIndex + iMoveNum);
		if (null != vNode) {
			if (2 == vNode.iNodeUseType) {
				return 2;
			}
			
			if (6 == vNode.iNodeUseType) {
				cArrangeObject vArrangeObject = scGameModel.GetArrangeObject(vNode.iArrangeIndex);
				if (null != vArrangeObject) {
					if (4002 == vArrangeObject.iArrangeObjTableIndex || 4003 == vArrangeObject.iArrangeObjTableIndex || 4004 == vArrangeObject.iArrangeObjTableIndex) {
						return 3;
					}
				}
				
			} else if (1 == vNode.iNodeUseType || 3 == vNode.iNodeUseType || 5 == vNode.iNodeUseType) {
				return 3;
			}
		}
		
		// Step sizes other than ±1 and ±80 leave bPossibleMove false and return 3.
		if (1 == iMoveNum) {
			if (0 == (iNodeIndex + 1) % 80) {
				bPossibleMove = false;
			} else {
				bPossibleMove = true;
			}
			
		} else if (80 == iMoveNum) {
			if (6320 <= iNodeIndex) {
				bPossibleMove = false;
			} else {
				bPossibleMove = true;
			}
		}
		
		if (-1 == iMoveNum) {
			if (0 == iNodeIndex % 80) {
				bPossibleMove = false;
			} else {
				bPossibleMove = true;
			}
		}
		
		if (-80 == iMoveNum) {
			if (79 >= iNodeIndex) {
				bPossibleMove = false;
			} else {
				bPossibleMove = true;
			}
		}
		
		if (!bPossibleMove) {
			return 3;
		}
		
		return 0;
	}
	/// <summary>
	/// true enters mode 3 and false returns to mode 0.
	/// </summary>
	public virtual void VisitNeighbor (bool bgo) {
		if (bgo) {
			ChangeBaseMoveSel(3);
		} else {
			ChangeBaseMoveSel(0);
		}
	}
	/// <summary>
	/// Switches the interaction mode after hiding the cursor and returning any lifted object. Touch
	/// mode and the move flag are reset afterwards.
	/// </summary>
	public virtual void ChangeBaseMoveSel (int iMode) {
		ArrangeObjectHide();
		if (sc_bMoveSelect) {
			sc_bMoveSelect = !sc_bMoveSelect;
			scGameModel.ObjectReArrangeDo(0, true, true);
		}
		
		sc_iBase_Move_Sel_Nei = iMode;
		// Only values above 3 are reset to 0.
		if (3 < sc_iBase_Move_Sel_Nei) {
			sc_iBase_Move_Sel_Nei = 0;
		}
		
		sc_iGameTouchMode = 0;
		sc_bMoveSelect = false;
	}
	/// <summary>
	/// true faces the cursor sprite with Euler (90,0,0) and false with (270,180,0), the same pair
	/// used for placed views and NPCs.
	/// </summary>
	public virtual void ArrangeObjectRot (bool bRot) {
		if (bRot) {
			ArrangeObjectViewDino.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		} else {
			ArrangeObjectViewDino.transform.rotation = Quaternion.Euler(270f, 180f, 0f);
		}
	}
	/// <summary>
	/// Shows the cursor sprite once frame 0 of the info's texture exists and shows the loading
	/// sprite until then. Returns whether the sprite is shown.
	/// </summary>
	public virtual bool ArrangeObjectChangeTexture (int iArrangeObjectInfoIndex) {
		int ret_bool = 0;
		ArrangeObjectViewDino.renderer.enabled = false;
		ArrangeObjectLoading.renderer.enabled = true;
		if (-1 == iArrangeObjectInfoIndex) {
			ret_bool = 0;
		} else if (null == scDataTable.GetTexture(iArrangeObjectInfoIndex, 0)) {
			ret_bool = 0;
		} else {
			ArrangeObjectViewDino.renderer.enabled = true;
			ArrangeObjectLoading.renderer.enabled = false;
			ArrangeObjectViewDino.renderer.material.mainTexture = scDataTable.GetTexture(iArrangeObjectInfoIndex, 0);
			ret_bool = 1;
		}
		
		return (ret_bool != 0);
	}
	/// <summary>
	/// Puts the cursor on a node at height 5, with sizes 2 and 4 half a unit further in z, and
	/// scales it for sizes 1 to 4. The plane is (2×size, size). The sprite's x is 2×size; its y is
	/// 1.25×size for style 0, 4×size for style 2 and 2×size otherwise. Its local z is 1.5×size for
	/// style 2, 0.5×size for other styles and 0.125, 0.25, 0.4 or 0.5 for style 0. Other sizes keep
	/// the previous scale.
	/// </summary>
	public virtual bool ArrangeObjectMoveNodeIndex (int iNodeIndex, int iArrangeObjectInfoIndex) {
		cNode vPickNode = scGameModel.GetNode(iNodeIndex);
		ArrangeObject.transform.position = new Vector3(vPickNode.fOriginx, 5f, vPickNode.fOriginy);
		int iSize = scDataTable.GetArrangeObjectInfoSize(iArrangeObjectInfoIndex);
		int iStyle = scDataTable.GetArrangeObjectInfoTexStyle(iArrangeObjectInfoIndex);
		Vector3 vPos = ArrangeObject.transform.position;
		if (1 == iSize || 3 == iSize) {
			vPos.z = vPickNode.fOriginy;
		} else {
			vPos.z = vPickNode.fOriginy + 0.5f;
		}
		ArrangeObject.transform.position = vPos;
		
		Vector3 vPlaneScale;
		Vector3 vDinoPos;
		Vector3 vDinoScale;
		if (1 == iSize) {
			vPlaneScale = ArrangeObjectViewPlane.transform.localScale;
			vPlaneScale.x = 2;
			vPlaneScale.y = 1;
			ArrangeObjectViewPlane.transform.localScale = vPlaneScale;
			if (0 == iStyle) {
				vDinoPos = ArrangeObjectViewDino.transform.localPosition;
				vDinoPos.z = 0.125f;
				ArrangeObjectViewDino.transform.localPosition = vDinoPos;
				vDinoScale = ArrangeObjectViewDino.transform.localScale;
				vDinoScale.x = 2;
				vDinoScale.y = 1.25f;
				ArrangeObjectViewDino.transform.localScale = vDinoScale;
			} else if (2 == iStyle) {
				vDinoPos = ArrangeObjectViewDino.transform.localPosition;
				vDinoPos.z = 1.5f;
				ArrangeObjectViewDino.transform.localPosition = vDinoPos;
				vDinoScale = ArrangeObjectViewDino.transform.localScale;
				vDinoScale.x = 2;
				vDinoScale.y = 4;
				ArrangeObjectViewDino.transform.localScale = vDinoScale;
			} else {
				vDinoPos = ArrangeObjectViewDino.transform.localPosition;
				vDinoPos.z = 0.5f;
				ArrangeObjectViewDino.transform.localPosition = vDinoPos;
				vDinoScale = ArrangeObjectViewDino.transform.localScale;
				vDinoScale.x = 2;
				vDinoScale.y = 2;
				ArrangeObjectViewDino.transform.localScale = vDinoScale;
			}
			
		} else if (2 == iSize) {
			vPlaneScale = ArrangeObjectViewPlane.transform.localScale;
			vPlaneScale.x = 4;
			vPlaneScale.y = 2;
			ArrangeObjectViewPlane.transform.localScale = vPlaneScale;
			if (0 == iStyle) {
				vDinoPos = ArrangeObjectViewDino.transform.localPosition;
				vDinoPos.z = 0.25f;
				ArrangeObjectViewDino.transform.localPosition = vDinoPos;
				vDinoScale = ArrangeObjectViewDino.transform.localScale;
				vDinoScale.x = 4;
				vDinoScale.y = 2.5f;
				ArrangeObjectViewDino.transform.localScale = vDinoScale;
			} else if (2 == iStyle) {
				vDinoPos = ArrangeObjectViewDino.transform.localPosition;
				vDinoPos.z = 3;
				ArrangeObjectViewDino.transform.localPosition = vDinoPos;
				vDinoScale = ArrangeObjectViewDino.transform.localScale;
				vDinoScale.x = 4;
				vDinoScale.y = 8;
				ArrangeObjectViewDino.transform.localScale = vDinoScale;
			} else {
				vDinoPos = ArrangeObjectViewDino.transform.localPosition;
				vDinoPos.z = 1;
				ArrangeObjectViewDino.transform.localPosition = vDinoPos;
				vDinoScale = ArrangeObjectViewDino.transform.localScale;
				vDinoScale.x = 4;
				vDinoScale.y = 4;
				ArrangeObjectViewDino.transform.localScale = vDinoScale;
			}
			
		} else if (3 == iSize) {
			vPlaneScale = ArrangeObjectViewPlane.transform.localScale;
			vPlaneScale.x = 6;
			vPlaneScale.y = 3;
			ArrangeObjectViewPlane.transform.localScale = vPlaneScale;
			if (0 == iStyle) {
				vDinoPos = ArrangeObjectViewDino.transform.localPosition;
				vDinoPos.z = 0.4f;
				ArrangeObjectViewDino.transform.localPosition = vDinoPos;
				vDinoScale = ArrangeObjectViewDino.transform.localScale;
				vDinoScale.x = 6;
				vDinoScale.y = 3.75f;
				ArrangeObjectViewDino.transform.localScale = vDinoScale;
			} else if (2 == iStyle) {
				vDinoPos = ArrangeObjectViewDino.transform.localPosition;
				vDinoPos.z = 4.5f;
				ArrangeObjectViewDino.transform.localPosition = vDinoPos;
				vDinoScale = ArrangeObjectViewDino.transform.localScale;
				vDinoScale.x = 6;
				vDinoScale.y = 12;
				ArrangeObjectViewDino.transform.localScale = vDinoScale;
			} else {
				vDinoPos = ArrangeObjectViewDino.transform.localPosition;
				vDinoPos.z = 1.5f;
				ArrangeObjectViewDino.transform.localPosition = vDinoPos;
				vDinoScale = ArrangeObjectViewDino.transform.localScale;
				vDinoScale.x = 6;
				vDinoScale.y = 6;
				ArrangeObjectViewDino.transform.localScale = vDinoScale;
			}
			
		} else if (4 == iSize) {
			vPlaneScale = ArrangeObjectViewPlane.transform.localScale;
			vPlaneScale.x = 8;
			vPlaneScale.y = 4;
			ArrangeObjectViewPlane.transform.localScale = vPlaneScale;
			if (0 == iStyle) {
				vDinoPos = ArrangeObjectViewDino.transform.localPosition;
				vDinoPos.z = 0.5f;
				ArrangeObjectViewDino.transform.localPosition = vDinoPos;
				vDinoScale = ArrangeObjectViewDino.transform.localScale;
				vDinoScale.x = 8;
				vDinoScale.y = 5f;
				ArrangeObjectViewDino.transform.localScale = vDinoScale;
			} else if (2 == iStyle) {
				vDinoPos = ArrangeObjectViewDino.transform.localPosition;
				vDinoPos.z = 6;
				ArrangeObjectViewDino.transform.localPosition = vDinoPos;
				vDinoScale = ArrangeObjectViewDino.transform.localScale;
				vDinoScale.x = 8;
				vDinoScale.y = 16;
				ArrangeObjectViewDino.transform.localScale = vDinoScale;
			} else {
				vDinoPos = ArrangeObjectViewDino.transform.localPosition;
				vDinoPos.z = 2;
				ArrangeObjectViewDino.transform.localPosition = vDinoPos;
				vDinoScale = ArrangeObjectViewDino.transform.localScale;
				vDinoScale.x = 8;
				vDinoScale.y = 8;
				ArrangeObjectViewDino.transform.localScale = vDinoScale;
			}
		}
		
		return true;
	}
	/// <summary>
	/// Parks the cursor at 10000 on each axis and clears its info index, so the next
	/// ArrangeObjectChangeTexture call turns off the object sprite.
	/// </summary>
	public virtual void ArrangeObjectHide () {
		g_ObjInfoIndexForCurror = -1;
		ArrangeObject.transform.position = new Vector3(10000f, 10000f, 10000f);
	}
	/// <summary>
	/// Green when the cursor node accepts the object, red otherwise.
	/// </summary>
	public virtual void ArrangeObjectColor (bool bEnableColor) {
		if (bEnableColor) {
			ArrangeObjectViewPlane.renderer.material.color = Color.green;
			int NA = 100;
			Color vColor = ArrangeObjectViewPlane.renderer.material.color;
			vColor.a = NA;
			ArrangeObjectViewPlane.renderer.material.color = vColor;
		} else {
			ArrangeObjectViewPlane.renderer.material.color = Color.red;
			int NA = 100;
			Color vColor = ArrangeObjectViewPlane.renderer.material.color;
			vColor.a = NA;
			ArrangeObjectViewPlane.renderer.material.color = vColor;
		}
	}
	/// <summary>
	/// Resets the cell map before AddTrash scatters a new zone's trash.
	/// </summary>
	protected virtual void ClearTrashACompare () {
		for (int i = 0; i < 100; i++) {
			aiTrashACV[i] = false;
		}
	}
	/// <summary>
	/// Picks a random free cell of a 10×10 zone in up to 10 tries, marks it used and returns its
	/// node offset z×80+x; for example, cell x 3, z 2 is slot 23 and offset 163. Returns -1 when
	/// all 10 tries land on used cells.
	/// </summary>
	protected virtual int GetTrashACV () {
		int iBack = -1;
		int iSideX = 0;
		int iSideZ = 0;
		for (int i = 0; i < 10; i++) {
			iSideX = UnityEngine.Random.Range(0, 10);
			iSideZ = UnityEngine.Random.Range(0, 10);
			if (aiTrashACV[iSideZ * 10 + iSideX]) {
				continue;
			}
			
			aiTrashACV[iSideZ * 10 + iSideX] = true;
			iBack = iSideZ * 10 + iSideX;
			break;
		}
		if (-1 != iBack) {
			iBack = iSideZ * 80 + iSideX;
		}
		
		return iBack;
	}
	/// <summary>
	/// Creates up to iTrashNum trash objects from prefab iUseTrash on random free cells of one
	/// zone. Each one is grey, recorded in the zone's avTrash and tagged with the zone index in
	/// MoveInfoScript. When GetTrashACV fails, the rest of this batch is dropped. Only iSize 1 with
	/// style 0 or 2 reshapes the view, using the same values as placed objects.
	/// </summary>
	protected virtual void AddTrashDetail (int iZoneIndex, int iNodeStartIndex, int iTrashNum, int iUseTrash, int iSize, int iStyle) {
		cZoneLocker vZoneLocker = scGameModel.GetZoneLocker(iZoneIndex);
		for (int i = 0; i < iTrashNum; i++) {
			int strt_zone_busj = GetTrashACV();
			if (-1 == strt_zone_busj) {
				return;
			}
			
			int iTargetNodeIndex = iNodeStartIndex + strt_zone_busj;
			cNode vPickNode = scGameModel.GetNode(iTargetNodeIndex);
			// Created at the origin, then moved to the node with the shared depth formula.
			GameObject vViewObject = (GameObject)Instantiate(sc_TrahchModel[iUseTrash], new Vector3(0f, 0f, 0f), Quaternion.identity);
			Vector3 vPos = vViewObject.transform.position;
			vPos.x = vPickNode.fOriginx;
			vViewObject.transform.position = vPos;
			vPos = vViewObject.transform.position;
			vPos.z = vPickNode.fOriginy;
			vViewObject.transform.position = vPos;
			float fAddZOrder = Vector2.SqrMagnitude(new Vector2(vViewObject.transform.position.x, vViewObject.transform.position.z)) * 0.001f;
			vPos = vViewObject.transform.position;
			vPos.y = -90 - fAddZOrder;
			vViewObject.transform.position = vPos;
			Transform tLview = vViewObject.transform.FindChild("trashview");
			// Grey marks trash in a locked zone; ZoneLockerOpen turns it white.
			vViewObject.transform.FindChild("trashview").renderer.material.color = Color.gray;
			vZoneLocker.avTrash.Add(vViewObject);
			if (1 == iSize) {
				Vector3 vViewPos;
				Vector3 vViewScale;
				if (0 == iStyle) {
					vViewPos = tLview.localPosition;
					vViewPos.z = 0.125f;
					tLview.localPosition = vViewPos;
					vViewScale = tLview.localScale;
					vViewScale.x = 2;
					vViewScale.y = 1.25f;
					tLview.localScale = vViewScale;
				} else if (2 == iStyle) {
					vViewPos = tLview.localPosition;
					vViewPos.z = 1.5f;
					tLview.localPosition = vViewPos;
					vViewScale = tLview.localScale;
					vViewScale.x = 2;
					vViewScale.y = 4;
					tLview.localScale = vViewScale;
				}
			}
			
			MoveInfoScript vMoveInfoScript = (MoveInfoScript)vViewObject.GetComponent(typeof(MoveInfoScript));
			vMoveInfoScript.iPassInt00 = iZoneIndex;
		}
	}
	/// <summary>
	/// Scatters 15 trash objects (3+3+2+2+2+1+1+1) over a zone's 10×10 node block. Zones form an
	/// 8×8 grid; for example, zone 9 is row 1, column 1 and starts at node 1×800 + 1×10 = 810. The
	/// cell map is cleared first, so pieces in this zone never overlap.
	/// </summary>
	public virtual void AddTrash (int iZoneIndex) {
		ClearTrashACompare();
		int iLocalZoneZ = iZoneIndex / 8;
		int iLocalZoneX = iZoneIndex % 8;
		int iNodeStartIndex = (iLocalZoneZ * 800) + (iLocalZoneX * 10);
		AddTrashDetail(iZoneIndex, iNodeStartIndex, 3, 0, 1, 0);
		AddTrashDetail(iZoneIndex, iNodeStartIndex, 3, 1, 1, 0);
		AddTrashDetail(iZoneIndex, iNodeStartIndex, 2, 2, 1, 2);
		AddTrashDetail(iZoneIndex, iNodeStartIndex, 2, 3, 1, 2);
		AddTrashDetail(iZoneIndex, iNodeStartIndex, 2, 4, 1, 2);
		AddTrashDetail(iZoneIndex, iNodeStartIndex, 1, 5, 1, 2);
		AddTrashDetail(iZoneIndex, iNodeStartIndex, 1, 6, 1, 2);
		AddTrashDetail(iZoneIndex, iNodeStartIndex, 1, 7, 1, 2);
	}
	/// <summary>
	/// Starts loading every frame of an info, only once: iLoadTexture -1 means not started and
	/// becomes 0 here. Each slot holds the placeholder until its callback fills it. The path is
	/// img/ plus a kind folder, the texture name, the frame number and .png, so kind 0, name trex,
	/// frame 2 gives img/dino/trex2.png. Kinds outside 0 to 6 get no folder.
	/// </summary>
	public virtual void _ArrangeObjectInfoTextureLoad (int iObjectID) {
		cArrangeObjectInfo vInfo = scDataTable.GetArrangeObjectInfo(iObjectID);
		if (null == vInfo) {
			return;
		}
		
		if (-1 != vInfo.iLoadTexture) {
			return;
		}
		
		vInfo.iLoadTexture = 0;
		vInfo.tTextures = new Texture2D[vInfo.iTextureCount];
		vInfo.bTextureLoaded = new bool[vInfo.iTextureCount];
		vInfo.sSha1TexName = new string[vInfo.iTextureCount];
		for (int i = 0; i < vInfo.iTextureCount; i++) {
			vInfo.tTextures[i] = sc_NoneTexture;
			string szKindf = String.Empty;
			if (0 == vInfo.iKind) {
				szKindf = "dino/";
			} else if (1 == vInfo.iKind) {
				szKindf = "food/";
			} else if (2 == vInfo.iKind) {
				szKindf = "faci/";
			} else if (3 == vInfo.iKind) {
				szKindf = "deco/";
			} else if (4 == vInfo.iKind) {
				szKindf = "road/";
			} else if (5 == vInfo.iKind) {
				szKindf = "river/";
			} else if (6 == vInfo.iKind) {
				szKindf = "wall/";
			}
			
			// Kind-0 names are trimmed and written back to the info, so surrounding whitespace
			// never reaches the path.
			if (0 == vInfo.iKind) {
				vInfo.sTexName = vInfo.sTexName.Trim();
			}
			
			string szTexturesName = "img/" + szKindf + vInfo.sTexName + i + ".png";
			// The callback receives the info and frame index i, so it knows which slot to fill.
			scPackageSystem.LoadTexture(szTexturesName, new ArgCallback((UnityScript.Lang.Array)(System.Array)new object[] {
						vInfo, 
						i
					}, new CompilerGenerated.bz(ArrangeObjectTextureLoaded)));
		}
	}
	/// <summary>
	/// Loads only frame 0 as the card image, only once: iLoadCardTex goes from -1 to 0 here and to
	/// 2 when the callback stores the texture.
	/// </summary>
	public virtual void _ArrangeObjectInfoCardTextureLoad (int iObjectID) {
		cArrangeObjectInfo vInfo = scDataTable.GetArrangeObjectInfo(iObjectID);
		if (null == vInfo) {
			return;
		}
		
		if (-1 != vInfo.iLoadCardTex) {
			return;
		}
		
		vInfo.bCardTextureLoaded = false;
		vInfo.tCardTexture = null;
		vInfo.iLoadCardTex = 0;
		string szKindf = string.Empty;
		if (0 == vInfo.iKind) {
			szKindf = "dino/";
		} else if (1 == vInfo.iKind) {
			szKindf = "food/";
		} else if (2 == vInfo.iKind) {
			szKindf = "faci/";
		} else if (3 == vInfo.iKind) {
			szKindf = "deco/";
		} else if (4 == vInfo.iKind) {
			szKindf = "road/";
		} else if (5 == vInfo.iKind) {
			szKindf = "river/";
		} else if (6 == vInfo.iKind) {
			szKindf = "wall/";
		}
		
		string szTexturesName = "img/" + szKindf + vInfo.sTexName + "0.png";
		scPackageSystem.LoadTexture(szTexturesName, new ArgCallback((UnityScript.Lang.Array)(System.Array)new object[] {
					vInfo
				}, new CompilerGenerated.bz((UnityScript.Lang.Array args, object tex) => {
					cArrangeObjectInfo vLoadInfo = args[0] as cArrangeObjectInfo;
					vLoadInfo.bCardTextureLoaded = true;
					vLoadInfo.tCardTexture = tex as Texture2D;
					vLoadInfo.iLoadCardTex = 2;
				})));
	}
	public virtual void Main () {
	}
	/// <summary>
	/// Tints all four ZoneOpener children red at alpha 0.6. Color is a struct, so each alpha change
	/// is made on a copy that is then written back.
	/// </summary>
	internal void ReservationZoneOpen (cZoneLocker UseZoneLocker) {
		Color vColor;
		UseZoneLocker.ViewObject.transform.FindChild("ZoneOpener00").gameObject.renderer.material.color = Color.red;
		vColor = UseZoneLocker.ViewObject.transform.FindChild("ZoneOpener00").gameObject.renderer.material.color;
		vColor.a = 0.6f;
		UseZoneLocker.ViewObject.transform.FindChild("ZoneOpener00").gameObject.renderer.material.color = vColor;
		UseZoneLocker.ViewObject.transform.FindChild("ZoneOpener01").gameObject.renderer.material.color = Color.red;
		vColor = UseZoneLocker.ViewObject.transform.FindChild("ZoneOpener01").gameObject.renderer.material.color;
		vColor.a = 0.6f;
		UseZoneLocker.ViewObject.transform.FindChild("ZoneOpener01").gameObject.renderer.material.color = vColor;
		UseZoneLocker.ViewObject.transform.FindChild("ZoneOpener02").gameObject.renderer.material.color = Color.red;
		vColor = UseZoneLocker.ViewObject.transform.FindChild("ZoneOpener02").gameObject.renderer.material.color;
		vColor.a = 0.6f;
		UseZoneLocker.ViewObject.transform.FindChild("ZoneOpener02").gameObject.renderer.material.color = vColor;
		UseZoneLocker.ViewObject.transform.FindChild("ZoneOpener03").gameObject.renderer.material.color = Color.red;
		vColor = UseZoneLocker.ViewObject.transform.FindChild("ZoneOpener03").gameObject.renderer.material.color;
		vColor.a = 0.6f;
		UseZoneLocker.ViewObject.transform.FindChild("ZoneOpener03").gameObject.renderer.material.color = vColor;
	}
	/// <summary>
	/// Added to sGameEvent.onGameLogicReward in GameStart, but its body is empty.
	/// </summary>
	internal void GameLogicReward (long iItemId, int iAddMoney, int iAddExp) {
	}
	/// <summary>
	/// Destroys the NPC's view and clears both references to it.
	/// </summary>
	internal void NpcDeArrange (cNpcObject vNpcObject) {
		Destroy(vNpcObject.gNpcObject);
		vNpcObject.gNpcObject = null;
		vNpcObject.rForAniNpcRender = null;
	}
	/// <summary>
	/// Creates an NPC view at the node's origin using the shared depth formula. It caches the
	/// npcview renderer, which NpcProcess rotates and animates.
	/// </summary>
	internal void NpcArrange (cNpcObject vNpcObject, int iNode) {
		float fAddZOrder = 0f;
		vNpcObject.gNpcObject = (GameObject)Instantiate(sc_Prefab_NpcModel, new Vector3(0f, 0.2f, 0f), Quaternion.identity);
		Vector3 vNpcPos = vNpcObject.gNpcObject.transform.position;
		vNpcPos.x = scGameModel.GetNode(iNode).fOriginx;
		vNpcObject.gNpcObject.transform.position = vNpcPos;
		vNpcPos = vNpcObject.gNpcObject.transform.position;
		vNpcPos.z = scGameModel.GetNode(iNode).fOriginy;
		vNpcObject.gNpcObject.transform.position = vNpcPos;
		fAddZOrder = Vector2.SqrMagnitude(new Vector2(vNpcObject.gNpcObject.transform.position.x, vNpcObject.gNpcObject.transform.position.z)) * 0.001f;
		vNpcPos = vNpcObject.gNpcObject.transform.position;
		vNpcPos.y = -90 - fAddZOrder;
		vNpcObject.gNpcObject.transform.position = vNpcPos;
		vNpcObject.rForAniNpcRender = vNpcObject.gNpcObject.transform.FindChild("npcview").renderer;
	}
	/// <summary>
	/// Opens a zone. It sets the camera limit from the zone and destroys the cover. Its trash is
	/// turned white and moved into aWhiteTrash, which DestroyAllWhiteTrash then destroys at once
	/// together with any earlier white trash. Each existing neighbour in the 8×8 zone grid then
	/// goes to ZoneOpenAround, diagonals with -1. Example: zone 9 updates 17, 1, 10 and 8, then 0,
	/// 2, 16 and 18. bServerPush is not read here.
	/// </summary>
	internal void ZoneLockerOpen (int iOpenZoneIndex, bool bServerPush) {
		cZoneLocker zoneLocker = scGameModel.GetZoneLocker(iOpenZoneIndex);
		if (null == zoneLocker) {
			return;
		}
		
		scUseMainCamera.LimitSet(zoneLocker);
		Destroy(zoneLocker.ViewObject);
		UnityScript.Lang.Array vWhitetmp = zoneLocker.avTrash;
		if (null != vWhitetmp) {
			for (int i = 0; i < vWhitetmp.length; i++) {
				GameObject vDestObject = vWhitetmp[i] as GameObject;
				vDestObject.transform.FindChild("trashview").renderer.material.color = Color.white;
				aWhiteTrash.Add(vDestObject);
			}
			vWhitetmp = null;
			zoneLocker.avTrash = null;
		}
		
		DestroyAllWhiteTrash();
		zoneLocker.ViewObject = null;
		// Zone rows start at multiples of 8, so 56 and above is the last row and 7 and below the
		// first.
		if (56 > iOpenZoneIndex) {
			ZoneOpenAround(iOpenZoneIndex + 8, 0);
		}
		
		if (7 < iOpenZoneIndex) {
			ZoneOpenAround(iOpenZoneIndex - 8, 1);
		}
		
		if (0 != (iOpenZoneIndex + 1) % 8) {
			ZoneOpenAround(iOpenZoneIndex + 1, 2);
		}
		
		if (0 != iOpenZoneIndex % 8) {
			ZoneOpenAround(iOpenZoneIndex - 1, 3);
		}
		
		if (7 < iOpenZoneIndex && 0 != iOpenZoneIndex % 8) {
			ZoneOpenAround(iOpenZoneIndex - 9, -1);
		}
		
		if (7 < iOpenZoneIndex && 0 != (iOpenZoneIndex + 1) % 8) {
			ZoneOpenAround(iOpenZoneIndex - 7, -1);
		}
		
		if (0 != iOpenZoneIndex % 8 && 56 > iOpenZoneIndex) {
			ZoneOpenAround(iOpenZoneIndex + 7, -1);
		}
		
		if (56 > iOpenZoneIndex && 0 != (iOpenZoneIndex + 1) % 8) {
			ZoneOpenAround(iOpenZoneIndex + 9, -1);
		}
	}
	/// <summary>
	/// Creates the cover of a locked zone with all four openers inactive until ZoneOpenAround
	/// activates one. The zone index goes into MoveInfoScript for the opener and trash handlers.
	/// </summary>
	internal void ZoneLockerAdd (cZoneLocker vZoneLocker) {
		vZoneLocker.ViewObject = (GameObject)Instantiate(sc_ZoneCoverModel, vZoneLocker.vPos, Quaternion.identity);
		vZoneLocker.ViewObject.transform.FindChild("ZoneOpener00").gameObject.active = false;
		vZoneLocker.ViewObject.transform.FindChild("ZoneOpener01").gameObject.active = false;
		vZoneLocker.ViewObject.transform.FindChild("ZoneOpener02").gameObject.active = false;
		vZoneLocker.ViewObject.transform.FindChild("ZoneOpener03").gameObject.active = false;
		MoveInfoScript vMoveInfoScript = (MoveInfoScript)vZoneLocker.ViewObject.GetComponent(typeof(MoveInfoScript));
		vMoveInfoScript.iPassInt00 = vZoneLocker.iIndex;
	}
	/// <summary>
	/// Unusable zones get their own model with the same index link.
	/// </summary>
	internal void ZoneNotUseAdd (cZoneLocker vZoneLocker) {
		vZoneLocker.ViewObject = (GameObject)Instantiate(sc_ZoneNotUseModel, vZoneLocker.vPos, Quaternion.identity);
		MoveInfoScript vMoveInfoScript = (MoveInfoScript)vZoneLocker.ViewObject.GetComponent(typeof(MoveInfoScript));
		vMoveInfoScript.iPassInt00 = vZoneLocker.iIndex;
	}
	/// <summary>
	/// Grades 0 to 3 pick a badge from g_CageRankTexteres; any other grade only logs a warning and
	/// keeps the current badge.
	/// </summary>
	internal void ObjectRankSet (cArrangeObject UseObject) {
		int iGrade = sGameDB.GetItemGrade(UseObject.iItemId);
		if (iGrade < 0 || 3 < iGrade) {
			caltetix.Utility.sLog2.wrnln(new object[] {
					"invalid grade", 
					UseObject.iItemId, 
					iGrade
				});
		} else {
			GameObject vRenderObject = UseObject.ViewObject.transform.FindChild("viewrank").gameObject;
			vRenderObject.renderer.material.mainTexture = g_CageRankTexteres[iGrade];
		}
	}
	/// <summary>
	/// Shows frame 0 of the info on the object and returns that texture.
	/// </summary>
	internal Texture2D ObjectTextureSet (cArrangeObject UseObject, cArrangeObjectInfo vArrangeInfo) {
		Texture2D thisTexture = vArrangeInfo.tTextures[0];
		UseObject.ViewObjectRender.material.mainTexture = thisTexture;
		return thisTexture;
	}
	/// <summary>
	/// Rebuilds an object's view from DinoCageObject: any old view is destroyed, renderers are
	/// cached and MoveInfoScript gets the object index that tap handlers read back. The texture is
	/// frame 0 if loaded, or the placeholder that Update later swaps, with a load reserved if none
	/// has started. Roads then get their neighbour texture. The view is placed on its node, and
	/// sprite size, rotation, rank badge and colliders follow the info.
	/// </summary>
	internal void ArrangeObjectView (cArrangeObject UseObject) {
		if (null != UseObject.ViewObject) {
			Destroy(UseObject.ViewObject);
		}
		
		UseObject.ViewObject = null;
		UseObject.ViewObjectRender = null;
		UseObject.ViewObject = (GameObject)Instantiate(DinoCageObject, new Vector3(0f, 0f, 0f), Quaternion.identity);
		UseObject.ViewObjectRender = UseObject.ViewObject.transform.FindChild("dinoview").renderer;
		UseObject.vLoadingRenderer = UseObject.ViewObject.transform.FindChild("loading").renderer;
		MoveInfoScript vMoveInfoScript = (MoveInfoScript)UseObject.ViewObject.GetComponent(typeof(MoveInfoScript));
		vMoveInfoScript.iPassInt00 = UseObject.iIndex;
		cArrangeObjectInfo vInfo = scDataTable.GetArrangeObjectInfo(UseObject.iArrangeObjTableIndex);
		UseObject.ViewObjectRender.material.mainTexture = null;
		UIButton pDinoArrow = (UIButton)UseObject.ViewObject.transform.FindChild("ArrowDown").GetComponent("UIButton");
		// The tutorial arrow is kept only for table index 1300 while the tutorial runs outside
		// steps 28 to 30; in every other case it is destroyed.
		if (UseObject.iArrangeObjTableIndex != 1300 || !scTutorial.IsStart() || (scTutorial.GetStep() >= 28 && scTutorial.GetStep() <= 30)) {
			Destroy(pDinoArrow.gameObject);
		} else {
			scTutorial.m_vDinoArrow = pDinoArrow.gameObject;
			scTutorial.m_ScrollMat = pDinoArrow.gameObject.renderer.material;
			pDinoArrow.active = false;
		}
		
		if (-1 != vInfo.iLoadTexture) {
			if (vInfo.bTextureLoaded[0]) {
				UseObject.ViewObjectRender.material.mainTexture = vInfo.tTextures[0];
			} else {
				UseObject.ViewObjectRender.material.mainTexture = sc_NoneTexture;
			}
			
		} else {
			scObjTexLoadingManager.ReserveLoad(UseObject.iArrangeObjTableIndex);
			UseObject.ViewObjectRender.material.mainTexture = sc_NoneTexture;
		}
		
		// Runs for every kind but changes only roads; with bPoint true it also retextures matching
		// neighbouring roads.
		ArrangeObjectTexture_Road(UseObject, vInfo, true);
		GameObject viewObject = UseObject.ViewObject;
		cNode node = scGameModel.GetNode(UseObject.iArrangeNodeIndex);
		Vector3 vViewPos = viewObject.transform.position;
		vViewPos.x = node.fOriginx;
		viewObject.transform.position = vViewPos;
		vViewPos = viewObject.transform.position;
		// Sizes 2 and 4 sit half a unit further in z, as in ArrangeObjectMoveNodeIndex.
		if (1 == vInfo.iSize || 3 == vInfo.iSize) {
			vViewPos.z = node.fOriginy;
		} else {
			vViewPos.z = node.fOriginy + 0.5f;
		}
		viewObject.transform.position = vViewPos;
		
		float zOrder = Vector2.SqrMagnitude(new Vector2(viewObject.transform.position.x, viewObject.transform.position.z)) * 0.001f;
		vViewPos = viewObject.transform.position;
		vViewPos.y = -90 - zOrder;
		viewObject.transform.position = vViewPos;
		// Roads are placed 10 units below their depth value.
		if (4 == vInfo.iKind) {
			vViewPos = viewObject.transform.position;
			vViewPos.y = viewObject.transform.position.y - 10;
			viewObject.transform.position = vViewPos;
		}
		
		Transform tLDino = viewObject.transform.FindChild("dinoview");
		Transform tLReward = viewObject.transform.FindChild("dino_reward");
		Transform tLFrame = viewObject.transform.FindChild("picframe");
		Vector3 vDinoPos;
		Vector3 vDinoScale;
		Vector3 vOffsetPos;
		// Sprite scale and offset follow the same size and style table as the cursor. Style 2 and
		// sizes 2 to 4 also shift the reward marker in world z, and size 1 with style 2 shifts the
		// picture frame too.
		if (1 == vInfo.iSize) {
			if (0 == vInfo.iTextureStyle) {
				vDinoPos = tLDino.localPosition;
				vDinoPos.z = 0.125f;
				tLDino.localPosition = vDinoPos;
				vDinoScale = tLDino.localScale;
				vDinoScale.x = 2;
				vDinoScale.y = 1.25f;
				tLDino.localScale = vDinoScale;
			} else if (2 == vInfo.iTextureStyle) {
				vDinoPos = tLDino.localPosition;
				vDinoPos.z = 1.5f;
				tLDino.localPosition = vDinoPos;
				vDinoScale = tLDino.localScale;
				vDinoScale.x = 2;
				vDinoScale.y = 4;
				tLDino.localScale = vDinoScale;
				vOffsetPos = tLReward.position;
				vOffsetPos.z = tLReward.position.z + 1.5f;
				tLReward.position = vOffsetPos;
				vOffsetPos = tLFrame.position;
				vOffsetPos.z = tLFrame.position.z + 2.75f;
				tLFrame.position = vOffsetPos;
			} else {
				vDinoPos = tLDino.localPosition;
				vDinoPos.z = 0.5f;
				tLDino.localPosition = vDinoPos;
				vDinoScale = tLDino.localScale;
				vDinoScale.x = 2;
				vDinoScale.y = 2;
				tLDino.localScale = vDinoScale;
			}
			
		} else if (2 == vInfo.iSize) {
			if (0 == vInfo.iTextureStyle) {
				vDinoPos = tLDino.localPosition;
				vDinoPos.z = 0.25f;
				tLDino.localPosition = vDinoPos;
				vDinoScale = tLDino.localScale;
				vDinoScale.x = 4;
				vDinoScale.y = 2.5f;
				tLDino.localScale = vDinoScale;
			} else if (2 == vInfo.iTextureStyle) {
				vDinoPos = tLDino.localPosition;
				vDinoPos.z = 3f;
				tLDino.localPosition = vDinoPos;
				vDinoScale = tLDino.localScale;
				vDinoScale.x = 4;
				vDinoScale.y = 8;
				tLDino.localScale = vDinoScale;
				vOffsetPos = tLReward.position;
				vOffsetPos.z = tLReward.position.z + 1f;
				tLReward.position = vOffsetPos;
			} else {
				vDinoPos = tLDino.localPosition;
				vDinoPos.z = 1f;
				tLDino.localPosition = vDinoPos;
				vDinoScale = tLDino.localScale;
				vDinoScale.x = 4;
				vDinoScale.y = 4;
				tLDino.localScale = vDinoScale;
				vOffsetPos = tLReward.position;
				vOffsetPos.z = tLReward.position.z + 1f;
				tLReward.position = vOffsetPos;
			}
			
		} else if (3 == vInfo.iSize) {
			if (0 == vInfo.iTextureStyle) {
				vDinoPos = tLDino.localPosition;
				vDinoPos.z = 0.4f;
				tLDino.localPosition = vDinoPos;
				vDinoScale = tLDino.localScale;
				vDinoScale.x = 6;
				vDinoScale.y = 3.75f;
				tLDino.localScale = vDinoScale;
			} else if (2 == vInfo.iTextureStyle) {
				vDinoPos = tLDino.localPosition;
				vDinoPos.z = 4.5f;
				tLDino.localPosition = vDinoPos;
				vDinoScale = tLDino.localScale;
				vDinoScale.x = 6;
				vDinoScale.y = 12;
				tLDino.localScale = vDinoScale;
			} else {
				vDinoPos = tLDino.localPosition;
				vDinoPos.z = 1.5f;
				tLDino.localPosition = vDinoPos;
				vDinoScale = tLDino.localScale;
				vDinoScale.x = 6;
				vDinoScale.y = 6;
				tLDino.localScale = vDinoScale;
			}
			
			vOffsetPos = tLReward.position;
			vOffsetPos.z = tLReward.position.z + 2f;
			tLReward.position = vOffsetPos;
		} else if (4 == vInfo.iSize) {
			if (0 == vInfo.iTextureStyle) {
				vDinoPos = tLDino.localPosition;
				vDinoPos.z = 0.5f;
				tLDino.localPosition = vDinoPos;
				vDinoScale = tLDino.localScale;
				vDinoScale.x = 8;
				vDinoScale.y = 5f;
				tLDino.localScale = vDinoScale;
			} else if (2 == vInfo.iTextureStyle) {
				vDinoPos = tLDino.localPosition;
				vDinoPos.z = 6f;
				tLDino.localPosition = vDinoPos;
				vDinoScale = tLDino.localScale;
				vDinoScale.x = 8;
				vDinoScale.y = 16;
				tLDino.localScale = vDinoScale;
			} else {
				vDinoPos = tLDino.localPosition;
				vDinoPos.z = 2f;
				tLDino.localPosition = vDinoPos;
				vDinoScale = tLDino.localScale;
				vDinoScale.x = 8;
				vDinoScale.y = 8;
				tLDino.localScale = vDinoScale;
			}
			
			vOffsetPos = tLReward.position;
			vOffsetPos.z = tLReward.position.z + 3f;
			tLReward.position = vOffsetPos;
		}
		
		if (UseObject.bRot) {
			viewObject.transform.FindChild("dinoview").rotation = Quaternion.Euler(90f, 0f, 0f);
		} else {
			viewObject.transform.FindChild("dinoview").rotation = Quaternion.Euler(270f, 180f, 0f);
		}
		
		// The rank badge shows only for kind 0.
		if (0 == vInfo.iKind) {
			viewObject.transform.FindChild("viewrank").gameObject.active = true;
		} else {
			viewObject.transform.FindChild("viewrank").gameObject.active = false;
		}
		
		// aiCollider holds six flags. Each nonzero flag enables the matching collider,
		// dinoviewcoll00 to dinoviewcoll05, whose name prefix the release handlers test.
		for (int i = 0; i < 6; i++) {
			if (0 != vInfo.aiCollider[i]) {
				string sColliderNameArray = "dinoviewcoll0" + i;
				tLDino.FindChild(sColliderNameArray).gameObject.collider.enabled = true;
			}
		}
	}
	/// <summary>
	/// Destroys the object's view and clears the ViewObject reference.
	/// </summary>
	internal void DeleteObjectView (cArrangeObject UseObject) {
		Destroy(UseObject.ViewObject);
		UseObject.ViewObject = null;
	}
	/// <summary>
	/// Load callback for one frame, with args holding the info and the frame index. A null texture
	/// falls back to the placeholder but the frame still counts as loaded. The info then rechecks
	/// its overall load state.
	/// </summary>
	internal void ArrangeObjectTextureLoaded (UnityScript.Lang.Array args, object tex) {
		cArrangeObjectInfo vInfo = args[0] as cArrangeObjectInfo;
		int deltexindex = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(args[1]);
		vInfo.bTextureLoaded[deltexindex] = true;
		vInfo.tTextures[deltexindex] = tex as Texture2D;
		if (null == tex) {
			vInfo.tTextures[deltexindex] = sc_NoneTexture;
		}
		
		vInfo.CheckTextureLoaded();
	}
}
