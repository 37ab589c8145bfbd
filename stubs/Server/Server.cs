// Stand-in for the game's servers on 127.0.0.1: session server (login -> GoChannel), channel server (Park.cs)
// and the resource server (HTTP: seed/<version>, obj/<sha1>). Start is for tests; Main for the command line.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class Server
{
	static readonly List<TcpClient> cs = new List<TcpClient>();
	static readonly Dictionary<string, byte[]> objs = new Dictionary<string, byte[]>();
	static byte[] seed;
	public static int SessionPort, ChannelPort, ResourcePort;

	public static string ResourceUrl { get { return "http://127.0.0.1:" + ResourcePort + "/"; } }

	public static void Main(string[] args)
	{
		string data = null;
		int se = 19000, res = 19080, ch = 0;
		for (int i = 0; i + 1 < args.Length; i += 2)
			switch (args[i])
			{
				case "--data": data = args[i + 1]; break;
				case "--session-port": se = int.Parse(args[i + 1]); break;
				case "--resource-port": res = int.Parse(args[i + 1]); break;
				case "--channel-port": ch = int.Parse(args[i + 1]); break;
			}
		Start(data, se, res, ch);
		Console.WriteLine("session 127.0.0.1:" + SessionPort + " channel 127.0.0.1:" + ChannelPort + " resource " + ResourceUrl);
		Thread.Sleep(Timeout.Infinite);
	}

	// Binds the three servers (port 0 = any free one).
	public static void Start(string data, int sessionPort, int resourcePort, int channelPort = 0)
	{
		if (data == null)
			for (string d = Directory.GetCurrentDirectory(); d != null && data == null; d = Path.GetDirectoryName(d))
				if (Directory.Exists(Path.Combine(d, "data", "tables"))) data = Path.Combine(d, "data");
		data = Path.GetFullPath(data ?? "data");
		Pack(data);
		Park.Load(Path.Combine(data, "tables"));
		ResourcePort = Listen(resourcePort, Http);
		ChannelPort = Listen(channelPort, c => { Conn k = new Conn(c); k.Handshake(); new Park.Channel(k).Run(); });
		SessionPort = Listen(sessionPort, Session);
	}

	static int Listen(int port, Action<TcpClient> run)
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, port);
		l.Start();
		new Thread(() =>
		{
			try
			{
				while (true)
				{
					TcpClient c = l.AcceptTcpClient();
					lock (cs) cs.Add(c);
					new Thread(() =>
					{
						try { run(c); }
						catch (Exception e) { if (!(e is IOException || e is ObjectDisposedException)) Console.WriteLine("error " + e); }
						finally { c.Close(); lock (cs) cs.Remove(c); }
					}) { IsBackground = true }.Start();
				}
			}
			catch (Exception) { }
		}) { IsBackground = true }.Start();
		return ((IPEndPoint)l.LocalEndpoint).Port;
	}

	// Login(id, pw, uid, version) -> GoChannel, or Kick for a known id with another password; then wait for the close.
	static void Session(TcpClient c)
	{
		Conn k = new Conn(c);
		k.Handshake();
		object[] m = k.Recv();
		Console.WriteLine("session " + m[0] + " " + (m.Length > 1 ? m[1] : ""));
		if ("Login" != (string)m[0] || !Park.Account((string)m[1], (string)m[2]))
			k.Msg("Kick", "login refused");
		else
			k.Msg("GoChannel", "127.0.0.1", (long)ChannelPort, Guid.NewGuid().ToString("N"), "127.0.0.1", (long)ChannelPort, ResourceUrl + "facebook");
		while (true) k.Recv();
	}

	// Tables are SBZ, textures (.png/.jpg) raw; each file is listed in the manifest as sha1,size,src/<name>.
	static void Pack(string data)
	{
		StringBuilder man = new StringBuilder();
		string root = Path.Combine(data, "tables");
		foreach (string f in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
		{
			string name = Path.GetRelativePath(root, f).Replace('\\', '/');
			byte[] b = File.ReadAllBytes(f);
			string sha1 = scPackageSystem.GitSha1(b);
			objs[sha1] = name.EndsWith(".png") || name.EndsWith(".jpg") ? b : Sbz(b);
			man.Append(sha1 + "," + b.Length + ",src/" + name + "\n");
		}
		byte[] mb = Encoding.UTF8.GetBytes(man.ToString());
		string ms = scPackageSystem.GitSha1(mb);
		objs[ms] = Sbz(mb);
		seed = Sbz(Encoding.UTF8.GetBytes(ms + "\n"));
	}

	static byte[] Sbz(byte[] b)
	{
		MemoryStream o = new MemoryStream();
		o.WriteByte(1);
		o.Write(BitConverter.GetBytes((uint)b.Length));
		using (ZLibStream z = new ZLibStream(o, CompressionLevel.Optimal, true)) z.Write(b);
		byte[] r = o.ToArray();
		sUtility.Encript(r);
		return r;
	}

	static void Http(TcpClient c)
	{
		NetworkStream s = c.GetStream();
		StreamReader r = new StreamReader(s);
		string[] line = (r.ReadLine() ?? "").Split(' ');
		while (!string.IsNullOrEmpty(r.ReadLine())) { }
		string path = line.Length > 1 ? Uri.UnescapeDataString(line[1].TrimStart('/')) : "";
		byte[] body = null;
		if (path.StartsWith("seed/")) body = seed;
		else if (path.StartsWith("obj/")) objs.TryGetValue(path.Substring(4), out body);
		Console.WriteLine("resource " + path + (body == null ? " 404" : ""));
		s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + (body == null ? "404 Not Found" : "200 OK") + "\r\nContent-Type: application/octet-stream\r\nContent-Length: "
			+ (body == null ? 0 : body.Length) + "\r\nConnection: close\r\n\r\n"));
		if (body != null) s.Write(body);
	}
}
