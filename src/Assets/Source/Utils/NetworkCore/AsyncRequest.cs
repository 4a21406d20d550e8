/*
 * Pairs an HTTPRequest with a slot for its response text and a running elapsed total. The request
 * counts as timed out once that total exceeds TimeOut.
 */
namespace NetworkCoreWS
{
	public class AsyncRequest
	{
		public AsyncRequest(HTTPRequest request, int timeout)
		{
			this.Request = request;
			this.TimeOut = timeout;
			this.DeltaTime = 0;
			this.HaveResponse = false;
		}

		public HTTPRequest Request { get; set; }
		public int TimeOut { get; set; }
		public int DeltaTime { get; set; }

		private string ResponseText { get; set; }
		public bool HaveResponse { get; set; }
		public bool IsTimeOut
		{
			// The test is strict: with TimeOut 1000, a total of 1000 is still live, while 1016 has
			// timed out.
			get { return (TimeOut < DeltaTime)?true:false; }
		}

		public void SetResponse(string response)
		{
			ResponseText = response;
			HaveResponse = true;
		}

		public string GetResponse()
		{
			return ResponseText;
		}

		public bool UpdateAndCheckTimeOut(int deltaTime)
		{
			DeltaTime += deltaTime;
			return IsTimeOut;
		}
	}
}
