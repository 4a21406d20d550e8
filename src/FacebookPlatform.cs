/*
 * Adapts the Facebook SDK to Unity's social-platform interfaces, so that Social.Active routes
 * login and profile lookups through FB. FacebookPlatform is a lazily created singleton that owns
 * one FacebookLocalUser, and that user hands login and Graph requests back to it. Activate
 * installs the platform and initializes the SDK before calling back. Name, email and picture are
 * fetched asynchronously on first read after login and then cached. Achievements, leaderboards,
 * friends and user loading are empty stubs.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Facebook;
using LitJson;

public class FacebookLocalUser : ILocalUser
{
	/// <summary>
	/// Back-reference used to delegate login and Graph calls; the platform creates this user with
	/// itself as owner.
	/// </summary>
	internal FacebookPlatform facebookPlatform;

	private	string		username;
	private	string		email;
	private Texture2D	picture;

	public FacebookLocalUser(FacebookPlatform facebookPlatform)
	{
		this.facebookPlatform = facebookPlatform;
	}

	public void Authenticate(Action<bool> callback)
	{
		this.facebookPlatform.Authenticate(callback);
	}

	public void LoadFriends(Action<bool> callback)
	{
	}

	public IUserProfile[] friends
	{
		get { return null; }
	}

	public bool authenticated
	{
		get { return facebookPlatform.IsAuthenticated(); }
	}

	public bool underage
	{
		get { return true; }
	}
	
	public string userName
	{
		get
		{
			// Starts an asynchronous fetch and returns the current value, so reads made before the
			// reply arrives yield null. Each such read issues another request while username stays
			// empty.
			if (authenticated == true && string.IsNullOrEmpty(username) == true) {
				GetMe();
			}
			return username;
		}
	}

	public string id
	{
		get
		{
			if (authenticated == true) {
				return FB.UserId;
			}
			return string.Empty;
		}
	}
	
	public Texture2D image
	{
		get
		{
			// Same lazy pattern as userName. A failed request stores null through GetPicture's
			// callback, so the next read retries.
			if (authenticated == true && null == picture) {
				GetPicture();
			}
			return picture;
		}
	}

	public string Email
	{
		get
		{
			if (authenticated == true && string.IsNullOrEmpty(email) == true) {
				GetMe();
			}
			return email;
		}
	}

	public string accessToken
	{
		get
		{
			if (authenticated == true) {
				return FB.AccessToken;
			}
			return string.Empty;
		}
	}

	public bool isFriend
	{
		get { return true; }
	}
	
	public UserState state
	{
		get { return UserState.Online; }
	}

	public void GetMe()
	{
		this.facebookPlatform.GetMe((string text) => {
			if (string.IsNullOrEmpty(text) == false) {
				JsonData jsonData = JsonMapper.ToObject(text);
				if (jsonData != null) {
					username	= jsonData["name"].ToString();
					// Email is copied only when the key is present; otherwise it stays empty and
					// later Email reads request it again.
					if (((System.Collections.IDictionary)jsonData).Contains("email")) email = jsonData["email"].ToString();
				}
			}
		});
	}

	public void GetPicture()
	{
		this.facebookPlatform.GetPicture((Texture2D texture) => {
			picture = texture;
		});
	}
}

public class FacebookPlatform : ISocialPlatform
{
	private FacebookLocalUser facebookLocalUser;
	private FacebookPlatform()
	{
		facebookLocalUser = new FacebookLocalUser(this);
	}

	private static volatile FacebookPlatform instance = null;

	public ILocalUser localUser
	{
		get { return facebookLocalUser; }
	}

	public static FacebookPlatform Instance
	{
		get
		{
			if (instance == null) {
				instance = new FacebookPlatform();
			}
			return instance;
		}
	}

	/************************************************
	 * Extern
	 ***********************************************/
	// Call by Unity Authenticate(if a Unity Social InterFace)
	public static FacebookPlatform Activate(Action callback = null)
	{
		// The platform is installed before initialization. The callback runs at once when the SDK
		// is already initialized, otherwise after FB.Init completes.
		Social.Active = Instance as ISocialPlatform;

		if (FB.IsInitialized == true) {
			if (callback != null) callback();
		}
		else {
			FB.Init(() => {
				if (callback != null) callback();
			}, null, null);
		}

		return Instance;
	}

	public void LoadUsers(string[] userIds, Action<IUserProfile[]> callback)
	{
	}

	public void ReportProgress(string achievementID,	double progress, Action<bool> callback)
	{
	}

	public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
	{
	}

	public void LoadAchievements(Action<IAchievement[]> callback)
	{
	}

	public IAchievement CreateAchievement()
	{
		return null;
	}

	public void ReportScore(long score, string board, System.Action<bool> callback)
	{
	}

	public void LoadScores(string leaderboardId, Action<IScore[]> callback)
	{
	}

	public void LoadScores(ILeaderboard board, System.Action<bool> callback)
	{
	}

	public bool GetLoading(ILeaderboard board)
	{
		return true;
	}

	public ILeaderboard CreateLeaderboard()
	{
		return null;
	}

	public void LoadFriends(ILocalUser user, System.Action<bool> callback)
	{
	}

	public void ShowAchievementsUI()
	{
	}

	public void ShowLeaderboardUI()
	{
	}

	public void Authenticate(Action<bool> callback)
	{
		// Asks for profile and email permissions. It reports the is_logged_in flag from the result
		// JSON, and reports false on an error or empty text.
		FB.Login("public_profile,email", result => {
			if (string.IsNullOrEmpty(result.Error) == true && string.IsNullOrEmpty(result.Text) == false) {
				JsonData jsonData = JsonMapper.ToObject(result.Text);
				if (jsonData != null) {
					callback((bool)jsonData["is_logged_in"]);
				}
			}
			else {
				callback(false);
			}
		});
	}

	public void Authenticate(ILocalUser unused, Action<bool> callback)
	{
		this.Authenticate(callback);
	}

	// Call by Unity 
	public bool IsAuthenticated()
	{
		return FB.IsLoggedIn;
	}

	public void SignOut()
	{
		FB.Logout();
		// A fresh user drops the cached name, email and picture; callers still holding the
		// previous localUser object keep its old cache.
		facebookLocalUser = new FacebookLocalUser(this);
	}

	public bool IsInitialized()
	{
		return FB.IsInitialized;
	}

	public void GetMe(Action<string> callback)
	{
		// Passes the raw JSON text to the caller, or null when the Graph call reports an error;
		// FacebookLocalUser.GetMe parses it.
		FB.API("/me?fields=name,email", HttpMethod.GET, result => {
			if (string.IsNullOrEmpty(result.Error) == false) {
				callback(null);
			}
			else {
				callback(result.Text);
			}
		}, null);
	}

	public void GetPicture(Action<Texture2D> callback)
	{
		// Returns the fetched texture, or null on error, which FacebookLocalUser stores as its
		// picture.
		FB.API("/me/picture", HttpMethod.GET, result => {
			if (string.IsNullOrEmpty(result.Error) == false) {
				callback(null);
			}
			else {
				callback(result.Texture);
			}
		}, null);
	}
}
