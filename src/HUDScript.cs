using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// The HUD on the "HUDManager" object. Its parts are children found by name: "HUD" (the labels,
/// "HUDExpBar", "Modebtn" with its mode buttons, "HomeBtn", "QuestNewBtn", "HUDBottom", and the buttons
/// of the popups "BattleBtn", "SocialRewardBtn", "EventBtn" and "ParkGradeBtn"),
/// "HUDLoading", "HUDLoadingText", "ArrowDown" and "ArrowLeft". Logins, friends and posts go to the
/// sign-in service (SocialService); an invite or share it reports done is counted (sGameDB.*Inc).
/// </summary>
[Serializable]
public class HUDScript : MonoBehaviour
{
	public static string strMyinfo = string.Empty;	// "id:name" of the signed-in user
	public static int iStatsCheck;	// HUDMode in use
	public Transform HUD;
	public Transform HUDLoading;
	public Transform HUDLoadingText;
	public Transform ArrowDown;
	public Transform ArrowLeft;
	public Hashtable HUDLabel = new Hashtable();
	public bool bBattleCheck;
	public bool bCheckSocialReward;
	public bool bLevelCheck;
	public bool iBattleCheck;
	public int iRewardStar;
	public int iRewardCoin;
	protected bool bQuestNew;
	protected PopupManager PopMgr;
	protected ButtonManagerScript com;
	protected Transform ModeBtn;
	private static string[] ModeBtns = { "SelectModebtn", "MoveModebtn", "SellModebtn", "SoundModebtn", "LangModebtn" };

	public int iBattlePoint { get { return sGameDB.BattlePoint; } }
	public int iBattleMaxPoint { get { return sGameDB.BattleMaxPoint; } }

	/// <summary>
	/// The server's SocialReward event (coin, star) answers a picked reward card.
	/// </summary>
	private class SocialRewardCallable : ICallable
	{
		public HUDScript hud;
		public object Call(object[] args)
		{
			hud.iRewardCoin = Convert.ToInt32(args[0]);
			hud.iRewardStar = Convert.ToInt32(args[1]);
			hud.bCheckSocialReward = true;
			return null;
		}
	}

