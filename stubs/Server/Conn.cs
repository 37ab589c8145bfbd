// Stand-in for the game's session/channel server: one client connection (key exchange, frames, messages),
// using the game's own Encriptor and ObjectStream.
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Sockets;
using System.Security.Cryptography;
using caltetix.Utility;

public class Conn
{
	static readonly RSA key = RSA.Create(1024);
	readonly NetworkStream ns;
	readonly Encriptor renc = new Encriptor(), senc = new Encriptor();

	public Conn(TcpClient c) { ns = c.GetStream(); }

	byte[] Raw(int n)
	{
		byte[] b = new byte[n];
		for (int o = 0, r; o < n; o += r)
			if ((r = ns.Read(b, o, n - o)) <= 0) throw new EndOfStreamException();
		return b;
	}

	byte[] Read(int n) { byte[] b = Raw(n); renc.enc(b, 0, n); return b; }

	void Send(byte[] b) { senc.enc(b, 0, b.Length); ns.Write(b, 0, b.Length); }

	// Client stage 0 (seed, key), then our stage 0 and 1 back to back, then the client's stage 1.
	public void Handshake()
	{
		renc.init(BitConverter.ToUInt32(Raw(4)));
		byte[] b = Read(132);
		RSA crsa = RSA.Create();
		crsa.ImportParameters(new RSAParameters { Modulus = b[..128], Exponent = b[129..(129 + b[128])] });
		uint s0 = senc.seed(), s1 = senc.seed();
		ns.Write(BitConverter.GetBytes(s0));
		senc.init(s0);
		RSAParameters p = key.ExportParameters(false);
		byte[] k = new byte[132];
		p.Modulus.CopyTo(k, 0);
		k[128] = (byte)p.Exponent.Length;
		p.Exponent.CopyTo(k, 129);
		Send(k);
		Send(crsa.Encrypt(BitConverter.GetBytes(s1), RSAEncryptionPadding.Pkcs1));
		senc.init(s1);
		renc.init(BitConverter.ToUInt32(key.Decrypt(Read(128), RSAEncryptionPadding.Pkcs1)));
	}

	// One message: [name, args...]
	public object[] Recv()
	{
		ulong h = 0;
		for (int sh = 0, c = 128; c > 127; sh += 7)
			h |= (ulong)((c = Read(1)[0]) & 127) << sh;
		byte[] b = Read((int)(h >> 2));
		if ((h & 2) != 0)
		{
			MemoryStream d = new MemoryStream();
			for (int o = 0; o < b.Length; o += 128)
				d.Write(key.Decrypt(b[o..(o + 128)], RSAEncryptionPadding.Pkcs1));
			b = d.ToArray();
		}
		Stream s = new MemoryStream(b);
		if ((h & 1) != 0)
		{
			new ObjectStream(s).ReadVLen();
			MemoryStream z = new MemoryStream();
			new ZLibStream(s, CompressionMode.Decompress).CopyTo(z);
			s = new MemoryStream(z.ToArray());
		}
		ObjectStream os = new ObjectStream(s);
		object[] a = new object[(int)os.ReadVLen()];
		for (int i = 0; i < a.Length; i++)
			a[i] = os.ReadObject();
		return a;
	}

	public void Msg(string name, params object[] args)
	{
		MemoryStream ms = new MemoryStream();
		ObjectStream os = new ObjectStream(ms);
		os.WriteVLen((ulong)args.Length + 1);
		os.WriteObject(name);
		foreach (object a in args)
			os.WriteObject(a);
		byte[] body = ms.ToArray();
		ms = new MemoryStream();
		os = new ObjectStream(ms);
		os.WriteVLen((ulong)body.Length << 2);
		os.Write(body, 0, body.Length);
		Send(ms.ToArray());
	}
}
