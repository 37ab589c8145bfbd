/*
 * Loads two config files and runs the top-level game state machine. g.Init builds DevCfg and
 * GameCfg, which read their files in their constructors, and g.Start creates the Stage machine and
 * enters Login, after which g.Update forwards each tick to it. Login subscribes its handlers to
 * sGameEvent channels through CallableHandler, starts the network and moves to InGame when the
 * login state reports READY.
 */
using System;
using caltetix.Utility;

[Serializable]
public class GameCfg : TextConfigFile
{
	private int _ver;

	private string _id;
	private string _pw;
	private System.Security.Cryptography.RSACryptoServiceProvider _rsa;
	private bool _newquest;

	public GameCfg() : base("game.cfg")
	{
		_ver = 1;

		if (Exists()) Load();

		_ver = Get_int("ver", 1);

		object o = GetObject("ui", null);
		if ( ! (o is UnityScript.Lang.Array) ) o = Boo.Lang.Runtime.RuntimeServices.Coerce(o, typeof(UnityScript.Lang.Array));

		UnityScript.Lang.Array a = (UnityScript.Lang.Array)o;
		// With no stored pair, a new uid is taken and its hash becomes the password; the pair is
		// stored under "ui" and then read back below like a loaded one.
		if (null == a)
		{
			_id = sUtility.uid;
			// id reads _id, so this must follow the line above.
			_pw = sUtility.ComputHashString(id);
			a = new UnityScript.Lang.Array(_id, _pw);
			SetObject("ui", a);
		}

		_id = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(a[0], typeof(string));
		_pw = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(a[1], typeof(string));

		object s = GetObject("rsakey", null);
		if ( ! (s is string) ) s = Boo.Lang.Runtime.RuntimeServices.Coerce(s, typeof(string));
		string k = (string)s;
		// With no stored key, a new 1024-bit key pair is generated and stored as XML including its
		// private parameters, so a later load can rebuild the same key with FromXmlString.
		if (null == k)
		{
			_rsa = new System.Security.Cryptography.RSACryptoServiceProvider(1024);
			k = _rsa.ToXmlString(true);
			SetObject("rsakey", k);
		}
		else
		{
			try
			{
				_rsa = new System.Security.Cryptography.RSACryptoServiceProvider();
				_rsa.FromXmlString(k);
			}
			catch (Exception)
			{
				// If FromXmlString rejects the stored text, the entry is cleared, and _rsa keeps
				// the provider made above, whose key did not come from k.
				Set("rsakey", null);
			}
		}


		_newquest  = Get_boolean("newquest", true);

	}

	public virtual int ver { get { return _ver; } }
	public virtual string id { get { return _id; } }
	public virtual string pw { get { return _pw; } }
	public virtual System.Security.Cryptography.RSACryptoServiceProvider rsa { get { return _rsa; } }
	public virtual bool newquest {
		get { return _newquest; }
		// The file data is written only when the value actually changes.
		set { if (_newquest != value) { _newquest = value; Set("newquest", value); } }
	}
}

[Serializable]
public class DevCfg : TextConfigFile
{
	private string _version;
	private string _serverhost;
	private int _serverport;
	private string _resourceurl;
	private bool _checkhostmap;
	private bool _netlog;
	/// <summary>
	/// Reads only netlog, resourceurl and version here; netlog defaults to false and the other two
	/// fall back to scGameSettingInfo.GetP values. The server fields stay empty or zero until init2
	/// runs.
	/// </summary>
	public DevCfg() : base("dev.cfg")
	{
		_version = string.Empty;
		_serverhost = string.Empty;
		_resourceurl = string.Empty;
		if (Exists()) Load();

		_netlog = Get_boolean("netlog", _netlog);
		_resourceurl = Get_String("resourceurl", scGameSettingInfo.GetP("resourceurl"));
		_version = Get_String("version", scGameSettingInfo.GetP("version"));


	}
	public virtual void init2(){
		_serverhost = Get_String("serverhost", scGameSettingInfo.GetS("serverhost"));
		// The default is parsed before Get_int runs, so a non-numeric serverport setting throws
		// even when dev.cfg holds its own value.
		_serverport = Get_int("serverport", int.Parse(scGameSettingInfo.GetS("serverport")));
		// Defaults to true only when the game setting equals the string "1".
		_checkhostmap = Get_boolean("checkhostmap", Boo.Lang.Runtime.RuntimeServices.EqualityOperator(scGameSettingInfo.GetS("checkhostmap"), "1"));
	}

