/*
 * Handles the answers to the main confirm popup and drives two helper popups: a charge prompt and
 * a one-button notice. The Yes handler reads pending-action flags (login, quit, reconnect, store
 * redirect, battle, purchase) and the popup state number to decide what runs. The No handler
 * clears the same flags and can step the tutorial back. The Start methods clone a popup template,
 * wire its buttons to handlers and hide it, so they must run before the notice methods, which look
 * up the CLabel and CYes children and show localized text. SetAllPopupVisible toggles every panel
 * at once and resets the popup state to 0.
 */
using System;
using UnityEngine;
using caltetix.Utility;

public partial class PopupManager : MonoBehaviour
{
	/// <summary>
	/// The flags are tested one after another, not as exclusive cases, so if several pending
	/// actions are set together they all run in this order. State 7 only hides the popup and
	/// returns before any flag is read or cleared, so those flags stay pending for a later press.
	/// </summary>
	public virtual void SetInvokePopupConformYesBtn() //ConFormYes
	{
		if (null == com)
			return;
		
		com.SoundPlay(MusicId.Confirm);

		if (iPopupState == 7)
		{
			if (PopupConform)
				PopupConform.gameObject.SetActiveRecursively(false);
			return;
		}

		if(bFBLogIn == true)
		{
			HUDMgr.onFaceBookLogIn();
			bFBLogIn = false;
		}

		if(bProcessQuit == true)
		{
			bProcessQuit = false;			
			sGameNet.Stop();
			Application.Quit();
		}
		// bConnect1 and bConnect3 first put the popup back at y 97 with unit scale, the same
		// height the No handler restores, and re-show vLsgo if it is inactive. Only then do they
		// restart the network or open the store page and quit.
		if(bConnect1 == true)
		{
			PopupConform.transform.localPosition = new Vector3(0.896574f, 97.0f, -499.9085f);
			PopupConform.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);		
			
			if(vLsgo)
			{
				if(vLsgo.gameObject.active == false)
					vLsgo.SetActiveRecursively(true);					
			}
			
			sGameNet.Start();
			bConnect1 = false;
		}

		if(bConnect2 == true)
		{
			sGameNet.Start();
			bConnect2 = false;
		}

		if(bConnect3 == true)
		{
			PopupConform.transform.localPosition = new Vector3(0.896574f, 97.0f, -499.9085f);
			PopupConform.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);			
			
			if(vLsgo)
			{
				if(vLsgo.gameObject.active == false)
					vLsgo.SetActiveRecursively(true);					
			}
			
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.parkgame&feature=search_result");		
			
