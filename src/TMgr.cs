/*
 * Caches textures loaded from Resources and puts language-specific images on named UI buttons
 * across the popups and the HUD. Get and GetLang each store Resources.Load results in their own
 * Hashtable, keyed by the resolved path, so a repeated request returns the same object without
 * loading again. GetLang picks a folder prefix from scDataTable.sLang before it looks up the path.
 * SetLocalImg first finds the three managers on the HUDManager object and stores them in the
 * static fields. It then walks fixed child names under each popup transform, sets each button's
 * material texture through GetLang, and gives some buttons a scale that depends on the language.
 * It needs the HUDManager object, its components and sLang to be ready before it is called.
 */
using System.Collections;
using UnityEngine;
using System;

[Serializable]
public static class TMgr{
	
	/// <summary>
	/// Assigned only inside SetLocalImg, so it stays null until that method has run once.
	/// </summary>
	public static PopupManager PopMgr;	// 폽업매니져
	public static HUDScript HUDMgr;		//HUD 매니져
	public static PaneManager PanelMgr; // 팬 매니져
	/// <summary>
	/// Cache used by Get, keyed by the path exactly as passed. Entries are never removed, so each
	/// texture stays referenced for as long as the program runs.
	/// </summary>
	public static Hashtable textures = new Hashtable();
	/// <summary>
	/// Cache used by GetLang, keyed by the prefixed path. The same name is stored once per
	/// language: "menu_1" becomes key "TextImg/menu_1" under kor and "TextImgEng/menu_1" under eng.
	/// Switching language needs no clearing, because the keys never collide.
	/// </summary>
	public static Hashtable textureLangs = new Hashtable();
	
	/// <summary>
	/// Returns the Texture2D at a Resources path and loads it only on the first request. If the
	/// load finds nothing, the null result is cached too, so later calls return null without trying
	/// Resources again.
	/// </summary>
	public static Texture2D Get( string path ){
		
		Texture2D tx;
		// ContainsKey is true even for a cached null, so an entry that failed once is not loaded a
		// second time.
		if( textures.ContainsKey( path ) ){
			tx = textures[ path ] as Texture2D;
		}
		else{
			Texture2D t;
			t = Resources.Load(path, typeof(Texture2D)) as Texture2D;
			// Add cannot throw on a duplicate key here, because this branch runs only after
			// ContainsKey returned false.
			textures.Add( path, t );
			tx = t;
		}
		
		return tx;
		
	}
	
	// 언어 //
	public static Texture2D GetLang( string path ){
		
		// If sLang is none of the three codes below, tempPath stays empty. Every name then shares
		// one cache key, and whatever was loaded first for that key comes back for all of them.
		string tempPath = string.Empty;
		
		// Example: with sLang "jp", path "day1" resolves to "TextImgJp/day1". That string is both
		// the Resources path and the cache key.
		if( scDataTable.sLang == "kor" ){
			tempPath = "TextImg/" + path;
		}
		else if( scDataTable.sLang == "eng" ){
			tempPath = "TextImgEng/" + path;
		}
		else if( scDataTable.sLang == "jp" ){
			tempPath = "TextImgJp/" + path;
		}
		
		Texture2D tx;
		// Same rule as Get: a path whose load returned null is remembered and returned as null
		// from then on.
		if( textureLangs.ContainsKey( tempPath ) ){
			tx = textureLangs[ tempPath ] as Texture2D;
		}
		else{
			Texture2D t;
			t = Resources.Load(tempPath, typeof(Texture2D)) as Texture2D;
			textureLangs.Add( tempPath, t );
			tx = t;
		}
		
		return tx;
		
	}
	// 언어 //
	
	// 언어 관련 로컬 이미지 // 
	public static void SetLocalImg(){
		
		// GameObject.Find and GetComponent by type-name string run again on every call, so all
		// three fields are refreshed each time. If HUDManager is not in the scene, Find returns
		// null and this line throws before any texture is set.
		PopMgr = (PopupManager)GameObject.Find("HUDManager").GetComponent("PopupManager");
		HUDMgr = (HUDScript)GameObject.Find("HUDManager").GetComponent("HUDScript");
		PanelMgr = (PaneManager)GameObject.Find("HUDManager").GetComponent("PaneManager");
		
		// One variable is reused for every button below. Each block reassigns it before it sets a
		// texture, so no state carries over from one button to the next.
		UIButton uiBtn = default(UIButton);
		
		// menu panel 
		uiBtn = (UIButton)PopMgr.PopupEtc.FindChild("PopupMenuBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "menu_1" );
		
		uiBtn = (UIButton)PopMgr.PopupEtc.FindChild("PopupDinoBtn").GetComponent("UIButton");			// 메뉴에서의 dino 버튼
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "dino_btn" );
		
		uiBtn = (UIButton)PopMgr.PopupEtc.FindChild("PopupStoreBtn").GetComponent("UIButton");		// 메뉴에서의 store 버튼
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "store_btn" );

