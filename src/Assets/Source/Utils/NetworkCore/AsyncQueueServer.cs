/*
 * A Server that defers parsing. Each request is registered with AsyncRequestControl, and its
 * callback only stores the response text. Update, called by the owner, later routes stored
 * responses to ParseResponse and expired requests to OnTimeout.
 */
namespace NetworkCoreWS
{
	public class AsyncQueueServer : Server
	{
		public AsyncQueueServer()
		{
			this.AsyncRequestControl = new AsyncRequestControl();
			AsyncRequestControl.OnResponse += (AsyncRequest asyncReq) => 
			{
				this.ParseResponse(asyncReq.GetResponse());
			};
			AsyncRequestControl.OnTimeOut += (AsyncRequest asyncReq) => 
			{ 
				this.OnTimeout(asyncReq.Request);
			};
		}

		public AsyncRequestControl AsyncRequestControl { get; set; }
		public override int Timeout
		{
			// Timeout uses the same units as the deltaTime passed to Update.
			get { return this.AsyncRequestControl.TimeOut; }
			set { this.AsyncRequestControl.TimeOut = value; }
		}



		protected override bool ProcessRequest(HTTPRequest request)
		{
			// Registering before PostAsync guarantees the entry exists when the response callback
			// fires.
			AsyncRequest asyncRequest = this.AsyncRequestControl.Add(request);
			request.OnResponse += (string response) => 
			{
				asyncRequest.SetResponse(response);
			};


			request.PostAsync();
			return true;
		}

		public override void Update(int deltaTime)
		{
			AsyncRequestControl.Update(deltaTime);
		}
	}
}
