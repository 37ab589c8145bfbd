/*
 * Fills in two popups: a daily-reward board and a share or result popup used after level-ups,
 * rank-ups, skills, stars, quests and battles. SetDailyCheckimage reads the current level's day
 * reward and five per-slot bonuses from scDataTable, hides check buttons past the given day, and
 * picks coin, star or combined textures and labels. StartPopupShare swaps the PopupShare prefab
 * reference for a scene instance, wires its buttons and hides it, so it must run before
 * SetPopupShareType. That method reactivates the instance, fills labels, card images and buttons
 * for the requested type, and stores rank-up details in fields that outlive the call.
 */
using System;
using UnityEngine;

using caltetix;

public partial class PopupManager : MonoBehaviour {
	/// <summary>
	/// day is read as 1-based, since today's bonus row is day-1; the coin amount comes from the row
	/// for the game level minus one, so level 1 reads row 0.
	/// </summary>
	public virtual void SetDailyCheckimage(int day)
	{
		//일일지급정보
		cDayReward culer =scDataTable.GetDayReward(scGameModel.GetGameLevel()-1);
		// Hides the check buttons for days after the current one: day 3 hides CheckBtn5 and
		// CheckBtn4 and keeps 1 to 3, while day 5 or more hides none.
		for(int i =5; i > day; i--)
		{
			string checkBtnName = "CheckBtn"+i;
			Transform checkbtn =PopupDailyReward.FindChild(checkBtnName);
			// A child that is not found converts to false and is skipped rather than throwing.
			if(checkbtn)checkbtn.gameObject.SetActiveRecursively(false);
		}
		//슬롯에 번들 지급표시
		for(int i = 0 ; i < 5;i++)
		{
			// Each of the five slots reads its own bonus row; the label starts as the coin rate
			// and the branches below may overwrite it.
			cDayRewardBonus daybonus =scDataTable.GetDayRewardBonus(i);
			string labelName = "Label"+(i+1);
			Transform goldnum = PopupDailyReward.FindChild(labelName);
			SpriteText goldnumLabel = goldnum.GetComponent("SpriteText") as SpriteText;
			goldnumLabel.Text = "x " +daybonus.coinrate;
			//버튼눌렀을때 지급해야하는 재화에대한 이미지
			string imgnum = "MoneyImg"+(i+1);
			Transform moneyImg = PopupDailyReward.FindChild(imgnum);
			// The coin side depends only on the level's day reward, the star side on the slot
			// bonus: coin 100 with star 5 and rate 2 gives the combined texture and "x 2, + 5".
			// When neither is positive no branch runs, so the texture is left as it was and the
			// label keeps "x rate".
			if(culer.coin>0 && daybonus.star>0)
			{
				moneyImg.renderer.material.mainTexture =TMgr.Get("card/card_coin_star");
				goldnumLabel.Text = "x " +daybonus.coinrate+", + "+daybonus.star;
			}
			else if(culer.coin>0 && daybonus.star <= 0)
			{
				moneyImg.renderer.material.mainTexture=TMgr.Get("card/card_coin");
				goldnumLabel.Text = "x " +daybonus.coinrate;
			}
			else if(culer.coin <= 0 && daybonus.star > 0 )
			{
				moneyImg.renderer.material.mainTexture = TMgr.Get("card/card_star");
				goldnumLabel.Text = "+ "+daybonus.star;
			}
		}
		//현재 활성화된 데일리 보상에 대하여
		cDayRewardBonus today= scDataTable.GetDayRewardBonus(day-1);
		//메인에 골드 표시
		Transform daygold= PopupDailyReward.FindChild("MoneyImgMain");
		// Disabling the colliders of the two main icons keeps them from receiving touches, so they
		// only show the reward.
		UIButton daygoldbtn  = daygold.GetComponent("UIButton") as UIButton;
		if(daygoldbtn.collider)daygoldbtn.collider.enabled = false;
		//메인에 다이아 표시
		Transform dayjam= PopupDailyReward.FindChild("MoneyImgMain2");
		UIButton dayjambtn = dayjam.GetComponent("UIButton") as UIButton;
		if(dayjambtn.collider)dayjambtn.collider.enabled =false;
		//메인에 골드 지급수량표시
		Transform daygoldnum= PopupDailyReward.FindChild("LabelMain");
		SpriteText daygoldnumLabel = daygoldnum.GetComponent("SpriteText") as SpriteText;
		//메인에 다이아 지급수량 표시
		Transform dayjamnum= PopupDailyReward.FindChild("LabelMain2");
		SpriteText dayjamnumLabel = dayjamnum.GetComponent("SpriteText") as SpriteText;
		// Same three-way choice for today's main display: both positive fills both icons; coin
		// only or star only puts that reward on the first icon, clears the second label and
		// deactivates the second icon; neither positive changes nothing.
		if(culer.coin > 0 && today.star>0)
		{
			daygoldbtn.renderer.material.mainTexture =TMgr.Get("card/card_coin");
			dayjambtn.renderer.material.mainTexture = TMgr.Get("card/card_star");
			daygoldnumLabel.Text = "+ "+culer.coin;
			dayjamnumLabel.Text = "+ "+ today.star;
		}
		else if(culer.coin > 0 && today.star <=0)
		{
			daygoldbtn.renderer.material.mainTexture =TMgr.Get("card/card_coin");
			daygoldnumLabel.Text = "+ "+culer.coin;
			dayjamnumLabel.Text = string.Empty;
			dayjambtn.gameObject.SetActiveRecursively(false);
			
		}
		else if(culer.coin <= 0 && today.star > 0)
		{
			daygoldbtn.renderer.material.mainTexture =TMgr.Get("card/card_star");
			daygoldnumLabel.Text = "+ "+today.star;
			dayjamnumLabel.Text = string.Empty;
			dayjambtn.gameObject.SetActiveRecursively(false);
			
		}
	}
	/// <summary>
	/// After this call the field refers to the instance, so every later FindChild in this class
	/// searches the live popup and not the prefab.
	/// </summary>
	public virtual void StartPopupShare()
	{
		PopupShare =(Transform)UnityEngine.Object.Instantiate(PopupShare);
		UIButton button = null;
		// Passing true also collects buttons on inactive children, so buttons hidden in the prefab
		// are wired too.
		Component[] components=PopupShare.GetComponentsInChildren(typeof(UIButton),true);
		string confirm;
		for(int i=0;i<components.Length;i++){
			button = components[i] as UIButton;
			if(button)
			{
				
				// Every button gets this manager as its target, but only the three exact
				// GameObject names below also get a value-changed delegate.
				button.scriptWithMethodToInvoke = this;
				confirm= button.name;
				if(confirm =="PopupCloseBtn")button.SetValueChangedDelegate(delegate { SetInvokePopupShareCloseBtn(); });
				else if(confirm =="CNoBtn")button.SetValueChangedDelegate(delegate { SetInvokePopupShareNoBtn(); });
				else if(confirm =="CFBShareBtn")button.SetValueChangedDelegate(delegate { SetInvokePopupFBShareBtn(); });
			}
		}
		// The popup stays hidden until SetPopupShareType activates it.
		PopupShare.gameObject.SetActiveRecursively(false);
		
	}
	/// <summary>
	/// iDinoIndex means a level for level-up, an arranged object id for rank-up and skill, and a
	/// main quest id for quest end; star-get and battle-end ignore it, and strRank is read only by
	/// rank-up.
	/// </summary>
	public virtual void SetPopupShareType(int iType,int iDinoIndex, string strRank)
	{
		com.SoundPlay(1);
		PopupShare.gameObject.SetActiveRecursively(true);
		// The type is kept in iShareType before the switch, so the field reflects the last request
		// even when no case matches.
		iShareType = iType;
		cArrangeObjectInfo arrangeInfo=null;
		Transform CLabel1 = PopupShare.FindChild("CLabel1");
		Transform CLabel2 = PopupShare.FindChild("CLabel2");
		Transform CLabel2_2 = PopupShare.FindChild("CLabel2_2");
		Transform CLabel3 = PopupShare.FindChild("CLabel3");
		SpriteText CLabel1Text = CLabel1.GetComponent("SpriteText") as SpriteText;
		SpriteText CLabel2Text = CLabel2.GetComponent("SpriteText") as SpriteText;
		SpriteText CLabel2_2Text = CLabel2_2.GetComponent("SpriteText") as SpriteText;
		SpriteText CLabel3Text = CLabel3.GetComponent("SpriteText") as SpriteText;
		Transform CardTexImage = PopupShare.FindChild("imgBtn");
		Transform CardTexImage2= PopupShare.FindChild("img2Btn");
		Transform CardTexImage3 = PopupShare.FindChild("img3Btn");
		Transform CardTexImage4 = PopupShare.FindChild("img4Btn");
		UIButton CardTexImageBtn = CardTexImage.GetComponent("UIButton") as UIButton;
		UIButton CardTexImage2Btn = CardTexImage2.GetComponent("UIButton") as UIButton;
		UIButton CardTexImage3Btn = CardTexImage3.GetComponent("UIButton") as UIButton;
		UIButton CardTexImage4Btn = CardTexImage4.GetComponent("UIButton") as UIButton;
		Transform CFBShareBtn = PopupShare.FindChild("CFBShareBtn");
		UIButton CFBShareBtnBtn = CFBShareBtn.GetComponent("UIButton") as UIButton;
		// The share and No buttons start hidden and each filled case enables one of them; level-up
		// with a level of 1 or less and unknown types leave both hidden and the labels from the
		// previous call in place.
		CFBShareBtn.gameObject.SetActiveRecursively(false);
		
		Transform CNoBtn = PopupShare.FindChild("CNoBtn");
		// The No button is put back at its bottom position on every call; the quest-end case sets
		// the same position again.
		CNoBtn.transform.localPosition = new Vector3(-0.0862987f, -5.283082f, -0.15f);
		UIButton CNoBtnBtn =  CNoBtn.GetComponent("UIButton") as UIButton;
		CNoBtn.gameObject.SetActiveRecursively(false);
		string text=null; //다이노 레벨업 텍스트를 일단 초기화 하고 시작
		
		switch(iShareType)
		{
		case (int)POPUP_TYPE.POPUP_TYPE_LEVELUP :
			// Level 5 reads level info row 4 and shows its iCoinReward as the coin amount,
			// formatted by scMultiLanguage.T.
			if(iDinoIndex > 1){
				cLevelInfo levelrewardinfo= scDataTable.GetLevelInfo(iDinoIndex-1);
				CLabel1Text.Text = scMultiLanguage.GetV("conform16");
				CLabel2Text.Text = scMultiLanguage.GetV("congratulation");
				CLabel2_2Text.Text = string.Empty+scMultiLanguage.GetV("levelup")+" "+iDinoIndex;
				text = scMultiLanguage.T(levelrewardinfo.iCoinReward);
				CLabel3Text.Text = string.Empty+text+" "+scMultiLanguage.GetV("coin");
				
				CardTexImage.transform.localPosition = new Vector3(0.08324f, -0.36f, -0.3f);
				CardTexImage.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				CardTexImageBtn.renderer.material.mainTexture = TMgr.Get("card/p_coin");


				CardTexImageBtn.renderer.enabled=true;
				// The coin picture is stretched to 1.2 in x; the other cases reset the x scale to
				// 1 themselves, except star-get, which keeps whatever scale was last set.
				CardTexImageBtn.transform.localScale=new Vector3(1.2f, 1.0f, 1.0f);
				
				CardTexImage2Btn.renderer.enabled=false;
				
				CardTexImage3Btn.renderer.enabled=false;
				
				CardTexImage4Btn.renderer.enabled=false;
				
				CFBShareBtn.gameObject.SetActiveRecursively(true);
				CNoBtn.gameObject.SetActiveRecursively(false);
			}
			break;
		case (int)POPUP_TYPE.POPUP_TYPE_RANK_UP : 
			// Rank-up records the object info, its texture URL (variant 0), the rank string and
			// the local name in fields, so they remain available after the popup is filled.
			arrangeInfo = scDataTable.GetArrangeObjectInfo(iDinoIndex);
			RankUpArrange = arrangeInfo;
			strCheckPickURL = scDataTable.GetObjTextureURL(iDinoIndex,0);
			strCheckRank = strRank;
			strCheckDinoName = arrangeInfo.sLocalName;
			CLabel1Text.Text = scMultiLanguage.GetV("conform17");
			CLabel2Text.Text = scMultiLanguage.GetV("congratulation");
			// Korean and unknown languages share one layout with the rank before the suffix text;
			// English wraps the rank between the two grade strings.
			if(scDataTable.sLang=="kor")
				CLabel2_2Text.Text = arrangeInfo.sLocalName+" "+strRank+scMultiLanguage.GetV("conform18");
			else if(scDataTable.sLang=="eng")
				CLabel2_2Text.Text = arrangeInfo.sLocalName+" "+scMultiLanguage.GetV("grade2")+" "+strRank+" "+scMultiLanguage.GetV("grade1");
			else
				CLabel2_2Text.Text = arrangeInfo.sLocalName+" "+strRank+scMultiLanguage.GetV("conform18");
			CLabel3Text.Text = "";
			
			CardTexImage.transform.localPosition = new Vector3(0.08324f, -0.36f, -0.3f);
			CardTexImage.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			CardTexImageBtn.renderer.material.mainTexture = arrangeInfo.tCardTexture;
			CardTexImageBtn.transform.localScale=new Vector3(1.0f, 1.0f, 1.0f);
			CardTexImageBtn.renderer.enabled=true;
			
			CardTexImage2Btn.renderer.enabled=false;
			CardTexImage3Btn.renderer.enabled=false;
			CardTexImage4Btn.renderer.enabled=false;
			
			CFBShareBtn.gameObject.SetActiveRecursively(true);
			CNoBtn.gameObject.SetActiveRecursively(false);		
			
			// While the TRAINING tutorial is incomplete, ranking up object 1000 ORs the TRAINING
			// flag into the saved step bitmask, so the other step bits are kept.
			if(scTutorial.GetComplete(scTutorial.TRAINING) == false)
			{
				if(iDinoIndex == 1000)
				{
					sGameDB.TutorialStep(sGameDB.GetTutorialStep() | scTutorial.TRAINING);
				}
			}
			
			break;
		// The skill case updates the same fields as rank-up except strCheckRank, which keeps the
		// value from the last rank-up.
		case (int)POPUP_TYPE.POPUP_TYPE_LV_SKILL :
			//화면보여주기는 약보(ID를 받아서 arrangeObject의 sLocalName를 가져온다)
			arrangeInfo = scDataTable.GetArrangeObjectInfo(iDinoIndex);
			RankUpArrange = arrangeInfo;
			
			strCheckPickURL = scDataTable.GetObjTextureURL(iDinoIndex,0);
			strCheckDinoName = arrangeInfo.sLocalName;
			CLabel1Text.Text = scMultiLanguage.GetV("conform20");
			CLabel2Text.Text = scMultiLanguage.GetV("congratulation");
			CLabel2_2Text.Text = arrangeInfo.sLocalName+" "+scMultiLanguage.GetV("conform19");
			CLabel3Text.Text ="";
			CardTexImage.transform.localPosition = new Vector3(0.08324f, -0.36f, -0.3f);
			CardTexImage.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			CardTexImageBtn.renderer.material.mainTexture = arrangeInfo.tCardTexture;
			CardTexImageBtn.transform.localScale=new Vector3(1.0f, 1.0f, 1.0f);
			
			CardTexImageBtn.renderer.enabled=true;
			CardTexImage2Btn.renderer.enabled=false;
			CardTexImage3Btn.renderer.enabled=false;
			
			CardTexImage4Btn.renderer.enabled=false;
			
			CFBShareBtn.gameObject.SetActiveRecursively(true);
			CNoBtn.gameObject.SetActiveRecursively(false);
			
			break;
		case (int)POPUP_TYPE.POPUP_TYPE_STAR_GET : //별획득.
			CLabel1Text.Text = scMultiLanguage.GetV("faverman");
		
			CLabel2Text.Text = scMultiLanguage.GetV("congratulation");
			CLabel2_2Text.Text = "";
			// A positive star reward is shown with the star texture; otherwise the coin reward is
			// shown even if it is zero. This result offers the No button, not sharing.
			if(HUDMgr.iRewardStar>0)
			{
				text =scMultiLanguage.T(HUDMgr.iRewardStar);
				CLabel3Text.Text = string.Empty+text+" "+scMultiLanguage.GetV("star");
				
				CardTexImageBtn.renderer.material.mainTexture = TMgr.Get("Quest/star");
			}
			else
			{
				text =scMultiLanguage.T(HUDMgr.iRewardCoin);
				CLabel3Text.Text = string.Empty+text+" "+scMultiLanguage.GetV("coin");
				CardTexImageBtn.renderer.material.mainTexture = TMgr.Get("card/p_coin");
			}
			CardTexImage.transform.localPosition = new Vector3(0.08324f, -0.36f, -0.3f);
			CardTexImage.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			
			CardTexImageBtn.renderer.enabled=true;
			
			CardTexImage2Btn.renderer.enabled=false;
			
			CardTexImage3Btn.renderer.enabled=false;
			
			CardTexImage4Btn.renderer.enabled=false;
			
			CFBShareBtn.gameObject.SetActiveRecursively(false);
			CNoBtn.gameObject.SetActiveRecursively(true);
			break;
		// Quest end writes the reward line into CLabel2 and uses image 1 for coin, image 2 for
		// star and image 3 for exp, placing one, two or three of them by which rewards are
		// positive.
		case (int)POPUP_TYPE.POPUP_TYPE_QUEST_END :
			
				CLabel1Text.Text = scMultiLanguage.GetV("questcomplete");
				
				CLabel3Text.Text = "";
				CLabel2_2Text.Text = "";
				// Only image 1 gets a texture here; images 2 and 3 show whatever texture they
				// already carry.
				CardTexImageBtn.renderer.material.mainTexture = TMgr.Get("card/p_coin");
				CardTexImageBtn.transform.localScale=new Vector3(1.2f, 1.0f, 1.0f);
				// Image 4 is hidden for every quest reward combination.
				CardTexImage4Btn.renderer.enabled=false;
				string fr = scMultiLanguage.GetV("systemmgr4");
				string coin = scMultiLanguage.GetV("coin");
				string star = scMultiLanguage.GetV("star");
				string exp = scMultiLanguage.GetV("exp");
				
				// The branches are tried from all three rewards, through the pairs, down to single
				// rewards: coin 100, star 0, exp 50 falls into the coin-and-exp branch, putting
				// image 1 on the left, image 3 on the right and hiding image 2.
				cQuestData qdata=scQuestMgr.GetUserMainQuest(iDinoIndex);
				string rwcoin = scMultiLanguage.T(qdata.rwcoin);
				string rwstar = scMultiLanguage.T(qdata.rwstar);
				string rwexp = scMultiLanguage.T(qdata.rwexp);
				//여기까지고 보상을 골드, 보상스타 , 보상경험치를 다 같이 출력 
				if(qdata.rwcoin>0&&qdata.rwstar>0&&qdata.rwexp>0)
				{
					CLabel2Text.Text = fr+" : "+rwcoin+" "+coin+" "+rwstar+" "+star+" "+rwexp+" "+exp;
					
					CardTexImage.transform.localPosition = new Vector3(-1.651396f, -1.381317f, -0.15f);
					CardTexImage2.transform.localPosition = new Vector3(-0.1451874f, 0.502f, -0.25f);
					CardTexImage3.transform.localPosition = new Vector3(1.607379f, -1.449738f, -0.2f);
					CardTexImage.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
					CardTexImage2.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
					CardTexImage3.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
					
					CardTexImageBtn.renderer.enabled=true;
					
					CardTexImage2Btn.renderer.enabled=true;
					
					CardTexImage3Btn.renderer.enabled=true;
				}
				else if(qdata.rwcoin>0&&qdata.rwstar>0)
				{
					CLabel2Text.Text = fr+" : "+rwcoin+" "+coin+" "+rwstar+" "+star;
					CardTexImage.transform.localPosition = new Vector3(-1.618623f, -1.084686f, -0.2f);
					CardTexImage2.transform.localPosition = new Vector3(1.739171f, -1.173706f, -0.15f);
					
					CardTexImage.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
					CardTexImage2.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
					
					CardTexImageBtn.renderer.enabled=true;
					
					CardTexImage2Btn.renderer.enabled=true;
					CardTexImage3Btn.renderer.enabled=false;
				
				}
				else if(qdata.rwcoin>0&&qdata.rwexp>0)
				{
					CLabel2Text.Text = fr+" : "+rwcoin+" "+coin+" "+rwexp+" "+exp;
				CardTexImage.transform.localPosition = new Vector3(-1.618623f, -1.084686f, -0.2f);
				CardTexImage3.transform.localPosition = new Vector3(1.739171f, -1.173706f, -0.15f);
				
				
				CardTexImage.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
				CardTexImage3.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
				
				CardTexImageBtn.renderer.enabled=true;
				
				CardTexImage3Btn.renderer.enabled=true;
				
				CardTexImage2Btn.renderer.enabled=false;
				}
				else if(qdata.rwstar>0&&qdata.rwexp>0)
				{
					CLabel2Text.Text = fr+" : "+rwstar+" "+star+" "+rwexp+" "+exp;
				CardTexImage2.transform.localPosition = new Vector3(-1.618623f, -1.084686f, -0.2f);
				CardTexImage3.transform.localPosition = new Vector3(1.739171f, -1.173706f, -0.15f);
				
				
				CardTexImage2.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
				CardTexImage3.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
				
				CardTexImageBtn.renderer.enabled=false;
				
				CardTexImage3Btn.renderer.enabled=true;
				CardTexImage2Btn.renderer.enabled=true;
				
				}
				else if(qdata.rwcoin>0)
				{
					CLabel2Text.Text = fr+" : "+rwcoin+" "+coin;
					CardTexImage.transform.localPosition = new Vector3(0.08324957f, -0.3605042f, -0.15f);
					CardTexImageBtn.transform.localScale=new Vector3(1.0f, 1.0f, 1.0f);
					
					CardTexImageBtn.renderer.enabled=true;
					
					CardTexImage2Btn.renderer.enabled=false;
					
					CardTexImage3Btn.renderer.enabled=false;
				}
				else if(qdata.rwstar>0)
				{
					CLabel2Text.Text = fr+" : "+rwstar+" "+star;
					CardTexImage2.transform.localPosition = new Vector3(0.08324957f, -0.3605042f, -0.15f);
					CardTexImage2.transform.localScale=new Vector3(1.0f, 1.0f, 1.0f);
					
					CardTexImage2Btn.renderer.enabled=true;
					
					CardTexImageBtn.renderer.enabled=false;
					
					CardTexImage3Btn.renderer.enabled=false;
				}
				
				else if(qdata.rwexp>0)
				{
					CLabel2Text.Text = fr+" : "+rwexp+" "+exp;
					CardTexImage3.transform.localPosition = new Vector3(0.08324957f, -0.3605042f, -0.15f);
					CardTexImage3.transform.localScale=new Vector3(1.0f, 1.0f, 1.0f);
					
					CardTexImage3Btn.renderer.enabled=true;
					
					CardTexImageBtn.renderer.enabled=false;
					
					CardTexImage2Btn.renderer.enabled=false;
					
					
				}
				else
				{
					// With no positive reward only an error is logged, and the images keep their
					// state from the previous call.
					caltetix.Utility.sLog2.errln("unable Quest Reward");
				}
					
				CNoBtn.transform.localPosition = new Vector3(-0.0862987f, -5.283082f, -0.15f);
				// Both quest scroll lists are deactivated so the result popup is shown without
				// them.
				PopupMainQuestScroll.gameObject.SetActiveRecursively(false);
				PopupSubQuestScroll.gameObject.SetActiveRecursively(false);
				
				CFBShareBtn.gameObject.SetActiveRecursively(false);
				CNoBtn.gameObject.SetActiveRecursively(true);	
			
			
			break;
		case (int)POPUP_TYPE.POPUP_TYPE_BATTLE_END :
			
			// fr was declared in the quest-end section; switch sections share one scope in C#, so
			// it can be assigned here even though that declaration's initializer did not run.
			fr =scMultiLanguage.GetV("systemmgr4");
			CLabel3Text.Text = "";
			CLabel2_2Text.Text = "";
			// Any nonzero battle result counts as a win; the social amount is read as text from
			// the BattleWinSocial or BattleLoseSocial setting.
			if(scBattleMgr.GetBattleResult()!= 0)
			{
				CLabel1Text.Text = scMultiLanguage.GetV("win");
				
				CLabel2Text.Text = fr+" : "+scGameSettingInfo.GetS("BattleWinSocial")+" "+scMultiLanguage.GetV("social");
			}
			else
			{
			
				CLabel1Text.Text = scMultiLanguage.GetV("lose");
			CLabel2Text.Text = fr+" : "+scGameSettingInfo.GetS("BattleLoseSocial")+" "+scMultiLanguage.GetV("social");
			}
			
			// Battle results show no reward icons. Unlike the other cases, whole objects are
			// deactivated here, and the next call brings them back when it reactivates the popup.
			CardTexImage.gameObject.SetActiveRecursively(false);
			CardTexImage2.gameObject.SetActiveRecursively(false);
			CardTexImage3.gameObject.SetActiveRecursively(false);
			CardTexImageBtn.renderer.enabled=false;
			CardTexImage2Btn.renderer.enabled=false;
			CardTexImage3Btn.renderer.enabled=false;
			// Only image 4's renderer is turned on for battle results, alongside the share button.
			CardTexImage4Btn.renderer.enabled=true;
			
			CFBShareBtn.gameObject.SetActiveRecursively(true);
			CNoBtn.gameObject.SetActiveRecursively(false);
			break;
		// An unknown type shows the popup with both buttons hidden and the labels and images left
		// from the previous call.
		default:
			break;
		}
	}
	
	
	
}
