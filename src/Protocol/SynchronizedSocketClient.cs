using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace NetworkCore
{
	// SocketClient whose completions wait in a queue and are raised by Update(), on the caller's thread
	public class SynchronizedSocketClient : SocketClient
	{
		public event IOComplete OnSynchronizedComplete;

		private Queue<SocketAsyncEventArgs> mCompletes = new Queue<SocketAsyncEventArgs>();

		protected override void Complete(SocketAsyncEventArgs e)
		{
			lock (mCompletes)
			{ mCompletes.Enqueue(e); }
		}

		public void Update()
		{
			SocketAsyncEventArgs[] completes;
			lock (mCompletes)
			{
				completes = mCompletes.ToArray();
				mCompletes.Clear();
			}

			foreach (SocketAsyncEventArgs e in completes)
			{
				Open(e);
				if (IsCurrent(e) && OnSynchronizedComplete != null)
				{ OnSynchronizedComplete(e); }
				e.Dispose();
			}
		}
	}
}
