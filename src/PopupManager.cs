/*
 * Shows, fills and hides the game's popup windows from one MonoBehaviour that sits on the
 * HUDManager object. Start looks up the sibling button, pane, HUD and map components, runs a setup
 * routine for each popup, and subscribes to model and server events. The popup fields must
 * therefore hold prefabs before Start runs, and setup routines such as StartEtcPopup and
 * StartPopupLoading replace them with hidden scene clones. The SetInvoke handlers, several of them
 * bound to buttons in the Etc popup, play a click sound, activate a popup, fill its labels from
 * game data and move the tutorial on when it sits at a matching step. Server failure events reuse
 * the confirm popup with localized text and raise one of the bConnect flags.
 */
using System;
using System.Collections;
using System.Timers;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public partial class PopupManager : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// The server failure handlers reuse this popup for their messages, so it needs a child named
    /// CLabel that carries a SpriteText.
    /// </summary>
    public Transform PopupConform;
    public Transform PopupConform2;
    public Transform PopupCharge;
    public Transform PopupEtc;
    public Transform PopupStore;
    public Transform PopupSocial;
    public Transform PopupIncubator;
    public Transform PopupZoneOpen;
    public Transform PopupWorldOpen;
    public Transform PopupEvent;
    public Transform PopupBattle;
    public Transform PopupCoupon;
    public Transform PopupHyBrid;
    public Transform PopupHybridScroll;
    public Transform PopupHybridDetail;
    public Transform PopupTalk;
    public Transform PopupNotice;
    public Transform PopupMainQuestScroll;
    public Transform PopupSubQuestScroll;
    public Transform PopupDailyReward;
    public Transform PopupShare;
    public Transform PopupLikeAndBattle;
    public Transform PopupParkGrade;
    public Transform PopupLoading;
    public Transform PopupDinoScroll;
    public Transform PopupMyDinoScroll;
    public Transform PopupCoinScroll;
    public Transform PopupNeighborScroll;
    public Transform PopupBattleReCharge;
    public Transform PopupPicture;
    public Transform PopupSocialReward;
    public Transform PopupStaffScroll;
    public Transform PopupFoodScroll;
    public Transform PopupFacScroll;
    public Transform PopupDecoScroll;
    public Transform PopupLang;
    public UIScrollList DinoStorelist;
    public UIScrollList DinoMylist;
    /// <summary>
    /// SetCoinandStar clears this list and refills it each time the coin and star popup opens.
    /// </summary>
    public UIScrollList Coinlist;
    public UIScrollList Stafflist;
    public UIScrollList Foodlist;
    public UIScrollList Faclist;
    public UIScrollList Decolist;
    public UIScrollList sNeighborlist;
    public UIScrollList MainQuestlist;
    public UIScrollList SubQuestlist;
    public UIScrollList QuestList;
    public UIScrollList HybridList;
    /// <summary>
    /// Resolved in Start; until then it is null, and most SetInvoke handlers return at once without
    /// doing anything.
    /// </summary>
    public ButtonManagerScript com;
    public PaneManager comPanel;
    public PopupManager comPopup;
    public HUDScript HUDMgr;
    public MainObjectScript comMapObj;
    /// <summary>
    /// Static, so one selected index is shared by every PopupManager instance and survives scene
    /// reloads of this component.
    /// </summary>
    public static int iSelectIncubator = 0;
    protected int iConformState;
    public bool bHStart;
    public bool bRStart;
    public bool bZoneOpenMode;
    public int iZoneOpenNum;
    public bool bIncubatorOne;
    public bool bIncubatorTwo;
    public bool bIncubatorThree;
    public bool bHybridOne;
    public bool bHybridTwo;
    public bool bHybridThree;
    public bool bZoneopenEndCheck;
    protected bool bDiniownedCheck;
    protected int iNodeofSellMode;
    public static bool bConformCheck;
    protected int iDayRewardOffset;
    protected int iDayRewardPeriod;
    protected int iDayRewardContinueMax;
    protected int iDayFavorOffset;
    protected int iDayFavorPeriod;
    protected Transform RewardCard;
    public GameObject eventitemPrefab;
    public static bool bIncubator;
    public static int iSelectHybrid;
    public static bool bHybrid;
    public static bool bHybridDetail;
    protected static int iPopupState;
    public bool bFBLogIn;
    protected GameObject vLsgo;
    protected int iEventIndex;
    public AndroidJavaClass JClass;
    public bool bConnect1;
    public bool bConnect2;
    public bool bConnect3;
    public bool bPurchase;
    /// <summary>
    /// Built in the constructor and subscribed to sGameEvent in Start, so they are already non-null
    /// when the subscription happens.
    /// </summary>
    public CompilerGenerated.bu onServerConnectFail;
    public CompilerGenerated.bu onServerDisconnect;
    public CompilerGenerated.bu onServerKick;
    public int i;
    public int iCurrentPage;
    public bool bProcessQuit;
    public bool bCheckStaff;
    public float fAlpha = 1;
    public float fAlphaCount = 155;
    public bool bCehckInc = true;
    public float fScaleCount = 1.0f;
    public float fA = 255;
    public float fScaleCount2 = 1.0f;
    public float fA2 = 255;
    public bool bOneCheck;
    public float rot;
    protected long beforeTime = -1;
    public int iCheck;
    public int DinoLimit;
    public int iShareType = -1;
    public string strCheckRank = string.Empty;
    public string strCheckDinoName = string.Empty;
    public string strCheckPickURL = string.Empty;
    public cArrangeObjectInfo RankUpArrange;
    /// <summary>
    /// SetInvokeBattle reads the opponent dinosaur from here and dereferences it without a null
    /// test, so it must be set before the battle popup opens.
    /// </summary>
    public cArrangeObject UseArrangeTemp;
    public static bool bFavor;

    public PopupManager()
    {
        iNodeofSellMode = -1;
        iDayRewardOffset = -1;
        iDayRewardPeriod = -1;
        iDayRewardContinueMax = -1;
        iDayFavorOffset = -1;
        iDayFavorPeriod = -1;
        // Writes the connection failure text into the confirm popup, sets bConnect1 and shows the
        // popup. vLsgo is found only at the end of Start, so before that the (bool) test is false
        // and the loading scene is left alone.
        onServerConnectFail = delegate(string type)
        {
            Transform t = PopupConform.FindChild("CLabel");
            SpriteText spriteText = (SpriteText)t.GetComponent("SpriteText");
            spriteText.Text = scMultiLanguage.GetV("connectmgr1") + "\n" + scMultiLanguage.GetV("connectmgr2");
            bConnect1 = true;
            if ((bool)vLsgo && vLsgo.gameObject.active == true)
            {
                vLsgo.SetActiveRecursively(false);
            }
            PopupConform.gameObject.SetActiveRecursively(true);
        };
        // Same pattern as the failure handler, but it sets bConnect2 and does not touch the
        // loading scene object.
        onServerDisconnect = delegate(string type)
        {
            Transform t = PopupConform.FindChild("CLabel");
            SpriteText spriteText = (SpriteText)t.GetComponent("SpriteText");
            spriteText.Text = scMultiLanguage.GetV("connectmgr3") + "\n" + scMultiLanguage.GetV("connectmgr2");
            bConnect2 = true;
            PopupConform.gameObject.SetActiveRecursively(true);
        };
        // Reacts only when the reason string is exactly "version missmatch", compared
        // case-sensitively; any other kick reason leaves the popup hidden and bConnect3 unset.
        onServerKick = delegate(string reasion)
        {
            if (reasion == "version missmatch")
            {
                Transform t = PopupConform.FindChild("CLabel");
                SpriteText spriteText = (SpriteText)t.GetComponent("SpriteText");
                spriteText.Text = scMultiLanguage.GetV("connectmgr4") + "\n" + scMultiLanguage.GetV("connectmgr5");
                bConnect3 = true;
                if ((bool)vLsgo && vLsgo.gameObject.active == true)
                {
                    vLsgo.SetActiveRecursively(false);
                }
                PopupConform.gameObject.SetActiveRecursively(true);
            }
        };
    }

    static PopupManager()
    {

    }

    /// <summary>
    /// The component lookups come first, then one setup routine per popup, then the event
    /// subscriptions. When a model or server event fires after Start, its handler therefore finds
    /// the instantiated popups and not the prefabs. Each GameObject.Find is by exact name, and a
    /// missing object throws on the GetComponent call that follows.
    /// </summary>
    public virtual void Start()
    {
        com = (ButtonManagerScript)GameObject.Find("HUDManager").GetComponent("ButtonManagerScript");
        comPanel = (PaneManager)GameObject.Find("HUDManager").GetComponent("PaneManager");
        comPopup = (PopupManager)GameObject.Find("HUDManager").GetComponent("PopupManager");
        comMapObj = (MainObjectScript)GameObject.Find("MainObject").GetComponent("MainObjectScript");
        HUDMgr = (HUDScript)GameObject.Find("HUDManager").GetComponent("HUDScript");
        StartConformPopup();
        StartConform2Popup();
        StartPopupChargePopup();
        StartEtcPopup();
        StartStorePopup();
        StartSocialPopup();
        StartIncubatorPopup();
        StartPopupZoneOpen();
        StartPopupWorldOpen();
        StartEventPopup();
        StartPopupBattle();
        StartPopupCoupon();
        StartPopupHybrid();
        StartPopupHyBrid();
        StartPopupHybridDetail();
        StartDinoSrollPopup();
        StartMyDinoSrollPopup();
        StartCoinScrollPopup();
        StartPopupTalk();
        StartPopupNotice();
        StartPopupShare();
        StartPopupLikeAndBattle();
        StartPopupParkGrade();
        StartPopupDailyReward();
        StartStaffScrollPopup();
        StartFoodScrollPopup();
        StartFacScrollPopup();
        StartDecoScrollPopup();
        StartNeighborScrollPopup();
        StartMainQuestScrollPopup();
        StartSubQuestScrollPopup();
        StartPopupLoading();
        StartPopupBattleReCharge();
        StartPopupSocialReward();
        StartPopupLang();
        // The three server handlers were assigned in the constructor, so they are non-null here.
        scGameModel.eIncubatorEndChange += funcChangeIncubatorEnd;
        sGameEvent.onHibridReserveFinish += funcHibridReserveFinish;
        sGameEvent.onParkLoad += DailyPopup;
        sGameEvent.onServerConnectFail += onServerConnectFail;
        sGameEvent.onServerDisconnect += onServerDisconnect;
        sGameEvent.onServerKick += onServerKick;
        // If no object named loadingScenes exists, this stays null and the failure and kick
        // handlers skip hiding it.
        vLsgo = GameObject.Find("loadingScenes");
    }

    /// <summary>
    /// Replaces the prefab references with scene clones and hides them; every later show or hide
    /// acts on these clones.
    /// </summary>
    public virtual void StartPopupLoading()
    {
        PopupLoading = (Transform)Instantiate(PopupLoading);
        PopupLoading.gameObject.SetActiveRecursively(false);
        PopupPicture = (Transform)Instantiate(PopupPicture);
        PopupPicture.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Coroutine that shows the loading popup, waits 0.1 seconds of scaled game time and then fills
    /// a dinosaur list. An iType of 0 fills the store list and 1 fills the owned list; any other
    /// value only shows the loading popup. Each list is filled only if its popup is still active
    /// after the wait, so closing it during the delay skips the fill.
    /// </summary>
    public virtual IEnumerator DoDino(int iType)
    {
        PopupLoading.gameObject.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.1f);
        if (iType == 0)
        {
            if (PopupDinoScroll.gameObject.active == true)
            {
                com.SetDinoScrollSetting(0);
                IsCheckTextureDinoStore();
            }
        }
        else if (iType == 1)
        {
            if (PopupMyDinoScroll.gameObject.active == true)
            {
                com.SetDinoScrollSetting(1);
                IsCheckTextureMyDino();
            }
        }
    }

    /// <summary>
    /// Activates the store popup before starting DoDino, so DoDino's activity check passes unless
    /// the popup is closed within the 0.1 second wait. Tutorial steps 3 and 9 advance here, and
    /// SetInvokeDinoEtcClose steps back from those same steps.
    /// </summary>
    public virtual void SetInvokeDino()
    {
        if (com == null)
            return;
        com.SoundPlay(1);
        PopupDinoScroll.gameObject.SetActiveRecursively(true);
        StartCoroutine_Auto(DoDino(0));
        if (scTutorial.IsStart())
        {
            int nStep = scTutorial.GetStep();
            if (nStep == 3 || nStep == 9)
            {
                scTutorial.NextStep();
            }
        }
    }

    /// <summary>
    /// Calls SetIncubatorHide before SetIncubatorVisible so the slots are reset before the visible
    /// state is applied. During the tutorial it exits unless the listed tutorial stages are
    /// complete. It then jumps to step 46 when the first incubation item is on the map and to 43
    /// when it is not, or, with no slots, it advances only from step 40.
    /// </summary>
    public virtual void SetInvokeIncubator()
    {
        if (com == null)
            return;
        com.SoundPlay(1);
        if ((bool)PopupIncubator)
            PopupIncubator.gameObject.SetActiveRecursively(true);
        SetIncubatorHide();
        SetIncubatorVisible();
        if (scTutorial.IsStart())
        {
            if (!scTutorial.GetComplete(scTutorial.BUY_DINO) || !scTutorial.GetComplete(scTutorial.BUY_SEC_DINO) || !scTutorial.GetComplete(scTutorial.NEIGHBOR) || !scTutorial.GetComplete(scTutorial.NEIGHBOR))
            {
                return;
            }
            // A slot count above zero selects the jump by item presence, whatever the current
            // step.
            if (sGameDB.GetIncubateSlotCount() > 0)
            {
                cArrangeObject cArrangeObject = scGameModel.FindItem(sGameDB.GetIncubateItemId(0));
                if (cArrangeObject != null)
                {
                    scTutorial.SetStep(46);
                }
                else
                {
                    scTutorial.SetStep(43);
                }
            }
            else
            {
                int nStep = scTutorial.GetStep();
                if (nStep == 40)
                {
                    scTutorial.NextStep();
                }
            }
        }

    }

    /// <summary>
    /// Clears the static bHybrid selection state, resets both selected dinosaur indices to 0, hides
    /// the PopupClick renderer and LeftBtn, and resets the time text through SetHybridTimeText(-1,
    /// false). The popup part runs only if PopupHybridDetail exists, while the tutorial part below
    /// runs regardless.
    /// </summary>
    public virtual void SetInvokeHybrid()
    {
        if (com == null)
            return;
        com.SoundPlay(1);
        if ((bool)PopupHybridDetail)
        {
            bHybrid = true;
            com.iLeftSelectDinoIndex = 0;
            com.iRightSelectDinoIndex = 0;
            PopupHybridDetail.gameObject.SetActiveRecursively(true);
            UIButton uIButton = (UIButton)PopupHybridDetail.FindChild("PopupClick").GetComponent("UIButton");
            uIButton.renderer.enabled = false;
            Transform t = PopupHybridDetail.FindChild("LeftBtn");
            t.gameObject.SetActiveRecursively(false);
            Setreset();
            SetHybridTimeText(-1, false);
        }
        if (scTutorial.IsStart())
        {
            // GetTutorialStep is treated as a bit mask here, with BUY_SEC_DINO tested by bitwise
            // and. With no hybrid slots, or with that bit clear, the step advances from 14 only
            // when all three slot type ids are below 1.
            if (sGameDB.GetHybridSlotCount() <= 0 || (sGameDB.GetTutorialStep() & scTutorial.BUY_SEC_DINO) == 0)
            {
                if (sGameDB.GetHybridTypeId(0) < 1 && sGameDB.GetHybridTypeId(1) < 1 && sGameDB.GetHybridTypeId(2) < 1)
                {
                    int nStep = scTutorial.GetStep();
                    if (nStep == 14)
                    {
                        scTutorial.NextStep();
                    }
                }
            }
            else if (sGameDB.GetHybridTypeId(0) == 1002 && sGameDB.GetRemainHybridTime(0) > 0
                     || sGameDB.GetHybridTypeId(1) == 1002 && sGameDB.GetRemainHybridTime(1) > 0
                     || sGameDB.GetHybridTypeId(2) == 1002 && sGameDB.GetRemainHybridTime(2) > 0)
            {
                scTutorial.SetStep(20);
            }
            else if (sGameDB.GetHybridTypeId(0) == 1002 || sGameDB.GetHybridTypeId(1) == 1002 || sGameDB.GetHybridTypeId(2) == 1002)
            {
                scTutorial.SetStep(22);
            }
            else
            {
                int nStep = scTutorial.GetStep();
                if (nStep == 14)
                {
                    scTutorial.NextStep();
                }
            }
        }
    }

    /// <summary>
    /// Hides the time label of each of the three slots whose stored hybrid time is zero or
    /// negative. Labels of slots with a positive time are not switched on here. The long is
    /// promoted to double for the comparison with 0.0.
    /// </summary>
    public virtual void SetHybridHide()
    {
        long hybridTime = 0L;
        hybridTime = sGameDB.GetHybridTime(0);
        if (!(hybridTime > 0.0))
        {
            Transform t = PopupHyBrid.FindChild("TimeLabel0");
            t.gameObject.SetActiveRecursively(false);
        }
        hybridTime = sGameDB.GetHybridTime(1);
        if (!(hybridTime > 0.0))
        {
            Transform t = PopupHyBrid.FindChild("TimeLabel1");
            t.gameObject.SetActiveRecursively(false);
        }
        hybridTime = sGameDB.GetHybridTime(2);
        if (!(hybridTime > 0.0))
        {
            Transform t = PopupHyBrid.FindChild("TimeLabel2");
            t.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Picks an image state for each slot below the slot count: 1 when the stored time is 0, 2 when
    /// the end time is still ahead of now, and 3 when it has passed. For example, a time of 1000
    /// with now at 900 gives 1000 - 900 = 100 &gt; 0 and state 2, while now at 1100 gives state 3.
    /// A time equal to now, or a negative time, sets no image, and a slot count outside 1 to 3 sets
    /// no image at all.
    /// </summary>
    public virtual void SetHybridVisible()
    {
        int hybridSlotCount = sGameDB.GetHybridSlotCount();
        // The one-slot and two-slot branches repeat the loop body used for three slots, limited to
        // slot 0 and slots 0 and 1.
        if (hybridSlotCount == 1)
        {
            long hybridTime = sGameDB.GetHybridTime(0);
            if ((int)hybridTime == 0)
            {
                SetImage(2, 0, 1);
            }
            else if (!(hybridTime <= 0L) && !(hybridTime - sGameDB.GetTime() <= 0L))
            {
                SetImage(2, 0, 2);
            }
            else if (!(hybridTime <= 0L) && hybridTime < sGameDB.GetTime())
            {
                SetImage(2, 0, 3);
            }
        }
        else if (hybridSlotCount == 2)
        {
            long hybridTime = sGameDB.GetHybridTime(0);
            if ((int)hybridTime == 0)
            {
                SetImage(2, 0, 1);
            }
            else if (!(hybridTime <= 0L) && !(hybridTime - sGameDB.GetTime() <= 0L))
            {
                SetImage(2, 0, 2);
            }
            else if (!(hybridTime <= 0L) && hybridTime < sGameDB.GetTime())
            {
                SetImage(2, 0, 3);
            }
            long secondHybridTime = sGameDB.GetHybridTime(1);
            if ((int)secondHybridTime == 0)
            {
                SetImage(2, 1, 1);
            }
            else if (!(secondHybridTime <= 0L) && !(secondHybridTime - sGameDB.GetTime() <= 0L))
            {
                SetImage(2, 1, 2);
            }
            else if (!(secondHybridTime <= 0L) && secondHybridTime < sGameDB.GetTime())
            {
                SetImage(2, 1, 3);
            }
        }
        else if (hybridSlotCount == 3)
        {
            for (int i = 0; i < hybridSlotCount; i++)
            {
                long hybridTime = sGameDB.GetHybridTime(i);
                if ((int)hybridTime == 0)
                {
                    SetImage(2, i, 1);
                }
                else if (!(hybridTime <= 0L) && !(hybridTime - sGameDB.GetTime() <= 0L))
                {
                    SetImage(2, i, 2);
                }
                else if (!(hybridTime <= 0L) && hybridTime < sGameDB.GetTime())
                {
                    SetImage(2, i, 3);
                }
            }
        }
        string text = string.Empty;
        // The slot buttons are named HybridSlot0Btn to HybridSlot2Btn, numbered from 0, and are
        // all shown whatever the slot count.
        for (int j = 0; j < 3; j++)
        {
            text = "HybridSlot" + j + "Btn";
            Transform transform = PopupHyBrid.FindChild(text);
            if ((bool)transform)
            {
                transform.gameObject.SetActiveRecursively(true);
            }
        }
    }

    /// <summary>
    /// The owner button is hidden after the popup is activated, because the recursive activation
    /// switches it back on every time. The hide applies only when the static bIncubator flag is
    /// set. DoDino(1) then fills the owned list.
    /// </summary>
    public virtual void SetInvokeMydino()
    {
        if (com == null)
            return;
        com.SoundPlay(1);
        PopupMyDinoScroll.gameObject.SetActiveRecursively(true);
        if (bIncubator)
        {
            Transform t = PopupMyDinoScroll.FindChild("PopupDinoOwnerBtn");
            t.gameObject.SetActiveRecursively(false);
        }
        StartCoroutine_Auto(DoDino(1));
    }

    /// <summary>
    /// Clones the Etc popup and scans every UIButton below it, inactive ones included because of
    /// the true argument, binding each known button name to its handler. Buttons with other names
    /// still get this script as scriptWithMethodToInvoke but receive no delegate. The popup is
    /// hidden after binding so it starts closed.
    /// </summary>
    public virtual void StartEtcPopup()
    {
        PopupEtc = (Transform)Instantiate(PopupEtc);
        UIButton uIButton = null;
        Component[] componentsInChildren = PopupEtc.GetComponentsInChildren(typeof(UIButton), true);
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            uIButton = (UIButton)componentsInChildren[i];
            if (!uIButton)
                continue;
            uIButton.scriptWithMethodToInvoke = this;
            switch (uIButton.name)
            {
                case "PopupCloseBtn":
                    uIButton.SetValueChangedDelegate(delegate { SetInvokeDinoEtcClose(); });
                    break;
                case "PopupDinoBtn":
                    uIButton.SetValueChangedDelegate(delegate { SetInvokeDino(); });
                    break;
                case "PopupStoreBtn":
                    uIButton.SetValueChangedDelegate(delegate { SetInvokeStore(); });
                    break;
                case "PopupSocialBtn":
                    uIButton.SetValueChangedDelegate(delegate { SetInvokeSocial(); });
                    break;
                case "PopupCoinandStarBtn":
                    uIButton.SetValueChangedDelegate(delegate { SetInvokeCoinandStar(); });
                    break;
                case "PopupTrainingBtn":
                    uIButton.SetValueChangedDelegate(delegate { SetInvokeIncubator(); });
                    break;
                case "PopupLabBtn":
                    uIButton.SetValueChangedDelegate(delegate { SetInvokeHybrid(); });
                    break;
                case "PopupMyDinoBtn":
                    uIButton.SetValueChangedDelegate(delegate { SetInvokeMydino(); });
                    break;
                case "PopupCouponBtn":
                    ((AutoSpriteControlBase)uIButton).SetValueChangedDelegate(delegate { SetInvokeCoupon(); });
                    break;
            }
        }
        PopupEtc.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Unlike the other handlers it plays no sound. It fills the four labels from localized keys,
    /// with the second one wrapped in brackets, before activating the popup.
    /// </summary>
    public virtual void SetInvokeCoupon()
    {
        if (com == null)
            return;
        if ((bool)PopupCoupon)
        {
            SpriteText spriteText = null;
            spriteText = (SpriteText)PopupCoupon.FindChild("PopuptextLabel1").GetComponent("SpriteText");
            spriteText.Text = (string)scMultiLanguage.GetV("couponmgr1");
            spriteText = (SpriteText)PopupCoupon.FindChild("PopuptextLabel2").GetComponent("SpriteText");
            spriteText.Text = "[ " + scMultiLanguage.GetV("couponmgr2") + " ]";
            spriteText = (SpriteText)PopupCoupon.FindChild("PopuptextLabel3").GetComponent("SpriteText");
            spriteText.Text = (string)scMultiLanguage.GetV("couponmgr3");
            spriteText = (SpriteText)PopupCoupon.FindChild("PopuptextLabel4").GetComponent("SpriteText");
            spriteText.Text = (string)scMultiLanguage.GetV("couponmgr4");
            PopupCoupon.gameObject.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// The steps it steps back from are the ones SetInvokeDino (3 and 9), SetInvokeHybrid (14) and
    /// SetInvokeIncubator (40) advance from, and these handlers are opened through the Etc popup's
    /// buttons.
    /// </summary>
    public virtual void SetInvokeDinoEtcClose()
    {
        if (com == null)
            return;
        com.SoundPlay(1);
        if ((bool)PopupEtc)
            PopupEtc.gameObject.SetActiveRecursively(false);
        if (scTutorial.IsStart())
        {
            int nStep = scTutorial.GetStep();
            if (nStep == 3 || nStep == 9 || nStep == 14 || nStep == 40)
            {
                scTutorial.PrevStep();
            }
        }
    }

    public virtual void SetInvokeCoinandStar()
    {
        if (com == null)
            return;
        com.SoundPlay(1);
        SetCoinandStar();
    }

    /// <summary>
    /// Builds one row per cash table entry. An entry with a positive coin amount becomes a coin row
    /// (type 0, coin image); otherwise it becomes a star row (type 1, star image), even when its
    /// star amount is also 0. The discount is truncated for etcCount, so 15.7 becomes 15. One
    /// ScrollData instance is passed for every row and overwritten on the next iteration. The list
    /// scrolls back to the top after filling.
    /// </summary>
    public virtual void SetCoinandStar()
    {
        Coinlist.ClearList(true);
        PopupCoinScroll.gameObject.SetActiveRecursively(true);
        ScrollData scrollData = null;
        scrollData = new ScrollData();
        Texture2D tex = TMgr.Get("Etc/coinimage");
        Texture2D tex2 = TMgr.Get("Etc/starimage");
        int cashInfoCount = scDataTable.GetCashInfoCount();
        for (int i = 0; i < cashInfoCount; i++)
        {
            scDataTable.cCashInfo cashInfo = scDataTable.GetCashInfo(i);
            if (cashInfo.iCoin > 0)
            {
                scrollData.etcMoneyType = 0;
                scrollData.cardTexture = tex;
                scrollData.etcMoney = cashInfo.iCoin;
            }
            else
            {
                scrollData.etcMoneyType = 1;
                scrollData.cardTexture = tex2;
                scrollData.etcMoney = cashInfo.iStar;
            }
            scrollData.etcCount = (int)cashInfo.fDiscount;
            com.SetCoinScrollSetting(i, scrollData, cashInfo.fValue, cashInfo.fDiscount);
        }
        Coinlist.ScrollListTo(0f);
        scrollData = null;
    }

    /// <summary>
    /// Needs at least one battle point but does not spend it here. It initializes the battle
    /// manager, switches the background clip to the battle sound, hides the start, result, critical
    /// and damage elements, and sets both HP bars to full. It then fills the opponent card from
    /// UseArrangeTemp.
    /// </summary>
    public virtual void SetInvokeBattle()
    {
        if (sGameDB.BattlePoint < 1)
            return;
        if (com == null)
            return;
        com.SoundPlay(1);
        if ((bool)PopupBattle)
        {
            PopupBattle.gameObject.SetActiveRecursively(true);
            scBattleMgr.Init();
            scBattleMgr.SetPopup(true);
            com.BgSound.clip = com.clipBattleSound;
            com.SoundPlay(2);
            Transform t = PopupBattle.FindChild("StartBtn");
            t.gameObject.SetActiveRecursively(false);
            t = PopupBattle.FindChild("Win");
            t.gameObject.SetActiveRecursively(false);
            t = PopupBattle.FindChild("Lose");
            t.gameObject.SetActiveRecursively(false);
            t = PopupBattle.FindChild("High");
            t.gameObject.SetActiveRecursively(false);
            t = PopupBattle.FindChild("Middle");
            t.gameObject.SetActiveRecursively(false);
            t = PopupBattle.FindChild("Low");
            t.gameObject.SetActiveRecursively(false);
            t = PopupBattle.FindChild("CriBg");
            t.gameObject.SetActiveRecursively(false);
            t = PopupBattle.FindChild("CriRed");
            t.gameObject.SetActiveRecursively(false);
            t = PopupBattle.FindChild("CriYellow");
            t.gameObject.SetActiveRecursively(false);
            t = PopupBattle.FindChild("MyDinoBtn");
            Transform cardEffect = t.FindChild("CardEffect");
            cardEffect.gameObject.SetActiveRecursively(false);
            t = PopupBattle.FindChild("YourDinoBtn");
            cardEffect = t.FindChild("CardEffect");
            cardEffect.gameObject.SetActiveRecursively(false);
            t = PopupBattle.FindChild("MyDamage");
            t.gameObject.SetActiveRecursively(false);
            t = PopupBattle.FindChild("YourDamage");
            t.gameObject.SetActiveRecursively(false);
            t = PopupBattle.FindChild("MyHp");
            UIProgressBar uIProgressBar = (UIProgressBar)t.GetComponent("UIProgressBar");
            uIProgressBar.Value = 1f;
            t = PopupBattle.FindChild("YourHp");
            uIProgressBar = (UIProgressBar)t.GetComponent("UIProgressBar");
            uIProgressBar.Value = 1f;
            cArrangeObject cArrangeObject = UseArrangeTemp;
            cArrangeObjectInfo arrangeObjectInfo = scDataTable.GetArrangeObjectInfo(cArrangeObject.iArrangeObjTableIndex);
            int itemGrade = sGameDB.GetItemGrade(cArrangeObject.iItemId);
            long iFacebookId = sGameDB.ndb.park.iFacebookId;
            // The opponent id comes from the table index when the park's Facebook id equals this
            // constant, and from the item id otherwise.
            if (iFacebookId == -1234567)
                scBattleMgr.SetYourID(cArrangeObject.iArrangeObjTableIndex);
            else
                scBattleMgr.SetYourID(cArrangeObject.iItemId);
            // The rank is one more than the grade index, so grade 2 gives rank 3. The same grade
            // indexes the attack and HP arrays, so it must lie within their length.
            scBattleMgr.SetYourRank(itemGrade + 1);
            scBattleMgr.SetYourAtk(arrangeObjectInfo.aigradeAttack[itemGrade]);
            scBattleMgr.SetYourHp(arrangeObjectInfo.aiAgradeVal[itemGrade]);
            scBattleMgr.SetYourMaxHp(arrangeObjectInfo.aiAgradeVal[itemGrade]);
            scBattleMgr.SetYourLv(arrangeObjectInfo.iLevel);
            t = PopupBattle.FindChild("YourDinoBtn");
            Transform child = t.FindChild("Level");
            SpriteText levelText = (SpriteText)child.GetComponent("SpriteText");
            levelText.Text = arrangeObjectInfo.iLevel.ToString();
            child = t.FindChild("DinoName");
            SpriteText nameText = (SpriteText)child.GetComponent("SpriteText");
            nameText.Text = arrangeObjectInfo.sLocalName;
            child = t.FindChild("DinoImage");
            UIButton uIButton = (UIButton)child.GetComponent("UIButton");
            // Disabling the collider keeps the dinosaur picture from taking touches.
            if ((bool)uIButton.collider)
            {
                uIButton.collider.enabled = false;
            }
            if ((bool)uIButton && (bool)arrangeObjectInfo.tCardTexture)
            {
                uIButton.renderer.material.mainTexture = arrangeObjectInfo.tCardTexture;
            }
            UIButton yourDinoButton = (UIButton)t.GetComponent("UIButton");
            UnityEngine.Texture2D gradeTexture = null;
            // Grades 0 to 3 map to the normal, rare, unique and legend card textures. Any other
            // grade leaves the texture null.
            switch (itemGrade)
            {
                case 0:
                    gradeTexture = TMgr.GetLang("card_nomal");
                    break;
                case 1:
                    gradeTexture = TMgr.GetLang("card_rare");
                    break;
                case 2:
                    gradeTexture = TMgr.GetLang("card_unique");
                    break;
                case 3:
                    gradeTexture = TMgr.GetLang("card_legend");
                    break;
            }
            yourDinoButton.renderer.material.mainTexture = gradeTexture;
            child = t.FindChild("Rank");
            SpriteText rankText = (SpriteText)child.GetComponent("SpriteText");
            // Rank letters follow the same grade order. Any other grade leaves the previous rank
            // text in place.
            switch (itemGrade)
            {
                case 0:
                    rankText.Text = "N";
                    break;
                case 1:
                    rankText.Text = "R";
                    break;
                case 2:
                    rankText.Text = "U";
                    break;
                case 3:
                    rankText.Text = "L";
                    break;
            }
            child = t.FindChild("Attack");
            SpriteText attackText = (SpriteText)child.GetComponent("SpriteText");
            attackText.Text = string.Empty + arrangeObjectInfo.aigradeAttack[itemGrade];
            child = t.FindChild("Stamina");
            SpriteText staminaText = (SpriteText)child.GetComponent("SpriteText");
            staminaText.Text = string.Empty + arrangeObjectInfo.aiAgradeVal[itemGrade];
        }
        // Runs even when PopupBattle is missing, but not after the early returns for a lack of
        // battle points or a null com.
        if (scTutorial.IsStart() && scTutorial.GetStep() == 30)
        {
            scTutorial.NextStep();
        }
    }

    /// <summary>
    /// Advances the tutorial only from step 25.
    /// </summary>
    public virtual void SetInvokeSocial()
    {
        if (com == null)
            return;
        com.SoundPlay(1);
        if ((bool)PopupSocial)
            PopupSocial.gameObject.SetActiveRecursively(true);
        if (scTutorial.IsStart())
        {
            int nStep = scTutorial.GetStep();
            if (nStep == 25)
            {
                scTutorial.NextStep();
            }
        }
    }

    /// <summary>
    /// Unlike the other store and social handlers, it does not touch the tutorial.
    /// </summary>
    public virtual void SetInvokeStore()
    {
        if (com == null)
            return;
        com.SoundPlay(1);
        if ((bool)PopupStore)
            PopupStore.gameObject.SetActiveRecursively(true);
    }
}
