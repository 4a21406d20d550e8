// Stand-in for the Unity 4 engine (assembly UnityEngine): Social with the local platform (Local, LocalUser), and the UnityEngine.SocialPlatforms interfaces.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		private static ISocialPlatform sActive;

		// The platform in use; a local one (a signed-out local user) until a platform is activated.
		public static ISocialPlatform Active
		{
			get { return sActive ?? (sActive = new Local()); }
			set { sActive = value; }
		}

		public static ILocalUser localUser
		{
			get { return Active.localUser; }
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>
	/// Unity's UserState also has OnlineAndAway, OnlineAndBusy and Playing; only two states exist
	/// here.
	/// </summary>
	public enum UserState
	{
		Online,
		Offline,
	}

	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		bool isFriend { get; }
		UserState state { get; }
		Texture2D image { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		void LoadFriends(Action<bool> callback);
		IUserProfile[] friends { get; }
		bool authenticated { get; }
		bool underage { get; }
	}

	public interface IAchievement
	{
	}

	public interface IAchievementDescription
	{
	}

	public interface IScore
	{
	}

	public interface ILeaderboard
	{
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		IAchievement CreateAchievement();
		void ReportScore(long score, string board, Action<bool> callback);
		void LoadScores(string leaderboardID, Action<IScore[]> callback);
		ILeaderboard CreateLeaderboard();
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
		void Authenticate(ILocalUser user, Action<bool> callback);
		void LoadFriends(ILocalUser user, Action<bool> callback);
		void LoadScores(ILeaderboard board, Action<bool> callback);
		bool GetLoading(ILeaderboard board);
	}

	// The local platform, Social.Active until another is activated (the Google Play Games stand-in is one with its
	// own user): its user signs in at once; no achievements, scores or friends.
	public class Local : ISocialPlatform
	{
		private readonly ILocalUser mUser;

		public Local() : this(new LocalUser("Local", "local"))
		{
		}

		protected Local(ILocalUser user)
		{
			mUser = user;
		}

		public ILocalUser localUser { get { return mUser; } }
		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { callback(new IUserProfile[0]); }
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }
		public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { callback(new IAchievementDescription[0]); }
		public void LoadAchievements(Action<IAchievement[]> callback) { callback(new IAchievement[0]); }
		/// <summary>
		/// Unity's local platform returns a new achievement here and a new leaderboard from
		/// CreateLeaderboard; this stub returns null for both.
		/// </summary>
		public IAchievement CreateAchievement() { return null; }
		public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
		public void LoadScores(string leaderboardID, Action<IScore[]> callback) { callback(new IScore[0]); }
		public ILeaderboard CreateLeaderboard() { return null; }
		public void ShowAchievementsUI() { }
		public void ShowLeaderboardUI() { }
		public void Authenticate(ILocalUser user, Action<bool> callback) { user.Authenticate(callback); }
		public void LoadFriends(ILocalUser user, Action<bool> callback) { user.LoadFriends(callback); }
		public void LoadScores(ILeaderboard board, Action<bool> callback) { callback(false); }
		public bool GetLoading(ILeaderboard board) { return false; }
	}

	public class LocalUser : ILocalUser
	{
		private readonly string mName;
		private readonly string mId;
		protected bool mAuthenticated;

		public LocalUser(string name, string id)
		{
			mName = name;
			mId = id;
		}

		public void Authenticate(Action<bool> callback)
		{
			mAuthenticated = true;
			if (callback != null)
				callback(true);
		}

		public void LoadFriends(Action<bool> callback) { callback(true); }
		public IUserProfile[] friends { get { return new IUserProfile[0]; } }
		public bool authenticated { get { return mAuthenticated; } }
		public bool underage { get { return false; } }
		public string userName { get { return mAuthenticated ? mName : ""; } }
		public string id { get { return mAuthenticated ? mId : ""; } }
		public bool isFriend { get { return false; } }
		public UserState state { get { return mAuthenticated ? UserState.Online : UserState.Offline; } }
		public Texture2D image { get { return null; } }
	}
}
