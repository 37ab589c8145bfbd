// The host's part for the scenes (a stand-in for the Unity player, not Unity): it builds the start scene, and the
// scene "game" once StartScene asks for it, with the objects the code finds by name and their components, then runs
// the frame loop in real time until the given seconds are up or Application.Quit is called. The game logs to the console.
// Usage: Player [seconds=30] [dataPath] [resourcesPath]
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Player
{
	static readonly List<Component> made = new List<Component>();

	// The objects stay inactive until Open, so that their inspector fields are set before Awake.
	static GameObject Make(string name, params Type[] types)
	{
		GameObject g = new GameObject(name) { active = false };
		foreach (Type t in types) made.Add(g.AddComponent(t));
		return g;
	}

	static void Open()
	{
		foreach (Component c in made) EngineHost.FillPlaceholders(c);
		foreach (Component c in made) c.gameObject.active = true;
		made.Clear();
	}

	public static void GameScene()
	{
		GameObject ls = Make("loadingScenes", typeof(GameLoadScene));
		GameObject main = Make("MainObject", typeof(MainObjectScript), typeof(EffectSystem), typeof(cloudmanager), typeof(EffectManager), typeof(FlyDinoScript),
			typeof(QuestManager), typeof(TutorialScript), typeof(InvasionEnemyScript), typeof(BattleManager));
		GameObject hud = Make("HUDManager", typeof(HUDScript), typeof(ButtonManagerScript), typeof(PopupManager), typeof(PaneManager), typeof(AlarmPopupManager));
		((ButtonManagerScript)hud.GetComponent(typeof(ButtonManagerScript))).GameMainObject = main;	// set in the inspector
		((firstmake)Make("MainGameCamera", typeof(Camera), typeof(firstmake)).GetComponent(typeof(firstmake))).vlsgo = ls;
		Make("yield_Object", typeof(yieldScript));
		Make("Utility", typeof(UtilityScript));
		Open();
	}

	public static void Main(string[] args)
	{
		double secs = args.Length > 0 ? double.Parse(args[0], CultureInfo.InvariantCulture) : 30;
		if (args.Length > 1) EngineHost.DataPath = Path.GetFullPath(args[1]);
		if (args.Length > 2) EngineHost.ResourcesPath = args[2];
		Console.WriteLine("[player] data " + EngineHost.DataPath + ", resources " + EngineHost.ResourcesPath + ", " + secs + " s");
		GameObject start = Make("StartScene", typeof(StartScene));
		Open();
		const float dt = 1f / 30;
		Stopwatch sw = Stopwatch.StartNew();
		for (long n = 1; sw.Elapsed.TotalSeconds < secs && !EngineHost.QuitRequested; n++)
		{
			if (EngineHost.LoadedLevel == "game")
			{
				EngineHost.LoadedLevel = null;
				UnityEngine.Object.Destroy(start);
				GameScene();
			}
			EngineHost.Frame(dt);
			long wait = (long)(n * dt * 1000) - sw.ElapsedMilliseconds;
			if (wait > 0) Thread.Sleep((int)wait);
		}
		Console.WriteLine("[player] stopped after " + sw.Elapsed.TotalSeconds.ToString("0.0", CultureInfo.InvariantCulture) + " s" + (EngineHost.QuitRequested ? " (quit)" : ""));
	}
}
