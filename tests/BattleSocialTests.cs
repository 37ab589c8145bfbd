// Battles against a neighbour's dino, battle points, neighbour visits, favours, social rewards and
// the Facebook friend list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using A = UnityScript.Lang.Array;

public class BattleSocialTests
{
	static T Hud<T>() where T : Component { return (T)GameObject.Find("HUDManager").GetComponent(typeof(T)); }

	static MainObjectScript Mos() { return (MainObjectScript)GameObject.Find("MainObject").GetComponent("MainObjectScript"); }

	// A button or label of the HUD.
	static T OnHud<T>(string name) where T : Component { return (T)Hud<HUDScript>().GetHUD().FindChild(name).GetComponent(typeof(T)); }

	// The placed dinos of the park in view.
	static cArrangeObject[] Dinos()
	{
		return scGameModel.acArrangeObject.Where(o => o != null && scDataTable.GetArrangeObjectInfo(o.iArrangeObjTableIndex)?.iKind == 0).ToArray();
	}

	// Every item of the park in view stands on the grid.
	static void Loaded()
	{
		foreach (sGameDB.Item i in sGameDB.vdb.items.Values) Assert.NotNull(scGameModel.FindItem(i.iItemId));
	}

	static void Home()
	{
		Booted.CloseAlarms();
		OnHud<UIButton>("HomeBtn").Press();
		Booted.Frames(2);
		Assert.True(sGameDB.CheckVandMy());
		Assert.Equal((int)HUDMode.MODE_NORMAL, HUDScript.iStatsCheck);
		Loaded();
	}

	// Taps the dino on the neighbour's park, opens the battle, chooses my dino of the type and starts; returns the
	// server's win flag once the fight plays.
	static bool Fight(cArrangeObject you, int myType)
	{
		PopupManager pm = Hud<PopupManager>();
		int count = sGameDB.BattleCount, win = sGameDB.BattleWin, social = sGameDB.SocialPoint;
		Mos().NeighborModeDo(you.iArrangeNodeIndex);
		Assert.Same(you, pm.UseArrangeTemp);
		pm.SetInvokePopupLikeBattleBtn();
		Hud<ButtonManagerScript>().SetDinoSelectBattleScroll(Booted.Btn(myType.ToString()));
		pm.SetInvokeBattleStartBtn();
		Booted.Until(() => scBattleMgr.IsStart());
		Assert.Equal(count + 1, sGameDB.BattleCount);
		bool won = sGameDB.BattleWin > win;
		Assert.Equal(won ? 1 : 0, scBattleMgr.GetBattleResult());
		Assert.Equal(won ? 0 : 1, ((cBattleInfo)scBattleMgr.m_aBattleHistory[scBattleMgr.m_aBattleHistory.length - 1]).nWho);
		Assert.Equal(social + (won ? 2 : 1), sGameDB.SocialPoint);
		Booted.Until(() => scBattleMgr.GetState() == (int)BATTLE_STATE.END, 30);
		return won;
	}

	[Fact]
	public void BattleWithARandomNeighbourDinoIsWonAsTheServerSaysAndPosted()
	{
		Booted.Boot();
		sGameDB.Item mine = Booted.Place(1000);
		long myPark = sGameDB.GetMyParkId();
		SocialService.Calls.Clear();
		Hud<ButtonManagerScript>().SetSocialSelectScroll(Booted.Btn("222222"));
		Booted.Until(() => !sGameDB.CheckVandMy() && sGameDB.vdb.items.Count > 0);
		Assert.NotEqual(myPark, sGameDB.GetViewParkId());
		Assert.Equal((int)HUDMode.MODE_NEIGHBOR, HUDScript.iStatsCheck);
		Loaded();
		// A neighbour's dino of grade 0 falls to the first hit of a Rex (the park's first; another test may have trained it).
		cArrangeObject you = Dinos().First(d => sGameDB.GetItemGrade(d.iItemId) == 0);
		Assert.True(Fight(you, 1000));
		int g = sGameDB.GetMyItemGrade(scBattleMgr.m_nMyID);
		cArrangeObjectInfo rex = scDataTable.GetArrangeObjectInfo(1000);
		Assert.Equal(-1, sGameDB.GetItemFavor(you.iItemId));
		Home();
		Booted.Sell(mine);
		// The post describes my Rex: its rank letter, attack and stamina of its grade.
		Assert.Contains(SocialService.Calls, c => c.StartsWith("WallPhotoLike(1, 222222, ")
			&& Regex.IsMatch(c, ": " + "NRUL"[g] + " / [^/]*: " + rex.aigradeAttack[g] + " / [^/]*: " + rex.aiAgradeVal[g] + @" / \)$"));
	}

