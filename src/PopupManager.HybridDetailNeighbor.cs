/*
 * Drives the three-page hybrid detail popup, plus the setup of the neighbor scroll popup and the
 * shared confirm popup. Each page is one hybrid slot, and sGameDB.GetHybridTime(page) gives its
 * state: -1 means the slot is not yet opened, 0 means idle, a time later than sGameDB.GetTime()
 * means a hybrid is running, and an earlier time means it is finished. Setreset draws the page for
 * that state, and SetInvokePopupDetailHybridResultbtn acts on the same four states. iCurrentPage
 * and iSelectHybrid are kept equal by the page buttons. StartNeighborScrollPopup and
 * StartConformPopup swap their prefab fields for live instances, so they must run before any
 * method here that reads PopupNeighborScroll or PopupConform.
 */
using UnityEngine;
using System.Collections;

public partial class PopupManager :MonoBehaviour{
	
	/// <summary>
	/// Opens the scroll list for picking the left card. In the tutorial, step 15 moves forward, and
	/// steps 17 or 19 go back to 16 so the left pick is made again.
	/// </summary>
	public virtual void SetInvokePopupDetailHybridLeftbtn()
	{
		com.SoundPlay(1);		
		
		PopupHybridScroll.gameObject.SetActiveRecursively(true);
		StartCoroutine(DoLHyDino());
		
		if( scTutorial.IsStart() )
		{
			int iStep = scTutorial.GetStep();
			if(iStep == 15)scTutorial.NextStep();
			else if(iStep == 17 || iStep == 19)scTutorial.SetStep(16);
		}
		
		
		
	}
	/// <summary>
	/// Shows the loading popup and waits 0.1 s, so the overlay can appear before the right-side
	/// scroll setting is applied in a later frame.
	/// </summary>
	public virtual IEnumerator DoRHyDino()
	{
		PopupLoading.gameObject.SetActiveRecursively(true);
		yield return new WaitForSeconds(0.1f);
		// The scroll may have been closed during the wait, so the setting is applied only while it
		// is still active.
		if(PopupHybridScroll.gameObject.active == true)
		{
				com.SetHybridScrollSetting(1);//right rt			
					
		}
		if(PopupLoading.gameObject.active == true)PopupLoading.gameObject.SetActiveRecursively(false);
		
	}
	/// <summary>
	/// Opens the right-side picker only once a left card is chosen. A left index of 0 counts as
	/// nothing chosen and shows the left-check popup instead.
	/// </summary>
	public virtual void SetInvokePopupDetailHybridRightbtn()
	{
		com.SoundPlay(1);//left right input btn
		
		if( com.iLeftSelectDinoIndex == 0 )
		{
			SetLeftCheckVisible();
			
		}
		else
		{
			PopupHybridScroll.gameObject.SetActiveRecursively(true);			
			StartCoroutine(DoRHyDino());
			if( scTutorial.IsStart() )
			{
				int iStep = scTutorial.GetStep();
				// Step 17 advances to the next step, and step 19 goes back to 18 so the right pick
				// is made again.
				if(iStep == 17)scTutorial.NextStep();
				else if(iStep == 19)scTutorial.SetStep(18);
			}
					
			
		}
		
	}
	/// <summary>
	/// Turns the result card group (CHybrid) on or off.
	/// </summary>
	public virtual void SetHybridResultHide(bool b)
	{
		
		Transform tt = PopupHybridDetail.FindChild("CHybrid");
		tt.gameObject.SetActiveRecursively(b);
		
		// The order matters when hiding. The whole CHybrid subtree is switched off first, and only
		// then is DinoBliendImageC switched back on with the alpha background texture. Doing it
		// the other way round would switch the image off again.
		if(!b)
		{
			UIButton ba= (UIButton)tt.FindChild("DinoBliendImageC").GetComponent("UIButton");			
			tt.FindChild("DinoBliendImageC").gameObject.SetActiveRecursively(true);
			ba.renderer.material.mainTexture = TMgr.Get("Popup2/popupAlphabg");
		}		
		
	}
	public virtual void SetInvokePopupDetailHybridResultbtn()
	{
		
		iSelectHybrid = iCurrentPage;	// the confirm's Yes and the placing of the result (HybridEnd) read the slot from iSelectHybrid
		// The slot time picks which of the four branches below runs. Each branch returns or ends
		// the method, so only one acts per click.
		long  iTempTime = sGameDB.GetHybridTime(iCurrentPage);
		
		if( iTempTime == -1 )//hybrid slot 중 비었는지 체크해봐야함 그래서 법기록확정 처리메소드 빼옴
		{									
				// Slot count is compared against the page index. For example, with a count of 1,
				// page 1 opens the purchase confirm (1 < 1 is false), while page 2 shows incubator
				// check popup 2.
				if( sGameDB.GetHybridSlotCount() < iCurrentPage )//비어있으면 확정창 돈체크
				{
						SetIncubatorCheckVisible(2);
						return;
				}
			
			
				Transform tt = PopupConform.FindChild("CLabel");
				SpriteText ss = (SpriteText)tt.GetComponent("SpriteText");
				
				// Page 0 shows a cost of 0 coin, and pages 1 and 2 show 300 star. Only the label
				// text differs here, and SetHyBridCoinCheck handles the rest.
				if( iCurrentPage == 0 )
					ss.Text = scMultiLanguage.GetV("hybrid1")+"\n"+scMultiLanguage.GetV("combat1")+" 0 "+scMultiLanguage.GetV("coin");
				else
					ss.Text = scMultiLanguage.GetV("hybrid1")+"\n"+scMultiLanguage.GetV("combat1")+" 300 "+scMultiLanguage.GetV("star");
				SetHyBridCoinCheck();
				
				return;
		}
		
		// The slot is idle. A hybrid is started from the current left/right picks.
		if( iTempTime == 0 )
		{
			
				int find = com.CheckHybrid();
					
					// The money check runs before the find >= 0 test. Without enough money, the
					// charge dialog opens (if PopupCharge is set) whatever find is. With enough
					// money but find < 0, nothing happens.
					if( !com.GetCheckMoney(15,find) )
					{
					
						if(PopupCharge)SetChargeDialogOpen();					
					
					}else if( find >= 0 )
					{
					
							
							cHybrid hy = scDataTable.GetHybrid(find);
							
							cArrangeObjectInfo aiF = scDataTable.GetArrangeObjectInfo(hy.C);
							
							// If the result type (hy.C) is already owned, the confirm popup is
							// shown and the slot is not started.
							if( aiF != null && aiF.iOwnerCount > 0) // 하이브리드 결과 생성 check 이미 있는 공룡일때
							{
									
									SetComformVisible();
									return;
									
							}else
							{
									
							
									UIButton Cb= (UIButton)PopupHybridDetail.FindChild("PopupLove").GetComponent("UIButton");																		
									Cb.renderer.enabled = true;
									
									UIButton Cb1=(UIButton)PopupHybridDetail.FindChild("PopupLove2").GetComponent("UIButton");						
									Cb1.renderer.enabled = true;									
									
									
									// Switches the page to its running look: both love images on,
									// result card hidden, both source groups off, timer label
									// shown, buy label hidden. This matches what Setreset draws
									// for a running slot.
									SetImage(2,0,2);
									
									SetHybridResultHide(false);
									
									Transform ii = PopupHybridDetail.FindChild("AHybrid");
									ii.gameObject.SetActiveRecursively(false);
									
									Transform ii1 = PopupHybridDetail.FindChild("BHybrid");
									ii1.gameObject.SetActiveRecursively(false);
									
									//이펙트
									SetAni(0);
							
									SpriteText ss = (SpriteText)PopupHybridDetail.FindChild("PopupTimeLabel").GetComponent("SpriteText");
									ss.renderer.enabled = true;
									
									
									// The hybrid record stores table indexes for both parents.
									// They are mapped to placed map objects here, and their item
									// ids are what HybridStart records.
									cArrangeObject macho1 = scGameModel.GetArrangeObjByTableIndex( hy.A );
									cArrangeObject macho2 = scGameModel.GetArrangeObjByTableIndex( hy.B );
									
									
									SpriteText ss2 = (SpriteText)PopupHybridDetail.FindChild("PopupBuyLabel").GetComponent("SpriteText");
									ss2.renderer.enabled = false;
									
									
									
									sGameDB.HybridStart(iCurrentPage,macho1.iItemId,macho2.iItemId);
									
						}
					}


			return;
		}
		
		// The slot is still running because its end time is later than now, so only the confirm
		// dialog with hybrid text set 2 is shown.
		if( iTempTime > 0 && ((long)0 < (iTempTime- sGameDB.GetTime()) ) )
		{
				
				
				//확정창 간다
				SetHybridConformText(2,0,0);
				SetConformDialogOpen();
				
				return;

		}
		
		// The slot is finished. The result is placed on the map, and the slot's flag is cleared.
		if( iTempTime > 0 && iTempTime < sGameDB.GetTime())
		{
			
				int iHybridTypeId = sGameDB.GetHybridTypeId(iCurrentPage);
				
				// A type id of -1 skips both the staff check and the placement, but the flag clear
				// and popup close below still run.
				if(iHybridTypeId != -1 )
				{

					int iDinoAll =  sGameDB.mydb.park.iDinoCount;
					
					int iStaffOwned= 0;
					cNpcInfo cNi;
					
					// Adds up owned staff across NPC info ids 100 up to 100 + GetNpcStaffCount() -
					// 1. Only positive owner counts add to the total.
					for( int nni = 0 ; nni < scDataTable.GetNpcStaffCount();nni+=1 )
					{
					
						cNi = scDataTable.GetNpcInfo( 100+nni );
						if( cNi.iOwnerCount > 0 )iStaffOwned += cNi.iOwnerCount;
					}
					
						// One staff is required per ten dinos, using integer division. For
						// example, 25 dinos need 2 staff, so owning 1 shows limit popup 5 and the
						// placement stops.
						int iStaffNeeded = iDinoAll/10;								
					
					if( iStaffNeeded > iStaffOwned )
					{
						SetLimitComformVisible(5);
						return;
					}
					
					
					// If ArrangeObjCreate fails, the map-empty popup is shown and the method
					// returns before the slot's flag is cleared, so the finished result stays
					// collectable.
					if( !comMapObj.ArrangeObjCreate(iHybridTypeId))
					{
						
						SetMapEmptyVisible();
						return;
						
					}
				}
						
					SetImage(2,0,1);
					// Clears the per-slot flag for this page. Only pages 0, 1 and 2 have a flag.
					if( iCurrentPage == 0 )bHybridOne  = false;
					else if(iCurrentPage == 1)bHybridTwo = false;
					else if(iCurrentPage == 2)bHybridThree= false;
					
					SetAllPopupVisible(false);
					
					
					if( scTutorial.IsStart() )
					{
						int iStep = scTutorial.GetStep();
						if(iStep == 22 || iStep == 20)scTutorial.HideArrowDown();
					}
				
				
				
		}






	}
	/// <summary>
	/// Resets the PopupLove2 image to full scale and full opacity, then raises bHStart.
	/// </summary>
	public virtual void SetAni(int iType)
	{
		
		Transform ii3 = PopupHybridDetail.FindChild("PopupLove2");
		ii3.localScale = new Vector3(1,1 ,1);
		float iItemalpha31 = 1;           
		Color temp13 = ii3.renderer.material.color;
		temp13.a = iItemalpha31;
		ii3.renderer.material.color = temp13;
		
		bHStart = true;
	
	}
	public virtual void BeginHybrid()
	{
		
	}
	/// <summary>
	/// Shows both source card groups and puts the question card texture on all three cards. Both
	/// love images are hidden.
	/// </summary>
	public virtual void SetBuyUI()
	{
		
		Transform ii = null;
		Transform ii1 = null;
		Transform ii2 = null;
		
		UIButton Cb = null;
		UIButton Cb1 = null;
		UIButton Cb2 = null;
		
		UIButton Cb3 = null;
		
		
		{
			
				ii = PopupHybridDetail.FindChild("AHybrid");
				ii.gameObject.SetActiveRecursively(true);
				
				Cb = (UIButton)ii.FindChild("DinoBliendImageA").GetComponent("UIButton");
				Cb.renderer.material.mainTexture = TMgr.Get("Battle/card_quest");
				
				
				ii1 = PopupHybridDetail.FindChild("BHybrid");
				ii1.gameObject.SetActiveRecursively(true);
				
				Cb1 = (UIButton)ii1.FindChild("DinoBliendImageB").GetComponent("UIButton");
				Cb1.renderer.material.mainTexture = TMgr.Get("Battle/card_quest");
				
					ii2 = PopupHybridDetail.FindChild("CHybrid");
					Cb2 =  (UIButton)ii2.FindChild("DinoBliendImageC").GetComponent("UIButton");		
					Cb2.renderer.material.mainTexture = TMgr.Get("Battle/card_quest");
					
					Cb3= (UIButton)PopupHybridDetail.FindChild("PopupLove").GetComponent("UIButton");						
					Cb3.renderer.enabled = false;
					
					Cb3  = (UIButton)PopupHybridDetail.FindChild("PopupLove2").GetComponent("UIButton");						
					Cb3.renderer.enabled = false;
					
										
		}
		
			
	}

	
	/// <summary>
	/// Rebuilds the current page from its slot state, using the same four time cases as the result
	/// button. Both dino selections are cleared first, and the buy label is hidden in every state.
	/// </summary>
	public virtual void Setreset()
	{
		
			long  iTempTime = sGameDB.GetHybridTime(iCurrentPage);		
			
		
		com.iLeftSelectDinoIndex = 0;
		com.iRightSelectDinoIndex = 0;
		
		Transform ii = null;
		Transform ii1 = null;
		Transform ii2 = null;
		
		UIButton Cb = null;
		UIButton Cb1 = null;
		UIButton Cb2 = null;
		
		UIButton Cb3 = null;
		UIButton Cb4 = null;
		UIButton Cb5 = null;
		
		
		SpriteText ss3 = null;
		
		SpriteText ss4 = (SpriteText)PopupHybridDetail.FindChild("PopupBuyLabel").GetComponent("SpriteText");
		ss4.renderer.enabled = false;
		
		// Not opened: only the result group is shown with a question card, PopupLove is on, and
		// the timer is off.
		if( iTempTime == -1 )
		{
			//not yet
			ii = PopupHybridDetail.FindChild("AHybrid");
			ii.gameObject.SetActiveRecursively(false);
			
			ii1 = PopupHybridDetail.FindChild("BHybrid");
			ii1.gameObject.SetActiveRecursively(false);
			
			ii2 = PopupHybridDetail.FindChild("CHybrid");
			ii2.gameObject.SetActiveRecursively(true);
			
			Cb2 =  (UIButton)ii2.FindChild("DinoBliendImageC").GetComponent("UIButton");							
			Cb2.renderer.material.mainTexture = TMgr.Get("Battle/card_quest");
			Cb2.renderer.enabled = true;
			
			ss3 = (SpriteText)PopupHybridDetail.FindChild("PopupTimeLabel").GetComponent("SpriteText");			
			ss3.renderer.enabled = false;
			
			Cb4 = (UIButton)PopupHybridDetail.FindChild("PopupLove").GetComponent("UIButton");						
			Cb4.renderer.enabled = true;
			
			Cb5  = (UIButton)PopupHybridDetail.FindChild("PopupLove2").GetComponent("UIButton");						
			Cb5.renderer.enabled = false;
			
			
			
			SetImage(2,0,0);
			
			
			
			
			
			
		}else if(iTempTime == 0)
		{
			// Idle: all three card groups show question cards, and the timer and both love images
			// are off, ready for new picks.
			ii = PopupHybridDetail.FindChild("AHybrid");
			ii.gameObject.SetActiveRecursively(true);
			Cb =  (UIButton)ii.FindChild("DinoBliendImageA").GetComponent("UIButton");
			Cb.renderer.material.mainTexture = TMgr.Get("Battle/card_quest");
			
			
			ii1 = PopupHybridDetail.FindChild("BHybrid");
			ii1.gameObject.SetActiveRecursively(true);
			Cb1 =  (UIButton)ii1.FindChild("DinoBliendImageB").GetComponent("UIButton");
			Cb1.renderer.material.mainTexture = TMgr.Get("Battle/card_quest");
			
			
			ii2 = PopupHybridDetail.FindChild("CHybrid");
			ii2.gameObject.SetActiveRecursively(true);
			Cb2 =  (UIButton)ii2.FindChild("DinoBliendImageC").GetComponent("UIButton");		
			Cb2.renderer.material.mainTexture = TMgr.Get("Battle/card_quest");
			Cb2.renderer.enabled = true;
			
			ss3 = (SpriteText)PopupHybridDetail.FindChild("PopupTimeLabel").GetComponent("SpriteText");			
			ss3.renderer.enabled = false;
			
			
			
			Cb4 = (UIButton)PopupHybridDetail.FindChild("PopupLove").GetComponent("UIButton");						
			Cb4.renderer.enabled = false;
			Cb5  = (UIButton)PopupHybridDetail.FindChild("PopupLove2").GetComponent("UIButton");						
			Cb5.renderer.enabled = false;
			
			
			
			com.iLeftSelectDinoIndex = 0;
			com.iRightSelectDinoIndex = 0;
			
		}else if( iTempTime > 0 && (long)0 < (iTempTime - sGameDB.GetTime()))
		{
			
			
			// Running: the source groups are off, and the result image, PopupLove and the timer
			// are shown.
			ii = PopupHybridDetail.FindChild("AHybrid");
			ii.gameObject.SetActiveRecursively(false);
			ii1 = PopupHybridDetail.FindChild("BHybrid");
			ii1.gameObject.SetActiveRecursively(false);
			ii2 = PopupHybridDetail.FindChild("CHybrid");			
			Cb2 =  (UIButton)ii2.FindChild("DinoBliendImageC").GetComponent("UIButton");						
			Cb2.renderer.enabled = true;			
			
			Cb4 = (UIButton)PopupHybridDetail.FindChild("PopupLove").GetComponent("UIButton");						
			Cb4.renderer.enabled = true;
			
			Cb5  = (UIButton)PopupHybridDetail.FindChild("PopupLove2").GetComponent("UIButton");						
			Cb5.renderer.enabled = false;
			
			ss3 = (SpriteText)PopupHybridDetail.FindChild("PopupTimeLabel").GetComponent("SpriteText");			
			ss3.renderer.enabled = true;
			
			
			
		
		
			 SetHybridResultHide(false);
			SetImage(2,0,2);										
			
			
		}else if( iTempTime > 0 && iTempTime < sGameDB.GetTime() )
		{
			
			
			// Finished: the result card is filled in from the stored type id, with the result
			// image and timer hidden.
			ii = PopupHybridDetail.FindChild("AHybrid");
			ii.gameObject.SetActiveRecursively(false);
			ii1 = PopupHybridDetail.FindChild("BHybrid");
			ii1.gameObject.SetActiveRecursively(false);
			ii2 = PopupHybridDetail.FindChild("CHybrid");
			
			Cb2 =  (UIButton)ii2.FindChild("DinoBliendImageC").GetComponent("UIButton");						
			Cb2.renderer.enabled = false;
			
			ss3 = (SpriteText)PopupHybridDetail.FindChild("PopupTimeLabel").GetComponent("SpriteText");			
			ss3.renderer.enabled = false;
			
			
			Cb4 = (UIButton)PopupHybridDetail.FindChild("PopupLove").GetComponent("UIButton");						
			Cb4.renderer.enabled = true;
			
			Cb5  = (UIButton)PopupHybridDetail.FindChild("PopupLove2").GetComponent("UIButton");						
			Cb5.renderer.enabled = false;
			
			
			long iHybridTypeId = sGameDB.GetHybridTypeId(iCurrentPage);
			
			// The type id is read as a long and narrowed to int for the card call.
			com.SetHybridreSetResultCard((int)iHybridTypeId);
			
			SetImage(2,0,3);										
			
			
		}
		
		
		SpriteText ss = (SpriteText)PopupHybridDetail.FindChild("PopupPageLabel").GetComponent("SpriteText");
		// The label is one-based. For example, iCurrentPage 1 shows "2 / 3 Page".
		int iz = iCurrentPage+1;
			
		ss.Text = ""+iz+" / 3 Page";
		
		
	}
	
