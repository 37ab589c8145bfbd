// Loading scenes, settings, the resource package, tables and
// language, connect fail / kick / disconnect, logging.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

public class SettingsNetTests
{
	// Runs f with a fresh data folder (and the given files in it), then puts the booted game's folder back.
	static void InTemp(Action<string> f, params string[] files)
	{
		// Files come in name/content pairs; a trailing name with no content is skipped by i + 1 <
		// files.Length.
		string keep = EngineHost.DataPath, d = Directory.CreateTempSubdirectory("set").FullName;
		for (int i = 0; i + 1 < files.Length; i += 2) File.WriteAllText(Path.Combine(d, files[i]), files[i + 1]);
		EngineHost.DataPath = d;
		// The old path comes back even when f throws.
		try { f(d); } finally { EngineHost.DataPath = keep; }
	}

	/// <summary>
	/// The object stays inactive until FillPlaceholders has run on the new component; only then is
	/// it switched on.
	/// </summary>
	static T Make<T>() where T : MonoBehaviour
	{
		GameObject go = new GameObject(typeof(T).Name + "Test") { active = false };
		T c = (T)go.AddComponent(typeof(T));
		EngineHost.FillPlaceholders(c);
		go.active = true;
		return c;
	}

	[Fact]
	public void LoadingScenesCountUpAndTurnTheSpinner()
	{
		Booted.Boot();
		firstmake fm = (firstmake)GameObject.Find("MainGameCamera").GetComponent("firstmake");
		Assert.False(fm.vlsgo.active);
		StartScene ss = Make<StartScene>();
		try {
			// Thirty frames take vfRot from 100 to 70; after that, one half-second frame takes it
			// to 60.
			scLoadingRotate.vfRot = 100;
			Booted.Frames(30);
			Assert.Equal("game", EngineHost.LoadedLevel);
			Assert.InRange(ss.iCount, 20, 99);
			Assert.StartsWith("File Load : ", ((SpriteText)ss.g_Text.GetComponent("SpriteText")).Text);
			Assert.Equal(70, scLoadingRotate.vfRot, 2);
			// A count of 100 moves the scene on to its final text.
			ss.iCount = 100;
			EngineHost.Frame(0.5f);
			Assert.Equal(60, scLoadingRotate.vfRot, 2);
			Booted.Frames(8);
			Assert.Equal("Please wait for a little..", ((SpriteText)ss.g_Text.GetComponent("SpriteText")).Text);
			Assert.Equal(scLoadingRotate.vfRot, ss.g_RTGO.transform.localRotation.eulerAngles.z);
		} finally { UnityEngine.Object.Destroy(ss.gameObject); EngineHost.LoadedLevel = null; }
		GameLoadScene gl = Make<GameLoadScene>();
		try {
			// From 0.5, one frame leaves vfRot at 360 and the next at 359.
			scLoadingRotate.vfRot = 0.5f;
			Booted.Frames(1);
			Assert.Equal(360, scLoadingRotate.vfRot);
			Booted.Frames(1);
			Assert.Equal(359, scLoadingRotate.vfRot, 2);
			Assert.Equal(scLoadingRotate.vfRot, gl.g_RTGO.transform.localRotation.eulerAngles.z);
		} finally { UnityEngine.Object.Destroy(gl.gameObject); }
	}

