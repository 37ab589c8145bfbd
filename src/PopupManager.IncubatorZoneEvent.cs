/*
 * Drives the incubator slot images, the zone-open popup, the world-open popup, the event banner
 * popup and the battle popup wiring on PopupManager. SetIncubatorVisible reads each incubation
 * slot's end time from sGameDB and turns it into a status code, and SetImage maps that code to a
 * texture and a button position. Finished slots also get a card texture through SetImage2, which
 * polls IsCheckImage on sTimer until the card has loaded. The Start* methods clone a prefab, bind
 * each named UIButton to a handler here and hide the clone, so they must run before any setter or
 * handler touches that popup. Zone opening keeps bZoneOpenMode and iZoneOpenNum between
 * SetZoneOpenData and the open button, and the event popup pages through iEventIndex.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;
public partial class PopupManager : MonoBehaviour
{
    /// <summary>
    /// iType 1 updates incubator slot iSlot inside PopupIncubator, iType 2 updates the PopupLove
    /// button inside PopupHybridDetail, and any other iType does nothing. Status codes as used by
    /// callers: 1 for a zero end time, 2 while the end time is still ahead, 3 once it has passed,
    /// 100 for the love image.
    /// </summary>
    public virtual void SetImage(int iType, int iSlot, int iStatus)
    {
        string strObject = default(string);
        Transform PopupIncubatorBtnObj = default(Transform);
        UIButton PopupIncubatorBtnScript = default(UIButton);
        Texture2D changeImage = default(Texture2D);
        if (iType == 1)
        {
            // The three child names repeat the slot digit: slot 1 gives "incubator1btn" for the
            // main button, "incubator11btn" for the timer and "incubator111btn" for the image
            // child.
            strObject = ((("incubator" + iSlot) + "btn"));
            PopupIncubatorBtnObj = PopupIncubator.FindChild(strObject);
            PopupIncubatorBtnScript = (UIButton)PopupIncubatorBtnObj.GetComponent("UIButton");
            string strTimerObject = ((((("incubator" + iSlot) + iSlot) + "btn")));
            Transform PopupIncubatorTimerObj = PopupIncubator.FindChild(strTimerObject);
            UIButton PopupIncubatorTimerScript = (UIButton)PopupIncubatorTimerObj.GetComponent("UIButton");
            string strImageObject = ((((((("incubator" + iSlot) + iSlot) + iSlot) + "btn"))));
            Transform PopupIncubatorImageObj = PopupIncubator.FindChild(strImageObject);
            UIButton PopupIncubatorImageScript = (UIButton)PopupIncubatorImageObj.GetComponent("UIButton");
            // Status 1 hides both the timer and the image child before taking the "eggopen"
            // language texture.
            if (iStatus == 1)
            {
                PopupIncubatorTimerObj.gameObject.SetActiveRecursively(false);
                PopupIncubatorImageObj.gameObject.SetActiveRecursively(false);
                changeImage = TMgr.GetLang("eggopen");
            }
            // This starts a fresh if chain rather than continuing the status 1 test. Status 1
            // therefore runs through every branch below without a match, and its "eggopen" texture
            // stays in changeImage. Status 100 leaves the timer and image children as they were,
            // and any other code leaves changeImage at its default null.
            if (iStatus == 0)
            {
                PopupIncubatorTimerObj.gameObject.SetActiveRecursively(false);
                PopupIncubatorImageObj.gameObject.SetActiveRecursively(false);
                changeImage = TMgr.Get("egg/lock");
            }
            else if (iStatus == 2)
            {
                PopupIncubatorTimerObj.gameObject.SetActiveRecursively(false);
                PopupIncubatorImageObj.gameObject.SetActiveRecursively(false);
				changeImage = TMgr.GetLang("eggupdate");
            }
            else if (iStatus == 3)
            {
                // Only status 3 shows the timer and image children. The image child gets the
                // "eggfinish" language texture, while the main button gets "egg/finish2".
                PopupIncubatorTimerObj.gameObject.SetActiveRecursively(true);
                PopupIncubatorImageObj.gameObject.SetActiveRecursively(true);
                changeImage = TMgr.Get("egg/finish2");
                PopupIncubatorImageScript.renderer.material.mainTexture = TMgr.GetLang("eggfinish");
            }
            else if (iStatus == 100)
                changeImage = TMgr.Get("Hybrid/love");
            // A finished slot sits lower (y 5.159882) than every other status (y 6.658692), and x
            // depends on the slot. Slots outside 0 to 2 keep their current position.
            if (iStatus == 3)
            {
                if (iSlot == 0)
                    PopupIncubatorBtnScript.transform.localPosition = new Vector3(-11.67378F, 5.159882F, -0.1F);
                else if (iSlot == 1)
                    PopupIncubatorBtnScript.transform.localPosition = new Vector3(-0.7324306F, 5.159882F, -0.1F);
                else if (iSlot == 2)
                    PopupIncubatorBtnScript.transform.localPosition = new Vector3(11.08627F, 5.159882F, -0.1F);
            }
            else
            {
                if (iSlot == 0)
                    PopupIncubatorBtnScript.transform.localPosition = new Vector3(-11.02671F, 6.658692F, -0.1F);
                else if (iSlot == 1)
                    PopupIncubatorBtnScript.transform.localPosition = new Vector3(-0.1383592F, 6.658692F, -0.1F);
                else if (iSlot == 2)
                    PopupIncubatorBtnScript.transform.localPosition = new Vector3(11.08627F, 6.658692F, -0.1F);
            }
            // The texture is applied after positioning, to the renderer's material on the main
            // slot button.
            PopupIncubatorBtnScript.renderer.material.mainTexture = changeImage;
        }
        else if (iType == 2)
        {
            // The hybrid-detail button always sits at x -0.1555591. The scale and the y/z offsets
            // vary by status so that each texture fits the same spot.
            PopupIncubatorBtnObj = PopupHybridDetail.FindChild("PopupLove");
            PopupIncubatorBtnScript = (UIButton)PopupIncubatorBtnObj.GetComponent("UIButton");
            // As in the incubator branch, status 0 is a separate if, and the chain that follows
            // starts at status 1. Status 0 shrinks the button to 0.5 x 0.6 and shows the
            // "card/Key" texture.
            if (iStatus == 0)
            {
                PopupIncubatorBtnScript.transform.localScale = new Vector3(0.5F, 0.6F, 1);
                PopupIncubatorBtnScript.transform.localPosition = new Vector3(-0.1555591F, 8.349153F, -0.53F);
                changeImage = TMgr.Get("card/Key");
            }
            if (iStatus == 1)
            {
                PopupIncubatorBtnScript.transform.localScale = new Vector3(1, 1, 1);
                PopupIncubatorBtnScript.transform.localPosition = new Vector3(-0.1555591F, 8.349153F, -0.53F);
                changeImage = TMgr.Get("Hybrid/love");
            }
            else if (iStatus == 2)
            {
                PopupIncubatorBtnScript.transform.localScale = new Vector3(1.7F, 2.3F, 1);
                PopupIncubatorBtnScript.transform.localPosition = new Vector3(-0.1555591F, 8.349153F, -0.53F);
                changeImage = TMgr.GetLang("eggupdate");
            }
            else if (iStatus == 3)
            {
                // Status 3 lowers y to 8.234101 and flattens the button to 0.7 x 0.23 for the
                // "finish" label texture. Status 100 matches status 1 except that it pushes z to
                // -0.55.
                PopupIncubatorBtnScript.transform.localPosition = new Vector3(-0.1555591F, 8.234101F, -0.53F);
                PopupIncubatorBtnScript.transform.localScale = new Vector3(0.7F, 0.23F, 1);
                changeImage = TMgr.GetLang("finish");
            }
            else if (iStatus == 100)
            {
                PopupIncubatorBtnScript.transform.localScale = new Vector3(1, 1, 1);
                PopupIncubatorBtnScript.transform.localPosition = new Vector3(-0.1555591F, 8.349153F, -0.55F);
                changeImage = TMgr.Get("Hybrid/love");
            }
            PopupIncubatorBtnScript.renderer.material.mainTexture = changeImage;
        }
    }
    /// <summary>
    /// The long table index is cast to int for both the table lookup and the texture reservation.
    /// Reserving the card load comes first, so that IsCheckImage has a load in progress to wait on.
    /// </summary>
    public virtual void SetImage2(int iSlot, long index)
    {
        cArrangeObjectInfo cInfo = scDataTable.GetArrangeObjectInfo((int)index);
        scObjTexLoadingManager.ReserveLoadCard((int)index);
        IsCheckImage(iSlot, cInfo);
    }
    public virtual void IsCheckImage(int iSlot, cArrangeObjectInfo cInfo)
    {
        // A load state of 2 is what this method waits for. Until the state reaches 2, it
        // reschedules itself through sTimer with a delay of 100, capturing the same iSlot and
        // cInfo, so the texture appears on whichever call first finds it ready.
        if (cInfo.iLoadCardTex == 2)
        {
            string strObject = null;
            Transform PopupIncubatorBtnObj = null;
            UIButton PopupIncubatorBtnScript = null;
            // The card texture goes onto the doubled-digit child, for example "incubator22btn" for
            // slot 2. That is the same child SetImage treats as the timer and shows for status 3.
            strObject = ((((("incubator" + iSlot) + iSlot) + "btn")));
            PopupIncubatorBtnObj = PopupIncubator.FindChild(strObject);
            PopupIncubatorBtnScript = (UIButton)PopupIncubatorBtnObj.GetComponent("UIButton");
            PopupIncubatorBtnScript.renderer.material.mainTexture = cInfo.tCardTexture;
        }
        else
            sTimer.SetDelay(100, new ArgCallback(new UnityScript.Lang.Array(this), delegate
            {
                IsCheckImage(iSlot, cInfo);
            }));
    }
    /// <summary>
    /// Works on the currently selected slot iSelectIncubator and returns before any sound if com is
    /// null. It hides the timer and image children and re-shows them only for status 3. Unlike
    /// SetImage, it leaves the button position alone and has no status 0 or 100 case, so other
    /// codes assign a null texture.
    /// </summary>
    public virtual void SetIncubatorStateImage(int iStatus)
    {
        if (com == null) return;
        com.SoundPlay(1);
        string strObject = default(string);
        Transform PopupIncubatorBtnObj = default(Transform);
        UIButton PopupIncubatorBtnScript = default(UIButton);
        Texture2D changeImage = default(Texture2D);
        strObject = ((("incubator" + iSelectIncubator) + "btn"));
        PopupIncubatorBtnObj = PopupIncubator.FindChild(strObject);
        PopupIncubatorBtnScript = (UIButton)PopupIncubatorBtnObj.GetComponent("UIButton");
        string strTimerObject = ((((("incubator" + iSelectIncubator) + iSelectIncubator) + "btn")));
        Transform PopupIncubatorTimerObj = PopupIncubator.FindChild(strTimerObject);
        UIButton PopupIncubatorTimerScript = (UIButton)PopupIncubatorTimerObj.GetComponent("UIButton");
        string strImageObject = ((((((("incubator" + iSelectIncubator) + iSelectIncubator) + iSelectIncubator) + "btn"))));
        Transform PopupIncubatorImageObj = PopupIncubator.FindChild(strImageObject);
        UIButton PopupIncubatorImageScript = (UIButton)PopupIncubatorImageObj.GetComponent("UIButton");
        PopupIncubatorTimerObj.gameObject.SetActiveRecursively(false);
        PopupIncubatorImageObj.gameObject.SetActiveRecursively(false);
        if (iStatus == 1)
        {
            changeImage = TMgr.GetLang("eggopen");
        }
        else if (iStatus == 2)
        {
            changeImage = TMgr.GetLang("eggupdate");
        }
        else if (iStatus == 3)
        {
            PopupIncubatorTimerObj.gameObject.SetActiveRecursively(true);
            PopupIncubatorImageObj.gameObject.SetActiveRecursively(true);
            changeImage = TMgr.Get("egg/finish2");
        }
        // The Unity object bool conversion skips the texture assignment when the button component
        // is missing or destroyed.
        if (PopupIncubatorBtnScript)
             PopupIncubatorBtnScript.renderer.material.mainTexture = changeImage;
    }
    /// <summary>
    /// If the money check for kind 13 on the selected slot fails, the charge dialog opens.
    /// Otherwise the confirm dialog opens, and a running tutorial at step 41 moves one step on.
    /// </summary>
    public virtual void SetIncubatorCoinCheck()
    {
        if (com.GetCheckMoney(13, iSelectIncubator) == false)
        {
            if (PopupCharge)
                SetChargeDialogOpen();
        }
        else
        {
            if (PopupConform)
                SetConformDialogOpen();
            if (scTutorial.IsStart())
            {
                if (scTutorial.GetStep() == 41)
                {
                    scTutorial.NextStep();
                }
            }
        }
    }
    /// <summary>
    /// Refreshes the incubator slots from sGameDB. Each slot end time gives a status: 0 gives
    /// status 1, a time later than now gives 2, and an earlier time gives 3 plus the card image.
    /// For example, with iTime 5000 and now 4000, 5000 - 4000 &gt; 0 gives status 2; with now 6000,
    /// 5000 &lt; 6000 gives status 3. An end time exactly equal to now, or below zero, matches no
    /// branch, and that slot keeps its previous image.
    /// </summary>
    public virtual void SetIncubatorVisible()
    {
        long itemid = 0;
        cArrangeObject getObject = null;
        int iIncubateCount = sGameDB.GetIncubateSlotCount();
        // With zero slots no slot image is updated, but the button activation loop at the end
        // still runs. Counts above 3 take the same route.
        if (iIncubateCount == 0)
        {
        }
        else if (iIncubateCount == 1)
        {
            //작업 중일 경우
            long iTime = sGameDB.GetIncubateTime(0);
            if (iTime == 0)
                SetImage(1, 0, 1);
            else if (iTime > 0 && iTime - sGameDB.GetTime() > 0)
                SetImage(1, 0, 2);
            else if (iTime > 0 && iTime < sGameDB.GetTime())
            {
                SetImage(1, 0, 3);
                // A finished slot looks up its incubated item, so that the card for that item's
                // table index can be shown over the slot.
                itemid = sGameDB.GetIncubateItemId(0);
                getObject = scGameModel.FindItem(itemid);
                SetImage2(0, getObject.iArrangeObjTableIndex);
            }
        }
        else if (iIncubateCount == 2)
        {
            //작업 중일 경우
            long iTime1 = sGameDB.GetIncubateTime(0);
            if (iTime1 == 0)
                SetImage(1, 0, 1);
            else if (iTime1 > 0 && iTime1 - sGameDB.GetTime() > 0)
                SetImage(1, 0, 2);
            else if (iTime1 > 0 && iTime1 < sGameDB.GetTime())
            {
                SetImage(1, 0, 3);
                itemid = sGameDB.GetIncubateItemId(0);
                getObject = scGameModel.FindItem(itemid);
                SetImage2(0, getObject.iArrangeObjTableIndex);
            }
            long iTime2 = sGameDB.GetIncubateTime(1);
            if (iTime2 == 0)
                SetImage(1, 1, 1);
            else if (iTime2 > 0 && iTime2 - sGameDB.GetTime() > 0)
                SetImage(1, 1, 2);
            else if (iTime2 > 0 && iTime2 < sGameDB.GetTime())
            {
                SetImage(1, 1, 3);
                itemid = sGameDB.GetIncubateItemId(1);
                getObject = scGameModel.FindItem(itemid);
                SetImage2(1, getObject.iArrangeObjTableIndex);
            }
        }
        else if (iIncubateCount == 3)
        {
            // The three-slot case is the same per-slot logic as the one- and two-slot branches,
            // written as a loop.
            for (int i = 0; i < iIncubateCount; i++)
            {
                //작업 중일 경우
                long iTime = sGameDB.GetIncubateTime(i);
                if (iTime == 0)
                    SetImage(1, i, 1);
                else if (iTime > 0 && iTime - sGameDB.GetTime() > 0)
                    SetImage(1, i, 2);
                else if (iTime > 0 && iTime < sGameDB.GetTime())
                {
                    SetImage(1, i, 3);
                    itemid = sGameDB.GetIncubateItemId(i);
                    getObject = scGameModel.FindItem(itemid);
                    SetImage2(i, getObject.iArrangeObjTableIndex);
                }
            }
        }
        string strObject = string.Empty;
        // This loop runs from 1 to 3, so it activates "incubator1btn" to "incubator3btn". It never
        // touches "incubator0btn", the name slot 0 uses above. Names that are not found are
        // skipped.
        for(int i=1; i<4; i++)
        {
            strObject = (("incubator" + i) + "btn");
            Transform PopupIncubatorBtnObj = PopupIncubator.FindChild(strObject);

            if(PopupIncubatorBtnObj)
                PopupIncubatorBtnObj.gameObject.SetActiveRecursively(true);
        }            
    }
    public virtual void funcChangeIncubatorEnd(int iIndex)
    { }
    public virtual void funcHibridReserveFinish(int iIndex)
    { }
    /// <summary>
    /// Returns true only when an incubation actually starts. It returns false when com is null,
    /// when no arranged object matches the dino selected in ButtonManagerScript's scroll, or when
    /// that item is already incubating.
    /// </summary>
    public virtual bool SetIncubatorReservation()
    {
        if (com == null)
        {}
        else
        {
            int iIndex = -1;
            int iTableIndex = -1;
            cArrangeObject getObject = null;
            // The first arranged object whose table index equals the selected scroll index wins,
            // and later matches are ignored.
            for(int i=0; i<scGameModel.GetArrangeObjCount(); i++)
            {
                getObject = scGameModel.GetArrangeObject(i);
                if(getObject != null && ButtonManagerScript.iSelectScrollIndexDino == getObject.iArrangeObjTableIndex)
                {
                    iIndex = i;
                    iTableIndex = getObject.iArrangeObjTableIndex;
                    break;
                }
            }

            // When nothing matched, iIndex stays at -1 while getObject still holds the last object
            // scanned. This check is what stops that object from being used below.
            if (iIndex < 0)
                return false;
            // An item that is already incubating gets the "incubator6" message in the confirm
            // dialog's CLabel instead of a second start. The message is set only when PopupConform
            // exists.
            if (sGameDB.IncubateingCheck(getObject.iItemId))
            {
                if (PopupConform)
                {
                    Transform Obj = (PopupConform.FindChild("CLabel"));
                    SpriteText Script = (SpriteText)Obj.GetComponent("SpriteText");
                    if (Script)
                        Script.Text = (string)scMultiLanguage.GetV("incubator6");
                    SetConformDialogOpen();
                }
                return false;
            }
            // The timer label for the slot is named "TimeLabel" plus the slot number, for example
            // "TimeLabel1", which is a different scheme from the "incubatorNNbtn" children.
            sGameDB.IncubateStart(iSelectIncubator, getObject.iItemId);
            string strObject = ("TimeLabel" + iSelectIncubator);
            Transform PopupIncubatorTimerObj = PopupIncubator.FindChild(strObject);

            if(PopupIncubatorTimerObj)
                PopupIncubatorTimerObj.gameObject.SetActiveRecursively(true);

            return true;
        }
        return false;
    }
    /// <summary>
    /// Besides hiding the popup, closing it rewinds a running tutorial. At steps 4, 10, 15 and 41,
    /// an active sub-quest scroll jumps back two steps (10 goes to 8); otherwise it goes back one.
    /// Steps 43 and 46 go to 39 with the scroll active, or to 40 without it.
    /// </summary>
    public virtual void SetInvokePopupincubatorClose()
    {
        if (com == null) return;
        com.SoundPlay(1);
        if (PopupIncubator)
            PopupIncubator.gameObject.SetActiveRecursively(false);
        if (scTutorial.IsStart())
        {
            int iStep = scTutorial.GetStep();

            if (iStep == 4)
            {
                if (PopupSubQuestScroll.gameObject.active)
                    scTutorial.SetStep(2);
                else
                    scTutorial.PrevStep();
            }
            else if (iStep == 10)
            {
                if (PopupSubQuestScroll.gameObject.active)
                    scTutorial.SetStep(8);
                else
                    scTutorial.PrevStep();
            }
            else if (iStep == 15)
            {
                if (PopupSubQuestScroll.gameObject.active)
                    scTutorial.SetStep(13);
                else
                    scTutorial.PrevStep();
            }
            else if (iStep == 41)
            {
                if (PopupSubQuestScroll.gameObject.active)
                    scTutorial.SetStep(39);
                else
                    scTutorial.PrevStep();
            }
            else if (iStep == 43 || iStep == 46)
            {
                if (PopupSubQuestScroll.gameObject.active)
                    scTutorial.SetStep(39);
                else
                    scTutorial.SetStep(40);
            }
        }
    }
    /// <summary>
    /// The prefab field is overwritten with its clone, so after this call PopupZoneOpen refers to
    /// the scene instance, and calling it again would clone that instance. Inactive children are
    /// included in the button search. Only ZoneOpenBtn and PopupCloseBtn get delegates, but every
    /// button gets this script as its invoke target.
    /// </summary>
    public virtual void StartPopupZoneOpen()
    {
        PopupZoneOpen = ((Transform)(Instantiate(PopupZoneOpen)));
        UIButton Script = null;
        Component[] ButtonList = PopupZoneOpen.GetComponentsInChildren(typeof(UIButton), true);
        for (int i = 0; i < ButtonList.Length; i++)
        {
            Script = (UIButton)ButtonList[i];
            if(Script)
            {
                Script.scriptWithMethodToInvoke = this;
                string sObjectName = Script.name;
                if (sObjectName == "ZoneOpenBtn")
                    Script.SetValueChangedDelegate(delegate { SetInvokepZoneOpenBtn(); });
                else if (sObjectName == "PopupCloseBtn")
                    Script.SetValueChangedDelegate(delegate { SetInvokeZoneOpenCloseBtn(); });
                else
                {}
            }
        }

        // The time label starts empty, and SetZoneOpenData fills it in later.
        Transform Obj = (PopupZoneOpen.FindChild("TimeLabel"));
        SpriteText Input = (SpriteText)Obj.GetComponent("SpriteText");
        if (Input)
            Input.Text = string.Empty;

        if (PopupZoneOpen)
            PopupZoneOpen.gameObject.SetActiveRecursively(false);
    }
    /// <summary>
    /// Stores the mode and zone index that SetInvokepZoneOpenBtn reads later, then fills in the
    /// labels. Mode false shows the zone cost from ZoneOpenInfo between the "zoneopen4" and "coin"
    /// strings. Mode true on the zone that sGameDB is currently opening shows the remaining time in
    /// units.
    /// </summary>
    public virtual void SetZoneOpenData(bool iMode, int iOpenIndex)
    {
        cZoneOpenInfo info = scGameModel.ZoneOpenInfo();
        int iCalCost = 0;
        bZoneOpenMode = iMode;
        iZoneOpenNum = iOpenIndex;
        if (PopupZoneOpen)
        {
            Transform Label = (PopupZoneOpen.FindChild("btnLabel"));
            SpriteText Input = (SpriteText)Label.GetComponent("SpriteText");
            Transform TimeLabel = (PopupZoneOpen.FindChild("TimeLabel"));
            SpriteText TimeInput = (SpriteText)TimeLabel.GetComponent("SpriteText");
            string strCount;
            if (bZoneOpenMode == false)
            {
                iCalCost = info.iCost;
                strCount = scMultiLanguage.T(iCalCost);
                if (Input)
                    Input.Text = ((((scMultiLanguage.GetV("zoneopen4") + " ") + strCount + " ") + scMultiLanguage.GetV("coin")));
                if (TimeInput)
                    TimeInput.Text = string.Empty;
            }
            else
            {
                if (iZoneOpenNum == sGameDB.GetZoneOpenIndex())
                {
                    // The remaining time is divided by 1000, then by 1800, and 1 is added. A
                    // difference of 3,600,000 gives 3600, then 3600 / 1800 = 2, plus 1 = 3. A
                    // difference of 1,000,000 gives 1000, then 0, plus 1 = 1. Integer division
                    // truncates, so the +1 rounds up, and exact multiples also get the extra 1.
                    long iLeftMsTime = (sGameDB.GetZoneOpenTime() - sGameDB.GetTime()) / 1000;
                    int iLeftTime = (int)(iLeftMsTime / (60 * 30) + 1);
                    strCount = scMultiLanguage.T(iLeftTime);
                    if (Input)
                        Input.Text = ((((scMultiLanguage.GetV("zoneopen3") + " ") + strCount + " ") + scMultiLanguage.GetV("star")));
                    if (TimeInput)
                        TimeInput.Text = string.Empty;
                }
                else
                {
                    // In open mode on a zone other than the one in progress, the button reads
                    // "conform" and the time label reads "zoneprogress".
                    if (Input)
                        Input.Text = (string)scMultiLanguage.GetV("conform");
                    if (TimeInput)
                        TimeInput.Text = (string)scMultiLanguage.GetV("zoneprogress");
                }
            }
        }
    }
    /// <summary>
    /// bZoneOpenState is always true, so the else-if branch below means open mode. In mode false, a
    /// money check of kind 12 with 0 starts the zone, flips the mode so the next press takes the
    /// finish path, clears bZoneopenEndCheck and passes the zone's locker to MainObjectScript. In
    /// open mode on the current zone, a money check of kind 12 with 1 ends the zone, opens it in
    /// the model and hides the popup. On any other zone, the press only plays the sound.
    /// </summary>
    public virtual void SetInvokepZoneOpenBtn()
    {
        bool bZoneOpenState = true;
        if (com == null) return;
        com.SoundPlay(1);
        if(bZoneOpenMode == false)
        {
            if (com.GetCheckMoney(12, 0) == false)
                return;
            sGameDB.ZoneStart(iZoneOpenNum);
            bZoneOpenMode = true;
            bZoneopenEndCheck = false;

            // MainObjectScript is looked up by the GameObject name "MainObject" on each start
            // press.
            MainObjectScript MainScript = (MainObjectScript)GameObject.Find("MainObject").GetComponent("MainObjectScript");
            if (MainScript)
                MainScript.funcReservationZoneOpen.Invoke(scGameModel.GetZoneLocker(iZoneOpenNum));
        }
        else if(bZoneOpenMode == bZoneOpenState)
        {
            if (iZoneOpenNum == sGameDB.GetZoneOpenIndex())
            {
                if (com.GetCheckMoney(12, 1) == false)
                    return;
                sGameDB.ZoneEnd();
                scGameModel.ZoneOpen(iZoneOpenNum, false);

                // The popup is hidden only when it is currently active, and the zone has already
                // been opened in the model before this point.
                if (PopupZoneOpen.gameObject.active == bZoneOpenState)
                    PopupZoneOpen.gameObject.SetActiveRecursively(false);
            }
        }
    }
    public virtual void SetInvokeZoneOpenCloseBtn()
    {
        if (com == null) return;
        com.SoundPlay(1);
        if(PopupZoneOpen)  
            PopupZoneOpen.gameObject.SetActiveRecursively(false);
    }
    /// <summary>
    /// Uses the same clone-bind-hide pattern as the zone popup. Only PopupCloseBtn gets a delegate.
    /// </summary>
    public virtual void StartPopupWorldOpen()
    {
        PopupWorldOpen = ((Transform)(Instantiate(PopupWorldOpen)));

        UIButton Script = null;
        Component[] ButtonList = PopupWorldOpen.GetComponentsInChildren(typeof(UIButton), true);
        for (int i = 0; i < ButtonList.Length; i++)
        {
            Script = (UIButton)ButtonList[i];
            if (Script)
            {
                Script.scriptWithMethodToInvoke = this;
                string sObjectName = Script.name;
                if (sObjectName == "PopupCloseBtn")
                    Script.SetValueChangedDelegate(delegate { SetInvokeWorldOpenCloseBtn(); });
                else
                { }
            }
        }

        if (PopupWorldOpen)
            PopupWorldOpen.gameObject.SetActiveRecursively(false);
    }
    public virtual void SetInvokeWorldOpenCloseBtn()
    {
        if (com == null) return;
        com.SoundPlay(1);
        if (PopupWorldOpen)
            PopupWorldOpen.gameObject.SetActiveRecursively(false);
    }
    /// <summary>
    /// Binds the three link buttons, the close button and the two paging buttons by name. The clone
    /// is hidden straight away, and paging state lives in iEventIndex.
    /// </summary>
    public virtual void StartEventPopup()
    {
        PopupEvent = ((Transform)(Instantiate(PopupEvent)));
        UIButton Script = null;
        Component[] ButtonList = PopupEvent.GetComponentsInChildren(typeof(UIButton), true);
        for (int i = 0; i < ButtonList.Length; i++)
        {
            Script = (UIButton)ButtonList[i];
            if (Script)
            {
                Script.scriptWithMethodToInvoke = this;
                string sObjectName = Script.name;
                if (sObjectName == "Event0Btn")
                    Script.SetValueChangedDelegate(delegate { SetInvokePopupEvent0btn(); });
                else if (sObjectName == "Event1Btn")
                    Script.SetValueChangedDelegate(delegate { SetInvokePopupEvent1btn(); });
                else if(sObjectName == "Event2Btn")
                    Script.SetValueChangedDelegate(delegate { SetInvokePopupEvent2btn(); });
                else if (sObjectName == "EventCloseBtn")
                    Script.SetValueChangedDelegate(delegate { SetInvokePopupEventClosebtn(); });
                else if (sObjectName == "EventLeftBtn")
                    Script.SetValueChangedDelegate(delegate { SetInvokePopupEventLeft(); });
                else if (sObjectName == "EventRightBtn")
                    Script.SetValueChangedDelegate(delegate { SetInvokePopupEventRigtht(); });
                else
                { }
            }
        }
        PopupEvent.gameObject.SetActiveRecursively(false);
    }
    public virtual void EventLeftBtnVisible(bool bcheck)
    {
        Transform EventButton = (PopupEvent.FindChild("EventLeftBtn"));
        EventButton.gameObject.SetActiveRecursively(bcheck);
    }
    public virtual void EventRightBtnVisible(bool bcheck)
    {
        Transform EventButton = (PopupEvent.FindChild("EventRightBtn"));
        EventButton.gameObject.SetActiveRecursively(bcheck);
    }
    /// <summary>
    /// Switches all three link buttons together to bcheck. SettingEvent calls this with false
    /// before showing the buttons that the current event needs.
    /// </summary>
    public virtual void EventBtnVisible(bool bcheck)
    {
        cEventer eventterInfo = scDataTable.GetEventer(0);
        int iButtonCount = (int)eventterInfo.iUrlUse;

        Transform Event0Button = (PopupEvent.FindChild("Event0Btn"));
        Event0Button.gameObject.SetActiveRecursively(bcheck);

        Transform Event1Button = (PopupEvent.FindChild("Event1Btn"));
        Event1Button.gameObject.SetActiveRecursively(bcheck);

        Transform Event2Button = (PopupEvent.FindChild("Event2Btn"));
        Event2Button.gameObject.SetActiveRecursively(bcheck);
    }
    /// <summary>
    /// The banner image changes only when eventer iIndex has finished downloading (Done_S);
    /// otherwise the previous page's texture stays. After hiding all link buttons, it shows the
    /// first iUrlUse of them, capped at three by the if chain. For example, iUrlUse 2 shows
    /// Event0Btn and Event1Btn and leaves Event2Btn hidden, while 0 or less leaves all three
    /// hidden.
    /// </summary>
    public virtual void SettingEvent(int iIndex)
    {
        Transform ImageButton = (PopupEvent.FindChild("imageBtn"));
        UIButton imageScript = (UIButton)ImageButton.GetComponent("UIButton");
        cEventer eventterInfo = scDataTable.GetEventer(iIndex);
        if (eWWW_LOAD_STATE.Done_S == eventterInfo.vTexInfo.eState)
            imageScript.renderer.material.mainTexture = eventterInfo.vTexInfo.Img;
        int iButtonCount = (int)eventterInfo.iUrlUse;
        EventBtnVisible(false);
        for (int i = 0; i < iButtonCount; i++)
        {
            if (i == 0)
            {
                Transform Event0Button = (PopupEvent.FindChild("Event0Btn"));
                Event0Button.gameObject.SetActiveRecursively(true);
            }
            else if (i == 1)
            {
                Transform Event1Button = (PopupEvent.FindChild("Event1Btn"));
                Event1Button.gameObject.SetActiveRecursively(true);
            }
            else if (i == 2)
            {
                Transform Event2Button = (PopupEvent.FindChild("Event2Btn"));
                Event2Button.gameObject.SetActiveRecursively(true);
            }
        }
    }
    /// <summary>
    /// Each link button opens the matching strUrls entry of the event page being shown.
    /// SettingEvent shows button n only when that event's iUrlUse is greater than n.
    /// </summary>
    public virtual void SetInvokePopupEvent0btn()
    {
        cEventer eventterInfo = scDataTable.GetEventer(iEventIndex);
        if (eventterInfo != null)
            Application.OpenURL(eventterInfo.strUrls[0]);
    }
    public virtual void SetInvokePopupEvent1btn()
    {
        cEventer eventterInfo = scDataTable.GetEventer(iEventIndex);
        if (eventterInfo != null)
            Application.OpenURL(eventterInfo.strUrls[1]);
    }
    public virtual void SetInvokePopupEvent2btn()
    {
        cEventer eventterInfo = scDataTable.GetEventer(iEventIndex);
        if (eventterInfo != null)
            Application.OpenURL(eventterInfo.strUrls[2]);
    }
    /// <summary>
    /// Stops at page 0 and hides the left button once there. The right button is always shown,
    /// because moving left leaves at least one later page. For example, iEventIndex 1 becomes 0 and
    /// the left button is hidden.
    /// </summary>
    public virtual void SetInvokePopupEventLeft()
    {
        if(iEventIndex>0)
            iEventIndex--;
        if(iEventIndex == 0)
            EventLeftBtnVisible(false);
        EventRightBtnVisible(true);
        SettingEvent(iEventIndex);
    }
    /// <summary>
    /// Stops at the last page (count - 1) and hides the right button once there. For example, with
    /// 3 events, index 1 becomes 2, which equals 3 - 1, so the right button is hidden. The left
    /// button is always shown afterwards.
    /// </summary>
    public virtual void SetInvokePopupEventRigtht()
    {
        if(iEventIndex < scDataTable.GetEventCount()-1)
            iEventIndex++;
        if(iEventIndex == scDataTable.GetEventCount()-1)
            EventRightBtnVisible(false);
        EventLeftBtnVisible(true);
        SettingEvent(iEventIndex);
    }
    /// <summary>
    /// Resetting iEventIndex to 0 makes the next open start on the first page. The left and right
    /// button visibility is not reset here.
    /// </summary>
    public virtual void SetInvokePopupEventClosebtn()
    {
        if (com == null) return;
        com.SoundPlay(1);
        iEventIndex = 0;
        PopupEvent.gameObject.SetActiveRecursively(false);
    }
    /// <summary>
    /// Uses the same clone-bind-hide pattern for the battle popup, binding the close, dino select,
    /// start, own-dino, opponent-dino and reward buttons by their object names.
    /// </summary>
    public virtual void StartPopupBattle()
    {
        PopupBattle = ((Transform)(Instantiate(PopupBattle)));
        UIButton Script = null;
        Component[] ButtonList = PopupBattle.GetComponentsInChildren(typeof(UIButton), true);
        for (int i = 0; i < ButtonList.Length; i++)
        {
            Script = (UIButton)ButtonList[i];
            if (Script)
            {
                Script.scriptWithMethodToInvoke = this;
                string sObjectName = Script.name;
                if (sObjectName == "CloseBtn")
                    Script.SetValueChangedDelegate(delegate { SetInvokeBattleCloseBtn(); });
                else if (sObjectName == "SelectDinoBtn")
                    Script.SetValueChangedDelegate(delegate { SetInvokeBattleSelectDinoBtn(); });
                else if (sObjectName == "StartBtn")
                    Script.SetValueChangedDelegate(delegate { SetInvokeBattleStartBtn(); });
                else if (sObjectName == "MyDinoBtn")
                    Script.SetValueChangedDelegate(delegate { SetInvokeBattleMyDinoBtn(); });
                else if (sObjectName == "YourDinoBtn")
                    Script.SetValueChangedDelegate(delegate { SetInvokeBattleYourDinoBtn(); });
                else if (sObjectName == "RewardBtn")
                    Script.SetValueChangedDelegate(delegate { SetInvokeBattleRewardBtn(); });
                else
                { }
            }
        }
        if (PopupBattle)
            PopupBattle.gameObject.SetActiveRecursively(false);
    }
}