	/// <summary>
	/// Moves one page left, stopping at 0. For example, page 1 becomes 0, and the left button is
	/// then hidden.
	/// </summary>
	public virtual void SetInvokePopupDetailHybridLeftTTbtn()
	{
		com.SoundPlay(1);
		
		if( iCurrentPage >  0)iCurrentPage -= 1;
		
		if( iCurrentPage == 0 )
		{
			Transform ii = PopupHybridDetail.FindChild("LeftBtn");
			ii.gameObject.SetActiveRecursively(false);
			
			
			
			
				if( scTutorial.IsStart() )
				{
					int iStep = scTutorial.GetStep();
					// On page 0, tutorial steps 15, 17 and 19 all return to 15, where the first
					// pick starts again.
					if(iStep == 15 || iStep == 17 || iStep == 19)
					scTutorial.SetStep(15);
					else if(iStep == 20)scTutorial.SetStep(20);
					else if(iStep == 22)scTutorial.SetStep(22);
				}
			
			
			
			
		}
		
		
		
		// Keeps iSelectHybrid in step with the page. Moving left always leaves a page to the
		// right, so the right button is shown before the page is redrawn.
		iSelectHybrid = iCurrentPage;
		
		Transform ii1 = PopupHybridDetail.FindChild("RightBtn");
		ii1.gameObject.SetActiveRecursively(true);
		
		Setreset();
		
	}
	
