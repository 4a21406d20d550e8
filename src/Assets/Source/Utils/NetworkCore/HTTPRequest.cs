/*
 * Wraps HttpWebRequest to send GET and POST requests in two modes. The blocking methods return the
 * body as a string or a byte array. The async methods deliver it through the OnResponse and
 * OnResponseData callbacks. Every send method builds a fresh request from RemoteUrl or QueryUrl,
 * copies Headers, reuses one cookie container so cookies carry across calls, and attaches a client
 * certificate through SetCertificate. Params go into the URL for GET, a url-encoded body for plain
 * POST, and multipart parts for the PostData variants. A WebException is routed by
 * ProcessException to OnTimeout or OnException, and the blocking methods then return an empty
 * string or null.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace NetworkCoreWS
{
	public class HTTPRequest
	{
		public delegate void ResponseDelegate(string response);
		public delegate void ResponseDataDelegate(byte[] data);
		public delegate void ExceptionDelegate(Exception exception);
		public delegate void TimoutDelegate();

		/// <summary>
		/// Each callback starts as an empty lambda, so invoking it with no subscriber does nothing
		/// instead of throwing; callers assign these fields before starting an async request.
		/// </summary>
		public ResponseDelegate OnResponse = (string a) => {};
		public ResponseDataDelegate OnResponseData = (byte[] a) => { };
		public ExceptionDelegate OnException = (Exception a) => { };
		public TimoutDelegate OnTimeout = () => { };


        /// <summary>
        /// Without a certificate path, SetCertificate adds no client certificate; both constructors
        /// start with empty Params and Headers and a new cookie container.
        /// </summary>
        public HTTPRequest(string remoteUrl)
        {
			this.RemoteUrl = remoteUrl;
			this.CertificateFilePath = string.Empty;

			this.Headers = new NameValueCollection();
			this.Params = new NameValueCollection();
			this.Cookies = new CookieContainer();

			this.TimeoutCnt = 0;
        }

		public HTTPRequest(string remoteUrl, string certFilePath)
		{
			this.RemoteUrl = remoteUrl;
			this.CertificateFilePath = certFilePath;

			this.Headers = new NameValueCollection();
			this.Params = new NameValueCollection();
			this.Cookies = new CookieContainer();

			this.TimeoutCnt = 0;
		}

		public string RemoteUrl { get; set; }
		/// <summary>
		/// GET target: RemoteUrl followed by '?' and the query string built from Params, or
		/// RemoteUrl unchanged when Params is empty.
		/// </summary>
		public string QueryUrl
		{
			get
			{
				return (0 < Params.Count)
					? string.Format("{0}?{1}", RemoteUrl, Params.ToQueryString())
						: RemoteUrl;
			}
		}
		public string CertificateFilePath { get; set; }

		public NameValueCollection Params { get; private set; }
		public NameValueCollection Headers { get; private set; }
		/// <summary>
		/// One container is reused by every request of this instance, so cookies set by one
		/// response are sent with later requests.
		/// </summary>
		protected CookieContainer Cookies { get; private set; }
		public HttpWebRequest CurrentRequest { get; private set; }
		/// <summary>
		/// Token for the async step in flight; each Begin call passes it as its state, and a
		/// callback acts only while it is still the current token, so callbacks of a request
		/// superseded by a newer call are ignored.
		/// </summary>
		public AsyncState CurrentAsyncState { get; private set; }
		public string CurrentAsyncStateText
		{
			get
			{
				return (null != CurrentAsyncState)
					? CurrentAsyncState.ToString() : string.Empty;
			}
		}
		public int TimeoutCnt { get; set; }

		/// <summary>
		/// Sets the process-wide ServicePointManager callback, so it applies to every HTTPS
		/// connection in the application, not only this instance; returns false and installs
		/// nothing when cn is null or empty.
		/// </summary>
		public bool SetServerCertificateValidationCheckCN(string cn)
		{
			if (string.IsNullOrEmpty(cn))
			{
				return false;
			}

			ServicePointManager.ServerCertificateValidationCallback =
				(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors errors) =>
			{
				// Masking out RemoteCertificateNameMismatch tolerates a host-name mismatch, while
				// any other policy error, such as a chain error, still rejects the certificate;
				// the common-name check below decides instead.
				if ((errors & ~SslPolicyErrors.RemoteCertificateNameMismatch) != SslPolicyErrors.None)
				{
					return false;
				}
				if (cert == null)
				{
					return false;
				}
				string commonName = new X509Certificate2(cert).GetNameInfo(X509NameType.SimpleName, false);
				// The comparison ignores case, so a certificate whose simple name is Example.COM
				// passes when cn is example.com.
				return string.Equals(commonName, cn, StringComparison.OrdinalIgnoreCase);
			};

			return true;
		}

		#region Sync
		public string Get(int timeout)
		{
			CurrentRequest = WebRequest.Create(QueryUrl) as HttpWebRequest;
			HttpWebRequest request = CurrentRequest;
			request.Method = "GET";
			request.ContentType = "application/x-www-form-urlencoded";
			request.CookieContainer = Cookies;
			request.Timeout = timeout;
			foreach (string name in Headers)
			{
				request.Headers[name] = Headers[name];
			}

			SetCertificate(request);
			// Returns the trimmed body, or an empty string after ProcessException when a
			// WebException occurs.
			return GetResponse(request);
		}

		public string Post(int timeout)
		{
			CurrentRequest = WebRequest.Create(RemoteUrl) as HttpWebRequest;
			HttpWebRequest request = CurrentRequest;
			request.Method = "POST";
			request.ContentType = "application/x-www-form-urlencoded";
			request.CookieContainer = Cookies;
			request.Timeout = timeout;
			foreach (string name in Headers)
			{
				request.Headers[name] = Headers[name];
			}

			SetCertificate(request);

			// With Params empty the POST is sent without a body.
			if (0 < Params.Count)
			{
				try
				{
					byte[] bytes = Encoding.UTF8.GetBytes(Params.ToQueryString());
					// ContentLength is set before the request stream is opened, since
					// HttpWebRequest does not accept changes to it afterwards.
					request.ContentLength = bytes.Length;
					using (Stream stream = request.GetRequestStream())
					{
						stream.Write(bytes, 0, bytes.Length);
					}
				}
				catch (WebException exception)
				{
					// A failure while sending the body is reported the same way as a response
					// failure and ends the call with an empty string.
					ProcessException(exception);
					return string.Empty;
				}
			}

			return GetResponse(request);
		}

		public byte[] GetData(int timeout)
		{
			CurrentRequest = WebRequest.Create(QueryUrl) as HttpWebRequest;
			HttpWebRequest request = CurrentRequest;
			request.Method = "GET";
			request.ContentType = "application/x-www-form-urlencoded";
			request.CookieContainer = Cookies;
			request.Timeout = timeout;
			foreach (string name in Headers)
			{
				request.Headers[name] = Headers[name];
			}

			SetCertificate(request);
			// Returns the raw body bytes, or null on a WebException.
			return GetResponseData(request);
		}

		/// <summary>
		/// Sends each Params entry as a plain form-data part, then one file part whose field name
		/// is dataKeyValue.Key and file name dataKeyValue.Value, carrying datas as
		/// application/octet-stream.
		/// </summary>
		public string PostData(KeyValuePair<string, string> dataKeyValue, byte[] datas, int timeout)
		{
			string boundaryPrefix = "----------------------------";
			// The boundary is a run of dashes plus the current tick count in hex, so successive
			// uploads get different boundaries.
			string boundary = boundaryPrefix + DateTime.Now.Ticks.ToString("x");

			CurrentRequest = WebRequest.Create(RemoteUrl) as HttpWebRequest;
			HttpWebRequest request = CurrentRequest;
			request.Method = "POST";
			request.KeepAlive = true;
			request.ContentType = string.Format("multipart/form-data; boundary={0}", boundary);
			request.CookieContainer = Cookies;
			request.Timeout = timeout;
			foreach (string name in Headers)
			{
				request.Headers[name] = Headers[name];
			}

			SetCertificate(request);

			// ContentLength is summed from the exact arrays written below: parameter parts, file
			// part header, file bytes, and closing delimiter. For example, 120 + 150 + 1000 + 40
			// gives 1310, and any change to the written bytes must keep this sum matching.
			request.ContentLength = 0;

			string parameter = string.Empty;
			foreach (string key in Params)
			{
				// Each part starts with CRLF, then the delimiter line and its disposition header,
				// so even the first part opens with CRLF.
				parameter += string.Format("\r\n--{2}\r\nContent-Disposition: form-data; name=\"{0}\";\r\n\r\n{1}"
					, key, Params[key], boundary);
			}
			byte[] parameterbytes = Encoding.UTF8.GetBytes(parameter);
			request.ContentLength += parameterbytes.Length;

			string header = string.Format("\r\n--{2}\r\nContent-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n",
			dataKeyValue.Key, dataKeyValue.Value, boundary);
			byte[] headerbytes = Encoding.UTF8.GetBytes(header);
			request.ContentLength += headerbytes.Length + datas.Length;

			// The boundary followed by '--' is the closing delimiter that ends the multipart body.
			byte[] boundarybytes = Encoding.UTF8.GetBytes(string.Format("\r\n--{0}--\r\n", boundary));
			request.ContentLength += boundarybytes.Length;

			try
			{
				using (Stream stream = request.GetRequestStream())
				{
					stream.Write(parameterbytes, 0, parameterbytes.Length);
					stream.Write(headerbytes, 0, headerbytes.Length);
					stream.Write(datas, 0, datas.Length);
					stream.Write(boundarybytes, 0, boundarybytes.Length);
				}
			}
			catch (WebException exception)
			{
				ProcessException(exception);
				return string.Empty;
			}

			return GetResponse(request);
		}
		#endregion

		#region Async
		/// <summary>
		/// Unlike Get, no Timeout is set here; the outcome arrives only through the callbacks.
		/// </summary>
		public void GetAsync()
		{
			CurrentRequest = WebRequest.Create(QueryUrl) as HttpWebRequest;
			HttpWebRequest request = CurrentRequest;
			request.Method = "GET";
			request.ContentType = "application/x-www-form-urlencoded";
			request.CookieContainer = Cookies;
			foreach (string name in Headers)
			{
				request.Headers[name] = Headers[name];
			}

			SetCertificate(request);
			GetResponseAsync(request);
		}

		public void PostAsync()
		{
			CurrentRequest = WebRequest.Create(RemoteUrl) as HttpWebRequest;
			HttpWebRequest request = CurrentRequest;
			request.Method = "POST";
			request.ContentType = "application/x-www-form-urlencoded";
			request.CookieContainer = Cookies;
			foreach (string name in Headers)
			{
				request.Headers[name] = Headers[name];
			}

			SetCertificate(request);

			// With Params, the body is written in the request-stream callback and the response is
			// requested only after that write; without Params, the response is requested at once.
			if (0 < Params.Count)
			{
				byte[] bytes = Encoding.UTF8.GetBytes(Params.ToQueryString());
				request.ContentLength = bytes.Length;
				// A new token marks this request-stream step; if a later call replaces
				// CurrentAsyncState first, this callback does nothing.
				CurrentAsyncState = new AsyncState(AsyncState.StateType.RequestPending);
				request.BeginGetRequestStream((IAsyncResult result) =>
				{
					if (result.AsyncState == CurrentAsyncState)
					{
						try
						{
							if (0 < bytes.Length)
							{
								using (Stream stream = request.EndGetRequestStream(result))
								{
									stream.Write(bytes, 0, bytes.Length);
								}
							}

							// GetResponseAsync immediately replaces this token with a new
							// ResponsePending one.
							CurrentAsyncState.State = AsyncState.StateType.RequestComplete;
							this.GetResponseAsync(request);
						}
						catch (WebException exception)
						{
							// Errors here are raised inside the callback and reach the caller only
							// through OnTimeout or OnException.
							ProcessException(exception);
						}
					}
					else
					{
					}
				}, CurrentAsyncState);
			}
			else
			{
				this.GetResponseAsync(request);
			}
		}

		public void GetDataAsync()
		{
			CurrentRequest = WebRequest.Create(QueryUrl) as HttpWebRequest;
			HttpWebRequest request = CurrentRequest;
			request.Method = "GET";
			request.ContentType = "application/x-www-form-urlencoded";
			request.CookieContainer = Cookies;
			foreach (string name in Headers)
			{
				request.Headers[name] = Headers[name];
			}

			SetCertificate(request);
			GetResponseDataAsync(request);
		}

		/// <summary>
		/// Builds the same multipart body and length as PostData, writes it once the request stream
		/// is available, then starts GetResponseAsync.
		/// </summary>
		public void PostDataAsync(KeyValuePair<string, string> dataKeyValue, byte[] datas)
		{
			string boundaryPrefix = "----------------------------";
			string boundary = boundaryPrefix + DateTime.Now.Ticks.ToString("x");

			CurrentRequest = WebRequest.Create(RemoteUrl) as HttpWebRequest;
			HttpWebRequest request = CurrentRequest;
			request.Method = "POST";
			request.KeepAlive = true;
			request.ContentType = string.Format("multipart/form-data; boundary={0}", boundary);
			request.CookieContainer = Cookies;
			foreach (string name in Headers)
			{
				request.Headers[name] = Headers[name];
			}

			SetCertificate(request);

			request.ContentLength = 0;

			string parameter = string.Empty;
			foreach (string key in Params)
			{
				parameter += string.Format("\r\n--{2}\r\nContent-Disposition: form-data; name=\"{0}\";\r\n\r\n{1}"
					, key, Params[key], boundary);
			}
			byte[] parameterbytes = Encoding.UTF8.GetBytes(parameter);
			request.ContentLength += parameterbytes.Length;

			string header = string.Format("\r\n--{2}\r\nContent-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n",
			dataKeyValue.Key, dataKeyValue.Value, boundary);
			byte[] headerbytes = Encoding.UTF8.GetBytes(header);
			request.ContentLength += headerbytes.Length + datas.Length;

			byte[] boundarybytes = Encoding.UTF8.GetBytes(string.Format("\r\n--{0}--\r\n", boundary));
			request.ContentLength += boundarybytes.Length;

			CurrentAsyncState = new AsyncState(AsyncState.StateType.RequestPending);
			request.BeginGetRequestStream((IAsyncResult result) =>
			{
				if (result.AsyncState == CurrentAsyncState)
				{
					try
					{
						using (Stream stream = request.EndGetRequestStream(result))
						{
							stream.Write(parameterbytes, 0, parameterbytes.Length);
							stream.Write(headerbytes, 0, headerbytes.Length);
							stream.Write(datas, 0, datas.Length);
							stream.Write(boundarybytes, 0, boundarybytes.Length);
						}

						CurrentAsyncState.State = AsyncState.StateType.RequestComplete;
						this.GetResponseAsync(request);
					}
					catch (WebException exception)
					{
						ProcessException(exception);
					}
				}
				else
				{
				}
			}, CurrentAsyncState);
		}

		#endregion

		/// <summary>
		/// Adds the certificate from CertificateFilePath only when the path is set and the file
		/// exists; otherwise the request goes without one, and true is returned either way.
		/// </summary>
		protected bool SetCertificate(HttpWebRequest request)
		{
			if (!string.IsNullOrEmpty(CertificateFilePath) &&
				File.Exists(CertificateFilePath))
			{
				X509Certificate certificate = X509Certificate.CreateFromCertFile(CertificateFilePath);
				request.ClientCertificates.Add(certificate);
			}
			return true;
		}

		/// <summary>
		/// Blocking read of the whole response as text, trimmed of surrounding whitespace; any
		/// WebException, including HTTP error statuses thrown by GetResponse, yields an empty
		/// string after ProcessException.
		/// </summary>
		protected string GetResponse(HttpWebRequest request)
		{
			try
			{
				using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
				{
					StreamReader reader = new StreamReader(response.GetResponseStream());
					return reader.ReadToEnd().Trim();
				}
			}
			catch (WebException exception)
			{
				ProcessException(exception);
				return string.Empty;
			}
		}

		/// <summary>
		/// Virtual, and also called from the PostAsync and PostDataAsync callbacks; sets a fresh
		/// ResponsePending token, and the callback reads the body and raises OnResponse only if
		/// that token is still current.
		/// </summary>
		protected virtual void GetResponseAsync(HttpWebRequest request)
		{
			CurrentAsyncState = new AsyncState(AsyncState.StateType.ResponsePending);
			request.BeginGetResponse((IAsyncResult result) =>
			{
				if (result.AsyncState == CurrentAsyncState)
				{
					try
					{
						using (HttpWebResponse response = request.EndGetResponse(result) as HttpWebResponse)
						{
							StreamReader reader = new StreamReader(response.GetResponseStream());
							// The state is marked complete before OnResponse runs, so the handler
							// already sees ResponseComplete.
							CurrentAsyncState.State = AsyncState.StateType.ResponseComplete;
							OnResponse(reader.ReadToEnd().Trim());
						}
					}
					catch (WebException exception)
					{
						ProcessException(exception);
					}
				}
				else
				{
				}
			}, CurrentAsyncState);
		}



		/// <summary>
		/// Copies the response stream into memory 1024 bytes at a time until Read returns 0; a
		/// WebException yields null rather than an empty array.
		/// </summary>
		protected byte[] GetResponseData(HttpWebRequest request)
		{
			try
			{
				using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
				{
					Stream stream = response.GetResponseStream();
					using (MemoryStream memory = new MemoryStream())
					{
						byte[] buffer = new byte[1024];
						int count = 0;
						while (0 < (count = stream.Read(buffer, 0, buffer.Length)))
						{
							memory.Write(buffer, 0, count);
						}

						return memory.ToArray();
					}
				}
			}
			catch (WebException exception)
			{
				ProcessException(exception);
				return null;
			}
		}

		protected virtual void GetResponseDataAsync(HttpWebRequest request)
		{
			CurrentAsyncState = new AsyncState(AsyncState.StateType.ResponsePending);
			request.BeginGetResponse((IAsyncResult result) =>
			{
				if (result.AsyncState == CurrentAsyncState)
				{
					try
					{
						using (HttpWebResponse response = request.EndGetResponse(result) as HttpWebResponse)
						{
							using (Stream stream = response.GetResponseStream())
							{
								using (MemoryStream memory = new MemoryStream())
								{
									byte[] buffer = new byte[1024];
									int count = 0;
									while (0 < (count = stream.Read(buffer, 0, buffer.Length)))
									{
										memory.Write(buffer, 0, count);
									}

									CurrentAsyncState.State = AsyncState.StateType.ResponseComplete;
									OnResponseData(memory.ToArray());
								}
							}
						}
					}
					catch (WebException exception)
					{
						ProcessException(exception);
					}
				}
				else
				{
				}
			}, CurrentAsyncState);
		}

		/// <summary>
		/// A Timeout status goes to OnTimeout and every other status to OnException; exceptions of
		/// other types are not caught by the callers and propagate.
		/// </summary>
		protected void ProcessException(WebException exception)
		{
			if (WebExceptionStatus.Timeout == exception.Status)
			{
				OnTimeout();
			}
			else
			{
				OnException(exception);
			}
		}
	}
}
