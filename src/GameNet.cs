/*
 * Static two-stage client connection with one shared handler per stage. Start connects the session
 * handler, whose RSA Login reply "GoChannel" stops it and starts the channel handler with the same
 * id and password. The channel runs a SyncTime exchange, then logs in, and on "Ready" requests the
 * park, whose data goes to sGameDB. Incoming messages reach "on"+name methods by reflection, and
 * LoginState changes raise sGameEvent.onLoginState. NetCall, RSACall and the Action helpers always
 * go through the channel.
 */
using System;
using System.Collections;
using System.Reflection;
using caltetix.Utility;
using UnityEngine;

[Serializable]
static public class sGameNet
{
    /// <summary>
    /// Shortest accepted sync round trip in ms, with the local (ltime) and server (rtime) clocks
    /// captured at that sample.
    /// </summary>
    static public long syncdt = 0;
    static public long ltime = 0;
    static public long rtime = 0;
    static public object serverhost;

    static private GameLoginState _LoginState = GameLoginState.DISCONNECT;
    static public GameLoginState LoginState {
        get { return _LoginState; }
        set {
            // The event fires only on a real change, and the assignment inside the argument
            // updates the field before listeners run.
            if (_LoginState != value)
                sGameEvent.onLoginState.invoke(_LoginState = value);
        }
    }

    static public long LocalMilli() {
        return sUtility.Milli();
    }

    static public long RemoteMilli() {
        long now = LocalMilli();

        // While rtime is 0 the local clock is returned; otherwise local time elapsed since the
        // sync is added to the server time, e.g. ltime 1000, rtime 50000, now 1300 gives 50300.
        return (int)rtime != 0 ? now - ltime + rtime : now;
    }

    static public void Start()
    {
        var ih = g.DevCfg.serverhost;
        var ip = g.DevCfg.serverport;
        var id = g.GameCfg.id;
        var pw = g.GameCfg.pw;

        // The key is "d." plus the login id. A missing or empty entry keeps the DevCfg host, and
        // any exception is logged so the default host is still used.
        if (g.DevCfg.checkhostmap) {
            try {
                Hashtable hm = new Hashtable();
                scPackageSystem.ReadCSVky("HostMap.csv", 6, hm);
                sUtility.DumpField("hostmap", hm);
                serverhost = hm["d." + id];
                ih = !string.IsNullOrEmpty(serverhost as string) ? (string)serverhost : ih;
            } catch (Exception e) {
                sLog2.errln(e);
            }
        }

        se.Start(ih, ip, id, pw);
    }

    static public void Stop()
    {
        // Both handlers mark the stop as intended, so neither raises a disconnect event.
        ch.Stop();
        se.Stop();
    }

    static public void NetCall(UnityScript.Lang.Array args)
    {
        ch.NetCall(args);
    }

    static public void RSACall(UnityScript.Lang.Array args)
    {
        ch.RSACall(args);
    }

    /// <summary>
    /// Actions sends a batch under "Actions", and Action sends one entry; the helpers below each
    /// build a single named Action.
    /// </summary>
    static public void Actions(UnityScript.Lang.Array acts)
    {
        NetCall(new object[] { "Actions", acts });
    }

    static public void Action(UnityScript.Lang.Array act)
    {
        NetCall(new object[] { "Action", act });
    }

    static public void SetMoney(long money, long snowm)
    {
        Action(new object[] { "SetMoney", money, snowm });
    }

    static public void LevelUp()
    {
        Action(new object[] { "LevelUp" });
    }

    static public void ClearItem()
    {
        Action(new object[] { "ClearItem" });
    }

    static public void ParkDelete()
    {
        Action(new object[] { "ParkDelete" });
    }

    [Serializable]
    class HandlerBase : NetConnector.Handler
    {
        [Serializable]
        public enum State
        {
            NONE, CONNECTING, CONNECTED, CLOSING, CLOSED
        }

        public string name;
        public State st = State.NONE;

        public NetConnector nc;
        public bool safedis = false;

        public HandlerBase(object name) { this.name = name as string; }

        /// <summary>
        /// Accepts a UnityScript Array or any .NET array; any other value yields null.
        /// </summary>
        protected static UnityScript.Lang.Array AsArray(object a)
        {
            UnityScript.Lang.Array arr = a as UnityScript.Lang.Array;
            if (arr == null && a is System.Array)
                arr = (System.Array)a;
            return arr;
        }

