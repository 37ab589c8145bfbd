/*
 * Drives the popup layer each frame. Update works out which popup is open and stores a code for it
 * in iPopupState. It also refreshes the incubator, hybrid and zone-open countdown labels, and runs
 * each one's finish handling once by using per-slot flags. FixedUpdate animates the loading
 * spinner, the hybrid heart and the social reward card. UIRenderCheck reports whether any blocking
 * popup is showing. The daily-reward part works in order: DailyPopup loads its periods from
 * settings, then starts a one-second polling loop that shows the instantiated reward popup. The
 * popup's close button then claims the reward.
 */
using UnityEngine;
using System;

public partial class PopupManager : MonoBehaviour {

	/// <summary>
	/// Each active popup overwrites iPopupState, so if several are open the last one checked wins.
	/// The order is Etc 1, Store 2, Social 3, Incubator 5, HybridDetail 8, HybridScroll 9, Coupon
	/// 7, then ZoneOpen 6. If none is open, the state is reset to 0 at the end.
	/// </summary>
	public virtual void Update () {
		bool bTrue = true;

		bool bCheck = false;
		if(PopupEtc.gameObject.active == bTrue)
		{
			bCheck = true;
			iPopupState = 1;
		}

		if(PopupStore.gameObject.active == bTrue)
		{
			bCheck = true;
			iPopupState = 2;
		}

		if(PopupSocial.gameObject.active == bTrue)
		{
			bCheck = true;
			iPopupState = 3;
		}

		if(PopupIncubator.gameObject.active == bTrue)
		{
			bCheck = true;
			bIncubator = true;
			iPopupState = 5;
			// Each slot with time left gets an "hours minutes seconds" label written to its
			// "TimeLabel" child, and its flag is raised. For example, 3725 seconds gives iH=1,
			// iAH=125, iM=2 and iS=5. Leading zero units are dropped from the text.
			for(int j=0; j<sGameDB.GetIncubateSlotCount(); j++)
			{
				long iRemainTime = sGameDB.GetRemainIncubateTime(j);
				if((float)iRemainTime>(float)0)       																																														//부화시간
				{
					int iAH = 0;
					int iH = (int)(iRemainTime / 3600);
					iAH = (int)(iRemainTime % 3600);
					int iM = iAH/60;
					int iS = (int)(iRemainTime % 60);
					string str = string.Empty;
					if(iH <= 0 && iM > 0)		str = iM + " " + scMultiLanguage.GetV("timemgr4") + " " + iS + " " + scMultiLanguage.GetV("timemgr5");
					else if(iH <= 0 && iM <= 0)	str = iS + " " + scMultiLanguage.GetV("timemgr5");
					else str = iH + " " + scMultiLanguage.GetV("timemgr3") +" "+ iM + " "+scMultiLanguage.GetV("timemgr4")+" " + iS +" "+scMultiLanguage.GetV("timemgr5");
					string strObjName = "TimeLabel" + j;
					Transform obj = PopupIncubator.FindChild(strObjName);
					// If a slot's label is not found, the whole loop stops, so the later slots are
					// not updated this frame.
					if(obj == null)
					{
						break;
					}
					SpriteText obspr = (SpriteText)obj.GetComponent("SpriteText");
					if(obspr)obspr.Text = str;

					// Only slots 0 to 2 have flags. The flag records that a countdown was running,
					// so the finish step below runs once per hatch and not on every frame.
					if(j==0)
						bIncubatorOne = true;
					else if(j==1)
						bIncubatorTwo = true;
					else if(j==2)
						bIncubatorThree = true;
				}
				else
				{
					// Once the time left reaches zero, the finished images and text are applied
					// only if the slot's flag is still set and its stored incubate time is in the
					// past. The flag is then cleared.
					long vv = 0;
					if(j==0 && bIncubatorOne == true)
					{
						vv = sGameDB.GetIncubateTime(j);
						if(vv > 0 && ((float)(vv - sGameDB.GetTime()) < (float)0))
						{
							SetImage(1, j, 3);//품종 사진
							long itemId = sGameDB.GetIncubateItemId(j);
							cArrangeObject item = scGameModel.FindItem(itemId);
							SetImage2(j, item.iArrangeObjTableIndex);
							SetFinishTextLabel(j);
							bIncubatorOne = false;
						}
					}
					else if(j==1 && bIncubatorTwo == true)
					{
						vv = sGameDB.GetIncubateTime(j);
						if(vv > 0 && ((float)(vv - sGameDB.GetTime()) < (float)0))
						{
							SetImage(1, j, 3);
							long itemId = sGameDB.GetIncubateItemId(j);
							cArrangeObject item = scGameModel.FindItem(itemId);
							SetImage2(j, item.iArrangeObjTableIndex);
							SetFinishTextLabel(j);
							bIncubatorTwo = false;
						}
					}
					else if(j==2 && bIncubatorThree == true)
					{
						vv = sGameDB.GetIncubateTime(j);
						if(vv > 0 && ((float)(vv - sGameDB.GetTime()) < (float)0))
						{
							SetImage(1, j, 3);
							long itemId = sGameDB.GetIncubateItemId(j);
							cArrangeObject item = scGameModel.FindItem(itemId);
							SetImage2(j, item.iArrangeObjTableIndex);
							SetFinishTextLabel(j);
							bIncubatorThree = false;
						}
					}
				}
			}
		}
		else
			bIncubator = false;

		if(PopupHybridDetail.gameObject.active == bTrue)
		{
			bCheck = true;
			iPopupState = 8;
			UIButton uiBtn = (UIButton)PopupHybridDetail.FindChild("PopupClick").GetComponent("UIButton");
			// Moves the button alpha back and forth between 0 and 155 by fAlpha*7 each frame.
			// Later it is divided by 255, so the button's opacity peaks at about 0.61.
			if(bCehckInc)
			{
				fAlphaCount +=(fAlpha*7);
				if(fAlphaCount >= 155)
				{
					fAlphaCount = 155;
					bCehckInc = false;
				}
			}
			else
			{
				fAlphaCount -= (fAlpha*7);
				if(fAlphaCount <= 0)
				{
					fAlphaCount = 0;
					bCehckInc = true;
				}
			}

			Transform hybridA = PopupHybridDetail.FindChild("AHybrid");
			Transform hybridB = PopupHybridDetail.FindChild("BHybrid");
			long remainTime = sGameDB.GetRemainHybridTime(iCurrentPage);
			SpriteText obspr = (SpriteText)PopupHybridDetail.FindChild("PopupTimeLabel").GetComponent("SpriteText");
			long getTime = sGameDB.GetHybridTime(iCurrentPage);
			// The button stays hidden while a hybrid is finished, still running, or marked -1. It
			// shows only when the hybrid time is 0, meaning no hybrid has started on this page.
			if((float)getTime > (float)0 && getTime < sGameDB.GetTime())
			{
				uiBtn.renderer.enabled = false;
			}
			else if((float)getTime > (float)0 && (float)remainTime > (float)0)
			{
				uiBtn.renderer.enabled = false;
			}
			else if(getTime == -1)
			{
				uiBtn.renderer.enabled = false;
			}
			else if((int)getTime == 0)
			{
				uiBtn.renderer.enabled = true;
				// Where the button is placed depends on which dino sides are already chosen. Once
				// both sides are chosen, it is hidden again.
				if(com.iLeftSelectDinoIndex <= 0 && com.iRightSelectDinoIndex <= 0)
					uiBtn.transform.localPosition = new Vector3(-9.270241f,8.050721f,-0.5499964f);
				else if ( (( com.iLeftSelectDinoIndex > 0) && (com.iRightSelectDinoIndex <= 0)) )
					 uiBtn.transform.localPosition = new Vector3(9.045084f,8.050721f,-0.5499964f);
				if(com.iLeftSelectDinoIndex > 0 && com.iRightSelectDinoIndex > 0)
					uiBtn.renderer.enabled = false;
				else if (com.iLeftSelectDinoIndex > 0 &&  com.iRightSelectDinoIndex <= 0)
					uiBtn.renderer.enabled = true;
			}

			float temp2 = fAlphaCount/255;

			Color color = uiBtn.renderer.material.color;
			color.a = temp2;
			uiBtn.renderer.material.color = color;


			// The countdown for the current page uses the same hour, minute and second split and
			// the same drop-leading-units rule as the incubator labels.
			if((float)remainTime > (float)0)
			{
				int anHH = 0;
				int iHH = (int)(remainTime / 3600);
				anHH = (int)(remainTime % 3600);
				int iMM = anHH/60;
				int iSS = (int)(remainTime % 60);

				string str = string.Empty;
				if(iHH <= 0 && iMM > 0)			str = iMM + " " + scMultiLanguage.GetV("timemgr4") + " " + iSS + " " + scMultiLanguage.GetV("timemgr5");
				else if(iHH <= 0 && iMM <= 0)	str = iSS + " " + scMultiLanguage.GetV("timemgr5");
				else str = iHH + " " + scMultiLanguage.GetV("timemgr3") +" "+ iMM + " "+scMultiLanguage.GetV("timemgr4")+" " + iSS +" "+scMultiLanguage.GetV("timemgr5");
				obspr.Text = str;

				if(iCurrentPage == 0)
					bHybridOne = true;
				else if(iCurrentPage==1)
					bHybridTwo = true;
				else if(iCurrentPage==2)
					bHybridThree = true;
			}
			else
			{
				long vv = 0;
				// When the current page's countdown ends, this shows the blended result image,
				// hides the timer text and shows the result controls. It runs once, because it
				// clears that page's flag.
				if(iCurrentPage == 0 && bHybridOne == true)
				{
					vv = sGameDB.GetHybridTime(iCurrentPage);
					if(vv < sGameDB.GetTime())
					{
						Transform C = PopupHybridDetail.FindChild("CHybrid");
						UIButton uiBtnC = (UIButton)C.FindChild("DinoBliendImageC").GetComponent("UIButton");
						uiBtnC.renderer.material.mainTexture = TMgr.Get("Popup2/popupAlphabg");

						SetImage(2, 0, 3);
						obspr.renderer.enabled = false;
						bHybridOne = false;
						SetHybridResultHide(true);
					}
				}
				else if(iCurrentPage == 1 && bHybridTwo == true)
				{
					vv = sGameDB.GetHybridTime(iCurrentPage);
					if(vv < sGameDB.GetTime())
					{
						Transform C = PopupHybridDetail.FindChild("CHybrid");
						UIButton uiBtnC = (UIButton)C.FindChild("DinoBliendImageC").GetComponent("UIButton");
						uiBtnC.renderer.material.mainTexture = TMgr.Get("Popup2/popupAlphabg");

						SetImage(2, 0, 3);
						obspr.renderer.enabled = false;
						bHybridTwo = false;
						SetHybridResultHide(true);
					}
				}
				else if(iCurrentPage == 2 && bHybridThree == true)
				{
					vv = sGameDB.GetHybridTime(iCurrentPage);
					if(vv < sGameDB.GetTime())
					{
						Transform C = PopupHybridDetail.FindChild("CHybrid");
						UIButton uiBtnC = (UIButton)C.FindChild("DinoBliendImageC").GetComponent("UIButton");
						uiBtnC.renderer.material.mainTexture = TMgr.Get("Popup2/popupAlphabg");

						SetImage(2, 0, 3);
						obspr.renderer.enabled = false;
						bHybridThree = false;
						SetHybridResultHide(true);
					}
				}
			}
		}

		if(PopupHybridScroll.gameObject.active == bTrue)
		{
			bCheck = true;
			iPopupState = 9;
		}

		if(PopupCoupon.gameObject.active == bTrue)
		{
			bCheck = true;
			iPopupState = 7;
		}

		if( typeof(sGameDB) != null && sGameDB.GetZoneOpenIndex() >= 0)
		{
			// The stored times are divided by 1000, so nowtime is the number of seconds left until
			// the zone open time, and it is negative once that time has passed.
			long nowtime= (sGameDB.GetZoneOpenTime() - sGameDB.GetTime()) / 1000;
			// bZoneopenEndCheck makes this end step run only once. The step hides the popup, ends
			// the zone in the game DB, and tells the game model that this zone index is not open.
			if(nowtime < 0 && bZoneopenEndCheck == false)
			{
				PopupZoneOpen.gameObject.SetActiveRecursively(false);
				sGameDB.ZoneEnd();
				scGameModel.ZoneOpen(sGameDB.GetZoneOpenIndex(), false);
				bZoneopenEndCheck = true;
			}

			if(PopupZoneOpen.gameObject.active == bTrue)
			{
				bCheck = true;
				iPopupState = 6;
				if(sGameDB.GetZoneOpenIndex() >= 0)
				{
					Transform obj = PopupZoneOpen.FindChild("TimeLabel");
					SpriteText obspr = (SpriteText)obj.GetComponent("SpriteText");
					if(!obj.gameObject.active)
						obj.gameObject.SetActiveRecursively(true);
					if (typeof(scDataTable) != null)
					{
						// The label is shrunk to 0.7 scale only when the language is "eng"; every
						// other language keeps full scale.
						if(scDataTable.sLang == "kor")
							obspr.transform.localScale = new Vector3(1,1,1);
						else if(scDataTable.sLang == "eng")
							obspr.transform.localScale = new Vector3(0.7f,0.7f,1);
						else
							obspr.transform.localScale = new Vector3(1,1,1);
					}
					Transform btnobj = PopupZoneOpen.FindChild("btnLabel");
					SpriteText btnobspr = (SpriteText)btnobj.GetComponent("SpriteText");

					// The countdown and the button text are shown only when the popup was opened
					// for the zone that is currently opening. For any other zone, both labels show
					// fixed "conform" strings.
					if(iZoneOpenNum == sGameDB.GetZoneOpenIndex())
					{
						int ahh = 0;
						int hh = (int)(nowtime / 3600);
						ahh = (int)(nowtime % 3600);
						int mm = ahh/60;
						int ss = (int)(nowtime % 60);
						string str = scMultiLanguage.GetV("zoneopen1") + " " + hh + scMultiLanguage.GetV("timemgr3") + " " + mm+ scMultiLanguage.GetV("timemgr4") + " " + ss+ scMultiLanguage.GetV("timemgr5") + " " + scMultiLanguage.GetV("zoneopen2");
						obspr.Text = str;

						nowtime = (sGameDB.GetZoneOpenTime() - sGameDB.GetTime()) / 1000;
						// Counts one unit for each half hour that has started. For example, 4000
						// seconds left gives 4000/1800 = 2, plus 1, which is 3.
						int tempTime = (int)(nowtime / 1800) + 1;
						string tempstr = scMultiLanguage.T(tempTime);
						if(btnobspr) btnobspr.Text = scMultiLanguage.GetV("zoneopen3") + " "+ tempstr + " " + scMultiLanguage.GetV("star");
					}
					else
					{
						btnobspr.Text = scMultiLanguage.GetV("conform"+"");
						obspr.Text = scMultiLanguage.GetV("conform15"+"");
					}
				}
				else
				{
					Transform obj = PopupZoneOpen.FindChild("TimeLabel");
					if(obj.gameObject.active == bTrue)
						obj.gameObject.SetActiveRecursively(false);
				}
			}
		}
		if(bCheck == false)
			iPopupState = 0;
	}

