// Stand-in for Google Play Games for Unity (PlayGamesPlatform, PlayGamesLocalUser): sign-in as a fixed local
// account (id g1000000001, "Local Player", token "local-token-" + id), always accepted; no achievements, scores or friends.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private static PlayGamesPlatform sInstance;
		private readonly PlayGamesLocalUser mLocalUser = new PlayGamesLocalUser();

		public static PlayGamesPlatform Instance
		{
			get { return sInstance ?? (sInstance = new PlayGamesPlatform()); }
		}

		// Makes it Unity's Social.Active.
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public void SignOut()
		{
			mLocalUser.mAuthenticated = false;
		}

		public ILocalUser localUser { get { return mLocalUser; } }
		public void Authenticate(ILocalUser user, Action<bool> callback) { mLocalUser.Authenticate(callback); }
		public void LoadFriends(ILocalUser user, Action<bool> callback) { callback(false); }
		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { callback(new IUserProfile[0]); }
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }
		public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { callback(new IAchievementDescription[0]); }
		public void LoadAchievements(Action<IAchievement[]> callback) { callback(new IAchievement[0]); }
		public IAchievement CreateAchievement() { return null; }
		public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
		public void LoadScores(string leaderboardID, Action<IScore[]> callback) { callback(new IScore[0]); }
		public void LoadScores(ILeaderboard board, Action<bool> callback) { callback(false); }
		public ILeaderboard CreateLeaderboard() { return null; }
		public bool GetLoading(ILeaderboard board) { return false; }
		public void ShowAchievementsUI() { }
		public void ShowLeaderboardUI() { }
	}

	public class PlayGamesLocalUser : ILocalUser
	{
		private const string LocalUserId = "g1000000001";
		internal bool mAuthenticated;

		public void Authenticate(Action<bool> callback)
		{
			mAuthenticated = true;
			if (callback != null)
				callback(true);
		}

		public void LoadFriends(Action<bool> callback) { callback(false); }
		public IUserProfile[] friends { get { return new IUserProfile[0]; } }
		public bool authenticated { get { return mAuthenticated; } }
		public bool underage { get { return false; } }
		public string userName { get { return mAuthenticated ? "Local Player" : ""; } }
		public string id { get { return mAuthenticated ? LocalUserId : ""; } }
		public string accessToken { get { return mAuthenticated ? "local-token-" + LocalUserId : ""; } }
		public bool isFriend { get { return false; } }
		public UserState state { get { return mAuthenticated ? UserState.Online : UserState.Offline; } }
		public Texture2D image { get { return null; } }
	}
}
