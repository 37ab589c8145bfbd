using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

public partial class PopupManager : MonoBehaviour
{
	/// <summary>
	/// Share button on the share popup. Without a social login it only opens the confirm dialog
	/// with the login prompt and sets bFBLogIn; the share popup stays open and the tutorial does
	/// not move.
	/// </summary>
	public virtual void SetInvokePopupFBShareBtn()
	{
		com.SoundPlay(1);
		if (!HUDMgr.onGetCheckFBLogin())
		{
			bFBLogIn = true;
			Transform transform = PopupConform.FindChild("CLabel");
			var spriteText = (SpriteText)((Component)transform).GetComponent("SpriteText");
			var labelText = spriteText;
			object v = scMultiLanguage.GetV("fblogin");
			if (!(v is string)) v = Boo.Lang.Runtime.RuntimeServices.Coerce(v, typeof(string));
			labelText.Text = (string)v;
			SetConformDialogOpen();
		}
		else
		{
			((Component)PopupShare).gameObject.SetActiveRecursively(false);
			// The post is sent before the tutorial and quest state change, so it reads iShareType,
			// strCheckDinoName and strCheckRank as they were when the popup opened.
			SetFacebookShare(iShareType);
			if (scTutorial.IsStart())
			{
				int num = scTutorial.GetStep();
				// Tutorial steps 5, 11, 22 and 34 advance by one. Step 9 goes back to 8, 14 to 13,
				// and 20 or 21 jump to 23. Step 48 advances only for share type 5.
				switch (num)
				{
					case 5:
					case 11:
					case 22:
					case 34:
						scTutorial.NextStep();
						break;
					default:
						if (num == 9)
							scTutorial.SetStep(8);
						else if (num == 48)
						{
							if (iShareType == 5)
								scTutorial.NextStep();
						}
						else
						{
							switch (num)
							{
								case 44:
								case 43:
								case 46:
									// Steps 43, 44 and 46 go back to 39 only for a rank-up share
									// (type 2) of a creature whose itypeid is not 1000. Every
									// other case leaves the step as it is.
									if (iShareType == 2 && RankUpArrange != null && RankUpArrange.itypeid != 1000)
										scTutorial.SetStep(39);
									break;
								default:
									if (num == 14)
										scTutorial.SetStep(13);
									else if (num == 21 || num == 20)
										scTutorial.SetStep(23);
									break;
							}
						}

						break;
				}
			}

			// Clearing this flag lets the alarm popup manager show its next popup once this one is
			// gone.
			scAlarmPopupMgr.bShowPopup = false;
			// Share type 5 is tied to the main quest, so closing that share by any path removes
			// the quest.
			if (iShareType == 5)
				scQuestMgr.RemoveMainQuest();
		}
	}

