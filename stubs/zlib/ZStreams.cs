// Stand-in for ComponentAce zlib's ZInputStream/ZOutputStream: hands on to
// System.IO.Compression.ZLibStream (RFC 1950). Only the members the project's files call.
using System;
using System.IO;
using System.IO.Compression;

namespace ComponentAce.Compression.Libs.zlib
{
	public class ZInputStream : BinaryReader
	{
		public ZInputStream(Stream s) : base(new ZLibStream(s, CompressionMode.Decompress)) { }

		// -1 at the end of the data, like Read().
		public int read(byte[] b, int o, int l)
		{
			int r = BaseStream.Read(b, o, l);
			return r == 0 && l > 0 ? -1 : r;
		}

		public override int Read() { return BaseStream.ReadByte(); }
	}

	public class ZOutputStream : Stream
	{
		ZLibStream z;

		public ZOutputStream(Stream s, int level)
		{
			// Levels 1 to 8 all map to Optimal. So a low level such as 1 does not trade size for
			// speed as zlib's level 1 does.
			z = new ZLibStream(s, level >= 9 ? CompressionLevel.SmallestSize : level == 0 ? CompressionLevel.NoCompression : CompressionLevel.Optimal, true);
		}

		public override void Write(byte[] b, int o, int l) { z.Write(b, o, l); }
		public void finish() { z.Dispose(); }

		public override bool CanRead { get { return false; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return true; } }
		public override long Length { get { throw new NotSupportedException(); } }
		public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		public override void Flush() { z.Flush(); }
		public override int Read(byte[] b, int o, int l) { throw new NotSupportedException(); }
		public override long Seek(long o, SeekOrigin so) { throw new NotSupportedException(); }
		public override void SetLength(long v) { throw new NotSupportedException(); }
	}
}
