/*
 * Holds outstanding AsyncRequests behind a lock. Update takes a snapshot and handles each request
 * in turn. One with a response raises OnResponse; otherwise its elapsed time advances, and past
 * its limit it raises OnTimeOut. Requests handled either way are removed afterwards.
 */
using System.Collections.Generic;

namespace NetworkCoreWS
{
	public class AsyncRequestControl
	{
		public delegate void AsyncRequestDelegate(AsyncRequest request);

		public AsyncRequestDelegate OnResponse;
		public AsyncRequestDelegate OnTimeOut;

		private object _lockObj = new object();

		public AsyncRequestControl()
		{
			this.AsyncRequests = new List<AsyncRequest>();
		}

		public List<AsyncRequest> AsyncRequests { get; private set; }
		public int TimeOut { get; set; }

		public AsyncRequest Add(HTTPRequest request)
		{
			// TimeOut is copied when the request is created, so changing it later does not affect
			// requests already added.
			AsyncRequest asyncRequest = new AsyncRequest(request, TimeOut);

			lock(_lockObj)
			{
				AsyncRequests.Add(asyncRequest);
			}
			return asyncRequest;
		}

		public void Update(int deltaTime)
		{
			AsyncRequest[] readyRequests = null;
			lock(_lockObj)
			{
				// The snapshot lets callbacks run outside the lock; requests added meanwhile are
				// handled on the next Update.
				readyRequests = AsyncRequests.ToArray();
			}

			List<AsyncRequest> removeReqeust = new List<AsyncRequest>();
			foreach(AsyncRequest request in readyRequests)
			{
				// A response is checked before elapsed time advances, so a request that already
				// has a response is never reported as timed out.
				if (request.HaveResponse)
				{
					removeReqeust.Add(request);
					if (OnResponse != null)
					{
						OnResponse(request);
					}
				}
				else if(request.UpdateAndCheckTimeOut(deltaTime))
				{
					removeReqeust.Add(request);
					if (OnTimeOut != null)
					{
						OnTimeOut(request);
					}
				}
				else
				{
				}

			}

			lock(_lockObj)
			{
				foreach (AsyncRequest request in removeReqeust)
				{
					AsyncRequests.Remove(request);
				}
			}
		}
	}
}
