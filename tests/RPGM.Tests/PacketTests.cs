/*
 * Round-trips packets through each protocol half. A Sender's Send delegate captures the bytes, and
 * the matching Receiver parses them back into its callback. The client half's deck update checks
 * the fixed eight-entry card list. The server half's open-game packet is parsed both as sent and
 * after its body has been zlib-compressed behind a rebuilt header.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Protocol;
using Xunit;

namespace RPGM.Tests
{
	public class PacketTests
	{
		[Fact]
		public void ClientPacketIsParsedBackByTheServerHalf()
		{
			byte[] sent = null;
			var sender = new Protocol.Client2RPGMPackets.Sender();
			sender.Send = (bytes) => { sent = bytes; return true; };
			var deck = new CardDeckBrief { nDeckId = 3, nDeckType = 1, nDisposition = 2, szDeckName = "Alpha", nGid = new List<long> { 11, 12, 13 }, bRaceEffect = true };
			Assert.True(sender.SendPktUpdateCardDeck(77, deck));

			int token = 0;
			CardDeckBrief got = default(CardDeckBrief);
			var receiver = new Protocol.Client2RPGMPackets.Receiver();
			receiver.OnPktUpdateCardDeck = (nAccessToken, CardDeck) => { token = nAccessToken; got = CardDeck; return true; };
			receiver.Parse(sent, sent.Length);

			Assert.Equal(77, token);
			Assert.Equal("Alpha", got.szDeckName);
			// Three IDs come back padded with zeros to the eight fixed places.
			Assert.Equal(new long[] { 11, 12, 13, 0, 0, 0, 0, 0 }, got.nGid);
			Assert.True(got.bRaceEffect);

			deck.nGid = new List<long>();		// an empty list still takes its 8 places
			Assert.True(sender.SendPktUpdateCardDeck(77, deck));
			receiver.Parse(sent, sent.Length);
			Assert.Equal(new long[8], got.nGid);
			Assert.True(got.bRaceEffect);
		}

		[Fact]
		public void ServerPacketIsParsedBackByTheClientHalfPlainOrCompressed()
		{
			byte[] plain = null;
			var sender = new Protocol.RPGM2ClientPackets.Sender();
			sender.Send = (bytes) => { plain = bytes; return true; };
			sender.SendPktOpenGame(new GameUserBrief { nGameId = 42, szNickName = "Hero", nTotalWin = 9 });
			var payload = new MemoryStream();
			// Only the bytes after the first 8 are compressed. leaveOpen keeps the payload stream
			// usable after disposing the zlib stream, which flushes it.
			using (var z = new ZLibStream(payload, CompressionLevel.Optimal, true))
				z.Write(plain, 8, plain.Length - 8);
			var packed = new MemoryStream();
			var w = new BinaryWriter(packed);
			// The new 8-byte header holds a 16-bit total length (8 plus the compressed size), a
			// 16-bit word of 2 with bit 12 set, and a zero 32-bit field.
			w.Write((short)(8 + payload.Length));
			w.Write((short)(2 | (1 << 12)));
			w.Write(0u);
			w.Write(payload.ToArray());
			// The packet is copied into a larger array, so Parse must rely on the explicit length
			// rather than the array's size.
			var buffer = new byte[1024];
			Array.Copy(packed.ToArray(), buffer, packed.Length);

			var got = new List<string>();
			var receiver = new Protocol.RPGM2ClientPackets.Receiver();
			receiver.OnPktOpenGame = (Brief) => { got.Add(Brief.nGameId + " " + Brief.szNickName + " " + Brief.nTotalWin); return true; };
			receiver.Parse(plain, plain.Length);
			receiver.Parse(buffer, (int)packed.Length);

			// The plain and the compressed form must both yield the same brief.
			Assert.Equal(new[] { "42 Hero 9", "42 Hero 9" }, got);
		}
	}
}
