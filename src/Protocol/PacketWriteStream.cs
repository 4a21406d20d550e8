/*
 * Builds one outgoing packet in a growing MemoryStream, in the same field order the reader
 * decodes. PacketOpen leaves two bytes for the length and writes the command and sequence, then
 * the body goes in through the Write overloads. PacketClose goes back and fills in the total
 * length. Every Write appends in machine byte order and returns the byte count it reports.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace Protocol
{
	public class PacketWriteStream
	{
		/// <summary>
		/// Every overload writes at this stream's current position, so seeks in PacketOpen,
		/// PacketClose and the fixed-length writers decide where the next bytes land.
		/// </summary>
		private MemoryStream stream;

		public PacketWriteStream()
		{ stream = new MemoryStream(); }
		
		/// <summary>
		/// Produces an 8-byte header: length (2), command (2), seq (4). On a little-endian machine,
		/// the reader sees the first two as the low and high halves of one int, so the command's
		/// top 4 bits become its flag.
		/// </summary>
		public void PacketOpen(short command, uint seq)
		{
			stream.Seek(2, SeekOrigin.Begin); //길이는 close에서
			Write(command);
			Write(seq);
		}
		
		/// <summary>
		/// Must follow PacketOpen. The length written counts the header, and it leaves the position
		/// at 2, so any later write overwrites the command.
		/// </summary>
		public byte[] PacketClose()
		{
			stream.Seek(0, SeekOrigin.Begin);
			// Convert.ToInt16 throws an OverflowException if the packet grows past 32767 bytes.
			Write(Convert.ToInt16(stream.Length));
			return stream.ToArray();
		}
		
		/// <summary>
		/// Returns the contents as they stand, without filling in the length field.
		/// </summary>
		public byte[] GetBytes()
		{ return stream.ToArray(); }

		public int Write(bool value)
		{
            byte[] buffer = BitConverter.GetBytes(value);
            stream.Write(buffer, 0, buffer.Length);
			return buffer.Length;
		}

		public int Write(float value)
		{
            byte[] buffer = BitConverter.GetBytes(value);
            stream.Write(buffer, 0, buffer.Length);
			return buffer.Length;
		}

		public int Write(short value)
		{
            byte[] buffer = BitConverter.GetBytes(value);
            stream.Write(buffer, 0, buffer.Length);
			return buffer.Length;
		}

		public int Write(int value)
		{
            byte[] buffer = BitConverter.GetBytes(value);
            stream.Write(buffer, 0, buffer.Length);
            return buffer.Length;
        }

		public int Write(long value)
		{
            byte[] buffer = BitConverter.GetBytes(value);
            stream.Write(buffer, 0, buffer.Length);
			return buffer.Length;
		}

		public int Write(ushort value)
		{
            byte[] buffer = BitConverter.GetBytes(value);
            stream.Write(buffer, 0, buffer.Length);
			return buffer.Length;
		}

		public int Write(uint value)
		{
            byte[] buffer = BitConverter.GetBytes(value);
            stream.Write(buffer, 0, buffer.Length);
			return buffer.Length;
		}

		public int Write(ulong value)
		{
            byte[] buffer = BitConverter.GetBytes(value);
            stream.Write(buffer, 0, buffer.Length);
			return buffer.Length;
		}

		/// <summary>
		/// A null value writes nothing and returns 0; otherwise the object serializes itself back
		/// through this stream.
		/// </summary>
		public int Write<T>(T value) where T : ISerializeInterface
		{
			if (value == null)
			{ return 0; }
            return value.Serialize(this);
		}

		/// <summary>
		/// Writes an int byte count, then the UTF-8 bytes; "héllo" is 6 bytes and returns 10, and
		/// null is written as empty, returning 4.
		/// </summary>
		public int Write(string value)
		{
			if (value == null)
			{
				value = String.Empty;
			}

            int usage = 0;

            byte[] value2bytes = Encoding.UTF8.GetBytes(value);
			usage += Write(value2bytes.Length);

            stream.Write(value2bytes, 0, value2bytes.Length);
            usage += value2bytes.Length;

			return usage;
		}

		/// <summary>
		/// Writes a fixed field of exactly maxlen bytes with no prefix. Longer text is cut at
		/// maxlen bytes, which can split a multi-byte character, and shorter text is padded with
		/// zeros, so "abc" with maxlen 8 becomes abc plus 5 zeros.
		/// </summary>
		public int Write(string value, int maxlen)
		{
			if (value == null)
			{
				value = String.Empty;
			}

            int usage = 0;

            byte[] value2bytes = Encoding.UTF8.GetBytes(value);

			usage = maxlen;
			if (usage < value2bytes.Length)
			{
				stream.Write(value2bytes, 0, usage);
			}
			else
			{
                stream.Write(value2bytes, 0, value2bytes.Length);
				for (int i = 0; i < usage - value2bytes.Length; ++i)
				{
                    stream.WriteByte(0);
				}
			}
			return usage;
		}

		/// <summary>
		/// Matches ReadBytes: an int count followed by the raw bytes.
		/// </summary>
		public int Write(byte[] bytes)
		{
			int usage = 0;

            usage += Write(bytes.Length);

            stream.Write(bytes, 0, bytes.Length);
			
			return usage;
		}

		/// <summary>
		/// Counted lists write the element count as a uint, which the reader takes back as an int,
		/// then each element.
		/// </summary>
		public int Write(List<short> values)
		{
			int usage = 0;
			uint cnt = (uint)values.Count;
			usage += Write(cnt);
			for (int i = 0; i < cnt; ++i)
			{
				usage += Write(values[i]);
			}
			return usage;
		}

		public int Write(List<int> values)
		{
			int usage = 0;
			uint cnt = (uint)values.Count;
			usage += Write(cnt);
			for (int i = 0; i < cnt; ++i)
			{
				usage += Write(values[i]);
			}
			return usage;
		}

		public int Write(List<long> values)
		{
			int usage = 0;
			uint cnt = (uint)values.Count;
			usage += Write(cnt);
			for (int i = 0; i < cnt; ++i)
			{
				usage += Write(values[i]);
			}
			return usage;
		}

		public int Write(List<ushort> values)
		{
			int usage = 0;
			uint cnt = (uint)values.Count;
			usage += Write(cnt);
			for (int i = 0; i < cnt; ++i)
			{
				usage += Write(values[i]);
			}
			return usage;
		}

		public int Write(List<uint> values)
		{
			int usage = 0;
			uint cnt = (uint)values.Count;
			usage += Write(cnt);
			for (int i = 0; i < cnt; ++i)
			{
				usage += Write(values[i]);
			}
			return usage;
		}

		public int Write(List<ulong> values)
		{
			int usage = 0;
			uint cnt = (uint)values.Count;
			usage += Write(cnt);
			for (int i = 0; i < cnt; ++i)
			{
				usage += Write(values[i]);
			}
			return usage;
		}

		public int Write<T>(List<T> values) where T : ISerializeInterface
		{
			int usage = 0;
			uint cnt = (uint)values.Count;
			usage += Write(cnt);
			for (int i = 0; i < cnt; ++i)
			{
				usage += Write(values[i]);
			}
			return usage;
		}

		public int Write(List<short> values, int maxlen)
		{
			uint cnt = (uint)values.Count;
			if (maxlen < values.Count)
			{ cnt = (uint)maxlen; }

			// Writes at most maxlen elements, then moves the position past the unused slots.
			// MemoryStream zero-fills that gap once a later write lands beyond it. Two ints with
			// maxlen 5 write 8 bytes, skip 12 and return 20.
			int usage = sizeof(short);
			for (int i = 0; i < cnt; ++i)
			{ usage = Write(values[i]); }

			//pad
            stream.Seek((maxlen - cnt) * usage, SeekOrigin.Current);

			return maxlen * usage;
		}

		public int Write(List<int> values, int maxlen)
		{
			uint cnt = (uint)values.Count;
			if (maxlen < values.Count)
			{ cnt = (uint)maxlen; }

			int usage = sizeof(int);
			for (int i = 0; i < cnt; ++i)
			{ usage = Write(values[i]); }

			//pad
            stream.Seek((maxlen - cnt) * usage, SeekOrigin.Current);

			return maxlen * usage;
		}

		public int Write(List<long> values, int maxlen)
		{
			uint cnt = (uint)values.Count;
			if (maxlen < values.Count)
			{ cnt = (uint)maxlen; }

			int usage = sizeof(long);
			for (int i = 0; i < cnt; ++i)
			{ usage = Write(values[i]); }

			//pad
            stream.Seek((maxlen - cnt) * usage, SeekOrigin.Current);

			return maxlen * usage;
		}

		public int Write(List<ushort> values, int maxlen)
		{
			uint cnt = (uint)values.Count;
			if (maxlen < values.Count)
			{ cnt = (uint)maxlen; }

			int usage = sizeof(ushort);
			for (int i = 0; i < cnt; ++i)
			{ usage = Write(values[i]); }

			//pad
			stream.Seek((maxlen - cnt) * usage, SeekOrigin.Current);

			return maxlen * usage;
		}

		public int Write(List<uint> values, int maxlen)
		{
			uint cnt = (uint)values.Count;
			if (maxlen < values.Count)
			{ cnt = (uint)maxlen; }

			int usage = sizeof(uint);
			for (int i = 0; i < cnt; ++i)
			{ usage = Write(values[i]); }

			//pad
			stream.Seek((maxlen - cnt) * usage, SeekOrigin.Current);

			return maxlen * usage;
		}

		public int Write(List<ulong> values, int maxlen)
		{
			uint cnt = (uint)values.Count;
			if (maxlen < values.Count)
			{ cnt = (uint)maxlen; }

			int usage = sizeof(ulong);
			for (int i = 0; i < cnt; ++i)
			{ usage = Write(values[i]); }

			//pad
			stream.Seek((maxlen - cnt) * usage, SeekOrigin.Current);

			return maxlen * usage;
		}

		public int Write(List<bool> values, int maxlen)
		{
			uint cnt = (uint)values.Count;
			if (maxlen < values.Count)
			{ cnt = (uint)maxlen; }

			int usage = sizeof(bool);
			for (int i = 0; i < cnt; ++i)
			{ usage = Write(values[i]); }

			//pad
			stream.Seek((maxlen - cnt) * usage, SeekOrigin.Current);

			return maxlen * usage;
		}

		public int Write<T>(List<T> values, int maxlen) where T : ISerializeInterface
		{
			uint cnt = (uint)values.Count;
			if (maxlen < values.Count)
			{ cnt = (uint)maxlen; }

			// The slot width comes from the last element's Serialize result. With an empty list it
			// stays 0, so nothing is skipped and 0 is returned.
			int usage = 0;
			for (int i = 0; i < cnt; ++i)
			{ usage = Write(values[i]); }

			//pad
			stream.Seek((maxlen - cnt) * usage, SeekOrigin.Current);

			return maxlen * usage;
		}
	}
}