        public virtual void NetCall(object a) { nc.Call(AsArray(a)); }

        /// <summary>
        /// Converts the arguments to object[] and calls a method by name on the runtime type, e.g.
        /// fn "Ready" with [7] calls onReady(7); the name and argument list must match a method of
        /// the handler.
        /// </summary>
        public virtual void NetInvoke(object fn, object a)
        {
            object[] args = a as object[];
            if (args == null && a is UnityScript.Lang.Array)
                args = (object[])((UnityScript.Lang.Array)a).ToBuiltin(typeof(object));
            GetType().InvokeMember("on" + fn, BindingFlags.InvokeMethod, null, this, args);
        }

        public virtual void RSACall(object a) { nc.RSACall(AsArray(a)); }

        public virtual void Start(string ip, int port)
        {
            sLog2.dbgln("Connect", name, ip, port);

            // A new connector is made on each start, and safedis is cleared so a later drop counts
            // as unexpected.
            nc = new NetConnector(this);
            st = State.CONNECTING;
            safedis = false;
            nc.Start(ip, port);
        }

        public virtual void Stop()
        {
            st = State.CLOSING;
            // Flags the coming OnStopped as intended so subclasses skip their disconnect event.
            safedis = true;
            if (nc != null)
                nc.Stop();
        }

        public virtual void OnConnectFail(NetConnector c) {
            sLog.writeln(name, "connectfail");
        }

        public virtual void OnStarted(NetConnector c) {
            sLog.writeln(name, "started", c);
            st = State.CONNECTED;
        }

        public virtual void OnStopped(NetConnector c) {
            sLog.writeln(name, "stopped", c);
            st = State.CLOSED;
            // Dropping the connector means NetCall after a stop has no connection to use.
            this.nc = null;
        }

        public virtual void OnReceived(NetConnector c, string fn, UnityScript.Lang.Array a) {
            sLog.writeln(name, "received", c, fn); if (a != null && a.length >0) sLog.writeln(a);
            NetInvoke(fn, a);
        }
    }

    [Serializable]
    class SeHandler : HandlerBase
    {
        public string id;
        public string pw;

        public SeHandler() : base("se") { }

        public virtual void Start(object ip, object port, object id, object pw)
        {
            this.id = id as string;
            this.pw = pw as string;

            // LOGIN is set before connecting, so listeners see it even if the connection then
            // fails.
            LoginState = GameLoginState.LOGIN;
            base.Start(ip as string, Convert.ToInt32(port));
        }

        public virtual void Login()
        {
            // Sends id, password, device uid and client version over the RSA path.
            RSACall(new object[] { "Login", id, pw, sUtility.uid, g.DevCfg.version });
        }

        public virtual void onGoChannel(object host, object port, object sekey, object brhost, object brport, object fburl)
        {
            // The session is stopped first with safedis set, so leaving it raises no disconnect,
            // and the keys are stored before the channel starts.
            Stop();

            sGameDB.sekey	= sekey as string;
            sGameDB.brhost	= brhost;
            sGameDB.brport	= brport;
            sGameDB.fburl	= fburl;

            sGameNet.ch.Start(host, port, id, pw);
        }

        public virtual void onKick(object reason)
        {
            LoginState = GameLoginState.KICK;
            sGameEvent.onServerKick.invoke(reason);
            Stop();
        }

        override public void OnConnectFail(NetConnector c) {
            base.OnConnectFail(c);
            LoginState = GameLoginState.DISCONNECT;
            sGameEvent.onServerConnectFail.invoke("session");
        }

        override public void OnStarted(NetConnector c) {
            base.OnStarted(c);
            // Session login is sent as soon as the socket is up.
            Login();
        }

        override public void OnStopped(NetConnector c) {
            base.OnStopped(c);
            // Only an unexpected close reports DISCONNECT and raises the session disconnect event.
            if (!safedis) {
                LoginState = GameLoginState.DISCONNECT;
                sGameEvent.onServerDisconnect.invoke("session");
            }
        }
    }

    [Serializable]
    class ChHandler : HandlerBase
    {
        public object id;
        public object pw;
        public object seq;

        public ChHandler() : base("ch") { }