	[Fact]
	public void SettingsComeFromDevCfgElseGameSettingAndTheTables()
	{
		Booted.Boot();
		InTemp(d => {
			DevCfg c = new DevCfg();
			c.init2();
			// With no dev.cfg in the empty temp folder, init2 gives these defaults.
			Assert.Equal(("1", "http://127.0.0.1:19080/", "127.0.0.1", 19000, false), (c.version, c.resourceurl, c.serverhost, c.serverport, c.checkhostmap));
			File.WriteAllText(Path.Combine(d, "dev.cfg"), "serverhost=localhost\nserverport=19100\nresourceurl=http://127.0.0.1:19180/\nversion=7\ncheckhostmap=true\n");
			c = new DevCfg();
			c.init2();
			Assert.Equal(("7", "http://127.0.0.1:19180/", "localhost", 19100, true), (c.version, c.resourceurl, c.serverhost, c.serverport, c.checkhostmap));
			// The tables' checkhostmap 1 turns the host map on.
			object keep = scGameSettingInfo.shValues["checkhostmap"];
			scGameSettingInfo.shValues["checkhostmap"] = "1";
			try { File.Delete(Path.Combine(d, "dev.cfg")); c = new DevCfg(); c.init2(); }
			finally { scGameSettingInfo.shValues["checkhostmap"] = keep; }
			Assert.True(c.checkhostmap);
			// A GameSetting.txt in the data folder comes before Resources/Text/GameSetting.
			IniFile f = new IniFile();
			// With no GameSetting.txt in the temp folder, Load finds the Resources copy.
			Assert.True(f.Load("GameSetting"));
			Assert.Equal("Purchase_g_k.csv", f.Get("paymodule"));
			// The file replaces the whole set: paymodule, absent from it, reads as "", and url
			// keeps everything after the first '='.
			File.WriteAllText(Path.Combine(d, "GameSetting.txt"), "version=9\nurl=a=b\n");
			Assert.True(f.Load("GameSetting"));
			Assert.Equal(("9", "a=b", ""), (f.Get("version"), f.Get("url"), f.Get("paymodule")));
			Assert.False(f.Load("NoSuchFile"));
			// GameInfo.csv overrides GameSetting.csv.
			Hashtable fis = scPackageSystem.fis, sh = scGameSettingInfo.shValues;
			scPackageSystem.fis = new Hashtable();
			scGameSettingInfo.shValues = new Hashtable();
			try {
				foreach (string n in new[] { "GameSetting", "GameInfo" })
				{
					// Each file sets its own key to 1 and Notice to its own name, so the Notice
					// read back shows which file came last.
					byte[] b = Encoding.UTF8.GetBytes("\n\n\n\n\n\n" + n + ",1\nNotice," + n + "\n");
					// The sha1 is taken over the plain bytes; after init, fi.path is where Sbz
					// writes the packed copy.
					scPackageSystem.FileInfo fi = new scPackageSystem.FileInfo { sha1 = scPackageSystem.GitSha1(b), file = "src/" + n + ".csv" };
					fi.init();
					Sbz(fi.path, b);
					scPackageSystem.fis[fi.file] = fi;
				}
				scGameSettingInfo.init2();
				Assert.Equal(("1", "1", "GameInfo"), (scGameSettingInfo.GetS("GameSetting"), scGameSettingInfo.GetS("GameInfo"), scGameSettingInfo.GetS("Notice")));
			} finally { scPackageSystem.fis = fis; scGameSettingInfo.shValues = sh; }
		});
		Assert.Equal("50", scGameSettingInfo.GetS("DinoLimitLevel"));
		Assert.Equal("Purchase_g_k.csv", scGameSettingInfo.GetS("paymodule"));
	}

	/// <summary>
	/// Writes b in the packed form the package cache keeps: one extra leading byte, left zero here,
	/// then the data, with the whole buffer run through sUtility.Encript in place.
	/// </summary>
	static void Sbz(string path, byte[] b)
	{
		byte[] r = new byte[b.Length + 1];
		b.CopyTo(r, 1);
		sUtility.Encript(r);
		File.WriteAllBytes(path, r);
	}

