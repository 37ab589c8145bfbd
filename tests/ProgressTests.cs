// Quests, tutorial, daily reward, UFO invasion, flying dinos.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests
{
	static MainObjectScript M { get { return scGameModel.vMos; } }
	static PopupManager Pop { get { return (PopupManager)GameObject.Find("HUDManager").GetComponent("PopupManager"); } }
	static sGameDB.Park P { get { return sGameDB.mydb.park; } }
	static ButtonManagerScript Bms { get { return (ButtonManagerScript)GameObject.Find("HUDManager").GetComponent("ButtonManagerScript"); } }
	static PaneManager Pane { get { return (PaneManager)GameObject.Find("HUDManager").GetComponent("PaneManager"); } }

	static void Tap(GameObject g) { M.fnPickObjectMainCameraProcess(g); }

	// Steps one manager on its own, frame by frame (game time only, no network).
	static void Run(Action update, Func<bool> done, int frames)
	{
		for (int n = 0; !done(); n++)
		{
			Assert.True(n < frames, "too many frames");
			update();
		}
	}

	static void Synced(Action act)
	{
		long seq = P.iSeq;
		act();
		Booted.Until(() => P.iSeq > seq);
	}

	static void Frame() { EngineHost.Frame(1f / 30); }

	// Quest 1 (table) needs a dino and two palms; its end offers quest 4 (one battle), which the battle fought ends at once.
	[Fact]
	public void QuestIsCheckedDoneRewardedAndTheNextOneOffered()
	{
		Booted.Boot();
		Booted.CloseAlarms();
		Assert.Equal(2, scQuestMgr.m_apMainQuest.length);
		Assert.Equal(3, scQuestMgr.m_apSubQuest.length);
		Assert.True(scQuestMgr.HaveMainQuest(1));
		Assert.False(scQuestMgr.HaveMainQuest(4));
		sGameDB.Item dino = Booted.Place(1000);
		// A battle on the snowman park.
		ButtonManagerScript bms = (ButtonManagerScript)GameObject.Find("HUDManager").GetComponent("ButtonManagerScript");
		bms.SetSocialSelectScroll(Booted.Btn("11111"));
		M.NeighborModeDo(scGameModel.acArrangeObject.First(o => o != null && o.iArrangeObjTableIndex == 1316).iArrangeNodeIndex);
		Pop.SetInvokePopupLikeBattleBtn();
		bms.SetDinoSelectBattleScroll(Booted.Btn("1000"));
		Pop.SetInvokeBattleStartBtn();
		Booted.Until(() => scBattleMgr.GetState() == (int)BATTLE_STATE.END, 30);
		Booted.CloseAlarms();
		((UIButton)GameObject.Find("HUDManager").transform.FindChild("HUD").FindChild("HomeBtn").GetComponent("UIButton")).Press();
		int decos = scGameModel.iAObj_Deco;
		sGameDB.Item palm = Booted.Place(3000), palm2 = Booted.Place(3000);
		Assert.Equal(decos + 2, scGameModel.iAObj_Deco);
		Booted.Until(() => sGameDB.QuestIsComplete(4));
		Assert.Equal(31, P.bQuestInfo[0] & 31);
		// Both quest-end popups were queued before the first shows; each names its own quest's reward, in order.
		string fr = scMultiLanguage.GetV("systemmgr4") + " : ", coin = " " + scMultiLanguage.GetV("coin") + " ";
		List<string> ends = new List<string>();
		for (; ends.Count < 2; Pop.SetInvokePopupShareCloseBtn())
		{
			Booted.Until(() => scAlarmPopupMgr.bShowPopup && Pop.PopupShare.gameObject.active);
			if (Pop.iShareType == 5) ends.Add(((SpriteText)Pop.PopupShare.FindChild("CLabel2").GetComponent("SpriteText")).Text);
		}
		Assert.Equal(new[] { fr + "100" + coin + "10 " + scMultiLanguage.GetV("exp"), fr + "200" + coin + "1 " + scMultiLanguage.GetV("star") + " 20 " + scMultiLanguage.GetV("exp") }, ends);
		Booted.CloseAlarms();
		Assert.False(scQuestMgr.HaveMainQuest(1));
		Assert.False(scQuestMgr.HaveMainQuest(4));
		Booted.Sell(dino);
		Booted.Sell(palm);
		Booted.Sell(palm2);
	}

	// The tutorial bits the server holds for the park: one hex digit a section (BUY_DINO 0x1 ... QUEST 0x100000).
	static int Saved()
	{
		return ((Dictionary<long, sGameDB.Park>)typeof(Park).GetField("parks", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null))[P.iParkId].iTutorialStep;
	}

	// Taps the talk bubble of each talk row up to row n.
	static void TalkTo(int n)
	{
		for (; scTutorial.GetStep() < n; Pop.SetInvokePopupTalkBtn()) Assert.True(Pop.PopupTalk.gameObject.active);
		Assert.Equal(n, scTutorial.GetStep());
	}

	// Does what row `from` asks and sees the tutorial on row `to`.
	static void Row(int from, Action a, int to)
	{
		Assert.Equal(from, scTutorial.GetStep());
		Assert.False(Pop.PopupTalk.gameObject.active);
		a();
		Assert.Equal(to, scTutorial.GetStep());
	}

	// Logs in again as the player of cfg, with no popup and an empty map as a new start has them; waits for the park.
	static void Login(GameCfg cfg)
	{
		System.Collections.Hashtable items = sGameDB.mydb.items;
		sGameNet.Stop();
		Booted.Frames(10);
		Pop.SetAllPopupVisible(false);
		sGameDB.ClearView();
		g.GameCfg = cfg;
		sGameNet.Start();
		Booted.Until(() => sGameDB.mydb.items != items);
		Booted.CloseAlarms();
	}

	// A new player's park, from the language popup on: each row moved on by what it asks, every section saved on the
	// server, the end, and no new start on the next park load. Then the test player's park again.
	[Fact]
	public void TutorialRunsANewParkToItsEndAndStaysFinished()
	{
		Booted.Boot();
		GameCfg cfg = g.GameCfg;
		string save = EngineHost.DataPath, lang = scDataTable.sLang;
		IniFile ini = scDataTable.InitLang;
		bool friend = scTutorial.m_bNewFriend;
		long home = P.iParkId;
		long[] clock = { sGameNet.syncdt, sGameNet.ltime, sGameNet.rtime };
		scTutorial.m_bStart = scTutorial.m_bNewFriend = false;
		scDataTable.sLang = "NULL";
		scDataTable.InitLang = new IniFile();
		System.IO.File.WriteAllText(System.IO.Path.Combine(Booted.NewSave(), "game.cfg"), "ui=[\"tutorial\",\"pw\"]\n");
		try
		{
			Login(new GameCfg());
			Assert.NotEqual(home, P.iParkId);
			Assert.Equal(0, Saved());
			Assert.Equal(55, scTutorial.m_nMaxStep);
			Assert.True(Pop.PopupLang.gameObject.active);
			Pop.SetInvokePopupEngBtn();
			Assert.Equal(scMultiLanguage.GetV("tutorial_0"), ((SpriteText)Pop.PopupTalk.FindChild("Talk").GetComponent("SpriteText")).Text);
			// Buying the first and the second dino: store, dino list, card OK and the placing.
			TalkTo(3);
			Assert.Equal(scTutorial.m_apTutorialData[3].vPos, scTutorial.m_HUDMgr.ArrowDown.localPosition);
			Booted.Frames(10);
			Assert.True(scTutorial.m_HUDMgr.ArrowDown.gameObject.active);
			Row(3, Pop.SetInvokeDino, 4);
			Row(4, Pop.SetInvokePopupincubatorClose, 3);
			Row(3, Pop.SetInvokeDino, 4);
			Row(4, () => Bms.SetDinoSelectScroll(Booted.Btn("1000")), 5);
			// Rows 5, 45 and 48 talk over the card: its OK moves nothing on (at 5 and 48 only a share popup would).
			Pane.SetInvokeCardOkBtn();
			Booted.Place(1000, true);
			Booted.Until(() => Saved() == 0x1);
			TalkTo(9);
			Row(9, Pop.SetInvokeDino, 10);
			Row(10, () => Bms.SetDinoSelectScroll(Booted.Btn("1001")), 11);
			Row(11, () => { Pane.SetInvokeCardOkBtn(); Booted.Place(1001, true); }, 12);
			Booted.Until(() => Saved() == 0x11);
			// Hybrid: the lab, both slots, start, finish at once and place the new dino.
			TalkTo(14);
			Row(14, Pop.SetInvokeHybrid, 15);
			Row(15, Pop.SetInvokePopupDetailHybridLeftbtn, 16);
			Booted.Until(() => !Pop.PopupLoading.gameObject.active);
			Row(16, () => Bms.SetHybridLeftSelectScroll(Booted.Btn("0")), 17);
			Row(17, Pop.SetInvokePopupDetailHybridRightbtn, 18);
			Booted.Until(() => !Pop.PopupLoading.gameObject.active);
			Row(18, () => Bms.SetHybridRightSelectScroll(Booted.Btn("0")), 19);
			// Start: the first tap opens the free slot, the second starts the breeding.
			Booted.Frames(1);
			Row(19, () => { Pop.SetInvokePopupDetailHybridResultbtn(); Pop.SetInvokePopupConformYesBtn(); }, 19);
			Booted.Until(() => sGameDB.GetHybridSlotCount() == 1);
			Row(19, Pop.SetInvokePopupDetailHybridResultbtn, 20);
			Booted.Until(() => sGameDB.GetHybridTypeId(0) == 1002);
			Row(20, Pop.SetInvokePopupDetailHybridResultbtn, 21);
			Row(21, () => { Pop.SetInvokePopupConformYesBtn(); Booted.Place(1002, true); Booted.CloseAlarms(); }, 23);
			Booted.Until(() => Saved() == 0x111);
			// A neighbour: the social button, new friend, the Snowman's park, its dino, battle, my Rex, start, the news; home.
			TalkTo(25);
			Row(25, Pop.SetInvokeSocial, 26);
			Row(26, Pop.SetInvokePopupSocialNewFriendBtn, 27);
			Row(27, () => Bms.SetSocialSelectScroll(Booted.Btn("11111")), 28);
			Pop.SetInvokePopupNeighborClosebtn();
			Pop.SetInvokePopupSocialCloseBtn();
			TalkTo(29);
			Row(29, () => M.NeighborModeDo(scGameModel.acArrangeObject.First(o => o != null && o.iArrangeObjTableIndex == 1300).iArrangeNodeIndex), 30);
			Row(30, Pop.SetInvokePopupLikeBattleBtn, 31);
			Row(31, Pop.SetInvokeBattleSelectDinoBtn, 32);
			Row(32, () => Bms.SetDinoSelectBattleScroll(Booted.Btn("1000")), 33);
			Row(33, Pop.SetInvokeBattleStartBtn, 33);
			Booted.Until(() => scTutorial.GetStep() == 34, 30);
			Row(34, Booted.CloseAlarms, 35);
			TalkTo(36);
			((UIButton)scTutorial.m_HUDMgr.GetHUD().FindChild("HomeBtn").GetComponent("UIButton")).Press();
			Booted.Until(() => sGameDB.CheckVandMy());
			TalkTo(37);
			Booted.Until(() => Saved() == 0x1111);
			// Training: the nests, the first one bought, my Rex in it, finished at once for a star.
			TalkTo(40);
			Row(40, Pop.SetInvokeIncubator, 41);
			Booted.Frames(1);
			Row(41, Pop.SetInvokePopupincubator0btn, 42);
			Row(42, Pop.SetInvokePopupConformYesBtn, 43);
			Booted.Until(() => sGameDB.GetIncubateSlotCount() == 1);
			Row(43, Pop.SetInvokePopupincubator0btn, 44);
			Row(44, () => Bms.SetDinoSelectScroll(Booted.Btn("1000")), 45);
			Pane.SetInvokeCardOkBtn();
			Booted.Until(() => sGameDB.GetIncubateItemId(0) > 0);
			TalkTo(46);
			Row(46, Pop.SetInvokePopupincubator0btn, 47);
			Row(47, Pop.SetInvokePopupConformYesBtn, 48);
			Pane.SetInvokeCardOkBtn();
			Booted.Until(() => sGameDB.GetIncubateTime(0) == 0);
			TalkTo(49);
			Pop.SetInvokePopupincubatorClose();
			Booted.Until(() => Saved() == 0x11111);
			// Quests: the quest button ends it.
			TalkTo(53);
			Booted.Frames(10);
			Assert.True(scTutorial.m_HUDMgr.ArrowLeft.gameObject.active);
			Row(53, Pop.SetInvokeMainQuest, 54);
			Assert.False(scTutorial.IsStart());
			Assert.False(scTutorial.m_HUDMgr.ArrowLeft.gameObject.active);
			Booted.Until(() => Saved() == 0x111111);
			Pop.SetInvokePopupScrollMainQuestBackBtn();
			// The next park load starts nothing; m_bNewFriend (set by the new friend button) is cleared as in a new session.
			scTutorial.m_bNewFriend = false;
			Login(g.GameCfg);
			Assert.False(scTutorial.IsStart());
			Assert.False(Pop.PopupTalk.gameObject.active);
		}
		finally
		{
			scTutorial.HidePopup();
			scTutorial.m_bStart = false;
			scTutorial.m_bNewFriend = friend;
			scDataTable.InitLang = ini;
			scDataTable.sLang = lang;
			if (lang == "kor") scMultiLanguage.init_Kor();
			EngineHost.DataPath = save;
			Login(cfg);
			// The clock as synced before: the later tests time their timers against it.
			(sGameNet.syncdt, sGameNet.ltime, sGameNet.rtime) = (clock[0], clock[1], clock[2]);
		}
	}

	[Fact]
	public void DailyRewardIsOfferedOnParkLoadAndPaidOnce()
	{
		Booted.Boot();
		Transform pop = Pop.PopupDailyReward;
		Assert.True(P.iDayRewardTime <= sGameDB.GetTime());
		Assert.True(pop.gameObject.active);
		long money = P.iMoney, coin = scDataTable.GetDayReward(P.iLevel - 1).coin * scDataTable.GetDayRewardBonus(0).coinrate;
		Synced(Pop.SetInvokePopupDailyCloseBtn);
		Assert.False(pop.gameObject.active);
		Assert.Equal(money + coin, P.iMoney);
		Assert.Equal(1, P.iDayRewardDays);
		Assert.True(P.iDayRewardTime > sGameDB.GetTime());
		Booted.Frames(40);
		Assert.False(pop.gameObject.active);
	}

	[Fact]
	public void UfoComesAtLevelFiveAndThreeTapsDestroyItForItsReward()
	{
		Booted.Boot();
		int level = P.iLevel;
		try
		{
			// Its time has come; below level 5 it stays away.
			Assert.True(scEnemyManager.bCreate);
			scEnemyManager.lResetTime = sGameDB.GetTime();
			P.iLevel = 4;
			Booted.Frames(3);
			Assert.Equal(0, scEnemyManager.GetState());
			P.iLevel = 5;
			long social = P.iSocialPoint;
			Booted.Frames(1);
			Assert.Equal(1, scEnemyManager.GetState());
			Assert.True(scEnemyManager.gWarningObj.active && scEnemyManager.gUfoObj.active);
			GameObject ufo = scEnemyManager.gUfoObj.transform.FindChild("ufo").gameObject;
			long seq = P.iSeq;
			for (int hit = 1; hit <= 3; hit++)
			{
				Run(Frame, () => scEnemyManager.GetState() == 4, 200);
				Assert.False(scEnemyManager.gWarningObj.active);
				Tap(ufo);
				Assert.Equal(5, scEnemyManager.GetState());
				Frame();
				Assert.Equal(3 - hit, scEnemyManager.nHp);
			}
			Booted.Until(() => P.iSeq > seq);
			Assert.Equal(0, scEnemyManager.GetState());
			Assert.Equal(3, scEnemyManager.nHp);
			Assert.False(scEnemyManager.gUfoObj.active);
			Assert.Equal(social + int.Parse(scGameSettingInfo.GetS("UFORewardSocial")), P.iSocialPoint);
			Assert.True(P.iUFOResetTime > sGameDB.GetTime());
			Assert.True(scEnemyManager.lResetTime > sGameDB.GetTime() + 60000);
		}
		finally { P.iLevel = level; }
	}

	[Fact]
	public void FlyingDinoTakesOffCirclesAndLands()
	{
		Booted.Boot();
		sGameDB.Item it = Booted.Place(1003);
		FlyDino f = (FlyDino)scFlyManager.aDinoArray[0];
		Assert.True(f.IsVisible());
		// The first flight may be short (a flight cut by a park load keeps its leg count); the next one flies four legs.
		Run(scFlyManager.Update, () => f.IsStart(), 600);
		Run(scFlyManager.Update, () => !f.IsStart(), 5000);
		Run(scFlyManager.Update, () => f.IsStart() && f.GetState() == 2, 600);
		var legs = new List<Vector2>();
		Run(scFlyManager.Update, () => { if (f.GetState() == 3) legs.Add(new Vector2(0, 0)); else if (f.GetState() == 4) legs[legs.Count - 1] = f.vFly - new Vector2(f.vOldPos.x, f.vOldPos.z); return !f.IsStart(); }, 5000);
		Assert.Equal(4, legs.Count);
		// Each leg goes out into another quarter around the dino.
		Assert.Equal(4, legs.Select(v => Math.Sign(v.x) * 2 + Math.Sign(v.y)).Distinct().Count());
		Assert.False(f.gFlyObject.transform.FindChild("flydino").gameObject.active);
		Assert.Same(f.DinoObjInfo.tTextures[0], f.DinoObj.ViewObjectRender.material.mainTexture);
		Booted.Sell(it);
		// A sale leaves the flier marked until the next park load, which sets the fliers again.
		scFlyManager.SetFlyDino();
	}
}
