/*
 * Drives several popups of the park screen: the Facebook share prompt, a like-and-battle card
 * view, a park grade panel, a battle recharge prompt and a social reward card pick. Each Start
 * method replaces its popup field with an instantiated copy, binds child buttons by name to
 * handlers of this class, and hides the copy, so it must run before any handler that shows or
 * hides that popup. The four share handlers close the share popup, then move the tutorial to a
 * step chosen from its current step and iShareType. They then clear scAlarmPopupMgr.bShowPopup
 * and, for share type 5, drop the main quest. SetFacebookShare and SetTextDesc build the wall post
 * text for the share types.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

public partial class PopupManager : MonoBehaviour
{
	/// <summary>
	/// Share button handler. When onGetCheckFBLogin reports no login, it sets bFBLogIn, shows the
	/// confirm dialog with the login text and leaves the share popup open. Otherwise it posts
	/// iShareType's message through SetFacebookShare and then applies the shared tutorial step
	/// mapping.
	/// </summary>
	public virtual void SetInvokePopupFBShareBtn()
	{
		com.SoundPlay(1);
		if (!HUDMgr.onGetCheckFBLogin())
		{
			bFBLogIn = true;
			Transform labelTransform = PopupConform.FindChild("CLabel");
			var labelText = (SpriteText)labelTransform.GetComponent("SpriteText");
			object loginText = scMultiLanguage.GetV("fblogin");
			// Any value that is not already a string is converted through the Boo runtime, so the
			// string cast below gets a string.
			if (!(loginText is string)) loginText = Boo.Lang.Runtime.RuntimeServices.Coerce(loginText, typeof(string));
			labelText.Text = (string)loginText;
			SetConformDialogOpen();
		}
		else
		{
			PopupShare.gameObject.SetActiveRecursively(false);
			SetFacebookShare(iShareType);
			if (scTutorial.IsStart())
			{
				int nStep = scTutorial.GetStep();
				// Step mapping: 5, 11, 22 and 34 advance; 9 goes back to 8; 48 advances only for
				// share type 5; 43, 44 and 46 jump to 39 only for share type 2 with a
				// RankUpArrange whose itypeid is not 1000; 14 goes to 13; 20 and 21 go to 23; any
				// other step is left as is.
				switch (nStep)
				{
					case 5:
					case 11:
					case 22:
					case 34:
						scTutorial.NextStep();
						break;
					default:
						if (nStep == 9)
							scTutorial.SetStep(8);
						else if (nStep == 48)
						{
							if (iShareType == 5)
								scTutorial.NextStep();
						}
						else
						{
							switch (nStep)
							{
								case 44:
								case 43:
								case 46:
									if (iShareType == 2 && RankUpArrange != null && RankUpArrange.itypeid != 1000)
										scTutorial.SetStep(39);
									break;
								default:
									if (nStep == 14)
										scTutorial.SetStep(13);
									else if (nStep == 21 || nStep == 20)
										scTutorial.SetStep(23);
									break;
							}
						}

						break;
				}
			}

			// Runs on the logged-in path whether or not the tutorial is active.
			scAlarmPopupMgr.bShowPopup = false;
			if (iShareType == 5)
				scQuestMgr.RemoveMainQuest();
		}
	}

	/// <summary>
	/// Close button handler: same tutorial mapping and cleanup as the share button, but it neither
	/// checks the login nor posts anything.
	/// </summary>
	public virtual void SetInvokePopupShareCloseBtn()
	{
		com.SoundPlay(1);
		PopupShare.gameObject.SetActiveRecursively(false);
		if (scTutorial.IsStart())
		{
			int nStep = scTutorial.GetStep();
			switch (nStep)
			{
				case 5:
				case 11:
				case 22:
				case 34:
					scTutorial.NextStep();
					break;
				default:
					if (nStep == 9)
						scTutorial.SetStep(8);
					else if (nStep == 48)
					{
						if (iShareType == 5)
							scTutorial.NextStep();
					}
					else
					{
						switch (nStep)
						{
							case 44:
							case 43:
							case 46:
								if (iShareType == 2 && RankUpArrange != null && RankUpArrange.itypeid != 1000)
									scTutorial.SetStep(39);
								break;
							default:
								if (nStep == 14)
									scTutorial.SetStep(13);
								else if (nStep == 21 || nStep == 20)
									scTutorial.SetStep(23);
								break;
						}
					}

					break;
			}
		}

		scAlarmPopupMgr.bShowPopup = false;
		if (iShareType == 5)
			scQuestMgr.RemoveMainQuest();
	}

	/// <summary>
	/// "No" button handler. Its branches test step 14 earlier than the other handlers do, but the
	/// step values are distinct, so each step gets the same result as in the close handler.
	/// </summary>
	public virtual void SetInvokePopupShareNoBtn()
	{
		com.SoundPlay(1);
		PopupShare.gameObject.SetActiveRecursively(false);
		if (scTutorial.IsStart())
		{
			int nStep = scTutorial.GetStep();
			switch (nStep)
			{
				case 5:
				case 11:
				case 22:
				case 34:
					scTutorial.NextStep();
					break;
				default:
					if (nStep == 9)
						scTutorial.SetStep(8);
					else if (nStep == 48)
					{
						if (iShareType == 5)
							scTutorial.NextStep();
					}
					else if (nStep == 14)
						scTutorial.SetStep(13);
					else
					{
						switch (nStep)
						{
							case 44:
							case 43:
							case 46:
								if (iShareType == 2 && RankUpArrange != null && RankUpArrange.itypeid != 1000)
									scTutorial.SetStep(39);
								break;
							default:
								if (nStep == 21 || nStep == 20)
									scTutorial.SetStep(23);
								break;
						}
					}

					break;
			}
		}

		scAlarmPopupMgr.bShowPopup = false;
		if (iShareType == 5)
			scQuestMgr.RemoveMainQuest();
	}

	/// <summary>
	/// Posts a wall message for share types 1 to 4; any other type posts nothing. Types 1 and 4
	/// pass mode 0 with empty picture arguments, while types 2 and 3 pass mode 1 with
	/// strCheckPickURL, the dino name and a stat line from SetTextDesc.
	/// </summary>
	public virtual void SetFacebookShare(int iType)
	{
		string strmessage = string.Empty;
		string strlink = "Hello Dino";
		switch (iType)
		{
			case 1:
			{
				// Only the word order changes by language. For "eng" the label comes first, then
				// the level and "!", for example label, space, 12, "!". For "kor" and every other
				// language the level comes first.
				if (scDataTable.sLang == "kor")
					strmessage = scGameModel.GetGameLevel() + " " + scMultiLanguage.GetV("conform23") + "\n" + scMultiLanguage.GetV("conform231");
				else if (scDataTable.sLang == "eng")
					strmessage = scMultiLanguage.GetV("conform23") + " " + scGameModel.GetGameLevel() + "!\n" + scMultiLanguage.GetV("conform231");
				else
					strmessage = scGameModel.GetGameLevel() + " " + scMultiLanguage.GetV("conform23") + "\n" + scMultiLanguage.GetV("conform231");
				strlink = "Hello Dino";
				HUDMgr.onSetWallPhoto(0, string.Empty, string.Empty, strmessage, strlink, strlink);
				break;
			}
			case 2:
			{
				strlink = "Hello Dino";
				// The English text uses the grade2/grade1 keys around the rank, while the other
				// languages use conform26 and conform24 and add no spaces around the rank.
				if (scDataTable.sLang == "kor")
					strmessage = strCheckDinoName + scMultiLanguage.GetV("conform26") + " " + strCheckRank + scMultiLanguage.GetV("conform24");
				else if (scDataTable.sLang == "eng")
					strmessage = strCheckDinoName + " " + scMultiLanguage.GetV("grade2") + " " + strCheckRank + " " + scMultiLanguage.GetV("grade1") + "\n" + scMultiLanguage.GetV("conform24");
				else
					strmessage = strCheckDinoName + scMultiLanguage.GetV("conform26") + " " + strCheckRank + scMultiLanguage.GetV("conform24");
				strlink = SetTextDesc(strCheckRank);
				HUDMgr.onSetWallPhoto(1, string.Empty, strCheckPickURL, strmessage, strCheckDinoName, strlink);
				break;
			}
			case 3:
			{
				strmessage = strCheckDinoName + " " + scMultiLanguage.GetV("conform25");
				strlink = "Hello Dino";
				// The description argument is the stat line built from RankUpArrange for
				// strCheckRank, or "Hello Dino" when RankUpArrange is null.
				strlink = SetTextDesc(strCheckRank);
				HUDMgr.onSetWallPhoto(1, string.Empty, strCheckPickURL, strmessage, strCheckDinoName, strlink);
				break;
			}
			case 4:
			{
				object wallText = scMultiLanguage.GetV("conform27");
				if (!(wallText is string)) wallText = Boo.Lang.Runtime.RuntimeServices.Coerce(wallText, typeof(string));
				// Type 4 passes the default "Hello Dino" as both the name and description
				// arguments.
				HUDMgr.onSetWallPhoto(0, string.Empty, string.Empty, (string)wallText, strlink, strlink);
				break;
			}
		}
	}

	/// <summary>
	/// Returns "Hello Dino" when RankUpArrange is null. Otherwise it returns one line of fields,
	/// each framed by " / ": zoological name, weight, length, grade letter, attack and stamina,
	/// with attack and stamina read at the index of the grade letter.
	/// </summary>
	public virtual string SetTextDesc(string strCheckRank)
	{
		string strlink = "Hello Dino";
		if (RankUpArrange != null)
		{
			string strZoological = scMultiLanguage.GetV("ZoologicalName") + ": " + RankUpArrange.strZoologicalName;
			string strSize = string.Empty;
			// Weights of 1000 or more are divided by 1000 and truncated by the int cast, so 2500
			// shows as 2 followed by the weight1 label. Smaller weights show as is with a literal
			// "kg".
			if (RankUpArrange.iWeight >= 1000)
			{
				int weightUnit = checked((int)(RankUpArrange.iWeight / 1000));
				strSize = scMultiLanguage.GetV("weight") + ": " + weightUnit + scMultiLanguage.GetV("weight1");
			}
			else
				strSize = scMultiLanguage.GetV("weight") + ": " + RankUpArrange.iWeight + "kg";

			string strLength = scMultiLanguage.GetV("length") + ": " + RankUpArrange.fLength + "m";
			int iGrade = 0;
			// N, R, U and L map to indexes 0 to 3. Any other letter keeps index 0, so it shows
			// grade-N stats but prints the letter as given.
			if (strCheckRank == "N")
				iGrade = 0;
			else if (strCheckRank == "R")
				iGrade = 1;
			else if (strCheckRank == "U")
				iGrade = 2;
			else if (strCheckRank == "L")
				iGrade = 3;
			string strGrade = scMultiLanguage.GetV("grade1") + ": " + strCheckRank;
			string strAttack = scMultiLanguage.GetV("attack") + ": " + RankUpArrange.aigradeAttack[iGrade];
			string strStamina = scMultiLanguage.GetV("stamina") + ": " + RankUpArrange.aiAgradeVal[iGrade];
			strlink = " / " + strZoological + " / " + strSize + " / " + strLength + " / " + strGrade + " / " + strAttack + " / " + strStamina + " / ";
		}

		return strlink;
	}

	/// <summary>
	/// "Yes" button handler. It has the same login gate as the share button, but it posts nothing.
	/// Its tutorial mapping has no cases for steps 9 and 34. At step 48 it first ORs the TRAINING
	/// bit into the saved tutorial step, unless that stage is already complete.
	/// </summary>
	public virtual void SetInvokePopupShareYesBtn()
	{
		com.SoundPlay(1);
		if (!HUDMgr.onGetCheckFBLogin())
		{
			bFBLogIn = true;
			Transform labelTransform = PopupConform.FindChild("CLabel");
			var labelText = (SpriteText)labelTransform.GetComponent("SpriteText");
			object loginText = scMultiLanguage.GetV("fblogin");
			if (!(loginText is string)) loginText = Boo.Lang.Runtime.RuntimeServices.Coerce(loginText, typeof(string));
			labelText.Text = (string)loginText;
			SetConformDialogOpen();
		}
		else
		{
			if (scTutorial.IsStart())
			{
				int nStep = scTutorial.GetStep();
				switch (nStep)
				{
					case 5:
					case 11:
					case 22:
						scTutorial.NextStep();
						break;
					default:
						if (nStep == 48)
						{
							if (!scTutorial.GetComplete(scTutorial.TRAINING)) sGameDB.TutorialStep(sGameDB.GetTutorialStep() | scTutorial.TRAINING);
							if (iShareType == 5)
								scTutorial.NextStep();
						}
						else
						{
							switch (nStep)
							{
								case 44:
								case 43:
								case 46:
									if (iShareType == 2 && RankUpArrange != null && RankUpArrange.itypeid != 1000)
										scTutorial.SetStep(39);
									break;
								default:
									if (nStep == 14)
										scTutorial.SetStep(13);
									else if (nStep == 21 || nStep == 20)
										scTutorial.SetStep(23);
									break;
							}
						}

						break;
				}
			}

			// Unlike the other share handlers, the popup is hidden only after the tutorial update.
			PopupShare.gameObject.SetActiveRecursively(false);
			scAlarmPopupMgr.bShowPopup = false;
			if (iShareType == 5)
				scQuestMgr.RemoveMainQuest();
		}
	}

	public virtual void StartPopupLikeAndBattle()
	{
		// The prefab field is overwritten with its clone, so a second call would clone the live
		// instance rather than the prefab.
		PopupLikeAndBattle = (Transform)UnityEngine.Object.Instantiate(PopupLikeAndBattle);
		UIButton button = null;
		// Passing true also collects buttons on inactive children, so buttons hidden in the prefab
		// still get bound.
		Component[] componentsInChildren = PopupLikeAndBattle.GetComponentsInChildren(typeof(UIButton), true);
		for (int i = 0; i < componentsInChildren.Length; i = checked(i + 1))
		{
			button = (UIButton)componentsInChildren[i];
			if (button)
			{
				// Each button gets this component as its invoke target. Only the close and battle
				// buttons also get a value-changed delegate.
				button.scriptWithMethodToInvoke = this;
				string buttonName = button.name;
				if (buttonName == "PopupCloseBtn")
					button.SetValueChangedDelegate(delegate { SetInvokePopupLikeCloseBtn(); });
				else if (buttonName == "BattleBtn")
					button.SetValueChangedDelegate(delegate { SetInvokePopupLikeBattleBtn(); });
			}
		}

		PopupLikeAndBattle.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Shows the like-and-battle popup and fills its card from the arrange table entry of
	/// UseArrangeObj. The object is kept in UseArrangeTemp so that the texture polling in
	/// IsCheckTexture can tell whether the popup still shows it.
	/// </summary>
	public virtual void SetLikeAndBattleSet(cArrangeObject UseArrangeObj)
	{
		PopupLikeAndBattle.gameObject.SetActiveRecursively(true);
		cArrangeObjectInfo arrangeInfo = null;
		Transform cardTransform = null;
		Transform labelTransform = null;
		arrangeInfo = scDataTable.GetArrangeObjectInfo(UseArrangeObj.iArrangeObjTableIndex);
		// Requests the card texture load before the texture is read below. A missing texture is
		// swapped in later by IsCheckTexture.
		scObjTexLoadingManager.ReserveLoadCard(UseArrangeObj.iArrangeObjTableIndex);
		UseArrangeTemp = UseArrangeObj;
		labelTransform = PopupLikeAndBattle.FindChild("CLabel");
		var labelText = (SpriteText)labelTransform.GetComponent("SpriteText");
		labelText.Text = arrangeInfo.sLocalName;
		cardTransform = PopupLikeAndBattle.FindChild("Card");
		var dinoImageBtn = (UIButton)cardTransform.FindChild("DinoImage").GetComponent("UIButton");
		// A loaded texture shows at full scale. Otherwise the "card/notloading" placeholder is
		// shown shrunk to 0.2 by 0.3.
		if ((bool)arrangeInfo.tCardTexture)
		{
			dinoImageBtn.renderer.material.mainTexture = arrangeInfo.tCardTexture;
			dinoImageBtn.transform.localScale = new Vector3(1, 1, 1);
		}
		else
		{
			dinoImageBtn.renderer.material.mainTexture = TMgr.Get("card/notloading");
			dinoImageBtn.transform.localScale = new Vector3(0.2f, 0.3f, 1);
		}

		IsCheckTexture(arrangeInfo);
		var moneyImageBtn = (UIButton)cardTransform.FindChild("DinoMoneyImage").GetComponent("UIButton");
		var moneyText = (SpriteText)cardTransform.FindChild("Money").GetComponent("SpriteText");
		string strCost = scMultiLanguage.T(arrangeInfo.iCost);
		// Wealth type 0 shows the coin icon and every other type shows the star. The cost text is
		// the same in both cases.
		if ((int)arrangeInfo.eWealthType == 0)
		{
			moneyImageBtn.renderer.material.mainTexture = TMgr.Get("card/card_coin");
			moneyText.Text = string.Empty + strCost;
		}
		else
		{
			moneyImageBtn.renderer.material.mainTexture = TMgr.Get("card/card_star");
			moneyText.Text = string.Empty + strCost;
		}

		// The item grade drives the frame texture, the rank letter and the attack and stamina
		// indexes. A grade outside 0 to 3 leaves the frame texture null and the rank text
		// unchanged.
		int iGrade = sGameDB.GetItemGrade(UseArrangeObj.iItemId);
		var cardFrameBtn = (UIButton)cardTransform.FindChild("DinoCardImage").GetComponent("UIButton");
		Texture2D frameTexture = null;
		if (iGrade == 0)
			frameTexture = TMgr.GetLang("card_nomal");
		else if (iGrade == 1)
			frameTexture = TMgr.GetLang("card_rare");
		else if (iGrade == 2)
			frameTexture = TMgr.GetLang("card_unique");
		else if (iGrade == 3)
			frameTexture = TMgr.GetLang("card_legend");
		cardFrameBtn.renderer.material.mainTexture = frameTexture;
		var dinoNameText = (SpriteText)cardTransform.FindChild("DinoName").GetComponent("SpriteText");
		dinoNameText.Text = arrangeInfo.sLocalName;
		var levelText = (SpriteText)cardTransform.FindChild("Level").GetComponent("SpriteText");
		levelText.Text = arrangeInfo.iLevel.ToString();
		var rankText = (SpriteText)cardTransform.FindChild("Rank").GetComponent("SpriteText");
		if (iGrade == 0)
			rankText.Text = "N";
		else if (iGrade == 1)
			rankText.Text = "R";
		else if (iGrade == 2)
			rankText.Text = "U";
		else if (iGrade == 3)
			rankText.Text = "L";
		var attackText = (SpriteText)cardTransform.FindChild("Attack").GetComponent("SpriteText");
		attackText.Text = string.Empty + arrangeInfo.aigradeAttack[iGrade];
		var staminaText = (SpriteText)cardTransform.FindChild("Stamina").GetComponent("SpriteText");
		staminaText.Text = string.Empty + arrangeInfo.aiAgradeVal[iGrade];
		// Opening the card at tutorial step 29 advances the tutorial. SetInvokePopupLikeCloseBtn
		// steps back when the popup closes at step 30.
		if (scTutorial.IsStart() && scTutorial.GetStep() == 29)
			scTutorial.NextStep();
	}

	/// <summary>
	/// Polls until the card texture is ready. Polling stops once UseArrangeTemp is null or refers
	/// to another table entry, compared by reference. When iLoadCardTex reaches 2, it applies the
	/// texture at full scale and stops. In every other case it schedules itself again after a delay
	/// of 500.
	/// </summary>
	public virtual void IsCheckTexture(cArrangeObjectInfo cInfo)
	{
		if (UseArrangeTemp == null || scDataTable.GetArrangeObjectInfo(UseArrangeTemp.iArrangeObjTableIndex) != cInfo)
			return;
		if (cInfo.iLoadCardTex == 2)
		{
			Transform cardTransform = PopupLikeAndBattle.FindChild("Card");
			var dinoImageBtn = (UIButton)cardTransform.FindChild("DinoImage").GetComponent("UIButton");
			dinoImageBtn.renderer.material.mainTexture = cInfo.tCardTexture;
			dinoImageBtn.transform.localScale = new Vector3(1, 1, 1);
			return;
		}

		// The callback captures cInfo, so each retry checks the same table entry that was passed
		// in the first time.
		sTimer.SetDelay(500L, new ArgCallback(new UnityScript.Lang.Array(this), delegate (UnityScript.Lang.Array args) {
			IsCheckTexture(cInfo);
		}));
	}

	public virtual void SetInvokePopupLikeCloseBtn()
	{
		com.SoundPlay(1);
		PopupLikeAndBattle.gameObject.SetActiveRecursively(false);
		if (scTutorial.IsStart() && scTutorial.GetStep() == 30)
			scTutorial.PrevStep();
	}

	/// <summary>
	/// Battle button: with zero battle points it keeps the popup open and shows the confirm dialog
	/// with the recharge text. Otherwise it hides the popup and starts the battle through
	/// SetInvokeBattle. Unlike the other handlers, it plays no click sound.
	/// </summary>
	public virtual void SetInvokePopupLikeBattleBtn()
	{
		if (HUDMgr.iBattlePoint == 0)
		{
			Transform labelTransform = PopupConform.FindChild("CLabel");
			var labelText = (SpriteText)labelTransform.GetComponent("SpriteText");
			if ((bool)labelText)
				labelText.Text = scMultiLanguage.GetV("reBattlepoint3") + "\n" + scMultiLanguage.GetV("reBattlepoint4");
			SetConformDialogOpen();
		}
		else
		{
			PopupLikeAndBattle.gameObject.SetActiveRecursively(false);
			SetInvokeBattle();
		}
	}

	public virtual void SetInvokePopupLikeLikeBtn()
	{
	}

	/// <summary>
	/// Same setup pattern as the other Start methods, but only the close button gets a delegate.
	/// </summary>
	public virtual void StartPopupParkGrade()
	{
		PopupParkGrade = (Transform)UnityEngine.Object.Instantiate(PopupParkGrade);
		UIButton button = null;
		Component[] componentsInChildren = PopupParkGrade.GetComponentsInChildren(typeof(UIButton), true);
		for (int i = 0; i < componentsInChildren.Length; i = checked(i + 1))
		{
			button = (UIButton)componentsInChildren[i];
			if (button)
			{
				button.scriptWithMethodToInvoke = this;
				string buttonName = button.name;
				if (buttonName == "PopupCloseBtn")
					button.SetValueChangedDelegate(delegate { SetInvokeParkGradeCloseBtn(); });
			}
		}

		PopupParkGrade.gameObject.SetActiveRecursively(false);
	}

	public virtual void SetInvokeParkGradeCloseBtn()
	{
		com.SoundPlay(1);
		PopupParkGrade.gameObject.SetActiveRecursively(false);
	}

	public virtual void SetFavorTime()
	{
	}

	public virtual void IsCheckFavorDay()
	{
		sTimer.SetDelay(1000L, new ArgCallback(new UnityScript.Lang.Array(this), delegate (UnityScript.Lang.Array args) {
			IsCheckFavorDay();
		}));
	}

	/// <summary>
	/// Binds CBattleBtn and CChargeBtn to the battle and recharge handlers, then hides the popup.
	/// </summary>
	public virtual void StartPopupBattleReCharge()
	{
		PopupBattleReCharge = (Transform)UnityEngine.Object.Instantiate(PopupBattleReCharge);
		UIButton button = null;
		Component[] componentsInChildren = PopupBattleReCharge.GetComponentsInChildren(typeof(UIButton), true);
		for (int i = 0; i < componentsInChildren.Length; i = checked(i + 1))
		{
			button = (UIButton)componentsInChildren[i];
			if (button)
			{
				button.scriptWithMethodToInvoke = this;
				string buttonName = button.name;
				if (buttonName == "CBattleBtn")
					button.SetValueChangedDelegate(delegate { SetInvokePopupBattleReChargeBattlebtn(); });
				else if (buttonName == "CChargeBtn")
					button.SetValueChangedDelegate(delegate { SetInvokePopupBattleReChargeReChargebtn(); });
			}
		}

		PopupBattleReCharge.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// When CheckVandMy passes, it clears the neighbor list, switches the social button to the
	/// "battleto" texture, opens the neighbor scroll and requests the friend list. At tutorial step
	/// 25 it jumps to 27. Otherwise it shows the no-battle notice. Both paths clear bBattleCheck
	/// and hide the recharge popup.
	/// </summary>
	public virtual void SetInvokePopupBattleReChargeBattlebtn()
	{
		com.SoundPlay(1);
		if (sGameDB.CheckVandMy())
		{
			sNeighborlist.ClearList(true);
			var socialBtn = (UIButton)PopupNeighborScroll.FindChild("PopupSocialBtn").GetComponent("UIButton");
			socialBtn.renderer.material.mainTexture = TMgr.GetLang("battleto");
			PopupNeighborScroll.gameObject.SetActiveRecursively(true);
			HUDMgr.onGetFriends();
			if (scTutorial.IsStart() && scTutorial.GetStep() == 25)
				scTutorial.SetStep(27);
		}
		else
			SetNoBattleVisible();

		HUDMgr.bBattleCheck = false;
		PopupBattleReCharge.gameObject.SetActiveRecursively(false);
	}

	public virtual void SetInvokePopupBattleReChargeReChargebtn()
	{
		// iBattleCheck is set before the point check, so it is true even when points are already
		// at maximum and no dialog opens.
		HUDMgr.iBattleCheck = true;
		// The confirm dialog opens only while points are below iBattleMaxPoint. Its text shows the
		// charge as 1 star.
		if (HUDMgr.iBattlePoint < HUDMgr.iBattleMaxPoint)
		{
			Transform transform = PopupConform.FindChild("CLabel");
			var spriteText = (SpriteText)((Component)transform).GetComponent("SpriteText");
			if ((bool)spriteText)
				spriteText.Text = scMultiLanguage.GetV("combat2") + "\n" + scMultiLanguage.GetV("combat1") + " 1 " + scMultiLanguage.GetV("star");
			SetConformDialogOpen();
		}

		HUDMgr.bBattleCheck = false;
		((Component)PopupBattleReCharge).gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Binds the close button and the three card buttons img1Btn to img3Btn, then hides the popup.
	/// </summary>
	public virtual void StartPopupSocialReward()
	{
		PopupSocialReward = (Transform)UnityEngine.Object.Instantiate(PopupSocialReward);
		UIButton button = null;
		Component[] componentsInChildren = PopupSocialReward.GetComponentsInChildren(typeof(UIButton), true);
		for (int i = 0; i < componentsInChildren.Length; i = checked(i + 1))
		{
			button = (UIButton)componentsInChildren[i];
			if (button)
			{
				button.scriptWithMethodToInvoke = this;
				string buttonName = button.name;
				if (buttonName == "PopupCloseBtn")
					button.SetValueChangedDelegate(delegate { SetInvokeSRewardCloseBtn(); });
				else if (buttonName == "img1Btn")
					button.SetValueChangedDelegate(delegate { SetInvokeSRewardimg1Btn(); });
				else if (buttonName == "img2Btn")
					button.SetValueChangedDelegate(delegate { SetInvokeSRewardimg2Btn(); });
				else if (buttonName == "img3Btn")
					button.SetValueChangedDelegate(delegate { SetInvokeSRewardimg3Btn(); });
			}
		}

		PopupSocialReward.gameObject.SetActiveRecursively(false);
	}

	public virtual void SetInvokeSRewardCloseBtn()
	{
		com.SoundPlay(1);
		PopupSocialReward.gameObject.SetActiveRecursively(false);
	}

	public virtual void SetInvokeSRewardimg1Btn()
	{
		// bOneCheck is set by StartCardAni after the first pick, so later taps on any of the three
		// cards return here without granting another reward.
		if (bOneCheck)
			return;
		// The reward is granted before the tapped card is stored in RewardCard. The img2 and img3
		// handlers follow the same order.
		sGameDB.SocialReward();
		RewardCard = PopupSocialReward.FindChild("img1Btn");
		StartCardAni();
	}

	public virtual void SetInvokeSRewardimg2Btn()
	{
		if (bOneCheck)
			return;
		sGameDB.SocialReward();
		RewardCard = PopupSocialReward.FindChild("img2Btn");
		StartCardAni();
	}

	public virtual void SetInvokeSRewardimg3Btn()
	{
		if (bOneCheck)
			return;
		sGameDB.SocialReward();
		RewardCard = PopupSocialReward.FindChild("img3Btn");
		StartCardAni();
	}

	/// <summary>
	/// Only sets flags: bOneCheck blocks further picks in the three card handlers, and bRStart is
	/// raised alongside it. Nothing in these methods reads bRStart or clears either flag.
	/// </summary>
	public virtual void StartCardAni()
	{
		bOneCheck = true;
		bRStart = true;
	}
}