		uiBtn = (UIButton)PopMgr.PopupEtc.FindChild("PopupSocialBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "social_btn" );

		uiBtn = (UIButton)PopMgr.PopupEtc.FindChild("PopupCoinandStarBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "coins_btn" );

		uiBtn = (UIButton)PopMgr.PopupEtc.FindChild("PopupTrainingBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "trainning_btn" );

		uiBtn = (UIButton)PopMgr.PopupEtc.FindChild("PopupLabBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "breed_btn" );
						
		uiBtn = (UIButton)PopMgr.PopupEtc.FindChild("PopupMyDinoBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "mydino_btn" );

		uiBtn = (UIButton)PopMgr.PopupEtc.FindChild("PopupCouponBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "coupon_btn" );
		
		// store panel
		uiBtn = (UIButton)PopMgr.PopupStore.FindChild("PopupStoreBtn").GetComponent("UIButton");
		// The store title uses a different texture than the menu's store button (PopupEtc), even
		// though both children are named PopupStoreBtn.
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "menu_2" );

		// Scale is set after the texture and only changes for eng, stretching the width by 1.2. If
		// sLang matches none of the three branches, the button keeps whatever scale it already
		// had.
		if( scDataTable.sLang == "kor" )
		{
			uiBtn.transform.localScale = new Vector3( 1 , 1 , 1 );
		}	
		else if( scDataTable.sLang == "eng" )
		{
			uiBtn.transform.localScale = new Vector3( 1.2f , 1 , 1 );
		}
		else if( scDataTable.sLang == "jp" )
		{
			uiBtn.transform.localScale = new Vector3( 1 , 1 , 1 );
		}			
		
		uiBtn = (UIButton)PopMgr.PopupStore.FindChild("PopupDecoBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "decorations_btn" );
		
		uiBtn = (UIButton)PopMgr.PopupStore.FindChild("PopupFacilitiesBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "facilities_btn" );

		uiBtn = (UIButton)PopMgr.PopupStore.FindChild("PopupFoodBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "food_btn" );

		uiBtn = (UIButton)PopMgr.PopupStore.FindChild("PopupStaffBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "staff_btn" );
		
		// social panel //
		uiBtn = (UIButton)PopMgr.PopupSocial.FindChild("PopupSocialBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "menu5" );
		
		uiBtn = (UIButton)PopMgr.PopupSocial.FindChild("PopupContactBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "kakaotalk" );
		
		uiBtn = (UIButton)PopMgr.PopupSocial.FindChild("PopupEmailBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "Email" );
		
		uiBtn = (UIButton)PopMgr.PopupSocial.FindChild("PopupFInViteBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "invitefb" );
		
		uiBtn = (UIButton)PopMgr.PopupSocial.FindChild("PopupShareFBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "Fbshare" );

		uiBtn = (UIButton)PopMgr.PopupSocial.FindChild("PopupSmsBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "smsinvite" );
		
		uiBtn = (UIButton)PopMgr.PopupSocial.FindChild("PopupVisitNBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "visitneighbors" );

		uiBtn = (UIButton)PopMgr.PopupSocial.FindChild("PopupNewFriendBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "newfriend" );

		// This button is found under PopupNeighborScroll, not PopupSocial, even though it has the
		// same child name as the one under PopupSocial.
		uiBtn = (UIButton)PopMgr.PopupNeighborScroll.FindChild("PopupSocialBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "friendto" );
		
		// The eng scale (1.5, 1.2, 1) widens and heightens this button. The kor and jp branches
		// both reset it to 1, which undoes any earlier eng scaling when the language changes.
		if( scDataTable.sLang == "kor" )
		{
			uiBtn.transform.localScale = new Vector3( 1 , 1 , 1 );
		}
		else if( scDataTable.sLang == "eng" )
		{
			uiBtn.transform.localScale = new Vector3( 1.5f , 1.2f , 1 );
		}
		else if( scDataTable.sLang == "jp" )
		{
			uiBtn.transform.localScale = new Vector3( 1 , 1 , 1 );
		}
		
		uiBtn = (UIButton)PopMgr.PopupNeighborScroll.FindChild("FBlogoutBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "fblogout" );

		uiBtn = (UIButton)PopMgr.PopupNeighborScroll.FindChild("reNewFriendBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "newfriendbtn" );
		
		// dino panel
		uiBtn = (UIButton)PopMgr.PopupDinoScroll.FindChild("Btn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "menu_3" );
		
		uiBtn = (UIButton)PopMgr.PopupDinoScroll.FindChild("PopupDinoOwnerBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "MyDinoBtn" );
		
		uiBtn = (UIButton)PopMgr.PopupMyDinoScroll.FindChild("Btn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "menu11" );
		// Same per-language scaling pattern: only eng differs, here stretching the height by 1.3.
		if( scDataTable.sLang == "kor" )
		{
			uiBtn.transform.localScale = new Vector3( 1 , 1 , 1 );
		}
		else if( scDataTable.sLang == "eng" )
		{
			uiBtn.transform.localScale = new Vector3( 1 , 1.3f , 1 );
		}
		else if( scDataTable.sLang == "jp" )
		{
			uiBtn.transform.localScale = new Vector3( 1 , 1 , 1 );
		}
		
		// The same child name "PopupDinoOwnerBtn" gets "MyDinoBtn" under PopupDinoScroll but
		// "DinoStoreBtn" under PopupMyDinoScroll.
		uiBtn = (UIButton)PopMgr.PopupMyDinoScroll.FindChild("PopupDinoOwnerBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "DinoStoreBtn" );

		uiBtn = (UIButton)PopMgr.PopupStaffScroll.FindChild("PopupStaffBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "menu12" );
		
		uiBtn = (UIButton)PopMgr.PopupFoodScroll.FindChild("PopupFoodBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "menu13" );
		
		uiBtn = (UIButton)PopMgr.PopupFacScroll.FindChild("PopupFacBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "menu14" );
		// eng gets (1.3, 1.2, 1). The kor and jp branches restore unit scale.
		if( scDataTable.sLang == "kor" )
		{
			uiBtn.transform.localScale = new Vector3( 1 , 1 , 1 );
		}
		else if( scDataTable.sLang == "eng" )
		{
			uiBtn.transform.localScale = new Vector3( 1.3f , 1.2f , 1 );
		}
		else if( scDataTable.sLang == "jp" )
		{
			uiBtn.transform.localScale = new Vector3( 1 , 1 , 1 );
		}
		
		uiBtn = (UIButton)PopMgr.PopupDecoScroll.FindChild("PopupDecoBtn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "menu15" );
		// eng gets (1.4, 1.2, 1). The kor and jp branches restore unit scale.
		if( scDataTable.sLang == "kor" )
		{
			uiBtn.transform.localScale = new Vector3( 1 , 1 , 1 );
		}	
		else if( scDataTable.sLang == "eng" )
		{
			uiBtn.transform.localScale = new Vector3( 1.4f , 1.2f , 1 );
		}
		else if( scDataTable.sLang == "jp" )
		{
			uiBtn.transform.localScale = new Vector3( 1 , 1 , 1 );
		}
		
		uiBtn = (UIButton)PopMgr.PopupCoinScroll.FindChild("Btn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "menu9" );
		
		// The coin and incubator titles share the eng scale (1.1, 1.3, 1).
		if( scDataTable.sLang == "kor" )
		{
			uiBtn.transform.localScale = new Vector3( 1 , 1 , 1 );
		}
		else if( scDataTable.sLang == "eng" )
		{
			uiBtn.transform.localScale = new Vector3( 1.1f , 1.3f , 1 );
		}	
		else if( scDataTable.sLang == "jp" )
		{
			uiBtn.transform.localScale = new Vector3( 1 , 1 , 1 );
		}
		
		uiBtn = (UIButton)PopMgr.PopupIncubator.FindChild("Btn").GetComponent("UIButton");
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "menu10" );
		if( scDataTable.sLang == "kor" )
		{
			uiBtn.transform.localScale = new Vector3( 1 , 1 , 1 );
		}
		else if( scDataTable.sLang == "eng" )
		{
			uiBtn.transform.localScale = new Vector3( 1.1f , 1.3f , 1 );
		}
		else if( scDataTable.sLang == "jp" )
		{
			uiBtn.transform.localScale = new Vector3( 1 , 1 , 1 );
		}
		// dino panel
		
		// hybriddino panel
		uiBtn = (UIButton) PopMgr.PopupHybridDetail.FindChild("PopupBybridBtn").GetComponent("UIButton");  
		// The hybrid detail and hybrid scroll panels both show "menu_4" with the same eng scale,
		// so a change to one block usually needs the same change in the other.
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "menu_4" );
		
		if( scDataTable.sLang == "kor" )
		{
			uiBtn.transform.localScale = new Vector3( 1 , 1 , 1 );
		}
		else if( scDataTable.sLang == "eng" )
		{
			uiBtn.transform.localScale = new Vector3( 1.3f , 1.3f , 1 );
		}
		else if( scDataTable.sLang == "jp" )
		{
			uiBtn.transform.localScale = new Vector3( 1 , 1 , 1 );
		}
		
		uiBtn = (UIButton) PopMgr.PopupHybridScroll.FindChild("PopupBybridBtn").GetComponent("UIButton");   
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "menu_4" );
		
		if( scDataTable.sLang == "kor" )
		{
			uiBtn.transform.localScale = new Vector3( 1 , 1 , 1 );
		}
		else if( scDataTable.sLang == "eng" )
		{
			uiBtn.transform.localScale = new Vector3( 1.3f , 1.3f , 1 );
		}
		else if( scDataTable.sLang == "jp" )
		{
			uiBtn.transform.localScale = new Vector3( 1 , 1 , 1 );
		}
		// hybriddino panel
		
		// coupon panel
		uiBtn = (UIButton) PopMgr.PopupCoupon.FindChild("Btn").GetComponent("UIButton");  
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "menu7" );
		
		uiBtn = (UIButton) PopMgr.PopupCoupon.FindChild("PopuSbBtn").GetComponent("UIButton");  
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "chek" );	
		// coupon panel
		
		// event panel
		uiBtn = (UIButton) PopMgr.PopupEvent.FindChild("Btn").GetComponent("UIButton");  
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "menu6" );
		
		// QuestScroll panel
		uiBtn = (UIButton) PopMgr.PopupMainQuestScroll.FindChild("Title").GetComponent("UIButton");   // 퀘스트 타이틀
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "menu8" );
		// QuestScroll panel
		
		// hud panel
		Transform TempObj = HUDMgr.GetHUD().FindChild("Modebtn");
		
		// TempObj is the HUD's "Modebtn" group. The five mode buttons below are looked up under
		// it, not under a popup.
		uiBtn = (UIButton) TempObj.FindChild("MoveModebtn").GetComponent("UIButton");  
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "HUDMove" );
		
		uiBtn = (UIButton) TempObj.FindChild("SelectModebtn").GetComponent("UIButton");  
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "HUDSelect" );
		
		uiBtn = (UIButton) TempObj.FindChild("SellModebtn").GetComponent("UIButton");  
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "HUDsell" );
		
		uiBtn = (UIButton) TempObj.FindChild("SoundModebtn").GetComponent("UIButton");  
		// Always assigns the "HUDsoundOn" image, whatever the current sound setting is.
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "HUDsoundOn" );
		
		uiBtn = (UIButton) TempObj.FindChild("LangModebtn").GetComponent("UIButton");  	
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "lang" );
		// hud panel
		
		// battle panel
		uiBtn = (UIButton) PopMgr.PopupBattle.FindChild("Battle").GetComponent("UIButton");   
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "Battle" );
		
		uiBtn = (UIButton) PopMgr.PopupBattle.FindChild("High").GetComponent("UIButton");    
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "High" );
		
		uiBtn = (UIButton) PopMgr.PopupBattle.FindChild("Middle").GetComponent("UIButton");   
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "Middle" );
		
		uiBtn = (UIButton) PopMgr.PopupBattle.FindChild("Low").GetComponent("UIButton");   
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "Low" );
		
		uiBtn = (UIButton) PopMgr.PopupBattleReCharge.FindChild("CLineBg").GetComponent("UIButton");   
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "battle_2" );
		// battle panel	
		
		// dailyre panel
		uiBtn = (UIButton) PopMgr.PopupDailyReward.FindChild("Title").GetComponent("UIButton");   
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "DailyTitle" );
		
		uiBtn = (UIButton) PopMgr.PopupDailyReward.FindChild("day1").GetComponent("UIButton");    
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "day1" );
		
		uiBtn = (UIButton) PopMgr.PopupDailyReward.FindChild("day2").GetComponent("UIButton");    
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "day2" );
		
		uiBtn = (UIButton) PopMgr.PopupDailyReward.FindChild("day3").GetComponent("UIButton");    
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "day3" );
		
		uiBtn = (UIButton) PopMgr.PopupDailyReward.FindChild("day4").GetComponent("UIButton");    
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "day4" );
		
		uiBtn = (UIButton) PopMgr.PopupDailyReward.FindChild("day5").GetComponent("UIButton"); 
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "day5" );
		// dailyre panel	
		
		// PopupLikeAndBattle panel
		uiBtn = (UIButton) PopMgr.PopupLikeAndBattle.FindChild("BattleBtn").GetComponent("UIButton"); 
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "battlebtn" );
		// PopupLikeAndBattle panel
		
		// PopupLoading panel
		uiBtn = (UIButton) PopMgr.PopupLoading.FindChild("LoadText").GetComponent("UIButton"); 
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "loading" );
		// PopupLoading panel
		
		// PopupParkGrade panel
		uiBtn = (UIButton) PopMgr.PopupParkGrade.FindChild("CLineBg").GetComponent("UIButton"); 
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "ParkGradeBg" );
		// PopupParkGrade panel
		
		// PopupShare panel
		uiBtn = (UIButton) PopMgr.PopupShare.FindChild("CNoBtn").GetComponent("UIButton"); 
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "conform" );

		uiBtn = (UIButton) PopMgr.PopupShare.FindChild("CFBShareBtn").GetComponent("UIButton"); 
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "fbsharebtn" );
		// PopupShare panel
		
		// PopupZoneOpen panel
		uiBtn = (UIButton) PopMgr.PopupZoneOpen.FindChild("Title").GetComponent("UIButton"); 
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "ZoneOpen1" );
		
