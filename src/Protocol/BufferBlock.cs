/*
 * Holds received bytes in the first Usage bytes of Storage; a push copies new bytes behind them,
 * growing the array when full, and a pop shifts the rest to the front.
 */
using System;

namespace NetworkCore
{
	// reassembly buffer: received bytes are pushed at the back, parsed packets popped from the front
	public class BufferBlock
	{
		public BufferBlock(int capacity)
		{
			Storage = new byte[capacity];
			Usage = 0;
		}

		public byte[] Storage { get; private set; }
		public int Usage { get; private set; }

		public void PushBackUsage(byte[] bytes, int length)
		{
			if (Storage.Length < Usage + length)
			{
				// For example, capacity 16, Usage 10, push 20: max(32, 30) gives 32.
				byte[] storage = new byte[Math.Max(Storage.Length * 2, Usage + length)];
				Buffer.BlockCopy(Storage, 0, storage, 0, Usage);
				Storage = storage;
			}
			Buffer.BlockCopy(bytes, 0, Storage, Usage, length);
			Usage += length;
		}

		public void PopFrontUsage(int length)
		{
			Buffer.BlockCopy(Storage, length, Storage, 0, Usage - length);
			Usage -= length;
		}

		public void Reset()
		{ Usage = 0; }
	}
}