	/// <summary>
	/// These animations step by Time.deltaTime or by fixed amounts per fixed step. The spinner
	/// turns 200 degrees per second around z while tilted 90 degrees on x.
	/// </summary>
	public virtual void FixedUpdate () {
		bool bTrue = true;
		if(PopupLoading.gameObject.active == bTrue)
		{
			rot += 200 * Time.deltaTime;
			PopupLoading.FindChild("Loadimg").gameObject.transform.rotation = Quaternion.Euler(90, 0, rot);
		}
		// The heart grows by 1 per second from its current scale, and its alpha counter drops by 5
		// each step. When the scale reaches 2, the scale and alpha are reset for the next run and
		// the heart is hidden.
		if(PopupHybridDetail.gameObject.active == bTrue && bHStart == true)
		{
			Transform temp = PopupHybridDetail.FindChild("PopupLove2");
			fScaleCount += 1 * Time.deltaTime;
			fA -= 5.0f;
			if(fScaleCount >= 2)
			{
				fScaleCount = 1;
				bHStart = false;
				fA = 255;
				if(temp.gameObject.active == bTrue)
					temp.gameObject.SetActiveRecursively(false);
			}

			float temp2 = fA/255;
			Color color = temp.renderer.material.color;
			color.a = temp2;
			temp.renderer.material.color = color;
			temp.localScale = new Vector3(fScaleCount, fScaleCount, 1); //힘내세요 FOR 하이브리드 별 파티클
		}

		if(PopupSocialReward.gameObject.active == bTrue && bRStart == true)
		{
			fScaleCount2 += 1   * Time.deltaTime;
			fA2 -= 6.0f;
			// Ends only when the card has reached scale 1.5 and its alpha has reached 0. At that
			// point the reward popup closes and any pending star-get alarm is queued once.
			if(fScaleCount2 >= 1.5 && fA2/255 <= 0)
			{
				fScaleCount2 = 1;
				bRStart = false;
				fA2 = 255;
				if(bOneCheck == bTrue)
					bOneCheck = false;
				if(PopupSocialReward.gameObject.active == bTrue)
				{
					PopupSocialReward.gameObject.SetActiveRecursively(false);
					if(HUDMgr.bCheckSocialReward == bTrue)
					{
						HUDMgr.bCheckSocialReward = false;
						scAlarmPopupMgr.AddPopup((int)POPUP_TYPE.POPUP_TYPE_STAR_GET, 0, null);
					}
				}
				// RewardCard is cleared here, so the fade block below skips its final step on this
				// frame.
				RewardCard = null;
			}
			if(RewardCard)
			{
				float temp2 = fA2/255;
				Color color = RewardCard.renderer.material.color;
				color.a = temp2;
				RewardCard.renderer.material.color = color;
				RewardCard.localScale = new Vector3(fScaleCount2, fScaleCount2, 1);
			}
		}
	}
	/// <summary>
	/// Returns true if any listed popup, the HUD loading screen or vLsgo is active. Each reference
	/// is checked with Unity's object test first, so a missing popup counts as not shown.
	/// </summary>
	public virtual bool UIRenderCheck()
	{
		bool bTrue = true;
		bool bCheck = false;

		if(PopupEtc && PopupEtc.gameObject.active == bTrue)
			bCheck = true;
		if(PopupStore && PopupStore.gameObject.active == bTrue)
			bCheck = true;
		if(PopupSocial && PopupSocial.gameObject.active == bTrue)
			bCheck = true;
		if(PopupIncubator && PopupIncubator.gameObject.active == bTrue)
			bCheck = true;
		if(PopupHyBrid && PopupHyBrid.gameObject.active == bTrue)
			bCheck = true;
		if(PopupHybridScroll && PopupHybridScroll.gameObject.active == bTrue)
			bCheck = true;
		if(PopupNeighborScroll && PopupNeighborScroll.gameObject.active == bTrue)
			bCheck = true;
		if(PopupDinoScroll && PopupDinoScroll.gameObject.active == bTrue)
			bCheck = true;
		if(PopupMyDinoScroll && PopupMyDinoScroll.gameObject.active == bTrue)   // mydino star scroll
			bCheck = true;
		if(PopupCoinScroll && PopupCoinScroll.gameObject.active == bTrue)
			bCheck = true;
		if(PopupStaffScroll && PopupStaffScroll.gameObject.active == bTrue)
			bCheck = true;
		if(PopupFoodScroll && PopupFoodScroll.gameObject.active == bTrue)
			bCheck = true;
		if(PopupFacScroll && PopupFacScroll.gameObject.active == bTrue)
			bCheck = true;
		if(PopupDecoScroll && PopupDecoScroll.gameObject.active == bTrue)
			bCheck = true;
		if(PopupMainQuestScroll && PopupMainQuestScroll.gameObject.active == bTrue)
			bCheck = true;
		if(PopupHybridDetail && PopupHybridDetail.gameObject.active == bTrue)
			bCheck = true;
		if(PopupSubQuestScroll && PopupSubQuestScroll.gameObject.active == bTrue)
			bCheck = true;
		if(PopupCoupon && PopupCoupon.gameObject.active == bTrue)
			bCheck = true;
		if(PopupBattle && PopupBattle.gameObject.active == bTrue)
			bCheck = true;
		if(HUDMgr.HUDLoading && HUDMgr.HUDLoading.gameObject.active == bTrue)
			bCheck = true;
		if(vLsgo && vLsgo.active == bTrue)
			bCheck = true;
		return bCheck;
	}
	public virtual void	StartPopupDailyReward()
	{
		// Swaps the PopupDailyReward field from the prefab to a new instance. All later show, hide
		// and close calls work on that instance, so this must run before SetDailyTime can show it.
		PopupDailyReward = (Transform)UnityEngine.Object.Instantiate(PopupDailyReward);

		UIButton uiBtn = null;
		// The true argument includes inactive children, so every UIButton is wired to this script.
		// Only the one named "PopupCloseBtn" also gets the close-and-claim delegate.
		Component[] uiComponents =  PopupDailyReward.GetComponentsInChildren(typeof(UIButton), true);

		for(int i=0; i<uiComponents.Length; i++)
		{
			uiBtn = (UIButton)uiComponents[i];

			if(uiBtn)
			{
				uiBtn.scriptWithMethodToInvoke = this;
				string strBtnName = uiBtn.name;
				if(strBtnName == "PopupCloseBtn")
					uiBtn.SetValueChangedDelegate(delegate (IUIObject obj) { SetInvokePopupDailyCloseBtn(); });
			}
		}
		PopupDailyReward.gameObject.SetActiveRecursively(false);
	}
	/// <summary>
	/// The long division already truncates, so Math.Floor gets a whole number. For example, t=250,
	/// offset 10 and period 100 give 240/100 = 2.
	/// </summary>
	public virtual long DayRewardn(long t) {
		double temp = (double)((t - iDayRewardOffset) / iDayRewardPeriod);
		long resultTime = (long)Math.Floor(temp);
		return resultTime;
	}
	public virtual void IsCheckDaily() {
		SetDailyTime();
		// Calls itself again through sTimer after a 1000 delay, which makes a polling loop. Each
		// outside call to SetDaily or IsCheckDaily starts another such loop.
		sTimer.SetDelay(1000, new ArgCallback(new UnityScript.Lang.Array(this), delegate (UnityScript.Lang.Array args) { IsCheckDaily(); }));
	}

