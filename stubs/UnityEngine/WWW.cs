// Stand-in for the Unity 4 engine (assembly UnityEngine): WWW and WWWForm over a real HttpClient (asynchronous; a coroutine yielding it resumes when done).
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Sends the request on a thread-pool task; reply and error are stored before the volatile done
	/// flag is set, and the getters give empty results until then.
	/// </summary>
	public class WWW : IDisposable
	{
		private static readonly HttpClient sClient = new HttpClient();

		private readonly string mUrl;
		private byte[] mBytes = new byte[0];
		private string mError;
		private volatile bool mDone;

		public WWW(string url) : this(url, null)
		{
		}

		// Raw post data, sent as a form (Unity's default content type).
		public WWW(string url, byte[] postData)
		{
			mUrl = url;
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
			}
			Task.Run(() => Send(request));
		}

		private async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await sClient.SendAsync(request))
				{
					mBytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode)
						mError = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				mError = e.Message;
			}
			mDone = true;
		}

		public string url
		{
			get { return mUrl; }
		}

		public bool isDone
		{
			get { return mDone; }
		}

		public string error
		{
			get { return mDone ? mError : null; }
		}

		public byte[] bytes
		{
			get { return mDone ? mBytes : new byte[0]; }
		}

		public string text
		{
			get { return mDone ? Encoding.UTF8.GetString(mBytes) : ""; }
		}

		/// <summary>
		/// Empty here, unlike Unity, which aborts an unfinished request.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public class WWWForm
	{
		private readonly StringBuilder mData = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (mData.Length > 0)
				mData.Append('&');
			mData.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
		}

		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(mData.ToString()); }
		}
	}
}