		// Unlike the other scale blocks, this one sets the scale before the texture. Its last
		// branch is a plain else, so any language other than kor or eng is reset to unit scale
		// instead of being left as it was.
		uiBtn = (UIButton) PopMgr.PopupZoneOpen.FindChild("SubTitle").GetComponent("UIButton"); 
		
		if( scDataTable.sLang == "kor" )
		{
			uiBtn.transform.localScale = new Vector3( 1 , 1 , 1 );
		}
		else if( scDataTable.sLang == "eng" ) 
		{
			uiBtn.transform.localScale = new Vector3( 1.4f , 1 , 1 );
		}	
		else
		{
			uiBtn.transform.localScale = new Vector3( 1 , 1 , 1 );
		}
		
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "ZoneOpen2" );
		// PopupZoneOpen panel
		
		// Loading panel
		uiBtn = (UIButton) HUDMgr.HUDLoadingText.GetComponent("UIButton"); 
		// HUDLoadingText is used directly as the object that holds the button, so no FindChild
		// step is needed.
		uiBtn.renderer.material.mainTexture = TMgr.GetLang( "LoadingText" );
		// Loading panel
		
		// dinoinfo panel
		UIButton uiLoadBtn = null;
		// This is the only block with a guard. It is skipped when PanelMgr is null or destroyed,
		// using Unity's object truth test, or when the static DinoPanelData is not set. Every
		// block above throws if its object is missing.
		if( PanelMgr && PaneManager.DinoPanelData ) 
		{
			// Passing true includes inactive children, so buttons in hidden parts of the dino info
			// panel are also given the language image.
			Component[] touchtransformlist2 = PaneManager.DinoPanelData.GetComponentsInChildren(typeof(UIButton),true); // 이름으로 해서 돌리기.
			for(int touchsub_index=0; touchsub_index < touchtransformlist2.Length; touchsub_index++) 
			{
				uiLoadBtn = (UIButton)touchtransformlist2[touchsub_index]; 
				// Buttons are matched by name only. Every button with either name gets the
				// texture, and all other buttons in the panel are left unchanged.
				if( uiLoadBtn.name == "iDinoInfoBg3" )
				{
					uiLoadBtn.renderer.material.mainTexture = TMgr.GetLang( "b" ); 
				}
				else if( uiLoadBtn.name == "iDinoInfoBg4" )
				{
					uiLoadBtn.renderer.material.mainTexture = TMgr.GetLang( "a" ); 
				}
			}
		}						 
		// dinoinfo panel
		
	}
	
	// 텍스쳐 관련 로컬 이미지 //
	
}
