// Replacement for zlib.net's ZOutputStream (not served by NuGet): the bytes written to it are
// zlib-compressed data, inflated into the wrapped stream, over System.IO.Compression.ZLibStream.
using System.IO;
using System.IO.Compression;

namespace zlib
{
	public class ZOutputStream : Stream
	{
		private readonly Stream mOut;
		private readonly MemoryStream mInput = new MemoryStream();

		public ZOutputStream(Stream output)
		{
			mOut = output;
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			mInput.Write(buffer, offset, count);
		}

		public override void Flush()
		{
		}

		// Inflates everything written so far into the wrapped stream.
		public void finish()
		{
			mInput.Position = 0;
			using (var inflater = new ZLibStream(mInput, CompressionMode.Decompress, true))
				inflater.CopyTo(mOut);
			mInput.SetLength(0);
			mOut.Flush();
		}

		public override bool CanRead { get { return false; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return true; } }
		public override long Length { get { return mInput.Length; } }
		public override long Position { get { return mInput.Position; } set { } }
		public override int Read(byte[] buffer, int offset, int count) { throw new System.NotSupportedException(); }
		public override long Seek(long offset, SeekOrigin origin) { throw new System.NotSupportedException(); }
		public override void SetLength(long value) { throw new System.NotSupportedException(); }
	}
}
