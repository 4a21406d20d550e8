/*
 * Runs a client connection that queues outgoing packets from the Sender, XOR-encodes and sends
 * them during Update, and decodes, buffers and parses incoming bytes as receive completions
 * arrive. The constructor wires the Sender's send and sequence callbacks to a lock-guarded queue
 * and counter, and hooks command statistics. A completed connect resets both keystreams, the
 * buffer and the stats, then starts receiving. Each successful receive decodes, appends, parses
 * whole packets, drops the consumed bytes and posts the next receive. Update must be called
 * repeatedly to flush the queue and pump the socket.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;

using Protocol;

namespace NetworkCore
{
	public class RPGMServer : Protocol.RPGM2ClientPackets.Receiver
	{
		public delegate void ConnectionEventHandler(bool success);
		public ConnectionEventHandler OnConnect = (bool a) => { };
		public ConnectionEventHandler OnDisconnect = (bool a) => { };

		private object sendQueueLock;
		private object packetSeqLock;

		public RPGMServer() : base()
		{
			// Room for four receive reads, so bytes of an unfinished packet can wait here across
			// reads.
			BufferBlock = new BufferBlock(RecvBufferSize * 4);
			// Sending and receiving use separate keystreams, and both are reset on connect.
			SendStreamingCryptTable = new StreamingCryptTable(0x0e);
			RecvStreamingCryptTable = new StreamingCryptTable(0x05);

			Socket = new SynchronizedSocketClient();
			Socket.OnSynchronizedComplete += new SocketClient.IOComplete(OnComplete);

			Sender = new Protocol.Client2RPGMPackets.Sender();
			Sender.Send += (byte[] bytes) => {
				lock (sendQueueLock)
				{ SendQueue.Enqueue(bytes); }
				return true;
			};

			// The post-increment hands out 0, 1, 2 and so on; ResetNetwork does not clear it, so
			// numbering continues across reconnects.
			Sender.GetPacketSequence += () => {
				lock (packetSeqLock)
				{ return PacketSeq++; }
			};

			// A command answered with an error still counts as received in the stats.
			OnPktError += (short nCommand, short nErrorCode) => {
				Stats.Recv(nCommand);
				return true;
			};

			Stats = new CommandStats();
			Sender.OnSendCommand += Stats.Send;
			OnRecvCommand += Stats.Recv;
			
			SendQueue = new Queue();

			sendQueueLock = new object();
			PacketSeq = 0;
			packetSeqLock = new object();
		}

		public SynchronizedSocketClient Socket { get; private set; }
		public Protocol.Client2RPGMPackets.Sender Sender { get; private set; }

		public int SendBufferSize
		{
			get { return (1024); }
		}
		public int RecvBufferSize
		{
			get { return (4096); }
		}

		private BufferBlock BufferBlock { get; set; }

		private StreamingCryptTable SendStreamingCryptTable { get; set; }
		private StreamingCryptTable RecvStreamingCryptTable { get; set; }

		public CommandStats Stats { get; set; }
		private Queue SendQueue { get; set; }
		public bool IsConnected
		{
			get { return Socket.IsConnected(); }
		}

		private uint PacketSeq { get; set; }

		private bool ResetNetwork()
		{
			SendStreamingCryptTable.Reset();
			RecvStreamingCryptTable.Reset();

			BufferBlock.Reset();

			Stats.Reset();
			return (true);
		}

		public bool Connect(string hostNameOrAddress, short port)
		{
			return (Socket.Connect(hostNameOrAddress, port));
		}

		public bool Disconnect()
		{
			// OnDisconnect is raised here only when the socket shutdown reports success; Shutdown
			// below never raises it.
			if (Socket.Shutdown())
			{ OnDisconnect(true); }
			return (true);
		}

		public bool Shutdown()
		{
			Socket.Shutdown();
			return (true);
		}

		private bool RecvPending()
		{ return (Socket.RecvPending(new byte[RecvBufferSize])); }

		public bool Update()
		{
			// Encoding under the lock keeps keystream order equal to queue order, since each byte
			// takes the next code and any reordering would desynchronise the peer.
			lock (sendQueueLock)
			{
				List<ArraySegment<byte>> sender = new List<ArraySegment<byte>>();
				while (0 < SendQueue.Count)
				{
					byte[] bytes = SendQueue.Dequeue() as byte[];
					//동기 문제로 update() 동안 메모리가 수정되면 암호화에 실패한다.
					//이때 update 스레드가 events.send() 가 완료될 때 까지 메인스레드가 기다리기 때문에 교착상태에 들어간다.
					SendStreamingEncoding(bytes, bytes.Length);
					sender.Add(new ArraySegment<byte>(bytes));
				}
				if (0 < sender.Count)
				{
					Socket.SendPending(sender);
				}
			}

			if (Socket != null)
			{ Socket.Update(); }

			return (true);
		}

		private void OnComplete(SocketAsyncEventArgs e)
		{
			bool success = true;
			if (e.SocketError != SocketError.Success)
			{
				success = false;
				Socket.OnSocketError(e.SocketError);
			}

			if (e.LastOperation == SocketAsyncOperation.Connect)
			{
				ResetNetwork();
				OnConnect(success);
				RecvPending();
				return;
			}
			else if (e.LastOperation == SocketAsyncOperation.Disconnect)
			{
				OnDisconnect(success);
				return;
			}
			else if (e.LastOperation == SocketAsyncOperation.Send)
			{
				//update()에서 보낸다.
				return;
			}
			else if (e.LastOperation == SocketAsyncOperation.Receive)
			{
				if (e.SocketError == SocketError.Success)
				{
					// Decoding before buffering means stored bytes are already plain, and the
					// receive keystream advances once per byte received.
					RecvStreamingDecoding(e.Buffer, 0, e.BytesTransferred);
					BufferBlock.PushBackUsage(e.Buffer, e.BytesTransferred);

					// Parse returns how many leading bytes formed complete packets; with 100
					// buffered and 80 parsed, 20 stay for the next read.
					int usage = Parse(BufferBlock.Storage, BufferBlock.Usage);
					BufferBlock.PopFrontUsage(usage);

					// The next receive is posted only after parsing, so one receive is outstanding
					// at a time.
					RecvPending();
				}
				else if (e.SocketError == SocketError.ConnectionReset || e.SocketError == SocketError.ConnectionAborted || e.SocketError == SocketError.TimedOut)
				{
					// Other receive errors post no new receive and raise no disconnect.
					OnDisconnect(success);
				}
				return;
			}
		}

		private void SendStreamingEncoding(byte[] bytes, int length)
		{
			// Each byte takes the next code in turn, so the stream advances by length.
			for (int i = 0; i < length; ++i)
			{ bytes[i] ^= SendStreamingCryptTable.GetCode(); }
		}

		private void RecvStreamingDecoding(byte[] bytes, int offset, int length)
		{
			for (int i = 0; i < length; ++i)
			{
				// Bytes below offset are left unchanged and consume no code.
				if (i < offset) { continue; }
				bytes[i] ^= RecvStreamingCryptTable.GetCode();
			}
		}

	}

}