	/// <summary>
	/// Moves one page right, stopping at 2. Reaching page 2 hides the right button.
	/// </summary>
	public virtual void SetInvokePopupDetailHybridRightTTbtn()
	{
		com.SoundPlay(1);
		
		
		if( iCurrentPage <  2)iCurrentPage += 1;
		
		if( iCurrentPage == 2 )
		{
			Transform ii = PopupHybridDetail.FindChild("RightBtn");
			ii.gameObject.SetActiveRecursively(false);
		}
		
		if( iCurrentPage > 0 )
		{
					if( scTutorial.IsStart() )
					{
						int iStep = scTutorial.GetStep();
						
						// Away from page 0, the tutorial arrow is hidden for any of steps 15, 17,
						// 19, 20 or 22.
						if(iStep == 15 || iStep == 22 || iStep == 17 || iStep == 19|| iStep == 20 )
							scTutorial.HideArrowDown();
							
						else if(iStep == 17 || iStep == 19)
							scTutorial.SetStep(15);
						
					}
		
		}
		
		// Moving right always leaves a page to the left, so the left button is shown again before
		// Setreset redraws the page.
		iSelectHybrid = iCurrentPage;
		
		Transform ii1 = PopupHybridDetail.FindChild("LeftBtn");
		ii1.gameObject.SetActiveRecursively(true);
		
		Setreset();
		
	}
	