	[Fact]
	public void PackageCachesFilesBySha1AndRefetchesAWrongCopy()
	{
		Booted.Boot();
		Hashtable keep = scPackageSystem.fis;
		try { InTemp(d => {
			scPackageSystem.fis = new Hashtable();
			// Seeding with the configured version fills fis, the table GetFileInfo reads from.
			scPackageSystem.SetSeed(g.DevCfg.version);
			byte[] csv = File.ReadAllBytes(Path.Combine(Booted.Data, "tables", "DinoDoc.csv"));
			scPackageSystem.FileInfo fi = scPackageSystem.GetFileInfo("DinoDoc.csv");
			// The cached copy is named by the sha1 inside the data folder.
			Assert.Equal((scPackageSystem.GitSha1(csv), csv.Length, Path.Combine(d, fi.sha1)), (fi.sha1, fi.size, fi.path));
			Assert.Null(scPackageSystem.GetFileInfo("NoSuch.csv"));
			Assert.Equal(csv, ((MemoryStream)scPackageSystem.OpenStreamSync("DinoDoc.csv")).ToArray());
			Assert.True(File.Exists(fi.path));
			// A second seed and read take the cached copies: nothing is written again.
			DateTime old = new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			// Backdating every file and checking the times again afterwards shows that the second
			// seed and read rewrote nothing.
			foreach (string f in Directory.GetFiles(d)) File.SetLastWriteTimeUtc(f, old);
			scPackageSystem.SetSeed(g.DevCfg.version);
			Assert.Equal(csv, ((MemoryStream)scPackageSystem.OpenStreamSync("DinoDoc.csv")).ToArray());
			foreach (string f in Directory.GetFiles(d)) Assert.Equal(old, File.GetLastWriteTimeUtc(f));
			// A cached copy of other content fails the hash and is fetched again.
			Sbz(fi.path, Encoding.UTF8.GetBytes("stale"));
			Assert.Equal(csv, ((MemoryStream)scPackageSystem.OpenStreamSync("DinoDoc.csv")).ToArray());
			Assert.Equal(csv, scPackageSystem.UnpackSBZ(File.ReadAllBytes(fi.path)));
			// Textures: fetched raw, cached by sha1, handed to every waiting callback.
			byte[] png = File.ReadAllBytes(Path.Combine(Booted.Data, "tables", "img", "dino", "ptera5.png"));
			List<int> got = new List<int>();
			((Hashtable)typeof(scPackageSystem).GetField("TextureCache", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Remove(scPackageSystem.GitSha1(png));
			Action<UnityScript.Lang.Array, Texture2D, int> cb = (a, t, n) => { Assert.NotNull(t); got.Add(n); };
			// Two loads start before either one ends. Each callback gets a texture and the byte
			// count, and the file is cached under its sha1.
			scPackageSystem.LoadTexture("img/dino/ptera5.png", new ArgCallback(new UnityScript.Lang.Array(), cb));
			scPackageSystem.LoadTexture("img/dino/ptera5.png", new ArgCallback(new UnityScript.Lang.Array(), cb));
			Booted.Until(() => got.Count == 2);
			Assert.Equal(new[] { png.Length, png.Length }, got);
			Assert.Equal(png, File.ReadAllBytes(scPackageSystem.GetFileInfo("img/dino/ptera5.png").path));
		}); } finally { scPackageSystem.fis = keep; }
	}

	[Fact]
	public void TablesAndKoreanEnglishLanguage()
	{
		Booted.Boot();
		// StrKey.table maps names to numbers and numbers back to names.
		Assert.Equal(1L, StrKey.table["iParkId"]);
		Assert.Equal("iItemId", StrKey.table[2L]);
		cArrangeObjectInfo rex = scDataTable.GetArrangeObjectInfo(1000);
		string sLang = scDataTable.sLang, name = rex.sLocalName;
		IniFile keep = scDataTable.InitLang;
		scDataTable.InitLang = new IniFile();
		Assert.Equal("Yes", scMultiLanguage.GetV("yes"));
		InTemp(d => {
			// init_Kor switches sLang and the strings, and rex's name follows. It also writes
			// lang=kor to a "lang" file in the temp folder.
			scMultiLanguage.init_Kor();
			Assert.Equal(("kor", "예"), (scDataTable.sLang, scMultiLanguage.GetV("yes")));
			Assert.Equal(scMultiLanguage.GetV("dino_sLocalName_1000"), rex.sLocalName);
			IniFile f = new IniFile();
			Assert.True(f.Load("lang"));
			Assert.Equal("kor", f.Get("lang"));
			scMultiLanguage.init_Eng();
			Assert.Equal(("eng", "Yes"), (scDataTable.sLang, scMultiLanguage.GetV("yes")));
			Assert.Equal(scMultiLanguage.GetV("dino_sLocalName_1000"), rex.sLocalName);
			Assert.True(f.Load("lang"));
			Assert.Equal("eng", f.Get("lang"));
		});
		// Restoring sLang and InitLang alone is enough for rex's name to read as it did before.
		scDataTable.sLang = sLang;
		scDataTable.InitLang = keep;
		Assert.Equal(name, rex.sLocalName);
	}

	static PopupManager Popups() { return (PopupManager)GameObject.Find("HUDManager").GetComponent("PopupManager"); }

	/// <summary>
	/// Counts the map nodes that hold an object. The count taken before the disconnect must match
	/// after the park reloads.
	/// </summary>
	static int Used() { return System.Linq.Enumerable.Count(scGameModel.acNodes, n => n.iArrangeIndex != -1); }

	static string Label(PopupManager p) { return ((SpriteText)p.PopupConform.FindChild("CLabel").GetComponent("SpriteText")).Text; }

	/// <summary>
	/// Records each event call's first argument, or null when the call has none.
	/// </summary>
	class Rec : Boo.Lang.ICallable
	{
		public List<object> got = new List<object>();
		public object Call(object[] a) { got.Add(a.Length > 0 ? a[0] : null); return null; }
	}

	[Fact]
	public void DisconnectConnectFailAndKickReachThePopupsAndLoginAgain()
	{
		Booted.Boot();
		PopupManager p = Popups();
		DevCfg dev = g.DevCfg;
		GameCfg cfg = g.GameCfg;
		long park = sGameDB.mydb.park.iParkId;
		int used = Used();
		Rec kicks = new Rec();
		try {
			// The channel server drops the connection: DISCONNECT and the disconnect notice.
			foreach (TcpClient c in ((List<TcpClient>)typeof(Server).GetField("cs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).ToArray())
				if (((IPEndPoint)c.Client.LocalEndPoint).Port == Server.ChannelPort) c.Close();
			Booted.Until(() => sGameNet.LoginState == GameLoginState.DISCONNECT);
			Assert.True(p.bConnect2);
			Assert.True(p.PopupConform.gameObject.active);
			Assert.Equal(scMultiLanguage.GetV("connectmgr3") + "\n" + scMultiLanguage.GetV("connectmgr2"), Label(p));
			// Its Yes retries; with nothing on the session port the retry fails: DISCONNECT and the connect-fail notice.
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			// g.DevCfg keeps the settings read from the temp dev.cfg after InTemp restores the
			// data path.
			InTemp(d => { g.DevCfg = new DevCfg(); g.DevCfg.init2(); }, "dev.cfg", "serverport=" + port + "\nresourceurl=" + Server.ResourceUrl + "\n");
			p.SetInvokePopupConformYesBtn();
			// Yes clears bConnect2 at once; bConnect1 is set once the retry has failed.
			Assert.False(p.bConnect2);
			Booted.Until(() => p.bConnect1);
			Assert.Equal(GameLoginState.DISCONNECT, sGameNet.LoginState);
			Assert.Equal(scMultiLanguage.GetV("connectmgr1") + "\n" + scMultiLanguage.GetV("connectmgr2"), Label(p));
			// Its Yes retries on the right port with a wrong password: the session server kicks.
			g.DevCfg = dev;
			// The real player id with a wrong password.
			InTemp(d => g.GameCfg = new GameCfg(), "game.cfg", "ui=[\"" + cfg.id + "\",\"wrong\"]\n");
			sGameEvent.onServerKick.add(kicks);
			p.SetInvokePopupConformYesBtn();
			Booted.Until(() => sGameNet.LoginState == GameLoginState.KICK);
			sGameEvent.onServerKick.remove(kicks);
			// The kick event carries the server's reason as its only argument.
			Assert.Equal(new object[] { "login refused" }, kicks.got);
			// The kicked session closes quietly: no disconnect notice.
			Booted.Frames(10);
			Assert.Equal(GameLoginState.KICK, sGameNet.LoginState);
			Assert.False(p.bConnect3 || p.bConnect2 || p.PopupConform.gameObject.active);
		} finally {
			g.DevCfg = dev;
			g.GameCfg = cfg;
			// Closes any open notice and clears the connect flags, so the new start begins without
			// them.
			if (p.PopupConform.gameObject.active) p.SetInvokePopupConformNoBtn();
			p.bConnect1 = p.bConnect2 = false;
			// A new start logs in again and reloads the same park.
			Rec loads = new Rec();
			sGameEvent.onParkLoad.add(loads);
			// Waits for the park load event, not just for the login state.
			sGameNet.Start();
			Booted.Until(() => loads.got.Count > 0);
			sGameEvent.onParkLoad.remove(loads);
			Booted.Frames(5);
		}
		Assert.Equal((GameLoginState.READY, park), (sGameNet.LoginState, sGameDB.mydb.park.iParkId));
		Assert.False(p.PopupConform.gameObject.active);
		Assert.Equal(used, Used());
	}

	[Fact]
	public void LogGoesToLogTxt()
	{
		Booted.Boot();
		// Reads the private writer of sLog2 to find which file the log goes to.
		string path = ((FileStream)((StreamWriter)typeof(caltetix.Utility.sLog2).GetField("logw", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).BaseStream).Name;
		Assert.Equal("log.txt", Path.GetFileName(path));
		// A fresh mark keeps lines from earlier runs or other tests from matching.
		string mark = Guid.NewGuid().ToString("N");
		sLog.writeln("w" + mark, 1, null);
		caltetix.Utility.sLog2.wrnln("n" + mark, 2L);
		sLog.debugtext("d" + mark);
		string[] lines = File.ReadAllText(path).Split('\n');
		// writeln writes ":log:" with its arguments tab-separated and null as <nil>. wrnln writes
		// ":wrn:". debugtext writes ":err:" and also shows the text on the HUD debug label.
		Assert.Contains(lines, x => x.EndsWith(":log: \tw" + mark + "\t1\t<nil>"));
		Assert.Contains(lines, x => x.EndsWith(":wrn: \tn" + mark + "\t2"));
		Assert.Contains(lines, x => x.EndsWith(":err: \td" + mark));
		Assert.Equal("d" + mark, ((SpriteText)((HUDScript)GameObject.Find("HUDManager").GetComponent("HUDScript")).GetHUD().FindChild("HUDDebugLabel").GetComponent("SpriteText")).Text);
	}
}
