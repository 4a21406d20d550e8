/*
 * Holds integer code tables for results, social-bind types and bind methods, plus StatusSender,
 * which sends status requests through the shared Sender. The two halves of each route match
 * StatusParser's "status" domain and an api name it handles.
 */
using System.Collections.Specialized;

namespace Protocol
{
	/// <summary>
	/// By their names, results group by hundreds: 1xx session and hero, 2xx table data, 3xx user id
	/// and 4xx social binding, with 0 meaning success.
	/// </summary>
	public class baseConst
	{
		public const int Result_OK = 0;
		public const int Result_Fail = -1;
		public const int Result_Invalid = 1;
		public const int Result_DBError = 10;
		public const int Result_SessionError = 101;
		public const int Result_SessionExpired = 102;
		public const int Result_NotFoundSelectedHero = 103;
		public const int Result_NotFoundTableData = 201;
		public const int Result_TableError = 202;

		public const int Result_DuplicateUserId = 301;
		public const int Result_InvalidUserId = 302;

		public const int Result_NotBindSocialUser = 401;
		public const int Result_NotFoundBindSocailUserId = 402;
		public const int Result_InvalidBindSocialGuid = 403;
	}

	public class bindSocialUserType
	{
		public const int None = 0;
		public const int Guest = 1;
		public const int Google = 2;
		public const int Facebook = 3;
	}

	public class bindSocialUserMethod
	{
		public const int Insert = 0;
		public const int Update = 1;
	}

	public class StatusSender
	{
		public StatusSender(Sender sender)
		{
			Sender = sender;
		}
		
		public Sender Sender { get; set; }

		public bool Check(string guid)
		{
			NameValueCollection collection = new NameValueCollection();
			// Formatting with "{0}" turns a null guid into an empty string, so the key is always
			// sent with a string value.
			collection["guid"] = string.Format("{0}", guid);
			return Sender.CallAPI("status/check", collection);
		}
		public bool Device(string device)
		{
			NameValueCollection collection = new NameValueCollection();
			collection["device"] = string.Format("{0}", device);
			return Sender.CallAPI("status/device", collection);
		}
	}
}