	/// <summary>
	/// Does nothing if com is unset. Otherwise it clears the detail flag, resets the page to 0 for
	/// the next opening, and hides the popup.
	/// </summary>
	public virtual void SetInvokePopupDetailHybridClosebtn()//popup hybrid close
	{
		
		if( this.com == null)return;		
		com.SoundPlay(1);
		
		bHybridDetail = false;
		
		iCurrentPage = 0;
		PopupHybridDetail.gameObject.SetActiveRecursively(false);
		
		if( scTutorial.IsStart() )
		{
			int iStep = scTutorial.GetStep();
			// Each else pairs with the nearest if, so every step's inner if/else stays with that
			// step. The step rewound to depends on whether the sub-quest scroll is still open.
			if(iStep == 4)
				if( PopupSubQuestScroll.gameObject.active )scTutorial.SetStep(2);
				else scTutorial.PrevStep();
			
			else if(iStep== 10)
				if( PopupSubQuestScroll.gameObject.active )scTutorial.SetStep(8);
				else scTutorial.PrevStep();
			
			else if(iStep == 15 || iStep == 17 || iStep == 19  || iStep == 20 || iStep == 22 )
			{
				
				// Steps 15 to 22 of the hybrid part go back to 13 or 14, depending on whether the
				// sub-quest scroll is open.
				if( PopupSubQuestScroll.gameObject.active )scTutorial.SetStep(13);
				else scTutorial.SetStep(14);
				return;
				
			}else if(iStep == 41)
				if( PopupSubQuestScroll.gameObject.active )scTutorial.SetStep(39);
				else scTutorial.PrevStep();
		}
		
		
	}
	
