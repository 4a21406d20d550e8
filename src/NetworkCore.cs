/*
 * Server connects a Sender to HTTP delivery and routes JSON responses to per-domain parsers.
 * Initialize must run first: it creates the Sender and installs the OnPost handler that builds
 * each HTTPRequest, copies headers and parameters, hooks exception and timeout callbacks and posts
 * it through ProcessRequest. ParseResponse then offers the raw text to OnPostParse, reads domain,
 * api and sequence, reports profiler timings through OnAPICallback and hands the data to the
 * parser for that domain. Verbose, Headers and Url read through Sender, so they throw
 * NullReferenceException before Initialize.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading;

using Protocol;


namespace NetworkCoreWS
{
	public class Server
	{
		#region external

		public delegate void ExceptionDelegate( Exception exception );
		public delegate void TimeoutDelegate( HTTPRequest request );
		public delegate bool PostParseDelegate( string response, out bool handled );
		public delegate void APICallDelegate(UInt64 sequence, string api);
		public delegate void APICallbackDelegate( UInt64 sequence, string api, APICallInfo callInfo );

		public PostParseDelegate		OnPostParse;
		public APICallDelegate			OnAPICall;
		public APICallbackDelegate		OnAPICallback;
		/// <summary>
		/// Defaults to a no-op so it can be invoked without a null check.
		/// </summary>
		public ExceptionDelegate		OnException = (Exception exception) => {};
		/// <summary>
		/// The default handler only increments the request's TimeoutCnt; it does not resend.
		/// </summary>
		public TimeoutDelegate			OnTimeout = (HTTPRequest request) => { request.TimeoutCnt++; };
		protected Dictionary<string, Parser>	Parsers{ get; set; }
		public Sender					Sender{ get; set; }
		public NameValueCollection		Headers{ get { return Sender.Headers; } }
		public bool						Verbose
		{
			// Reads the shared "verbose" payload Sender adds to every call; any other value,
			// including a missing key, reads as false.
			get	{return "1" == Sender.Payloads["verbose"]? true: false;}
			set	{ if(true == value) Sender.Payloads["verbose"] = "1"; else Sender.Payloads["verbose"] = "0";}
		}
		public string					Url
		{
			get { return Sender.Url; }
			set { Sender.Url = value; }
		}
		public virtual int				Timeout{ get; set; }

		public T CreateParser<T>() where T : Parser, new()
		{
			T parser = new T();
			// Parsers are keyed by GetDomain, and Dictionary.Add throws if that domain already has
			// a parser.
			Parsers.Add(parser.GetDomain(), parser);
			return parser;
		}

		public object GetParser(string domain)
		{
			return Parsers.ContainsKey(domain)? Parsers[domain]: null;
		}

		protected virtual bool ProcessRequest(HTTPRequest request)
		{
			// The response text returned by Post for the configured Timeout is parsed immediately,
			// and its result is the request's result.
			return ParseResponse(request.Post(Timeout));

		}
		
		public virtual void Update( int deltaTime ) 
		{
		}

		public void Initialize( string baseUrl, string cn = null, int timeout = 100000 )
		{
			Sender = new Sender(baseUrl);
			// Runs for every Sender.CallAPI, and its return value becomes CallAPI's result.
			// OnAPICall fires before the request is built, so the start is recorded first.
			Sender.OnPost += (string url, NameValueCollection headers, NameValueCollection parameters, string api, UInt64 sequence) => 
			{ 
				if(null != OnAPICall)
					OnAPICall(sequence, api);
					
				HTTPRequest request = new HTTPRequest(url);
				
				request.SetServerCertificateValidationCheckCN(cn);

				foreach(string header in headers)
				{
					request.Headers[header] = headers[header];
				}
				foreach(string param in parameters)
				{
					request.Params[param] = parameters[param];
				}
				request.OnException += (Exception exception) =>
				{
					OnException(exception);
				};

				// The closure captures this request, so the timeout handler and a later Retry get
				// the same object.
				request.OnTimeout += () =>
				{
					OnTimeout( request );
				};
				return ProcessRequest(request); 
			};
			
			Parsers = new Dictionary<string, Parser>();
			
			Timeout = timeout;
		}

		/// <summary>
		/// Re-posts the same request object with its headers, parameters and callbacks unchanged.
		/// </summary>
		public bool Retry(HTTPRequest request ) 
		{
			return ProcessRequest(request);
		}
		
		#endregion external

		#region internal
								
		protected bool ParseResponse(string response)
		{
			bool handled = false;
			if(null != OnPostParse)
			{
				// The handler's own return value is ignored; only handled decides whether normal
				// parsing is skipped.
				OnPostParse(response, out handled);
				
				if(handled)
					return true;
			}
		
			try
			{
				LitJson.JsonData data = LitJson.JsonMapper.ToObject(response);
				if(null == data)
					return false;
				
				var		domain = JsonExtentions.GetValueString(data, "domain", string.Empty);
				var		api = JsonExtentions.GetValueString(data, "api", string.Empty);
				var		sequence = JsonExtentions.GetValueUnsignedInteger(data, "sequence", 0);
				
				// A missing domain or api yields false without calling OnAPICallback or any
				// parser.
				if(string.IsNullOrEmpty(domain) || string.IsNullOrEmpty(api))
					return false;

				// Size is the response length in characters.
				APICallInfo		callInfo = new APICallInfo(response.Length);
				if(JsonExtentions.Contains(data, "profiler"))
				{
					var		profiler = data["profiler"];
					// Scaled by 1000 and truncated to whole milliseconds, matching the ms shown by
					// APICallInfo: 0.0123 becomes 12.
					callInfo.ControllerTime = (int)(JsonExtentions.GetValueDouble(profiler, "controller", 0) * 1000);
					callInfo.DatabaseTime = (int)(JsonExtentions.GetValueDouble(profiler, "db_total", 0) * 1000);
				}
				if(null != OnAPICallback)
					OnAPICallback(sequence, string.Format("{0}/{1}", domain, api), callInfo);
				
				// A domain with no registered parser still returns true.
				if(Parsers.ContainsKey(domain))
				{
					Parsers[domain].Do(api, data);
				}
			}
			catch(Exception exception)
			{
				// Any exception, whether from JSON parsing, a callback or a parser, goes to
				// OnException, and the call reports false.
				this.OnException(exception);
				return false;
			}
			return true;
		}
		#endregion internal
	}
}