	public virtual void Start()
	{
		PopMgr = (PopupManager)GetComponent("PopupManager");
		com = (ButtonManagerScript)GetComponent("ButtonManagerScript");
		HUD = transform.FindChild("HUD");
		HUDLoading = transform.FindChild("HUDLoading");
		HUDLoadingText = transform.FindChild("HUDLoadingText");
		ArrowDown = transform.FindChild("ArrowDown");
		ArrowLeft = transform.FindChild("ArrowLeft");
		foreach (string name in new string[] { "HUDMoneyLabel", "HUDStarLabel", "HUDLevelLabel", "HUDExpLabel", "HUDParkLabel", "HUDDinoLabel", "HUDGradeLabel", "HUDDebugLabel", "HUDBattleLabel", "HUDBattleTimeLabel" })
			HUDLabel[name] = HUD.FindChild(name).GetComponent("SpriteText");
		ModeBtn = HUD.FindChild("Modebtn");
		// The mode button opens and closes its menu; a touch on the map closes it (SetModeBtn).
		SetButton(ModeBtn, delegate
		{
			bool bOpen = !ModeBtn.FindChild(ModeBtns[0]).gameObject.active;
			foreach (string name in ModeBtns)
				ModeBtn.FindChild(name).gameObject.SetActiveRecursively(bOpen);
		});
		SetButton(ModeBtn.FindChild("SelectModebtn"), delegate { SetMode((int)HUDMode.MODE_NORMAL); });
		SetButton(ModeBtn.FindChild("MoveModebtn"), delegate { SetMode((int)HUDMode.MODE_MOVE); });
		SetButton(ModeBtn.FindChild("SellModebtn"), delegate { SetMode((int)HUDMode.MODE_SALES); });
		SetButton(ModeBtn.FindChild("SoundModebtn"), delegate
		{
			SetSoundMode(!ButtonManagerScript.bStatsSoundCheck);
			scDataTable.InitLang.Set("sound", ButtonManagerScript.bStatsSoundCheck ? "on" : "off");
			scDataTable.InitLang.Save("lang.txt");
		});
		SetButton(ModeBtn.FindChild("LangModebtn"), delegate { SetLang(); });
		SetButton(HUD.FindChild("HomeBtn"), delegate
		{
			sGameDB.VisitReturn();
			SetNeighborHUD(1);
		});
		// The recharge popup's handlers clear bBattleCheck again.
		SetButton(HUD.FindChild("BattleBtn"), delegate
		{
			bBattleCheck = true;
			PopMgr.PopupBattleReCharge.gameObject.SetActiveRecursively(true);
		});
		SetButton(HUD.FindChild("SocialRewardBtn"), delegate { PopMgr.PopupSocialReward.gameObject.SetActiveRecursively(true); });
		// Banner 0 once every event image is loaded (CreateHUDAfter starts the loads); until then the "no event now" notice.
		SetButton(HUD.FindChild("EventBtn"), delegate
		{
			if (!scDataTable.EnableEventTexture())
			{
				PopMgr.SetEventVisible();
				return;
			}
			PopMgr.PopupEvent.gameObject.SetActiveRecursively(true);
			PopMgr.SettingEvent(0);
			PopMgr.EventLeftBtnVisible(false);
			PopMgr.EventRightBtnVisible(scDataTable.GetEventCount() > 1);
		});
		SetButton(HUD.FindChild("ParkGradeBtn"), delegate { PopMgr.PopupParkGrade.gameObject.SetActiveRecursively(true); });
		SocialRewardCallable onSocialReward = new SocialRewardCallable();
		onSocialReward.hud = this;
		sGameEvent.onGameSocialReward.add(onSocialReward);
		// Shown by firstmake.SetLoading once the park is loaded.
		HUD.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Battle points of the max and, while the battle timer runs, the time to the next point; the timer
	/// ends when the points are full.
	/// </summary>
	public virtual void Update()
	{
		if (!HUD || !HUD.gameObject.active)
			return;
		long lRemainSec = sGameDB.GetRemainSecBattleMaxPoint();
		scBattleMgr.SetTimer(scBattleMgr.IsTimer() && 0 < lRemainSec);
		Label("HUDBattleLabel").Text = iBattlePoint + " / " + iBattleMaxPoint;
		Label("HUDBattleTimeLabel").Text = scBattleMgr.IsTimer() ? lRemainSec / 60 + ":" + (lRemainSec % 60).ToString("00") : string.Empty;
	}

	protected void SetButton(Transform t, EZValueChangedDelegate d)
	{
		UIButton button = (UIButton)t.GetComponent("UIButton");
		button.scriptWithMethodToInvoke = this;
		button.SetValueChangedDelegate(d);
	}

	protected SpriteText Label(string name)
	{
		return (SpriteText)HUDLabel[name];
	}

	public virtual Transform GetHUD()
	{
		return HUD;
	}

	/// <summary>
	/// Runs after the whole HUD was shown: puts back what must stay hidden.
	/// </summary>
	public virtual void CreateHUDAfter()
	{
		SetNeighborHUD(sGameDB.CheckVandMy() ? 1 : 0);
		SetVisibleQuestNewBtn(bQuestNew);
		HUD.FindChild("HUDBottom").gameObject.SetActiveRecursively(false);
		scDataTable.EventTextureLoad();
	}

	public virtual void SetMode(int iMode)
	{
		if (com)
			com.SoundPlay(1);
		iStatsCheck = iMode;
		((MainObjectScript)GameObject.Find("MainObject").GetComponent("MainObjectScript")).ChangeBaseMoveSel(iMode);
		SetModeBtn();
	}

	public virtual void SetModeBtn()
	{
		foreach (string name in ModeBtns)
			ModeBtn.FindChild(name).gameObject.SetActiveRecursively(false);
	}

	public virtual void SetLevel(int iLevel)
	{
		Label("HUDLevelLabel").Text = iLevel.ToString();
	}

	public virtual void ExpSetup(int iExp, float fExp, int iNeedExp)
	{
		((UIProgressBar)HUD.FindChild("HUDExpBar").GetComponent("UIProgressBar")).Value = fExp;
		Label("HUDExpLabel").Text = iExp + " / " + (iExp + iNeedExp);
	}

	/// <summary>
	/// The server's LevelUp: the new level and the level-up share popup in the alarm queue.
	/// </summary>
	public virtual void LevelSetup(int iLevel, int iCoinReward)
	{
		SetLevel(iLevel);
		scAlarmPopupMgr.AddPopup((int)POPUP_TYPE.POPUP_TYPE_LEVELUP, iLevel, string.Empty);
	}

	/// <summary>
	/// 0 is a neighbour's park: the home button replaces the mode menu. Any other value is the own park.
	/// </summary>
	public virtual void SetNeighborHUD(int iMode)
	{
		bool bMyPark = iMode != 0;
		iStatsCheck = (int)(bMyPark ? HUDMode.MODE_NORMAL : HUDMode.MODE_NEIGHBOR);
		ModeBtn.gameObject.SetActiveRecursively(bMyPark);
		HUD.FindChild("HomeBtn").gameObject.SetActiveRecursively(!bMyPark);
		if (bMyPark)
			SetModeBtn();
	}

	/// <summary>
	/// The bottom bar for a tapped dino: name, grade (from 1) and time to its next reward.
	/// </summary>
	public virtual void SetBottomValue(int iType, int iGrade, cArrangeObjectInfo vInfo, long lRemainSec)
	{
		Transform bottom = HUD.FindChild("HUDBottom");
		bottom.gameObject.SetActiveRecursively(true);
		((SpriteText)bottom.FindChild("BottomName").GetComponent("SpriteText")).Text = vInfo.sLocalName + " " + (iGrade + 1);
		((SpriteText)bottom.FindChild("BottomTime").GetComponent("SpriteText")).Text = 0 < lRemainSec ? lRemainSec / 60 + ":" + (lRemainSec % 60).ToString("00") : string.Empty;
	}

	/// <summary>
	/// Share of the 64 zones that are open, in percent.
	/// </summary>
	public virtual int SetParkPercent()
	{
		int iPercent = scGameModel.iZoneOpenCount * 100 / 64;
		Label("HUDParkLabel").Text = iPercent + "%";
		return iPercent;
	}

	public virtual void SetDinopurchase()
	{
		Label("HUDDinoLabel").Text = sGameDB.mydb.park.iDinoCount.ToString();
	}

	public virtual void SetGradeSettting()
	{
		Label("HUDGradeLabel").Text = sGameDB.mydb.park.iParkGrade.ToString();
	}

	/// <summary>
	/// One guest NPC (table index below 100) walks into the park.
	/// </summary>
	public virtual void SetRandomguest()
	{
		scGameModel.NpcArrange(UnityEngine.Random.Range(0, scDataTable.GetNpcGuestCount()), -1);
	}

	public virtual void SetDebugText(string text)
	{
		SpriteText debugText = Label("HUDDebugLabel");
		if (debugText)
			debugText.Text = text;
	}

	public virtual void SetVisibleQuestNewBtn(bool bVisible)
	{
		bQuestNew = bVisible;
		HUD.FindChild("QuestNewBtn").gameObject.SetActiveRecursively(bVisible);
	}

	public virtual void SetLang()
	{
		PopMgr.PopupLang.gameObject.SetActiveRecursively(true);
	}

	public virtual void SetSoundMode(bool bOn)
	{
		ButtonManagerScript.bStatsSoundCheck = bOn;
		ModeBtn.FindChild("SoundModebtn").renderer.material.mainTexture = TMgr.GetLang(bOn ? "HUDsoundOn" : "HUDsoundOff");
		if (!com)
			return;
		if (bOn)
			com.SoundPlay(2);
		else
			com.SoundStop(2);
	}

	// sign-in service

	public virtual bool onGetCheckFBLogin()
	{
		return SocialService.LoggedIn;
	}

	/// <summary>
	/// The login goes through the game's login page (sGameDB.FacebookUpdate, then onFaceBookTest).
	/// </summary>
	public virtual void onFaceBookLogIn()
	{
		sGameDB.FacebookUpdate();
	}

	public virtual void onFaceBookTest(string url)
	{
		SocialService.Call("LogIn", url);
	}

	public virtual void onFaceBookLogOut()
	{
		SocialService.Call("LogOut");
		strMyinfo = string.Empty;
	}

	/// <summary>
	/// Fills the neighbour list: the snowman and random visits, then the park's friends.
	/// </summary>
	public virtual void onGetFriends()
	{
		SocialService.Friends(false);
		PopMgr.SetSocial(sGameDB.mydb.park.iFacebookId);
	}

	public virtual void onGetFriendsForce()
	{
		SocialService.Friends(true);
		PopMgr.SetSocial(sGameDB.mydb.park.iFacebookId);
	}

	public virtual void onSetToast(string text)
	{
		SocialService.Call("Toast", text);
	}

	public virtual void onSetQ()
	{
		SocialService.Call("Q");
	}

	public virtual void onSetKaKao()
	{
		SocialService.Call("KakaoTalk");
	}

	public virtual void onSetEmail()
	{
		if (SocialService.Call("Email"))
			sGameDB.InviteEMailInc();
	}

	public virtual void onSetSms()
	{
		if (SocialService.Call("Sms"))
			sGameDB.InviteSMSInc();
	}

	public virtual void onSetRequest()
	{
		if (SocialService.Call("Request"))
			sGameDB.FacebookInc();
	}

	public virtual void onSetWall()
	{
		if (SocialService.Call("Wall"))
			sGameDB.ShareInc();
	}

	public virtual void onSetWallPhoto(int iType, string to, string picture, string message, string name, string description)
	{
		if (SocialService.Call("WallPhoto", iType, to, picture, message, name, description))
			sGameDB.ShareInc();
	}

	public virtual void onSetWallPhotolike(int iType, string to, string picture, string message, string name, string description)
	{
		SocialService.Call("WallPhotoLike", iType, to, picture, message, name, description);
	}

	public virtual void onFlurryLog(FlurryAction action, string s1, string s2, string s3)
	{
		SocialService.Call("Log", action, s1, s2, s3);
	}
}