			Application.Quit();
			bConnect3 = false;
		}

		// The sale path runs only when the HUD is in sales mode and the state is neither 5 nor 8.
		// In every other case the else path handles battle, incubator, hybrid and purchase
		// confirmations.
		if( (iPopupState != 5) && (iPopupState != 8) && HUDScript.iStatsCheck == (int)HUDMode.MODE_SALES) // PopupSaleCheck
		{
			// The arrange index is captured into iNode before ObjectDelete, and that same iNode
			// feeds both DeleteMyDinoCard and the later StopFlyDino lookup.
			int iNode = scGameModel.GetNode(iNodeofSellMode).iArrangeIndex;
			bool bTween = com.DeleteMyDinoCard(scGameModel.GetArrangeObject(iNode).iArrangeObjTableIndex);

			
			scGameModel.ObjectDelete(iNodeofSellMode);
			
			// Reset to -1 so that no node stays selected for selling after the delete.
			iNodeofSellMode = -1;
			if (PopupConform)
				PopupConform.gameObject.SetActiveRecursively(false);
			
			scFlyManager.StopFlyDino(scGameModel.GetArrangeObject(iNode).iArrangeObjTableIndex);			
		}
		else
		{
			// A pending battle needs at least one SnowM. With zero, the charge popup opens with a
			// lack-of-stars message; otherwise BattleReset runs. The battle flag is cleared in
			// both cases, so the press is used up either way.
			if(HUDMgr.iBattleCheck == true)
			{
				if(sGameDB.SnowM < 1)
				{
					Transform myTransform = PopupCharge.FindChild("CLabel");
					SpriteText maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");
					maxTxt.Text = scMultiLanguage.GetV("star2") + " " + scMultiLanguage.GetV("lack") + "\n1 " + scMultiLanguage.GetV("starcharge");

					if(PopupCharge)
						SetChargeDialogOpen();
					if(PopupConform)
						PopupConform.gameObject.SetActiveRecursively(false);						
				}
				else
				{
					sGameDB.BattleReset();
					sLog2.dbgln("sGameDB.SnowM = sGameDB.SnowM - 1");
				}
				
				HUDMgr.iBattleCheck = false;
			}	
			
			// The money check comes first. On failure, the charge popup opens and the method
			// returns before the purchase flag and the final hide run. The incubate time then
			// picks one of three cases: a positive time still ahead of GetTime opens card
			// selection, a positive time already passed shows limit notice 2, and -1 buys the
			// slot. Zero, other negative values, or a time equal to GetTime match no case.
			// Example: time 1000 and now 900 leave 100 remaining, so SelectCardPopUp runs.
			if(iPopupState == 5)
			{
				if( com.GetCheckMoney(13, iSelectIncubator) == false)
				{
					if(PopupCharge)
						SetChargeDialogOpen();
					if (PopupConform)
						PopupConform.gameObject.SetActiveRecursively(false);
					return;					
				}					
				
				Int64 iIncubateTime = sGameDB.GetIncubateTime(iSelectIncubator);	
				
				if(iIncubateTime > 0 && (0 < ( iIncubateTime - sGameDB.GetTime() ) ))
				{
					comPanel.SelectCardPopUp(0);						
					
					// The tutorial advances only when it sits exactly on step 47, so pressing here
					// at any other step leaves it unchanged.
					if(scTutorial.IsStart())
						if(47 == scTutorial.GetStep())
							scTutorial.NextStep();
				}	
				else if(iIncubateTime > 0 && iIncubateTime < sGameDB.GetTime())
				{
					PopupConform.gameObject.SetActiveRecursively(false);
					SetLimitComformVisible(2);	
				}
				else if(iIncubateTime == -1)
				{
					sGameDB.IncubateBuy();
					SetInCubatorbtn(iSelectIncubator);
					
					if(scTutorial.IsStart())
						if(42 == scTutorial.GetStep())
							scTutorial.NextStep();
				}
			}
			
			// The money check and the type lookup use iCurrentPage, while the time lookup uses
			// iSelectHybrid. The three time cases mirror the incubator branch: future, past, or -1
			// for buying.
			if(iPopupState == 8) // Hybrid
			{
				if( com.GetCheckMoney(14, iCurrentPage) == false)
				{
					if(PopupCharge)
						SetChargeDialogOpen();
					if (PopupConform)
						PopupConform.gameObject.SetActiveRecursively(false);
					return;					
				}
				
				Int64 iHybridTime = sGameDB.GetHybridTime(iSelectHybrid);
				
				if(iHybridTime > 0 && iHybridTime > sGameDB.GetTime())
				{
					int iTypeid = sGameDB.GetHybridTypeId(iCurrentPage);
					
					if(iTypeid != -1)
					{
						// Staff capacity: each full 10 park dinos needs one owned staff member,
						// summed over NPC ids starting at 100. Example: 25 dinos gives 25 / 10 = 2
						// by integer division. With owner counts totalling 1, 2 > 1 shows limit
						// notice 5, which sets bCheckStaff so the notice's Yes opens the staff
						// store.
						int iHabitatSize = sGameDB.mydb.park.iDinoCount;
						int iOwnerSize = 0;						
						
						for(int i=0; i<scDataTable.GetNpcStaffCount(); i++)
						{
							cNpcInfo info = scDataTable.GetNpcInfo(100+i);
							if(info.iOwnerCount > 0)
								iOwnerSize += info.iOwnerCount;
						}					
			
						int iStatCheck = (iHabitatSize / 10);

						if(iStatCheck > iOwnerSize)
						{
							SetLimitComformVisible(5);
							return;
						}

						// If the object cannot be placed, the map-full notice is shown and the
						// method returns before the hybrid flags or panels change.
						if(comMapObj.ArrangeObjCreate(iTypeid) == false) // DinoCreate Sucess?
						{
							SetMapEmptyVisible();
							return;						
						}
					}
					
					// Only pages 0 to 2 have a per-page flag, so another page value clears none of
					// them.
					SetImage(MenuId.MENU_AR_BAT, 0, 1);
					if( iCurrentPage == 0 ) bHybridOne = false;
					else if( iCurrentPage == 1 ) bHybridTwo = false;
					else if( iCurrentPage == 2 ) bHybridThree = false;
					
					// Closes every panel and also resets iPopupState to 0.
					SetAllPopupVisible(false);
					
					if(scTutorial.IsStart())
			            scTutorial.HideArrowDown();					
				}
				else if(iHybridTime > 0 && iHybridTime < sGameDB.GetTime())
				{
					PopupConform.gameObject.SetActiveRecursively(false);
					SetLimitComformVisible(3);	
				}
				else if(iHybridTime == -1)
				{
					sGameDB.HybridBuy();
					SetBuyUI();
				}				
			}				
			
			// A pending purchase is charged with com.nPurchase and then cleared so it cannot
			// repeat on the next Yes.
			if(bPurchase == true)
			{
				scGameModel.purchase(com.nPurchase);
				bPurchase = false;				
			}
			
			if(PopupConform)
				PopupConform.gameObject.SetActiveRecursively(false);

		}
	}

	/// <summary>
	/// Declining clears the pending flags without carrying out their actions. The exception is
	/// bConnect1 and bConnect2, where declining a reconnect quits the application.
	/// </summary>
	public virtual void SetInvokePopupConformNoBtn() //ConFormNo
	{
		if (null == com)
			return;
		
		com.SoundPlay(MusicId.Confirm);
		
		if(bFBLogIn == true)
			bFBLogIn = false;

		if	(bProcessQuit == true)
			bProcessQuit = false;

		iConformState = (int)ConformState.NO_STATE;
		
		if(HUDMgr.iBattleCheck == true)
			HUDMgr.iBattleCheck = false;
		if(bConnect1 == true)
		{
			bConnect1 = false;		
			Application.Quit();
		}

		if(bConnect2 == true)
		{
			bConnect2 = false;		
			Application.Quit();
		}



		if(bConnect3 == true)
			bConnect3 = false;

		// Runs whatever the popup state is: the selected incubator moves from start to stop, and
		// other statuses are left alone.
		cIncubator icombuy = scGameModel.GetIncubator(iSelectIncubator);
		
		if(icombuy.iStatus == (int)IncubatorStatus.STATUS_START)
			icombuy.iStatus = (int)IncubatorStatus.STATUS_STOP;


		bPurchase = false;


		// Puts the popup back at y 97, the same height the Yes handler's reconnect branches use,
		// keeping x and z as they are.
		int iMaxPopupHeight = 97;
		Vector3 vPopupPosition = PopupConform.gameObject.transform.localPosition;		
		vPopupPosition.y = iMaxPopupHeight;
		PopupConform.gameObject.transform.localPosition = vPopupPosition;

		if(PopupConform)
			PopupConform.gameObject.SetActiveRecursively(false);
		
		// On four early tutorial steps, declining moves the tutorial back one step so the player
		// repeats it. Every other step returns with no change.
		if(scTutorial.IsStart())
		{
			switch(scTutorial.GetStep())
			{
			case (int)TutorialState.TUTORIAL_INCUBATOR_GET:
			case (int)TutorialState.TUTORIAL_REFRESH_NEST:
			case (int)TutorialState.TUTORIAL_STAT_SHOW:
			case (int)TutorialState.TUTORIAL_DINO_GET:
				scTutorial.PrevStep(); break;
			default:
				return;
			}
		}
	}
	
	/// <summary>
	/// The field is overwritten with the clone, so later code works on the instance. Calling this a
	/// second time would clone that instance again.
	/// </summary>
	public virtual void StartPopupChargePopup()
	{
		PopupCharge = (Transform)Instantiate(PopupCharge); 
	
		UIButton kScript;
		
		Component[] objComponents;

		objComponents = PopupCharge.GetComponentsInChildren(typeof(UIButton), true);

		for(int i = 0; i < objComponents.Length; i++)
		{
			kScript = (UIButton)objComponents[i];
			
			if(kScript)
			{
				kScript.scriptWithMethodToInvoke = this;
				
				// Buttons are matched by object name. Any other UIButton only gets
				// scriptWithMethodToInvoke and no delegate.
				switch(kScript.name)
				{
					case "CYesBtn":
					{
						kScript.SetValueChangedDelegate(obj => SetInvokePopupChargeYesBtn());
						break;
					}
					case "CNoBtn":
					{
						kScript.SetValueChangedDelegate(obj => SetInvokePopupChargeNoBtn());
						break;
					}
				}
			}			
		}

		Transform myTransform = PopupCharge.FindChild("CLabel");
		SpriteText maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");
		
		if(maxTxt)
			maxTxt.Text = string.Empty;
		
		// The clone starts hidden until a caller opens it, for example through
		// SetChargeDialogOpen.
		PopupCharge.gameObject.SetActiveRecursively(false);		
	}

	/// <summary>
	/// Closes the dino detail panel if it is showing, refreshes coin and star values, then opens
	/// the coin scroll in place of the charge prompt.
	/// </summary>
	public virtual void SetInvokePopupChargeYesBtn()
	{	
		if (null == com)
			return;
		
		com.SoundPlay(MusicId.Confirm);
		
		if( PaneManager.DinoPanelData.gameObject.active == true)
			comPanel.DinoDetailCloseEvent();
		
		SetCoinandStar();		
		
		if(PopupCoinScroll)
			PopupCoinScroll.gameObject.SetActiveRecursively(true);	
		
		if(PopupCharge)
			PopupCharge.gameObject.SetActiveRecursively(false);
				
	}	
	
	public virtual void SetInvokePopupChargeNoBtn()
	{
		if (null == com)
			return;
		
		com.SoundPlay(MusicId.Confirm);
		
		if(PopupCharge)
			PopupCharge.gameObject.SetActiveRecursively(false);
	}	
		
	/// <summary>
	/// Only CYes is wired here, so this notice popup has a single answer handled by
	/// SetInvokePopupConform2YesBtn.
	/// </summary>
	public virtual void StartConform2Popup()
	{
		PopupConform2 = (Transform)Instantiate(PopupConform2); 
	
		UIButton kScript;
		
		Component[] objComponents;

		objComponents = PopupConform2.GetComponentsInChildren(typeof(UIButton), true);

		for(int i = 0; i < objComponents.Length; i++)
		{
			kScript = (UIButton)objComponents[i];
			
			if(kScript)
			{
				kScript.scriptWithMethodToInvoke = this;
				
				switch(kScript.name)
				{
					case "CYesBtn":
					{
						kScript.SetValueChangedDelegate(obj => SetInvokePopupConform2YesBtn());
						break;
					}
				}
			}			
		}

		Transform myTransform = PopupConform2.FindChild("CLabel");
		SpriteText maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");
		
		if(maxTxt)
			maxTxt.Text = string.Empty;

		PopupConform2.gameObject.SetActiveRecursively(false);		
	}
	
	/// <summary>
	/// The text is chosen by assignment order: bIncubator picks level text or a greeting, and
	/// bHybrid then overrides both. This method does not set bConformCheck, so its Yes falls
	/// through to the later branches of the Yes handler.
	/// </summary>
	public virtual void SetComformVisible()
	{
		Transform myTransform = PopupConform2.FindChild("CLabel");
		SpriteText maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");
		
		if(maxTxt)
			maxTxt.Text = string.Empty;
		
		PopupConform2.gameObject.SetActiveRecursively(true);
		
		if(bIncubator == true)
		{
			maxTxt.Text = scMultiLanguage.GetV("conformLevel1");
		}
		else
		{
			maxTxt.Text = scMultiLanguage.GetV("hello") + "\n" + scMultiLanguage.GetV("systemmgr1") + "\n" + scMultiLanguage.GetV("systemmgr2");
		}
		
		if(bHybrid == true)
		{
			maxTxt.Text = scMultiLanguage.GetV("conformLevel2") + "\n" + scMultiLanguage.GetV("conformLevel22");
		}

		
		myTransform = PopupConform2.FindChild("CYes");
		maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");			
		
		if(maxTxt)
			maxTxt.Text = scMultiLanguage.GetV("yes");	
			
	}	

	/// <summary>
	/// iType values 1 to 5 pick the message, and any other value leaves the label empty. Type 5
	/// also sets bCheckStaff, which takes priority in the notice's Yes handler.
	/// </summary>
	public virtual void SetLimitComformVisible(int iType)
	{
		Transform myTransform = PopupConform2.FindChild("CLabel");
		SpriteText maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");
		
		if(maxTxt)
			maxTxt.Text = string.Empty;
		
		bConformCheck = true;
		PopupConform2.gameObject.SetActiveRecursively(true);
		
		if(iType == 1)
		{
			maxTxt.Text = scMultiLanguage.GetV("conformLevel3") + "\n" + scMultiLanguage.GetV("conformLevel4");
		}
		else if(iType == 2)
		{
			maxTxt.Text = scMultiLanguage.GetV("conformLevel5") + "\n" + scMultiLanguage.GetV("conformLevel6");
		}
		else if(iType == 3)
		{
			maxTxt.Text = scMultiLanguage.GetV("conformLevel7") + "\n" + scMultiLanguage.GetV("conformLevel6");
		}
		else if(iType == 4)
		{
			maxTxt.Text = scMultiLanguage.GetV("conformLevel8") + "\n" + scMultiLanguage.GetV("conformLevel9") + "\n" + scMultiLanguage.GetV("conformLevel10");
		}
		else if(iType == 5)
		{
			bCheckStaff = true;
			maxTxt.Text = scMultiLanguage.GetV("conformLevel11") + "\n" + scMultiLanguage.GetV("conformLevel12");
		}
		
		myTransform = PopupConform2.FindChild("CYes");
		maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");			
		
		if(maxTxt)
			maxTxt.Text = scMultiLanguage.GetV("yes");	
			
	}
	
	/// <summary>
	/// Unlike the other notice methods, this one leaves bConformCheck untouched, so its Yes is
	/// resolved by the HUDMgr.iBattleCheck branch when no earlier flag is set.
	/// </summary>
	public virtual void SetBattleComformVisible()
	{
		Transform myTransform = PopupConform2.FindChild("CLabel");
		SpriteText maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");

		maxTxt.Text = scMultiLanguage.GetV("conform11");
		
		myTransform = PopupConform2.FindChild("CYes");
		maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");			
		
		if(maxTxt)
			maxTxt.Text = scMultiLanguage.GetV("yes");			
		
		PopupConform2.gameObject.SetActiveRecursively(true);	
	}
	
	public virtual void SetFavorComformVisible(int i)
	{
		Transform myTransform = PopupConform2.FindChild("CLabel");
		SpriteText maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");		
		
		bConformCheck = true;
		if(i == 0)
			maxTxt.Text = scMultiLanguage.GetV("conform12") + "\n" + scMultiLanguage.GetV("conform13") + "\n" + scMultiLanguage.GetV("conform14");
		else if(i == 1)
			maxTxt.Text = scMultiLanguage.GetV("conform28") + "\n";
		else if(i == 2)
			maxTxt.Text = scMultiLanguage.GetV("conform29") + "\n" + scMultiLanguage.GetV("conform30");
		else if(i == 3)
			maxTxt.Text = scMultiLanguage.GetV("conform31") + "\n" + scMultiLanguage.GetV("conform30");
		else if(i == 4)
			maxTxt.Text = scMultiLanguage.GetV("conform32");

		myTransform = PopupConform2.FindChild("CYes");
		maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");			
		
		if(maxTxt)
			maxTxt.Text = scMultiLanguage.GetV("yes");					

		PopupConform2.gameObject.SetActiveRecursively(true);
	}	
	
	public virtual void SetLeftCheckVisible()
	{
		Transform myTransform = PopupConform2.FindChild("CLabel");
		SpriteText maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");		
		
		bConformCheck = true;
		maxTxt.Text = scMultiLanguage.GetV("leftSelect");

		myTransform = PopupConform2.FindChild("CYes");
		maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");			
		
		if(maxTxt)
			maxTxt.Text = scMultiLanguage.GetV("yes");					

		PopupConform2.gameObject.SetActiveRecursively(true);
	}		
	
	public virtual void SetMapEmptyVisible()
	{
		Transform myTransform = PopupConform2.FindChild("CLabel");
		SpriteText maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");		
		
		bConformCheck = true;
		maxTxt.Text = scMultiLanguage.GetV("mapcheck1")+ "\n" + scMultiLanguage.GetV("mapcheck2");
		
		myTransform = PopupConform2.FindChild("CYes");
		maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");			
		
		if(maxTxt)
			maxTxt.Text = scMultiLanguage.GetV("yes");					

		PopupConform2.gameObject.SetActiveRecursively(true);
	}
	
	public virtual void SetNoBattleVisible()
	{
		Transform myTransform = PopupConform2.FindChild("CLabel");
		SpriteText maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");		
		
		bConformCheck = true;
		maxTxt.Text = scMultiLanguage.GetV("nobattle");
		
		myTransform = PopupConform2.FindChild("CYes");
		maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");			
		
		if(maxTxt)
			maxTxt.Text = scMultiLanguage.GetV("yes");					

		PopupConform2.gameObject.SetActiveRecursively(true);
	}
	
	public virtual void SetWorldVisible()
	{
		Transform myTransform = PopupConform2.FindChild("CLabel");
		SpriteText maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");		
		
		bConformCheck = true;
		maxTxt.Text = scMultiLanguage.GetV("service");

		myTransform = PopupConform2.FindChild("CYes");
		maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");			
		
		if(maxTxt)
			maxTxt.Text = scMultiLanguage.GetV("yes");					

		PopupConform2.gameObject.SetActiveRecursively(true);
	}	
	
	public virtual void SetEventVisible()
	{
		Transform myTransform = PopupConform2.FindChild("CLabel");
		SpriteText maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");		
		
		bConformCheck = true;
		maxTxt.Text = scMultiLanguage.GetV("eventmgr");
		
		myTransform = PopupConform2.FindChild("CYes");
		maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");			
		
		if(maxTxt)
			maxTxt.Text = scMultiLanguage.GetV("yes");					

		PopupConform2.gameObject.SetActiveRecursively(true);
	}	
	
	/// <summary>
	/// Only slots 1 and 2 have messages; any other value shows an empty label.
	/// </summary>
	public virtual void SetIncubatorCheckVisible(int i)
	{
		Transform myTransform = PopupConform2.FindChild("CLabel");
		SpriteText maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");		
		
		bConformCheck = true;
		if(i == 1)
			maxTxt.Text = scMultiLanguage.GetV("oneslot") + " " + scMultiLanguage.GetV("lockslot");
		else if(i == 2)
			maxTxt.Text = scMultiLanguage.GetV("twoslot") + " " + scMultiLanguage.GetV("lockslot");
		
		myTransform = PopupConform2.FindChild("CYes");
		maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");			
		
		if(maxTxt)
			maxTxt.Text = scMultiLanguage.GetV("yes");					

		PopupConform2.gameObject.SetActiveRecursively(true);
	}	
	
	/// <summary>
	/// This notice sets only the label and does not refresh the CYes text.
	/// </summary>
	public virtual void SetSellLockVisible(int i)
	{
		Transform myTransform = PopupConform2.FindChild("CLabel");
		SpriteText maxTxt = (SpriteText)myTransform.GetComponent("SpriteText");		
		
		bConformCheck = true;
		if(i == 1)
			maxTxt.Text = scMultiLanguage.GetV("trainninglock");
		else if(i == 2)
			maxTxt.Text = scMultiLanguage.GetV("breedlock");

		PopupConform2.gameObject.SetActiveRecursively(true);
	}	
	
	/// <summary>
	/// Branch priority: staff-store redirect, then a plain notice close, then an open incubator or
	/// hybrid panel, then a battle notice, and finally quitting. The greeting shown by
	/// SetComformVisible, when neither panel flag is set, reaches the quit branch unless
	/// bConformCheck or the battle flag is still set.
	/// </summary>
	public virtual void SetInvokePopupConform2YesBtn()
	{
		if(bCheckStaff)
		{
			if(PopupConform)
				PopupConform.gameObject.SetActiveRecursively(false);
			
			PopupConform2.gameObject.SetActiveRecursively(false);
			
			SetInvokeStoreStaff();
			
			bCheckStaff = false;
		}		
		else if(bConformCheck == true)
		{
			bConformCheck = false;
				
			PopupConform2.gameObject.SetActiveRecursively(false);
		}
		else if(bIncubator == true || bHybrid == true)
		{
			PopupConform2.gameObject.SetActiveRecursively(false);
		}
		else if(HUDMgr.iBattleCheck == true)
		{
			PopupConform2.gameObject.SetActiveRecursively(false);
			HUDMgr.iBattleCheck = false;
		}
		else
		{
			Application.Quit();

			PopupConform2.gameObject.SetActiveRecursively(false);
		}
	}	
	
	/// <summary>
	/// bIncubator, bHybrid and bHybridDetail follow the visibility only when their panel exists,
	/// and SetComformVisible and the notice Yes handler read them. com.Test and com.Test2 run only
	/// while hiding, before their scroll is deactivated. iCurrentPage resets to 0 whenever the
	/// hybrid detail exists, and iPopupState becomes 0 on every call.
	/// </summary>
	public virtual void SetAllPopupVisible(bool bcheck)
	{
		if (PopupEtc)
			PopupEtc.gameObject.SetActiveRecursively(bcheck);
		if (PopupStore)
			PopupStore.gameObject.SetActiveRecursively(bcheck);
		if (PopupSocial)
			PopupSocial.gameObject.SetActiveRecursively(bcheck);

		if (PopupIncubator)
		{
			bIncubator = bcheck;
			PopupIncubator.gameObject.SetActiveRecursively(bcheck);
		}
		
		if (PopupHyBrid)
		{
			bHybrid = bcheck;
			PopupHyBrid.gameObject.SetActiveRecursively(bcheck);
		}
		
		if (PopupHybridScroll)
			PopupHybridScroll.gameObject.SetActiveRecursively(bcheck);
		
		if (PopupNeighborScroll)
			PopupNeighborScroll.gameObject.SetActiveRecursively(bcheck);
		
		if (PopupDinoScroll)
		{
			if(bcheck == false)
				com.Test();
			PopupDinoScroll.gameObject.SetActiveRecursively(bcheck);
		}
		
		if (PopupMyDinoScroll)
			PopupMyDinoScroll.gameObject.SetActiveRecursively(bcheck);

		if (PopupCoinScroll)
			PopupCoinScroll.gameObject.SetActiveRecursively(bcheck);
		
		if (PopupStaffScroll)
			PopupStaffScroll.gameObject.SetActiveRecursively(bcheck);
		
		if (PopupFoodScroll)
			PopupFoodScroll.gameObject.SetActiveRecursively(bcheck);
		
		if (PopupFacScroll)
			PopupFacScroll.gameObject.SetActiveRecursively(bcheck);
		
		if (PopupDecoScroll)
		{
			if(bcheck == false)
				com.Test2();
			PopupDecoScroll.gameObject.SetActiveRecursively(bcheck);
		}
		
		if (PopupMainQuestScroll)
			PopupMainQuestScroll.gameObject.SetActiveRecursively(bcheck);
		
		if (PopupHybridDetail)
		{	
			iCurrentPage = 0;
			bHybridDetail = bcheck;
			PopupHybridDetail.gameObject.SetActiveRecursively(bcheck);
		}
		
		if (PopupMainQuestScroll)
			PopupMainQuestScroll.gameObject.SetActiveRecursively(bcheck);		
		
		if (PopupSubQuestScroll)
			PopupSubQuestScroll.gameObject.SetActiveRecursively(bcheck);		
		
		iPopupState = 0;
	}
	
	/// <summary>
	/// Exposes the state number that the Yes handler branches on; SetAllPopupVisible is the place
	/// in this file that resets it to 0.
	/// </summary>
	public virtual int GetPopUpState()
	{
		return iPopupState;
	}
}