        public virtual void Start(object ip, object port, object id, object pw)
        {
            this.id = id;
            this.pw = pw;

            base.Start(ip as string, Convert.ToInt32(port));
        }

        public virtual void Login()
        {
            RSACall(new object[] { "Login", id, pw, g.DevCfg.version });
        }

        public virtual void SetMoney(object money, object snowm)
        {
            NetCall(new object[] { "SetMoney", money, snowm });
        }

        public virtual void ClearItem()
        {
            NetCall(new object[] { "ClearItem" });
        }

        /// <summary>
        /// Each reply spends one try (tcnt) and echoes the client send time as ltime, so dt is the
        /// round trip. A reply with dt of 2000 ms or less spends one needed sample (rcnt), and this
        /// method only stores it when faster than syncdt. The parameters hide the static fields,
        /// hence the sGameNet prefix. Example: from 5 and 20, a reply with dt 120 leaves 4 and 19,
        /// stores 120, and sends SyncTime 4, 19, now.
        /// </summary>
        public virtual void onSyncTime(long rcnt, long tcnt, long ltime, long rtime)
        {
            long now = sUtility.Milli();

            // Reaching zero tries stops the channel and reports it as a disconnect.
            if (--tcnt <= 0) {
                sLog.writeln("synctime error!", tcnt);
                Stop();
                LoginState = GameLoginState.DISCONNECT;
                sGameEvent.onServerDisconnect.invoke("channel");
            }
            else {
                long dt = now - ltime;

                if (dt <= 2000) {
                    --rcnt;
                    if (sGameNet.syncdt == 0 || dt < sGameNet.syncdt) {
                        sGameNet.syncdt = dt;
                        sGameNet.ltime = now;
                        sGameNet.rtime = rtime;
                        sLog.writeln("synctime", sGameNet.syncdt, sGameNet.ltime, sGameNet.rtime);
                    }
                }

                // Five accepted samples end the exchange and send the channel login.
                if (rcnt > 0 && tcnt > 0)
                    NetCall(new object[] { "SyncTime", rcnt, tcnt, now });
                else
                    Login();
            }
        }

        public virtual void onKick(object reason)
        {
            LoginState = GameLoginState.KICK;
            sGameEvent.onServerKick.invoke(reason);
            Stop();
        }

        public virtual void onReady(long iSeq)
        {
            sLog.writeln(name, "onReady", iSeq);

            // READY is set before the park request, and the reply arrives in onParkLoad.
            LoginState = GameLoginState.READY;
            NetCall(new object[] { "ParkLoad" });
        }

        public virtual void onError(string msg)
        {
            sLog.debugtext(name, "onError", msg);
        }

        public virtual void onParkLoad(Hashtable tPark, Hashtable tItems)
        {
            // The own park goes to mydb, while onParkGet and onEvent pass data to sGameDB's own
            // handlers.
            sGameDB.mydb.ParkLoad(tPark, tItems);
        }

        public virtual void onParkGet(Hashtable tPark, Hashtable tItems)
        {
            sGameDB.onParkGet(tPark, tItems);
        }

        public virtual void onEvent(UnityScript.Lang.Array evts)
        {
            sGameDB.onEvent(evts);
        }

        override public void OnConnectFail(NetConnector c) {
            base.OnConnectFail(c);
            LoginState = GameLoginState.DISCONNECT;
            sGameEvent.onServerConnectFail.invoke("channel");
        }

        override public void OnStarted(NetConnector c) {
            base.OnStarted(c);
            // Time sync needs 5 samples within 20 tries, seeded with the local clock.
            NetCall(new object[] { "SyncTime", 5, 20, sUtility.Milli() });
        }

        override public void OnStopped(NetConnector c) {
            base.OnStopped(c);
            if (!safedis) {
                LoginState = GameLoginState.DISCONNECT;
                sGameEvent.onServerDisconnect.invoke("channel");
            }
        }
    }

    /// <summary>
    /// Single shared instances, created with the class and reused for every start and stop.
    /// </summary>
    static SeHandler se = new SeHandler();
    static ChHandler ch = new ChHandler();
}

[Serializable]
public class GameNet : MonoBehaviour
{
    /// <summary>
    /// Empty; all network logic is in sGameNet.
    /// </summary>
    virtual public void Main() { }
}