	public virtual string version { get { return _version; } }
	public virtual string serverhost { get { return _serverhost; } }
	public virtual int serverport { get { return _serverport; } }
	public virtual string resourceurl { get { return _resourceurl; } }
	public virtual bool checkhostmap { get { return _checkhostmap; } }
	public virtual bool netlog { get { return _netlog; } }
}

[Serializable]
public static class g
{
	public static DevCfg DevCfg;
	public static GameCfg GameCfg;

	private static Stage _stage;
	/// <summary>
	/// Must run before anything reads g.DevCfg or g.GameCfg, which are null until then.
	/// </summary>
	public static void Init()
	{
		DevCfg = new DevCfg();
		GameCfg = new GameCfg();
	}
	public static void Start()
	{
		_stage = new Stage();
		stage = new Stage.Login();
	}
	public static void Update()
	{
		if (null == _stage) return;

		_stage.Update();
	}
	/// <summary>
	/// Gets or replaces the machine's current state; before Start, _stage is null and either
	/// accessor throws NullReferenceException.
	/// </summary>
	public static Stage.State stage
	{
		get { return (Stage.State)_stage.state; }
		set { _stage.state = value; }
	}
}

/// <summary>
/// Wraps a typed delegate so it can be used as a Boo ICallable on event channels; the arguments
/// are coerced to its parameter types, as the network hands on longs for int parameters.
/// </summary>
internal sealed class CallableHandler : Boo.Lang.ICallable
{
	private readonly Delegate _handler;

	public CallableHandler(Delegate handler) { _handler = handler; }

	public object Call(object[] args) { return ArgCallback.Call(_handler, args); }

	public override bool Equals(object obj)
	{
		CallableHandler other = obj as CallableHandler;
		// Two wrappers are equal when their delegates are, meaning the same method on the same
		// target, so Leave can remove a handler with a fresh wrapper built like the one Enter
		// added.
		return other != null && object.Equals(_handler, other._handler);
	}

	public override int GetHashCode() { return _handler == null ? 0 : _handler.GetHashCode(); }
}

[Serializable]
public class Stage : FSM
{
	[Serializable]
	public class State : FSM._State {
	}
	[Serializable]
	public class Login : State
	{
		public override void Enter()
		{
			// Subscribing comes before sGameNet.Start, so the handlers are already in place for
			// events raised once the network starts.
			sGameEvent.onLoginState.add(new CallableHandler(new Action<GameLoginState>(onLoginState)));
			sGameEvent.onServerConnectFail.add(new CallableHandler(new Action<object>(onServerConnectFail)));
			sGameEvent.onServerDisconnect.add(new CallableHandler(new Action<object>(onServerDisconnect)));
			sGameEvent.onServerKick.add(new CallableHandler(new Action<object>(onServerKick)));

			sGameNet.Start();
		}
		public override void Leave() { sGameEvent.onLoginState.remove(new CallableHandler(new Action<GameLoginState>(onLoginState))); }

		public virtual void onLoginState(GameLoginState ns)
		{
			switch (ns)
			{
			case GameLoginState.LOGIN : break;
			// READY is the only case that acts, replacing the stage's state with InGame.
			case GameLoginState.READY : g.stage = new InGame(); break;
			case GameLoginState.KICK : break;
			case GameLoginState.DISCONNECT :
				break;
			}
		}
		/// <summary>
		/// Each of the three server handlers only writes a debug line with the event's argument.
		/// </summary>
		public virtual void onServerConnectFail(object type)
		{
			sLog2.dbgln(new object[] { "server connect fail", type });
		}
		public virtual void onServerDisconnect(object type)
		{
			sLog2.dbgln(new object[] { "server disconnect", type });
		}
		public virtual void onServerKick(object reasion)
		{
			sLog2.dbgln(new object[] { "server kick", reasion });
		}


		public override void Update()
		{
		}
	}
	[Serializable]
	public class InGame : State
	{
		public override void Enter()
		{
		}
		public override void Leave()
		{
		}
		public override void Update()
		{
		}
	}
}
