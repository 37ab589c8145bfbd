using System;
using System.Collections;
using System.IO;
using System.Text;

/// <summary>
/// Reads and writes values on s: a NetType byte, then the value. Lengths and counts are varints
/// (7 bits a byte, low group first, high bit = more), as in the frame header. INT is a zigzag
/// varint and reads back as long; BOL is one byte 0/1; STR is UTF-8 and BIN raw bytes, each after
/// its length; ARR is a count and the values (read back as a UnityScript Array); MAP is a count
/// and key/value pairs (read back as a Hashtable).
/// </summary>
[Serializable]
public class ObjectStream
{
	public Stream s;

	public ObjectStream()
	{
	}

	public ObjectStream(Stream s)
	{
		this.s = s;
	}

	public virtual void WriteVLen(ulong v)
	{
		for (; v >= 128; v >>= 7) s.WriteByte((byte)(v | 128));
		s.WriteByte((byte)v);
	}

	public virtual ulong ReadVLen()
	{
		ulong v = 0;
		for (int sh = 0; ; sh += 7)
		{
			int b = s.ReadByte();
			if (b < 0) throw new EndOfStreamException();
			v |= (ulong)(b & 127) << sh;
			if (b < 128) return v;
		}
	}

	public virtual void Write(byte[] b, int o, int l)
	{
		s.Write(b, o, l);
	}

	private byte[] ReadBytes(int n)
	{
		byte[] b = new byte[n];
		for (int o = 0, r; o < n; o += r)
		{
			if ((r = s.Read(b, o, n - o)) <= 0) throw new EndOfStreamException();
		}
		return b;
	}

	private void WriteHead(NetType t, long n)
	{
		s.WriteByte((byte)t);
		WriteVLen((ulong)n);
	}

	public virtual void WriteObject(object o)
	{
		if (o == null)
		{
			s.WriteByte((byte)NetType.NIL);
		}
		else if (o is bool)
		{
			s.WriteByte((byte)NetType.BOL);
			s.WriteByte((bool)o ? (byte)1 : (byte)0);
		}
		else if (o is string || o is byte[])
		{
			byte[] b = o as byte[] ?? Encoding.UTF8.GetBytes((string)o);
			WriteHead(o is string ? NetType.STR : NetType.BIN, b.Length);
			s.Write(b, 0, b.Length);
		}
		else if (o is IDictionary)
		{
			WriteHead(NetType.MAP, ((IDictionary)o).Count);
			foreach (DictionaryEntry e in (IDictionary)o)
			{
				WriteObject(e.Key);
				WriteObject(e.Value);
			}
		}
		else if (o is ICollection)
		{
			WriteHead(NetType.ARR, ((ICollection)o).Count);
			foreach (object e in (ICollection)o) WriteObject(e);
		}
		else
		{
			long v = Convert.ToInt64(o);
			WriteHead(NetType.INT, (v << 1) ^ (v >> 63));
		}
	}

	public virtual object ReadObject()
	{
		int t = s.ReadByte();
		switch ((NetType)t)
		{
		case NetType.NIL: return null;
		case NetType.BOL: return s.ReadByte() != 0;
		case NetType.INT: ulong v = ReadVLen(); return (long)(v >> 1) ^ -(long)(v & 1);
		case NetType.STR: return Encoding.UTF8.GetString(ReadBytes((int)ReadVLen()));
		case NetType.BIN: return ReadBytes((int)ReadVLen());
		case NetType.ARR:
			UnityScript.Lang.Array a = new UnityScript.Lang.Array();
			for (ulong n = ReadVLen(); n > 0; n--) a.Add(ReadObject());
			return a;
		case NetType.MAP:
			Hashtable h = new Hashtable();
			for (ulong n = ReadVLen(); n > 0; n--) h[ReadObject()] = ReadObject();
			return h;
		}
		throw new Exception("ObjectStream: unknown type " + t);
	}
}