	/// <summary>
	/// The coin and star buttons behave the same way: both call SetCoinandStar.
	/// </summary>
	public virtual void SetInvokePopupDetailHybridCoinbtn()
	{
		if( this.com == null)return;
		com.SoundPlay(1);
		SetCoinandStar();
	}
	
	public virtual void SetInvokePopupDetailHybridStarbtn()
	{
		if( this.com == null)return;
		com.SoundPlay(1);
		SetCoinandStar();
		
	}
	
	
	
	/// <summary>
	/// Replaces the prefab reference with its instance, so later calls act on that instance.
	/// Calling this twice would instantiate from the first instance.
	/// </summary>
	public virtual void StartNeighborScrollPopup()
	{
		PopupNeighborScroll = (Transform)Instantiate(PopupNeighborScroll);
		
		Transform sl = PopupNeighborScroll.FindChild("Scroll List");
		sNeighborlist = (UIScrollList)sl.GetComponent("UIScrollList");
		
		// Passing true includes inactive children, so buttons under hidden objects are wired too.
		// Buttons with other names get only the invoke target and no delegate.
		Component[] buttons = PopupNeighborScroll.GetComponentsInChildren(typeof(UIButton),true);
    	UIButton button = null;
	    for(int i=0;i<buttons.Length;i++)
	    {
	        button = (UIButton)buttons[i];
	        if(button)
	        {
	        	button.scriptWithMethodToInvoke = this;
	        	string objName = button.name;
	        	if(objName=="PopupCloseBtn")button.SetValueChangedDelegate(delegate {		
		        	this.SetInvokePopupNeighborClosebtn();
				});
				else if( objName == "FBlogoutBtn")button.SetValueChangedDelegate(delegate {		
		        	this.SetInvokeFBLogOutbtn();
				});
			
				else if( objName == "reNewFriendBtn")button.SetValueChangedDelegate(delegate {		
		        	this.SetInvokeReNewFriendbtn();
				});
	        	
	        }
	        
	    }		
		
		PopupNeighborScroll.gameObject.SetActiveRecursively(false);
		
	}
	
	
	/// <summary>
	/// Tutorial step 27 steps back while the social popup is still open, or jumps to 25 when it is
	/// not.
	/// </summary>
	public virtual void SetInvokePopupNeighborClosebtn()//socialpopup close
	{
		PopupNeighborScroll.gameObject.SetActiveRecursively(false);
		
		if( scTutorial.IsStart() )
		{
			int iStep = scTutorial.GetStep();
			if(iStep == 27)
				if( PopupSocial.gameObject.active )scTutorial.PrevStep();
				else scTutorial.SetStep(25);
		}
		
	}
	public virtual void SetInvokeFBLogOutbtn()
	{
		
		// The stored Facebook data is cleared before the HUD is told of the logout and the toast
		// is shown.
		sGameDB.FacebookClear();
		
		
		HUDMgr.onFaceBookLogOut();
		HUDMgr.onSetToast("페이스북 로그 아웃 됨");
		
		
	}
	public virtual void SetInvokeReNewFriendbtn()
	{
		HUDMgr.onGetFriendsForce();
	}
	
	
	
	
	
