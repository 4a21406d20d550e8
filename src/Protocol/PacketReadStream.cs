/*
 * Unpacks one received packet from a private copy of a byte buffer, then decodes its fields in
 * order through a single shared cursor. Call PacketOpen first: it reads the 8-byte header, checks
 * that enough bytes arrived and, if flagged, runs the body through zlib in place. After that the
 * Read overloads must be called in exactly the order the writer used, because each one starts
 * where the last one stopped. Every Read moves the cursor by the bytes it consumed and returns
 * that count.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using zlib;

namespace Protocol
{
	public class PacketReadStream
	{
		/// <summary>
		/// Holds the fields PacketOpen unpacks from the first int and the following uint of the
		/// packet.
		/// </summary>
		private struct Header
		{
			public struct Flag
			{ public const int Compress = 1 << 0; }
			public int length;
			public int command;
			public int flag;
			public uint seq;

			/// <summary>
			/// Tests bit 0 of the 4-bit flag taken from the top of the first header word.
			/// </summary>
			public bool IsCompress()
			{ return ((Flag.Compress & flag) == Flag.Compress) ? true : false; }
		}

		/// <summary>
		/// The stream's own copy of the received data; PacketOpen may rewrite it from offset 8 and
		/// may grow it.
		/// </summary>
		private byte[] bytes;
		/// <summary>
		/// The number of bytes actually received; unlike the array length, it never changes after
		/// construction.
		/// </summary>
		private int size;
		/// <summary>
		/// Position of the next byte to decode, shared by every Read overload and by Deserialize
		/// calls made through Read&lt;T&gt;.
		/// </summary>
		private int cursor;
		private Header header;

		/// <summary>
		/// Copies transferred bytes starting at offset into a new array of the full buffer length,
		/// so bytes past transferred are zero; offset + transferred must fit in buffer or BlockCopy
		/// throws.
		/// </summary>
		public PacketReadStream(byte[] buffer, int transferred, int offset)
		{
			//NOTE 원본 데이터 보호
			bytes = new byte[buffer.Length];
			Buffer.BlockCopy(buffer, offset, bytes, 0, transferred);
			size = transferred;
			cursor = 0;
        }

		public int Command
		{
			get { return (header.command); }
		}

		public int Length
		{
			get { return (header.length); }
		}

		public int Flag
		{
			get { return (header.flag); }
		}

		public uint Seq
		{
			get { return (header.seq); }
		}

		/// <summary>
		/// Can be called more than once, because it always rewinds to 0 before reading the header.
		/// </summary>
		public bool PacketOpen()
		{
			cursor = 0;
			int head = 0;
			int command = 0;
			uint seq = 0;

			head += Read(out command); //command, length, flag로 분리
			head += Read(out seq);

			// The first int is split into three fields: for 0x12340050, length = 0x50 = 80,
			// command = 0x234 = 564, and flag = 1, which sets the compress bit.
			header.length = (int)(command & 0xFFFF);
			header.command = (int)((command >> 16) & 0xFFF);
			header.flag = (int)((command >> 28) & 0xF);
			header.seq = seq;

			// Length counts the 8 header bytes, so it is compared against the whole received size;
			// on failure the cursor goes back to 0.
			if (size < Length)
			{
				//길이 부족하면 커서 되돌림 실패처리
				cursor -= head;
				return false;
			}

			if (header.IsCompress())
			{
				MemoryStream ms = new MemoryStream();
				ZOutputStream zos = new ZOutputStream(ms);

				// With the cursor at 8, this passes the Length - 8 body bytes, which is 72 for
				// Length 80.
				zos.Write(bytes, cursor, Length - cursor);
				zos.Flush();
				zos.finish();

				byte[] data = ms.ToArray();
				// The result is written back at offset 8 and the array grows if needed; size and
				// the header length still hold the received values.
				if (bytes.Length < cursor + data.Length)
				{ Array.Resize(ref bytes, cursor + data.Length); }
				Array.Copy(data, 0, bytes, cursor, data.Length);                                    //압축 해제는 별도로 오픈해야해서 원본을 변경
			}

			return true;
		}

		/// <summary>
		/// Returns the first size bytes of the internal array, including any in-place change made
		/// by PacketOpen.
		/// </summary>
		public byte[] GetBytes()
		{
			byte[] temp = new byte[size];
			Buffer.BlockCopy(bytes, 0, temp, 0, size);
			return temp;
        }

        /// <summary>
        /// True only when the cursor sits exactly on the header length, whose count includes the 8
        /// header bytes.
        /// </summary>
        public bool IsAllRead()
        {
            return (cursor == Length) ? true : false;
        }

        /// <summary>
        /// Format is an int byte count followed by that many bytes; any exception yields null, with
        /// the cursor already moved past the count.
        /// </summary>
        public byte[] ReadBytes()
		{
			int usage = 0;
			try
			{
				int bytes_size;
				usage += Read(out bytes_size);
                int size = bytes_size;

				usage += size;
				byte[] array = new byte[size];
				Buffer.BlockCopy(bytes, cursor, array, 0, size);
                cursor += size;
				return array;
			}
			catch
			{ usage = 0; }
			return null;
		}

		/// <summary>
		/// The primitive reads use BitConverter in machine byte order. Bounds are checked against
		/// the whole array rather than size, so a read past the received data returns zero bytes.
		/// </summary>
		public int Read(out bool value)
		{
			int size = 1;
            value = BitConverter.ToBoolean(bytes, cursor);
            cursor += size;
			return size;
		}

		public int Read(out float value)
		{
			int size = 4;
            value = BitConverter.ToSingle(bytes, cursor);
			cursor += size;
			return size;
		}

		public int Read(out short value)
		{
			int size = 2;
            value = BitConverter.ToInt16(bytes, cursor);
			cursor += size;
			return size;
		}

		public int Read(out int value)
		{
			int size = 4;
			value = BitConverter.ToInt32(bytes, cursor);
			cursor += size;
			return size;
		}

		public int Read(out long value)
		{
			int size = 8;
            value = BitConverter.ToInt64(bytes, cursor);
			cursor += size;
			return size;
		}

		public int Read(out ushort value)
		{
			int size = 2;
            value = BitConverter.ToUInt16(bytes, cursor);
            cursor += size;
			return size;
		}

		public int Read(out uint value)
		{
			int size = 4;
            value = BitConverter.ToUInt32(bytes, cursor);
            cursor += size;
			return size;
		}

		public int Read(out ulong value)
		{
			int size = 8;
            value = BitConverter.ToUInt64(bytes, cursor);
			cursor += size;
			return size;
		}

		/// <summary>
		/// A value type starts from its default; a reference type is created with Activator. The
		/// return value is whatever Deserialize reports.
		/// </summary>
		public int Read<T>(out T value) where T : IDeserializeInterface, new()
		{
			value = (default(T) != null) ? default(T) : Activator.CreateInstance<T>();
			return value.Deserialize(this);
		}

		/// <summary>
		/// Format is an int byte count then UTF-8 bytes; a count of 5 followed by "hello" returns
		/// 9. On any exception the result is 0 and an empty string, but the cursor may already be 4
		/// bytes on.
		/// </summary>
		public int Read(out string value)
		{
			int usage = 0;
			try
			{
				int str_len;
				usage += Read(out str_len);
				usage += str_len;

                value = Encoding.UTF8.GetString(bytes, cursor, str_len);
                cursor += str_len;
			}
			catch
			{ usage = 0; value = String.Empty; }
			return usage;
		}

		/// <summary>
		/// Reads a fixed-width field of maxlen bytes and keeps the text before the first NUL; "abc"
		/// followed by 13 zero bytes with maxlen 16 gives "abc" and returns 16.
		/// </summary>
		public int Read(out string value, int maxlen)
		{
			int usage = 0;
			try
			{
				usage += maxlen;
                value = Encoding.UTF8.GetString(bytes, cursor, maxlen);
                cursor += maxlen;

				int end = value.IndexOf('\0');
				if (end >= 0)
				{ value = value.Substring(0, end); }                //unity bug, 4byte + unicode 일 때 null 문자 이상하게 나옴
			}
			catch
			{ usage = 0; value = String.Empty; }
			return usage;
		}

		/// <summary>
		/// Counted lists start with an int element count. A count of zero or less gives an empty
		/// list after 4 bytes.
		/// </summary>
		public int Read(out List<short> values)
		{
			int usage = 0;
			int cnt;
			usage += Read(out cnt);

			values = new List<short>();
			for (int i = 0; i < cnt; ++i)
			{
				short value;
				usage += Read(out value);
				values.Add(value);
			}
			return usage;
		}

		public int Read(out List<int> values)
		{
			int usage = 0;
			int cnt;
			usage += Read(out cnt);

			values = new List<int>();
			for (int i = 0; i < cnt; ++i)
			{
				int value;
				usage += Read(out value);
				values.Add(value);
			}
			return usage;
		}

		public int Read(out List<long> values)
		{
			int usage = 0;
			int cnt;
			usage += Read(out cnt);

			values = new List<long>();
			for (int i = 0; i < cnt; ++i)
			{
				long value;
				usage += Read(out value);
				values.Add(value);
			}
			return usage;
		}

		public int Read(out List<ushort> values)
		{
			int usage = 0;
			int cnt;
			usage += Read(out cnt);

			values = new List<ushort>();
			for (int i = 0; i < cnt; ++i)
			{
				ushort value;
				usage += Read(out value);
				values.Add(value);
			}
			return usage;
		}

		public int Read(out List<uint> values)
		{
			int usage = 0;
			int cnt;
			usage += Read(out cnt);

			values = new List<uint>();
			for (int i = 0; i < cnt; ++i)
			{
				uint value;
				usage += Read(out value);
				values.Add(value);
			}
			return usage;
		}

		public int Read(out List<ulong> values)
		{
			int usage = 0;
			int cnt;
			usage += Read(out cnt);

			values = new List<ulong>();
			for (int i = 0; i < cnt; ++i)
			{
				ulong value;
				usage += Read(out value);
				values.Add(value);
			}
			return usage;
		}

		/// <summary>
		/// Each element is created or defaulted the same way as in Read&lt;T&gt;, and its
		/// Deserialize result adds to the total.
		/// </summary>
		public int Read<T>(out List<T> values) where T : IDeserializeInterface, new()
		{
			int usage = 0;
			int cnt;
			usage += Read(out cnt);

			values = new List<T>();
			for (int i = 0; i < cnt; ++i)
			{
				T value = (default(T) != null) ? default(T) : Activator.CreateInstance<T>();

                usage += value.Deserialize(this);
                values.Add(value);

			}
			return usage;
		}

		/// <summary>
		/// Fixed-length lists have no count prefix and read exactly maxlen elements. The total is
		/// the last element's size times maxlen, so three ints give 12, and maxlen 0 gives 0.
		/// </summary>
		public int Read(out List<short> values, int maxlen)
		{
			int usage = 0;
			values = new List<short>();
			for (int i = 0; i < maxlen; ++i)
			{
				short value;
				usage = Read(out value);
				values.Add(value);
			}
			return usage * maxlen;
		}

		public int Read(out List<int> values, int maxlen)
		{
			int usage = 0;
			values = new List<int>();
			for (int i = 0; i < maxlen; ++i)
			{
				int value;
				usage = Read(out value);
				values.Add(value);
			}
			return usage * maxlen;
		}

		public int Read(out List<long> values, int maxlen)
		{
			int usage = 0;
			values = new List<long>();
			for (int i = 0; i < maxlen; ++i)
			{
				long value;
				usage = Read(out value);
				values.Add(value);
			}
			return usage * maxlen;
		}

		public int Read(out List<ushort> values, int maxlen)
		{
			int usage = 0;
			values = new List<ushort>();
			for (int i = 0; i < maxlen; ++i)
			{
				ushort value;
				usage = Read(out value);
				values.Add(value);
			}
			return usage * maxlen;
		}

		public int Read(out List<uint> values, int maxlen)
		{
			int usage = 0;
			values = new List<uint>();
			for (int i = 0; i < maxlen; ++i)
			{
				uint value;
				usage = Read(out value);
				values.Add(value);
			}
			return usage * maxlen;
		}

		public int Read(out List<ulong> values, int maxlen)
		{
			int usage = 0;
			values = new List<ulong>();
			for (int i = 0; i < maxlen; ++i)
			{
				ulong value;
				usage = Read(out value);
				values.Add(value);
			}
			return usage * maxlen;
		}

		public int Read(out List<bool> values, int maxlen)
		{
			int usage = 0;
			values = new List<bool>();
			for (int i = 0; i < maxlen; ++i)
			{
				bool value;
				usage = Read(out value);
				values.Add(value);
			}
			return usage * maxlen;
		}

		/// <summary>
		/// The total is the last element's Deserialize result times maxlen, which matches the bytes
		/// read only when every element uses the same width.
		/// </summary>
		public int Read<T>(out List<T> values, int maxlen) where T : IDeserializeInterface, new()
		{
			int usage = 0;
			values = new List<T>();
			for (int i = 0; i < maxlen; ++i)
			{
				T value;
				usage = Read(out value);
				values.Add(value);
			}
			return usage * maxlen;
		}
	}

}