	public virtual void	SetDailyTime()
	{
		// Skips while iDayRewardOffset is -1, and skips when the stored reward time equals
		// beforeTime. This way each new reward timestamp is handled only once.
		if(iDayRewardOffset != -1 && beforeTime != sGameDB.mydb.park.iDayRewardTime)
		{
			long now = sGameDB.GetTime();
			long del =(now  - sGameDB.mydb.park.iDayRewardTime);
			// beforeTime is updated only when del is positive. A reward time that is not yet in
			// the past is therefore checked again on the next poll.
			if(del > 0)
			{
				// The streak goes up by one when the last reward is within one period, and
				// otherwise resets to 1. It is then capped. For example, with 3 days, del inside
				// the period and a max of 7, the count is 4; with del outside the period, it is 1.
				int	count = (del <= iDayRewardPeriod) ? (sGameDB.mydb.park.iDayRewardDays + 1) : 1;
				count = (count <= iDayRewardContinueMax) ? count : iDayRewardContinueMax;
				// With the dev "quickreward" setting on, the reward is claimed at once and no
				// popup is shown.
				if(g.DevCfg.Get_boolean("quickreward", false))
				{
					sGameDB.DayReward();
				}
				else
				{
					if(scDataTable.sLang != null)
					{
						PopupDailyReward.gameObject.SetActiveRecursively(true);
						SetDailyCheckimage(count);

					}
				}
				beforeTime = sGameDB.mydb.park.iDayRewardTime;
			}
		}
	}



