// Stand-in game server: the HTTP services on one port: the CDN's two JSON files, the auth service (form POSTs answered in the
// {domain, api, sequence, result, ...} shape NetworkCoreWS.Server.ParseResponse reads) and the web front's plain text pages.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Web;
using Protocol;

namespace StandIn
{
	public class HttpService
	{
		public const string ChatUri = "amqp://guest:guest@127.0.0.1:5672/";

		World mWorld;
		int mHttpPort;
		int mGamePort;

		public HttpService(World world, int httpPort, int gamePort)
		{
			mWorld = world;
			mHttpPort = httpPort;
			mGamePort = gamePort;
		}

		string Base
		{
			get { return "http://127.0.0.1:" + mHttpPort + "/"; }
		}

		public void Handle(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath.Trim('/');
			string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
			NameValueCollection form = HttpUtility.ParseQueryString(body);
			string text;
			string type = "application/json";
			lock (mWorld)
			{
				if (path.StartsWith("cdn/"))
				{
					text = Cdn(path.Substring(4));
				}
				else if (path.StartsWith("auth/"))
				{
					text = Api(path.Substring(5), form, context.Request.Headers);
				}
				else if (path == "web/web_protocol/getlink")
				{
					text = Api("web_protocol/getlink", form, context.Request.Headers);
				}
				else if (path.StartsWith("web/"))
				{
					text = Page(path.Substring(4));
					type = "text/plain; charset=utf-8";
				}
				else
				{
					text = null;
				}
			}
			byte[] bytes = Encoding.UTF8.GetBytes(text ?? "not found");
			context.Response.StatusCode = text == null ? 404 : 200;
			context.Response.ContentType = type;
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		// README "Stand-in server": the server status config and the asset bundle version file.
		string Cdn(string file)
		{
			Dictionary<string, object> json = new Dictionary<string, object>();
			if (file == "ServerStatus.json")
			{
				json["IsValid"] = true;
				json["AuthURL"] = Base + "auth/";
				json["WebFrontURL"] = Base + "web/";
				json["Status"] = true;
				json["StatusMessage"] = "RPGM stand-in server: start failed at step {0}";
				json["AdminPass"] = string.Empty;
				json["AppVersions"] = new Dictionary<string, string> { { AppConstants.BundleVersionName, "InService" } };
				return JsonSerializer.Serialize(json);
			}
			if (file == "AssetBundleVersion.json")
			{
				json["IsValid"] = true;
				json["Bundles"] = new object[0];
				return JsonSerializer.Serialize(json);
			}
			return null;
		}

		string Api(string api, NameValueCollection form, NameValueCollection headers)
		{
			string[] parts = api.Split('/');
			if (parts.Length != 2)
			{
				return null;
			}
			Dictionary<string, object> json = new Dictionary<string, object>();
			json["domain"] = parts[0];
			json["api"] = parts[1];
			ulong sequence;
			ulong.TryParse(form["sequence"], out sequence);
			json["sequence"] = sequence;
			json["result"] = Answer(api, form, headers, json);
			return JsonSerializer.Serialize(json);
		}

		// The result code of the call (Protocol.baseConst), its other fields put into the answer.
		int Answer(string api, NameValueCollection form, NameValueCollection headers, Dictionary<string, object> json)
		{
			Account account = mWorld.FindAccount(form["guid"]);
			switch (api)
			{
				case "status/check":
					return baseConst.Result_OK;
				case "status/device":
					int count = 0;
					foreach (Account a in mWorld.Accounts.Values)
					{
						count += a.Device == form["device"] ? 1 : 0;
					}
					json["count"] = count;
					return baseConst.Result_OK;
				case "authentication/createguid":
					json["guid"] = mWorld.CreateAccount(form["device"] ?? string.Empty).Guid;
					return baseConst.Result_OK;
				case "authentication/preparesession":
					if (account == null)
					{
						return baseConst.Result_Fail;
					}
					json["bindtype"] = account.BindType;
					return baseConst.Result_OK;
				case "authentication/bindsocialuser":
					return Bind(account, form, json);
				case "authentication/unbindsocialuser":
					if (account == null)
					{
						return baseConst.Result_InvalidBindSocialGuid;
					}
					account.BindType = bindSocialUserType.None;
					account.UserId = string.Empty;
					json["guid"] = account.Guid;
					return baseConst.Result_OK;
				case "authentication/opensession":
					if (account == null)
					{
						return baseConst.Result_InvalidBindSocialGuid;
					}
					if (account.BindType == bindSocialUserType.None)
					{
						return baseConst.Result_NotBindSocialUser;
					}
					if (account.BindType != bindSocialUserType.Guest && account.UserId != (form["userid"] ?? string.Empty))
					{
						return baseConst.Result_NotFoundBindSocailUserId;
					}
					account.SessionId = Guid.NewGuid().ToString("N");
					json["sessionid"] = account.SessionId;
					json["guid"] = account.Guid;
					return baseConst.Result_OK;
				case "server/gameserver":
					json["ip"] = "127.0.0.1";
					json["port"] = mGamePort;
					return baseConst.Result_OK;
				case "server/chatserver":
					if (!BrokerListens())
					{
						return baseConst.Result_Fail;
					}
					json["uri"] = ChatUri;
					return baseConst.Result_OK;
				case "web_protocol/getlink":
					if (!IsSession(headers["sessionid"]))
					{
						return baseConst.Result_SessionError;
					}
					string extras = form["extras"];
					json["url"] = Base + "web/" + (form["lang"] ?? "en") + "/" + form["location"] + (string.IsNullOrEmpty(extras) ? string.Empty : "?extras=" + Uri.EscapeDataString(extras));
					return baseConst.Result_OK;
			}
			return baseConst.Result_Invalid;
		}

		// Binds the guid to a social user; the user bound to another guid is refused when inserting, moved when updating.
		int Bind(Account account, NameValueCollection form, Dictionary<string, object> json)
		{
			int bindType, method;
			int.TryParse(form["bindtype"], out bindType);
			int.TryParse(form["method"], out method);
			string userId = form["userid"] ?? string.Empty;
			if (account == null)
			{
				return baseConst.Result_InvalidBindSocialGuid;
			}
			if (bindType < bindSocialUserType.Guest || bindType > bindSocialUserType.Facebook)
			{
				return baseConst.Result_Invalid;
			}
			foreach (Account other in mWorld.Accounts.Values)
			{
				if (other != account && bindType != bindSocialUserType.Guest && other.BindType == bindType && other.UserId == userId)
				{
					if (method == bindSocialUserMethod.Insert)
					{
						json["guid"] = other.Guid;
						json["bindtype"] = bindType;
						return baseConst.Result_DuplicateUserId;
					}
					other.BindType = bindSocialUserType.None;
					other.UserId = string.Empty;
				}
			}
			account.BindType = bindType;
			account.UserId = userId;
			json["guid"] = account.Guid;
			json["bindtype"] = bindType;
			return baseConst.Result_OK;
		}

		// The chat server is only handed out while a broker listens: the client's chat would retry a dead one on a thread
		// whose failure ends the program.
		internal static bool BrokerListens()
		{
			try
			{
				using (System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient())
				{
					client.Connect("127.0.0.1", 5672);
					return true;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		bool IsSession(string sessionId)
		{
			foreach (Account account in mWorld.Accounts.Values)
			{
				if (!string.IsNullOrEmpty(sessionId) && account.SessionId == sessionId)
				{
					return true;
				}
			}
			return false;
		}

		// The web front's pages as plain text: "<lang>/<location>" (WebFrontGet, getlink) or "goto/RPGM/<location>/<lang>".
		string Page(string path)
		{
			StringBuilder page = new StringBuilder("RPGM stand-in web front: " + path + "\n\n");
			if (path.Contains("agreement"))
			{
				page.Append("Terms of service: this is a stand-in server on this machine; accounts live until it stops.\n");
			}
			else if (path.Contains("coupon"))
			{
				page.Append("Coupons (enter one in Options > Coupon):\n");
				foreach (string code in mWorld.CouponBook.Keys)
				{
					page.Append(code + "\n");
				}
			}
			else if (path.Contains("rank") || path.Contains("arena"))
			{
				List<GameUser> users = new List<GameUser>(mWorld.Users.Values);
				users.Sort((a, b) => b.Rating.CompareTo(a.Rating));
				foreach (GameUser user in users)
				{
					page.AppendFormat("{0} {1} {2}W {3}L\n", user.NickName, user.Rating, user.Win, user.Defeat);
				}
			}
			else if (path.Contains("products/detail/"))
			{
				page.Append("Shop item " + path.Substring(path.LastIndexOf('/') + 1) + "\n");
			}
			else
			{
				page.AppendFormat("{0} accounts, {1} game users.\n", mWorld.Accounts.Count, mWorld.Users.Count);
			}
			return page.ToString();
		}
	}
}
