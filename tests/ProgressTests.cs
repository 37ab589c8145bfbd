// Jobs 15 to 19: quests, tutorial, daily reward, UFO invasion, flying dinos.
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
		bms.SetSocialSelectScroll(new GameObject("11111").AddComponent<UIButton>());
		M.NeighborModeDo(scGameModel.acArrangeObject.First(o => o != null && o.iArrangeObjTableIndex == 1316).iArrangeNodeIndex);
		Pop.SetInvokePopupLikeBattleBtn();
		bms.SetDinoSelectBattleScroll(new GameObject("1000").AddComponent<UIButton>());
		Pop.SetInvokeBattleStartBtn();
		Booted.Until(() => scBattleMgr.GetState() == (int)BATTLE_STATE.END, 30);
		Booted.CloseAlarms();
		((UIButton)GameObject.Find("HUDManager").transform.FindChild("HUD").FindChild("HomeBtn").GetComponent("UIButton")).Press();
		int decos = scGameModel.iAObj_Deco;
		sGameDB.Item palm = Booted.Place(3000), palm2 = Booted.Place(3000);
		Assert.Equal(decos + 2, scGameModel.iAObj_Deco);
		Booted.Until(() => Pop.PopupShare.gameObject.active && Pop.iShareType == 5 && sGameDB.QuestIsComplete(4));
		Assert.Equal(31, P.bQuestInfo[0] & 31);
		Assert.Equal(4, scQuestMgr.m_pRewardQuest.index);
		Booted.CloseAlarms();
		Assert.False(scQuestMgr.HaveMainQuest(1));
		Assert.False(scQuestMgr.HaveMainQuest(4));
		Booted.Sell(dino);
		Booted.Sell(palm);
		Booted.Sell(palm2);
	}

	[Fact]
	public void TutorialStepsForwardAndBackAndSavesItsStep()
	{
		Booted.Boot();
		// A tutorial another test started is tapped to its end; then the saved step is a new player's.
		while (scTutorial.IsStart()) Pop.SetInvokePopupTalkBtn();
		Synced(() => sGameDB.TutorialStep(0));
		Assert.Equal(7, scTutorial.m_nMaxStep);
		Pop.SetInvokePopupEngBtn();
		Assert.True(scTutorial.IsStart());
		Assert.Equal(0, scTutorial.GetStep());
		Assert.True(Pop.PopupTalk.gameObject.active);
		Assert.Equal(scMultiLanguage.GetV("tutorial_0"), ((SpriteText)Pop.PopupTalk.FindChild("Talk").GetComponent("SpriteText")).Text);
		Pop.SetInvokePopupTalkBtn();
		Assert.False(Pop.PopupTalk.gameObject.active);
		Assert.Equal(1, scTutorial.GetStep());
		Assert.Equal(scTutorial.m_apTutorialData[1].vPos, scTutorial.m_HUDMgr.ArrowDown.localPosition);
		Booted.Frames(10);
		Assert.True(scTutorial.m_HUDMgr.ArrowDown.gameObject.active);
		Pop.SetInvokePopupTalkBtn();
		Pop.SetInvokePopupTalkBtn();
		Pop.SetInvokePopupTalkBtn();
		Assert.Equal(4, scTutorial.GetStep());
		Assert.True(scTutorial.m_HUDMgr.ArrowLeft.gameObject.active);
		Pop.SetInvokePopupincubatorClose();
		Assert.Equal(3, scTutorial.GetStep());
		Assert.False(scTutorial.m_HUDMgr.ArrowLeft.gameObject.active);
		Pop.SetInvokePopupTalkBtn();
		Pop.SetInvokePopupTalkBtn();
		Assert.Equal(5, scTutorial.GetStep());
		Synced(Pop.SetInvokePopupTalkBtn);
		Assert.Equal(scTutorial.BUY_DINO, sGameDB.GetTutorialStep());
		Assert.Equal(6, scTutorial.GetStep());
		Pop.SetInvokePopupTalkBtn();
		Assert.False(scTutorial.IsStart());
		Assert.False(Pop.PopupTalk.gameObject.active);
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