	/// <summary>
	/// Instantiates the confirm popup and wires its Yes and No buttons by name. The result button
	/// and SetProcessOffVisible later write their text into its CLabel.
	/// </summary>
	public virtual void StartConformPopup()
	{
		PopupConform = (Transform)Instantiate(PopupConform);


		//확정창 버튼 루틴 컨펌 노 예스 처리
		//확정창 버튼 초기화
		UIButton tempButton = null;
		Component[] buttons = PopupConform.GetComponentsInChildren(typeof(UIButton),true);
	    for(int i=0;i<buttons.Length;i++)
	    {
	        tempButton = (UIButton)buttons[i];
	        if(tempButton)
	        {
	        	tempButton.scriptWithMethodToInvoke = this;
	        	string objName = tempButton.name;
	        	if(objName=="CYesBtn")tempButton.SetValueChangedDelegate(delegate {		
		        	this.SetInvokePopupConformYesBtn();
				});
				else if( objName == "CNoBtn")tempButton.SetValueChangedDelegate(delegate {		
		        	this.SetInvokePopupConformNoBtn();
				});
	        	
	        	
	        }
	        
	    }
    	
		
	       
		//---------------------------------	    
	    Transform trLabel = PopupConform.FindChild("CLabel");
		SpriteText tempText  = (SpriteText)trLabel.GetComponent("SpriteText");
		// Starts the label empty if the SpriteText exists, so no earlier text shows the first
		// time.
		if( tempText )tempText.Text="";
	       
		
		
		PopupConform.gameObject.SetActiveRecursively(false);
	}
	
	
	/// <summary>
	/// Asks to confirm quitting. It is skipped while vLsgo exists and is active.
	/// </summary>
	public virtual void SetProcessOffVisible()
	{
		
		
		
		
		
		if( vLsgo &&  vLsgo.gameObject.active == true)return;
		
		
		
		
		Transform tr = PopupConform.FindChild("CLabel");
		
		SpriteText ss = (SpriteText)tr.GetComponent("SpriteText");
		
		ss.Text =scMultiLanguage.GetV("quit");
		
		
	
		// bProcessQuit is set before the dialog opens, marking this confirm as the quit case.
		bProcessQuit = true;
		
		SetConformDialogOpen();
		
		
		
	}
}
