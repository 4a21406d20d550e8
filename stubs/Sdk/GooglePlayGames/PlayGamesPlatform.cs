// Stand-in for Google Play Games for Unity (PlayGamesPlatform, PlayGamesLocalUser): Unity's local platform with a
// fixed local account (id g1000000001, "Local Player", token "local-token-" + id), sign-in always accepted.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : Local
	{
		private static PlayGamesPlatform sInstance;

		private PlayGamesPlatform() : base(new PlayGamesLocalUser())
		{
		}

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
			((PlayGamesLocalUser)localUser).SignOut();
		}
	}

	public class PlayGamesLocalUser : LocalUser
	{
		internal PlayGamesLocalUser() : base("Local Player", "g1000000001")
		{
		}

		public string accessToken { get { return mAuthenticated ? "local-token-" + id : ""; } }

		internal void SignOut()
		{
			mAuthenticated = false;
		}
	}
}
