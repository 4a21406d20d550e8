using System;

namespace NetworkCore
{
	// reads a packet header as PacketReadStream.PacketOpen does:
	// int32 (length: bits 0-15, command: bits 16-27, flag: bits 28-31), uint32 sequence
	public static class PacketAnalysis
	{
		public static void GetHeader(byte[] bytes, out int packetLength, out int command, out int flag, out uint sequence)
		{
			int head = BitConverter.ToInt32(bytes, 0);
			packetLength = head & 0xFFFF;
			command = (head >> 16) & 0xFFF;
			flag = (head >> 28) & 0xF;
			sequence = BitConverter.ToUInt32(bytes, 4);
		}
	}
}