	/// <summary>
	/// Closing the share popup moves the tutorial on exactly like a finished share. Nothing is
	/// posted here.
	/// </summary>
	public virtual void SetInvokePopupShareCloseBtn()
	{
		com.SoundPlay(1);
		((Component)PopupShare).gameObject.SetActiveRecursively(false);
		if (scTutorial.IsStart())
		{
			int num = scTutorial.GetStep();
			switch (num)
			{
				case 5:
				case 11:
				case 22:
				case 34:
					scTutorial.NextStep();
					break;
				default:
					if (num == 9)
						scTutorial.SetStep(8);
					else if (num == 48)
					{
						if (iShareType == 5)
							scTutorial.NextStep();
					}
					else
					{
						switch (num)
						{
							case 44:
							case 43:
							case 46:
								if (iShareType == 2 && RankUpArrange != null && RankUpArrange.itypeid != 1000)
									scTutorial.SetStep(39);
								break;
							default:
								if (num == 14)
									scTutorial.SetStep(13);
								else if (num == 21 || num == 20)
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
	/// Same tutorial handling as the close button. The step 14 check comes earlier in this chain,
	/// but the result is the same because 14 matches none of the steps tested before it.
	/// </summary>
	public virtual void SetInvokePopupShareNoBtn()
	{
		com.SoundPlay(1);
		((Component)PopupShare).gameObject.SetActiveRecursively(false);
		if (scTutorial.IsStart())
		{
			int num = scTutorial.GetStep();
			switch (num)
			{
				case 5:
				case 11:
				case 22:
				case 34:
					scTutorial.NextStep();
					break;
				default:
					if (num == 9)
						scTutorial.SetStep(8);
					else if (num == 48)
					{
						if (iShareType == 5)
							scTutorial.NextStep();
					}
					else if (num == 14)
						scTutorial.SetStep(13);
					else
					{
						switch (num)
						{
							case 44:
							case 43:
							case 46:
								if (iShareType == 2 && RankUpArrange != null && RankUpArrange.itypeid != 1000)
									scTutorial.SetStep(39);
								break;
							default:
								if (num == 21 || num == 20)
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
	/// Builds and posts a wall message for share type 1 to 4; any other type posts nothing. Korean
	/// puts the game level before the text and English puts it after. Types 2 and 3 attach
	/// strCheckPickURL as the picture and pass the creature's stat line from SetTextDesc.
	/// </summary>
	public virtual void SetFacebookShare(int iType)
	{
		string strmessage = string.Empty;
		string strlink = "Hello Dino";
		switch (iType)
		{
			case 1:
			{
				// Languages other than "kor" and "eng" use the Korean word order.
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
				if (scDataTable.sLang == "kor")
					strmessage = strCheckDinoName + scMultiLanguage.GetV("conform26") + " " + strCheckRank + scMultiLanguage.GetV("conform24");
				else if (scDataTable.sLang == "eng")
					strmessage = strCheckDinoName + " " + scMultiLanguage.GetV("grade2") + " " + strCheckRank + " " + scMultiLanguage.GetV("grade1") + "\n" + scMultiLanguage.GetV("conform24");
				else
					strmessage = strCheckDinoName + scMultiLanguage.GetV("conform26") + " " + strCheckRank + scMultiLanguage.GetV("conform24");
				// This replaces the placeholder link text with the stat line. If RankUpArrange is
				// null, the placeholder is returned unchanged.
				strlink = SetTextDesc(strCheckRank);
				HUDMgr.onSetWallPhoto(1, string.Empty, strCheckPickURL, strmessage, strCheckDinoName, strlink);
				break;
			}
			case 3:
			{
				strmessage = strCheckDinoName + " " + scMultiLanguage.GetV("conform25");
				strlink = "Hello Dino";
				strlink = SetTextDesc(strCheckRank);
				HUDMgr.onSetWallPhoto(1, string.Empty, strCheckPickURL, strmessage, strCheckDinoName, strlink);
				break;
			}
			case 4:
			{
				object v = scMultiLanguage.GetV("conform27");
				if (!(v is string)) v = Boo.Lang.Runtime.RuntimeServices.Coerce(v, typeof(string));
				HUDMgr.onSetWallPhoto(0, string.Empty, string.Empty, (string)v, strlink, strlink);
				break;
			}
		}
	}

	/// <summary>
	/// Returns a " / "-separated stat line for RankUpArrange: zoological name, weight, length,
	/// grade, attack and stamina at that grade.
	/// </summary>
	public virtual string SetTextDesc(string strCheckRank)
	{
		string strlink = "Hello Dino";
		if (RankUpArrange != null)
		{
			string str = scMultiLanguage.GetV("ZoologicalName") + ": " + RankUpArrange.strZoologicalName;
			string text = string.Empty;
			// Weights of 1000 or more are shown in the "weight1" unit after integer division, so
			// 2500 shows as 2. Smaller weights are shown in kg.
			if (RankUpArrange.iWeight >= 1000)
			{
				int num = checked((int)(RankUpArrange.iWeight / 1000));
				text = scMultiLanguage.GetV("weight") + ": " + num + scMultiLanguage.GetV("weight1");
			}
			else
				text = scMultiLanguage.GetV("weight") + ": " + RankUpArrange.iWeight + "kg";

			string str2 = scMultiLanguage.GetV("length") + ": " + RankUpArrange.fLength + "m";
			int num2 = 0;
			// Maps the grade letter to an index into the stat arrays: N=0, R=1, U=2, L=3. Any
			// other letter falls back to index 0.
			string text2 = strCheckRank;
			if (text2 == "N")
				num2 = 0;
			else if (text2 == "R")
				num2 = 1;
			else if (text2 == "U")
				num2 = 2;
			else if (text2 == "L")
				num2 = 3;
			string str3 = scMultiLanguage.GetV("grade1") + ": " + strCheckRank;
			string str4 = scMultiLanguage.GetV("attack") + ": " + RankUpArrange.aigradeAttack[num2];
			string str5 = scMultiLanguage.GetV("stamina") + ": " + RankUpArrange.aiAgradeVal[num2];
			strlink = " / " + str + " / " + text + " / " + str2 + " / " + str3 + " / " + str4 + " / " + str5 + " / ";
		}

		return strlink;
	}

	/// <summary>
	/// Unlike the other share buttons, this one posts nothing, does not handle step 34, and does
	/// not send step 9 back to 8.
	/// </summary>
	public virtual void SetInvokePopupShareYesBtn()
	{
		com.SoundPlay(1);
		if (!HUDMgr.onGetCheckFBLogin())
		{
			bFBLogIn = true;
			Transform transform = PopupConform.FindChild("CLabel");
			var spriteText = (SpriteText)((Component)transform).GetComponent("SpriteText");
			var labelText = spriteText;
			object v = scMultiLanguage.GetV("fblogin");
			if (!(v is string)) v = Boo.Lang.Runtime.RuntimeServices.Coerce(v, typeof(string));
			labelText.Text = (string)v;
			SetConformDialogOpen();
		}
		else
		{
			if (scTutorial.IsStart())
			{
				int num = scTutorial.GetStep();
				switch (num)
				{
					case 5:
					case 11:
					case 22:
						scTutorial.NextStep();
						break;
					default:
						if (num == 48)
						{
							// Marks the TRAINING tutorial flag as complete in the saved tutorial
							// bits, if it is not set yet, before the step can advance.
							if (!scTutorial.GetComplete(scTutorial.TRAINING)) sGameDB.TutorialStep(sGameDB.GetTutorialStep() | scTutorial.TRAINING);
							if (iShareType == 5)
								scTutorial.NextStep();
						}
						else
						{
							switch (num)
							{
								case 44:
								case 43:
								case 46:
									if (iShareType == 2 && RankUpArrange != null && RankUpArrange.itypeid != 1000)
										scTutorial.SetStep(39);
									break;
								default:
									if (num == 14)
										scTutorial.SetStep(13);
									else if (num == 21 || num == 20)
										scTutorial.SetStep(23);
									break;
							}
						}

						break;
				}
			}

			((Component)PopupShare).gameObject.SetActiveRecursively(false);
			scAlarmPopupMgr.bShowPopup = false;
			if (iShareType == 5)
				scQuestMgr.RemoveMainQuest();
		}
	}

	/// <summary>
	/// Replaces the prefab reference with a live clone, so this must run once before
	/// SetLikeAndBattleSet. Running it again would clone the clone.
	/// </summary>
	public virtual void StartPopupLikeAndBattle()
	{
		// Buttons are found while inactive (includeInactive is true) and bound by their object
		// name. A renamed button gets no handler.
		PopupLikeAndBattle = (Transform)UnityEngine.Object.Instantiate(PopupLikeAndBattle);
		UIButton uIButton = null;
		Component[] componentsInChildren = PopupLikeAndBattle.GetComponentsInChildren(typeof(UIButton), true);
		for (int i = 0; i < componentsInChildren.Length; i = checked(i + 1))
		{
			uIButton = (UIButton)componentsInChildren[i];
			if (uIButton)
			{
				uIButton.scriptWithMethodToInvoke = this;
				string name = ((UnityEngine.Object)uIButton).name;
				if (name == "PopupCloseBtn")
					uIButton.SetValueChangedDelegate(delegate { SetInvokePopupLikeCloseBtn(); });
				else if (name == "BattleBtn")
					uIButton.SetValueChangedDelegate(delegate { SetInvokePopupLikeBattleBtn(); });
			}
		}

		((Component)PopupLikeAndBattle).gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Fills the opponent card popup for UseArrangeObj and remembers that object in UseArrangeTemp
	/// for the battle.
	/// </summary>
	public virtual void SetLikeAndBattleSet(cArrangeObject UseArrangeObj)
	{
		((Component)PopupLikeAndBattle).gameObject.SetActiveRecursively(true);
		cArrangeObjectInfo cArrangeObjectInfo = null;
		Transform transform = null;
		Transform transform2 = null;
		cArrangeObjectInfo = scDataTable.GetArrangeObjectInfo(UseArrangeObj.iArrangeObjTableIndex);
		// Asks for the card texture to be loaded. Until it arrives, a placeholder at reduced scale
		// is shown and IsCheckTexture swaps in the real one.
		scObjTexLoadingManager.ReserveLoadCard(UseArrangeObj.iArrangeObjTableIndex);
		UseArrangeTemp = UseArrangeObj;
		transform2 = PopupLikeAndBattle.FindChild("CLabel");
		var spriteText = (SpriteText)((Component)transform2).GetComponent("SpriteText");
		spriteText.Text = cArrangeObjectInfo.sLocalName;
		transform = PopupLikeAndBattle.FindChild("Card");
		var uIButton = (UIButton)((Component)transform.FindChild("DinoImage")).GetComponent("UIButton");
		if ((bool)cArrangeObjectInfo.tCardTexture)
		{
			((Component)uIButton).renderer.material.mainTexture = (Texture)cArrangeObjectInfo.tCardTexture;
			((Component)uIButton).transform.localScale = new Vector3(1, 1, 1);
		}
		else
		{
			((Component)uIButton).renderer.material.mainTexture = (Texture)TMgr.Get("card/notloading");
			((Component)uIButton).transform.localScale = new Vector3(0.2f, 0.3f, 1);
		}

		IsCheckTexture(cArrangeObjectInfo);
		var uIButton2 = (UIButton)((Component)transform.FindChild("DinoMoneyImage")).GetComponent("UIButton");
		var spriteText2 = (SpriteText)((Component)transform.FindChild("Money")).GetComponent("SpriteText");
		string text = scMultiLanguage.T(cArrangeObjectInfo.iCost);
		if ((int)cArrangeObjectInfo.eWealthType == 0)
		{
			((Component)uIButton2).renderer.material.mainTexture = (Texture)TMgr.Get("card/card_coin");
			spriteText2.Text = string.Empty + text;
		}
		else
		{
			((Component)uIButton2).renderer.material.mainTexture = (Texture)TMgr.Get("card/card_star");
			spriteText2.Text = string.Empty + text;
		}

		// The item grade (0 to 3) picks the frame, the rank letter and the index into the attack
		// and stamina arrays. A grade outside 0 to 3 leaves the frame texture null and the rank
		// text unchanged.
		int num = sGameDB.GetItemGrade(UseArrangeObj.iItemId);
		var uIButton3 = (UIButton)((Component)transform.FindChild("DinoCardImage")).GetComponent("UIButton");
		Texture2D texture2D = null;
		if (num == 0)
			texture2D = TMgr.GetLang("card_nomal");
		else if (num == 1)
			texture2D = TMgr.GetLang("card_rare");
		else if (num == 2)
			texture2D = TMgr.GetLang("card_unique");
		else if (num == 3)
			texture2D = TMgr.GetLang("card_legend");
		((Component)uIButton3).renderer.material.mainTexture = (Texture)texture2D;
		var spriteText3 = (SpriteText)((Component)transform.FindChild("DinoName")).GetComponent("SpriteText");
		spriteText3.Text = cArrangeObjectInfo.sLocalName;
		var spriteText4 = (SpriteText)((Component)transform.FindChild("Level")).GetComponent("SpriteText");
		int num2 = cArrangeObjectInfo.iLevel;
		spriteText4.Text = num2.ToString();
		var spriteText5 = (SpriteText)((Component)transform.FindChild("Rank")).GetComponent("SpriteText");
		int num3 = num;
		if (num3 == 0)
			spriteText5.Text = "N";
		else if (num3 == 1)
			spriteText5.Text = "R";
		else if (num3 == 2)
			spriteText5.Text = "U";
		else if (num3 == 3)
			spriteText5.Text = "L";
		var spriteText6 = (SpriteText)((Component)transform.FindChild("Attack")).GetComponent("SpriteText");
		spriteText6.Text = string.Empty + cArrangeObjectInfo.aigradeAttack[num];
		var spriteText7 = (SpriteText)((Component)transform.FindChild("Stamina")).GetComponent("SpriteText");
		spriteText7.Text = string.Empty + cArrangeObjectInfo.aiAgradeVal[num];
		// Tutorial step 29 advances when the card is shown. Closing the popup at step 30 sends it
		// back.
		if (scTutorial.IsStart() && scTutorial.GetStep() == 29)
			scTutorial.NextStep();
	}

	/// <summary>
	/// Polls every 500 ms until iLoadCardTex is 2, then applies the loaded texture at full scale.
	/// There is no limit on retries, so it keeps polling while the card never loads.
	/// </summary>
	public virtual void IsCheckTexture(cArrangeObjectInfo cInfo)
	{
		if (UseArrangeTemp == null || scDataTable.GetArrangeObjectInfo(UseArrangeTemp.iArrangeObjTableIndex) != cInfo)
			return;
		if (cInfo.iLoadCardTex == 2)
		{
			Transform transform = PopupLikeAndBattle.FindChild("Card");
			var uIButton = (UIButton)((Component)transform.FindChild("DinoImage")).GetComponent("UIButton");
			((Component)uIButton).renderer.material.mainTexture = (Texture)cInfo.tCardTexture;
			((Component)uIButton).transform.localScale = new Vector3(1, 1, 1);
			return;
		}

		sTimer.SetDelay(500L, new ArgCallback(new UnityScript.Lang.Array(this), delegate (UnityScript.Lang.Array args) {
			IsCheckTexture(cInfo);
		}));
	}

	public virtual void SetInvokePopupLikeCloseBtn()
	{
		com.SoundPlay(1);
		((Component)PopupLikeAndBattle).gameObject.SetActiveRecursively(false);
		if (scTutorial.IsStart() && scTutorial.GetStep() == 30)
			scTutorial.PrevStep();
	}

	/// <summary>
	/// With zero battle points it shows the recharge prompt in the confirm dialog and keeps this
	/// popup open. Otherwise it hides the popup and starts the battle.
	/// </summary>
	public virtual void SetInvokePopupLikeBattleBtn()
	{
		if (HUDMgr.iBattlePoint == 0)
		{
			Transform transform = PopupConform.FindChild("CLabel");
			var spriteText = (SpriteText)((Component)transform).GetComponent("SpriteText");
			if ((bool)spriteText)
				spriteText.Text = scMultiLanguage.GetV("reBattlepoint3") + "\n" + scMultiLanguage.GetV("reBattlepoint4");
			SetConformDialogOpen();
		}
		else
		{
			((Component)PopupLikeAndBattle).gameObject.SetActiveRecursively(false);
			SetInvokeBattle();
		}
	}

	public virtual void SetInvokePopupLikeLikeBtn()
	{
	}

	public virtual void StartPopupParkGrade()
	{
		PopupParkGrade = (Transform)UnityEngine.Object.Instantiate(PopupParkGrade);
		UIButton uIButton = null;
		Component[] componentsInChildren = PopupParkGrade.GetComponentsInChildren(typeof(UIButton), true);
		for (int i = 0; i < componentsInChildren.Length; i = checked(i + 1))
		{
			uIButton = (UIButton)componentsInChildren[i];
			if (uIButton)
			{
				uIButton.scriptWithMethodToInvoke = this;
				string name = ((UnityEngine.Object)uIButton).name;
				if (name == "PopupCloseBtn")
					uIButton.SetValueChangedDelegate(delegate { SetInvokeParkGradeCloseBtn(); });
			}
		}

		((Component)PopupParkGrade).gameObject.SetActiveRecursively(false);
	}

	public virtual void SetInvokeParkGradeCloseBtn()
	{
		com.SoundPlay(1);
		((Component)PopupParkGrade).gameObject.SetActiveRecursively(false);
	}

	public virtual void SetFavorTime()
	{
	}

	/// <summary>
	/// Reschedules itself every second for as long as it runs; it has no exit condition.
	/// </summary>
	public virtual void IsCheckFavorDay()
	{
		sTimer.SetDelay(1000L, new ArgCallback(new UnityScript.Lang.Array(this), delegate (UnityScript.Lang.Array args) {
			IsCheckFavorDay();
		}));
	}

	public virtual void StartPopupBattleReCharge()
	{
		PopupBattleReCharge = (Transform)UnityEngine.Object.Instantiate(PopupBattleReCharge);
		UIButton uIButton = null;
		Component[] componentsInChildren = PopupBattleReCharge.GetComponentsInChildren(typeof(UIButton), true);
		for (int i = 0; i < componentsInChildren.Length; i = checked(i + 1))
		{
			uIButton = (UIButton)componentsInChildren[i];
			if (uIButton)
			{
				uIButton.scriptWithMethodToInvoke = this;
				string name = ((UnityEngine.Object)uIButton).name;
				if (name == "CBattleBtn")
					uIButton.SetValueChangedDelegate(delegate { SetInvokePopupBattleReChargeBattlebtn(); });
				else if (name == "CChargeBtn")
					uIButton.SetValueChangedDelegate(delegate { SetInvokePopupBattleReChargeReChargebtn(); });
			}
		}

		((Component)PopupBattleReCharge).gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// When the check passes, it clears the neighbour list, retextures the social button as
	/// "battleto" and requests friends to refill the list. Tutorial step 25 jumps to 27 here.
	/// </summary>
	public virtual void SetInvokePopupBattleReChargeBattlebtn()
	{
		com.SoundPlay(1);
		if (sGameDB.CheckVandMy())
		{
			sNeighborlist.ClearList(true);
			var uIButton = (UIButton)((Component)PopupNeighborScroll.FindChild("PopupSocialBtn")).GetComponent("UIButton");
			((Component)uIButton).renderer.material.mainTexture = (Texture)TMgr.GetLang("battleto");
			((Component)PopupNeighborScroll).gameObject.SetActiveRecursively(true);
			HUDMgr.onGetFriends();
			if (scTutorial.IsStart() && scTutorial.GetStep() == 25)
				scTutorial.SetStep(27);
		}
		else
			SetNoBattleVisible();

		// The recharge popup closes on both paths.
		HUDMgr.bBattleCheck = false;
		((Component)PopupBattleReCharge).gameObject.SetActiveRecursively(false);
	}

	public virtual void SetInvokePopupBattleReChargeReChargebtn()
	{
		// A recharge is offered only below the maximum battle points, at the star cost shown in
		// the prompt. At the maximum the popup just closes without a message.
		HUDMgr.iBattleCheck = true;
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

	public virtual void StartPopupSocialReward()
	{
		PopupSocialReward = (Transform)UnityEngine.Object.Instantiate(PopupSocialReward);
		UIButton uIButton = null;
		Component[] componentsInChildren = PopupSocialReward.GetComponentsInChildren(typeof(UIButton), true);
		for (int i = 0; i < componentsInChildren.Length; i = checked(i + 1))
		{
			uIButton = (UIButton)componentsInChildren[i];
			if (uIButton)
			{
				uIButton.scriptWithMethodToInvoke = this;
				string name = ((UnityEngine.Object)uIButton).name;
				if (name == "PopupCloseBtn")
					uIButton.SetValueChangedDelegate(delegate { SetInvokeSRewardCloseBtn(); });
				else if (name == "img1Btn")
					uIButton.SetValueChangedDelegate(delegate { SetInvokeSRewardimg1Btn(); });
				else if (name == "img2Btn")
					uIButton.SetValueChangedDelegate(delegate { SetInvokeSRewardimg2Btn(); });
				else if (name == "img3Btn")
					uIButton.SetValueChangedDelegate(delegate { SetInvokeSRewardimg3Btn(); });
			}
		}

		((Component)PopupSocialReward).gameObject.SetActiveRecursively(false);
	}

	public virtual void SetInvokeSRewardCloseBtn()
	{
		com.SoundPlay(1);
		((Component)PopupSocialReward).gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// bOneCheck lets only the first card pick count. The reward is claimed before the picked card
	/// is stored for the animation.
	/// </summary>
	public virtual void SetInvokeSRewardimg1Btn()
	{
		bool flag = true;
		if (bOneCheck == flag)
			return;
		sGameDB.SocialReward();
		RewardCard = PopupSocialReward.FindChild("img1Btn");
		StartCardAni();
	}

	public virtual void SetInvokeSRewardimg2Btn()
	{
		bool flag = true;
		if (bOneCheck == flag)
			return;
		sGameDB.SocialReward();
		RewardCard = PopupSocialReward.FindChild("img2Btn");
		StartCardAni();
	}

	public virtual void SetInvokeSRewardimg3Btn()
	{
		bool flag = true;
		if (bOneCheck == flag)
			return;
		sGameDB.SocialReward();
		RewardCard = PopupSocialReward.FindChild("img3Btn");
		StartCardAni();
	}

	/// <summary>
	/// Sets bOneCheck so later picks return early, and sets bRStart for the card animation.
	/// </summary>
	public virtual void StartCardAni()
	{
		bOneCheck = true;
		bRStart = true;
	}
}
