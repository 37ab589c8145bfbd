/*
 * Wraps an IPv4 TCP socket using asynchronous Begin/End calls and forwards connect, receive and
 * close events to a SimpleSocket.Handler. Completion callbacks never call the handler directly;
 * they queue closures with sWorker.push, so handler code runs wherever that queue is processed.
 * After a connect, a receive is kept pending, and IssueCheck re-arms itself every second through
 * sTimer until the socket is gone or disconnected. Errors while connecting, sending, receiving or
 * checking are logged and end in Close, which nulls s and queues OnClose; the other methods treat
 * a null s as closed.
 */
using System;
using System.Net.Sockets;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class SimpleSocket
{
    public interface Handler
    {
        void OnConnect(SimpleSocket s);
        void OnClose(SimpleSocket s);
        void OnReceive(SimpleSocket s, byte[] recv);
    }

    public Socket s;
    public SimpleSocket.Handler h;
    /// <summary>
    /// The callback delegates are created once in the constructor and reused for every Begin call.
    /// </summary>
    public AsyncCallback ccb;
    /// <summary>
    /// Shared by every receive, so each chunk is copied out before the next receive is issued.
    /// </summary>
    public byte[] recvbuf;
    public AsyncCallback rcb;
    public AsyncCallback scb;
    public SimpleSocket(SimpleSocket.Handler h)
    {
        this.ccb = new AsyncCallback(this.OnConnect);
        this.recvbuf = new byte[10240];
        this.rcb = new AsyncCallback(this.OnReceive);
        this.scb = new AsyncCallback(this.OnSend);
        this.h = h;
    }
    /// <summary>
    /// One connection per instance at a time: s must be null, meaning never connected or already
    /// closed. If connecting cannot even start, the socket is closed and OnClose is queued.
    /// </summary>
    public virtual void Connect(object ip, object port)
    {
        if ((this.s != null))
            throw new System.Exception("already connected");
        this.s = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
        try
        {
            object host = ip;
            if (!(ip is string))
                host = RuntimeServices.Coerce(host, typeof(string));
            this.IssueConnect((string)host, RuntimeServices.UnboxInt32(port));
        }
        catch (System.Exception e)
        {
            caltetix.Utility.sLog2.wrnln(new object[] { e });
            this.Close();
        }
    }
    /// <summary>
    /// Returns at once when already closed, so OnClose is queued only once for each opened socket.
    /// </summary>
    public virtual void Close()
    {
        if ((null == this.s))
            return;
        try
        {
            this.s.Close();
        }
        catch (System.Exception e)
        {
            caltetix.Utility.sLog2.wrnln(new object[] { e });
        }
        // s is cleared before OnClose is queued, so receive and check callbacks still in flight
        // see null and stop.
        this.s = null;
        sWorker.push(new ArgCallback((UnityScript.Lang.Array)(System.Array)new SimpleSocket[] { this }, delegate (UnityScript.Lang.Array args)
        {
            object arg = args[0];
            if (!(arg is SimpleSocket))
                arg = RuntimeServices.Coerce(arg, typeof(SimpleSocket));
            SimpleSocket s = (SimpleSocket)arg;
            s.h.OnClose(s);
        }
        ));
    }
    /// <summary>
    /// Does nothing while closed; a send error closes the socket.
    /// </summary>
    public virtual void Send(byte[] b, int o, int l)
    {
        SimpleSocket self = this;
        if ((null == self.s))
            return;
        try
        {
            self.IssueSend(b, o, l);
        }
        catch (System.Exception e)
        {
            caltetix.Utility.sLog2.wrnln(new object[] { e });
            this.Close();
        }
    }
    public virtual void Send(byte[] b)
    {
        this.Send(b, 0, b.Length);
    }
    private void IssueConnect(string ip, int port)
    {
        caltetix.Utility.sLog2.logln(new object[] { "net: Connecting... ", ip, port });
        this.s.BeginConnect(ip, port, this.ccb, null);
    }
    /// <summary>
    /// A failed EndConnect closes at once. Otherwise the Connected flag travels with the queued
    /// closure, and receiving and checking start right here, before the handler has run.
    /// </summary>
    private void OnConnect(System.IAsyncResult res)
    {
        SimpleSocket self = this;
        bool connected = false;
        try
        {
            this.s.EndConnect(res);
            connected = this.s.Connected;
        }
        catch (System.Exception e)
        {
            caltetix.Utility.sLog2.wrnln(new object[] { e });
            this.Close();
            return;
        }
        try
        {
            caltetix.Utility.sLog2.logln(new object[] { "net: OnConnect", connected });
            sWorker.push(new ArgCallback((UnityScript.Lang.Array)(System.Array)new object[] { this, connected }, delegate (UnityScript.Lang.Array args)
            {
                object arg = args[0];
                if (!(arg is SimpleSocket))
                    arg = RuntimeServices.Coerce(arg, typeof(SimpleSocket));
                SimpleSocket s = (SimpleSocket)arg;
                // When not connected, the closure closes this instance instead of calling
                // OnConnect, so the handler sees only OnClose.
                if (!RuntimeServices.UnboxBoolean(args[1]))
                    this.Close();
                else
                    s.h.OnConnect(s);
            }
            ));
            self.IssueReceive();
            self.IssueCheck();
        }
        catch (System.Exception e)
        {
            caltetix.Utility.sLog2.wrnln(new object[] { e });
            this.Close();
        }
    }
    private void IssueReceive()
    {
        if (g.DevCfg.netlog)
            caltetix.Utility.sLog2.logln(new object[] { "net: IssueReceive" });
        if ((null == this.s))
            return;
        // Each receive takes up to 10240 bytes.
        this.s.BeginReceive(this.recvbuf, 0, this.recvbuf.Length, System.Net.Sockets.SocketFlags.None, this.rcb, null);
    }
    private void OnReceive(System.IAsyncResult res)
    {
        SimpleSocket self = this;
        if ((null == self.s))
            return;
        try
        {
            int r = self.s.EndReceive(res);
            if (g.DevCfg.netlog)
                caltetix.Utility.sLog2.logln(new object[] { "net: IssueRecv:", self.recvbuf, 0, r, " ", ((UnityScript.Lang.BuiltinFunction)((System.Object obj) => String.Format("{0:X}", obj))) });
            // EndReceive returns 0 when the peer has closed the connection.
            if (0 == r)
            {
                caltetix.Utility.sLog2.wrnln(new object[] { "network closed" });
                this.Close();
                return;
            }
            // Copied because recvbuf is handed to the next BeginReceive before the queued closure
            // runs.
            byte[] rbuf = new byte[r];
            System.Array.Copy(self.recvbuf, 0, rbuf, 0, r);
            sWorker.push(new ArgCallback((UnityScript.Lang.Array)(System.Array)new object[] { this, rbuf }, delegate (UnityScript.Lang.Array args)
            {
                object arg = args[0];
                if (!(arg is SimpleSocket))
                    arg = RuntimeServices.Coerce(arg, typeof(SimpleSocket));
                SimpleSocket s = (SimpleSocket)arg;
                SimpleSocket.Handler handler = s.h;
                SimpleSocket sender = s;
                object recv = args[1];
                if (!(recv is byte[]))
                    recv = RuntimeServices.Coerce(recv, typeof(byte[]));
                handler.OnReceive(sender, (byte[])recv);
            }
            ));
            // The next receive is issued only after this chunk is queued, so chunks are queued in
            // arrival order.
            self.IssueReceive();
        }
        catch (System.Exception e)
        {
            caltetix.Utility.sLog2.wrnln(new object[] { e });
            this.Close();
        }
    }
    private void IssueSend(byte[] b, int o, int l)
    {
        if (g.DevCfg.netlog)
            caltetix.Utility.sLog2.logln(new object[] { "net: IssueSend:", b, o, l, " ", ((UnityScript.Lang.BuiltinFunction)((System.Object obj) => String.Format("{0:X}", obj))) });
        this.s.BeginSend(b, o, l, System.Net.Sockets.SocketFlags.None, this.scb, null);
    }
    /// <summary>
    /// Only checks that the send completed; the byte count is logged, not compared with the
    /// requested length.
    /// </summary>
    private void OnSend(System.IAsyncResult res)
    {
        int l = default (int);
        try
        {
            l = this.s.EndSend(res);
            if (g.DevCfg.netlog)
                caltetix.Utility.sLog2.logln(new object[] { "net: Sended " + l });
        }
        catch (System.Exception e)
        {
            caltetix.Utility.sLog2.wrnln(new object[] { e });
            this.Close();
        }
    }
    /// <summary>
    /// Polling stops once s is null or no longer connected. In the second case it closes the
    /// socket, which also queues OnClose.
    /// </summary>
    private void IssueCheck()
    {
        if ((null == this.s) || (!this.s.Connected))
        {
            this.Close();
            return;
        }
        sTimer.SetDelay(1000L, new ArgCallback((UnityScript.Lang.Array)(System.Array)new SimpleSocket[] { this }, delegate (UnityScript.Lang.Array args)
        {
            object c = args[0];
            if (!(c is SimpleSocket))
                c = RuntimeServices.Coerce(c, typeof(SimpleSocket));
            SimpleSocket sock = (SimpleSocket)c;
            try
            {
                sock.IssueCheck();
            }
            catch (System.Exception e)
            {
                caltetix.Utility.sLog2.wrnln(new object[] { e });
                this.Close();
            }
        }
        ));
    }
} // class SimpleSocket