	[Fact]
	public void VirtualBattleOnTheSnowmanParkIsLostAsTheServerSaysAndRechargeRefills()
	{
		Booted.Boot();
		sGameDB.Item mine = Booted.Place(1000);
		Hud<ButtonManagerScript>().SetSocialSelectScroll(Booted.Btn("11111"));
		Assert.Equal(-1111, sGameDB.GetViewParkId());
		Assert.Equal((int)HUDMode.MODE_NEIGHBOR, HUDScript.iStatsCheck);
		Assert.NotEmpty(sGameDB.vdb.items);
		Loaded();
		int max = sGameDB.BattleMaxPoint, point = sGameDB.BattlePoint;
		// Type 1316 (250 HP, 5 attack) outlasts a Rex and kills it with one hit.
		Assert.False(Fight(Dinos().First(d => d.iArrangeObjTableIndex == 1316), 1000));
		Assert.Equal(point - 1, sGameDB.BattlePoint);
		Assert.InRange(sGameDB.GetRemainSecBattleMaxPoint(), 1, 300);
		// A point comes back when the regen time is reached, one more per 300 s after it, never above the maximum.
		long regen = sGameDB.mydb.park.iBattleRegenTime;
		sGameDB.mydb.park.iBattleRegenTime = sGameDB.GetTime() - 1000;
		Assert.Equal(point, sGameDB.BattlePoint);
		sGameDB.mydb.park.iBattleRegenTime = sGameDB.GetTime() - 3000000;
		Assert.Equal(max, sGameDB.BattlePoint);
		sGameDB.mydb.park.iBattleRegenTime = regen;
		Home();
		// The HUD counts the points and the time to the next one; its battle button opens the recharge popup.
		Assert.Equal((point - 1) + " / " + max, OnHud<SpriteText>("HUDBattleLabel").Text);
		Assert.Matches(@"^[0-5]:[0-5]\d$", OnHud<SpriteText>("HUDBattleTimeLabel").Text);
		long star = sGameDB.SnowM;
		PopupManager pm = Hud<PopupManager>();
		OnHud<UIButton>("BattleBtn").Press();
		Assert.True(pm.PopupBattleReCharge.gameObject.active);
		Assert.True(Hud<HUDScript>().bBattleCheck);
		pm.SetInvokePopupBattleReChargeReChargebtn();
		Assert.False(pm.PopupBattleReCharge.gameObject.active);
		pm.SetInvokePopupConformYesBtn();
		Booted.Until(() => sGameDB.SnowM == star - 1);
		Booted.Frames(1);
		Assert.Equal(max + " / " + max, OnHud<SpriteText>("HUDBattleLabel").Text);
		Assert.Equal("", OnHud<SpriteText>("HUDBattleTimeLabel").Text);
		Booted.Sell(mine);
	}

	[Fact]
	public void SimulationThatCannotMatchTheServerStillPlaysFromFullHp()
	{
		Booted.Boot();
		scBattleMgr.Init();
		scBattleMgr.SetMyAtk(1);
		scBattleMgr.SetMyHp(10);
		scBattleMgr.SetMyMaxHp(10);
		scBattleMgr.SetYourAtk(100);
		scBattleMgr.SetYourHp(1000);
		scBattleMgr.SetYourMaxHp(1000);
		sGameDB.onEvent(new A((object)new A("Battle", 1L, 2L, 1L, 1L)));
		try
		{
			Assert.True(scBattleMgr.IsStart());
			Assert.Equal(10, scBattleMgr.GetMyHp());
			Assert.Equal(1000, scBattleMgr.GetYourHp());
		}
		finally { scBattleMgr.Init(); }
	}

	// A second player on the channel server: logs in, buys a Rex and battles a dino of the given park.
	class Visitor : NetConnector.Handler
	{
		public NetConnector nc;
		readonly List<A> got = new List<A>();
		public void OnConnectFail(NetConnector c) { }
		public void OnStarted(NetConnector c) { lock (got) got.Add(new A((object)"Started")); }
		public void OnStopped(NetConnector c) { }
		public void OnReceived(NetConnector c, string fn, A a) { lock (got) got.Add(new A(fn, a)); }

		A Ask(A msg, bool rsa = false)
		{
			int n = got.Count;
			if (rsa) nc.RSACall(msg); else if (msg != null) nc.Call(msg);
			Booted.Until(() => { lock (got) return got.Count > n; });
			lock (got) return got[n];
		}

		public long item;

