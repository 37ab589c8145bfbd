// Incubator, hybrid breeding, shops, popups and local notifications, driven from their handlers.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
	static PopupManager Pm { get { return (PopupManager)GameObject.Find("HUDManager").GetComponent("PopupManager"); } }
	static ButtonManagerScript Bms { get { return (ButtonManagerScript)GameObject.Find("HUDManager").GetComponent("ButtonManagerScript"); } }
	static PaneManager Pane { get { return (PaneManager)GameObject.Find("HUDManager").GetComponent("PaneManager"); } }

	static sGameDB.Item[] Items(int type)
	{
		return sGameDB.mydb.items.Values.Cast<sGameDB.Item>().Where(i => i.iTypeId == type).ToArray();
	}

	// The dino store: pick a card, OK on the dino card, then place it.
	static void BuyDino(int type)
	{
		Pm.SetInvokeDino();
		Bms.SetDinoSelectScroll(Booted.Btn(type.ToString()));
		Pane.SetInvokeCardOkBtn();
		Booted.Place(type, true);
		Settle();
	}

	// Waits until the server has answered everything the game sent (quests done by the last action included).
	static void Settle()
	{
		long seq = -1;
		for (int same = 0; same < 10; same = seq == sGameDB.mydb.park.iSeq ? same + 1 : 0)
		{
			seq = sGameDB.mydb.park.iSeq;
			Booted.Frames(1);
		}
	}

	[Fact]
	public void IncubatorBuyStartTimeLeftAndFinish()
	{
		Booted.Boot();
		if (Items(1000).Length == 0) BuyDino(1000);
		long coin = sGameDB.Money, star = sGameDB.SnowM;
		Pm.SetInvokeIncubator();
		Pm.SetInvokePopupincubator0btn();
		Booted.Frames(1);
		Pm.SetInvokePopupConformYesBtn();
		Booted.Until(() => sGameDB.GetIncubateSlotCount() == 1);
		Assert.Equal(coin - 100, sGameDB.Money);
		Pm.SetInvokePopupincubator0btn();
		Bms.SetDinoSelectScroll(Booted.Btn("1000"));
		Pane.SetInvokeCardOkBtn();
		Booted.Until(() => sGameDB.GetIncubateItemId(0) > 0);
		long dino = sGameDB.GetIncubateItemId(0);
		int grade = sGameDB.GetItemGrade(dino);
		Assert.Equal(1000, sGameDB.GetMyItem(dino).iTypeId);
		Settle();
		Assert.Equal(coin - 200, sGameDB.Money);
		Assert.InRange(sGameDB.GetRemainIncubateTime(0), 595, 599);
		Assert.StartsWith("9 ", ((SpriteText)Pm.PopupIncubator.FindChild("TimeLabel0").GetComponent("SpriteText")).Text);
		Pm.SetInvokePopupincubatorClose();
		Pm.SetInvokeIncubator();
		Booted.Frames(1);
		// Running: Yes on the speed-up confirm shows the card, OK ends it for a star and raises the grade.
		Pm.SetInvokePopupincubator0btn();
		Pm.SetInvokePopupConformYesBtn();
		Pane.SetInvokeCardOkBtn();
		Booted.Until(() => sGameDB.GetIncubateTime(0) == 0);
		Settle();
		Assert.Equal(grade + 1, sGameDB.GetItemGrade(dino));
		Assert.Equal(star - 1, sGameDB.SnowM);
		// The emptied slot's frames with the window open run cleanly.
		Assert.DoesNotContain("[Error]", Booted.Logged(() => Booted.Frames(3)));
		Pm.SetInvokePopupincubatorClose();
		Booted.Frames(1);
		Assert.False(PopupManager.bIncubator);
	}

	static string Confirm { get { return ((SpriteText)Pm.PopupConform.FindChild("CLabel").GetComponent("SpriteText")).Text; } }

	[Fact]
	public void StoreTabsMyDinosCoinShopAndCoupon()
	{
		Booted.Boot();
		Settle();
		long coin = sGameDB.Money, star = sGameDB.SnowM;
		Pm.SetInvokeDino();
		Bms.SetDinoSelectScroll(Booted.Btn("1000"));
		Pane.SetInvokeCardOkBtn();
		Booted.Place(1000, true);
		Assert.Equal(coin - 100, sGameDB.Money);
		Settle();
		coin = sGameDB.Money;
		// The deco tab lists a card for every deco of the table.
		Pm.SetInvokeDinoSotreDeco();
		Booted.Until(() => !Pm.PopupLoading.gameObject.active);
		int[] decos = Enumerable.Range(0, Pm.Decolist.Count).Select(i => (int)((UIListItemContainer)Pm.Decolist.GetItem(i)).data).ToArray();
		Assert.Equal(scDataTable.GetArrangeInfoDecoCount(), decos.Length);
		Assert.All(decos, d => Assert.NotNull(scDataTable.GetArrangeObjectInfo(d)));
		Bms.SetDecoSelectScroll(Booted.Btn("3000"));
		Booted.Place(3000, true);
		Assert.Equal(coin - 30, sGameDB.Money);
		Settle();
		// My dinos lists the owned dinos.
		Pm.SetInvokeMydino();
		Booted.Frames(6);
		Assert.True(Pm.DinoMylist.Count > 0);
		Pm.SetAllPopupVisible(false);
		// Coin shop: Yes on a pack asks the billing stand-in, which answers unpaid: nothing is credited.
		UnityEngine.AndroidJavaObject.Calls.Clear();
		coin = sGameDB.Money;
		Pm.SetInvokeCoinandStar();
		Bms.SetCoinSelectScroll(Booted.Btn("0"));
		Pm.SetInvokePopupConformYesBtn();
		Settle();
		Assert.Equal(new[] { "g_Purchase", "g_PurchaseResult" }, UnityEngine.AndroidJavaObject.Calls.Select(c => (string)c[0]));
		Assert.Equal("coin_1000", UnityEngine.AndroidJavaObject.Calls[0][1]);
		Assert.Equal(coin, sGameDB.Money);
		Assert.Equal(star, sGameDB.SnowM);
		Assert.False(Pm.bPurchase);
		Pm.SetAllPopupVisible(false);
		// Coupon: a known code is accepted, another refused.
		Pm.SetInvokeCoupon();
		((UITextField)Pm.PopupCoupon.FindChild("PopupTextField").GetComponent("UITextField")).Text = "123";
		Pm.SetInvokeCouponSbbtn();
		Assert.Equal(scMultiLanguage.GetV("coupon1"), Confirm);
		Pm.SetInvokeCouponSbbtn();
		Assert.Equal(scMultiLanguage.GetV("coupon2"), Confirm);
		Pm.SetInvokeCouponCloseBtn();
		Pm.SetInvokePopupConformNoBtn();
	}

	[Fact]
	public void HybridBuyPickParentsStartAndPlaceResult()
	{
		Booted.Boot();
		if (Items(1000).Length == 0) BuyDino(1000);
		if (Items(1001).Length == 0) BuyDino(1001);
		int hybrids = Items(1002).Length;
		// The second slot costs 300 stars: the charge dialog opens instead of the confirm.
		Pm.HyBridSetSetting(1);
		Assert.True(Pm.PopupCharge.gameObject.active);
		Pm.SetInvokePopupChargeNoBtn();
		Pm.SetInvokeHybrid();
		Booted.Frames(1);
		Pm.SetInvokePopupDetailHybridResultbtn();
		Pm.SetInvokePopupConformYesBtn();
		Booted.Until(() => sGameDB.GetHybridSlotCount() == 1);
		Pm.SetInvokePopupDetailHybridLeftbtn();
		Booted.Until(() => !Pm.PopupLoading.gameObject.active);
		Bms.SetHybridLeftSelectScroll(Booted.Btn("0"));
		Pm.SetInvokePopupDetailHybridRightbtn();
		Booted.Until(() => !Pm.PopupLoading.gameObject.active);
		Bms.SetHybridRightSelectScroll(Booted.Btn("0"));
		Assert.Equal(0, Bms.CheckHybrid());
		Settle();
		long coin = sGameDB.Money, star = sGameDB.SnowM;
		Pm.SetInvokePopupDetailHybridResultbtn();
		Booted.Until(() => sGameDB.GetHybridTypeId(0) == 1002);
		Settle();
		Assert.Equal(coin - 100, sGameDB.Money);
		Assert.InRange(sGameDB.GetRemainHybridTime(0), 55, 59);
		// Running: Yes on the speed-up confirm makes the arrange cursor; its OK places the result through HybridEnd.
		Pm.SetInvokePopupDetailHybridResultbtn();
		Pm.SetInvokePopupConformYesBtn();
		scGameModel.vMos.fnPickObjectMainCameraProcess(new GameObject("arrangeok_ui"));
		Booted.Until(() => Items(1002).Length > hybrids);
		Settle();
		Assert.Equal(0, sGameDB.GetHybridTypeId(0));
		Assert.Equal(star - 1, sGameDB.SnowM);
		Pm.SetInvokePopupDetailHybridClosebtn();
	}

	[Fact]
	public void AlarmQueueChargeLanguageAndSoundPopups()
	{
		Booted.Boot();
		Booted.CloseAlarms();
		// The alarm queue shows one share popup at a time, in order, the next after a close.
		scAlarmPopupMgr.AddPopup((int)POPUP_TYPE.POPUP_TYPE_LEVELUP, 2, string.Empty);
		scAlarmPopupMgr.AddPopup(3, 1002, string.Empty);
		Booted.Frames(8);
		Assert.True(Pm.PopupShare.gameObject.active);
		Assert.Equal((int)POPUP_TYPE.POPUP_TYPE_LEVELUP, Pm.iShareType);
		Booted.Frames(8);
		Assert.Equal(1, scAlarmPopupMgr.apPopup.length);
		// Share with nobody signed in: the confirm asks to log in, Yes goes to the sign-in page of the park.
		SocialService.Calls.Clear();
		Pm.SetInvokePopupFBShareBtn();
		Assert.Equal(scMultiLanguage.GetV("fblogin"), Confirm);
		Pm.SetInvokePopupConformYesBtn();
		Assert.Contains("parkid=" + sGameDB.mydb.park.iParkId + "&", Assert.Single(SocialService.Calls));
		Pm.SetInvokePopupShareCloseBtn();
		Booted.Frames(8);
		Assert.Equal(3, Pm.iShareType);
		Booted.CloseAlarms();
		// Notice: the third incubator slot is locked until the second is bought; Yes closes it.
		Pm.SetInvokePopupincubator2btn();
		Assert.Equal(scMultiLanguage.GetV("twoslot") + " " + scMultiLanguage.GetV("lockslot"), ((SpriteText)Pm.PopupConform2.FindChild("CLabel").GetComponent("SpriteText")).Text);
		Pm.SetInvokePopupConform2YesBtn();
		Assert.False(Pm.PopupConform2.gameObject.active);
		// Charge: Yes opens the coin shop.
		Pm.HyBridSetSetting(2);
		Assert.True(Pm.PopupCharge.gameObject.active);
		Pm.SetInvokePopupChargeYesBtn();
		Assert.False(Pm.PopupCharge.gameObject.active);
		Assert.True(Pm.PopupCoinScroll.gameObject.active);
		Pm.SetAllPopupVisible(false);
		// Language popup from the HUD's button: English chosen. Sound setting: the HUD's
		// sound button toggles the sound, kept in lang.txt. The language, sound and lang.txt found are put back.
		string lang = scDataTable.sLang;
		bool tutorial = scTutorial.m_bStart, sound = ButtonManagerScript.bStatsSoundCheck;
		int step = scTutorial.m_nStep;
		string txt = System.IO.Path.Combine(EngineHost.DataPath, "lang.txt"), found = System.IO.File.Exists(txt) ? System.IO.File.ReadAllText(txt) : null;
		Transform mode = GameObject.Find("HUDManager").transform.FindChild("HUD").FindChild("Modebtn");
		try
		{
			((UIButton)mode.FindChild("LangModebtn").GetComponent("UIButton")).Press();
			Assert.True(Pm.PopupLang.gameObject.active);
			Pm.SetInvokePopupEngBtn();
			Assert.Equal("eng", scDataTable.sLang);
			Assert.False(Pm.PopupLang.gameObject.active);
			UIButton snd = (UIButton)mode.FindChild("SoundModebtn").GetComponent("UIButton");
			snd.Press();
			Assert.Equal(!sound, ButtonManagerScript.bStatsSoundCheck);
			Assert.Contains("sound=" + (sound ? "off" : "on"), System.IO.File.ReadAllText(txt));
			snd.Press();
			Assert.Equal(sound, ButtonManagerScript.bStatsSoundCheck);
		}
		finally
		{
			if (lang == "kor") scMultiLanguage.init_Kor();
			else if (lang != "eng") scMultiLanguage.init_Default();
			scTutorial.m_bStart = tutorial;
			scTutorial.m_nStep = step;
			if (found == null) System.IO.File.Delete(txt); else System.IO.File.WriteAllText(txt, found);
		}
	}

	static UIButton HudBtn(string name) { return (UIButton)GameObject.Find("HUDManager").transform.FindChild("HUD").FindChild(name).GetComponent("UIButton"); }

	[Fact]
	public void EventButtonShowsTheFirstBannerOnceItsImageIsLoaded()
	{
		Booted.Boot();
		Booted.Until(scDataTable.EnableEventTexture);
		HudBtn("EventBtn").Press();
		Assert.True(Pm.PopupEvent.gameObject.active);
		Texture img = scDataTable.GetEventer(0).vTexInfo.Img;
		Assert.NotNull(img);
		Assert.Same(img, Pm.PopupEvent.FindChild("imageBtn").renderer.material.mainTexture);
		// The banner's row has no links.
		Assert.False(Pm.PopupEvent.FindChild("Event0Btn").gameObject.active);
		Pm.SetInvokePopupEventClosebtn();
		Assert.False(Pm.PopupEvent.gameObject.active);
	}

	[Fact]
	public void ParkGradeButtonOpensTheGradePopup()
	{
		Booted.Boot();
		HudBtn("ParkGradeBtn").Press();
		Assert.True(Pm.PopupParkGrade.gameObject.active);
		Pm.SetInvokeParkGradeCloseBtn();
		Assert.False(Pm.PopupParkGrade.gameObject.active);
	}

	class Loaded : Boo.Lang.ICallable
	{
		public bool done;
		public object Call(object[] args) { done = true; return null; }
	}

	[Fact]
	public void EscapeSetsNotificationsAndQuitYesStops()
	{
		Booted.Boot();
		if (!sGameDB.mydb.items.Values.Cast<sGameDB.Item>().Any(i => i.iRewardTime - sGameDB.GetTime() > 5000)) BuyDino(1000);
		long remain = sGameDB.mydb.items.Values.Cast<sGameDB.Item>().Max(i => i.iRewardTime - sGameDB.GetTime()) / 1000;
		UnityEngine.AndroidJavaObject.Calls.Clear();
		Input.keysUp.Add(KeyCode.Escape);
		Booted.Frames(1);
		// Every slot cleared first, then the coin reminder at the longest reward time left.
		Assert.Equal(Enumerable.Range(0, 11).Cast<object>(), UnityEngine.AndroidJavaObject.Calls.Take(11).Select(c => c[0] == (object)"g_AlarmNotiDel" ? c[1] : null));
		object[] set = UnityEngine.AndroidJavaObject.Calls.First(c => (string)c[0] == "g_AlarmNotiSet");
		Assert.Equal(scGameModel.iArarmNoti_GetMoney, set[3]);
		Assert.InRange((int)set[4], remain - 2, remain);
		// The quit confirm: Yes stops the network and quits (the stand-in only records it); the test logs in again.
		Assert.Equal(scMultiLanguage.GetV("quit"), Confirm);
		Pm.SetInvokePopupConformYesBtn();
		Assert.True(EngineHost.QuitRequested);
		EngineHost.QuitRequested = false;
		Loaded l = new Loaded();
		sGameEvent.onParkLoad.add(l);
		Booted.Frames(10);
		sGameNet.Start();
		Booted.Until(() => l.done);
		sGameEvent.onParkLoad.remove(l);
		Settle();
	}
}
