/*
 * Handles the popups for neighbour battles, main quests, coupons, selling and hybrid breeding,
 * along with the shared confirm and charge dialogs. Each Start* method instantiates a popup, wires
 * its buttons by child name to the SetInvoke* handlers, and hides it. Those handlers play a click
 * sound, show or hide popups, call into com, sGameDB, scBattleMgr and scQuestMgr, and move
 * scTutorial forward or back at fixed step numbers. The hybrid methods share iSelectHybrid and
 * fill PopupConform's CLabel before SetConformDialogOpen shows it, so a label must be set before
 * the dialog opens.
 */
using System;
using UnityEngine;
using caltetix.Utility;

public partial class PopupManager : MonoBehaviour
{
    /// <summary>
    /// Closes the battle popup and leaves battle mode. Nothing runs when com is null, including the
    /// tutorial rewind at the end.
    /// </summary>
    public virtual void SetInvokeBattleCloseBtn()
    {
        if ((com == null))
        {
            return;
        }
        // The click sound plays before checking whether PopupBattle exists, so it is heard even
        // when there is no popup to close.
        com.SoundPlay(1);
        if (PopupBattle)
        {
            // The background clip is set back to com.clipBgSound before SoundPlay(2), so the
            // normal background track resumes after the battle popup.
            com.BgSound.clip = com.clipBgSound;
            com.SoundPlay(2);
            PopupBattle.gameObject.SetActiveRecursively(false);
            // Tells the battle manager its popup is gone, which keeps scBattleMgr's popup state in
            // line with the hidden object.
            scBattleMgr.SetPopup(false);
        }
        if (scTutorial.IsStart())
        {
            int inSteop = scTutorial.GetStep();
            // Closing at tutorial step 31 or 33 moves the tutorial back to step 29, so the player
            // repeats the part that opens the battle popup.
            if (((inSteop == 31) || (inSteop == 33)))
            {
                scTutorial.SetStep(29);
            }
        }
    }
    /// <summary>
    /// Opens the player's dino list for choosing a fighter. Input is ignored while a battle is
    /// running.
    /// </summary>
    public virtual void SetInvokeBattleSelectDinoBtn()
    {
        if (scBattleMgr.IsStart())
        {
            return;
        }
        if ((com == null))
        {
            return;
        }
        com.SoundPlay(1);
        PopupMyDinoScroll.gameObject.SetActiveRecursively(true);
        // Fills the list through a coroutine, so the loading popup can show first and the list is
        // filled on a later frame.
        StartCoroutine_Auto(DoNeighborDino());
        // At tutorial step 31, opening the list is the expected action, so the tutorial moves on
        // by one step.
        if (((scTutorial.IsStart() && (scTutorial.GetStep() == 31))))
        {
            scTutorial.NextStep();
        }
    }
    /// <summary>
    /// Shows the loading popup, waits half a second, then fills the neighbour dino list through
    /// com. The list is filled only if PopupMyDinoScroll is still active, so closing it during the
    /// wait skips the work. The loading popup is hidden only if something else has not already
    /// hidden it.
    /// </summary>
    public virtual System.Collections.IEnumerator DoNeighborDino()
    {
        bool isChecked = true;
        PopupLoading.gameObject.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.5f);
        if ((PopupMyDinoScroll.gameObject.active == isChecked))
        {
            com.NeighborMydinoSetting();
        }
        if ((PopupLoading.gameObject.active == isChecked))
        {
            PopupLoading.gameObject.SetActiveRecursively(false);
        }
    }
    /// <summary>
    /// Opens the same dino list as SetInvokeBattleSelectDinoBtn. At tutorial step 33 the tutorial
    /// is set back to 32 instead of moved forward.
    /// </summary>
    public virtual void SetInvokeBattleMyDinoBtn()
    {
        if (scBattleMgr.IsStart())
        {
            return;
        }
        if ((com == null))
        {
            return;
        }
        com.SoundPlay(1);
        if (((scTutorial.IsStart() && (scTutorial.GetStep() == 33))))
        {
            scTutorial.SetStep(32);
        }
        PopupMyDinoScroll.gameObject.SetActiveRecursively(true);
        StartCoroutine_Auto(DoNeighborDino());
    }
    /// <summary>
    /// Plays only the click sound, and only while no battle is running and com exists.
    /// </summary>
    public virtual void SetInvokeBattleYourDinoBtn()
    {
        if (scBattleMgr.IsStart())
        {
            return;
        }
        if ((com == null))
        {
            return;
        }
        com.SoundPlay(1);
    }
    /// <summary>
    /// Starts the battle. The start, close and High/Middle/Low children are hidden first, so none
    /// of them can be pressed again while the fight runs.
    /// </summary>
    public virtual void SetInvokeBattleStartBtn()
    {
        Transform StartBtn = PopupBattle.FindChild("StartBtn");
        StartBtn.gameObject.SetActiveRecursively(false);
        StartBtn = PopupBattle.FindChild("CloseBtn");
        StartBtn.gameObject.SetActiveRecursively(false);
        StartBtn = PopupBattle.FindChild("High");
        StartBtn.gameObject.SetActiveRecursively(false);
        StartBtn = PopupBattle.FindChild("Middle");
        StartBtn.gameObject.SetActiveRecursively(false);
        StartBtn = PopupBattle.FindChild("Low");
        StartBtn.gameObject.SetActiveRecursively(false);
        long iVirtual = sGameDB.ndb.park.iFacebookId;
        // When the park's iFacebookId equals this exact value, the battle runs through
        // BattleVirtual, which also gets the opponent's rank. Any other id uses the normal Battle
        // call with just the two ids.
        if ((iVirtual == -1234567))
        {
            sGameDB.BattleVirtual(scBattleMgr.m_nMyID, scBattleMgr.m_nYourID, scBattleMgr.GetYourRank());
        }
        else
        {
            sGameDB.Battle(scBattleMgr.m_nMyID, scBattleMgr.m_nYourID);
        }
        if (((scTutorial.IsStart() && (scTutorial.GetStep() == 33))))
        {
            scTutorial.HideArrowDown();
        }
        // The NEIGHBOR tutorial flag is ORed into the stored step bitmask, so other completed
        // flags stay set. It is written only once, when the flag is not yet complete.
        if ((!scTutorial.GetComplete(scTutorial.NEIGHBOR)))
        {
            sGameDB.TutorialStep((sGameDB.GetTutorialStep() 
                            | scTutorial.NEIGHBOR));
        }
    }
    /// <summary>
    /// Hides the battle popup and calls scBattleMgr.Init, so the manager is ready for the next
    /// battle.
    /// </summary>
    public virtual void SetInvokeBattleRewardBtn()
    {
        PopupBattle.gameObject.SetActiveRecursively(false);
        scBattleMgr.Init();
    }
    /// <summary>
    /// Opens the main quest list. The quest manager first looks for level-up quests and turns off
    /// the "new" effect, so the list is built from up-to-date quest data.
    /// </summary>
    public virtual void SetInvokeMainQuest()
    {
        if ((com == null))
        {
            return;
        }
        com.SoundPlay(1);
        scQuestMgr.FindLevelUpQuest();
        scQuestMgr.OffNewEffect();
        SetMainQuestPopup();
        if (scTutorial.IsStart())
        {
            int inStep = scTutorial.GetStep();
            // Step 53 expects the player to open the quest list, so only that step moves the
            // tutorial forward.
            if ((inStep == 53))
            {
                scTutorial.NextStep();
            }
        }
    }
    /// <summary>
    /// Rebuilds the quest scroll each time it opens. The list is cleared first, so old rows are not
    /// kept, then one row is added per user quest through com.SetMainQuest with its index.
    /// </summary>
    public virtual void SetMainQuestPopup()
    {
        PopupMainQuestScroll.gameObject.SetActiveRecursively(true);
        MainQuestlist.ClearList(true);
        UnityScript.Lang.Array _mainQuestList = scQuestMgr.GetUserMainQuestArray();
        int I;
        for (I = 0; (I < _mainQuestList.length); (I)++)
        {
            cQuestData m_QuestData = ((cQuestData)(_mainQuestList[I]));
            com.SetMainQuest(I, m_QuestData);
        }
    }
    /// <summary>
    /// Replaces the PopupCoupon field with a fresh copy, so later code works on the scene copy.
    /// Each further call would clone whatever the field holds at that time.
    /// </summary>
    public virtual void StartPopupCoupon()
    {
        PopupCoupon = (UnityEngine.Object.Instantiate(PopupCoupon) as Transform);
        UIButton _button = null;
        // Passing true also finds buttons on inactive children. Every UIButton gets this script as
        // its invoke target, but only the three names below get a delegate.
        Component[] btns = PopupCoupon.GetComponentsInChildren(typeof(UIButton), true);
        int i;
        for (i = 0; (i < btns.Length); (i)++)
        {
            _button = (btns[i] as UIButton);
            if ((_button != null))
            {
                _button.scriptWithMethodToInvoke = this;
                string _szName = _button.name;
                if ((_szName == "PopuSbBtn"))
                {
                    _button.SetValueChangedDelegate(obj => SetInvokeCouponSbbtn());
                    continue;
                }
                if ((_szName == "PopupCloseBtn"))
                {
                    _button.SetValueChangedDelegate(obj => SetInvokeCouponCloseBtn());
                    continue;
                }
                if ((_szName == "FocusBtn"))
                {
                    _button.SetValueChangedDelegate(obj => SetInvokeCouponFocusBtn());
                    continue;
                }
            }
        }
        // The popup is built hidden and is shown later by other code.
        PopupCoupon.gameObject.SetActiveRecursively(false);
    }
    /// <summary>
    /// Gives the coupon text field input focus through UIManager, so typed text goes into it.
    /// Nothing happens if the child has no UITextField.
    /// </summary>
    public virtual void SetInvokeCouponFocusBtn()
    {
        Transform TextField = PopupCoupon.FindChild("PopupTextField");
        UITextField FocusText = (TextField.GetComponent("UITextField") as UITextField);
        if (FocusText)
        {
            UIManager.instance.FocusObject = FocusText;
        }
    }
    /// <summary>
    /// Sends the typed code to scGameModel.SetCoupon and shows the confirm dialog with a success or
    /// failure message.
    /// </summary>
    public virtual void SetInvokeCouponSbbtn()
    {
        bool isBool = true;
        if ((com == null))
        {
            return;
        }
        com.SoundPlay(1);
        Transform TextField = PopupCoupon.FindChild("PopupTextField");
        UITextField nText = (TextField.GetComponent("UITextField") as UITextField);
        string szCoupon = nText.Text;
        Debug.Log(("Coupon Test =" + szCoupon));
        bool iCheck = scGameModel.SetCoupon(szCoupon);
        // Both results open the same confirm dialog; only the label text chosen by
        // SetCouponConformText differs.
        if ((iCheck == isBool))
        {
            SetCouponConformText(true);
            SetConformDialogOpen();
        }
        else
        {
            SetCouponConformText(false);
            SetConformDialogOpen();
        }
        // The field is cleared after each try, whatever the result, so the next code starts empty.
        nText.Text = String.Empty;
    }
    public virtual void SetInvokeCouponCloseBtn()
    {
        if ((com == null))
        {
            return;
        }
        com.SoundPlay(1);
        PopupCoupon.gameObject.SetActiveRecursively(false);
    }
    /// <summary>
    /// Sets the confirm label to the localized text for a valid ("coupon1") or rejected ("coupon2")
    /// coupon. The dialog itself is not opened here.
    /// </summary>
    public virtual void SetCouponConformText(bool bCheck)
    {
        Transform NLabel = PopupConform.FindChild("CLabel");
        SpriteText CLabel = (NLabel.GetComponent("SpriteText") as SpriteText);
        if ((bCheck == true))
        {
            if (CLabel)
            {
                CLabel.Text = (scMultiLanguage.GetV("coupon1") as string);
            }
            sLog2.dbgln(new object [] {
                        "sGameDB.SnowM += (10)"});
        }
        else
        {
            if (CLabel)
            {
                CLabel.Text = (scMultiLanguage.GetV("coupon2") as string);
            }
        }
    }
    /// <summary>
    /// Picks the market message by type: 0 uses MarketMsg1, 1 uses MarketMsg2, any other value uses
    /// MarketMsg3. Then it opens the confirm dialog.
    /// </summary>
    public virtual void SetMarketConformText(int iType)
    {
        Transform NLabel = PopupConform.FindChild("CLabel");
        SpriteText CLabel = (NLabel.GetComponent("SpriteText") as SpriteText);
        if ((iType == 0))
        {
            CLabel.Text = (scMultiLanguage.GetV("MarketMsg1") as string);
        }
        else
        {
            if ((iType == 1))
            {
                CLabel.Text = (scMultiLanguage.GetV("MarketMsg2") as string);
            }
            else
            {
                CLabel.Text = (scMultiLanguage.GetV("MarketMsg3") as string);
            }
        }
        SetConformDialogOpen();
    }
    /// <summary>
    /// Builds the sell question as the name, message3, a line break, the localized amount, the unit
    /// word, message4 and "sell". sellMode 0 uses the "star" word and any other value uses "coin".
    /// The dialog is not opened here.
    /// </summary>
    public virtual void SetSellConformText(string name, int coin, int sellMode, int selectnode)
    {
        Transform NLabel = PopupConform.FindChild("CLabel");
        SpriteText CLabel = (NLabel.GetComponent("SpriteText") as SpriteText);
        string Tcoin = scMultiLanguage.T(coin);
        if (CLabel)
        {
            string szTmp = string.Empty;
            if ((sellMode == 0))
            {
                szTmp = (scMultiLanguage.GetV("star") as string);
            }
            else
            {
                szTmp = (scMultiLanguage.GetV("coin") as string);
            }
            CLabel.Text = (((((((((name + scMultiLanguage.GetV("message3")) 
                            + "\n") 
                            + Tcoin) 
                            + " ") 
                            + szTmp) 
                            + scMultiLanguage.GetV("message4")) 
                            + " ") 
                            + scMultiLanguage.GetV("sell")));
        }
        // The chosen node is kept in iNodeofSellMode even when the label is missing, so later code
        // can find the item that was asked about.
        iNodeofSellMode = selectnode;
    }
    /// <summary>
    /// Instantiates the hybrid slot popup and wires its close button and its three egg slot
    /// buttons. Each slot button calls HyBridSetSetting with its index 0, 1 or 2.
    /// </summary>
    public virtual void StartPopupHyBrid()
    {
        PopupHyBrid = (UnityEngine.Object.Instantiate(PopupHyBrid) as Transform);
        UIButton _button = null;
        Component[] btns = PopupHyBrid.GetComponentsInChildren(typeof(UIButton), true);
        int i;
        for (i = 0; (i < btns.Length); (i)++)
        {
            _button = (btns[i] as UIButton);
            if ((_button != null))
            {
                _button.scriptWithMethodToInvoke = this;
                string _szName = _button.name;
                if ((_szName == "PopupCloseBtn"))
                {
                    _button.SetValueChangedDelegate(obj => SetInvokePopupHyBridClosebtn());
                    continue;
                }
                if ((_szName == "HybridSlot0Btn"))
                {
                    _button.SetValueChangedDelegate(obj => SetInvokePopupHyBridLeftSlotbtn());
                    continue;
                }
                if ((_szName == "HybridSlot1Btn"))
                {
                    _button.SetValueChangedDelegate(obj => SetInvokePopupHyBridMiddleSlotbtn());
                    continue;
                }
                if ((_szName == "HybridSlot2Btn"))
                {
                    _button.SetValueChangedDelegate(obj => SetInvokePopupHyBridRightSlotbtn());
                    continue;
                }
            }
        }
        PopupHyBrid.gameObject.SetActiveRecursively(false);
    }
    public virtual void SetInvokePopupHyBridClosebtn()
    {
        if ((com == null))
        {
            return;
        }
        com.SoundPlay(1);
        // Clears bHybrid along with hiding the popup.
        bHybrid = false;
        PopupHyBrid.gameObject.SetActiveRecursively(false);
    }
    public virtual void SetInvokePopupHyBridLeftSlotbtn()
    {
        if ((com == null))
        {
            return;
        }
        com.SoundPlay(1);
        HyBridSetSetting(0);
    }
    public virtual void SetInvokePopupHyBridMiddleSlotbtn()
    {
        if ((com == null))
        {
            return;
        }
        com.SoundPlay(1);
        HyBridSetSetting(1);
    }
    public virtual void SetInvokePopupHyBridRightSlotbtn()
    {
        if ((com == null))
        {
            return;
        }
        com.SoundPlay(1);
        HyBridSetSetting(2);
    }
    /// <summary>
    /// Hides the time label of one slot, found by name as "TimeLabel" plus the index. A missing
    /// label is skipped.
    /// </summary>
    public virtual void SetHybridFinishTextLabel(int iIndex)
    {
        string _szName = ("TimeLabel" + iIndex);
        Transform _time = PopupHyBrid.FindChild(_szName);
        if (_time)
        {
            _time.gameObject.SetActiveRecursively(false);
        }
    }
    /// <summary>
    /// Chooses the action for a slot from its stored hybrid time, and remembers the slot in
    /// iSelectHybrid for later dialogs. A time of -1 or below is handled as an unused slot, which
    /// offers to start a hybrid.
    /// </summary>
    public virtual void HyBridSetSetting(int iCount)
    {
        iSelectHybrid = iCount;
        int iCurHybridSlot = sGameDB.GetHybridSlotCount();
        long iTime = sGameDB.GetHybridTime(iCount);
        long iTemp = (iTime - sGameDB.GetTime());
        if ((iTime > -1))
        {
            int iCurTime = ((int)(iTime));
            // A stored time of exactly 0 goes to status 1.
            if ((iCurTime == 0))
            {
                SetHybridStatusScroll(1);
            }
            else
            {
                // This test is true when the stored time is still ahead of sGameDB.GetTime(). Then
                // the speed-up dialog opens, and SetHybridConformText(2) fills in its price.
                if (!(0 
                            >= ((float)((iTime - sGameDB.GetTime())))))
                {
                    SetHybridConformText(2, 0, 0);
                    SetConformDialogOpen();
                }
                else
                {
                    // If the time has already passed, the card selection popup opens. If it equals
                    // the current time exactly, nothing happens.
                    if ((iTime < sGameDB.GetTime()))
                    {
                        comPanel.SelectCardPopUp(1);
                        return;
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }
        else
        {
            Transform NLabel = PopupConform.FindChild("CLabel");
            SpriteText CLabel = (NLabel.GetComponent("SpriteText") as SpriteText);
            // Slot 0 is offered for 0 coins; slots 1 and 2 cost 300 stars. After the label is set,
            // status 0 checks money and shows either the confirm or the charge dialog.
            if ((iCount == 0))
            {
                CLabel.Text = ((((scMultiLanguage.GetV("hybrid1") + "\n") 
                            + scMultiLanguage.GetV("combat1")) 
                            + " 0 ") 
                            + scMultiLanguage.GetV("coin"));
            }
            else
            {
                CLabel.Text = ((((scMultiLanguage.GetV("hybrid1") + "\n") 
                            + scMultiLanguage.GetV("combat1")) 
                            + " 300 ") 
                            + scMultiLanguage.GetV("star"));
            }
            SetHybridStatusScroll(0);
        }
        return;
    }
    /// <summary>
    /// Maps a status to its action: 0 runs the money check, 1 calls SetHybridScroll, and 2 or any
    /// other value does nothing.
    /// </summary>
    public virtual void SetHybridStatusScroll(int iStauts)
    {
        int _iStatus = iStauts;
        if ((_iStatus == 0))
        {
            SetHyBridCoinCheck();
            return;
        }
        else
        {
            if ((_iStatus == 1))
            {
                SetHybridScroll();
                return;
            }
            else
            {
                if ((_iStatus == 2))
                {
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Walks DinoHybridCardGroup's dictionary entries, skips null values, and returns iDinoIndex of
    /// the first card whose iCardIndex equals iIndex.
    /// </summary>
    public virtual int GetHybridCIndex(int iIndex)
    {
        DinoHybridCardData cardData = null;
        System.Collections.IEnumerator tempEnumerator_20 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(ButtonManagerScript.DinoHybridCardGroup);
        while (tempEnumerator_20.MoveNext())
        {
            System.Collections.DictionaryEntry entry = ((System.Collections.DictionaryEntry)(tempEnumerator_20.Current));
            DinoHybridCardData nCard = ((DinoHybridCardData)(entry.Value));
            if ((((object)(nCard)) == null))
            {
            }
            else
            {
                if ((iIndex == nCard.iCardIndex))
                {
                    cardData = nCard;
                    break;
                }
            }
        }
        return cardData.iDinoIndex;
    }
    public virtual void SetHybridScroll()
    {
    }
    /// <summary>
    /// Changes the selected slot's egg texture, finding the button by the name "HybridSlot" plus
    /// iSelectHybrid plus "Btn". Status 1, 2 or 3 picks eggopen, eggupdate or eggfinish. Any other
    /// status leaves _t null, and that null is still assigned to the material.
    /// </summary>
    public virtual void SetHybridStateImage(int iStatus)
    {
        if ((com == null))
        {
            return;
        }
        com.SoundPlay(1);
        string _szEgg = ("HybridSlot" + iSelectHybrid) + "Btn";
        Transform eggTr = PopupHyBrid.FindChild(_szEgg);
        UIButton egg = (eggTr.GetComponent("UIButton") as UIButton);
        Texture2D _t = null;
        if ((iStatus == 1))
        {
            _t = TMgr.GetLang("eggopen");
        }
        else
        {
            if ((iStatus == 2))
            {
                _t = TMgr.GetLang("eggupdate");
            }
            else
            {
                if ((iStatus == 3))
                {
                    _t = TMgr.GetLang("eggfinish");
                }
            }
        }
        if (egg)
        {
            egg.renderer.material.mainTexture = _t;
        }
    }
    /// <summary>
    /// Fills the charge dialog's yes/no labels with localized text, then shows the dialog. Labels
    /// without a SpriteText are skipped.
    /// </summary>
    public virtual void SetChargeDialogOpen()
    {
        Transform NYes = PopupCharge.FindChild("CYes");
        SpriteText CYes = (NYes.GetComponent("SpriteText") as SpriteText);
        if (CYes)
        {
            CYes.Text = (scMultiLanguage.GetV("yes") as string);
        }
        Transform NNo = PopupCharge.FindChild("CNo");
        SpriteText CNo = (NNo.GetComponent("SpriteText") as SpriteText);
        if (CNo)
        {
            CNo.Text = (scMultiLanguage.GetV("no") as string);
        }
        PopupCharge.gameObject.SetActiveRecursively(true);
    }
    /// <summary>
    /// The confirm dialog does the same with its yes/no labels. Callers set CLabel first, because
    /// this method does not touch the message.
    /// </summary>
    public virtual void SetConformDialogOpen()
    {
        Transform NYes = PopupConform.FindChild("CYes");
        SpriteText CYes = (NYes.GetComponent("SpriteText") as SpriteText);
        if (CYes)
        {
            CYes.Text = (scMultiLanguage.GetV("yes") as string);
        }
        Transform NNo = PopupConform.FindChild("CNo");
        SpriteText CNo = (NNo.GetComponent("SpriteText") as SpriteText);
        if (CNo)
        {
            CNo.Text = (scMultiLanguage.GetV("no") as string);
        }
        PopupConform.gameObject.SetActiveRecursively(true);
    }
    /// <summary>
    /// Asks com whether the player can pay for the selected slot, with check type 14 and
    /// iSelectHybrid. The confirm dialog opens if so, the charge dialog if not. Each dialog opens
    /// only if its popup exists.
    /// </summary>
    public virtual void SetHyBridCoinCheck()
    {
        if (com.GetCheckMoney(14, iSelectHybrid))
        {
            if (PopupConform)
            {
                SetConformDialogOpen();
            }
        }
        else
        {
            if (PopupCharge)
            {
                SetChargeDialogOpen();
            }
        }
    }
    /// <summary>
    /// Instantiates the hybrid scroll popup and keeps its "Scroll List" child as HybridList. It
    /// wires the close, coin, star and buy buttons by name.
    /// </summary>
    public virtual void StartPopupHybrid()
    {
        PopupHybridScroll = (UnityEngine.Object.Instantiate(PopupHybridScroll) as Transform);
        Transform _popUpList = PopupHybridScroll.FindChild("Scroll List");
        HybridList = (_popUpList.GetComponent("UIScrollList") as UIScrollList);
        UIButton _button = null;
        Component[] btns = PopupHybridScroll.GetComponentsInChildren(typeof(UIButton), true);
        int i;
        for (i = 0; (i < btns.Length); (i)++)
        {
            _button = (btns[i] as UIButton);
            if ((_button != null))
            {
                _button.scriptWithMethodToInvoke = this;
                string _szName = _button.name;
                if ((_szName == "PopupCloseBtn"))
                {
                    _button.SetValueChangedDelegate(obj => SetInvokePopupHybridClosebtn());
                    continue;
                }
                if ((_szName == "PopupScrollCoinBtn"))
                {
                    _button.SetValueChangedDelegate(obj => SetInvokePopupHybridCoinbtn());
                    continue;
                }
                if ((_szName == "PopupScrollStarBtn"))
                {
                    _button.SetValueChangedDelegate(obj => SetInvokePopupHybridStarbtn());
                    continue;
                }
                if ((_szName == "PopupBuyBtn"))
                {
                    _button.SetValueChangedDelegate(obj => SetInvokePopupHybridBuybtn());
                    continue;
                }
            }
        }
        // This loop goes through every SpriteText child, but every branch either continues or ends
        // the loop, so it changes no state.
        SpriteText _label = null;
        Component[] temps = PopupHybridScroll.GetComponentsInChildren(typeof(SpriteText), true);
        int j;
        for (j = 0; (j < temps.Length); (j)++)
        {
            _label = (temps[j] as SpriteText);
            if ((_label != null))
            {
                string _szName = _button.name;
                if ((_szName == "PopupCoinLabel"))
                {
                    continue;
                }
                if ((_szName == "PopupStarLabel"))
                {
                    continue;
                }
            }
        }
        PopupHybridScroll.gameObject.SetActiveRecursively(false);
    }
    /// <summary>
    /// Closes the hybrid scroll and resets ButtonManagerScript.iSelectHybridIndex to 0, so the next
    /// opening starts with no earlier choice.
    /// </summary>
    public virtual void SetInvokePopupHybridClosebtn()
    {
        if ((com == null))
        {
            return;
        }
        com.SoundPlay(1);
        ButtonManagerScript.iSelectHybridIndex = 0;
        PopupHybridScroll.gameObject.SetActiveRecursively(false);
        if (scTutorial.IsStart())
        {
            // During the tutorial, the rewind target depends on the pair com.CheckHybrid reports.
            // A with 1000 and B with 1001 goes to step 19. B alone with 1001 goes to step 15. Any
            // other pair goes back one step.
            int inIndex = com.CheckHybrid();
            cHybrid _Hybrid = null;
            if ((inIndex >= 0))
            {
                _Hybrid = scDataTable.GetHybrid(inIndex);
            }
            if ((_Hybrid != null))
            {
                if (((_Hybrid.A == 1000) 
                            && (_Hybrid.B == 1001)))
                {
                    scTutorial.SetStep(19);
                }
                else
                {
                    if ((_Hybrid.B == 1001))
                    {
                        scTutorial.SetStep(15);
                    }
                    else
                    {
                        scTutorial.PrevStep();
                    }
                }
            }
            else
            {
                // With no hybrid found (negative index or no table row), only steps 16 and 18 go
                // back one step.
                int inStep = scTutorial.GetStep();
                if (((inStep == 16) 
                            || (inStep == 18)))
                {
                    scTutorial.PrevStep();
                }
            }
        }
    }
    /// <summary>
    /// The coin and star buttons both call SetCoinandStar, so both tabs share one refresh.
    /// </summary>
    public virtual void SetInvokePopupHybridCoinbtn()
    {
        if ((com == null))
        {
            return;
        }
        com.SoundPlay(1);
        SetCoinandStar();
    }
    public virtual void SetInvokePopupHybridStarbtn()
    {
        if ((com == null))
        {
            return;
        }
        com.SoundPlay(1);
        SetCoinandStar();
    }
    public virtual void SetInvokePopupHybridBuybtn()
    {
        if ((com == null))
        {
            return;
        }
        com.SoundPlay(1);
    }
    /// <summary>
    /// Shows or hides the slot time labels. An index of -1 applies b to TimeLabel0 to TimeLabel2,
    /// and any other index to that one label only.
    /// </summary>
    public virtual void SetHybridTimeText(int iIndex, bool b)
    {
        string _szName = String.Empty;
        Transform _time = null;
        if ((iIndex == -1))
        {
            int I;
            for (I = 0; (I < 3); (I)++)
            {
                _szName = ("TimeLabel" + I);
                _time = PopupHyBrid.FindChild(_szName);
                _time.gameObject.SetActiveRecursively(b);
            }
        }
        else
        {
            _szName = ("TimeLabel" + iIndex);
            _time = PopupHyBrid.FindChild(_szName);
            _time.gameObject.SetActiveRecursively(b);
        }
    }
    /// <summary>
    /// Fills the hybrid confirm message and opens the dialog. Type 1 first checks money with type
    /// 15 and the selected hybrid index. If that fails, the charge dialog opens instead, and the
    /// method returns before the confirm dialog and the tutorial step.
    /// </summary>
    public virtual void SetHybridConformText(int iSelectType, int iType, int iCount)
    {
        Transform NLabel = PopupConform.FindChild("CLabel");
        SpriteText CLabel = (NLabel.GetComponent("SpriteText") as SpriteText);
        if ((iSelectType == 1))
        {
            if ((com.GetCheckMoney(15, ButtonManagerScript.iSelectHybridIndex) == false))
            {
                if (PopupCharge)
                {
                    SetChargeDialogOpen();
                }
                return;
            }
            string temp = scMultiLanguage.T(iCount);
            CLabel.Text = (((((((scMultiLanguage.GetV("hybrid3") + "\n") 
                        + scMultiLanguage.GetV("combat1")) 
                        + " ") 
                        + temp) 
                        + " ") 
                        + scMultiLanguage.GetV("coin")));
        }
        else
        {
            if ((iSelectType == 2))
            {
                long iTime = sGameDB.GetRemainHybridTime(iSelectHybrid);
                // The price is the remaining time divided by 1800 with integer division, plus one.
                // A remaining time of 4000 gives 2 + 1 = 3, and anything below 1800 gives 1.
                int iMinute = (((int)((iTime / 1800))) + 1);
                string t = scMultiLanguage.T(iMinute);
                CLabel.Text = (((((((scMultiLanguage.GetV("hybrid7") + "\n") 
                            + scMultiLanguage.GetV("combat1")) 
                            + " ") 
                            + t) 
                            + " ") 
                            + scMultiLanguage.GetV("star")));
            }
        }
        // A type other than 1 or 2 leaves the label as it was but still opens the dialog.
        SetConformDialogOpen();
        // Step 20 waits for this confirm dialog, so showing it moves the tutorial forward.
        if (((scTutorial.IsStart() 
                    && (scTutorial.GetStep() == 20))))
        {
            scTutorial.NextStep();
        }
    }
    /// <summary>
    /// Instantiates the hybrid detail popup and wires eight named buttons: close, coin, star, the
    /// three dino images, and the left and right arrows.
    /// </summary>
    public virtual void StartPopupHybridDetail()
    {
        PopupHybridDetail = (UnityEngine.Object.Instantiate(PopupHybridDetail) as Transform);
        UIButton _button = null;
        Component[] btns = PopupHybridDetail.GetComponentsInChildren(typeof(UIButton), true);
        int i;
        for (i = 0; (i < btns.Length); (i)++)
        {
            _button = (btns[i] as UIButton);
            if ((_button != null))
            {
                _button.scriptWithMethodToInvoke = this;
                string _szName = _button.name;
                if ((_szName == "PopupCloseBtn"))
                {
                    _button.SetValueChangedDelegate(obj => SetInvokePopupDetailHybridClosebtn());
                    continue;
                }
                if ((_szName == "PopupScrollCoinBtn"))
                {
                    _button.SetValueChangedDelegate(obj => SetInvokePopupDetailHybridCoinbtn());
                    continue;
                }
                if ((_szName == "PopupScrollStarBtn"))
                {
                    _button.SetValueChangedDelegate(obj => SetInvokePopupDetailHybridStarbtn());
                    continue;
                }
                if ((_szName == "DinoBliendImageA"))
                {
                    _button.SetValueChangedDelegate(obj => SetInvokePopupDetailHybridLeftbtn());
                    continue;
                }
                if ((_szName == "DinoBliendImageB"))
                {
                    _button.SetValueChangedDelegate(obj => SetInvokePopupDetailHybridRightbtn());
                    continue;
                }
                if ((_szName == "DinoBliendImageC"))
                {
                    _button.SetValueChangedDelegate(obj => SetInvokePopupDetailHybridResultbtn());
                    continue;
                }
                if ((_szName == "LeftBtn"))
                {
                    _button.SetValueChangedDelegate(obj => SetInvokePopupDetailHybridLeftTTbtn());
                    continue;
                }
                if ((_szName == "RightBtn"))
                {
                    _button.SetValueChangedDelegate(obj => SetInvokePopupDetailHybridRightTTbtn());
                    continue;
                }
            }
        }
        SpriteText _label = null;
        Component[] __label = PopupHybridDetail.GetComponentsInChildren(typeof(SpriteText), true);
        int j;
        for (j = 0; (j < __label.Length); (j)++)
        {
            _label = (__label[j] as SpriteText);
            if ((_label != null))
            {
                string _szName = _button.name;
                if ((_szName == "PopupCoinLabel"))
                {
                    continue;
                }
                if ((_szName == "PopupStarLabel"))
                {
                    continue;
                }
            }
        }
        Transform _tr = PopupHybridDetail.FindChild("CHybrid");
        // The two love buttons and the click button have their UIButton component disabled, so
        // they cannot be pressed while their objects stay in the popup.
        UIButton LoveBtn = (PopupHybridDetail.FindChild("PopupLove").GetComponent("UIButton") as UIButton);
        LoveBtn.enabled = false;
        UIButton LoveBtn2 = (PopupHybridDetail.FindChild("PopupLove2").GetComponent("UIButton") as UIButton);
        LoveBtn2.enabled = false;
        UIButton ClickBtn = (PopupHybridDetail.FindChild("PopupClick").GetComponent("UIButton") as UIButton);
        ClickBtn.enabled = false;
        PopupHybridDetail.gameObject.SetActiveRecursively(false);
    }
    /// <summary>
    /// Works like DoNeighborDino with a 0.1 second wait. It fills the hybrid scroll through
    /// com.SetHybridScrollSetting(0) only if that popup is still active, and hides the loading
    /// popup only if it is still showing.
    /// </summary>
    public virtual System.Collections.IEnumerator DoLHyDino()
    {
        bool isYes = true;
        PopupLoading.gameObject.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.1f);
        if ((isYes == PopupHybridScroll.gameObject.active))
        {
            com.SetHybridScrollSetting(0);
        }
        if ((isYes == PopupLoading.gameObject.active))
        {
            PopupLoading.gameObject.SetActiveRecursively(false);
        }
    }
}
