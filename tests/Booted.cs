// The game booted once per test run, as the player boots it, against the stand-in servers on free loopback ports.
using System;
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
}
