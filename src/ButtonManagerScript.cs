/*
 * Runs the HUD-side menus. It loads and plays sound effects, forwards screen input to the main
 * object script, builds the shop, owned-dino, hybrid, food, facility, decoration, staff, coin,
 * neighbor and quest scroll lists, and handles taps on their items. Card entries live in static
 * Hashtables keyed by table index. Find* methods create entries on demand, Set*Setting methods
 * turn them into list items, and each item button is named with its index so the select handlers
 * can parse it back. Awake must run before anything that touches PopMgr or HUDMgr, and Start must
 * run before input is handled, because MainObjectScript is found there. Update polls hybrid card
 * textures every frame, and UpdateStatus, hooked to a game event, pushes level, money and star
 * changes to every currency label.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using caltetix.Utility;

/// <summary>
/// Serializable lets Unity store the public inspector fields. GameMainObject and the prefab fields
/// must be assigned there, because code fills only the manager references and the sound fields.
/// </summary>
[Serializable]
public class ButtonManagerScript : MonoBehaviour
{
	/// <summary>
	/// Start searches this object's children for a MainObjectScript. It must be assigned in the
	/// inspector or Start throws.
	/// </summary>
	public GameObject GameMainObject;
	/// <summary>
	/// Null until Start finds it. Input forwarding and map placement of bought items both go
	/// through it.
	/// </summary>
	protected MainObjectScript MainObjectScript;
	public HUDScript HUDMgr;
	public PopupManager PopMgr;
	/// <summary>
	/// The ButtonManagerScript found on the HUDManager object in Awake. The hybrid tutorial check
	/// in SetHybridLeftSelectScroll calls CheckHybrid through it rather than on this instance.
	/// </summary>
	public ButtonManagerScript com;
	public PaneManager PanelMgr;
	public Camera uiCamera;
	/// <summary>
	/// Global switch read at the top of SoundPlay. False ignores every play request but does not
	/// stop a sound that is already playing.
	/// </summary>
	public static bool bStatsSoundCheck = true;
	/// <summary>
	/// While true, both EzGUIClickCheck and Update stop forwarding input to the main object script.
	/// </summary>
	public static bool bBattleTutorial;
	public AudioClip clipBgSound;
	public AudioClip clipBattleSound;
	public AudioClip clipBite;
	public AudioClip clipClaw;
	public AudioClip clipDownHp;
	public AudioClip clipDamage1;
	public AudioClip clipDamage2;
	public AudioClip clipWin;
	public AudioClip clipDefeat;
	public AudioClip clipDino1;
	public AudioClip clipDino2;
	public AudioClip clipDino3;
	public AudioClip clipDino4;
	public AudioClip clipCash;
	public AudioSource BgSound;
	public AudioSource CashSound;
	public AudioSource ClickSound;
	/// <summary>
	/// Last selected item per shop category, parsed from the tapped button's name and -1 until the
	/// first selection. The incubator branch of GetCheckMoney reads iSelectScrollIndexDino, so it
	/// must hold a valid table index when that branch runs.
	/// </summary>
	public static int iSelectScrollIndexDino = -1;
	public static int iSelectScrollIndexFood = -1;
	public static int iSelectScrollIndexFacilities = -1;
	public static int iSelectScrollIndexStaff = -1;
	public static int iSelectScrollIndexDeco = -1;
	public static int iSelectScrollIndexWall = -1;
	public static int iSelectScrollIndexRiver = -1;
	public static int iSelectScrollIndexSideWalk = -1;
	public static int iLevel = 0;
	public static bool levellimit = new bool();
	public GameObject TutorialBtn;
	public GameObject itemPrefab;
	public GameObject etcitemPrefab;
	public GameObject neighborPrefab;
	public GameObject MainQuestItemPrefab;
	public GameObject SubQuestItemPrefab;
	public GameObject HybriditemPrefab;
	public GameObject coinitemPrefab;
	/// <summary>
	/// Card entries per list, keyed by table index; the hybrid table is keyed by recipe index.
	/// Because they are static they outlive this component and are shared by every instance. Values
	/// are DinoCardData, except DinoHybridCardGroup, which holds DinoHybridCardData.
	/// </summary>
	public static Hashtable DinoCardGroup = new Hashtable();
	public static Hashtable DinoMyCardGroup = new Hashtable();
	public static Hashtable DinoHybridCardGroup = new Hashtable();
	public static Hashtable DinoFoodCardGroup = new Hashtable();
	public static Hashtable DinoFacCardGroup = new Hashtable();
	public static Hashtable DinoDecoCardGroup = new Hashtable();
	/// <summary>
	/// Recipe index of the last tapped hybrid card. SetHybridStartBtn uses it both as the
	/// DinoHybridCardGroup key and as the scDataTable hybrid index.
	/// </summary>
	public static int iSelectHybridIndex = 0;
	/// <summary>
	/// Gate for the level-up push in ChangeLevel, which fires and raises it only while it is above
	/// 1.
	/// </summary>
	public static int iFirstCount = new int();
	/// <summary>
	/// Last values shown on the HUD. Starting at -1 makes the first UpdateStatus call see a change
	/// and push all of them, unless the game itself reports -1.
	/// </summary>
	public int cLevel = -1;
	public long cExp = -1L;
	public long cMoney = -1L;
	public long cSnowM = -1L;
	/// <summary>
	/// Delegates built in the constructor, so the same instances can be handed to sGameEvent in
	/// Start. UpdateStatus calls the money and star delegates rather than the methods directly.
	/// </summary>
	public Action onUpdate;
	public Action<int, int> funcChangeLevel;
	public Action<long> funcChangeMoney;
	public Action<long> funcChangeStar;
	/// <summary>
	/// Compared with each info's iDay to pick today's featured dino. A matching card is placed
	/// first in the shop and gets the today badge.
	/// </summary>
	public int iCurrentDay = new int();
	public int i = new int();
	public int nPurchase = new int();
	public string strMyName = string.Empty;
	public string strfriendId = string.Empty;
	/// <summary>
	/// Table indexes of the dinos chosen for the left and right hybrid slots. CheckHybrid treats a
	/// value of 0 or less as no selection, and the left choice decides which partners the right
	/// list offers.
	/// </summary>
	public int iLeftSelectDinoIndex = new int();
	public int iRightSelectDinoIndex = new int();
	/// <summary>
	/// Table index whose card texture Update waits for before filling the hybrid result slot. -1
	/// means nothing is pending.
	/// </summary>
	public int iCheckLoadTexture = -1;
	
	/// <summary>
	/// Wraps the handlers in delegate objects once, so the instances registered with sGameEvent
	/// stay the same objects for the component's lifetime.
	/// </summary>
	public ButtonManagerScript()
	{
		onUpdate = new Action(UpdateStatus);
		funcChangeLevel = new Action<int, int>(ChangeLevel);
		funcChangeMoney = new Action<long>(ChangeMoney);
		funcChangeStar = new Action<long>(ChangeStar);
	}
	
	/// <summary>
	/// Caches the popup, HUD, button and pane components of the object named HUDManager, then loads
	/// audio. If that object is missing, Find returns null and the GetComponent call throws, so the
	/// scene must contain it.
	/// </summary>
	public virtual void Awake()
	{
		// All four lookups target HUDManager. When this script sits on that object, com ends up
		// referring to this same component.
		PopMgr = (PopupManager)GameObject.Find("HUDManager").GetComponent(typeof(PopupManager));
		HUDMgr = (HUDScript)GameObject.Find("HUDManager").GetComponent(typeof(HUDScript));
		com = (ButtonManagerScript)GameObject.Find("HUDManager").GetComponent(typeof(ButtonManagerScript));
		PanelMgr = (PaneManager)GameObject.Find("HUDManager").GetComponent(typeof(PaneManager));
		LoadSound();
	}
	
	/// <summary>
	/// Loads every clip from Resources and builds three separate GameObjects, each carrying an
	/// AudioSource: CashSound for effects, ClickSound for the open click and BgSound for looping
	/// music. Each source is stopped and its object deactivated right after setup. Resources.Load
	/// returns null for a missing path; SoundPlay checks for that only for click and music.
	/// </summary>
	public virtual void LoadSound()
	{
		clipBite = (AudioClip)Resources.Load("Sound/bite", typeof(AudioClip));
		clipClaw = (AudioClip)Resources.Load("Sound/claw", typeof(AudioClip));
		clipDownHp = (AudioClip)Resources.Load("Sound/downhp", typeof(AudioClip));
		clipDamage1 = (AudioClip)Resources.Load("Sound/Damage1", typeof(AudioClip));
		clipDamage2 = (AudioClip)Resources.Load("Sound/Damage2", typeof(AudioClip));
		clipWin = (AudioClip)Resources.Load("Sound/win", typeof(AudioClip));
		clipDefeat = (AudioClip)Resources.Load("Sound/defeat", typeof(AudioClip));
		clipDino1 = (AudioClip)Resources.Load("Sound/dino1", typeof(AudioClip));
		clipDino2 = (AudioClip)Resources.Load("Sound/dino2", typeof(AudioClip));
		clipDino3 = (AudioClip)Resources.Load("Sound/dino3", typeof(AudioClip));
		clipDino4 = (AudioClip)Resources.Load("Sound/dino4", typeof(AudioClip));
		clipCash = (AudioClip)Resources.Load("Sound/Cash", typeof(AudioClip));
		GameObject soundObj1 = null;
		soundObj1 = new GameObject();
		soundObj1.name = "CashSound";
		soundObj1.AddComponent("AudioSource");
		CashSound = new AudioSource();
		CashSound = (AudioSource)soundObj1.GetComponent("AudioSource");
		CashSound.volume = System.Convert.ToSingle(1);
		CashSound.clip = clipCash;
		CashSound.Stop();
		CashSound.gameObject.SetActiveRecursively(false);
		GameObject soundObj2 = null;
		soundObj2 = new GameObject();
		soundObj2.name = "CashClick";
		soundObj2.AddComponent("AudioSource");
		ClickSound = new AudioSource();
		ClickSound = (AudioSource)soundObj2.GetComponent("AudioSource");
		AudioClip clipClick = (AudioClip)Resources.Load("Sound/Open", typeof(AudioClip));
		ClickSound.volume = System.Convert.ToSingle(1);
		ClickSound.clip = clipClick;
		ClickSound.Stop();
		ClickSound.gameObject.SetActiveRecursively(false);
		GameObject soundObj3 = null;
		soundObj3 = new GameObject();
		soundObj3.name = "BgMusic";
		soundObj3.AddComponent("AudioSource");
		BgSound = new AudioSource();
		BgSound = (AudioSource)soundObj3.AddComponent("AudioSource");
		clipBgSound = (AudioClip)Resources.Load("Sound/music", typeof(AudioClip));
		clipBattleSound = (AudioClip)Resources.Load("Sound/battle", typeof(AudioClip));
		BgSound.volume = System.Convert.ToSingle(1);
		BgSound.clip = clipBgSound;
		// Only the music source loops. The effect and click sources play their clip once.
		BgSound.loop = true;
		BgSound.Stop();
		BgSound.gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// iNum selects the sound: 1 is the click, 2 is background music, and 0 or 3 to 9 swap the clip
	/// on the shared CashSound source before playing it. Because all effects share one source, a
	/// new effect request replaces the current clip. Example: SoundPlay(5) sets clipDamage1 on
	/// CashSound and plays it.
	/// </summary>
	public virtual void SoundPlay(int iNum)
	{
		if (!bStatsSoundCheck)
		{
			return;
		}
		if (iNum == 1)
		{
			// Click and music are skipped while already playing, so repeated taps do not restart
			// them. They are also skipped when the clip is missing or not ready.
			if (null != ClickSound && null != ClickSound.clip && !ClickSound.isPlaying && ClickSound.clip.isReadyToPlay)
			{
				ClickSound.Play();
			}
		}
		if (iNum == 2)
		{
			if (null != BgSound && null != BgSound.clip && !BgSound.isPlaying && BgSound.clip.isReadyToPlay)
			{
				BgSound.Play();
			}
		}
		// Values 1 and 2 land in the default branch here and return, so they never change
		// CashSound.
		switch (iNum)
		{
		case 0 : 
		{
			CashSound.clip = clipCash;
			break;
		}
		case 3 : 
		{
			CashSound.clip = clipBite;
			break;
		}
		case 4 : 
		{
			CashSound.clip = clipClaw;
			break;
		}
		case 5 : 
		{
			CashSound.clip = clipDamage1;
			break;
		}
		case 6 : 
		{
			CashSound.clip = clipDamage2;
			break;
		}
		case 7 : 
		{
			CashSound.clip = clipWin;
			break;
		}
		case 8 : 
		{
			CashSound.clip = clipDefeat;
			break;
		}
		case 9 : 
		{
			CashSound.clip = clipDownHp;
			break;
		}
		default: 
		{
			return;
		}
		}
		if (!CashSound.isPlaying && !CashSound.clip.isReadyToPlay)
		{
			return;
		}
		// Calling Play on an AudioSource that is already playing restarts it, so an effect in
		// progress is cut off by the new clip.
		CashSound.Play();
	}
	
	/// <summary>
	/// Stops the source matching SoundPlay's numbering: 0 is the effect source, 1 the click, 2 the
	/// music, and other values do nothing. Effects 3 to 9 are stopped with 0 because they all share
	/// CashSound.
	/// </summary>
	public virtual void SoundStop(int iNum)
	{
		if (iNum == 0)
		{
			CashSound.Stop();
		}
		if (iNum == 1)
		{
			ClickSound.Stop();
		}
		if (iNum == 2)
		{
			BgSound.Stop();
		}
	}
	
	/// <summary>
	/// Pointer handler for UI events. Release events are ignored. Other events reach the main
	/// object script unless the battle tutorial or an open popup blocks them. The dev config flag
	/// usemouse selects mouse processing; otherwise touch processing runs.
	/// </summary>
	public virtual void EzGUIClickCheck(POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			return;
		}
		if (true == bBattleTutorial)
		{
			return;
		}
		// While UIRenderCheck reports a popup, taps do not reach the map behind it.
		if (PopMgr && PopMgr.UIRenderCheck())
		{
			return;
		}
		if (RuntimeServices.ToBool(g.DevCfg) && RuntimeServices.ToBool(g.DevCfg.Get_boolean("usemouse", false)))
		{
			MainObjectScript.InputProcessMouse();
		}
		else
		{
			MainObjectScript.InputProcessTouch();
		}
	}
	
	/// <summary>
	/// The opposite of EzGUIClickCheck: only release events count. It spawns effect 0 at the
	/// pointer ray's x and z with the height pinned to 93, so the effect appears at that height
	/// whatever the ray's own y.
	/// </summary>
	public virtual void EzGUIClickCheck2(POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			float Pos_x = ptr.ray.origin.x;
			const int Pos_y = 93;
			Vector3 Pos = new Vector3(Pos_x, Pos_y, ptr.ray.origin.z);
			MainObjectScript.vEffectSystem.Add(0, Pos);
		}
	}
	
	/// <summary>
	/// Scans every MonoBehaviour under GameMainObject and keeps the one whose runtime type name is
	/// MainObjectScript. If several match, the last one wins; if none match, the field stays null.
	/// It then registers the status and level-up delegates with sGameEvent, so UpdateStatus and
	/// ChangeLevel run whenever those events fire.
	/// </summary>
	public virtual void Start()
	{
		Component[] components = null;
		components = GameMainObject.GetComponentsInChildren(typeof(MonoBehaviour));
		for (int i = 0; i < components.Length; i++)
		{
			if ("MainObjectScript" == UnityRuntimeServices.GetTypeOf(components[i]).ToString())
			{
				MainObjectScript = (MainObjectScript)components[i];
			}
		}
		// Registration happens on each Start, and no method in this class removes these delegates
		// again.
		sGameEvent.onUpdate.add(onUpdate);
		sGameEvent.onGameLogicLevelUp.add(funcChangeLevel);
	}
	
	/// <summary>
	/// Get-or-create: returns the existing entry for iKey, or adds a fresh DinoCardData with rank
	/// 0, no list item and both flags false. Calling it twice for the same key yields the same
	/// object, which is how SetDinoScrollSetting adds shop cards without duplicates.
	/// </summary>
	public virtual object FindDinoCard(int iKey)
	{
		object result;
		if (DinoCardGroup.ContainsKey(iKey))
		{
			result = DinoCardGroup[iKey];
		}
		else
		{
			DinoCardData Data = new DinoCardData();
			Data.iObjindex = iKey;
			Data.bTextureLoading = false;
			Data.bCardCreate = false;
			Data.iRank = 0;
			Data.item = null;
			// ContainsKey is checked first, so Add never meets a duplicate key here.
			DinoCardGroup.Add(iKey, Data);
			result = Data;
		}
		return result;
	}
	
	/// <summary>
	/// The same get-or-create as FindDinoCard, on DinoMyCardGroup. Callers set iRank on the
	/// returned entry afterwards.
	/// </summary>
	public virtual object FindMyDinoCard(int iKey)
	{
		object result;
		if (DinoMyCardGroup.ContainsKey(iKey))
		{
			result = DinoMyCardGroup[iKey];
		}
		else
		{
			DinoCardData Data = new DinoCardData();
			Data.iObjindex = iKey;
			Data.bTextureLoading = false;
			Data.bCardCreate = false;
			Data.iRank = 0;
			Data.item = null;
			DinoMyCardGroup.Add(iKey, Data);
			result = Data;
		}
		return result;
	}
	
	/// <summary>
	/// Removes one owned card and its list item, then hides the owned list. It also clears the shop
	/// list and empties DinoCardGroup entirely, so the shop must be rebuilt with
	/// SetDinoScrollSetting(0) before it is shown again. Returns false, changing nothing, when the
	/// key is absent.
	/// </summary>
	public virtual bool DeleteMyDinoCard(int iKey)
	{
		if (DinoMyCardGroup.ContainsKey(iKey))
		{
			DinoCardData Data = (DinoCardData)DinoMyCardGroup[iKey];
			PopMgr.DinoMylist.RemoveItem(Data.item, true);
			PopMgr.DinoMylist.gameObject.SetActiveRecursively(false);
			DinoMyCardGroup.Remove(iKey);
			PopMgr.DinoStorelist.ClearList(true);
			// Clearing DinoCardGroup drops every shop entry, not just the card being deleted.
			DinoCardGroup.Clear();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Removes one shop card and its item and hides the shop list. Returns false when the key is
	/// absent.
	/// </summary>
	public virtual bool DeleteDinoStoreCard(int iKey)
	{
		if (DinoCardGroup.ContainsKey(iKey))
		{
			DinoCardData vSelectDino = (DinoCardData)DinoCardGroup[iKey];
			PopMgr.DinoStorelist.RemoveItem(vSelectDino.item, true);
			PopMgr.DinoStorelist.gameObject.SetActiveRecursively(false);
			DinoCardGroup.Remove(iKey);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Empties DinoMyCardGroup without touching the owned list's items. Callers rebuild the list
	/// afterwards; SetMyDinoCard clears it first.
	/// </summary>
	public virtual void AllDeleteMyDinoCard()
	{
		System.Collections.DictionaryEntry item = new System.Collections.DictionaryEntry();
		System.Collections.IEnumerator iter = UnityRuntimeServices.GetEnumerator(DinoMyCardGroup);
		while (iter.MoveNext())
		{
			item = (System.Collections.DictionaryEntry)iter.Current;
			DinoMyCardGroup.Remove(item);
			UnityRuntimeServices.Update(iter, item);
		}
		DinoMyCardGroup.Clear();
	}
	
	/// <summary>
	/// Removes one hybrid card by recipe index, deletes its item and hides the hybrid list. Returns
	/// false when the key is absent.
	/// </summary>
	public virtual bool DeleteDinoHybridCard(int iKey)
	{
		if (DinoHybridCardGroup.ContainsKey(iKey))
		{
			DinoHybridCardData vSelectDino = (DinoHybridCardData)DinoHybridCardGroup[iKey];
			PopMgr.HybridList.RemoveItem(vSelectDino.item, true);
			PopMgr.HybridList.gameObject.SetActiveRecursively(false);
			DinoHybridCardGroup.Remove(iKey);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Get-or-create for food entries. SetFoodScrollSetting builds one list item per entry.
	/// </summary>
	public virtual object FindFoodCard(int iKey)
	{
		object result;
		if (DinoFoodCardGroup.ContainsKey(iKey))
		{
			result = DinoFoodCardGroup[iKey];
		}
		else
		{
			DinoCardData Data = new DinoCardData();
			Data.iObjindex = iKey;
			Data.bTextureLoading = false;
			Data.bCardCreate = false;
			Data.iRank = 0;
			Data.item = null;
			DinoFoodCardGroup.Add(iKey, Data);
			result = Data;
		}
		return result;
	}
	
	/// <summary>
	/// Unlike the dino deletes, this leaves the food list visible. Returns false when the key is
	/// absent.
	/// </summary>
	public virtual bool DeleteFoodCard(int iKey)
	{
		if (DinoFoodCardGroup.ContainsKey(iKey))
		{
			DinoCardData vSelectDino = (DinoCardData)DinoFoodCardGroup[iKey];
			PopMgr.Foodlist.RemoveItem(vSelectDino.item, true);
			DinoFoodCardGroup.Remove(iKey);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Get-or-create for facility entries, used by SetFacScrollSetting.
	/// </summary>
	public virtual object FindFacCard(int iKey)
	{
		object result;
		if (DinoFacCardGroup.ContainsKey(iKey))
		{
			result = DinoFacCardGroup[iKey];
		}
		else
		{
			DinoCardData Data = new DinoCardData();
			Data.iObjindex = iKey;
			Data.bTextureLoading = false;
			Data.bCardCreate = false;
			Data.iRank = 0;
			Data.item = null;
			DinoFacCardGroup.Add(iKey, Data);
			result = Data;
		}
		return result;
	}
	
	/// <summary>
	/// Removes a facility entry and its item, leaving the list visible. Returns false when the key
	/// is absent.
	/// </summary>
	public virtual bool DeleteFacCard(int iKey)
	{
		if (DinoFacCardGroup.ContainsKey(iKey))
		{
			DinoCardData vSelectDino = (DinoCardData)DinoFacCardGroup[iKey];
			PopMgr.Faclist.RemoveItem(vSelectDino.item, true);
			DinoFacCardGroup.Remove(iKey);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Get-or-create for decoration entries, used by SetDecoScrollSetting.
	/// </summary>
	public virtual object FindDecoCard(int iKey)
	{
		object result;
		if (DinoDecoCardGroup.ContainsKey(iKey))
		{
			result = DinoDecoCardGroup[iKey];
		}
		else
		{
			DinoCardData Data = new DinoCardData();
			Data.iObjindex = iKey;
			Data.bTextureLoading = false;
			Data.bCardCreate = false;
			Data.iRank = 0;
			Data.item = null;
			DinoDecoCardGroup.Add(iKey, Data);
			result = Data;
		}
		return result;
	}
	
	public virtual bool DeleteDecoCard(int iKey)
	{
		if (DinoDecoCardGroup.ContainsKey(iKey))
		{
			DinoCardData vSelectDino = (DinoCardData)DinoDecoCardGroup[iKey];
			PopMgr.Decolist.RemoveItem(vSelectDino.item, true);
			DinoDecoCardGroup.Remove(iKey);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Empties DinoHybridCardGroup. List items are removed separately; SetHybridScrollSetting
	/// clears the hybrid list just before calling this.
	/// </summary>
	public virtual void ClearHybridDinoCard()
	{
		System.Collections.DictionaryEntry item = new System.Collections.DictionaryEntry();
		DinoHybridCardData data = new DinoHybridCardData();
		System.Collections.IEnumerator iter = UnityRuntimeServices.GetEnumerator(DinoHybridCardGroup);
		while (iter.MoveNext())
		{
			item = (System.Collections.DictionaryEntry)iter.Current;
			data = (DinoHybridCardData)item.Value;
			UnityRuntimeServices.Update(iter, item);
			DinoHybridCardGroup.Remove(item);
			UnityRuntimeServices.Update(iter, item);
		}
		DinoHybridCardGroup.Clear();
	}
	
	/// <summary>
	/// Get-or-create keyed by recipe index icardKey, storing the dino index as iDinoIndex. If the
	/// key already exists, the stored entry is returned unchanged, so a second call for the same
	/// recipe with another dino does not add that dino. New entries start with bCheckHybrid true
	/// and iTextureLoading 0, which Update polls.
	/// </summary>
	public virtual object FindHybridDinoCard(int icardKey, int iKey)
	{
		object result;
		if (DinoHybridCardGroup.ContainsKey(icardKey))
		{
			result = DinoHybridCardGroup[icardKey];
		}
		else
		{
			DinoHybridCardData Data = new DinoHybridCardData();
			Data.iCardIndex = icardKey;
			Data.iDinoIndex = iKey;
			Data.iTextureLoading = 0;
			Data.iCardCreate = 0;
			Data.bCheckHybrid = true;
			Data.item = null;
			DinoHybridCardGroup.Add(icardKey, Data);
			result = Data;
		}
		return result;
	}
	
	/// <summary>
	/// Linear scan of the hybrid cards for any entry that shows dino iKey. It keeps a dino that is
	/// a parent in several recipes from appearing twice in the left list.
	/// </summary>
	public virtual bool FindHybridCheck(int iKey)
	{
		System.Collections.DictionaryEntry item = new System.Collections.DictionaryEntry();
		DinoHybridCardData data = new DinoHybridCardData();
		System.Collections.IEnumerator iter = UnityRuntimeServices.GetEnumerator(DinoHybridCardGroup);
		while (iter.MoveNext())
		{
			item = (System.Collections.DictionaryEntry)iter.Current;
			data = (DinoHybridCardData)item.Value;
			UnityRuntimeServices.Update(iter, item);
			if (data != null && data.iDinoIndex == iKey)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Rebuilds the owned-dino list from the GetMyAObj objects. It hides the owner button, empties
	/// DinoMyCardGroup, then adds one entry per distinct table index of kind 0, with the rank from
	/// GetMyItemGrade. Objects with the same table index share one entry, so the later object's
	/// grade wins. SetMyDinoCard then turns the entries into list items.
	/// </summary>
	public virtual void NeighborMydinoSetting()
	{
		Transform p = PopMgr.PopupMyDinoScroll.FindChild("PopupDinoOwnerBtn");
		p.gameObject.SetActiveRecursively(false);
		AllDeleteMyDinoCard();
		int count = scGameModel.GetMyAObjCount();
		for (int i = 0; i < count; i++)
		{
			cArrangeObject pObj = scGameModel.GetMyAObj(i);
			if (null == pObj)
			{
				continue;
			}
			cArrangeObjectInfo pInfo = scDataTable.GetArrangeObjectInfo(pObj.iArrangeObjTableIndex);
			if (null == pInfo)
			{
				continue;
			}
			// The dino lists take kind 0 only. Other kinds are skipped here and in the other dino
			// builders.
			if (0 != pInfo.iKind)
			{
				continue;
			}
			DinoCardData Data = (DinoCardData)FindMyDinoCard(pObj.iArrangeObjTableIndex);
			if (Data != null)
			{
				Data.iRank = sGameDB.GetMyItemGrade(pObj.iItemId);
			}
		}
		SetMyDinoCard();
	}
	
	public virtual void Test()
	{
	}
	
	public virtual void Test2()
	{
	}
	
	/// <summary>
	/// Mode 0 fills DinoCardGroup with shop candidates and builds the shop list. Mode 1 fills
	/// DinoMyCardGroup from the placed objects (GetArrangeObject, graded with GetItemGrade) and
	/// builds the owned list. Other values do nothing. Mode 0 does not clear DinoCardGroup first,
	/// so cards added earlier stay in the shop.
	/// </summary>
	public virtual void SetDinoScrollSetting(int ivalue)
	{
		if (0 == ivalue)
		{
			// The SortedList copies the info table ordered by key, so candidates are visited in
			// ascending table index.
			System.Collections.SortedList sorted_list = new System.Collections.SortedList(scDataTable.scArrangeObjInfos);
			System.Collections.DictionaryEntry item = new System.Collections.DictionaryEntry();
			cArrangeObjectInfo data = null;
			System.Collections.IEnumerator iter = UnityRuntimeServices.GetEnumerator(sorted_list);
			while (iter.MoveNext())
			{
				item = (System.Collections.DictionaryEntry)iter.Current;
				data = (cArrangeObjectInfo)item.Value;
				UnityRuntimeServices.Update(iter, item);
				if (null == data || data.iKind > 0)
				{
					continue;
				}
				int key = new int();
				// Today's dino (iDay equal to iCurrentDay) is added whenever its owner count is 0,
				// before any level or price rule applies.
				if (data.iDay == iCurrentDay && data.iOwnerCount == 0)
				{
					key = data.itypeid;
					FindDinoCard(key);
				}
				if ((int)data.eWealthType == (int)eWealthType.Money)
				{
					// A coin-priced dino needs iRock0 within PopMgr.DinoLimit and no more than one
					// above the player's level; HUDMgr.bLevelCheck lifts the level rule. Example:
					// at game level 4, a dino with iRock0 5 is listed and one with iRock0 6 is
					// not.
					if (data.iRock0 <= PopMgr.DinoLimit)
					{
						if (scGameModel.GetGameLevel() + 1 >= data.iRock0 || HUDMgr.bLevelCheck == true)
						{
							if (data.bHybired == true)
							{
								continue;
							}
							// Only unowned, non-hybrid dinos with iDay 0 pass here, and table
							// index 1300 is excluded by value.
							if (data.iOwnerCount == 0 && data.iDay == 0)
							{
								key = data.itypeid;
								if (key != 1300)
								{
									FindDinoCard(key);
								}
							}
						}
					}
				}
				else
				{
					// Dinos not priced in coins skip the level rules but keep the hybrid,
					// ownership, iDay and 1300 filters.
					if (data.bHybired == true)
					{
						continue;
					}
					if (data.iOwnerCount == 0 && data.iDay == 0)
					{
						key = data.itypeid;
						if (key != 1300)
						{
							FindDinoCard(key);
						}
					}
				}
			}
			// The shop list is rebuilt from the whole DinoCardGroup, including entries left over
			// from earlier calls.
			SetDinoStoreCard();
		}
		else if (1 == ivalue)
		{
			// Mode 1 updates ranks from the placed objects but does not empty DinoMyCardGroup.
			// Entries from an earlier fill remain and keep their old rank unless a placed object
			// updates them here.
			int count = scGameModel.GetArrangeObjCountUse();
			for (int i = 0; i < count; i++)
			{
				cArrangeObject pObj = scGameModel.GetArrangeObject(i);
				if (null == pObj)
				{
					continue;
				}
				cArrangeObjectInfo pInfo = scDataTable.GetArrangeObjectInfo(pObj.iArrangeObjTableIndex);
				if (null == pInfo)
				{
					continue;
				}
				if (0 != pInfo.iKind)
				{
					continue;
				}
				DinoCardData Data = (DinoCardData)FindMyDinoCard(pObj.iArrangeObjTableIndex);
				if (Data != null)
				{
					Data.iRank = sGameDB.GetItemGrade(pObj.iItemId);
				}
			}
			SetMyDinoCard();
		}
	}
	
	/// <summary>
	/// Builds the shop list in three bands. Today's dino comes first, then coin-priced cards
	/// ordered by iRock0 from 0 to 49, then star-priced cards with iDay 0 ordered by table index.
	/// Finally the list scrolls to the item a quest points at. Coin cards with iRock0 outside 0 to
	/// 49 are never listed.
	/// </summary>
	public virtual void SetDinoStoreCard()
	{
		PopMgr.DinoStorelist.ClearList(true);
		DinoCardData TopDino = null;
		System.Collections.Hashtable SortedDinoCardGroup = new System.Collections.Hashtable();
		System.Collections.Hashtable SortedSnowDinoCardGroup = new System.Collections.Hashtable();
		int SortedIndex = 0;
		int StarLimit = 50;
		// Makes one full pass over DinoCardGroup per iRock0 value; pass i collects the coin cards
		// whose iRock0 equals i. Appending with a rising SortedIndex yields ascending iRock0.
		// Cards with the same iRock0 keep Hashtable enumeration order, which is unsorted.
		for (int i = 0; i < StarLimit; i++)
		{
			System.Collections.DictionaryEntry item = new System.Collections.DictionaryEntry();
			DinoCardData data = new DinoCardData();
			System.Collections.IEnumerator iter = UnityRuntimeServices.GetEnumerator(DinoCardGroup);
			while (iter.MoveNext())
			{
				item = (System.Collections.DictionaryEntry)iter.Current;
				data = (DinoCardData)item.Value;
				UnityRuntimeServices.Update(iter, item);
				if (null == data)
				{
					continue;
				}
				cArrangeObjectInfo pInfo = scDataTable.GetArrangeObjectInfo(data.iObjindex);
				if (null == pInfo)
				{
					continue;
				}
				// TopDino ends as the last today card seen, since every pass reassigns it. Coin
				// cards for today are skipped below so they are not listed twice.
				if (pInfo.iDay == iCurrentDay)
				{
					TopDino = data;
				}
				if ((int)pInfo.eWealthType == (int)eWealthType.Money)
				{
					if (pInfo.iDay == iCurrentDay)
					{
						continue;
					}
					if (pInfo.iRock0 == i)
					{
						SortedDinoCardGroup[SortedIndex] = data;
						SortedIndex++;
					}
				}
			}
		}
		System.Collections.DictionaryEntry snowItem = new System.Collections.DictionaryEntry();
		DinoCardData snowData = new DinoCardData();
		System.Collections.IEnumerator snowIter = UnityRuntimeServices.GetEnumerator(DinoCardGroup);
		while (snowIter.MoveNext())
		{
			snowItem = (System.Collections.DictionaryEntry)snowIter.Current;
			snowData = (DinoCardData)snowItem.Value;
			UnityRuntimeServices.Update(snowIter, snowItem);
			if (null == snowData)
			{
				continue;
			}
			cArrangeObjectInfo pInfo = scDataTable.GetArrangeObjectInfo(snowData.iObjindex);
			if (null == pInfo)
			{
				continue;
			}
			if (pInfo.eWealthType == eWealthType.Snow && pInfo.iDay == 0)
			{
				// Keyed by table index, so the SortedList below orders the star cards by index.
				SortedSnowDinoCardGroup[snowData.iObjindex] = snowData;
			}
		}
		int Count = 0;
		// Count is the position handed to SetSortiong. It only increases, so the three bands are
		// created in order.
		if (TopDino != null)
		{
			SetSortiong(TopDino, Count);
			Count++;
		}
		// The keys are 0, 1, 2 and so on, so sorting keeps the insertion order built above.
		System.Collections.SortedList sorted_list = new System.Collections.SortedList(SortedDinoCardGroup);
		System.Collections.DictionaryEntry sortedItem = new System.Collections.DictionaryEntry();
		DinoCardData sortedData = new DinoCardData();
		System.Collections.IEnumerator sortedIter = UnityRuntimeServices.GetEnumerator(sorted_list);
		while (sortedIter.MoveNext())
		{
			sortedItem = (System.Collections.DictionaryEntry)sortedIter.Current;
			sortedData = (DinoCardData)sortedItem.Value;
			UnityRuntimeServices.Update(sortedIter, sortedItem);
			if (null == sortedData)
			{
				continue;
			}
			SetSortiong(sortedData, Count);
			Count++;
		}
		System.Collections.SortedList sorted_snow_list = new System.Collections.SortedList(SortedSnowDinoCardGroup);
		System.Collections.DictionaryEntry snowSortedItem = new System.Collections.DictionaryEntry();
		DinoCardData snowSortedData = new DinoCardData();
		System.Collections.IEnumerator snowSortedIter = UnityRuntimeServices.GetEnumerator(sorted_snow_list);
		while (snowSortedIter.MoveNext())
		{
			snowSortedItem = (System.Collections.DictionaryEntry)snowSortedIter.Current;
			snowSortedData = (DinoCardData)snowSortedItem.Value;
			UnityRuntimeServices.Update(snowSortedIter, snowSortedItem);
			if (null == snowSortedData)
			{
				continue;
			}
			SetSortiong(snowSortedData, Count);
			Count++;
		}
		SortedDinoCardGroup = null;
		SortedSnowDinoCardGroup = null;
		// Reads the shop popup's UIScrollList to get the row count for the scroll fraction.
		Transform List = PopMgr.PopupDinoScroll.FindChild("Scroll List");
		UIScrollList thisList = (UIScrollList)List.GetComponent(typeof(UIScrollList));
		// Finds the row whose data equals the quest's MoveIndex. If none matches, Count stays 0
		// and the list opens at the top.
		Count = 0;
		for (int i = 0; i < thisList.Count; i++)
		{
			UIListItemContainer icon = null;
			icon = (UIListItemContainer)thisList.GetItem(i);
			if (RuntimeServices.EqualityOperator(scQuestMgr.MoveIndex, icon.data))
			{
				Count = i;
			}
		}
		// Scroll position as a fraction: each row is worth 1/(rows − 3), and the result is capped
		// at 1. Example: with 13 rows and the target at row 5, 1/10 × 5 gives 0.5. A target at row
		// 12 gives 1.2, which is capped to 1.
		float all_h = 1f / (thisList.Count - 3);
		all_h = Mathf.Min(all_h * Count, 1f);
		// A MoveIndex of 0 means no quest target, so the list starts at the top.
		if (scQuestMgr.MoveIndex == 0)
		{
			all_h = 0;
		}
		PopMgr.DinoStorelist.ScrollListTo(all_h);
	}
	
	/// <summary>
	/// Creates one shop list item for a card, links the card to it and sets bCardCreate, then fills
	/// the button, image, badge and detail fields. The button is named with the table index so
	/// SetDinoSelectScroll or SetDinoSelectBattleScroll can parse it back. If the table has no info
	/// for the index, the item stays as created and unfilled.
	/// </summary>
	public virtual void SetSortiong(DinoCardData Data, int n)
	{
		// The item's data holds the table index, which the shop list compares with
		// scQuestMgr.MoveIndex when it scrolls.
		UIListItemContainer item = (UIListItemContainer)PopMgr.DinoStorelist.CreateItem(itemPrefab, Data.iObjindex);
		item.data = Data.iObjindex;
		Data.bCardCreate = true;
		Data.item = item;
		cArrangeObjectInfo pInfo = scDataTable.GetArrangeObjectInfo(Data.iObjindex);
		if (null == pInfo)
		{
			return;
		}
		// A missing card texture is queued for loading here. The image keeps the placeholder scale
		// set below until a texture is assigned.
		if (null == pInfo.tCardTexture)
		{
			scObjTexLoadingManager.ReserveLoadCard(Data.iObjindex);
		}
		UIButton BtnChild = (UIButton)item.GetElement("DinoBtn");
		BtnChild.scriptWithMethodToInvoke = this;
		BtnChild.name = (Data.iObjindex).ToString();
		if (scBattleMgr.IsPopup())
		{
			// The handler is chosen when the item is built, so a card switches between shop and
			// battle behaviour only when the list is rebuilt.
			BtnChild.SetValueChangedDelegate(obj => SetDinoSelectBattleScroll((UIButton)obj));
		}
		else
		{
			BtnChild.SetValueChangedDelegate(obj => SetDinoSelectScroll((UIButton)obj));
		}
		UIButton BtnChild2 = (UIButton)item.GetElement("DinoImage");
		// iTextureStyle picks the card picture's aspect: style 0 squashes height to 0.7, style 2
		// squashes width to 0.7, and any other value keeps 1 by 1.
		if (pInfo.iTextureStyle == 0)
		{
			BtnChild2.transform.localScale = new Vector3(1, 0.7f, 1);
		}
		else if (pInfo.iTextureStyle == 2)
		{
			BtnChild2.transform.localScale = new Vector3(0.7f, 1, 1);
		}
		else
		{
			BtnChild2.transform.localScale = new Vector3(1, 1, 1);
		}
		// Without a texture, the aspect set above is overridden by the small placeholder scale.
		if (null == pInfo.tCardTexture)
		{
			BtnChild2.transform.localScale = new Vector3(0.2f, 0.3f, 1);
		}
		else
		{
			BtnChild2.renderer.material.mainTexture = pInfo.tCardTexture;
		}
		UIButton KeyBtn = (UIButton)item.GetElement("KeyImage");
		// The key badge is display only. Disabling its collider keeps taps reaching the card
		// button.
		if (KeyBtn && KeyBtn.collider)
		{
			KeyBtn.collider.enabled = false;
		}
		// Badge rules: today's card and star cards get a repositioned badge with the today or star
		// texture once the player is level 2 or higher. Coin cards lose the badge when the
		// player's level reaches the card's iLevel; otherwise the badge stays.
		if (pInfo.iDay == iCurrentDay)
		{
			if (scGameModel.GetGameLevel() >= 2)
			{
				KeyBtn.transform.localPosition = new Vector3(-2.3f, 3.175481f, -0.3f);
				KeyBtn.transform.localScale = new Vector3(1.8f, 0.9f, 1);
				KeyBtn.renderer.material.mainTexture = TMgr.GetLang("today");
			}
		}
		else if ((int)pInfo.eWealthType == (int)eWealthType.Money)
		{
			if (scGameModel.GetGameLevel() >= pInfo.iLevel && KeyBtn)
			{
				item.RemoveChild(KeyBtn.gameObject);
				GameObject.Destroy(KeyBtn.gameObject);
			}
		}
		else if (pInfo.eWealthType == eWealthType.Snow)
		{
			if (scGameModel.GetGameLevel() >= 2)
			{
				KeyBtn.transform.localPosition = new Vector3(-2.3f, 3.175481f, -0.3f);
				KeyBtn.transform.localScale = new Vector3(1.8f, 0.9f, 1);
				KeyBtn.renderer.material.mainTexture = TMgr.GetLang("star2");
			}
		}
		SetDetailDinoCard(item, pInfo, 0, false);
		UIButton ArrowDown = (UIButton)item.GetElement("ArrowDown");
		// The tutorial arrow is kept only on dino 1000 during steps 3 or 4 before BUY_DINO is
		// complete, or on dino 1001 during steps 9 or 10 before BUY_SEC_DINO is complete. Any
		// older arrow is hidden so only one shows. Every other card has its arrow destroyed.
		if (ArrowDown)
		{
			if (Data.iObjindex == 1000 && scTutorial.IsStart() && !scTutorial.GetComplete(scTutorial.BUY_DINO))
			{
				if (scTutorial.GetStep() == 3 || scTutorial.GetStep() == 4)
				{
					if (scTutorial.m_vArrow)
					{
						scTutorial.m_vArrow.gameObject.active = false;
					}
					scTutorial.m_vArrow = ArrowDown.gameObject;
					scTutorial.m_ScrollMat = ArrowDown.gameObject.renderer.material;
					// Returning here keeps the arrow. The arrow is the last thing set up, so
					// nothing else is skipped.
					return;
				}
			}
			if (Data.iObjindex == 1001 && scTutorial.IsStart() && !scTutorial.GetComplete(scTutorial.BUY_SEC_DINO))
			{
				if (scTutorial.GetStep() == 9 || scTutorial.GetStep() == 10)
				{
					if (scTutorial.m_vArrow)
					{
						scTutorial.m_vArrow.gameObject.active = false;
					}
					scTutorial.m_vArrow = ArrowDown.gameObject;
					scTutorial.m_ScrollMat = ArrowDown.gameObject.renderer.material;
					return;
				}
			}
			item.RemoveChild(ArrowDown.gameObject);
			GameObject.Destroy(ArrowDown.gameObject);
		}
	}

	/// <summary>
	/// Rebuilds the owned-dino list from DinoMyCardGroup in ascending table index, one item per
	/// entry, showing each entry's stored iRank. The lock badge is removed once the game level
	/// reaches iRock0, and the list is scrolled back to the top.
	/// </summary>
	public virtual void SetMyDinoCard()
	{
		PopMgr.DinoMylist.ClearList(true);
		System.Collections.SortedList sorted_list = new System.Collections.SortedList(DinoMyCardGroup);
		int Count = 0;
		System.Collections.DictionaryEntry item = new System.Collections.DictionaryEntry();
		DinoCardData data = new DinoCardData();
		System.Collections.IEnumerator iter = UnityRuntimeServices.GetEnumerator(sorted_list);
		while (iter.MoveNext())
		{
			item = (System.Collections.DictionaryEntry)iter.Current;
			data = (DinoCardData)item.Value;
			UnityRuntimeServices.Update(iter, item);
			if (null == data)
			{
				continue;
			}
			int key = new int();
			key = data.iObjindex;
			UIListItemContainer Child2 = null;
			Child2 = (UIListItemContainer)PopMgr.DinoMylist.CreateItem(itemPrefab);
			Child2.data = key;
			data.bCardCreate = true;
			data.item = Child2;
			cArrangeObjectInfo Info = scDataTable.GetArrangeObjectInfo(key);
			// An index with no info leaves its freshly created item empty in the list.
			if (null == Info)
			{
				continue;
			}
			if (null == Info.tCardTexture)
			{
				scObjTexLoadingManager.ReserveLoadCard(key);
			}
			UIButton BtnChild = (UIButton)Child2.GetElement("DinoBtn");
			BtnChild.scriptWithMethodToInvoke = this;
			BtnChild.name = (key).ToString();
			if (scBattleMgr.IsPopup())
			{
				BtnChild.SetValueChangedDelegate(obj => SetDinoSelectBattleScroll((UIButton)obj));
			}
			else
			{
				BtnChild.SetValueChangedDelegate(obj => SetDinoSelectScroll((UIButton)obj));
			}
			UIButton BtnChild2 = (UIButton)Child2.GetElement("DinoImage");
			// Unlike the shop, an owned card without a texture keeps its prefab scale here; the
			// load is only queued.
			if (Info.tCardTexture)
			{
				if (Info.iTextureStyle == 0)
				{
					BtnChild2.transform.localScale = new Vector3(1, 0.7f, 1);
				}
				else if (Info.iTextureStyle == 2)
				{
					BtnChild2.transform.localScale = new Vector3(0.7f, 1, 1);
				}
				else
				{
					BtnChild2.transform.localScale = new Vector3(1, 1, 1);
				}
				BtnChild2.renderer.material.mainTexture = Info.tCardTexture;
			}
			UIButton KeyBtn = (UIButton)Child2.GetElement("KeyImage");
			if (scGameModel.GetGameLevel() >= Info.iRock0 && KeyBtn)
			{
				Child2.RemoveChild(KeyBtn.gameObject);
				GameObject.Destroy(KeyBtn.gameObject);
			}
			SetDetailDinoCard(Child2, Info, data.iRank, false);
			UIButton ArrowDown = (UIButton)Child2.GetElement("ArrowDown");
			if (ArrowDown)
			{
				// Arrow rules: during the tutorial, steps 9 and 10 remove it and steps 31, 32 and
				// 44 keep it only on dino 1000. At any other step, or with no tutorial running, it
				// is removed.
				if (scTutorial.IsStart())
				{
					if (scTutorial.GetStep() == 10 || scTutorial.GetStep() == 9)
					{
						Child2.RemoveChild(ArrowDown.gameObject);
						GameObject.Destroy(ArrowDown.gameObject);
					}
					else if (scTutorial.GetStep() == 31 || scTutorial.GetStep() == 32 || scTutorial.GetStep() == 44)
					{
						if (key == 1000)
						{
							if (scTutorial.m_vArrow)
							{
								scTutorial.m_vArrow.gameObject.active = false;
							}
							scTutorial.m_vArrow = ArrowDown.gameObject;
							scTutorial.m_ScrollMat = ArrowDown.gameObject.renderer.material;
						}
						else
						{
							Child2.RemoveChild(ArrowDown.gameObject);
							GameObject.Destroy(ArrowDown.gameObject);
						}
					}
					else
					{
						Child2.RemoveChild(ArrowDown.gameObject);
						GameObject.Destroy(ArrowDown.gameObject);
					}
				}
				else
				{
					Child2.RemoveChild(ArrowDown.gameObject);
					GameObject.Destroy(ArrowDown.gameObject);
				}
			}
		}
		// The owned list reopens at the top, unlike the shop list, which scrolls to a quest
		// target.
		PopMgr.DinoMylist.ScrollListTo(0);
		sorted_list = null;
	}
	
	/// <summary>
	/// Prepares the owned list used to pick a battle dino. It first walks GetMyAObj and ensures a
	/// DinoMyCardGroup entry with the GetMyItemGrade rank for each kind-0 object. The visible list
	/// is then built from the coin-priced cards in DinoCardGroup, ordered by iRock0 from 50 down to
	/// 1, with the same item setup as SetMyDinoCard.
	/// </summary>
	public virtual void SetMyBattleDinoCard()
	{
		System.Collections.Hashtable SortedMyDinoCardGroup = new System.Collections.Hashtable();
		System.Collections.Hashtable SortedMyDinoAttackGroup = new System.Collections.Hashtable();
		int MyAObjCount = scGameModel.GetMyAObjCount();
		int SortedMyIndex = 0;
		for (int x = 0; x < MyAObjCount; x++)
		{
			cArrangeObject pObj = scGameModel.GetMyAObj(x);
			if (null == pObj)
			{
				continue;
			}
			cArrangeObjectInfo pInfo = scDataTable.GetArrangeObjectInfo(pObj.iArrangeObjTableIndex);
			if (null == pInfo)
			{
				continue;
			}
			if (0 != pInfo.iKind)
			{
				continue;
			}
			// FindMyDinoCard adds missing entries, so this loop also fills DinoMyCardGroup as a
			// side effect.
			DinoCardData Data = (DinoCardData)FindMyDinoCard(pObj.iArrangeObjTableIndex);
			if (Data != null)
			{
				Data.iRank = sGameDB.GetMyItemGrade(pObj.iItemId);
				int GradeKey = sGameDB.GetMyItemGrade(pObj.iItemId);
				SortedMyDinoCardGroup[SortedMyIndex] = Data;
				// aigradeAttack is indexed by grade, so the grade must be within that array.
				SortedMyDinoAttackGroup[SortedMyIndex] = pInfo.aigradeAttack[GradeKey];
				SortedMyIndex++;
			}
		}
		System.Collections.Hashtable SortedFriendDinoCardGroup = new System.Collections.Hashtable();
		int SortedFriendIndex = 0;
		int StarLimit = 50;
		// Counting down puts higher iRock0 first; cards with iRock0 of 0 or less, or above 50, are
		// left out. Each value costs a full pass over DinoCardGroup and writes a debug log line
		// per card.
		for (int i = StarLimit; i > 0; i--)
		{
			System.Collections.DictionaryEntry item = new System.Collections.DictionaryEntry();
			DinoCardData data = new DinoCardData();
			System.Collections.IEnumerator iter = UnityRuntimeServices.GetEnumerator(DinoCardGroup);
			while (iter.MoveNext())
			{
				item = (System.Collections.DictionaryEntry)iter.Current;
				data = (DinoCardData)item.Value;
				UnityRuntimeServices.Update(iter, item);
				if (null == data)
				{
					continue;
				}
				cArrangeObjectInfo pInfo = scDataTable.GetArrangeObjectInfo(data.iObjindex);
				if (null == pInfo)
				{
					continue;
				}
				UnityEngine.Debug.Log(RuntimeServices.op_Addition("음? : ", pInfo.iRock0));
				if ((int)pInfo.eWealthType == (int)eWealthType.Money && pInfo.iRock0 == i)
				{
					SortedFriendDinoCardGroup[SortedFriendIndex] = data;
					SortedFriendIndex++;
				}
			}
		}
		PopMgr.DinoMylist.ClearList(true);
		System.Collections.SortedList sorted_list = new System.Collections.SortedList(SortedFriendDinoCardGroup);
		int Count = 0;
		System.Collections.DictionaryEntry sortedItem = new System.Collections.DictionaryEntry();
		DinoCardData sortedData = new DinoCardData();
		System.Collections.IEnumerator sortedIter = UnityRuntimeServices.GetEnumerator(sorted_list);
		while (sortedIter.MoveNext())
		{
			sortedItem = (System.Collections.DictionaryEntry)sortedIter.Current;
			sortedData = (DinoCardData)sortedItem.Value;
			UnityRuntimeServices.Update(sortedIter, sortedItem);
			if (null == sortedData)
			{
				continue;
			}
			int key = new int();
			key = sortedData.iObjindex;
			UIListItemContainer Child2 = null;
			Child2 = (UIListItemContainer)PopMgr.DinoMylist.CreateItem(itemPrefab);
			Child2.data = key;
			sortedData.bCardCreate = true;
			sortedData.item = Child2;
			cArrangeObjectInfo Info = scDataTable.GetArrangeObjectInfo(key);
			if (null == Info)
			{
				continue;
			}
			if (null == Info.tCardTexture)
			{
				scObjTexLoadingManager.ReserveLoadCard(key);
			}
			UIButton BtnChild = (UIButton)Child2.GetElement("DinoBtn");
			BtnChild.scriptWithMethodToInvoke = this;
			BtnChild.name = (key).ToString();
			if (scBattleMgr.IsPopup())
			{
				BtnChild.SetValueChangedDelegate(obj => SetDinoSelectBattleScroll((UIButton)obj));
			}
			else
			{
				BtnChild.SetValueChangedDelegate(obj => SetDinoSelectScroll((UIButton)obj));
			}
			UIButton BtnChild2 = (UIButton)Child2.GetElement("DinoImage");
			if (Info.tCardTexture)
			{
				if (Info.iTextureStyle == 0)
				{
					BtnChild2.transform.localScale = new Vector3(1, 0.7f, 1);
				}
				else if (Info.iTextureStyle == 2)
				{
					BtnChild2.transform.localScale = new Vector3(0.7f, 1, 1);
				}
				else
				{
					BtnChild2.transform.localScale = new Vector3(1, 1, 1);
				}
				BtnChild2.renderer.material.mainTexture = Info.tCardTexture;
			}
			UIButton KeyBtn = (UIButton)Child2.GetElement("KeyImage");
			if (scGameModel.GetGameLevel() >= Info.iRock0 && KeyBtn)
			{
				Child2.RemoveChild(KeyBtn.gameObject);
				GameObject.Destroy(KeyBtn.gameObject);
			}
			// The rank here is the DinoCardGroup entry's iRank, which FindDinoCard creates as 0.
			SetDetailDinoCard(Child2, Info, sortedData.iRank, false);
			UIButton ArrowDown = (UIButton)Child2.GetElement("ArrowDown");
			if (ArrowDown)
			{
				if (scTutorial.IsStart())
				{
					if (scTutorial.GetStep() == 10 || scTutorial.GetStep() == 9)
					{
						Child2.RemoveChild(ArrowDown.gameObject);
						GameObject.Destroy(ArrowDown.gameObject);
					}
					else if (scTutorial.GetStep() == 31 || scTutorial.GetStep() == 32 || scTutorial.GetStep() == 44)
					{
						if (key == 1000)
						{
							if (scTutorial.m_vArrow)
							{
								scTutorial.m_vArrow.gameObject.active = false;
							}
							scTutorial.m_vArrow = ArrowDown.gameObject;
							scTutorial.m_ScrollMat = ArrowDown.gameObject.renderer.material;
						}
						else
						{
							Child2.RemoveChild(ArrowDown.gameObject);
							GameObject.Destroy(ArrowDown.gameObject);
						}
					}
					else
					{
						Child2.RemoveChild(ArrowDown.gameObject);
						GameObject.Destroy(ArrowDown.gameObject);
					}
				}
				else
				{
					Child2.RemoveChild(ArrowDown.gameObject);
					GameObject.Destroy(ArrowDown.gameObject);
				}
			}
		}
		PopMgr.DinoMylist.ScrollListTo(0);
		sorted_list = null;
	}

	/// <summary>
	/// Fills the common card fields of a list item. iRank 0 to 3 selects the letter and the card
	/// frame and indexes the per-grade attack and stamina arrays. A negative rank skips frame and
	/// stats. With bHybrid false, the price area shows a breed icon for hybrid dinos or a coin or
	/// star icon with the formatted cost. With bHybrid true, the defense field shows a fixed label
	/// for unowned dinos.
	/// </summary>
	public virtual void SetDetailDinoCard(UIListItemContainer la, cArrangeObjectInfo cUseArrangeInfo, int iRank, bool bHybrid)
	{
		SpriteText LevelTxt = la.GetTextElement("Level");
		LevelTxt.Text = (cUseArrangeInfo.iLevel).ToString();
		SpriteText DinoNameTxt = la.GetTextElement("DinoName");
		DinoNameTxt.Text = cUseArrangeInfo.sLocalName;
		UIButton DinoBtn = (UIButton)la.GetElement("DinoImage");
		// The picture is display only. Disabling its collider leaves taps to the DinoBtn button.
		if (DinoBtn.collider)
		{
			DinoBtn.collider.enabled = false;
		}
		SpriteText RankGradeTxt = la.GetTextElement("Rank");
		switch (iRank)
		{
		case 0 : 
		{
			RankGradeTxt.Text = "N";
			break;
		}
		case 1 : 
		{
			RankGradeTxt.Text = "R";
			break;
		}
		case 2 : 
		{
			RankGradeTxt.Text = "U";
			break;
		}
		case 3 : 
		{
			RankGradeTxt.Text = "L";
			break;
		}
		default: 
		{
			break;
		}
		}
		if (iRank > -1)
		{
			UIButton DinoCardBtn = (UIButton)la.GetElement("DinoCardImage");
			if (0 == iRank)
			{
				DinoCardBtn.renderer.material.mainTexture = TMgr.GetLang("card_nomal");
			}
			else if (1 == iRank)
			{
				DinoCardBtn.renderer.material.mainTexture = TMgr.GetLang("card_rare");
			}
			else if (2 == iRank)
			{
				DinoCardBtn.renderer.material.mainTexture = TMgr.GetLang("card_unique");
			}
			else if (3 == iRank)
			{
				DinoCardBtn.renderer.material.mainTexture = TMgr.GetLang("card_legend");
			}
			if (DinoCardBtn.collider)
			{
				DinoCardBtn.collider.enabled = false;
			}
			SpriteText DinoAtkTxt = la.GetTextElement("Attack");
			DinoAtkTxt.Text = RuntimeServices.op_Addition(string.Empty, cUseArrangeInfo.aigradeAttack[iRank]);
			SpriteText DinoStmTxt = la.GetTextElement("Stamina");
			DinoStmTxt.Text = RuntimeServices.op_Addition(string.Empty, cUseArrangeInfo.aiAgradeVal[iRank]);
		}
		UIButton DinoMoneyBtn = (UIButton)la.GetElement("DinoMoneyImage");
		if (DinoMoneyBtn.collider)
		{
			DinoMoneyBtn.collider.enabled = false;
		}
		SpriteText DinoDefTxt = la.GetTextElement("Defense");
		SpriteText DinoMoneyTxt = la.GetTextElement("Money");
		// Shop and owned cards show a price and an empty defense field. Hybrid cards use the
		// defense field for the ownership note instead.
		if (!bHybrid)
		{
			if (cUseArrangeInfo.bHybired == true)
			{
				DinoMoneyBtn.renderer.material.mainTexture = TMgr.Get("card/breed");
				DinoMoneyTxt.Text = string.Empty;
			}
			else
			{
				string strInfoCostTxt = scMultiLanguage.T(cUseArrangeInfo.iCost);
				if ((int)cUseArrangeInfo.eWealthType == (int)eWealthType.Money)
				{
					DinoMoneyBtn.renderer.material.mainTexture = TMgr.Get("card/card_coin");
					DinoMoneyTxt.Text = RuntimeServices.op_Addition(string.Empty, strInfoCostTxt);
				}
				else
				{
					DinoMoneyBtn.renderer.material.mainTexture = TMgr.Get("card/card_star");
					DinoMoneyTxt.Text = RuntimeServices.op_Addition(string.Empty, strInfoCostTxt);
				}
			}
			DinoDefTxt.Text = string.Empty;
		}
		else
		{
			DinoDefTxt = la.GetTextElement("Defense");
			if (cUseArrangeInfo.iOwnerCount == 0)
			{
				DinoDefTxt.color = new Color(255, 0, 0);
				DinoDefTxt.Text = "( 보유하지 않음 )";
			}
			else
			{
				DinoDefTxt.Text = string.Empty;
			}
		}
	}

	/// <summary>
	/// Checks whether the player can afford a purchase and returns true if so. On a shortfall it
	/// writes the missing amount into the charge popup, shows it and returns false. iType selects
	/// the kind: 0 table object, 2 staff, 13 incubator slot, 12 zone opening, 14 hybrid slot, 15
	/// hybrid recipe. Any other kind returns false. It only compares balances; the dbgln calls log
	/// text and nothing changes sGameDB.
	/// </summary>
	public virtual bool GetCheckMoney(int iType, int index)
	{
		// A constant true, used as the success return value and in the zone-mode comparison.
		const bool kIENeedH5Mode = true;
		// The popup's yes and no labels are re-localized on every call, whether or not the popup
		// is shown.
		Transform DialogObjectYes = PopMgr.PopupCharge.FindChild("CYes");
		SpriteText YesTxt = (SpriteText)DialogObjectYes.GetComponent("SpriteText");
		if (YesTxt)
		{
			YesTxt.Text = (string)scMultiLanguage.GetV("yes");
		}
		Transform DialogObjectNo = PopMgr.PopupCharge.FindChild("CNo");
		SpriteText NoTxt = (SpriteText)DialogObjectNo.GetComponent("SpriteText");
		if (NoTxt)
		{
			NoTxt.Text = (string)scMultiLanguage.GetV("no");
		}
		string tempString = null;
		if (iType == 0)
		{
			cArrangeObjectInfo pItemInfo = scDataTable.GetArrangeObjectInfo(index);
			if (null == pItemInfo)
			{
				UnityEngine.Debug.Log(RuntimeServices.op_Addition("No Obj Data!!!", index));
				return false;
			}
			// Star-priced items compare the star balance with iCost. Others compare coins with
			// iCostCoin.
			if (pItemInfo.eWealthType == eWealthType.Snow)
			{
				if (sGameDB.SnowM < pItemInfo.iCost)
				{
					UnityEngine.Debug.Log(RuntimeServices.op_Addition("not Enough Star!!! ", pItemInfo.iCost - sGameDB.SnowM));
					if (PopMgr.PopupCharge)
					{
						Transform DialogObject = PopMgr.PopupCharge.FindChild("CLabel");
						SpriteText messagetxt = (SpriteText)DialogObject.GetComponent("SpriteText");
						tempString = scMultiLanguage.T(pItemInfo.iCost - sGameDB.SnowM);
						// Message layout: shortfall amount, currency word, lack text, line break,
						// charge prompt. Example: a cost of 50 stars with 20 held starts the
						// message with 30.
						messagetxt.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(tempString, " "), scMultiLanguage.GetV("star2")), " "), scMultiLanguage.GetV("lack")), "\n"), scMultiLanguage.GetV("starcharge"));
						PopMgr.PopupCharge.gameObject.SetActiveRecursively(true);
					}
					return false;
				}
				UnityEngine.Debug.Log("Buy(star) !!!");
				return kIENeedH5Mode;
			}
			if (sGameDB.Money < pItemInfo.iCostCoin)
			{
				UnityEngine.Debug.Log(RuntimeServices.op_Addition("not Enough Coin!!! ", pItemInfo.iCost - sGameDB.Money));
				if (PopMgr.PopupCharge)
				{
					Transform DialogObject = PopMgr.PopupCharge.FindChild("CLabel");
					SpriteText messagetxt = (SpriteText)DialogObject.GetComponent("SpriteText");
					tempString = scMultiLanguage.T(pItemInfo.iCost - sGameDB.Money);
					messagetxt.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(tempString, " "), scMultiLanguage.GetV("coin2")), " "), scMultiLanguage.GetV("lack")), "\n"), scMultiLanguage.GetV("coincharge"));
					PopMgr.PopupCharge.gameObject.SetActiveRecursively(true);
				}
				return false;
			}
			return kIENeedH5Mode;
		}
		else if (iType == 2)
		{
			cNpcInfo pStaffInfo = scDataTable.GetNpcInfo(index);
			if (null == pStaffInfo)
			{
				UnityEngine.Debug.Log(RuntimeServices.op_Addition("No Staff Data!!!", index));
				return false;
			}
			if (pStaffInfo.eWealthType == eWealthType.Snow)
			{
				if (sGameDB.SnowM < pStaffInfo.iCost)
				{
					UnityEngine.Debug.Log(RuntimeServices.op_Addition("not Enough Star!!! ", pStaffInfo.iCost - sGameDB.SnowM));
					if (PopMgr.PopupCharge)
					{
						Transform DialogObject = PopMgr.PopupCharge.FindChild("CLabel");
						SpriteText messagetxt = (SpriteText)DialogObject.GetComponent("SpriteText");
						tempString = scMultiLanguage.T(pStaffInfo.iCost - sGameDB.SnowM);
						messagetxt.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(tempString, " "), scMultiLanguage.GetV("star2")), " "), scMultiLanguage.GetV("lack")), "\n"), scMultiLanguage.GetV("starcharge"));
						PopMgr.PopupCharge.gameObject.SetActiveRecursively(true);
					}
					return false;
				}
				sLog2.dbgln(new object[]{"sGameDB.SnowM += (vInfo.iCost * -1.0f)"});
				UnityEngine.Debug.Log("Buy(star) !!!");
				return kIENeedH5Mode;
			}
			if (sGameDB.Money < pStaffInfo.iCostCoin)
			{
				UnityEngine.Debug.Log(RuntimeServices.op_Addition("not Enough Coin!!! ", pStaffInfo.iCost - sGameDB.Money));
				if (PopMgr.PopupCharge)
				{
					Transform DialogObject = PopMgr.PopupCharge.FindChild("CLabel");
					SpriteText messagetxt = (SpriteText)DialogObject.GetComponent("SpriteText");
					tempString = scMultiLanguage.T(pStaffInfo.iCost - sGameDB.Money);
					messagetxt.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(tempString, " "), scMultiLanguage.GetV("coin2")), " "), scMultiLanguage.GetV("lack")), "\n"), scMultiLanguage.GetV("coincharge"));
					PopMgr.PopupCharge.gameObject.SetActiveRecursively(true);
				}
				return false;
			}
			sLog2.dbgln(new object[]{"sGameDB.Money += (vInfo.iCost * -1.0f)"});
			UnityEngine.Debug.Log("Buy(coin) !!");
			return true;
		}
		else
		{
			if (iType == 13)
			{
				long iRemainIncubateTime = sGameDB.GetIncubateTime(index);
				// -1 from GetIncubateTime marks an idle slot. Slot 0 needs 100 coins to start and
				// slots 1 to 3 need 300 stars. Other slot numbers fall through to false.
				if (iRemainIncubateTime == -1)
				{
					if (index == 0)
					{
						if (sGameDB.Money < 100)
						{
							if (PopMgr.PopupCharge)
							{
								Transform DialogObject = PopMgr.PopupCharge.FindChild("CLabel");
								SpriteText messagetxt = (SpriteText)DialogObject.GetComponent("SpriteText");
								messagetxt.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(100 - sGameDB.Money, " "), scMultiLanguage.GetV("coin2")), " "), scMultiLanguage.GetV("lack")), "\n"), scMultiLanguage.GetV("coincharge"));
								PopMgr.PopupCharge.gameObject.SetActiveRecursively(true);
							}
							return false;
						}
						sLog2.dbgln(new object[]{"sGameDB.Money += (100 * -1.0f)"});
						return true;
					}
					else if (index == 1 || index == 2 || index == 3)
					{
						if (sGameDB.SnowM < 300)
						{
							if (PopMgr.PopupCharge)
							{
								Transform DialogObject = PopMgr.PopupCharge.FindChild("CLabel");
								SpriteText messagetxt = (SpriteText)DialogObject.GetComponent("SpriteText");
								messagetxt.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(300 - sGameDB.SnowM, " "), scMultiLanguage.GetV("star2")), " "), scMultiLanguage.GetV("lack")), "\n"), scMultiLanguage.GetV("starcharge"));
								PopMgr.PopupCharge.gameObject.SetActiveRecursively(true);
							}
							return false;
						}
						sLog2.dbgln(new object[]{"sGameDB.SnowM += (300 * -1.0f)"});
						return true;
					}
				}
				else if (!((float)iRemainIncubateTime <= (float)0))
				{
					// A positive time means incubation is running. Finishing now costs one star
					// per full 1800 of GetRemainIncubateTime, plus one. Example: 4000 remaining
					// gives 4000 / 1800 = 2, plus 1, so 3 stars.
					long iRemainTime = sGameDB.GetRemainIncubateTime(index);
					int minuteStar = (int)(iRemainTime / 1800);
					minuteStar++;
					if (sGameDB.SnowM < minuteStar)
					{
						if (PopMgr.PopupCharge)
						{
							Transform DialogObject = PopMgr.PopupCharge.FindChild("CLabel");
							SpriteText messagetxt = (SpriteText)DialogObject.GetComponent("SpriteText");
							messagetxt.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(minuteStar - sGameDB.SnowM, " "), scMultiLanguage.GetV("star2")), " "), scMultiLanguage.GetV("lack")), "\n"), scMultiLanguage.GetV("starcharge"));
							PopMgr.PopupCharge.gameObject.SetActiveRecursively(true);
						}
						return false;
					}
					sLog2.dbgln(new object[]{"sGameDB.SnowM += (minuteStar * -1.0f)"});
					return true;
				}
				else if (iRemainIncubateTime == 0)
				{
					// A time of 0 selects this branch, which compares coins with the
					// iIncuvatorCoin of the dino in iSelectScrollIndexDino.
					cArrangeObjectInfo pInfo = scDataTable.GetArrangeObjectInfo(iSelectScrollIndexDino);
					if (sGameDB.Money < pInfo.iIncuvatorCoin)
					{
						Transform DialogObject = PopMgr.PopupCharge.FindChild("CLabel");
						SpriteText messagetxt = (SpriteText)DialogObject.GetComponent("SpriteText");
						messagetxt.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(pInfo.iIncuvatorCoin - sGameDB.Money, " "), scMultiLanguage.GetV("coin2")), " "), scMultiLanguage.GetV("lack")), "\n"), scMultiLanguage.GetV("coincharge"));
						PopMgr.PopupCharge.gameObject.SetActiveRecursively(true);
						return false;
					}
					return true;
				}
			}
			else if (iType == 12)
			{
				// Index 0 checks the zone's coin cost for opening. Any other index prices
				// finishing a running opening when PopMgr.bZoneOpenMode is true, and returns false
				// otherwise.
				cZoneOpenInfo vUseZoneOpenInfo = scGameModel.ZoneOpenInfo();
				if (index == 0)
				{
					if (sGameDB.Money < vUseZoneOpenInfo.iCost)
					{
						if (PopMgr.PopupCharge)
						{
							Transform DialogObject = PopMgr.PopupCharge.FindChild("CLabel");
							SpriteText messagetxt = (SpriteText)DialogObject.GetComponent("SpriteText");
							tempString = scMultiLanguage.T(vUseZoneOpenInfo.iCost - sGameDB.Money);
							messagetxt.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(tempString, " "), scMultiLanguage.GetV("coin2")), " "), scMultiLanguage.GetV("lack")), "\n"), scMultiLanguage.GetV("coincharge"));
							PopMgr.PopupCharge.gameObject.SetActiveRecursively(true);
						}
						return false;
					}
					sLog2.dbgln(new object[]{"sGameDB.Money += (vUseZoneOpenInfo.iCost * -1.0f)"});
					return true;
				}
				else if (PopMgr.bZoneOpenMode == kIENeedH5Mode)
				{
					int minuteStar = 0;
					// The time difference is divided by 1000, then priced at one star per full
					// 1800 plus one. Example: a difference of 4,000,000 gives 4000, then 2 + 1 = 3
					// stars.
					long iRemainTime = (sGameDB.GetZoneOpenTime() - sGameDB.GetTime()) / 1000;
					int iTimeStar = (int)(iRemainTime / 1800);
					iTimeStar++;
					if (sGameDB.SnowM < iTimeStar)
					{
						if (PopMgr.PopupCharge)
						{
							Transform DialogObject = PopMgr.PopupCharge.FindChild("CLabel");
							SpriteText messagetxt = (SpriteText)DialogObject.GetComponent("SpriteText");
							tempString = scMultiLanguage.T(iTimeStar - sGameDB.SnowM);
							messagetxt.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(tempString, " "), scMultiLanguage.GetV("star2")), " "), scMultiLanguage.GetV("lack")), "\n"), scMultiLanguage.GetV("starcharge"));
							PopMgr.PopupCharge.gameObject.SetActiveRecursively(true);
						}
						return false;
					}
					sLog2.dbgln(new object[]{"sGameDB.SnowM += (iTimeStar * -1.0f)"});
					return true;
				}
			}
			else if (iType == 14)
			{
				long iRemainHybridTime = sGameDB.GetHybridTime(index);
				Transform DialogObject = PopMgr.PopupCharge.FindChild("CLabel");
				SpriteText messagetxt = (SpriteText)DialogObject.GetComponent("SpriteText");
				// Hybrid slots follow the incubator pattern. -1 is idle: slot 0 is a coin check
				// and slots 1 and 2 need 300 stars. A positive time costs remaining/1800 + 1
				// stars. A time of 0, or other slot numbers, fall through to false.
				if (iRemainHybridTime == -1)
				{
					if (index == 0)
					{
						if (sGameDB.Money < 0)
						{
							if (PopMgr.PopupCharge)
							{
								messagetxt.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(0 - sGameDB.Money, " "), scMultiLanguage.GetV("coin2")), " "), scMultiLanguage.GetV("lack")), "\n"), scMultiLanguage.GetV("coincharge"));
								PopMgr.PopupCharge.gameObject.SetActiveRecursively(true);
							}
							return false;
						}
						sLog2.dbgln(new object[]{"sGameDB.Money += (100 * -1.0f)"});
						return true;
					}
					else if (index == 1 || index == 2)
					{
						if (sGameDB.SnowM < 300)
						{
							if (PopMgr.PopupCharge)
							{
								messagetxt.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(300 - sGameDB.SnowM, " "), scMultiLanguage.GetV("star2")), " "), scMultiLanguage.GetV("lack")), "\n"), scMultiLanguage.GetV("starcharge"));
								PopMgr.PopupCharge.gameObject.SetActiveRecursively(true);
							}
							return false;
						}
						sLog2.dbgln(new object[]{"sGameDB.SnowM += (300 * -1.0f)"});
						return true;
					}
				}
				else if (!((float)iRemainHybridTime <= (float)0))
				{
					long iRemainTime = sGameDB.GetRemainHybridTime(index);
					int minuteStar = (int)(iRemainTime / 1800 + 1);
					if (sGameDB.SnowM < minuteStar)
					{
						if (PopMgr.PopupCharge)
						{
							tempString = scMultiLanguage.T(minuteStar - sGameDB.SnowM);
							messagetxt.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(tempString, " "), scMultiLanguage.GetV("star2")), " "), scMultiLanguage.GetV("lack")), "\n"), scMultiLanguage.GetV("starcharge"));
							PopMgr.PopupCharge.gameObject.SetActiveRecursively(true);
						}
						return false;
					}
					sLog2.dbgln(new object[]{"sGameDB.SnowM += (minuteStar * -1.0f)"});
					return true;
				}
			}
			else if (iType == 15)
			{
				// A recipe missing from the table returns true without any balance check.
				cHybrid pHybridInfo = scDataTable.GetHybrid(index);
				if (pHybridInfo != null)
				{
					if (pHybridInfo.eWealthType == eWealthType.Snow)
					{
						if (sGameDB.SnowM < pHybridInfo.Cost)
						{
							UnityEngine.Debug.Log(RuntimeServices.op_Addition("not Enough Star!!! ", pHybridInfo.Cost - sGameDB.SnowM));
							if (PopMgr.PopupCharge)
							{
								Transform DialogObject = PopMgr.PopupCharge.FindChild("CLabel");
								SpriteText messagetxt = (SpriteText)DialogObject.GetComponent("SpriteText");
								tempString = scMultiLanguage.T(pHybridInfo.Cost - sGameDB.SnowM);
								messagetxt.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(tempString, " "), scMultiLanguage.GetV("star2")), " "), scMultiLanguage.GetV("lack")), "\n"), scMultiLanguage.GetV("starcharge"));
								PopMgr.PopupCharge.gameObject.SetActiveRecursively(true);
							}
							return false;
						}
						UnityEngine.Debug.Log("Buy(star) !!!");
						// A passing check during the tutorial moves step 19 forward and sends step
						// 15 back to 13.
						if (scTutorial.IsStart())
						{
							int st0 = 0;
							st0 = scTutorial.GetStep();
							if (st0 == 19)
							{
								scTutorial.NextStep();
							}
							else if (st0 == 15)
							{
								scTutorial.SetStep(13);
							}
						}
						return kIENeedH5Mode;
					}
					else
					{
						if (sGameDB.Money < pHybridInfo.coin)
						{
							if (PopMgr.PopupCharge)
							{
								Transform DialogObject = PopMgr.PopupCharge.FindChild("CLabel");
								SpriteText messagetxt = (SpriteText)DialogObject.GetComponent("SpriteText");
								tempString = scMultiLanguage.T(pHybridInfo.coin - sGameDB.Money);
								messagetxt.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(tempString, " "), scMultiLanguage.GetV("coin2")), " "), scMultiLanguage.GetV("lack")), "\n"), scMultiLanguage.GetV("coincharge"));
								PopMgr.PopupCharge.gameObject.SetActiveRecursively(true);
							}
							return false;
						}
						UnityEngine.Debug.Log("Buy(coin) !!!");
						if (scTutorial.IsStart())
						{
							int st1 = 0;
							st1 = scTutorial.GetStep();
							if (st1 == 19)
							{
								scTutorial.NextStep();
							}
							else if (st1 == 15)
							{
								scTutorial.SetStep(13);
							}
						}
						return kIENeedH5Mode;
					}
				}
				else
				{
					return kIENeedH5Mode;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Handler for shop and owned dino buttons. It stores the parsed table index in
	/// iSelectScrollIndexDino and opens card popup 0. In incubator mode, a placed dino of grade 3
	/// or higher opens a confirm dialog instead. During the tutorial, picking dino 1000 at step 4
	/// or 44, or dino 1001 at step 10, advances one step.
	/// </summary>
	public virtual void SetDinoSelectScroll(UIButton uBtn)
	{
		iSelectScrollIndexDino = int.Parse(uBtn.name);
		if (PopupManager.bIncubator)
		{
			cArrangeObject pSelectAObj = scGameModel.GetArrangeObjByTableIndex(iSelectScrollIndexDino);
			if (pSelectAObj != null)
			{
				int pSelectItemGrade = sGameDB.GetItemGrade(pSelectAObj.iItemId);
				// Grade 3 or higher opens the confirm dialog, and the usual card popup is not
				// opened.
				if (pSelectItemGrade >= 3)
				{
					PopMgr.SetComformVisible();
					return;
				}
			}
		}
		// The pane manager is looked up again rather than read from PanelMgr. If it is absent, the
		// card popup does not open, but the tutorial check still runs.
		PaneManager Panel = (PaneManager)GameObject.Find("HUDManager").GetComponent(typeof(PaneManager));
		if (Panel)
		{
			Panel.SelectCardPopUp(0);
		}
		if (scTutorial.IsStart())
		{
			int st = 0;
			st = scTutorial.GetStep();
			if (st == 4)
			{
				if (iSelectScrollIndexDino == 1000)
				{
					scTutorial.NextStep();
				}
			}
			else if (st == 10)
			{
				if (iSelectScrollIndexDino == 1001)
				{
					scTutorial.NextStep();
				}
			}
			else if (st == 44)
			{
				if (iSelectScrollIndexDino == 1000)
				{
					scTutorial.NextStep();
				}
			}
		}
	}
	
	/// <summary>
	/// Handler used while the battle popup is open. It hides the owned list, loads the chosen
	/// dino's id, index, rank, attack, hp and level into scBattleMgr, fills the MyDinoBtn panel,
	/// recomputes the win chance and shows one of three odds markers. The tapped index must belong
	/// to a GetMyAObj object, or the lookups below fail.
	/// </summary>
	public virtual void SetDinoSelectBattleScroll(UIButton uBtn)
	{
		PopMgr.PopupMyDinoScroll.gameObject.SetActiveRecursively(false);
		iSelectScrollIndexDino = int.Parse(uBtn.name);
		cArrangeObject pInfo = scGameModel.GetMyAObjByTableIndex(iSelectScrollIndexDino);
		cArrangeObjectInfo Info = scDataTable.GetArrangeObjectInfo(pInfo.iArrangeObjTableIndex);
		int iGrade = sGameDB.GetMyItemGrade(pInfo.iItemId);
		scBattleMgr.SetMyID(pInfo.iItemId);
		scBattleMgr.SetMyIndex(pInfo.iArrangeObjTableIndex);
		// Grades start at 0 but the battle rank is stored one higher, so grade 0 becomes rank 1.
		scBattleMgr.SetMyRank(iGrade + 1);
		scBattleMgr.SetMyAtk(Info.aigradeAttack[iGrade]);
		scBattleMgr.SetMyHp(Info.aiAgradeVal[iGrade]);
		scBattleMgr.SetMyMaxHp(Info.aiAgradeVal[iGrade]);
		scBattleMgr.SetMyLv(Info.iLevel);
		Transform DialogObject = PopMgr.PopupBattle.FindChild("MyDinoBtn");
		Texture2D BackImage = null;
		Transform LevelObject = DialogObject.FindChild("Level");
		SpriteText LevelTxt = (SpriteText)LevelObject.GetComponent("SpriteText");
		LevelTxt.Text = (Info.iLevel).ToString();
		LevelObject = DialogObject.FindChild("DinoName");
		SpriteText DinoNameTxt = (SpriteText)LevelObject.GetComponent("SpriteText");
		DinoNameTxt.Text = Info.sLocalName;
		Texture2D CardImage = null;
		LevelObject = DialogObject.FindChild("DinoImage");
		UIButton BtnChild1 = (UIButton)LevelObject.GetComponent("UIButton");
		if (BtnChild1.collider)
		{
			BtnChild1.collider.enabled = false;
		}
		if (BtnChild1 && Info.tCardTexture)
		{
			BtnChild1.renderer.material.mainTexture = Info.tCardTexture;
		}
		UIButton BtnChild = (UIButton)DialogObject.GetComponent("UIButton");
		Texture2D DinoImage = null;
		switch (iGrade)
		{
		case 0 : 
		{
			DinoImage = TMgr.GetLang("card_nomal");
			break;
		}
		case 1 : 
		{
			DinoImage = TMgr.GetLang("card_rare");
			break;
		}
		case 2 : 
		{
			DinoImage = TMgr.GetLang("card_unique");
			break;
		}
		case 3 : 
		{
			DinoImage = TMgr.GetLang("card_legend");
			break;
		}
		default: 
		{
			break;
		}
		}
		BtnChild.renderer.material.mainTexture = DinoImage;
		LevelObject = DialogObject.FindChild("Rank");
		SpriteText RankGradeTxt = (SpriteText)LevelObject.GetComponent("SpriteText");
		switch (iGrade)
		{
		case 0 : 
		{
			RankGradeTxt.Text = "N";
			break;
		}
		case 1 : 
		{
			RankGradeTxt.Text = "R";
			break;
		}
		case 2 : 
		{
			RankGradeTxt.Text = "U";
			break;
		}
		case 3 : 
		{
			RankGradeTxt.Text = "L";
			break;
		}
		default: 
		{
			break;
		}
		}
		LevelObject = DialogObject.FindChild("Attack");
		SpriteText DinoAtkTxt = (SpriteText)LevelObject.GetComponent("SpriteText");
		DinoAtkTxt.Text = RuntimeServices.op_Addition(string.Empty, Info.aigradeAttack[iGrade]);
		LevelObject = DialogObject.FindChild("Stamina");
		SpriteText DinoStmTxt = (SpriteText)LevelObject.GetComponent("SpriteText");
		DinoStmTxt.Text = RuntimeServices.op_Addition(string.Empty, Info.aiAgradeVal[iGrade]);
		scBattleMgr.SetMyMaxHp(Info.aiAgradeVal[iGrade]);
		scBattleMgr.CalWinChance();
		// All three markers are hidden first so exactly one remains: 80 or more shows High, 40 to
		// 79 Middle, below 40 Low. Example: a chance of 65 shows Middle.
		DialogObject = PopMgr.PopupBattle.FindChild("High");
		DialogObject.gameObject.SetActiveRecursively(false);
		DialogObject = PopMgr.PopupBattle.FindChild("Middle");
		DialogObject.gameObject.SetActiveRecursively(false);
		DialogObject = PopMgr.PopupBattle.FindChild("Low");
		DialogObject.gameObject.SetActiveRecursively(false);
		if (scBattleMgr.GetWinChance() >= 80)
		{
			DialogObject = PopMgr.PopupBattle.FindChild("High");
			DialogObject.gameObject.SetActiveRecursively(true);
		}
		else if (scBattleMgr.GetWinChance() >= 40)
		{
			DialogObject = PopMgr.PopupBattle.FindChild("Middle");
			DialogObject.gameObject.SetActiveRecursively(true);
		}
		else
		{
			DialogObject = PopMgr.PopupBattle.FindChild("Low");
			DialogObject.gameObject.SetActiveRecursively(true);
		}
		// DialogObject still refers to the marker just chosen, so this activates that marker
		// again.
		DialogObject.gameObject.SetActiveRecursively(true);
		scBattleMgr.SetState(BATTLE_STATE.SET_UI);
		if (scTutorial.IsStart() && scTutorial.GetStep() == 32)
		{
			scTutorial.NextStep();
		}
		// m_bSelect tells the battle manager a dino has been chosen. It is set last, after the
		// state change to SET_UI.
		scBattleMgr.m_bSelect = true;
	}
	
	/// <summary>
	/// Buy flow for food: level gate, balance check, placement on the map, then all popups close.
	/// HUDMgr.bLevelCheck lifts the level gate. When ArrangeObjCreate returns false, the map-empty
	/// notice appears and the popups stay open. When MainObjectScript is null, placement is skipped
	/// and the popups still close.
	/// </summary>
	public virtual void SetFoodSelectScroll(UIButton uBtn)
	{
		iSelectScrollIndexFood = int.Parse(uBtn.name);
		cArrangeObjectInfo pInfo = scDataTable.GetArrangeObjectInfo(iSelectScrollIndexFood);
		if (scGameModel.GetGameLevel() < pInfo.iRock0 && !HUDMgr.bLevelCheck)
		{
			PopMgr.SetLimitComformVisible(1);
			return;
		}
		// GetCheckMoney shows its own charge popup on failure; this handler only adds a log line.
		bool bcheck = GetCheckMoney(0, iSelectScrollIndexFood);
		if (!bcheck)
		{
			UnityEngine.Debug.Log(RuntimeServices.op_Addition("not Enough!!!", bcheck));
			return;
		}
		if (MainObjectScript)
		{
			// A false result from ArrangeObjCreate stops the flow here, before the popups close
			// and before the tutorial check.
			if (!MainObjectScript.ArrangeObjCreate(iSelectScrollIndexFood))
			{
				PopMgr.SetMapEmptyVisible();
				return;
			}
		}
		if (PopMgr)
		{
			PopMgr.SetAllPopupVisible(false);
		}
		CheckTutorialToFood();
	}
	
	/// <summary>
	/// Hides the tutorial arrow after a purchase made at step 3, 9, 14 or 40.
	/// </summary>
	public virtual void CheckTutorialToFood()
	{
		if (scTutorial.IsStart())
		{
			int st = 0;
			st = scTutorial.GetStep();
			if (st == 3 || st == 9 || st == 14 || st == 40)
			{
				scTutorial.HideArrowDown();
			}
		}
	}
	
	/// <summary>
	/// Facilities use a fixed level-2 gate instead of the item's iRock0, and call MainObjectScript
	/// without a null check.
	/// </summary>
	public virtual void SetFacilitiesSelectScroll(UIButton uBtn)
	{
		iSelectScrollIndexFacilities = int.Parse(uBtn.name);
		if (scGameModel.GetGameLevel() < 2)
		{
			PopMgr.SetLimitComformVisible(1);
			return;
		}
		cArrangeObjectInfo pInfo = scDataTable.GetArrangeObjectInfo(iSelectScrollIndexFacilities);
		bool bcheck = GetCheckMoney(0, iSelectScrollIndexFacilities);
		if (!bcheck)
		{
			UnityEngine.Debug.Log(RuntimeServices.op_Addition("not Enough!!!", bcheck));
			return;
		}
		if (!MainObjectScript.ArrangeObjCreate(iSelectScrollIndexFacilities))
		{
			PopMgr.SetMapEmptyVisible();
			return;
		}
		if (PopMgr)
		{
			PopMgr.SetAllPopupVisible(false);
		}
		CheckTutorialToFood();
	}
	
	/// <summary>
	/// Staff go straight to sGameDB.ItemBuy after the balance check, with -1 for the two extra
	/// arguments, instead of being placed on the map.
	/// </summary>
	public virtual void SetStaffSelectScroll(UIButton uBtn)
	{
		iSelectScrollIndexStaff = int.Parse(uBtn.name);
		bool bcheck = GetCheckMoney(2, iSelectScrollIndexStaff);
		if (!bcheck)
		{
			UnityEngine.Debug.Log(RuntimeServices.op_Addition("not Enough!!!", bcheck));
			return;
		}
		sGameDB.ItemBuy(iSelectScrollIndexStaff, -1, -1);
		if (PopMgr)
		{
			PopMgr.SetAllPopupVisible(false);
		}
		CheckTutorialToStaff();
	}
	
	/// <summary>
	/// After a staff purchase, steps the tutorial back by one from step 3, 9, 14 or 40.
	/// </summary>
	public virtual void CheckTutorialToStaff()
	{
		if (scTutorial.IsStart())
		{
			int step = 0;
			step = scTutorial.GetStep();
			if (step == 3)
			{
				scTutorial.SetStep(2);
			}
			else if (step == 9)
			{
				scTutorial.SetStep(8);
			}
			else if (step == 14)
			{
				scTutorial.SetStep(13);
			}
			else if (step == 40)
			{
				scTutorial.SetStep(39);
			}
		}
	}
	
	public virtual void SetDecoSelectScroll(UIButton uBtn)
	{
		iSelectScrollIndexDeco = int.Parse(uBtn.name);
		cArrangeObjectInfo pInfo = scDataTable.GetArrangeObjectInfo(iSelectScrollIndexDeco);
		if (scGameModel.GetGameLevel() < pInfo.iRock0 && !HUDMgr.bLevelCheck)
		{
			PopMgr.SetLimitComformVisible(1);
			return;
		}
		bool bcheck = GetCheckMoney(0, iSelectScrollIndexDeco);
		if (!bcheck)
		{
			UnityEngine.Debug.Log(RuntimeServices.op_Addition("not Enough!!!", bcheck));
			return;
		}
		if (!MainObjectScript.ArrangeObjCreate(iSelectScrollIndexDeco))
		{
			PopMgr.SetMapEmptyVisible();
			return;
		}
		if (PopMgr)
		{
			PopMgr.SetAllPopupVisible(false);
		}
		CheckTutorialToFood();
	}
	
	/// <summary>
	/// Walls, rivers and sidewalks have no level gate, and the result of ArrangeObjCreate is
	/// ignored, so the popups close even when placement fails.
	/// </summary>
	public virtual void SetWallSelectScroll(UIButton uBtn)
	{
		iSelectScrollIndexWall = int.Parse(uBtn.name);
		bool bcheck = GetCheckMoney(0, iSelectScrollIndexWall);
		if (!bcheck)
		{
			UnityEngine.Debug.Log(RuntimeServices.op_Addition("not Enough!!!", bcheck));
			return;
		}
		if (MainObjectScript)
		{
			MainObjectScript.ArrangeObjCreate(iSelectScrollIndexWall);
		}
		if (PopMgr)
		{
			PopMgr.SetAllPopupVisible(false);
		}
		CheckTutorialToFood();
	}
	
	public virtual void SetRiverSelectScroll(UIButton uBtn)
	{
		iSelectScrollIndexRiver = int.Parse(uBtn.name);
		bool bcheck = GetCheckMoney(0, iSelectScrollIndexRiver);
		if (!bcheck)
		{
			UnityEngine.Debug.Log(RuntimeServices.op_Addition("not Enough!!!", bcheck));
			return;
		}
		if (MainObjectScript)
		{
			MainObjectScript.ArrangeObjCreate(iSelectScrollIndexRiver);
		}
		if (PopMgr)
		{
			PopMgr.SetAllPopupVisible(false);
		}
		CheckTutorialToFood();
	}
	
	public virtual void SetSideWalkSelectScroll(UIButton uBtn)
	{
		iSelectScrollIndexSideWalk = int.Parse(uBtn.name);
		bool bcheck = GetCheckMoney(0, iSelectScrollIndexSideWalk);
		if (!bcheck)
		{
			UnityEngine.Debug.Log(RuntimeServices.op_Addition("not Enough!!!", bcheck));
			return;
		}
		if (MainObjectScript)
		{
			MainObjectScript.ArrangeObjCreate(iSelectScrollIndexSideWalk);
		}
		if (PopMgr)
		{
			PopMgr.SetAllPopupVisible(false);
		}
		CheckTutorialToFood();
	}
	
	/// <summary>
	/// Asks for purchase confirmation. It writes the cash item's value and two localized lines into
	/// the confirm popup, moves the popup to height 102 and shows it. bPurchase and nPurchase tell
	/// the confirm handler which cash item is pending.
	/// </summary>
	public virtual void SetCoinSelectScroll(UIButton uBtn)
	{
		int iPurchaseIndex = int.Parse(uBtn.name);
		scDataTable.cCashInfo pCashInfo = scDataTable.GetCashInfo(iPurchaseIndex);
		Transform DialogObject = PopMgr.PopupConform.FindChild("CLabel");
		SpriteText messagetxt = (SpriteText)DialogObject.GetComponent("SpriteText");
		messagetxt.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(pCashInfo.fValue, string.Empty), scMultiLanguage.GetV("purchase1")), "\n"), scMultiLanguage.GetV("purchase2"));
		int height = 102;
		Vector3 position = PopMgr.PopupConform.gameObject.transform.localPosition;
		position.y = height;
		PopMgr.PopupConform.gameObject.transform.localPosition = position;
		PopMgr.PopupConform.gameObject.SetActiveRecursively(true);
		PopMgr.bPurchase = true;
		nPurchase = iPurchaseIndex;
	}
	
	/// <summary>
	/// Neighbor button handler; the button name is the friend id. Ids 11111 and 222222 are the two
	/// fixed entries that SetNeighborScrollSetting gives fixed textures. Any id that CheckFriends
	/// resolves to a value other than -1 starts a neighbor visit. The UFO and warning objects are
	/// hidden when the enemy state is 1 to 5.
	/// </summary>
	public virtual void SetSocialSelectScroll(UIButton uBtn)
	{
		long friendNum = PopMgr.CheckFriends("FB", uBtn.name);
		// The text after the first colon of strMyinfo becomes strMyName. With no colon, IndexOf
		// gives -1, Substring(0) runs and the whole string is kept.
		int iColon = HUDScript.strMyinfo.IndexOf(":");
		strMyName = HUDScript.strMyinfo.Substring(iColon + 1);
		strfriendId = uBtn.name;
		if (uBtn.name == "11111")
		{
			sGameDB.SnowManVisit();
		}
		else if (uBtn.name == "222222")
		{
			scGameModel.SetMyArrangeObj(true);
			sGameDB.VisitRandom();
			HUDMgr.SetNeighborHUD(0);
		}
		// This check runs independently of the fixed-id branches above.
		if (friendNum != -1)
		{
			scGameModel.SetMyArrangeObj(true);
			sGameDB.VisitNeighbor(friendNum);
			HUDMgr.SetNeighborHUD(0);
		}
		if (scTutorial.IsStart() && scTutorial.GetStep() == 27)
		{
			scTutorial.NextStep();
		}
		if (scEnemyManager.GetState() >= 1 && scEnemyManager.GetState() <= 5)
		{
			scEnemyManager.gUfoObj.gameObject.SetActiveRecursively(false);
			scEnemyManager.gWarningObj.gameObject.SetActiveRecursively(false);
		}
	}
	
	public virtual void SetInvokeTutorialBattle()
	{
		PopMgr.SetInvokeBattle();
	}
	
	/// <summary>
	/// Adds a main quest item. Its button is named with data.index, which SetMainQuestSelectScroll
	/// passes to GetUserMainQuest. The title key is quest_mname_ plus the quest id. If the path
	/// Quest/Icon/ plus data.icon does not load, the icon keeps its prefab texture.
	/// </summary>
	public virtual void SetMainQuest(int iIndex, cQuestData data)
	{
		UIListItemContainer item = (UIListItemContainer)PopMgr.MainQuestlist.CreateItem(MainQuestItemPrefab);
		UIButton BtnChild = (UIButton)item.GetElement("ScrollBtn");
		BtnChild.scriptWithMethodToInvoke = this;
		BtnChild.SetValueChangedDelegate(obj => SetMainQuestSelectScroll((UIButton)obj));
		int vIndex = data.index;
		BtnChild.name = (vIndex).ToString();
		SpriteText Name = item.GetTextElement("Name");
		string strNameKey = RuntimeServices.op_Addition("quest_mname_", data.id);
		Name.Text = scMultiLanguage.GetV(strNameKey);
		string path = RuntimeServices.op_Addition("Quest/Icon/", data.icon);
		Texture2D Icon = TMgr.Get(path);
		if (Icon)
		{
			UIButton Btn = (UIButton)item.GetElement("Icon");
			Btn.renderer.material.mainTexture = Icon;
		}
	}
	
	/// <summary>
	/// Opens the sub quest popup and lists every user sub quest that shares the chosen main quest's
	/// mid. The list is cleared first so earlier selections do not pile up.
	/// </summary>
	public virtual void SetMainQuestSelectScroll(UIButton uBtn)
	{
		int iQuestIndex = int.Parse(uBtn.name);
		cQuestData vSelectMainQuest = scQuestMgr.GetUserMainQuest(iQuestIndex);
		PopMgr.PopupSubQuestScroll.gameObject.SetActiveRecursively(true);
		PopMgr.SubQuestlist.ClearList(true);
		Transform DialogObject = PopMgr.PopupSubQuestScroll.FindChild("Name");
		SpriteText MainQuestTitleTxt = (SpriteText)DialogObject.GetComponent("SpriteText");
		string strNameKey = RuntimeServices.op_Addition("quest_mname_", vSelectMainQuest.id);
		MainQuestTitleTxt.Text = scMultiLanguage.GetV(strNameKey);
		UnityScript.Lang.Array SubQuestArray = scQuestMgr.GetUserSubQuestArray();
		for (int i = 0; i < SubQuestArray.length; i++)
		{
			cQuestData cuData = (cQuestData)SubQuestArray[i];
			// Grouping is by mid only, so every sub quest sharing it is listed, finished or not.
			if (vSelectMainQuest.mid == cuData.mid)
			{
				SetSubQuest(i, cuData);
			}
		}
		if (scTutorial.IsStart())
		{
			int step = 0;
			step = scTutorial.GetStep();
			if (step == 54)
			{
				scTutorial.NextStep();
			}
		}
	}

	/// <summary>
	/// Builds a sub quest item. The Complete badge stays only on finished quests and the Move
	/// button only when qbutton is set; a kept badge or button has its collider disabled. Progress
	/// shows current / target for the counting quest types and stays empty for the others.
	/// </summary>
	public virtual void SetSubQuest(int iIndex, cQuestData data)
	{
		UIListItemContainer item = (UIListItemContainer)PopMgr.SubQuestlist.CreateItem(SubQuestItemPrefab);
		UIButton BtnChild = (UIButton)item.GetElement("ScrollBtn");
		BtnChild.scriptWithMethodToInvoke = this;
		BtnChild.SetValueChangedDelegate(obj => SetSubQuestSelectScroll((UIButton)obj));
		// Named with data.id, which SetSubQuestSelectScroll passes to GetUserSubQuest.
		int vIndex = data.id;
		BtnChild.name = (vIndex).ToString();
		UIButton CompleteBtn = (UIButton)item.GetElement("CompleteBtn");
		CompleteBtn.renderer.material.mainTexture = TMgr.GetLang("Complete");
		if (!data.bComplete)
		{
			item.RemoveChild(CompleteBtn.gameObject);
			GameObject.Destroy(CompleteBtn.gameObject);
		}
		else
		{
			CompleteBtn.collider.enabled = false;
		}
		UIButton MoveBtn = (UIButton)item.GetElement("MoveBtn");
		MoveBtn.renderer.material.mainTexture = TMgr.GetLang("Move");
		if (!data.qbutton)
		{
			item.RemoveChild(MoveBtn.gameObject);
			GameObject.Destroy(MoveBtn.gameObject);
		}
		else
		{
			MoveBtn.collider.enabled = false;
		}
		SpriteText Name = item.GetTextElement("Name");
		string strNameKey = RuntimeServices.op_Addition("quest_mname_", data.id);
		Name.Text = scMultiLanguage.GetV(strNameKey);
		SpriteText Progress = item.GetTextElement("Progress");
		cArrangeObjectInfo pItemInfo = null;
		if (data.qtype == 1)
		{
			Progress.Text = string.Empty;
		}
		else if (data.qtype == 2)
		{
			// Example: with 3 placed dinos and qval1 of 5, the text reads 3 / 5.
			Progress.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(scGameModel.iAObj_Dino, " / "), data.qval1);
		}
		else if (data.qtype == 3)
		{
			Progress.Text = string.Empty;
		}
		else if (data.qtype == 4)
		{
			Progress.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(scGameModel.iAObj_AllGrade, " / "), data.qval1);
		}
		else if (data.qtype == 5)
		{
			Progress.Text = string.Empty;
		}
		else if (data.qtype == 6)
		{
			Progress.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(scGameModel.iAObj_Hybrid, " / "), data.qval1);
		}
		else if (data.qtype == 7)
		{
			pItemInfo = scDataTable.GetArrangeObjectInfo(data.qval1);
			// Types 7 and 27 look up the item with table index qval1 and compare its owner count
			// with qval2.
			Progress.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(pItemInfo.iOwnerCount, " / "), data.qval2);
		}
		else if (data.qtype == 8)
		{
			Progress.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(scGameModel.iAObj_Deco, " / "), data.qval1);
		}
		else if (data.qtype == 9)
		{
			Progress.Text = string.Empty;
		}
		else if (data.qtype == 10)
		{
			Progress.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(scGameModel.iAObj_Food, " / "), data.qval1);
		}
		else if (data.qtype == 11)
		{
			Progress.Text = string.Empty;
		}
		else if (data.qtype == 12)
		{
			Progress.Text = string.Empty;
		}
		else if (data.qtype == 13)
		{
			Progress.Text = string.Empty;
		}
		else if (data.qtype == 14)
		{
			Progress.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(sGameDB.BattleCount, " / "), data.qval1);
		}
		else if (data.qtype == 15)
		{
			Progress.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(sGameDB.BattleWin, " / "), data.qval1);
		}
		else if (data.qtype == 16)
		{
			Progress.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(scGameModel.iZoneOpenCount, " / "), data.qval1);
		}
		else if (data.qtype == 17)
		{
			Progress.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(sGameDB.FriendNum, " / "), data.qval1);
		}
		else if (data.qtype == 18)
		{
			Progress.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(sGameDB.InviteSMSCount, " / "), data.qval1);
		}
		else if (data.qtype == 19)
		{
			Progress.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(sGameDB.InviteEMailCount, " / "), data.qval1);
		}
		else if (data.qtype == 20)
		{
			// Types 20 and 26 return early, leaving the Progress text as the prefab set it.
			return;
		}
		else if (data.qtype == 21)
		{
			Progress.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(sGameDB.FacebookCount, " / "), data.qval1);
		}
		else if (data.qtype == 22)
		{
			Progress.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(sGameDB.LoginDaysMax, " / "), data.qval1);
		}
		else if (data.qtype == 23)
		{
			Progress.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(sGameDB.TotalReward, " / "), data.qval1);
		}
		else if (data.qtype == 24)
		{
			Progress.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(sGameDB.ShareCount, " / "), data.qval1);
		}
		else if (data.qtype == 25)
		{
			// Type 25 reads the count for grade qval1 from aiAObj_Grade, so qval1 must be a valid
			// grade index.
			Progress.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(scGameModel.aiAObj_Grade[data.qval1], " / "), data.qval2);
		}
		else if (data.qtype == 26)
		{
			return;
		}
		else if (data.qtype == 27)
		{
			pItemInfo = scDataTable.GetArrangeObjectInfo(data.qval1);
			Progress.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(pItemInfo.iOwnerCount, " / "), data.qval2);
		}
	}
	
	/// <summary>
	/// Ignores finished quests; otherwise opens the quest's target through scQuestMgr.ShowPopup.
	/// During the tutorial, the quest type can jump the step: 2 to 4 and 8 to 10 for type 1, 13 to
	/// 15 for type 5, 39 to 41 for type 3.
	/// </summary>
	public virtual void SetSubQuestSelectScroll(UIButton uBtn)
	{
		int iSubQuestId = int.Parse(uBtn.name);
		cQuestData data = scQuestMgr.GetUserSubQuest(iSubQuestId);
		if (data.bComplete)
		{
			return;
		}
		if (scTutorial.IsStart())
		{
			int step = 0;
			step = scTutorial.GetStep();
			if (step == 2)
			{
				if (data.qtype == 1)
				{
					scTutorial.SetStep(4);
				}
			}
			else if (step == 8)
			{
				if (data.qtype == 1)
				{
					scTutorial.SetStep(10);
				}
			}
			else if (step == 13)
			{
				if (data.qtype == 5)
				{
					scTutorial.SetStep(15);
				}
			}
			else if (step == 39)
			{
				if (data.qtype == 3)
				{
					scTutorial.SetStep(41);
				}
			}
		}
		// ShowPopup gets the quest type and its first value, the same pair SetSubQuest uses for
		// progress.
		scQuestMgr.ShowPopup(data.qtype, data.qval1);
	}

	/// <summary>
	/// Rebuilds the hybrid candidate list. Mode 0 lists owned parents whose child is still unowned.
	/// For each recipe, A and then B qualify when iRock0 is 20 or less, the dino is owned and not
	/// yet listed, and child C is unowned. Other modes list partners for the left choice, and build
	/// nothing when there is no left choice. Cards are keyed by recipe index, so when both parents
	/// of one recipe qualify, only A gets a card.
	/// </summary>
	public virtual void SetHybridScrollSetting(int iLeftOrRight)
	{
		PopMgr.HybridList.ClearList(true);
		// The list and the table are both cleared before either mode runs, so old left or right
		// candidates never mix with new ones.
		ClearHybridDinoCard();
		int Count = 0;
		if (0 == iLeftOrRight)
		{
			Count = scDataTable.GetHybridsCount();
			cArrangeObjectInfo bInfo = null;
			for (int i = 0; i < Count; i++)
			{
				cHybrid pHybridInfo = scDataTable.GetHybrid(i);
				cArrangeObjectInfo aInfo = scDataTable.GetArrangeObjectInfo(pHybridInfo.A);
				if (aInfo.iRock0 <= 20)
				{
					if (aInfo != null && aInfo.iOwnerCount >= 1)
					{
						bInfo = scDataTable.GetArrangeObjectInfo(pHybridInfo.C);
						// FindHybridCheck stops a dino from getting a second card through another
						// recipe.
						if (!FindHybridCheck(pHybridInfo.A) && bInfo.iOwnerCount <= 0)
						{
							FindHybridDinoCard(i, pHybridInfo.A);
						}
					}
				}
				cArrangeObjectInfo cInfo = scDataTable.GetArrangeObjectInfo(pHybridInfo.B);
				if (cInfo.iRock0 <= 20)
				{
					if (cInfo != null && cInfo.iOwnerCount >= 1)
					{
						bInfo = scDataTable.GetArrangeObjectInfo(pHybridInfo.C);
						if (!FindHybridCheck(pHybridInfo.B) && bInfo.iOwnerCount <= 0)
						{
							FindHybridDinoCard(i, pHybridInfo.B);
						}
					}
				}
			}
			SetHybridCardSetting(0);
		}
		else if (iLeftSelectDinoIndex > 0)
		{
			// For each recipe that contains the left dino, the other parent is offered unless
			// child C is owned or a hybrid slot with positive time is producing C.
			Count = scDataTable.GetHybridsCount();
			for (int i = 0; i < Count; i++)
			{
				cHybrid pHybridInfo = scDataTable.GetHybrid(i);
				long kAObj = 0;
				cArrangeObjectInfo pHybrid = null;
				cArrangeObjectInfo pBInfo = null;
				cArrangeObjectInfo pCInfo = null;
				long IKey = 0;
				if (iLeftSelectDinoIndex == pHybridInfo.A)
				{
					pBInfo = scDataTable.GetArrangeObjectInfo(pHybridInfo.B);
					pCInfo = scDataTable.GetArrangeObjectInfo(pHybridInfo.C);
					if (pBInfo != null)
					{
						bool kHybridEnd = false;
						for (int j = 0; j < sGameDB.GetHybridSlotCount(); j++)
						{
							IKey = sGameDB.GetHybridTime(j);
							if (!((float)IKey <= (float)0))
							{
								kAObj = sGameDB.GetHybridTypeId(j);
								pHybrid = scDataTable.GetArrangeObjectInfo((int)kAObj);
								if (kAObj == pHybridInfo.C)
								{
									kHybridEnd = true;
								}
							}
						}
						if (pCInfo.iOwnerCount > 0 || kHybridEnd)
						{
							continue;
						}
						FindHybridDinoCard(i, pHybridInfo.B);
					}
				}
				if (iLeftSelectDinoIndex == pHybridInfo.B)
				{
					pBInfo = scDataTable.GetArrangeObjectInfo(pHybridInfo.A);
					pCInfo = scDataTable.GetArrangeObjectInfo(pHybridInfo.C);
					if (pBInfo != null)
					{
						bool kHybridEnd = false;
						for (int j = 0; j < sGameDB.GetHybridSlotCount(); j++)
						{
							IKey = sGameDB.GetHybridTime(j);
							if (!((float)IKey <= (float)0))
							{
								kAObj = sGameDB.GetHybridTypeId(j);
								pHybrid = scDataTable.GetArrangeObjectInfo((int)kAObj);
								if (kAObj == pHybridInfo.C)
								{
									kHybridEnd = true;
								}
							}
						}
						if (pCInfo.iOwnerCount > 0 || kHybridEnd)
						{
							continue;
						}
						FindHybridDinoCard(i, pHybridInfo.A);
					}
				}
			}
			SetHybridCardSetting(1);
		}
	}

	/// <summary>
	/// Creates one hybrid list item per card in Hashtable order and binds the left or right handler
	/// by iLeftOrRight. The price comes from the card's dino info. The rank shown is the grade of a
	/// placed object of that dino, or 0 when none is placed. SetHybridBuy is reset first and set
	/// true when a listed recipe produces 1002.
	/// </summary>
	public virtual void SetHybridCardSetting(int iLeftOrRight)
	{
		scTutorial.SetHybridBuy(false);
		System.Collections.DictionaryEntry item = new System.Collections.DictionaryEntry();
		DinoHybridCardData data = new DinoHybridCardData();
		System.Collections.IEnumerator iter = UnityRuntimeServices.GetEnumerator(DinoHybridCardGroup);
		while (iter.MoveNext())
		{
			item = (System.Collections.DictionaryEntry)iter.Current;
			data = (DinoHybridCardData)item.Value;
			UnityRuntimeServices.Update(iter, item);
			if (data == null)
			{
				continue;
			}
			UIListItemContainer Child2 = null;
			Child2 = (UIListItemContainer)PopMgr.HybridList.CreateItem(HybriditemPrefab);
			// Item data and button name both hold the recipe index, which the select handlers
			// search for.
			Child2.data = data.iCardIndex;
			data.item = Child2;
			UIButton BtnChild = (UIButton)Child2.GetElement("DinoBtn");
			BtnChild.name = (data.iCardIndex).ToString();
			BtnChild.scriptWithMethodToInvoke = this;
			if (0 == iLeftOrRight)
			{
				BtnChild.SetValueChangedDelegate(obj => SetHybridLeftSelectScroll((UIButton)obj));
			}
			else
			{
				BtnChild.SetValueChangedDelegate(obj => SetHybridRightSelectScroll((UIButton)obj));
			}
			cHybrid pHybridInfo = scDataTable.GetHybrid(data.iCardIndex);
			UIButton MoneyBtn = (UIButton)Child2.GetElement("DinoMoneyImage");
			if (MoneyBtn.collider)
			{
				MoneyBtn.collider.enabled = false;
			}
			bool bCheck1 = true;
			bool bCheck2 = true;
			bool bCheck4 = true;
			bool bCheck3 = true;
			cArrangeObjectInfo Info = null;
			Info = scDataTable.GetArrangeObjectInfo(data.iDinoIndex);
			SpriteText MoneyTxt = Child2.GetTextElement("Money");
			if (Info.bHybired == true)
			{
				MoneyBtn.renderer.material.mainTexture = TMgr.Get("card/breed");
				MoneyTxt.Text = string.Empty;
			}
			else
			{
				string strInfoCostTxt = scMultiLanguage.T(Info.iCost);
				if ((int)Info.eWealthType == (int)eWealthType.Money)
				{
					MoneyBtn.renderer.material.mainTexture = TMgr.Get("card/card_coin");
					MoneyTxt.Text = RuntimeServices.op_Addition(string.Empty, strInfoCostTxt);
				}
				else
				{
					MoneyBtn.renderer.material.mainTexture = TMgr.Get("card/card_star");
					MoneyTxt.Text = RuntimeServices.op_Addition(string.Empty, strInfoCostTxt);
				}
			}
			if (null == Info.tCardTexture)
			{
				scObjTexLoadingManager.ReserveLoadCard(data.iDinoIndex);
			}
			UIButton KeyBtn = (UIButton)Child2.GetElement("KeyImage");
			if (KeyBtn && KeyBtn.collider)
			{
				KeyBtn.collider.enabled = false;
			}
			// The key badge and the blind image are both removed from each card built here.
			if (bCheck2 == true && KeyBtn)
			{
				Child2.RemoveChild(KeyBtn.gameObject);
				GameObject.Destroy(KeyBtn.gameObject);
			}
			UIButton BlindBtn = (UIButton)Child2.GetElement("DinoBliendImage");
			if (BlindBtn.collider)
			{
				BlindBtn.collider.enabled = false;
			}
			if (bCheck2 == true && bCheck1 == true && bCheck4 == true && bCheck2 == true)
			{
				if (BlindBtn)
				{
					Child2.RemoveChild(BlindBtn.gameObject);
					GameObject.Destroy(BlindBtn.gameObject);
				}
				if (pHybridInfo.C == 1002)
				{
					scTutorial.SetHybridBuy(true);
				}
			}
			else
			{
				data.bCheckHybrid = false;
			}
			UIButton ArrowDown = (UIButton)Child2.GetElement("ArrowDown");
			if (ArrowDown)
			{
				if (scTutorial.IsStart() && !scTutorial.GetComplete(scTutorial.HYBRID))
				{
					// The arrow is kept on dino 1000 at step 16 or dino 1001 at step 18 while
					// HYBRID is unfinished, and removed everywhere else.
					if ((scTutorial.GetStep() == 16 && Info.itypeid == 1000) || (scTutorial.GetStep() == 18 && Info.itypeid == 1001))
					{
						if (scTutorial.m_vArrow)
						{
							scTutorial.m_vArrow.gameObject.active = false;
						}
						scTutorial.m_vArrow = ArrowDown.gameObject;
						scTutorial.m_ScrollMat = ArrowDown.gameObject.renderer.material;
					}
					else
					{
						Child2.RemoveChild(ArrowDown.gameObject);
						GameObject.Destroy(ArrowDown.gameObject);
					}
				}
				else
				{
					Child2.RemoveChild(ArrowDown.gameObject);
					GameObject.Destroy(ArrowDown.gameObject);
				}
			}
			cArrangeObject kAObj = scGameModel.GetArrangeObjByTableIndex(data.iDinoIndex);
			int kRank = 0;
			if (kAObj != null)
			{
				kRank = sGameDB.GetItemGrade(kAObj.iItemId);
			}
			SetDetailDinoCard(Child2, Info, kRank, true);
		}
		PopMgr.HybridList.ScrollListTo(0);
	}
	
	/// <summary>
	/// Maps iStatus 0 to 3 onto a pair of textures for the two buttons. Statuses 1 and 2 share the
	/// first texture and differ only in the second. Any other status assigns null textures. A null
	/// button is skipped.
	/// </summary>
	public virtual void SetHyBridStateImage(UIButton Btn, UIButton vBtn, int iStatus)
	{
		Texture2D tempTexture = null;
		if (iStatus == 0)
		{
			tempTexture = TMgr.Get("Hybrid/one");
		}
		else if (iStatus == 1)
		{
			tempTexture = TMgr.Get("Hybrid/two");
		}
		else if (iStatus == 2)
		{
			tempTexture = TMgr.Get("Hybrid/two");
		}
		else if (iStatus == 3)
		{
			tempTexture = TMgr.Get("Hybrid/empty");
		}
		Texture2D tempTexture2 = null;
		if (iStatus == 0)
		{
			tempTexture2 = TMgr.Get("Hybrid/NotLimit");
		}
		else if (iStatus == 1)
		{
			tempTexture2 = TMgr.Get("Hybrid/levellimit");
		}
		else if (iStatus == 2)
		{
			tempTexture2 = TMgr.Get("Hybrid/RankLimit");
		}
		else if (iStatus == 3)
		{
			tempTexture2 = TMgr.Get("Hybrid/empty");
		}
		if (Btn)
		{
			Btn.renderer.material.mainTexture = tempTexture;
		}
		if (vBtn)
		{
			vBtn.renderer.material.mainTexture = tempTexture2;
		}
	}
	
	/// <summary>
	/// Left-slot handler. It finds the card with the tapped recipe index, stores its dino as the
	/// left choice and fills slot A. If the left and current right choices form a recipe, slot C
	/// shows the child and the PopupLove2 button is shown. Otherwise slot B shows a question card,
	/// that button is hidden and the right choice resets to -1. The tapped index must match a card
	/// in DinoHybridCardGroup.
	/// </summary>
	public virtual void SetHybridLeftSelectScroll(UIButton uBtn)
	{
		iSelectHybridIndex = int.Parse(uBtn.name);
		PopupManager.bHybridDetail = true;
		DinoHybridCardData ReturnData = null;
		System.Collections.DictionaryEntry item = new System.Collections.DictionaryEntry();
		DinoHybridCardData data = new DinoHybridCardData();
		System.Collections.IEnumerator iter = UnityRuntimeServices.GetEnumerator(DinoHybridCardGroup);
		while (iter.MoveNext())
		{
			item = (System.Collections.DictionaryEntry)iter.Current;
			data = (DinoHybridCardData)item.Value;
			UnityRuntimeServices.Update(iter, item);
			if (data == null)
			{
				continue;
			}
			if (iSelectHybridIndex == data.iCardIndex)
			{
				ReturnData = data;
				break;
			}
		}
		// The left choice is replaced even if a right dino was chosen earlier; CheckHybrid below
		// tests the new pair.
		iLeftSelectDinoIndex = ReturnData.iDinoIndex;
		SetHybridCard(0, ReturnData);
		PopMgr.PopupHybridScroll.gameObject.SetActiveRecursively(false);
		UIButton Btn = (UIButton)PopMgr.PopupHybridDetail.FindChild("PopupLove2").GetComponent("UIButton");
		int vIndex = CheckHybrid();
		if (vIndex >= 0)
		{
			SetHybridCCard(vIndex);
			PopMgr.SetImage(2, 0, 100);
			Btn.renderer.enabled = true;
		}
		else
		{
			Transform DialogObject = PopMgr.PopupHybridDetail.FindChild("BHybrid");
			UIButton BlindBtn = (UIButton)DialogObject.FindChild("DinoBliendImageB").GetComponent("UIButton");
			BlindBtn.renderer.material.mainTexture = TMgr.Get("Battle/card_quest");
			BlindBtn.renderer.enabled = true;
			Btn.renderer.enabled = false;
			// Resetting the right choice to -1 means CheckHybrid cannot succeed until a new right
			// dino is picked.
			iRightSelectDinoIndex = -1;
		}
		// At tutorial step 16, a pair of 1000 with partner 1001 jumps to step 19. Choosing 1000
		// with no pair advances one step, and any other choice steps back.
		if (scTutorial.IsStart() && scTutorial.GetStep() == 16)
		{
			int kHybridCheck = com.CheckHybrid();
			cHybrid pHybridInfo = null;
			if (kHybridCheck >= 0)
			{
				pHybridInfo = scDataTable.GetHybrid(kHybridCheck);
			}
			if (pHybridInfo != null)
			{
				if (iLeftSelectDinoIndex == 1000 && pHybridInfo.B == 1001)
				{
					scTutorial.SetStep(19);
				}
				else
				{
					scTutorial.PrevStep();
				}
			}
			else if (iLeftSelectDinoIndex == 1000)
			{
				scTutorial.NextStep();
			}
			else
			{
				scTutorial.PrevStep();
			}
		}
	}
	
	/// <summary>
	/// Right-slot handler. It ignores dinos nobody owns; otherwise it stores the right choice,
	/// fills slot B and closes the list. When the pair forms a recipe, it shows the PopupLove2
	/// button, fills slot C and sets slot B's card frame from a placed object's grade when one is
	/// found. Without a recipe it hides the button and clears the label.
	/// </summary>
	public virtual void SetHybridRightSelectScroll(UIButton uBtn)
	{
		iSelectHybridIndex = int.Parse(uBtn.name);
		PopupManager.bHybridDetail = true;
		DinoHybridCardData ReturnData = null;
		System.Collections.DictionaryEntry item = new System.Collections.DictionaryEntry();
		DinoHybridCardData data = new DinoHybridCardData();
		System.Collections.IEnumerator iter = UnityRuntimeServices.GetEnumerator(DinoHybridCardGroup);
		while (iter.MoveNext())
		{
			item = (System.Collections.DictionaryEntry)iter.Current;
			data = (DinoHybridCardData)item.Value;
			UnityRuntimeServices.Update(iter, item);
			if (data == null)
			{
				continue;
			}
			if (iSelectHybridIndex == data.iCardIndex)
			{
				ReturnData = data;
				break;
			}
		}
		cArrangeObjectInfo pHybrid = scDataTable.GetArrangeObjectInfo(ReturnData.iDinoIndex);
		// A tap on an unowned partner changes nothing, and the list stays open.
		if (pHybrid != null && pHybrid.iOwnerCount <= 0)
		{
			return;
		}
		iRightSelectDinoIndex = ReturnData.iDinoIndex;
		SetHybridCard(1, ReturnData);
		PopMgr.PopupHybridScroll.gameObject.SetActiveRecursively(false);
		UIButton Btn = (UIButton)PopMgr.PopupHybridDetail.FindChild("PopupLove2").GetComponent("UIButton");
		SpriteText DialogLbl = (SpriteText)PopMgr.PopupHybridDetail.FindChild("PopupBuyLabel").GetComponent("SpriteText");
		int vIndex = CheckHybrid();
		if (vIndex >= 0)
		{
			Btn.transform.localScale = new Vector3(1, 1, 1);
			const int Alpha = 255;
			Color tempColor = Btn.renderer.material.color;
			tempColor.a = Alpha;
			Btn.renderer.material.color = tempColor;
			SetHybridCCard(vIndex);
			PopMgr.SetImage(2, 0, 100);
			Btn.renderer.enabled = true;
			DialogLbl.renderer.enabled = false;
			cHybrid pHybridInfo = scDataTable.GetHybrid(vIndex);
			cArrangeObject kAObj = scGameModel.GetArrangeObjByTableIndex(ReturnData.iCardIndex);
			int kRank = 0;
			if (kAObj != null)
			{
				kRank = sGameDB.GetItemGrade(kAObj.iItemId);
				Transform DialogObject = PopMgr.PopupHybridDetail.FindChild("BHybrid");
				UIButton CardImage = (UIButton)DialogObject.FindChild("DinoCardImage").GetComponent("UIButton");
				Texture2D DinoImage = null;
				switch (kRank)
				{
				case 0 : 
				{
					DinoImage = TMgr.GetLang("card_nomal");
					break;
				}
				case 1 : 
				{
					DinoImage = TMgr.GetLang("card_rare");
					break;
				}
				case 2 : 
				{
					DinoImage = TMgr.GetLang("card_unique");
					break;
				}
				case 3 : 
				{
					DinoImage = TMgr.GetLang("card_legend");
					break;
				}
				default: 
				{
					break;
				}
				}
				CardImage.renderer.material.mainTexture = DinoImage;
			}
		}
		else
		{
			Btn.renderer.enabled = false;
			DialogLbl.renderer.enabled = false;
			DialogLbl.Text = string.Empty;
		}
		if (scTutorial.IsStart() && scTutorial.GetStep() == 18)
		{
			if (iLeftSelectDinoIndex == 1000)
			{
				scTutorial.NextStep();
			}
		}
	}
	
	/// <summary>
	/// Returns the index of the first recipe whose parents are the left and right choices in either
	/// order. Returns -1 when either choice is 0 or less or no recipe matches. Example: left 1001
	/// and right 1000 match a recipe with A 1000 and B 1001.
	/// </summary>
	public virtual int CheckHybrid()
	{
		if (iLeftSelectDinoIndex > 0 && iRightSelectDinoIndex > 0)
		{
			int Count = scDataTable.GetHybridsCount();
			for (int i = 0; i < Count; i++)
			{
				cHybrid pHybridInfo = scDataTable.GetHybrid(i);
				if (iLeftSelectDinoIndex == pHybridInfo.A && iRightSelectDinoIndex == pHybridInfo.B)
				{
					return i;
				}
				if (iLeftSelectDinoIndex == pHybridInfo.B && iRightSelectDinoIndex == pHybridInfo.A)
				{
					return i;
				}
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Queues the dino's card texture and fills slot A for a left card (0), or slot B for any other
	/// value.
	/// </summary>
	public virtual void SetHybridCard(int iLeftOrRight, DinoHybridCardData vData)
	{
		cHybrid cInfo = scDataTable.GetHybrid(vData.iCardIndex);
		// The load is queued on every call. Until it finishes, SetHybridCardDetail shows the
		// notloading placeholder.
		scObjTexLoadingManager.ReserveLoadCard(vData.iDinoIndex);
		if (0 == iLeftOrRight)
		{
			SetHybridCardDetail(1, vData.iDinoIndex);
		}
		else
		{
			SetHybridCardDetail(2, vData.iDinoIndex);
		}
	}
	
	/// <summary>
	/// Fills slot C with recipe iIndex's child and records it in iCheckLoadTexture, so Update swaps
	/// in the texture once it has loaded.
	/// </summary>
	public virtual void SetHybridCCard(int iIndex)
	{
		cHybrid cInfo = scDataTable.GetHybrid(iIndex);
		scObjTexLoadingManager.ReserveLoadCard(cInfo.C);
		iCheckLoadTexture = cInfo.C;
		SetHybridCardDetail(3, cInfo.C);
	}
	
	/// <summary>
	/// Same as SetHybridCCard, but for an explicit dino index.
	/// </summary>
	public virtual void SetHybridreSetResultCard(int iDinoIndex)
	{
		scObjTexLoadingManager.ReserveLoadCard(iDinoIndex);
		iCheckLoadTexture = iDinoIndex;
		SetHybridCardDetail(3, iDinoIndex);
	}
	
	/// <summary>
	/// Fills one hybrid detail slot: i of 1 is AHybrid, 2 is BHybrid, 3 is CHybrid. Any other value
	/// leaves DialogObject null and the next lookup throws. It shows the picture or a notloading
	/// placeholder, the price icon and cost, then the name, level and the rank of a placed object
	/// of this dino (0 when none is placed). Slots A and B also get a translucent blind texture;
	/// slot C's blind is looked up but left as it is.
	/// </summary>
	public virtual void SetHybridCardDetail(int i, int iDinoIndex)
	{
		cArrangeObjectInfo pInfo = null;
		Transform DialogObject = null;
		pInfo = scDataTable.GetArrangeObjectInfo(iDinoIndex);
		if (i == 1)
		{
			DialogObject = PopMgr.PopupHybridDetail.FindChild("AHybrid");
		}
		else if (i == 2)
		{
			DialogObject = PopMgr.PopupHybridDetail.FindChild("BHybrid");
		}
		else if (i == 3)
		{
			DialogObject = PopMgr.PopupHybridDetail.FindChild("CHybrid");
		}
		UIButton CardImage = (UIButton)DialogObject.FindChild("DinoImage").GetComponent("UIButton");
		if (pInfo.tCardTexture)
		{
			CardImage.renderer.material.mainTexture = pInfo.tCardTexture;
			if (pInfo.iTextureStyle == 0)
			{
				CardImage.transform.localScale = new Vector3(1, 0.7f, 1);
			}
			else if (pInfo.iTextureStyle == 2)
			{
				CardImage.transform.localScale = new Vector3(0.7f, 1, 1);
			}
			else
			{
				CardImage.transform.localScale = new Vector3(1, 1, 1);
			}
		}
		else
		{
			CardImage.renderer.material.mainTexture = TMgr.Get("card/notloading");
			CardImage.transform.localScale = new Vector3(0.2f, 0.3f, 1);
		}
		UIButton MoneyBtn = (UIButton)DialogObject.FindChild("DinoMoneyImage").GetComponent("UIButton");
		SpriteText MoneyTxt = (SpriteText)DialogObject.FindChild("Money").GetComponent("SpriteText");
		if (pInfo.bHybired == true)
		{
			MoneyBtn.renderer.material.mainTexture = TMgr.Get("card/breed");
			MoneyTxt.Text = string.Empty;
		}
		else
		{
			string strCardCostTxt = scMultiLanguage.T(pInfo.iCost);
			if ((int)pInfo.eWealthType == (int)eWealthType.Money)
			{
				MoneyBtn.renderer.material.mainTexture = TMgr.Get("card/card_coin");
				MoneyTxt.Text = RuntimeServices.op_Addition(string.Empty, strCardCostTxt);
			}
			else
			{
				MoneyBtn.renderer.material.mainTexture = TMgr.Get("card/card_star");
				MoneyTxt.Text = RuntimeServices.op_Addition(string.Empty, strCardCostTxt);
			}
		}
		bool tempBool = true;
		bool tempBool2 = true;
		int kRank = 0;
		cArrangeObject kAObj = null;
		UIButton BlindBtn = null;
		kAObj = scGameModel.GetArrangeObjByTableIndex(iDinoIndex);
		if (i == 1)
		{
			BlindBtn = (UIButton)DialogObject.FindChild("DinoBliendImageA").GetComponent("UIButton");
			BlindBtn.renderer.material.mainTexture = TMgr.Get("Popup2/popupAlphabg");
		}
		else if (i == 2)
		{
			BlindBtn = (UIButton)DialogObject.FindChild("DinoBliendImageB").GetComponent("UIButton");
			BlindBtn.renderer.material.mainTexture = TMgr.Get("Popup2/popupAlphabg");
		}
		else if (i == 3)
		{
			BlindBtn = (UIButton)DialogObject.FindChild("DinoBliendImageC").GetComponent("UIButton");
		}
		if (kAObj != null)
		{
			kRank = sGameDB.GetItemGrade(kAObj.iItemId);
		}
		UIButton CardBtn = (UIButton)DialogObject.FindChild("DinoCardImage").GetComponent("UIButton");
		Texture2D DinoImage = null;
		switch (kRank)
		{
		case 0 : 
		{
			DinoImage = TMgr.GetLang("card_nomal");
			break;
		}
		case 1 : 
		{
			DinoImage = TMgr.GetLang("card_rare");
			break;
		}
		case 2 : 
		{
			DinoImage = TMgr.GetLang("card_unique");
			break;
		}
		case 3 : 
		{
			DinoImage = TMgr.GetLang("card_legend");
			break;
		}
		default: 
		{
			break;
		}
		}
		CardBtn.renderer.material.mainTexture = DinoImage;
		SpriteText NameTxt = (SpriteText)DialogObject.FindChild("DinoName").GetComponent("SpriteText");
		NameTxt.Text = pInfo.sLocalName;
		SpriteText levelTxt = (SpriteText)DialogObject.FindChild("Level").GetComponent("SpriteText");
		levelTxt.Text = (pInfo.iLevel).ToString();
		SpriteText rankTxt = (SpriteText)DialogObject.FindChild("Rank").GetComponent("SpriteText");
		switch (kRank)
		{
		case 0 : 
		{
			rankTxt.Text = "N";
			break;
		}
		case 1 : 
		{
			rankTxt.Text = "R";
			break;
		}
		case 2 : 
		{
			rankTxt.Text = "U";
			break;
		}
		case 3 : 
		{
			rankTxt.Text = "L";
			break;
		}
		default: 
		{
			break;
		}
		}
		SpriteText atkTxt = (SpriteText)DialogObject.FindChild("Attack").GetComponent("SpriteText");
		// The attack and stamina arrays are indexed by this rank.
		atkTxt.Text = RuntimeServices.op_Addition(string.Empty, pInfo.aigradeAttack[kRank]);
		SpriteText stmTxt = (SpriteText)DialogObject.FindChild("Stamina").GetComponent("SpriteText");
		stmTxt.Text = RuntimeServices.op_Addition(string.Empty, pInfo.aiAgradeVal[kRank]);
	}
	
	/// <summary>
	/// Switches from the hybrid list to the incubator popup, calling SetIncubatorHide before
	/// SetIncubatorVisible.
	/// </summary>
	public virtual void SetHybridSelectIncubator()
	{
		PopMgr.PopupHybridScroll.gameObject.SetActiveRecursively(false);
		PopMgr.PopupIncubator.gameObject.SetActiveRecursively(true);
		PopMgr.SetIncubatorHide();
		PopMgr.SetIncubatorVisible();
	}
	
	/// <summary>
	/// Start button for the selected recipe. A card whose bCheckHybrid is false shows the hybridnot
	/// message. Otherwise the list closes and the confirm text is set with the recipe Cost. The
	/// card is read by iSelectHybridIndex, so a hybrid card must have been tapped first.
	/// </summary>
	public virtual void SetHybridStartBtn()
	{
		DinoHybridCardData pInfo = (DinoHybridCardData)DinoHybridCardGroup[iSelectHybridIndex];
		if (!pInfo.bCheckHybrid)
		{
			Transform DialogObject = PopMgr.PopupConform.FindChild("CLabel");
			SpriteText messagetxt = (SpriteText)DialogObject.GetComponent("SpriteText");
			if (messagetxt)
			{
				messagetxt.Text = scMultiLanguage.GetV("hybridnot");
			}
			PopMgr.SetConformDialogOpen();
			return;
		}
		PopMgr.PopupHybridScroll.gameObject.SetActiveRecursively(false);
		cHybrid pHybridInfo = scDataTable.GetHybrid(iSelectHybridIndex);
		// The currency flag is 0 for coin-priced recipes and 1 for all others.
		if ((int)pHybridInfo.eWealthType == (int)eWealthType.Money)
		{
			PopMgr.SetHybridConformText(1, 0, pHybridInfo.Cost);
		}
		else
		{
			PopMgr.SetHybridConformText(1, 1, pHybridInfo.Cost);
		}
	}
	
	/// <summary>
	/// Runs every frame. It forwards input to the main object script when no pointer is over UI,
	/// with the same tutorial and popup guards as EzGUIClickCheck. It then swaps the hybrid result
	/// picture in once its texture has loaded, and polls each hybrid card until its picture is
	/// available.
	/// </summary>
	public virtual void Update()
	{
		// A true result from DidAnyPointerHitUI means the UI took the pointer this frame, so the
		// map does not get it.
		if (false == UIManager.instance.DidAnyPointerHitUI())
		{
			if (true == bBattleTutorial)
			{
				return;
			}
			if (PopMgr && PopMgr.UIRenderCheck())
			{
				return;
			}
			if (RuntimeServices.ToBool(g.DevCfg) && RuntimeServices.ToBool(g.DevCfg.Get_boolean("usemouse", false)))
			{
				MainObjectScript.InputProcessMouse();
			}
			else
			{
				MainObjectScript.InputProcessTouch();
			}
		}
		cArrangeObjectInfo Info = null;
		DinoCardData data = null;
		int key = -1;
		UIButton ArrowDown = null;
		UIListItemContainer item = null;
		if (iCheckLoadTexture >= 0)
		{
			cArrangeObjectInfo pInfo = scDataTable.GetArrangeObjectInfo(iCheckLoadTexture);
			// iLoadCardTex 2 is the state the code waits for. The result slot then takes the
			// texture at full scale and the watch is cleared.
			if (pInfo != null && pInfo.iLoadCardTex == 2)
			{
				Transform DialogObject = PopMgr.PopupHybridDetail.FindChild("CHybrid");
				UIButton CardImage = (UIButton)DialogObject.FindChild("DinoImage").GetComponent("UIButton");
				CardImage.renderer.material.mainTexture = pInfo.tCardTexture;
				CardImage.transform.localScale = new Vector3(1, 1, 1);
				iCheckLoadTexture = -1;
			}
		}
		System.Collections.DictionaryEntry hybridItem = new System.Collections.DictionaryEntry();
		DinoHybridCardData hybridData = new DinoHybridCardData();
		System.Collections.IEnumerator iter = UnityRuntimeServices.GetEnumerator(DinoHybridCardGroup);
		while (iter.MoveNext())
		{
			hybridItem = (System.Collections.DictionaryEntry)iter.Current;
			hybridData = (DinoHybridCardData)hybridItem.Value;
			UnityRuntimeServices.Update(iter, hybridItem);
			// hybridData.item is dereferenced without a null check on hybridData, so every value in
			// DinoHybridCardGroup must be non-null here.
			item = hybridData.item;
			if (item == null)
			{
				continue;
			}
			// iTextureLoading 0 means the card is still waiting. Once the info reports
			// iLoadCardTex 2, the card gets its texture and aspect scale and is marked 1 so it is
			// not set again. Until then the image is held at 0.2 by 0.2.
			if (hybridData.iTextureLoading == 0)
			{
				Info = scDataTable.GetArrangeObjectInfo(hybridData.iDinoIndex);
				if (null == Info)
				{
					continue;
				}
				UIButton DinoBtn = (UIButton)item.GetElement("DinoImage");
				if (Info.iLoadCardTex == 2)
				{
					DinoBtn.renderer.material.mainTexture = Info.tCardTexture;
					if (Info.iTextureStyle == 0)
					{
						DinoBtn.transform.localScale = new Vector3(1, 0.7f, 1);
					}
					else if (Info.iTextureStyle == 2)
					{
						DinoBtn.transform.localScale = new Vector3(0.7f, 1, 1);
					}
					else
					{
						DinoBtn.transform.localScale = new Vector3(1, 1, 1);
					}
					hybridData.iTextureLoading = 1;
				}
				else
				{
					DinoBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
				}
			}
		}
	}
	
	public virtual void SetData(int iIndex, ScrollData data)
	{
	}
	
	/// <summary>
	/// Adds one cash product item. The item data is iIndex + 1 and the button name is iIndex, which
	/// SetCoinSelectScroll reads. The price is fMoney followed by W when the price file is
	/// Purchase_t_k.csv, and by $ otherwise. fDC is a fraction shown as a percent: 0.15 shows 15%,
	/// and 0 or less removes the sale label.
	/// </summary>
	public virtual void SetCoinScrollSetting(int iIndex, ScrollData data, float fMoney, float fDC)
	{
		UIListItemContainer item = (UIListItemContainer)PopMgr.Coinlist.CreateItem(coinitemPrefab);
		item.data = iIndex + 1;
		UIButton BtnChild = (UIButton)item.GetElement("etcScrollBtn");
		BtnChild.scriptWithMethodToInvoke = this;
		BtnChild.SetValueChangedDelegate(obj => SetCoinSelectScroll((UIButton)obj));
		int vIndex = iIndex;
		BtnChild.name = (vIndex).ToString();
		Texture2D vTexture = null;
		vTexture = data.cardTexture;
		UIButton DinoImage = (UIButton)item.GetElement("etcImage");
		if (DinoImage.collider)
		{
			DinoImage.collider.enabled = false;
		}
		if (vTexture)
		{
			DinoImage.renderer.material.mainTexture = vTexture;
		}
		SpriteText etcMoneyTxt = item.GetTextElement("etcMoney");
		if (scGameSettingInfo.sMoneyPath == "Purchase_t_k.csv")
		{
			etcMoneyTxt.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(fMoney, " "), " W");
		}
		else
		{
			etcMoneyTxt.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(fMoney, " "), " $");
		}
		UIButton DiscountBtn = (UIButton)item.GetElement("etcMoneyImage");
		if (DiscountBtn.collider)
		{
			DiscountBtn.collider.enabled = false;
		}
		SpriteText ItemCoinTxt = item.GetTextElement("etcName");
		string mvCost = scMultiLanguage.T(data.etcMoney);
		if (data.etcMoneyType == 0)
		{
			DiscountBtn.renderer.material.mainTexture = TMgr.Get("card/card_coin");
			ItemCoinTxt.Text = mvCost;
		}
		else
		{
			DiscountBtn.renderer.material.mainTexture = TMgr.Get("card/card_star");
			ItemCoinTxt.Text = mvCost;
		}
		SpriteText ItemCountTxt = item.GetTextElement("etcCount");
		UIButton DiscountlabelBtn = (UIButton)item.GetElement("etcSaleImage");
		if (DiscountlabelBtn.collider)
		{
			DiscountlabelBtn.collider.enabled = false;
		}
		if (0 < fDC)
		{
			ItemCountTxt.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, fDC * 100), "%");
			DiscountlabelBtn.renderer.gameObject.active = true;
		}
		else
		{
			ItemCountTxt.Text = string.Empty;
			item.RemoveChild(DiscountlabelBtn.gameObject);
			GameObject.Destroy(DiscountlabelBtn.gameObject);
		}
		UIButton MidleImageBtn = (UIButton)item.GetElement("etcMiddleImage");
		if (MidleImageBtn)
		{
			if (MidleImageBtn.collider)
			{
				MidleImageBtn.collider.enabled = false;
			}
			// The middle image path uses iIndex + 1, like the item data, so the first product
			// loads Etc/m1.
			string path = RuntimeServices.op_Addition("Etc/m", iIndex + 1);
			MidleImageBtn.renderer.material.mainTexture = TMgr.Get(path);
		}
	}
	
	/// <summary>
	/// Adds one staff item named with iIndex and bound to SetStaffSelectScroll. The key image is
	/// removed, the buy image gets the language-dependent width and the count text stays empty.
	/// </summary>
	public virtual void SetStaffScrollSetting(int iIndex, ScrollData data)
	{
		UIListItemContainer item = (UIListItemContainer)PopMgr.Stafflist.CreateItem(etcitemPrefab);
		item.data = iIndex + 1;
		UIButton BtnChild = (UIButton)item.GetElement("etcScrollBtn");
		BtnChild.scriptWithMethodToInvoke = this;
		BtnChild.SetValueChangedDelegate(obj => SetStaffSelectScroll((UIButton)obj));
		int vIndex = iIndex;
		BtnChild.name = (vIndex).ToString();
		Texture2D vTexture = null;
		vTexture = data.cardTexture;
		UIButton DinoImage = (UIButton)item.GetElement("etcImage");
		if (DinoImage.collider)
		{
			DinoImage.collider.enabled = false;
		}
		if (vTexture)
		{
			DinoImage.renderer.material.mainTexture = vTexture;
		}
		SpriteText ItemNameTxt = item.GetTextElement("etcName");
		ItemNameTxt.Text = data.etcName;
		SpriteText ItemCostTxt = item.GetTextElement("etcMoney");
		UIButton KeyBtn = (UIButton)item.GetElement("etcMoneyImage");
		if (KeyBtn.collider)
		{
			KeyBtn.collider.enabled = false;
		}
		UIButton PriceBtn = (UIButton)item.GetElement("KeyImage");
		if (PriceBtn)
		{
			item.RemoveChild(PriceBtn.gameObject);
			GameObject.Destroy(PriceBtn.gameObject);
		}
		UIButton BuyBtn = (UIButton)item.GetElement("etcBuyImage");
		if (BuyBtn)
		{
			// Only English narrows the buy image to 0.7 width. Korean and every other language
			// keep full width.
			if (scDataTable.sLang == "kor")
			{
				BuyBtn.transform.localScale = new Vector3(1, 1, 1);
			}
			else if (scDataTable.sLang == "eng")
			{
				BuyBtn.transform.localScale = new Vector3(0.7f, 1, 1);
			}
			else
			{
				BuyBtn.transform.localScale = new Vector3(1, 1, 1);
			}
			BuyBtn.renderer.material.mainTexture = TMgr.GetLang("etcCardBuy");
		}
		string mvCost = scMultiLanguage.T(data.etcMoney);
		if (data.etcMoneyType == 0)
		{
			KeyBtn.renderer.material.mainTexture = TMgr.Get("card/card_coin");
			ItemCostTxt.Text = mvCost;
		}
		else
		{
			KeyBtn.renderer.material.mainTexture = TMgr.Get("card/card_star");
			ItemCostTxt.Text = mvCost;
		}
		SpriteText ItemCountTxt = item.GetTextElement("etcCount");
		ItemCountTxt.Text = string.Empty;
	}
	
	/// <summary>
	/// Rebuilds the food list from DinoFoodCardGroup in ascending table index. The single
	/// ScrollData passed in is overwritten for each item and read at once by SetEtcDetail, so
	/// afterwards it holds only the last item's values. Items locked by level show the required
	/// level in red in the count field. The list then scrolls to the quest target as in
	/// SetDinoStoreCard.
	/// </summary>
	public virtual void SetFoodScrollSetting(ScrollData data)
	{
		PopMgr.Foodlist.ClearList(true);
		System.Collections.SortedList sorted_list = new System.Collections.SortedList(DinoFoodCardGroup);
		System.Collections.DictionaryEntry item = new System.Collections.DictionaryEntry();
		DinoCardData cardData = new DinoCardData();
		System.Collections.IEnumerator iter = UnityRuntimeServices.GetEnumerator(sorted_list);
		while (iter.MoveNext())
		{
			item = (System.Collections.DictionaryEntry)iter.Current;
			cardData = (DinoCardData)item.Value;
			UnityRuntimeServices.Update(iter, item);
			if (null == cardData)
			{
				continue;
			}
			int key = cardData.iObjindex;
			UIListItemContainer child = (UIListItemContainer)PopMgr.Foodlist.CreateItem(etcitemPrefab);
			child.data = key;
			cardData.bCardCreate = true;
			cardData.item = child;
			cArrangeObjectInfo vInfo = scDataTable.GetArrangeObjectInfo(key);
			// The texture field is cleared for each food item so an earlier image does not carry
			// over in data.
			data.cardTexture = null;
			data.etcName = vInfo.sLocalName;
			if ((int)vInfo.eWealthType == (int)eWealthType.Money)
			{
				data.etcMoneyType = 0;
				data.etcMoney = vInfo.iCost;
			}
			else
			{
				data.etcMoneyType = 1;
				data.etcMoney = vInfo.iCost;
			}
			// The owner count goes to SetEtcDetail through etcCount.
			data.etcCount = vInfo.iOwnerCount;
			UIButton BtnChild = (UIButton)child.GetElement("etcScrollBtn");
			BtnChild.scriptWithMethodToInvoke = this;
			BtnChild.SetValueChangedDelegate(obj => SetFoodSelectScroll((UIButton)obj));
			int vIndex = cardData.iObjindex;
			BtnChild.name = (vIndex).ToString();
			UIButton DinoImage = null;
			DinoImage = (UIButton)child.GetElement("etcImage");
			if (DinoImage.collider)
			{
				DinoImage.collider.enabled = false;
			}
			if (vInfo.tCardTexture)
			{
				DinoImage.renderer.material.mainTexture = vInfo.tCardTexture;
			}
			else
			{
				scObjTexLoadingManager.ReserveLoadCard(cardData.iObjindex);
				DinoImage.transform.localScale = new Vector3(0.2f, 0.3f, 1);
			}
			SpriteText etcCount = child.GetTextElement("etcCount");
			etcCount.Text = string.Empty;
			UIButton KeyBtn = (UIButton)child.GetElement("KeyImage");
			if (KeyBtn && KeyBtn.collider)
			{
				KeyBtn.collider.enabled = false;
			}
			// Unlocked items lose the key badge. Locked ones keep it and get a level label, with a
			// space before the level word only in English.
			if (scGameModel.GetGameLevel() >= vInfo.iRock0)
			{
				if (KeyBtn)
				{
					child.RemoveChild(KeyBtn.gameObject);
					GameObject.Destroy(KeyBtn.gameObject);
				}
			}
			else
			{
				etcCount.color = new Color(255, 0, 0);
				if (scDataTable.sLang == "kor")
				{
					etcCount.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", vInfo.iLevel), scMultiLanguage.GetV("level")), " )");
				}
				else if (scDataTable.sLang == "eng")
				{
					etcCount.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", vInfo.iLevel), " "), scMultiLanguage.GetV("level")), " )");
				}
				else
				{
					etcCount.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", vInfo.iLevel), scMultiLanguage.GetV("level")), " )");
				}
			}
			// Type 3 makes SetEtcDetail show the owned count, which replaces the level label when
			// the count is above 0.
			SetEtcDetail(3, child, data);
		}
		sorted_list = null;
		Transform List = PopMgr.PopupFoodScroll.FindChild("Scroll List");
		UIScrollList thisList = (UIScrollList)List.GetComponent(typeof(UIScrollList));
		int Count = 0;
		for (int i = 0; i < thisList.Count; i++)
		{
			UIListItemContainer icon = null;
			icon = (UIListItemContainer)thisList.GetItem(i);
			if (RuntimeServices.EqualityOperator(scQuestMgr.MoveIndex, icon.data))
			{
				Count = i;
			}
		}
		float all_h = 1f / (thisList.Count - 3);
		all_h = Mathf.Min(all_h * Count, 1f);
		if (scQuestMgr.MoveIndex == 0)
		{
			all_h = 0;
		}
		PopMgr.Foodlist.ScrollListTo(all_h);
	}

	/// <summary>
	/// The same build as the food list over DinoFacCardGroup, bound to SetFacilitiesSelectScroll
	/// and without the level label. Type 4 makes SetEtcDetail empty the count field.
	/// </summary>
	public virtual void SetFacScrollSetting(ScrollData data)
	{
		PopMgr.Faclist.ClearList(true);
		System.Collections.SortedList sorted_list = new System.Collections.SortedList(DinoFacCardGroup);
		System.Collections.DictionaryEntry item = new System.Collections.DictionaryEntry();
		DinoCardData cardData = new DinoCardData();
		System.Collections.IEnumerator iter = UnityRuntimeServices.GetEnumerator(sorted_list);
		while (iter.MoveNext())
		{
			item = (System.Collections.DictionaryEntry)iter.Current;
			cardData = (DinoCardData)item.Value;
			UnityRuntimeServices.Update(iter, item);
			if (null == cardData)
			{
				continue;
			}
			int key = cardData.iObjindex;
			UIListItemContainer child = (UIListItemContainer)PopMgr.Faclist.CreateItem(etcitemPrefab);
			child.data = key;
			cardData.bCardCreate = true;
			cardData.item = child;
			cArrangeObjectInfo vInfo = scDataTable.GetArrangeObjectInfo(key);
			data.cardTexture = null;
			data.etcName = vInfo.sLocalName;
			if ((int)vInfo.eWealthType == (int)eWealthType.Money)
			{
				data.etcMoneyType = 0;
				data.etcMoney = vInfo.iCost;
			}
			else
			{
				data.etcMoneyType = 1;
				data.etcMoney = vInfo.iCost;
			}
			data.etcCount = vInfo.iOwnerCount;
			UIButton BtnChild = (UIButton)child.GetElement("etcScrollBtn");
			BtnChild.scriptWithMethodToInvoke = this;
			BtnChild.SetValueChangedDelegate(obj => SetFacilitiesSelectScroll((UIButton)obj));
			int vIndex = cardData.iObjindex;
			BtnChild.name = (vIndex).ToString();
			UIButton DinoImage = null;
			DinoImage = (UIButton)child.GetElement("etcImage");
			if (DinoImage.collider)
			{
				DinoImage.collider.enabled = false;
			}
			if (vInfo.tCardTexture)
			{
				DinoImage.renderer.material.mainTexture = vInfo.tCardTexture;
			}
			else
			{
				scObjTexLoadingManager.ReserveLoadCard(cardData.iObjindex);
				DinoImage.transform.localScale = new Vector3(0.2f, 0.3f, 1);
			}
			UIButton KeyBtn = (UIButton)child.GetElement("KeyImage");
			if (KeyBtn && KeyBtn.collider)
			{
				KeyBtn.collider.enabled = false;
			}
			if (scGameModel.GetGameLevel() >= vInfo.iRock0 && KeyBtn)
			{
				child.RemoveChild(KeyBtn.gameObject);
				GameObject.Destroy(KeyBtn.gameObject);
			}
			SetEtcDetail(4, child, data);
		}
		sorted_list = null;
		Transform List = PopMgr.PopupFacScroll.FindChild("Scroll List");
		UIScrollList thisList = (UIScrollList)List.GetComponent(typeof(UIScrollList));
		int Count = 0;
		for (int i = 0; i < thisList.Count; i++)
		{
			UIListItemContainer icon = null;
			icon = (UIListItemContainer)thisList.GetItem(i);
			if (RuntimeServices.EqualityOperator(scQuestMgr.MoveIndex, icon.data))
			{
				Count = i;
			}
		}
		float all_h = 1f / (thisList.Count - 3);
		all_h = Mathf.Min(all_h * Count, 1f);
		if (scQuestMgr.MoveIndex == 0)
		{
			all_h = 0;
		}
		PopMgr.Faclist.ScrollListTo(all_h);
	}
	
	/// <summary>
	/// The same build as the food list over DinoDecoCardGroup, bound to SetDecoSelectScroll. An
	/// entry without info is skipped after its item has been created.
	/// </summary>
	public virtual void SetDecoScrollSetting(ScrollData data)
	{
		PopMgr.Decolist.ClearList(true);
		System.Collections.SortedList sorted_list = new System.Collections.SortedList(DinoDecoCardGroup);
		System.Collections.DictionaryEntry item = new System.Collections.DictionaryEntry();
		DinoCardData cardData = new DinoCardData();
		System.Collections.IEnumerator iter = UnityRuntimeServices.GetEnumerator(sorted_list);
		while (iter.MoveNext())
		{
			item = (System.Collections.DictionaryEntry)iter.Current;
			cardData = (DinoCardData)item.Value;
			UnityRuntimeServices.Update(iter, item);
			if (null == cardData)
			{
				continue;
			}
			int key = cardData.iObjindex;
			UIListItemContainer child = (UIListItemContainer)PopMgr.Decolist.CreateItem(etcitemPrefab);
			child.data = key;
			cardData.bCardCreate = true;
			cardData.item = child;
			cArrangeObjectInfo vInfo = scDataTable.GetArrangeObjectInfo(key);
			if (null == vInfo)
			{
				continue;
			}
			data.etcName = vInfo.sLocalName;
			if ((int)vInfo.eWealthType == (int)eWealthType.Money)
			{
				data.etcMoneyType = 0;
				data.etcMoney = vInfo.iCost;
			}
			else
			{
				data.etcMoneyType = 1;
				data.etcMoney = vInfo.iCost;
			}
			data.etcCount = vInfo.iOwnerCount;
			UIButton BtnChild = (UIButton)child.GetElement("etcScrollBtn");
			BtnChild.scriptWithMethodToInvoke = this;
			BtnChild.SetValueChangedDelegate(obj => SetDecoSelectScroll((UIButton)obj));
			int vIndex = cardData.iObjindex;
			BtnChild.name = (vIndex).ToString();
			UIButton DinoImage = null;
			DinoImage = (UIButton)child.GetElement("etcImage");
			if (DinoImage.collider)
			{
				DinoImage.collider.enabled = false;
			}
			if (vInfo.tCardTexture)
			{
				if (vInfo.iTextureStyle == 0)
				{
					DinoImage.transform.localScale = new Vector3(1, 1, 1);
				}
				else if (vInfo.iTextureStyle == 2)
				{
					// Style-2 decorations are stretched to 1.3 height and moved, instead of the
					// 0.7-width squash used in the dino lists.
					DinoImage.transform.localScale = new Vector3(0.7f, 1.3f, 1);
					DinoImage.transform.localPosition = new Vector3(0, 0.7787466f, -0.19f);
				}
				else
				{
					DinoImage.transform.localScale = new Vector3(1, 1, 1);
				}
				DinoImage.renderer.material.mainTexture = vInfo.tCardTexture;
			}
			else
			{
				scObjTexLoadingManager.ReserveLoadCard(cardData.iObjindex);
				DinoImage.transform.localScale = new Vector3(0.2f, 0.3f, 1);
			}
			SpriteText etcCount = child.GetTextElement("etcCount");
			etcCount.Text = string.Empty;
			UIButton KeyBtn = (UIButton)child.GetElement("KeyImage");
			if (KeyBtn && KeyBtn.collider)
			{
				KeyBtn.collider.enabled = false;
			}
			if (scGameModel.GetGameLevel() >= vInfo.iRock0)
			{
				if (KeyBtn)
				{
					child.RemoveChild(KeyBtn.gameObject);
					GameObject.Destroy(KeyBtn.gameObject);
				}
			}
			else
			{
				etcCount.color = new Color(255, 0, 0);
				if (scDataTable.sLang == "kor")
				{
					etcCount.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", vInfo.iLevel), scMultiLanguage.GetV("level")), " )");
				}
				else if (scDataTable.sLang == "eng")
				{
					etcCount.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", vInfo.iLevel), " "), scMultiLanguage.GetV("level")), " )");
				}
				else
				{
					etcCount.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", vInfo.iLevel), scMultiLanguage.GetV("level")), " )");
				}
			}
			SetEtcDetail(5, child, data);
		}
		sorted_list = null;
		Transform List = PopMgr.PopupDecoScroll.FindChild("Scroll List");
		UIScrollList thisList = (UIScrollList)List.GetComponent(typeof(UIScrollList));
		int Count = 0;
		for (int i = 0; i < thisList.Count; i++)
		{
			UIListItemContainer icon = null;
			icon = (UIListItemContainer)thisList.GetItem(i);
			if (RuntimeServices.EqualityOperator(scQuestMgr.MoveIndex, icon.data))
			{
				Count = i;
			}
		}
		float all_h = 1f / (thisList.Count - 3);
		all_h = Mathf.Min(all_h * Count, 1f);
		if (scQuestMgr.MoveIndex == 0)
		{
			all_h = 0;
		}
		PopMgr.Decolist.ScrollListTo(all_h);
	}
	
	/// <summary>
	/// Adds a neighbor item whose button name is the id, bound to SetSocialSelectScroll. Ids 11111
	/// and 222222 use fixed textures. Any other id loads a profile picture from a URL built from
	/// the id, and the callback applies it only when the reported size is above 550. The money, key
	/// and buy images are removed. The arrow is kept only on the first item at tutorial step 25 or
	/// 26 before NEIGHBOR is complete.
	/// </summary>
	public virtual void SetNeighborScrollSetting(int iIndex, ScrollData data, string id)
	{
		UIListItemContainer item = (UIListItemContainer)PopMgr.sNeighborlist.CreateItem(neighborPrefab);
		item.data = iIndex + 1;
		UIButton BtnChild = (UIButton)item.GetElement("etcScrollBtn");
		BtnChild.scriptWithMethodToInvoke = this;
		BtnChild.SetValueChangedDelegate(obj => SetSocialSelectScroll((UIButton)obj));
		BtnChild.name = id;
		Texture2D vTexture = null;
		string imageStr = RuntimeServices.op_Addition(RuntimeServices.op_Addition("http://graph.facebook.com/", id), "/picture");
		UIButton DinoImage = (UIButton)item.GetElement("etcImage");
		if (DinoImage.collider)
		{
			DinoImage.collider.enabled = false;
		}
		if (BtnChild.name == "11111")
		{
			DinoImage.renderer.material.mainTexture = TMgr.Get("card/h1");
		}
		else if (BtnChild.name == "222222")
		{
			DinoImage.renderer.material.mainTexture = TMgr.Get("card/h2");
		}
		else
		{
			scPackageSystem.LoadTextureURL(imageStr, new ArgCallback((UnityScript.Lang.Array)new UIButton[]{DinoImage}, delegate(UnityScript.Lang.Array args, object texture, int size)
			{
				if (size > 550)
				{
					object argbtn = args[0];
					if (!(argbtn is UIButton))
					{
						argbtn = (UIButton)RuntimeServices.Coerce(argbtn, typeof(UIButton));
					}
					UIButton btn = (UIButton)argbtn;
					object objTexture = texture;
					if (!(objTexture is Texture))
					{
						objTexture = (Texture)RuntimeServices.Coerce(objTexture, typeof(Texture));
					}
					btn.renderer.material.mainTexture = (Texture)objTexture;
				}
			}));
		}
		UIButton KeyBtn = (UIButton)item.GetElement("etcMoneyImage");
		if (KeyBtn)
		{
			item.RemoveChild(KeyBtn.gameObject);
			GameObject.Destroy(KeyBtn.gameObject);
		}
		SpriteText ItemNameTxt = item.GetTextElement("etcName");
		ItemNameTxt.Text = data.etcName;
		UIButton PriceBtn = (UIButton)item.GetElement("KeyImage");
		if (PriceBtn)
		{
			item.RemoveChild(PriceBtn.gameObject);
			GameObject.Destroy(PriceBtn.gameObject);
		}
		UIButton BuyBtn = (UIButton)item.GetElement("etcBuyImage");
		if (BuyBtn)
		{
			item.RemoveChild(BuyBtn.gameObject);
			GameObject.Destroy(BuyBtn.gameObject);
		}
		UIButton ArrowDown = (UIButton)item.GetElement("ArrowDown");
		if (ArrowDown)
		{
			if (iIndex == 0 && scTutorial.IsStart() && !scTutorial.GetComplete(scTutorial.NEIGHBOR))
			{
				if (scTutorial.GetStep() == 26 || scTutorial.GetStep() == 25)
				{
					if (scTutorial.m_vArrow)
					{
						scTutorial.m_vArrow.gameObject.active = false;
					}
					scTutorial.m_vArrow = ArrowDown.gameObject;
					scTutorial.m_ScrollMat = ArrowDown.gameObject.renderer.material;
					return;
				}
			}
			item.RemoveChild(ArrowDown.gameObject);
			GameObject.Destroy(ArrowDown.gameObject);
		}
	}
	
	/// <summary>
	/// Fills the shared fields of an etc-style item from data: the name, a coin or star icon with
	/// the formatted cost, the localized buy image and the count field. For iType 3 and 5, the
	/// count shows the owned number only when it is above 0, and otherwise keeps what the caller
	/// wrote. Any other iType empties it.
	/// </summary>
	public virtual void SetEtcDetail(int iType, UIListItemContainer instance, ScrollData data)
	{
		SpriteText ItemNameTxt = instance.GetTextElement("etcName");
		ItemNameTxt.Text = data.etcName;
		SpriteText ItemCostTxt = instance.GetTextElement("etcMoney");
		UIButton KeyBtn = (UIButton)instance.GetElement("etcMoneyImage");
		if (KeyBtn.collider)
		{
			KeyBtn.collider.enabled = false;
		}
		string mvCost = scMultiLanguage.T(data.etcMoney);
		if (data.etcMoneyType == 0)
		{
			KeyBtn.renderer.material.mainTexture = TMgr.Get("card/card_coin");
			ItemCostTxt.Text = mvCost;
		}
		else
		{
			KeyBtn.renderer.material.mainTexture = TMgr.Get("card/card_star");
			ItemCostTxt.Text = mvCost;
		}
		UIButton BuyBtn = (UIButton)instance.GetElement("etcBuyImage");
		if (BuyBtn)
		{
			if (scDataTable.sLang == "kor")
			{
				BuyBtn.transform.localScale = new Vector3(1, 1, 1);
			}
			else if (scDataTable.sLang == "eng")
			{
				BuyBtn.transform.localScale = new Vector3(0.7f, 1, 1);
			}
			else
			{
				BuyBtn.transform.localScale = new Vector3(1, 1, 1);
			}
			BuyBtn.renderer.material.mainTexture = TMgr.GetLang("etcCardBuy");
		}
		SpriteText ItemCountTxt = instance.GetTextElement("etcCount");
		if (iType == 3 || iType == 5)
		{
			if (data.etcCount > 0)
			{
				ItemCountTxt.color = new Color(0, 0, 0);
				if (scDataTable.sLang == "kor")
				{
					ItemCountTxt.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("( ", data.etcCount), scMultiLanguage.GetV("Owned")), " )");
				}
				else if (scDataTable.sLang == "eng")
				{
					ItemCountTxt.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("( ", data.etcCount), " "), scMultiLanguage.GetV("Owned")), " )");
				}
				else
				{
					ItemCountTxt.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("( ", data.etcCount), scMultiLanguage.GetV("Owned")), " )");
				}
			}
		}
		else
		{
			ItemCountTxt.Text = string.Empty;
		}
	}
	
	/// <summary>
	/// Returns a new texture of the target size, filling each pixel by bilinear sampling of the
	/// source. Pixel h sits at column h % width and row h / width, and the step per column reduces
	/// to 1 / targetWidth. Example: for a 4 by 2 target, pixel 5 is column 1, row 1, sampled at
	/// (0.25, 0.5). Samples run from 0 up to (size − 1) / size.
	/// </summary>
	public virtual Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
	{
		Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, true);
		Color[] rpixels = result.GetPixels(0);
		float incX = 1f / (float)source.width * ((float)source.width / targetWidth);
		float incY = 1f / (float)source.height * ((float)source.height / targetHeight);
		for (int h = 0; h < rpixels.Length; h++)
		{
			rpixels[h] = source.GetPixelBilinear(incX * ((float)h % targetWidth), incY * Mathf.Floor((float)(h / targetWidth)));
		}
		result.SetPixels(rpixels, 0);
		// Apply uploads the written pixels; until it runs, the new texture does not show them.
		result.Apply();
		return result;
	}
	
	/// <summary>
	/// Applies a loaded texture to the etc image of one DinoCardData entry taken from a Hashtable
	/// enumeration. It acts once: when bTextureLoading is false and the info reports iLoadCardTex
	/// 2, it sets the texture at full scale (or a small placeholder scale if there is none) and
	/// marks the entry done.
	/// </summary>
	public virtual void EtcDataSetting(System.Collections.DictionaryEntry item)
	{
		DinoCardData data = (DinoCardData)item.Value;
		int key = data.iObjindex;
		if (!data.bTextureLoading)
		{
			cArrangeObjectInfo Info = scDataTable.GetArrangeObjectInfo(key);
			if (Info.iLoadCardTex == 2)
			{
				UIListItemContainer child = data.item;
				UIButton DinoBtn = (UIButton)child.GetElement("etcImage");
				if (Info.tCardTexture)
				{
					DinoBtn.renderer.material.mainTexture = Info.tCardTexture;
					DinoBtn.transform.localScale = new Vector3(1, 1, 1);
				}
				else
				{
					DinoBtn.transform.localScale = new Vector3(0.2f, 0.3f, 1);
				}
				data.bTextureLoading = true;
			}
		}
	}
	
	public virtual void Main()
	{
	}
	
	/// <summary>
	/// Runs on sGameEvent.onUpdate and pushes only what changed since the last call. A level or exp
	/// change sets the HUD level and the exp bar: fraction = exp / exp needed for the level,
	/// remaining = needed − exp. Example: exp 30 of 120 gives 0.25 with 90 left. Money and star
	/// changes go through funcChangeMoney and funcChangeStar.
	/// </summary>
	internal void UpdateStatus()
	{
		// The exp bar also refreshes when exp changes within the same level.
		if (cLevel != sGameDB.Level || cExp != sGameDB.Exp)
		{
			cLevel = sGameDB.Level;
			cExp = sGameDB.Exp;
			if (HUDMgr)
			{
				HUDMgr.SetLevel(cLevel);
				cLevelInfo vLevelInfo = scDataTable.GetLevelInfo(cLevel);
				long kNeedExp = vLevelInfo.iLevelUpExp - cExp;
				double exp = cExp;
				// In a checked context, the explicit int casts of cExp and kNeedExp throw on
				// values outside int range instead of wrapping.
				checked
				{
					exp /= vLevelInfo.iLevelUpExp;
					HUDMgr.ExpSetup((int)cExp, (float)exp, (int)kNeedExp);
				}
			}
		}
		if (cMoney != sGameDB.Money)
		{
			cMoney = sGameDB.Money;
			funcChangeMoney(cMoney);
		}
		if (cSnowM != sGameDB.SnowM)
		{
			cSnowM = sGameDB.SnowM;
			funcChangeStar(cSnowM);
		}
	}
	
	/// <summary>
	/// Writes the formatted coin total to the HUD label and to the coin label of nine popups. It
	/// then scales all ten labels to 0.8 when the raw number has 9 or more characters, or back to 1
	/// otherwise. Example: 123456789 has 9 digits and is shrunk; 12345678 is not. Every popup label
	/// must exist, because they are used without checks.
	/// </summary>
	internal void ChangeMoney(long iGameMoney)
	{
		string szmoney = scMultiLanguage.T(iGameMoney);
		SpriteText Money = (SpriteText)HUDMgr.HUDLabel["HUDMoneyLabel"];
		if (Money)
		{
			Money.Text = szmoney;
		}
		Transform DialogObject = PopMgr.PopupCoinScroll.FindChild("PopupCoinLabel");
		SpriteText messagetxt = (SpriteText)DialogObject.GetComponent("SpriteText");
		messagetxt.Text = szmoney;
		Transform DialogObject2 = PopMgr.PopupHybridScroll.FindChild("PopupCoinLabel");
		SpriteText messagetxt2 = (SpriteText)DialogObject2.GetComponent("SpriteText");
		messagetxt2.Text = szmoney;
		Transform DialogObject3 = PopMgr.PopupDinoScroll.FindChild("PopupCoinLabel");
		SpriteText messagetxt3 = (SpriteText)DialogObject3.GetComponent("SpriteText");
		messagetxt3.Text = szmoney;
		Transform DialogObject4 = PopMgr.PopupStaffScroll.FindChild("PopupCoinLabel");
		SpriteText messagetxt4 = (SpriteText)DialogObject4.GetComponent("SpriteText");
		messagetxt4.Text = szmoney;
		Transform DialogObject5 = PopMgr.PopupFoodScroll.FindChild("PopupCoinLabel");
		SpriteText messagetxt5 = (SpriteText)DialogObject5.GetComponent("SpriteText");
		messagetxt5.Text = szmoney;
		Transform DialogObject6 = PopMgr.PopupFacScroll.FindChild("PopupCoinLabel");
		SpriteText messagetxt6 = (SpriteText)DialogObject6.GetComponent("SpriteText");
		messagetxt6.Text = szmoney;
		Transform DialogObject7 = PopMgr.PopupDecoScroll.FindChild("PopupCoinLabel");
		SpriteText messagetxt7 = (SpriteText)DialogObject7.GetComponent("SpriteText");
		messagetxt7.Text = szmoney;
		Transform DialogObject8 = PopMgr.PopupMyDinoScroll.FindChild("PopupCoinLabel");
		SpriteText messagetxt8 = (SpriteText)DialogObject8.GetComponent("SpriteText");
		messagetxt8.Text = szmoney;
		Transform DialogObject9 = PopMgr.PopupHybridDetail.FindChild("PopupCoinLabel");
		SpriteText messagetxt9 = (SpriteText)DialogObject9.GetComponent("SpriteText");
		messagetxt9.Text = szmoney;
		int moneyIntLength = iGameMoney.ToString().Length;
		if (moneyIntLength >= 9)
		{
			Money.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			messagetxt.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			messagetxt2.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			messagetxt3.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			messagetxt4.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			messagetxt5.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			messagetxt6.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			messagetxt7.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			messagetxt8.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			messagetxt9.transform.localScale = new Vector3(0.8f, 0.8f, 1);
		}
		else if (moneyIntLength < 9)
		{
			Money.transform.localScale = new Vector3(1, 1, 1);
			messagetxt.transform.localScale = new Vector3(1, 1, 1);
			messagetxt2.transform.localScale = new Vector3(1, 1, 1);
			messagetxt3.transform.localScale = new Vector3(1, 1, 1);
			messagetxt4.transform.localScale = new Vector3(1, 1, 1);
			messagetxt5.transform.localScale = new Vector3(1, 1, 1);
			messagetxt6.transform.localScale = new Vector3(1, 1, 1);
			messagetxt7.transform.localScale = new Vector3(1, 1, 1);
			messagetxt8.transform.localScale = new Vector3(1, 1, 1);
			messagetxt9.transform.localScale = new Vector3(1, 1, 1);
		}
	}
	
	/// <summary>
	/// The star version of ChangeMoney, with the shrink threshold at 6 characters: 100000 is shrunk
	/// and 99999 is not.
	/// </summary>
	internal void ChangeStar(long iGameStar)
	{
		string szmoney = scMultiLanguage.T(iGameStar);
		SpriteText Money = (SpriteText)HUDMgr.HUDLabel["HUDStarLabel"];
		if (Money)
		{
			Money.Text = szmoney;
		}
		Transform DialogObject = PopMgr.PopupCoinScroll.FindChild("PopupStarLabel");
		SpriteText messagetxt = (SpriteText)DialogObject.GetComponent("SpriteText");
		messagetxt.Text = szmoney;
		Transform DialogObject2 = PopMgr.PopupHybridScroll.FindChild("PopupStarLabel");
		SpriteText messagetxt2 = (SpriteText)DialogObject2.GetComponent("SpriteText");
		messagetxt2.Text = szmoney;
		Transform DialogObject3 = PopMgr.PopupDinoScroll.FindChild("PopupStarLabel");
		SpriteText messagetxt3 = (SpriteText)DialogObject3.GetComponent("SpriteText");
		messagetxt3.Text = szmoney;
		Transform DialogObject4 = PopMgr.PopupStaffScroll.FindChild("PopupStarLabel");
		SpriteText messagetxt4 = (SpriteText)DialogObject4.GetComponent("SpriteText");
		messagetxt4.Text = szmoney;
		Transform DialogObject5 = PopMgr.PopupFoodScroll.FindChild("PopupStarLabel");
		SpriteText messagetxt5 = (SpriteText)DialogObject5.GetComponent("SpriteText");
		messagetxt5.Text = szmoney;
		Transform DialogObject6 = PopMgr.PopupFacScroll.FindChild("PopupStarLabel");
		SpriteText messagetxt6 = (SpriteText)DialogObject6.GetComponent("SpriteText");
		messagetxt6.Text = szmoney;
		Transform DialogObject7 = PopMgr.PopupDecoScroll.FindChild("PopupStarLabel");
		SpriteText messagetxt7 = (SpriteText)DialogObject7.GetComponent("SpriteText");
		messagetxt7.Text = szmoney;
		Transform DialogObject8 = PopMgr.PopupMyDinoScroll.FindChild("PopupStarLabel");
		SpriteText messagetxt8 = (SpriteText)DialogObject8.GetComponent("SpriteText");
		messagetxt8.Text = szmoney;
		Transform DialogObject9 = PopMgr.PopupHybridDetail.FindChild("PopupStarLabel");
		SpriteText messagetxt9 = (SpriteText)DialogObject9.GetComponent("SpriteText");
		messagetxt9.Text = szmoney;
		int moneyIntLength = iGameStar.ToString().Length;
		if (moneyIntLength >= 6)
		{
			Money.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			messagetxt.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			messagetxt2.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			messagetxt3.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			messagetxt4.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			messagetxt5.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			messagetxt6.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			messagetxt7.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			messagetxt8.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			messagetxt9.transform.localScale = new Vector3(0.8f, 0.8f, 1);
		}
		else if (moneyIntLength < 6)
		{
			Money.transform.localScale = new Vector3(1, 1, 1);
			messagetxt.transform.localScale = new Vector3(1, 1, 1);
			messagetxt2.transform.localScale = new Vector3(1, 1, 1);
			messagetxt3.transform.localScale = new Vector3(1, 1, 1);
			messagetxt4.transform.localScale = new Vector3(1, 1, 1);
			messagetxt5.transform.localScale = new Vector3(1, 1, 1);
			messagetxt6.transform.localScale = new Vector3(1, 1, 1);
			messagetxt7.transform.localScale = new Vector3(1, 1, 1);
			messagetxt8.transform.localScale = new Vector3(1, 1, 1);
			messagetxt9.transform.localScale = new Vector3(1, 1, 1);
		}
	}
	
	/// <summary>
	/// Level-up handler registered in Start. It forwards the new level and coin reward to the HUD.
	/// The Android static call runs only while iFirstCount is above 1, and each such call raises it
	/// by one.
	/// </summary>
	internal void ChangeLevel(int iLevel, int iCoinReward)
	{
		if (HUDMgr)
		{
			HUDMgr.LevelSetup(iLevel, iCoinReward);
			if (iFirstCount > 1)
			{
				// The level is passed as the single argument of the static Java method.
				scAndroidJava.GetClass().CallStatic("LevelUpFaceBookPush", new object[] { iLevel });
				iFirstCount++;
			}
		}
	}
}
