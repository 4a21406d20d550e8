// Stand-in for the Facebook SDK for Unity (pre-7 API: FB, FBResult, FBAppEventName, HttpMethod): sign-in as a
// fixed local account (id 1000000001, "Local Player", token "local-token-" + id), "/me" answered from that
// account, app events written to the log. Nothing leaves the machine.
using System.Collections.Generic;
using System.Text.Json;
using Facebook;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate(FBResult result);

	/// <summary>
	/// This stub has only GET; the SDK's HttpMethod also has POST and DELETE.
	/// </summary>
	public enum HttpMethod
	{
		GET,
	}
}

public class FBResult
{
	public FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }
	public string Error { get; private set; }
	public Texture2D Texture { get; internal set; }
}

// Not sealed: the game derives its own event names from it.
public class FBAppEventName
{
	public const string AchievedLevel = "fb_mobile_level_achieved";
	public const string CompletedTutorial = "fb_mobile_tutorial_completion";
}

public sealed class FB
{
	private const string LocalUserId = "1000000001";
	private const string LocalUserName = "Local Player";
	private const string LocalUserEmail = "player@localhost";

	private static bool sInitialized;
	private static bool sLoggedIn;

	public static bool IsInitialized { get { return sInitialized; } }
	public static bool IsLoggedIn { get { return sLoggedIn; } }
	public static string UserId { get { return sLoggedIn ? LocalUserId : ""; } }
	public static string AccessToken { get { return sLoggedIn ? "local-token-" + LocalUserId : ""; } }

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		sInitialized = true;
		if (onInitComplete != null)
			onInitComplete();
	}

	public static void ActivateApp()
	{
		Debug.Log("FB.ActivateApp");
	}

	// The login dialog of the local account: always accepted once FB.Init has run.
	public static void Login(string scope, FacebookDelegate callback = null)
	{
		FBResult result;
		if (!sInitialized)
			result = new FBResult(null, "FB.Init() has not been called");
		else
		{
			sLoggedIn = true;
			result = new FBResult(Json(new Dictionary<string, object> { { "is_logged_in", true }, { "user_id", UserId }, { "access_token", AccessToken } }), null);
		}
		if (callback != null)
			callback(result);
	}

	public static void Logout()
	{
		sLoggedIn = false;
	}

	// Graph requests about the signed-in user: "/me[?fields=...]" (id, name, email) and "/me/picture" (a blank texture).
	public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		string path = query.Split('?')[0];
		FBResult result;
		if (!sLoggedIn)
			result = new FBResult(null, "An active access token must be used to query information about the current user.");
		else if (path == "/me")
			result = new FBResult(Json(new Dictionary<string, object> { { "id", LocalUserId }, { "name", LocalUserName }, { "email", LocalUserEmail } }), null);
		else if (path == "/me/picture")
			result = new FBResult("", null) { Texture = new Texture2D() };
		else
			result = new FBResult(null, "Unsupported request: " + method + " " + query);
		if (callback != null)
			callback(result);
	}

	private static string Json(Dictionary<string, object> values)
	{
		return JsonSerializer.Serialize(values);
	}

	public sealed class AppEvents
	{
		public static void LogEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			Debug.Log("FB.AppEvents.LogEvent " + logEvent + (valueToSum.HasValue ? " " + valueToSum.Value : "") + Params(parameters));
		}

		public static void LogPurchase(float logPurchase, string currency = "USD", Dictionary<string, object> parameters = null)
		{
			Debug.Log("FB.AppEvents.LogPurchase " + logPurchase + " " + currency + Params(parameters));
		}

		private static string Params(Dictionary<string, object> parameters)
		{
			return parameters == null || parameters.Count == 0 ? "" : " " + Json(new Dictionary<string, object>(parameters));
		}
	}
}
