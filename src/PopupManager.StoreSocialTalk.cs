/*
 * Builds and runs several pop-up windows: a store with decoration, facility, food and staff tabs,
 * a social panel, a dinosaur store, an owned-dinosaur scroll, a coin scroll and a tutorial talk
 * bubble. Each Start method clones its prefab field with Instantiate and stores the clone back in
 * that field. It then wires the clone's child UIButtons to handler methods by GameObject name and
 * hides the clone, so the Start call must run before any handler shows or hides that pop-up. Store
 * tab handlers show a scroll and a loading overlay, fill cards through com, then finish setup in a
 * coroutine after 0.1 seconds. Close handlers play sound 1, hide their window and, while the
 * tutorial runs, move the tutorial step back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PopupManager : MonoBehaviour {

	#region 상점
    /// <summary>
    /// Finds child buttons including inactive ones (the true argument). Each button gets this
    /// manager as its invoke target and a value-changed delegate chosen by its GameObject name.
    /// Buttons whose names are not listed get no delegate here.
    /// </summary>
    public void StartStorePopup()
	{
		PopupStore = (Transform)Instantiate (PopupStore);
		
		UIButton btn;
		
		UIButton[] btn1 = PopupStore.GetComponentsInChildren<UIButton>(true);
		
		for(int i = 0 ; i < btn1.Length ; ++i)
		{
			btn = btn1[i];
			
			if(btn)
			{	
				btn.scriptWithMethodToInvoke = this;
				
				switch(btn.name)
				{
				case "PopupCloseBtn"			: btn.SetValueChangedDelegate(delegate { this.SetInvokeSotreClose(); }); break; //창 닫기
				case "PopupDecoBtn"			    : btn.SetValueChangedDelegate(delegate { this.SetInvokeDinoSotreDeco(); }); break; //장식설정창
				case "PopupFacilitiesBtn"		: btn.SetValueChangedDelegate(delegate { this.SetInvokeStoreFacilities(); }); break; //건물설정창
				case "PopupFoodBtn"			    : btn.SetValueChangedDelegate(delegate { this.SetInvokeStoreFood(); }); break; //음식설정창
				case "PopupStaffBtn"			: btn.SetValueChangedDelegate(delegate { this.SetInvokeStoreStaff(); }); break; //직원설정창
				}
			}
		}
		// The clone starts hidden; after this, the close button and the tab handlers only change
		// its active state.
		PopupStore.gameObject.SetActiveRecursively(false);
	}
	#endregion

	public virtual void SetInvokeSotreClose(){
        // Does nothing, not even the sound, when comPanel is set and PaneManager.Panecheck is
        // true, or when com is null. The other close and tab-switch handlers use the same two
        // guards.
        if (comPanel && PaneManager.Panecheck) return;

        if (com == null) return;
		com.SoundPlay(1);

		//창 닫기
		if(PopupStore)
			PopupStore.gameObject.SetActiveRecursively(false);
	}
	
		#region 상점_장식
		/// <summary>
		/// Runs 0.1 seconds after SetInvokeDinoSotreDeco. If the deco scroll was closed in that
		/// time, no scroll setting is applied and IsCheckTextureDeco is not called.
		/// </summary>
		public IEnumerator DoDeco(ScrollData data){
			yield return new WaitForSeconds(0.1f);
			
			if (PopupDecoScroll.gameObject.active == true){
				com.SetDecoScrollSetting (data);
				IsCheckTextureDeco();
			}
		}
		
		/// <summary>
		/// Shows the deco scroll and the loading overlay, then asks com for one card per decoration
		/// id, counting up from 3000. With a count of 3, ids 3000, 3001 and 3002 are requested.
		/// </summary>
		public void SetInvokeDinoSotreDeco(){
			PopupDecoScroll.gameObject.SetActiveRecursively(true);
			
			PopupLoading.gameObject.SetActiveRecursively(true);			

			ScrollData decodata = null;

			decodata = new ScrollData();

			int arrangeObjectCount = scDataTable.GetArrangeInfoDecoCount();

			for(int i = 0; i < arrangeObjectCount; ++i)
			{
				cArrangeObjectInfo arrangeObject = scDataTable.GetArrangeObjectInfo(3000 + i);

				com.FindDecoCard(3000 + i);
			}
			// DoDeco holds its own reference to the new ScrollData, so clearing the local variable
			// on the next line does not affect the coroutine.
			StartCoroutine(DoDeco(decodata));
			decodata = null;
		}
		#endregion
		
		#region 상점_시설
		/// <summary>
		/// Same delayed finish as DoDeco, but for the facility scroll: it only acts if that scroll
		/// is still active after 0.1 seconds.
		/// </summary>
		public IEnumerator DoFac(ScrollData data){
			yield return new WaitForSeconds(0.1f);
			
			if (PopupFacScroll.gameObject.active == true){
				com.SetFacScrollSetting (data);
				IsCheckTextureFac();			
			}
		}
		
		public void SetInvokeStoreFacilities(){
            if (com == null) return;
			PopupFacScroll.gameObject.SetActiveRecursively(true);
			
			PopupLoading.gameObject.SetActiveRecursively(true);
			
			ScrollData facdata = null;
			
			facdata = new ScrollData();
			
			// Facility ids start at 4000, and the count comes from the road count. A count of 2
			// gives ids 4000 and 4001.
			int arrangeObjectCount = scDataTable.GetArrangeInfoRoadCount();
			
			for(int i = 0; i < arrangeObjectCount; ++i)
			{
				cArrangeObjectInfo arrangeObject = scDataTable.GetArrangeObjectInfo(4000 + i);
				
				com.FindFacCard(4000 + i);
			}
			
			StartCoroutine(DoFac(facdata));
			facdata = null;			
		}
		#endregion
		
		#region 상점_음식
		/// <summary>
		/// Same delayed finish as DoDeco, but for the food scroll and its texture check.
		/// </summary>
		public IEnumerator DoFood(ScrollData data){
			yield return new WaitForSeconds(0.1f);
			
			if (PopupFoodScroll.gameObject.active == true){
				com.SetFoodScrollSetting (data);
				IsCheckTextureFood();
			}
		}
		
		public void SetInvokeStoreFood(){
            if (com == null) return;
			PopupFoodScroll.gameObject.SetActiveRecursively(true);
			
			PopupLoading.gameObject.SetActiveRecursively(true);
			
			ScrollData fooddata = null;
			
			fooddata = new ScrollData();
			
			// Food ids start at 2000.
			int arrangeObjectCount = scDataTable.GetArrangeInfoFoodCount();
			
			for(int i = 0; i < arrangeObjectCount; ++i)
			{
				cArrangeObjectInfo arrangeObject = scDataTable.GetArrangeObjectInfo(2000 + i);

				// A food with an owner count below 4 gets a card; at 4 or more its card is
				// deleted. For example, an owner count of 3 shows the card and 4 removes it.
				if (arrangeObject.iOwnerCount < 4)
					com.FindFoodCard(2000 + i);
				else
					com.DeleteFoodCard(2000 + i);
			}
			
			StartCoroutine(DoFood(fooddata));
			fooddata = null;			
		}
		#endregion
		
		#region 상점_직원
		/// <summary>
		/// Only hides the loading overlay after 0.1 seconds. The staff rows are filled
		/// synchronously by SetInvokeStoreStaff before the delay ends.
		/// </summary>
		public IEnumerator DoStaff(){
			yield return new WaitForSeconds(0.1f);
			
			if (PopupLoading.gameObject.active == true){
				PopupLoading.gameObject.SetActiveRecursively(false);
			}
		}

		public void SetInvokeStoreStaff(){
            if (com == null) return;

			PopupStaffScroll.gameObject.SetActiveRecursively(true);
			
			PopupLoading.gameObject.SetActiveRecursively(true);
			// Empties the staff list first, so the loop below rebuilds it from scratch on each
			// opening.
			Stafflist.ClearList(true);
			
			StartCoroutine(DoStaff());
			
			ScrollData staffdata = null;
			
			// One ScrollData object is reused for every staff row, and its fields are overwritten
			// on each pass.
			staffdata = new ScrollData();
			
			int arrangeObjectCount = scDataTable.GetNpcStaffCount();
			
			for(int i = 0; i < arrangeObjectCount; ++i)
			{
				cNpcInfo arrangeObject = scDataTable.GetNpcInfo(100 + i);
				
				// Takes the part of the first front animation texture name before the first
				// underscore; for example, "feedman_walk" gives "feedman". A name with no
				// underscore makes IndexOf return -1, and Substring then throws.
				int ind = arrangeObject.vUseTexture.tx_aniTextureF[0].name.IndexOf("_");
				string txtName =  arrangeObject.vUseTexture.tx_aniTextureF[0].name.Substring(0, ind);
				
				// Only the prefixes feedman and feedgirl set a card texture. Any other prefix
				// keeps the texture left in the reused ScrollData by the previous row.
				if (txtName == "feedman")
					staffdata.cardTexture = TMgr.Get("npc/feedmancard");
				else if (txtName == "feedgirl")
					staffdata.cardTexture = TMgr.Get("npc/feedgirlcard");
				
				staffdata.etcName = arrangeObject.strLocalName;
				
				// Money type 0 marks a coin cost and 1 marks any other wealth type. The cost is
				// copied unchanged in both branches.
				if (arrangeObject.eWealthType == eWealthType.Coin){
					staffdata.etcMoneyType = 0;
					staffdata.etcMoney = arrangeObject.iCost;
				}
				else{
					staffdata.etcMoneyType = 1;
					staffdata.etcMoney = arrangeObject.iCost;
				}
				staffdata.etcCount = 0;
				// Only staff with an owner count of 0 get a row, keyed by their NPC id, 100 + i.
				if (arrangeObject.iOwnerCount == 0)
					com.SetStaffScrollSetting (100 + i, staffdata);
			}
			staffdata = null;			
			
		}
		#endregion
		
	#region 팝업_이웃
    /// <summary>
    /// Wired the same way as the store. Each invite or share button maps to its own handler, and
    /// most of those handlers forward to a HUDMgr call.
    /// </summary>
    public void StartSocialPopup() {
        PopupSocial = (Transform)Instantiate(PopupSocial);

        UIButton btn;

        UIButton[] btn1 = PopupSocial.GetComponentsInChildren<UIButton>(true);

        for (int i = 0; i < btn1.Length; ++i) {
            btn = btn1[i];

            if (btn) {
                btn.scriptWithMethodToInvoke = this;

                switch (btn.name) {
                    case "PopupCloseBtn": btn.SetValueChangedDelegate(delegate { this.SetInvokePopupSocialCloseBtn(); }); break; //창 닫기
                    case "PopupContactBtn": btn.SetValueChangedDelegate(delegate { this.SetInvokePopupSocialKaKaoBtn(); }); break; //친구 초대
                    case "PopupEmailBtn": btn.SetValueChangedDelegate(delegate { this.SetInvokePopupSocialEmailBtn(); }); break; //친구 초대
                    case "PopupFInViteBtn": btn.SetValueChangedDelegate(delegate { this.SetInvokePopupSocialFInViteBtn(); }); break; //친구 초대
                    case "PopupNameLabel": btn.SetValueChangedDelegate(delegate { this.SetInvokePopupSocialNameLabel(); }); break;
                    case "PopupShareFBtn": btn.SetValueChangedDelegate(delegate { this.SetInvokePopupSocialShareFBtn(); }); break;
                    case "PopupSmsBtn": btn.SetValueChangedDelegate(delegate { this.SetInvokePopupSocialSmsBtn(); }); break; //친구 초대
                    case "PopupVisitNBtn": btn.SetValueChangedDelegate(delegate { this.SetInvokePopupSocialVisitNBtn(); }); break;
                    case "PopupNewFriendBtn": btn.SetValueChangedDelegate(delegate { this.SetInvokePopupSocialNewFriendBtn(); }); break;
                    case "PopupQBtn": btn.SetValueChangedDelegate(delegate { this.SetInvokeQ(); }); break;
                }
            }
        }
        PopupSocial.gameObject.SetActiveRecursively(false);
    }

	public virtual void SetInvokePopupSocialCloseBtn(){
        if (comPanel && PaneManager.Panecheck) return;

        if (com == null) return;
		com.SoundPlay(1);
		
		//창 닫기
		if(PopupSocial)
			PopupSocial.gameObject.SetActiveRecursively(false);
		
		// The else pairs with the inner if, so both branches apply only at step 26. With PopupEtc
		// active the step becomes 25, otherwise PrevStep runs. At any other step, nothing changes.
		if (scTutorial.IsStart()){
			int s = scTutorial.GetStep();
			if (s == 26)
			if (PopupEtc.gameObject.active){
				scTutorial.SetStep (25);
			}
			else
				scTutorial.PrevStep ();
		}
	}
	
	public virtual void SetInvokeQ(){
		com.SoundPlay(1);
		HUDMgr.onSetQ();
	}
	
	public virtual void SetInvokePopupSocialKaKaoBtn(){
        if (com == null) return;
        com.SoundPlay(1);
		// 카카오톡 !!!!!!!!!!!!!!!!!!!!!!!!!!
		
		if (HUDMgr)	HUDMgr.onSetKaKao();
	}
	
	public virtual void SetInvokePopupSocialEmailBtn(){
        if (com == null) return;
        com.SoundPlay(1);
		// 이메일 !!!!!!!!!!!!!!!!!!!!!!!!!!
		if (HUDMgr)	HUDMgr.onSetEmail();
	}
	
	/// <summary>
	/// If HUDMgr reports no Facebook login, this sets bFBLogIn, puts the localized "fblogin" text
	/// into the confirm dialog's CLabel and opens that dialog instead of sending the request.
	/// Otherwise onSetRequest is called. Without HUDMgr, only the sound plays.
	/// </summary>
	public virtual void SetInvokePopupSocialFInViteBtn(){
        if (com == null) return;
        com.SoundPlay(1);
		// 페이스북 초대하기!!!!!!!!!!!!!!!!!!!!!!!!!!
		if (HUDMgr)
			if (HUDMgr.onGetCheckFBLogin() == false){
				bFBLogIn = true;
				Transform LabelTransform =  PopupConform.FindChild("CLabel");
				
				var lb = LabelTransform.GetComponent ("SpriteText");
				
				(lb as SpriteText).Text = scMultiLanguage.GetV ("fblogin");
				
				SetConformDialogOpen();
			}
			else
				HUDMgr.onSetRequest();
	}
	
	public virtual void SetInvokePopupSocialNameLabel(){
        if (com == null) return;
        com.SoundPlay(1);
	}
	
	/// <summary>
	/// Same login check as the invite button; a logged-in user goes on to onSetWall instead of
	/// onSetRequest.
	/// </summary>
	public virtual void SetInvokePopupSocialShareFBtn(){
        if (com == null) return;
        com.SoundPlay(1);
		// 페이스북 월!!!!!!!!!!!!!!!!!!!!!!!!!!
		if (HUDMgr)
			if (HUDMgr.onGetCheckFBLogin() == false){
				bFBLogIn = true;
				Transform LabelTransform =  PopupConform.FindChild("CLabel");
				
				var lb = LabelTransform.GetComponent ("SpriteText");
				
				(lb as SpriteText).Text = scMultiLanguage.GetV ("fblogin");
				
				SetConformDialogOpen();
			}
			else
				HUDMgr.onSetWall();
	}
	
	public virtual void SetInvokePopupSocialSmsBtn(){
        if (com == null) return;
        com.SoundPlay(1);
		// sms 초대 !!!!!!!!!!!!!!!!!!!!!!!!!!
		if (HUDMgr)	HUDMgr.onSetSms();
	}
	
	/// <summary>
	/// Clears the neighbor list, sets the scroll's PopupSocialBtn texture to the localized
	/// "friendto" image and shows the scroll before asking HUDMgr for friends. SetSocial adds rows
	/// only while this scroll is active, so it has to be shown first.
	/// </summary>
	public virtual void SetInvokePopupSocialVisitNBtn(){
        if (com == null) return;
        com.SoundPlay(1);
		// 이웃방문 하기!!!!!!!!!!!!!!!!!!!!!!!!!!
		// 모두 초기화 하고 다시 셋팅 시켜주기
		sNeighborlist.ClearList(true);
		
		var button = PopupNeighborScroll.FindChild ("PopupSocialBtn").GetComponent ("UIButton");
		(button as UIButton).renderer.material.mainTexture = TMgr.GetLang ("friendto");
		
		PopupNeighborScroll.gameObject.SetActiveRecursively(true);
		
		HUDMgr.onGetFriends();
		
	}
	
	/// <summary>
	/// Same as the visit button but with the "battleto" texture.
	/// </summary>
	public virtual void SetInvokePopupSocialNewFriendBtn(){
        if (com == null) return;
        com.SoundPlay(1);
		// new 친구 배틀하기 !!!!!!!!!!!!!!!!!!!!!!!!!!
		sNeighborlist.ClearList(true);
		var button = PopupNeighborScroll.FindChild ("PopupSocialBtn").GetComponent ("UIButton");
		(button as UIButton).renderer.material.mainTexture = TMgr.GetLang ("battleto");
		
		
		PopupNeighborScroll.gameObject.SetActiveRecursively(true);
		
		HUDMgr.onGetFriends();
		
		// Advances the tutorial only at step 26. The new-friend flag is set whether or not the
		// tutorial is running.
		if (scTutorial.IsStart() && scTutorial.GetStep() == 26)	scTutorial.NextStep ();
		
		scTutorial.m_bNewFriend = true;			
	}
	
	/// <summary>
	/// Ignores both arguments and returns the park's stored Facebook id, so IsCheckMyId keeps
	/// retrying until that field is not -1.
	/// </summary>
	public virtual long GetMySocialServerId( string iType, string Myid ) {
		return sGameDB.mydb.park.iFacebookId;
	}
	
	/// <summary>
	/// Parses id as a long to look up the friends table; a non-numeric id makes long.Parse throw. A
	/// missing entry, or one that is not an FBInfo, gives -1; otherwise the friend's park id is
	/// returned.
	/// </summary>
	public virtual long CheckFriends( string iType  , string id ){
		var ip = sGameDB.mydb.facebook.friends[long.Parse(id)] as sGameDB.FBInfo;
        return ip == null ? -1 : ip.iParkId;
	}
	
	/// <summary>
	/// Splits "name:id" at the first colon, so "Ann:123" gives id "123", and starts the id check
	/// with the part after the colon.
	/// </summary>
	public virtual void SetSocialScroll( string strInfo) {
        var ind = strInfo.IndexOf(":");
        string strName = strInfo.Substring(0, ind);
        string id = strInfo.Substring(ind + 1);
        var serverId = GetMySocialServerId("FB", id);

		IsCheckMyId(id);
	}

	/// <summary>
	/// While the server id is -1, this schedules itself again through sTimer with a delay of 1000.
	/// Once the id differs, it builds the neighbor list.
	/// </summary>
	public virtual void IsCheckMyId(string MyId){
		long serverId = GetMySocialServerId ("FB", MyId);
		
		if (serverId != -1)
			SetSocial (serverId);
		else{
			i++;
			// The lambda captures MyId, so each retry checks the same id that started the chain.
			sTimer.SetDelay (1000, new ArgCallback(new UnityScript.Lang.Array(this), arg => IsCheckMyId(MyId)));
		}
	}
	
	public virtual void SetSocial(long serverId){
		ScrollData scdata = null;			
		scdata = new ScrollData();
		
		sGameDB.FBInfo fbinfo;
		
		Hashtable val = sGameDB.mydb.facebook.friends;
		
		List<sGameDB.FBInfo> arrayObject = new List<sGameDB.FBInfo>();
		
		// Keeps only friends whose park id is not -1, which are the ones CheckFriends would
		// resolve.
		foreach (DictionaryEntry ie in val)
		{
			fbinfo = ie.Value as sGameDB.FBInfo;
			
			if( fbinfo.iParkId != -1 )
				arrayObject.Add(fbinfo);
			
		}
		
		// Orders friends by name using string.CompareTo, which compares with the current culture.
		arrayObject.Sort( delegate( sGameDB.FBInfo a, sGameDB.FBInfo b ){ return a.sName.CompareTo(b.sName); } );
		
		// Two fixed entries always come first, ahead of the sorted friends. Every entry is a
		// "name:id" string; a friend named Ann with id 42 gives "Ann:42".
		List<string> arr = new List<string>();
		arr.Add("Snowman:11111");
		arr.Add("Random:222222");
		for(int ry = 0; ry < arrayObject.Count; ++ry)
		{			
			fbinfo = arrayObject[ry];
			arr.Add(fbinfo.sName + ":" + fbinfo.iFacebookId);
		}
		
		// The list is cleared even when the scroll is hidden, but rows are added only while it is
		// active.
		sNeighborlist.ClearList(true);
		
		if (!PopupNeighborScroll.gameObject.active)
			return;

        // The row index is the position in arr, so the two fixed entries take rows 0 and 1 and
        // friends start at row 2.
        for (int en = 0; en < arr.Count; en++) {
			
			string s = arr[en];
			
			if (!string.IsNullOrEmpty(s)) {
				int ind = s.IndexOf(":");
				string strName = s.Substring(0, ind);
				// scdata is shared across rows. Only its name and its zeroed money fields are set,
				// and the id is passed as a separate argument.
				scdata.etcName = strName;
				string id = s.Substring(ind+1);
				
				scdata.etcMoneyType = 0;
				scdata.etcMoney = 0;
				
				com.SetNeighborScrollSetting(en, scdata, id);
				
			}
		}
		
		scdata = null;			
	}
	#endregion
	#region 팝업_공룡 상점
	/// <summary>
	/// Also caches the child "Scroll List" UIScrollList in DinoStorelist. The coin and star buttons
	/// are matched but get no delegate, and com.Test runs before the clone is hidden.
	/// </summary>
	public virtual void StartDinoSrollPopup(){
		PopupDinoScroll = (Transform)Instantiate (PopupDinoScroll);
		
		Transform LabelTransform1 =  PopupDinoScroll.FindChild("Scroll List");
		
		DinoStorelist = LabelTransform1.GetComponent ("UIScrollList") as UIScrollList;
		
		UIButton btn;
		
		Component[] btn1 =  PopupDinoScroll.GetComponentsInChildren(typeof(UIButton),true);
		
		for(int i = 0 ; i < btn1.Length ; ++i)
		{
			btn = btn1[i] as UIButton;
			
			if(btn)
			{	
				btn.scriptWithMethodToInvoke = this;
				
				switch(btn.name)
				{
				case "PopupCloseBtn"			: btn.SetValueChangedDelegate(delegate { this.SetInvokePopupScrollDinoStoreCloseBtn(); }); break; //창 닫기
				case "PopupScrollCoinBtn" 		: break;
				case "PopupScrollStarBtn" 		: break;
				case "PopupDinoOwnerBtn"		: btn.SetValueChangedDelegate(delegate { this.SetInvokePopupScrollDinoStoreOwnerBtn(); }); break; //공룡 탭 보유 공룡
				}
			}
		}

        com.Test();
		
		PopupDinoScroll.gameObject.SetActiveRecursively(false);
	}
	
	public virtual void SetInvokePopupScrollDinoStoreCloseBtn(){
        if (comPanel && PaneManager.Panecheck) return;

        if (com == null) return;
		com.SoundPlay(1);
		
		//창 닫기
		if(PopupDinoScroll){
			com.Test();
			PopupDinoScroll.gameObject.SetActiveRecursively(false);
		}
		
		// At tutorial steps 4, 10, 15 and 41, closing moves the step back by two when the sub
		// quest scroll is open and by one otherwise. For example, at step 10 with that scroll
		// open, the step becomes 8.
		if (scTutorial.IsStart()){
			int s = scTutorial.GetStep();
			
			if (s == 4){
				
				if (PopupSubQuestScroll.gameObject.active){
					scTutorial.SetStep (2);
				}
				else
					scTutorial.PrevStep ();
				
			}else if (s == 10){
				if (PopupSubQuestScroll.gameObject.active){
					scTutorial.SetStep (8);
				}
				else
					scTutorial.PrevStep ();
			}else if (s == 15){
				if (PopupSubQuestScroll.gameObject.active){
					scTutorial.SetStep (13);
				}
				else
					scTutorial.PrevStep ();
			}else if (s == 41){
				if (PopupSubQuestScroll.gameObject.active){
					scTutorial.SetStep (39);
				}
				else
					scTutorial.PrevStep ();
			}
		}
	}
	
	/// <summary>
	/// Switches from the store to the owned-dinosaur scroll. It hides the store, starts DoDino(1)
	/// and shows the owned scroll; when bIncubator is set, it also hides that scroll's own
	/// PopupDinoOwnerBtn.
	/// </summary>
	public virtual void SetInvokePopupScrollDinoStoreOwnerBtn(){
        if (comPanel && PaneManager.Panecheck) return;

        if (com == null) return;
		com.SoundPlay(1);
		
		//창 닫기
		if(PopupDinoScroll){
			com.Test();
			PopupDinoScroll.gameObject.SetActiveRecursively(false);
		}
		if(PopupMyDinoScroll){
			StartCoroutine(DoDino(1));
			PopupMyDinoScroll.gameObject.SetActiveRecursively(true);
			
			if (bIncubator){
				Transform wMyTransform =  PopupMyDinoScroll.FindChild("PopupDinoOwnerBtn");
				wMyTransform.gameObject.SetActiveRecursively(false);
			}
		}
		
		if (scTutorial.IsStart()){
			int s = scTutorial.GetStep();
			
			// Tutorial steps 4, 9 and 10 turn the guide arrow off while the owned list is open.
			if (s == 4 || s == 9 || s == 10){
				scTutorial.m_bArrow = false;
			}
		}

	}
	#endregion
	
	#region 팝업_나의 스크롤 팝업
	/// <summary>
	/// Mirrors StartDinoSrollPopup for the owned list, caching its UIScrollList in DinoMylist and
	/// routing its owner button back to the store.
	/// </summary>
	public virtual void StartMyDinoSrollPopup(){
		PopupMyDinoScroll = (Transform)Instantiate (PopupMyDinoScroll);
		
		Transform LabelTransform1 =  PopupMyDinoScroll.FindChild("Scroll List");
		
		DinoMylist = LabelTransform1.GetComponent ("UIScrollList") as UIScrollList;
		
		UIButton btn;
		
		Component[] btn1 =  PopupMyDinoScroll.GetComponentsInChildren(typeof(UIButton),true);
		
		for(int i = 0 ; i < btn1.Length ; ++i)
		{
			btn = btn1[i] as UIButton;
			
			if(btn)
			{	
				btn.scriptWithMethodToInvoke = this;
				
				switch(btn.name)
				{
				case "PopupCloseBtn"			: btn.SetValueChangedDelegate(delegate { this.SetInvokePopupScrollMyDinoCloseBtn(); }); break; //창 닫기
				case "PopupScrollCoinBtn" 		: break;
				case "PopupScrollStarBtn" 		: break;
				case "PopupDinoOwnerBtn"		: btn.SetValueChangedDelegate(delegate { this.SetInvokePopupScrollMyDinoOwnerBtn(); }); break; //공룡 탭 보유 공룡 여부확인
				}
			}
		}
		
		PopupMyDinoScroll.gameObject.SetActiveRecursively(false);
	}
	
	public virtual void SetInvokePopupScrollMyDinoCloseBtn(){
        if (comPanel && PaneManager.Panecheck) return;

        if (com == null) return;
		com.SoundPlay(1);
		
		//창 닫기
		if(PopupMyDinoScroll)
			PopupMyDinoScroll.gameObject.SetActiveRecursively(false);
		if (scTutorial.IsStart()){
			int s = scTutorial.GetStep();
			
			// Steps 4, 10 and 44 restore the arrow and go back one step, then return early. Step
			// 32 restores the arrow and moves to 33 when scBattleMgr has a selection, otherwise it
			// goes back one step.
			if (s == 4 || s == 10 || s == 44){
				scTutorial.m_bArrow = true;
				scTutorial.PrevStep ();
				return;
			}
			else if (s == 32){
				scTutorial.m_bArrow = true;
				if (scBattleMgr.m_bSelect){
					scTutorial.SetStep (33);
				}
				else
					scTutorial.PrevStep ();
			}
		}
	}
	
	
	/// <summary>
	/// The reverse of the store's owner button: it shows the store, starts DoDino(0) and hides the
	/// owned scroll.
	/// </summary>
	public virtual void SetInvokePopupScrollMyDinoOwnerBtn(){
        if (comPanel && PaneManager.Panecheck) return;

        if (com == null) return;
		com.SoundPlay(1);
		
		if(PopupDinoScroll){
			PopupDinoScroll.gameObject.SetActiveRecursively(true);
			StartCoroutine(DoDino(0));
		}
		if(PopupMyDinoScroll)
			PopupMyDinoScroll.gameObject.SetActiveRecursively(false);
		if (scTutorial.IsStart()){
			int s = scTutorial.GetStep();
			
			// Steps 4 and 10 only restore the arrow. Step 3 moves to 4 and step 9 moves to 10, so
			// the tutorial continues from the store view.
			if (s == 4 || s == 10){
				scTutorial.m_bArrow = true;
			}
			else if (s == 3){
				scTutorial.SetStep (4);
			}
			else if (s == 9){
				scTutorial.SetStep (10);
			}
		}
		
	}
	#endregion
	
	#region 팝업_ 코인 스크롤 팝업
	/// <summary>
	/// Caches the scroll in Coinlist; only the close button gets a delegate.
	/// </summary>
	public virtual void StartCoinScrollPopup(){
		PopupCoinScroll = (Transform)Instantiate (PopupCoinScroll);
		
		Transform LabelTransform1 =  PopupCoinScroll.FindChild("Scroll List");
		
		Coinlist = LabelTransform1.GetComponent ("UIScrollList") as UIScrollList;
		
		UIButton btn;
		
		Component[] btn1 =  PopupCoinScroll.GetComponentsInChildren(typeof(UIButton),true);
		
		for(int i = 0 ; i < btn1.Length ; ++i)
		{
			btn = btn1[i] as UIButton;
			
			if(btn)
			{	
				btn.scriptWithMethodToInvoke = this;
				
				switch(btn.name)
				{
				case "PopupCloseBtn"			: btn.SetValueChangedDelegate(delegate { this.SetInvokePopupScrollCoinCloseBtn(); }); break; //창 닫기
				case "PopupScrollCoinBtn" 		: break;
				case "PopupScrollStarBtn" 		: break;
				}
			}
		}
		
		PopupCoinScroll.gameObject.SetActiveRecursively(false);
	}
	
	
	
	public virtual void SetInvokePopupScrollCoinCloseBtn(){
        if (comPanel && PaneManager.Panecheck) return;

        if (com == null) return;
		com.SoundPlay(1);
		
		//창 닫기
		if(PopupCoinScroll)
			PopupCoinScroll.gameObject.SetActiveRecursively(false);
	}
	#endregion
	
	
	#region 팝업_Talk
	/// <summary>
	/// The CBg, Dino and TalkBG buttons all route to the same handler, so a tap on any of them
	/// advances the tutorial.
	/// </summary>
	public virtual void StartPopupTalk()
	{
		PopupTalk = (Transform)Instantiate (PopupTalk);
		
		UIButton btn;
		
		Component[] btn1 = PopupTalk.GetComponentsInChildren(typeof(UIButton),true);
		
		for(int i = 0 ; i < btn1.Length ; ++i)
		{
			btn = btn1[i] as UIButton;
			
			if(btn)
			{	
				btn.scriptWithMethodToInvoke = this;
				
				switch(btn.name)
				{
				case "CBg" 			: btn.SetValueChangedDelegate(delegate { this.SetInvokePopupTalkBtn(); }); break;
				case "Dino" 		: btn.SetValueChangedDelegate(delegate { this.SetInvokePopupTalkBtn(); }); break;
				case "TalkBG" 		: btn.SetValueChangedDelegate(delegate { this.SetInvokePopupTalkBtn(); }); break;
				}
			}
		}
		
		PopupTalk.gameObject.SetActiveRecursively(false);
	}
	
	public virtual void SetInvokePopupTalkBtn()
	{
		// Hides the tutorial pop-up first, then advances one step.
		scTutorial.HidePopup();
		scTutorial.NextStep ();
	}
	#endregion	
}
