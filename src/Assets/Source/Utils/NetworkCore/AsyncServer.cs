/*
 * A Server that parses each response directly inside the request's OnResponse callback, with no
 * timeout tracking.
 */
namespace NetworkCoreWS
{
	public class AsyncServer : Server
	{
		public AsyncServer()
			:base()
		{}

		protected override bool ProcessRequest(HTTPRequest request)
		{
			request.OnResponse += (string response) => { this.ParseResponse(response); };

			request.PostAsync();
			return true;
		}
 	}
}
