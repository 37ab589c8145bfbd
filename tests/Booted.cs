// The game booted once per test run, as the player boots it, against the stand-in servers on free loopback ports.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public static class Booted
{
	public static string Root, Data;
	static bool booted;

	static Booted()
	{
		Root = Here();
		while (!Directory.Exists(Path.Combine(Root, "data", "tables"))) Root = Path.GetDirectoryName(Root);
		Data = Path.Combine(Root, "data");
	}

	static string Here([System.Runtime.CompilerServices.CallerFilePath] string p = null) { return p; }

	// A fresh save folder with a dev.cfg pointing the game at the running stand-ins.
	public static string NewSave()
	{
		string d = Directory.CreateTempSubdirectory("save").FullName;
		File.WriteAllText(Path.Combine(d, "dev.cfg"), "serverport=" + Server.SessionPort + "\nresourceurl=http://127.0.0.1:" + Server.ResourcePort + "/\n");
		EngineHost.DataPath = d;
		EngineHost.ResourcesPath = Path.Combine(Data, "Resources");
		return d;
	}

	public static void StartServers()
	{
		if (Server.SessionPort == 0) Server.Start(Data, 0, 0);
	}

	// Boots the game scene once and waits for the park; later calls return at once.
	public static void Boot()
	{
		if (booted) return;
		StartServers();
		NewSave();
		EngineHost.Reset();
		Player.GameScene();
		Until(() => sGameNet.LoginState == GameLoginState.READY && sGameDB.mydb.park.iParkId != 0 && scGameModel.vMos != null);
		// No UFO comes while the other tests play, whatever level they reach; the UFO test sets its time.
		scEnemyManager.lResetTime = long.MaxValue;
		booted = true;
	}

	// Runs frames of 1/30 s until the condition holds (network answers come on other threads).
	public static void Until(Func<bool> done, double seconds = 10)
	{
		Stopwatch sw = Stopwatch.StartNew();
		while (!done())
		{
			Assert.True(sw.Elapsed.TotalSeconds < seconds, "timed out");
			EngineHost.Frame(1f / 30);
			Thread.Sleep(5);
		}
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++) { EngineHost.Frame(1f / 30); Thread.Sleep(2); }
	}

	// Places an object: the arrange cursor (made here, or by the store when fromStore) and its OK tap; waits for the
	// new item on the grid.
	public static sGameDB.Item Place(int type, bool fromStore = false)
	{
		if (!fromStore) Assert.True(scGameModel.vMos.ArrangeObjCreate(type));
		HashSet<object> had = new HashSet<object>(sGameDB.mydb.items.Keys.Cast<object>());
		GameObject ok = new GameObject("arrangeok_ui");
		scGameModel.vMos.fnPickObjectMainCameraProcess(ok);
		UnityEngine.Object.Destroy(ok);
		sGameDB.Item it = null;
		Until(() => (it = sGameDB.mydb.items.Values.Cast<sGameDB.Item>().FirstOrDefault(i => i.iTypeId == type && !had.Contains(i.iItemId))) != null && scGameModel.FindItem(it.iItemId) != null);
		return it;
	}

	// A button as the lists make them: named after the table index or id it stands for.
	public static UIButton Btn(string name) { return new GameObject(name).AddComponent<UIButton>(); }

	public static void Sell(sGameDB.Item it)
	{
		sGameDB.ItemSell(it.iItemId);
		Until(() => !sGameDB.mydb.items.ContainsKey(it.iItemId));
	}

	// Closes the alarm queue's popups (quest end, level up, battle result, share) as the player would.
	public static void CloseAlarms()
	{
		PopupManager pm = (PopupManager)GameObject.Find("HUDManager").GetComponent("PopupManager");
		for (Frames(10); scAlarmPopupMgr.bShowPopup || scAlarmPopupMgr.apPopup.length > 0; Frames(10))
			if (scAlarmPopupMgr.bShowPopup) pm.SetInvokePopupShareCloseBtn();
	}

	// What the game logs (Debug.Log*) while a goes.
	public static string Logged(Action a)
	{
		System.IO.TextWriter o = Console.Out;
		System.IO.StringWriter w = new System.IO.StringWriter();
		Console.SetOut(w);
		try { a(); } finally { Console.SetOut(o); }
		return w.ToString();
	}
}
