/*
 * Runs a handshake and then a framed, encrypted message protocol over a SimpleSocket, reporting
 * results to a NetConnector.Handler. Start connects, and OnConnect sends the stage-0 message.
 * OnReceive appends incoming bytes to netbuf and moves stage from 0 to 1 to 2 as each peer message
 * arrives, then hands every complete packet to the handler as a command name plus an argument
 * array. Outgoing bytes pass through senc and incoming bytes through renc; their seeds are
 * exchanged in the clear in stage 0 and under RSA in stage 1. Call and RSACall serialize,
 * optionally compress and RSA-encrypt, then frame and send their arguments.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Boo.Lang.Runtime;
using ComponentAce.Compression.Libs.zlib;
using caltetix.Utility;
using UnityScript.Lang;

[Serializable]
public class NetConnector : SimpleSocket.Handler
{
    public interface Handler
    {
        void OnConnectFail(NetConnector c);
        void OnStarted(NetConnector c);
        void OnStopped(NetConnector c);
        void OnReceived(NetConnector c, string fn, UnityScript.Lang.Array a);
    }

    public NetConnector.Handler handler;
    /// <summary>
    /// Largest plaintext chunk that EncRSA encrypts at once: a 128-byte block minus the 11 bytes of
    /// PKCS#1 v1.5 padding.
    /// </summary>
    public readonly int rsasrclen = 117;
    public SimpleSocket ss;
    public string ip;
    public int port;
    public bool connected;
    /// <summary>
    /// Handshake progress: 0 waits for the peer's seed and public key, 1 waits for its RSA-sent
    /// seed, and 2 passes packets through.
    /// </summary>
    public int stage;
    /// <summary>
    /// This side's key pair. Its public part is sent in stage 0, and it decrypts RSA blocks
    /// addressed to this side.
    /// </summary>
    public RSACryptoServiceProvider srsa;
    /// <summary>
    /// The peer's public key, loaded in CheckStage0 and used to encrypt outgoing RSA data.
    /// </summary>
    public RSACryptoServiceProvider rrsa;
    /// <summary>
    /// senc transforms every outgoing byte after the first four; renc transforms incoming bytes
    /// after the peer's raw seed.
    /// </summary>
    public Encriptor senc;
    public Encriptor renc;
    public NetBuf netbuf;
    public NetConnector(NetConnector.Handler h)
    {
        this.ss = new SimpleSocket(this);
        this.ip = string.Empty;
        this.srsa = new RSACryptoServiceProvider();
        this.rrsa = new RSACryptoServiceProvider();
        this.senc = new Encriptor();
        this.renc = new Encriptor();
        this.netbuf = new NetBuf();
        this.handler = h;
        // Replaces the key created a few lines above with g.GameCfg.rsa, so the public key sent in
        // stage 0 is that one.
        this.srsa = g.GameCfg.rsa;
    }
    /// <summary>
    /// Little-endian: seed 0x11223344 becomes 44 33 22 11, the order in which
    /// BinaryReader.ReadUInt32 reads it on the other side.
    /// </summary>
    private byte[] SeedBytes(System.UInt32 s)
    {
        byte[] b = new byte[4];
        b[0] = (byte)((s >> 0) & 255U);
        b[1] = (byte)((s >> 8) & 255U);
        b[2] = (byte)((s >> 16) & 255U);
        b[3] = (byte)((s >> 24) & 255U);
        return b;
    }
    private int ReadByte(System.IO.Stream s)
    {
        return s.ReadByte();
    }
    private int EncReadByte(System.IO.Stream s)
    {
        return this.renc.enc(checked((byte)s.ReadByte()));
    }
    private byte[] ReadBytes(System.IO.Stream s, int l)
    {
        byte[] b = new byte[l];
        s.Read(b, 0, b.Length);
        if (g.DevCfg.netlog)
            caltetix.Utility.sLog2.logln(new object[] { "ReadBytes", l });
        if (g.DevCfg.netlog)
            caltetix.Utility.sLog2.logln(b);
        return b;
    }
    /// <summary>
    /// Every byte read advances the renc state, so these reads must consume data in the same order
    /// the peer produced it.
    /// </summary>
    private byte[] EncReadBytes(System.IO.Stream s, int l)
    {
        NetConnector self = this;
        byte[] b = self.ReadBytes(s, l);
        self.renc.enc(b, 0, b.Length);
        if (g.DevCfg.netlog)
            caltetix.Utility.sLog2.logln(new object[] { "EncReadBytes", l });
        if (g.DevCfg.netlog)
            caltetix.Utility.sLog2.logln(b);
        return b;
    }
    private void Send(byte[] b)
    {
        if (g.DevCfg.netlog)
            caltetix.Utility.sLog2.logln(new object[] { "Send", b.Length });
        if (g.DevCfg.netlog)
            caltetix.Utility.sLog2.logln(b);
        this.ss.Send(b);
    }
    private void Send(byte[] b, int o, int l)
    {
        NetConnector self = this;
        byte[] part = new byte[l];
        System.Array.Copy(b, o, part, 0, l);
        self.Send(part);
    }
    /// <summary>
    /// Encrypts a copy of the slice, so the caller's array is never passed to senc.enc.
    /// </summary>
    private void EncSend(byte[] b, int o, int l)
    {
        NetConnector self = this;
        if (g.DevCfg.netlog)
            caltetix.Utility.sLog2.logln(new object[] { "EncSend", l });
        byte[] part = new byte[l];
        System.Array.Copy(b, o, part, 0, l);
        if (g.DevCfg.netlog)
            caltetix.Utility.sLog2.logln(part);
        self.senc.enc(part, 0, part.Length);
        self.Send(part);
    }
    private void EncSend(byte[] b)
    {
        NetConnector self = this;
        self.EncSend(b, 0, b.Length);
    }
    /// <summary>
    /// Sends the 4-byte seed unencrypted, then seeds senc with it and sends a 132-byte block
    /// through senc. The block holds the modulus in bytes 0-127, the exponent length at 128 and the
    /// exponent from 129. The modulus must therefore be at most 128 bytes and the exponent at most
    /// 3.
    /// </summary>
    private void SendStage0()
    {
        NetConnector self = this;
        if (g.DevCfg.netlog)
            caltetix.Utility.sLog2.logln(new object[] { "SendStage0" });
        System.UInt32 seed = self.senc.seed();
        if (g.DevCfg.netlog)
            caltetix.Utility.sLog2.logln(new object[] { "s", seed });
        self.Send(self.SeedBytes(seed));
        self.senc.init(seed);
        RSAParameters parm = self.srsa.ExportParameters(false);
        byte[] buf = new byte[132];
        System.Array.Copy(parm.Modulus, 0, buf, 0, parm.Modulus.Length);
        buf[128] = checked((byte)parm.Exponent.Length);
        System.Array.Copy(parm.Exponent, 0, buf, 129, (int)buf[128]);
        self.EncSend(buf);
    }
    /// <summary>
    /// Waits until at least 137 bytes are buffered, then mirrors SendStage0. The raw seed
    /// initializes renc before the key block is read through it, and the modulus and exponent
    /// become the peer's key through the RSAKeyValue XML that FromXmlString accepts.
    /// </summary>
    private bool CheckStage0()
    {
        NetConnector self = this;
        int ok;
        if (self.netbuf.readable < 137)
        {
            ok = 0;
        }
        else
        {
            System.IO.BinaryReader r = new System.IO.BinaryReader(self.netbuf);
            System.UInt32 seed = r.ReadUInt32();
            if (g.DevCfg.netlog)
                caltetix.Utility.sLog2.logln(new object[] { "seed", seed });
            self.renc.init(seed);
            byte[] buf = self.EncReadBytes(self.netbuf, 132);
            string smod = System.Convert.ToBase64String(buf, 0, 128);
            string sexp = System.Convert.ToBase64String(buf, 129, (int)buf[128]);
            string ss = (("<RSAKeyValue><Modulus>" + smod) + "</Modulus><Exponent>") + sexp + "</Exponent></RSAKeyValue>";
            self.rrsa.FromXmlString(ss);
            ok = 1;
        }
        return ok != 0;
    }
    /// <summary>
    /// Example: 250 bytes are split into chunks of 117, 117 and 16, each encrypted to one block.
    /// With a 1024-bit key that gives 384 bytes, a multiple of 128 as ReadPacket requires.
    /// </summary>
    private byte[] EncRSA(byte[] b)
    {
        int off = 0;
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        while (off < b.Length)
        {
            int l = (b.Length - off);
            if (rsasrclen <= l)
                l = rsasrclen;
            byte[] buf = new byte[l];
            System.Array.Copy(b, off, buf, 0, l);
            off += l;
            byte[] res = rrsa.Encrypt(buf, false);
            ms.Write(res, 0, res.Length);
        }
        return ms.ToArray();
    }
    /// <summary>
    /// Encrypts b as a single block, so b must fit in one RSA plaintext; the handshake uses it only
    /// for a 4-byte seed.
    /// </summary>
    private void SendRSA(byte[] b)
    {
        NetConnector self = this;
        if (g.DevCfg.netlog)
            caltetix.Utility.sLog2.logln(new object[] { "SendRSA", b.Length });
        if (g.DevCfg.netlog)
            caltetix.Utility.sLog2.logln(b);
        byte[] buf = self.rrsa.Encrypt(b, false);
        self.EncSend(buf);
    }
    private void SendRSA(byte[] b, int o, int l)
    {
        NetConnector self = this;
        byte[] part = new byte[l];
        System.Array.Copy(b, o, part, 0, l);
        self.SendRSA(part);
    }
    private byte[] ReadRSA(System.IO.Stream s)
    {
        NetConnector self = this;
        byte[] buf = self.EncReadBytes(s, 128);
        return self.srsa.Decrypt(buf, false);
    }
    /// <summary>
    /// The seed block goes out through the stage-0 senc state, and only then is senc reseeded. The
    /// peer therefore has to read it with its stage-0 renc before switching.
    /// </summary>
    private void SendStage1()
    {
        NetConnector self = this;
        System.UInt32 seed = self.senc.seed();
        if (g.DevCfg.netlog)
            caltetix.Utility.sLog2.logln(new object[] { "SendStage1", seed });
        self.SendRSA(self.SeedBytes(seed));
        self.senc.init(seed);
    }
    private bool CheckStage1()
    {
        NetConnector self = this;
        int ok;
        if (self.netbuf.readable < 128)
        {
            ok = 0;
        }
        else
        {
            byte[] buf = self.ReadRSA(self.netbuf);
            // A 4-byte plaintext is the only stage-1 message accepted.
            if (4 != buf.Length)
                throw new System.Exception("rsa error!");
            System.IO.MemoryStream msin = new System.IO.MemoryStream(buf);
            System.IO.BinaryReader rin = new System.IO.BinaryReader(msin);
            System.UInt32 seed = rin.ReadUInt32();
            self.renc.init(seed);
            ok = 1;
        }
        return ok != 0;
    }
    public virtual void OnConnect(SimpleSocket ss)
    {
        NetConnector self = this;
        caltetix.Utility.sLog2.logln(new object[] { "net: OnConnect" });
        self.connected = true;
        self.SendStage0();
    }
    public virtual void OnClose(SimpleSocket ss)
    {
        // connected is set only in OnConnect, so a close that comes before it is reported as a
        // failed connection.
        if (this.connected)
            this.handler.OnStopped(this);
        else
            this.handler.OnConnectFail(this);
    }
    public virtual void OnReceive(SimpleSocket ss, byte[] rbuf)
    {
        NetConnector self = this;
        int r = rbuf.Length;
        if (g.DevCfg.netlog)
            caltetix.Utility.sLog2.logln(new object[] { "net: IssueRecv:", rbuf, 0, r, " ", ((UnityScript.Lang.BuiltinFunction)((System.Object obj) => String.Format("{0:X}", obj))) });
        self.netbuf.Write(rbuf, 0, r);
        if (g.DevCfg.netlog)
            caltetix.Utility.sLog2.logln(new object[] { "Received", r });
        if (g.DevCfg.netlog)
            caltetix.Utility.sLog2.logln(rbuf);
        int st = self.stage;
        // Stages fall through because one chunk can carry both handshake messages and the first
        // packets. Once stage 0 completes, stage 1 is tried at once on the remaining bytes.
        if (st == 0 || st == 1)
        {
            if (st == 0)
            {
                if (!self.CheckStage0())
                    return;
                self.stage = 1;
                self.SendStage1();
            }
            if (!self.CheckStage1())
                return;
            self.stage = 2;
            // Bytes that remain after the handshake are still encrypted; they are transformed in
            // place now that renc holds the stage-1 seed.
            self.renc.enc(self.netbuf.buf, self.netbuf.spended, (self.netbuf.used - self.netbuf.spended));
            this.handler.OnStarted(this);
        }
        else if (st == 2)
        {
            // In stage 2 only the newly appended r bytes are transformed. Write keeps them at used
            // - r even after compacting, so each byte is transformed exactly once.
            self.renc.enc(self.netbuf.buf, (self.netbuf.used - r), r);
        }
        // Drains every complete packet; ReadPacket returns null when the next one is incomplete.
        while (true)
        {
            try
            {
                System.IO.Stream ps = self.netbuf.ReadPacket(self.srsa);
                if (null == ps)
                    break;
                if (g.DevCfg.netlog)
                    caltetix.Utility.sLog2.logln(new object[] { "net: Received Packet " + ps.Length });
                ObjectStream os = new ObjectStream(ps);
                // A packet body holds an element count, then the command, then count - 1
                // arguments; a count of 3 gives two arguments.
                System.UInt64 l2 = os.ReadVLen();
                object cmd = os.ReadObject();
                UnityScript.Lang.Array a = new UnityScript.Lang.Array();
                while (l2-- > 1)
                {
                    object obj = os.ReadObject();
                    a.Add(obj);
                }
                if (g.DevCfg.netlog)
                    caltetix.Utility.sLog2.logln(new object[] { "net: process packet", cmd });
                if ((g.DevCfg.netlog) && (0 < a.length))
                    caltetix.Utility.sLog2.logln(new object[] { a });
                object fn = cmd;
                if (!(cmd is string))
                    fn = RuntimeServices.Coerce(fn, typeof(string));
                self.handler.OnReceived(this, (string)fn, a);
            }
            catch (System.Exception e)
            {
                caltetix.Utility.sLog2.wrnln(new object[] { e });
            }
        }
    }
    public virtual void Start(object ip, object port)
    {
        caltetix.Utility.sLog2.logln(new object[] { "net: NetConnector.Start()", ip, port });
        NetConnector self = this;
        object host = ip;
        if (!(ip is string))
            host = RuntimeServices.Coerce(host, typeof(string));
        self.ip = (string)host;
        self.port = RuntimeServices.UnboxInt32(port);
        // Resetting stage makes a new connection begin the handshake at stage 0.
        self.stage = 0;
        self.ss.Connect(ip, port);
    }
    public virtual void Stop()
    {
        caltetix.Utility.sLog2.logln(new object[] { "net: NetConnector.Stop()", this.ip, this.port });
        this.ss.Close();
    }
    /// <summary>
    /// Serializes the element count and each argument, then keeps the zlib level-9 output only if
    /// it is shorter, prefixed with the original length as ReadPacket expects. RSA, when requested,
    /// is applied after compression. The frame header is len &lt;&lt; 2 | comp | isrsa &lt;&lt; 1,
    /// which is 1539 for a 384-byte body that is both compressed and RSA-encrypted. The whole
    /// frame, header included, goes through senc.
    /// </summary>
    public virtual void _Call(UnityScript.Lang.Array args, bool isrsa)
    {
        NetConnector self = this;
        if (g.DevCfg.netlog)
            caltetix.Utility.sLog2.logln(new object[] { "net: call" });
        if (g.DevCfg.netlog)
            caltetix.Utility.sLog2.logln(new object[] { args });
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        ObjectStream os = new ObjectStream(ms);
        os.WriteVLen(checked((System.UInt64)args.length));
        System.Collections.IEnumerator e1 = UnityRuntimeServices.GetEnumerator(args);
        while (e1.MoveNext())
        {
            object obj = e1.Current;
            os.WriteObject(obj);
            UnityRuntimeServices.Update(e1, obj);
        }
        byte[] buf = ms.ToArray();
        ms = new System.IO.MemoryStream();
        ZOutputStream zos = new ZOutputStream(ms, 9);
        zos.Write(buf, 0, buf.Length);
        zos.finish();
        byte[] zbuf = ms.ToArray();
        bool comp = (zbuf.Length < buf.Length);
        if (comp)
        {
            ms = new System.IO.MemoryStream();
            os = new ObjectStream(ms);
            os.WriteVLen(checked((System.UInt64)buf.Length));
            os.Write(zbuf, 0, zbuf.Length);
            buf = ms.ToArray();
        }
        if (isrsa)
            buf = self.EncRSA(buf);
        ms = new System.IO.MemoryStream();
        os = new ObjectStream(ms);
        os.WriteVLen(checked((System.UInt64)(((buf.Length << 2) | (!comp ? 0 : 1)) | (!isrsa ? 0 : 2))));
        os.Write(buf, 0, buf.Length);
        self.EncSend(ms.ToArray());
    }
    public virtual void Call(UnityScript.Lang.Array args)
    {
        this._Call(args, false);
    }
    public virtual void RSACall(UnityScript.Lang.Array args)
    {
        this._Call(args, true);
    }
} // class NetConnector
