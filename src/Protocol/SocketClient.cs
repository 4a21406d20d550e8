using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace NetworkCore
{
	// TCP client on SocketAsyncEventArgs. Every operation gets its own args, tagged with the connection it
	// belongs to; completions are handed to Complete() on the I/O thread.
	public class SocketClient
	{
		public delegate void IOComplete(SocketAsyncEventArgs e);
		public delegate void SocketErrorHandler(SocketError error);

		public SocketErrorHandler OnSocketError = (SocketError error) => { };

		private object mLock = new object();
		private Socket mSocket;
		private object mConnection; // one per Connect(); completions of an older connection are stale

		public bool Connect(string hostNameOrAddress, short port)
		{
			Shutdown();

			SocketAsyncEventArgs e;
			lock (mLock)
			{
				mConnection = new object();
				e = CreateArgs(mConnection);
			}
			e.RemoteEndPoint = new DnsEndPoint(hostNameOrAddress, (ushort)port);
			if (!Socket.ConnectAsync(SocketType.Stream, ProtocolType.Tcp, e))
			{ OnIOCompleted(this, e); }
			return (true);
		}

		// closes the connection without a completion; true if it was connected
		public bool Shutdown()
		{
			Socket socket;
			lock (mLock)
			{
				socket = mSocket;
				mSocket = null;
				mConnection = null;
			}
			if (socket == null)
			{ return (false); }

			bool connected = socket.Connected;
			try
			{ socket.Shutdown(SocketShutdown.Both); }
			catch (SocketException)
			{ }
			socket.Close();
			return (connected);
		}

		public bool IsConnected()
		{
			lock (mLock)
			{ return (mSocket != null && mSocket.Connected); }
		}

		public bool RecvPending(byte[] buffer)
		{
			Socket socket;
			SocketAsyncEventArgs e = Pending(out socket);
			if (e == null)
			{ return (false); }
			e.SetBuffer(buffer, 0, buffer.Length);
			try
			{ return (Started(e, socket.ReceiveAsync(e))); }
			catch (ObjectDisposedException)
			{ return (false); }
		}

		public bool SendPending(List<ArraySegment<byte>> buffers)
		{
			Socket socket;
			SocketAsyncEventArgs e = Pending(out socket);
			if (e == null)
			{ return (false); }
			e.BufferList = buffers;
			try
			{ return (Started(e, socket.SendAsync(e))); }
			catch (ObjectDisposedException)
			{ return (false); }
		}

		protected bool IsCurrent(SocketAsyncEventArgs e)
		{
			lock (mLock)
			{ return (e.UserToken == mConnection); }
		}

		protected virtual void Complete(SocketAsyncEventArgs e)
		{ Open(e); }

		// a connection carries sends and receives once its completion is handed on (the owner resets its stream
		// first); one connected for an older Connect() is closed
		protected void Open(SocketAsyncEventArgs e)
		{
			lock (mLock)
			{
				if (e.LastOperation != SocketAsyncOperation.Connect || e.SocketError != SocketError.Success)
				{ return; }
				if (e.UserToken == mConnection)
				{ mSocket = e.ConnectSocket; }
				else
				{ e.ConnectSocket.Close(); }
			}
		}

		private SocketAsyncEventArgs CreateArgs(object connection)
		{
			SocketAsyncEventArgs e = new SocketAsyncEventArgs();
			e.UserToken = connection;
			e.Completed += OnIOCompleted;
			return (e);
		}

		private SocketAsyncEventArgs Pending(out Socket socket)
		{
			lock (mLock)
			{
				socket = mSocket;
				return (socket == null ? null : CreateArgs(mConnection));
			}
		}

		private bool Started(SocketAsyncEventArgs e, bool pending)
		{
			if (!pending)
			{ OnIOCompleted(this, e); }
			return (true);
		}

		private void OnIOCompleted(object sender, SocketAsyncEventArgs e)
		{
			lock (mLock)
			{
				bool current = (e.UserToken == mConnection);
				if (e.LastOperation == SocketAsyncOperation.Receive && e.SocketError == SocketError.Success && e.BytesTransferred == 0)
				{
					// the server closed the connection
					e.SocketError = SocketError.Shutdown;
					if (current && mSocket != null)
					{
						mSocket.Close();
						mSocket = null;
					}
				}
			}
			Complete(e);
		}
	}
}
