using System;

namespace NetworkCore
{
	// byte keystream of one direction of the game connection (XOR): a 256-byte table drawn from the seed,
	// read in turn and restarted by Reset() (on every connect)
	public class StreamingCryptTable
	{
		private byte[] mTable = new byte[256];
		private int mCursor;

		public StreamingCryptTable(int seed)
		{
			uint x = (uint)seed;
			for (int i = 0; i < mTable.Length; ++i)
			{
				x = x * 214013 + 2531011;
				mTable[i] = (byte)(x >> 16);
			}
			Reset();
		}

		public void Reset()
		{ mCursor = 0; }

		public byte GetCode()
		{
			byte code = mTable[mCursor];
			mCursor = (mCursor + 1) % mTable.Length;
			return (code);
		}
	}
}