	public virtual void DailyPopup()
	{
		// The offset and period settings are read as minutes and stored as milliseconds. int.Parse
		// throws if a setting is not a whole number.
		string DAYREWARDOFFSET	= scGameSettingInfo.GetS("FavorOffset");
		iDayFavorOffset = int.Parse(DAYREWARDOFFSET) * 60 * 1000;

		string DAYREWARDPERIOD	= scGameSettingInfo.GetS("FavorPeriod");
		iDayFavorPeriod = int.Parse(DAYREWARDPERIOD) * 60 * 1000;

		DAYREWARDOFFSET	= scGameSettingInfo.GetS("DayRewardOffset");
		iDayRewardOffset = int.Parse(DAYREWARDOFFSET) * 60 * 1000;

		DAYREWARDPERIOD	= scGameSettingInfo.GetS("DayRewardPeriod");
		iDayRewardPeriod = int.Parse(DAYREWARDPERIOD) * 60 * 1000;


		string DAYREWARDCONTINUEMAX	= scGameSettingInfo.GetS("DayRewardContinueMax");
		iDayRewardContinueMax = int.Parse(DAYREWARDCONTINUEMAX);

		// Runs after the reward period and offset fields are set, because the first poll uses them
		// right away.
		SetDaily();
		IsCheckFavorDay();

		int nFreeDino = int.Parse(scGameSettingInfo.GetS("ToDayDinoCount"));
		// Day index since the epoch, taken from the millisecond clock. For example, day 19000 with
		// nFreeDino 7 gives 19000 % 7 = 2, so the current day is 3. A setting of 0 would cause a
		// divide-by-zero exception.
		int nTime = (int)(sGameDB.GetTime() / (1000*60*60*24))	;

		com.iCurrentDay = (nTime % nFreeDino)+1;

		string DINOLIMITLV = scGameSettingInfo.GetS("DinoLimitLevel");
		DinoLimit = int.Parse(DINOLIMITLV);
	}
	/// <summary>
	/// Does nothing if com is null. Otherwise it plays the click sound, hides the reward popup, and
	/// then claims the daily reward through the game DB.
	/// </summary>
	public virtual void	SetInvokePopupDailyCloseBtn() {
		if(com == null)
			return;
		com.SoundPlay(1);
		if(PopupDailyReward)
			PopupDailyReward.gameObject.SetActiveRecursively(false);
		sGameDB.DayReward();
	}
	public virtual void SetDaily() {
		IsCheckDaily();
	}
}
