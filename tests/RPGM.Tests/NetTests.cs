/*
 * Exercises client networking against a real loopback TCP peer, plus the in-process channel and
 * regen-timer helpers. The peer task decrypts and parses the request with the server half of the
 * protocol, answers with two encrypted packets split across writes, and closes. The test thread
 * pumps RPGMServer.Update until a callback sets a flag, so the callbacks run on the test thread.
 * Other tests cover a refused connection, one-time channel delivery and the regen countdown.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using NetworkCore;
using Synchronization;
using Xunit;

namespace RPGM.Tests
{
	public class NetTests
	{
		[Fact]
		public void CommandIsAnsweredAcrossSplitWritesThenTheHangUpIsReported()
		{
			// Port 0 lets the OS choose a free port, which Port then reads back.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			// The peer is started before connecting so the accept is already waiting. It is waited
			// on at the end so an exception inside it surfaces.
			Task peer = ServeOneRequest(listener);

			var server = new RPGMServer();
			bool? connected = null;
			SocketError error = SocketError.Success;
			var answers = new List<string>();
			server.OnConnect += (ok) => connected = ok;
			server.Socket.OnSocketError += (e) => error = e;
			server.OnPktCheckPurchaseCondition = (nPayload, nError) => { answers.Add(nPayload + ":" + nError); return true; };

			server.Connect("127.0.0.1", Port(listener));
			// Connect only starts the attempt. OnConnect is raised from Update, so the loop must
			// keep pumping until it fires.
			Pump(server, () => connected != null);
			Assert.True(connected);
			server.Sender.SendPktCheckPurchaseCondition(77, 5);
			// The loop pumps until the socket reports an error, which comes from the peer hanging
			// up after its reply.
			Pump(server, () => error != SocketError.Success);

			// The client sent token 77 and payload 5. The peer replied with payloads 5 and 6, each
			// carrying 77, giving "5:77" and "6:77". The second reply only arrives if its two
			// split writes were joined.
			Assert.Equal(new[] { "5:77", "6:77" }, answers);
			// A peer that closed surfaces as SocketError.Shutdown and leaves the client
			// disconnected.
			Assert.Equal(SocketError.Shutdown, error);
			Assert.False(server.IsConnected);
			peer.Wait();
			listener.Stop();
		}

		[Fact]
		public void RefusedConnectionIsAConnectFailure()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			// Taking a port and then stopping the listener leaves a port nothing listens on, so
			// the connect is refused.
			short port = Port(listener);
			listener.Stop();

			var server = new RPGMServer();
			bool? connected = null;
			SocketError error = SocketError.Success;
			server.OnConnect += (ok) => connected = ok;
			server.Socket.OnSocketError += (e) => error = e;

			server.Connect("127.0.0.1", port);
			Pump(server, () => connected != null);

			Assert.False(connected);
			Assert.Equal(SocketError.ConnectionRefused, error);
			Assert.False(server.IsConnected);
		}

		[Fact]
		public void AnswerReachesOnlyTheChannelOfItsRequestOnce()
		{
			var channels = new Channels();
			var got = new List<int>();
			channels.CreateChannel<int>(0).GetAsync((result) => { got.Add(result); return false; });
			channels.CreateChannel<int>(1).GetAsync((result) => { got.Add(100 + result); return false; });

			(channels.FindChannel(1) as Channel<int>).Push(7);
			channels.Update();
			channels.Update();

			// Only channel 1 was pushed a value. Its 7 arrives as 107 exactly once across two
			// Update calls, after which channel 1 is gone, while the unanswered channel 0 remains.
			Assert.Equal(new[] { 107 }, got);
			Assert.Null(channels.FindChannel(1));
			Assert.NotNull(channels.FindChannel(0));
		}

		[Fact]
		public void RegenTimeChecksEveryTurnAndWhenTheCountdownRunsOut()
		{
			var regen = new RegenTime(30, 1);
			Assert.True(regen.Check(16));       // Reset(0) on connect: at once
			regen.Set(45);
			// After Set(45), 29,000 ms pass without a signal. The next 1,000 ms completes the 30 s
			// turn and leaves 45 − 30 = 15 s remaining.
			Assert.False(regen.Check(29000));
			Assert.True(regen.Check(1000));     // the 30 s turn
			Assert.Equal(15, regen.RemainSec);
			Assert.True(regen.Check(15000));    // the countdown ran out
			regen.Reset(0);
			Assert.False(regen.Check(500));     // never twice within a second
			Assert.True(regen.Check(500));
		}

		// The game server's end: decrypts with 0x0e and parses with the server half; answers a purchase-condition
		// check with two packets encrypted with 0x05, the second split across two writes; then hangs up.
		private static Task ServeOneRequest(TcpListener listener)
		{
			return Task.Run(() =>
			{
				using (TcpClient client = listener.AcceptTcpClient())
				{
					NetworkStream stream = client.GetStream();
					// Every byte is XORed with the next code of its direction's table, so bytes
					// must pass through in stream order.
					var recvCrypt = new StreamingCryptTable(0x0e);
					var sendCrypt = new StreamingCryptTable(0x05);
					var block = new BufferBlock(1024);
					var receiver = new Protocol.Client2RPGMPackets.Receiver();
					var sender = new Protocol.RPGM2ClientPackets.Sender();
					var answer = new List<byte>();
					sender.Send = (bytes) => { answer.AddRange(bytes); return true; };
					receiver.OnPktCheckPurchaseCondition = (nAccessToken, nPayload) =>
						sender.SendPktCheckPurchaseCondition(nPayload, nAccessToken) && sender.SendPktCheckPurchaseCondition(nPayload + 1, nAccessToken);

					byte[] buffer = new byte[256];
					// The loop reads until the parser has produced a reply. It appends the
					// decrypted bytes to the block and drops only what Parse consumed, so a
					// request split across reads still parses.
					while (answer.Count == 0)
					{
						int n = stream.Read(buffer, 0, buffer.Length);
						for (int i = 0; i < n; ++i)
							buffer[i] ^= recvCrypt.GetCode();
						block.PushBackUsage(buffer, n);
						block.PopFrontUsage(receiver.Parse(block.Storage, block.Usage));
					}

					byte[] reply = answer.ToArray();
					for (int i = 0; i < reply.Length; ++i)
						reply[i] ^= sendCrypt.GetCode();
					// The last 5 bytes are written 200 ms later, so the client must hold a partial
					// packet across reads. Leaving the using block then closes the connection.
					int split = reply.Length - 5;
					stream.Write(reply, 0, split);
					Thread.Sleep(200);
					stream.Write(reply, split, reply.Length - split);
				}
			});
		}

		private static short Port(TcpListener listener)
		{
			return (short)((IPEndPoint)listener.LocalEndpoint).Port;
		}

		private static void Pump(RPGMServer server, Func<bool> until)
		{
			// A ten-second wall-clock limit makes a callback that never fires fail the test
			// instead of hanging it.
			DateTime end = DateTime.Now.AddSeconds(10);
			while (!until())
			{
				Assert.True(DateTime.Now < end, "timed out");
				server.Update();
				Thread.Sleep(1);
			}
		}
	}
}
