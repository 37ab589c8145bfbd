/*
 * Buffers bytes received from the network and splits them into packets. Write appends at used,
 * compacting or growing the array when the tail lacks room. The Read methods and ReadPacket
 * advance spended, so the unread bytes are always buf[spended..used). ReadPacket decodes a length
 * header whose low two bits flag RSA encryption and compression, waits until the whole packet has
 * arrived, then returns a stream that undoes RSA block by block and inflates zlib data as the
 * flags ask. Stream members other than the reading ones throw NotSupportedException.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Boo.Lang.Runtime;
using ComponentAce.Compression.Libs.zlib;
using caltetix.Utility;
using UnityScript.Lang;

[Serializable]
public class NetBuf : Stream
{
    /// <summary>
    /// Backing array; it starts at 32768 bytes and is replaced only in Write, by an array sized
    /// exactly to the unread bytes plus the new data.
    /// </summary>
    public byte[] buf;
    /// <summary>
    /// Index of the first unread byte; it stays at or below used.
    /// </summary>
    public int spended;
    /// <summary>
    /// Index one past the last written byte.
    /// </summary>
    public int used;
    public NetBuf()
    {
        this.buf = new byte[32768];
    }
    public virtual int readable
    {
        get
        {
            return (this.used - this.spended);
        }
    }
    public override long Position
    {
        get
        {
            throw new System.NotSupportedException();
        }
        set
        {
        }
    }
    public override bool CanRead
    {
        get
        {
            return true;
        }
    }
    /// <summary>
    /// Appends in place when the tail has room. Otherwise, if moving the unread bytes to index 0
    /// frees enough space, they are shifted down (relocate); if not, a new array is allocated.
    /// Example: Length 32768, spended 30000, used 32000, length 1000: the 768 free bytes are too
    /// few, but 30000 + 768 &gt;= 1000, so the 2000 unread bytes move to 0 and used ends at 3000.
    /// </summary>
    public override void Write(byte[] dat, int offset, int length)
    {
        int free = (this.buf.Length - this.used);
        if (free < length)
            if ((this.spended + free) >= length)
            {
                if (g.DevCfg.netlog)
                    caltetix.Utility.sLog2.logln(new object[] { ("net: NetBuf relocate " + this.spended) + " " + this.used + " " + length });
                System.Array.Copy(this.buf, this.spended, this.buf, 0, (this.used - this.spended));
                this.used -= this.spended;
                this.spended = 0;
            }
            else
            {
                if (g.DevCfg.netlog)
                    caltetix.Utility.sLog2.logln(new object[] { ("net: NetBuf realloc " + this.spended) + " " + this.used + " " + length });
                byte[] buf = new byte[((this.used - this.spended) + length)];
                System.Array.Copy(this.buf, this.spended, buf, 0, (this.used - this.spended));
                this.buf = buf;
                this.used -= this.spended;
                this.spended = 0;
            }
        System.Array.Copy(dat, offset, this.buf, this.used, length);
        this.used += length;
    }
    public override int ReadByte()
    {
        int r;
        // An empty buffer gives -1, as Stream.ReadByte callers expect, instead of an exception.
        if (this.readable < 1)
        {
            r = -1;
        }
        else
        {
            byte a = this.buf[this.spended];
            ++this.spended;
            r = a;
        }
        return r;
    }
    public override int Read(byte[] b, int o, int l)
    {
        // All-or-nothing: if fewer than l bytes are buffered it throws instead of returning a
        // short count.
        if (this.readable < l)
            throw new System.Exception("read error!");
        System.Array.Copy(this.buf, this.spended, b, o, l);
        this.spended += l;
        return l;
    }
    public virtual void Read(byte[] b)
    {
        this.Read(b, 0, b.Length);
    }
    /// <summary>
    /// The header is up to 10 bytes of 7-bit groups, least significant first, with the high bit set
    /// on every byte except the last. Example: bytes 0x85 0x01 give 1 &lt;&lt; 7 | 5 = 133, meaning
    /// compressed (bit 0), not RSA (bit 1), body length 133 &gt;&gt; 2 = 33. While the header or
    /// body is incomplete it returns null and leaves spended alone, so the next call parses the
    /// header again.
    /// </summary>
    public virtual System.IO.Stream ReadPacket(System.Security.Cryptography.RSACryptoServiceProvider rsa)
    {
        int len = 0;
        int remain = (this.used - this.spended);
        int n = 0;
        while (true)
        {
            // Ten bytes that all have the high bit set are rejected; all buffered data is dropped
            // so later calls do not stop on the same bytes.
            if (10 <= n)
            {
                this.spended = this.used;
                throw new System.Exception("net: NetBuf read error!");
            }
            // Each header byte decrements remain, so after the loop remain is readable minus the
            // header length.
            if (remain-- <= 0)
                return null;
            if (this.buf[(this.spended + n++)] < 128)
                break;
        }
        long vlen = 0;
        while (n > 0)
        {
            // Walks back from the last header byte, so earlier bytes end up in the lower bits.
            vlen = (vlen << 7) | (long)(this.buf[(this.spended + --n)] & 127);
            if (vlen > int.MaxValue)
            {
                this.spended = this.used;
                throw new System.Exception("net: NetBuf read error!");
            }
        }
        len = (int)vlen;
        bool isrsa = (len & 2) != 0;
        bool comp = (len & 1) != 0;
        len >>= 2;
        if (remain < len)
            return null;
        // The header is consumed only here, once the whole body is known to be buffered.
        this.spended = (this.used - remain);
        if (g.DevCfg.netlog)
            caltetix.Utility.sLog2.logln(new object[] { "read packet", len });
        System.IO.Stream s = null;
        s = new System.IO.MemoryStream(this.buf, this.spended, len);
        this.spended += len;
        byte[] block = null;
        if (isrsa)
        {
            System.IO.MemoryStream decrypted = new System.IO.MemoryStream();
            // The body must be a whole number of 128-byte blocks. Each block is decrypted with
            // PKCS#1 v1.5 padding (fOAEP false), and the plaintexts are joined into one stream.
            while (len > 0)
            {
                block = new byte[128];
                if (len < block.Length)
                    throw new System.Exception("rsa length error!");
                len -= block.Length;
                s.Read(block, 0, block.Length);
                block = rsa.Decrypt(block, false);
                decrypted.Write(block, 0, block.Length);
            }
            block = decrypted.ToArray();
            if (g.DevCfg.netlog)
                caltetix.Utility.sLog2.logln(new object[] { "rsa dec packet", block.Length });
            s = new System.IO.MemoryStream(block);
        }
        // A compressed body begins with its uncompressed length. That value is read only for
        // logging before the rest is inflated.
        if (comp)
        {
            ObjectStream os = new ObjectStream(s);
            System.UInt64 l = os.ReadVLen();
            if (g.DevCfg.netlog)
                caltetix.Utility.sLog2.logln(new object[] { "uncompress packet", l });
            s = new NetBuf.ZIS(s);
        }
        return s;
    }
    public override void Flush()
    {
        throw new System.NotSupportedException();
    }
    public override long Seek(long offset, System.IO.SeekOrigin origin)
    {
        throw new System.NotSupportedException();
    }
    public override void SetLength(long value)
    {
        throw new System.NotSupportedException();
    }
    public override bool CanSeek
    {
        get
        {
            throw new System.NotSupportedException();
        }
    }
    public override bool CanWrite
    {
        get
        {
            throw new System.NotSupportedException();
        }
    }
    public override long Length
    {
        get
        {
            throw new System.NotSupportedException();
        }
    }
    [Serializable]
    public class ZIS : MemoryStream
    {
        public ZInputStream i;
        public ZIS(System.IO.Stream s)
        {
            this.i = new ZInputStream(s);
        }
        /// <summary>
        /// Only the Read methods are overridden; they pull inflated bytes from the ZInputStream and
        /// never use the MemoryStream base data.
        /// </summary>
        public override int ReadByte()
        {
            return this.i.Read();
        }
        public override int Read(byte[] b, int o, int l)
        {
            int e = (o + l);
            // Keeps reading until l bytes are filled; a negative count from the inflater ends the
            // read with -1.
            while (o < e)
            {
                int c = this.i.read(b, o, (e - o));
                if (c < 0)
                {
                    return -1;
                }
                o += c;
            }
            return ((l + e) - o);
        }
    } // class ZIS
}