		public Visitor()
		{
			nc = new NetConnector(this);
			nc.Start("127.0.0.1", Server.ChannelPort);
			Ask(null);
			Assert.Equal("Ready", Ask(new A("Login", "visitor", "pw", 1), true)[0]);
			A ev = (A)Ask(new A("Action", new A("ItemBuy", 1000, 2595, 0)))[1];
			A up = ((A)ev[0]).Cast<A>().First(e => (string)e[0] == "ItemUpdate");
			item = (long)((Hashtable)up[1])["iItemId"];
		}

		public void Battle(long park, long target)
		{
			Assert.Equal("ParkGet", Ask(new A("ParkGet", park))[0]);
			Assert.Equal("Event", Ask(new A("Action", new A("Battle", item, target)))[0]);
		}
	}

	[Fact]
	public void FavourFromAVisitorsBattleAndSocialRewardChangeThePark()
	{
		Booted.Boot();
		sGameDB.Item mine = Booted.Place(1000);
		Visitor v = new Visitor();
		do
		{
			int social = sGameDB.SocialPoint;
			v.Battle(sGameDB.GetMyParkId(), mine.iItemId);
			sGameNet.NetCall(new A((object)"ParkLoad"));
			Booted.Until(() => sGameDB.GetItemFavor(mine.iItemId) == -1);
			GameObject pic = scGameModel.FindItem(mine.iItemId).ViewObject.transform.FindChild("picframe").gameObject;
			Assert.True(pic.renderer.enabled);
			Mos().fnPickObjectMainCameraProcess(pic);
			Booted.Until(() => sGameDB.GetItemFavor(mine.iItemId) == -2);
			Assert.Equal(social + 5, sGameDB.SocialPoint);
			Assert.False(pic.renderer.enabled);
		}
		while (sGameDB.SocialPoint < 10);
		int sp = sGameDB.SocialPoint;
		long money = sGameDB.Money;
		cSocialRewardInfo row = scDataTable.SocialV.Cast<cSocialRewardInfo>().Last(r => r.point <= sp);
		PopupManager pm = Hud<PopupManager>();
		OnHud<UIButton>("SocialRewardBtn").Press();
		Assert.True(pm.PopupSocialReward.gameObject.active);
		pm.SetInvokeSRewardimg1Btn();
		Booted.Until(() => !pm.PopupSocialReward.gameObject.active);
		Assert.Equal(money + row.coin, sGameDB.Money);
		Assert.Equal(sp - row.point, sGameDB.SocialPoint);
		Assert.Equal(row.coin, Hud<HUDScript>().iRewardCoin);
		Booted.CloseAlarms();
		v.nc.Stop();
		Booted.Sell(mine);
	}

	[Fact]
	public void FacebookLoginGoesToTheSignInServiceAndAFriendLeadsToTheirPark()
	{
		Booted.Boot();
		long myPark = sGameDB.GetMyParkId();
		SocialService.Calls.Clear();
		Hud<HUDScript>().onFaceBookLogIn();
		Assert.Equal(new[] { "LogIn(" + sGameDB.fburl + "?host=127.0.0.1&port=" + Server.ChannelPort + "&parkid=" + myPark + "&sekey=" + sGameDB.sekey + ")" }, SocialService.Calls);
		// What the server sends once the login page has linked an account: the park's Facebook id and the friends.
		Hashtable ann = new Hashtable { { "iFacebookId", 5L }, { "sName", "Ann" }, { "iParkId", 2L } };
		sGameDB.onEvent(new A(new A("ParkUpdate", new Hashtable { { "iFacebookId", 77L } }), new A("FacebookUpdate", new A(77L, "Me"), new A((object)ann))));
		sGameDB.mydb.facebook = new sGameDB.MyDB.FacebookInfo();
		sGameDB.mydb.LoadFacebook();
		Assert.Equal(77L, sGameDB.mydb.facebook.id);
		Assert.Equal("Ann", ((sGameDB.FBInfo)sGameDB.mydb.facebook.friends[5L]).sName);
		Hud<ButtonManagerScript>().SetSocialSelectScroll(Booted.Btn("5"));
		Booted.Until(() => sGameDB.GetViewParkId() == 2);
		Assert.NotEmpty(sGameDB.vdb.items);
		Loaded();
		Home();
		sGameDB.FacebookClear();
		Booted.Until(() => sGameDB.mydb.park.iFacebookId == -1);
		Assert.Null(((TextConfigFile)g.GameCfg).GetObject("park." + myPark + ".facebook", null));
		Assert.Empty(sGameDB.mydb.facebook.friends);
	}
}
