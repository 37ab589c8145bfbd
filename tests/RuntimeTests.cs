// Tests of the runtime classes: game.cfg, network frames, sTimer, EventMulticaster.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using Boo.Lang;
using Xunit;

public class RuntimeTests
{
	/// <summary>
	/// Points EngineHost.DataPath at a new temp folder, so the files the code under test writes
	/// land there and not in the booted game's folder; the caller puts the old path back.
	/// </summary>
	static void NewDataPath()
	{
		UnityEngine.EngineHost.DataPath = Directory.CreateTempSubdirectory().FullName;
	}

	// The sending connector's socket: hands each send to the receiving connector as the socket would.
	class Wire : SimpleSocket, NetConnector.Handler
	{
		/// <summary>
		/// The receiving connector; each Send hands it the sent bytes at once.
		/// </summary>
		public NetConnector rx;
		public int flags;
		public string fn;
		public UnityScript.Lang.Array a;
		public Wire() : base(null) { }
		public override void Send(byte[] b, int o, int l)
		{
			byte[] d = new byte[l];
			Buffer.BlockCopy(b, o, d, 0, l);
			rx.OnReceive(this, d);
			// Reads the low two bits of the first byte of the frame just appended to rx's buffer
			// (used - l is where it starts). In the checks below, bit 1 follows RSACall and bit 0
			// is set for the longer payloads.
			flags = rx.netbuf.buf[rx.netbuf.used - l] & 3;
		}
		public void OnConnectFail(NetConnector c) { }
		public void OnStarted(NetConnector c) { }
		public void OnStopped(NetConnector c) { }
		/// <summary>
		/// Records the call name and arguments rx decoded, for Check to compare.
		/// </summary>
		public void OnReceived(NetConnector c, string fn, UnityScript.Lang.Array a) { this.fn = fn; this.a = a; }
	}

	[Fact]
	public void CallFramesReadBackPlainZlibRsa()
	{
		// The booted game of the other tests keeps its settings.
		string keep = UnityEngine.EngineHost.DataPath;
		IniFile f = scGameSettingInfo.f;
		DevCfg dev = g.DevCfg;
		GameCfg cfg = g.GameCfg;
		NewDataPath();
		scGameSettingInfo.f = new IniFile();
		g.DevCfg = new DevCfg();
		g.GameCfg = new GameCfg();
		try {
		Wire w = new Wire();
		// Both connectors share w as their handler, so calls decoded by rx land in w.fn and w.a;
		// tx.ss = w routes tx's sends through Wire.Send.
		NetConnector tx = new NetConnector(w), rx = new NetConnector(w);
		tx.ss = w;
		w.rx = rx;
		rx.stage = 2;
		// The same seed on tx's send state and rx's receive state keeps the two ends in step,
		// frame after frame.
		tx.senc.init(12345);
		rx.renc.init(12345);
		// rx holds the private key and tx only the public parameters (ExportParameters(false)), so
		// only rx can read an RSACall frame.
		RSACryptoServiceProvider key = new RSACryptoServiceProvider(1024);
		rx.srsa = key;
		tx.rrsa.ImportParameters(key.ExportParameters(false));
		// Sends args by RSACall when bit 1 of flags is set, else by Call, then checks the frame's
		// bits, the call name and the decoded arguments.
		void Check(int flags, UnityScript.Lang.Array args, params object[] back)
		{
			w.fn = null;
			if ((flags & 2) != 0) tx.RSACall(args); else tx.Call(args);
			Assert.Equal(flags, w.flags);
			Assert.Equal(args[0], w.fn);
			Assert.Equal(back, (object[])w.a.ToBuiltin(typeof(object)));
		}
		// The ints 5 and 20 read back as longs 5L and 20L.
		Check(0, new UnityScript.Lang.Array("SyncTime", 5, 20, -130000000000000L), 5L, 20L, -130000000000000L);
		UnityScript.Lang.Array act = new UnityScript.Lang.Array("Say", new string('a', 200), new Hashtable { { "iTypeId", 3L } }, true, null);
		Check(1, new UnityScript.Lang.Array("Action", act), act);
		byte[] bin = new byte[300];
		new Random(1).NextBytes(bin);
		Check(2, new UnityScript.Lang.Array("Login", "아이디", bin), "아이디", bin);
		Check(3, new UnityScript.Lang.Array("Purchase", new string('b', 400)), new string('b', 400));
		} finally { UnityEngine.EngineHost.DataPath = keep; scGameSettingInfo.f = f; g.DevCfg = dev; g.GameCfg = cfg; }
	}

	[Fact]
	public void TimerRunsDelayedCallbackOnDispatchAfterItsTime()
	{
		int runs = 0;
		object bound = null;
		// The bound array's first item, this, reaches the callback as args[0].
		sTimer.SetDelay(300, new ArgCallback(new UnityScript.Lang.Array(this), delegate (UnityScript.Lang.Array args) { bound = args[0]; runs++; }));
		sTimer.Dispatch();
		// The first Dispatch ran before the 300 ms had passed; after the sleep, two more Dispatch
		// calls run the callback exactly once.
		Thread.Sleep(350);
		Assert.Equal(0, runs);
		sTimer.Dispatch();
		sTimer.Dispatch();
		Assert.Equal(1, runs);
		Assert.Same(this, bound);
	}

	class Rec : ICallable
	{
		public List<string> log;
		public string tag;
		public object Call(object[] args) { log.Add(tag + string.Join(",", args)); return null; }
	}

	int[] battle;
	void OnBattle(int my, int your, int cnt, int win) { battle = new[] { my, your, cnt, win }; }

	[Fact]
	public void MulticasterAddRemoveInvoke()
	{
		List<string> log = new List<string>();
		Rec f = new Rec { log = log, tag = "f" }, h = new Rec { log = log, tag = "h" };
		EventMulticaster m = new EventMulticaster("test");
		// f is added twice and h is added wrapped in FunctionCallback. The first invoke logs f, h,
		// f; after remove(f), the log reads h2 then f2, so the first f was the one taken out.
		m.add(f);
		m.add(new FunctionCallback(h));
		m.add(f);
		m.invoke(1L, "x");
		m.remove(f);
		m.invoke(2L);
		Assert.Equal(new[] { "f1,x", "h1,x", "f1,x", "h2", "f2" }, log);

		EventMulticaster b = new EventMulticaster("onBattle");
		// The method is called with longs and receives them as ints.
		b += OnBattle;
		b.invoke(7L, 8L, 3L, 1L);
		Assert.Equal(new[] { 7, 8, 3, 1 }, battle);
	}
}
