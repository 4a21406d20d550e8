/*
 * Signs in through SocialUtils with the Facebook or Google Play platform and checks the local user
 * and access token it then exposes. SignIn asserts success right after SignInAsync returns, so
 * these tests need the callback to have run synchronously. The tests also cover sign-out, waiting
 * for a Google token, and a user of neither platform. Each test resets EngineHost first.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

namespace RPGM.Tests
{
	// Sign-in of the game's own FacebookPlatform and SocialUtils, through the Facebook and Google Play stand-ins.
	[Collection("Engine")]
	public class SdkTests
	{
		/// <summary>
		/// This empty component only serves as the MonoBehaviour that SocialUtils' sign-out and
		/// token calls take.
		/// </summary>
		private class Host : MonoBehaviour
		{
		}

		private static void SignIn(bool facebook)
		{
			bool? signedIn = null;
			if (facebook)
				SocialUtils.InitFacebookAsync();
			else
				SocialUtils.InitGooglePlay();
			SocialUtils.SignInAsync(ok => signedIn = ok);
			Assert.True(signedIn);
		}

		[Fact]
		public void FacebookSignInGivesTheUsersIdNameEmailAndToken()
		{
			EngineHost.Reset();
			SignIn(true);

			FacebookLocalUser user = Assert.IsType<FacebookLocalUser>(Social.localUser);
			Assert.Equal(FB.UserId, user.id);
			Assert.Equal("Local Player", user.userName);
			Assert.Equal("player@localhost", user.Email);
			// The Facebook token must be non-empty and equal to FB.AccessToken.
			Assert.NotEqual("", SocialUtils.GetAccessToken());
			Assert.Equal(FB.AccessToken, SocialUtils.GetAccessToken());
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void SignOutReportsSuccessOnceLoggedOutAndDropsTheToken(bool facebook)
		{
			EngineHost.Reset();
			SignIn(facebook);
			bool? signedOut = null;
			SocialUtils.SignOutAsync(new GameObject("Host").AddComponent<Host>(), ok => signedOut = ok);

			// After sign-out, success must already have been reported, the local user must no
			// longer be authenticated, and the token must be empty, on both platforms.
			Assert.True(signedOut);
			Assert.False(Social.localUser.authenticated);
			Assert.Equal("", SocialUtils.GetAccessToken());
		}

		[Fact]
		public void GoogleTokenIsAwaitedOnlyForASignedInUser()
		{
			EngineHost.Reset();
			Host host = new GameObject("Host").AddComponent<Host>();
			SocialUtils.InitGooglePlay();
			PlayGamesPlatform.Instance.SignOut();
			bool tokenReady = false;
			// While no one is signed in, the callback must not fire even after a frame. Once
			// signed in, it fires before the call returns.
			SocialUtils.GetLocalUserAccessTokenAsync(host, () => tokenReady = true);
			EngineHost.Frame(0.1f);
			Assert.False(tokenReady);

			SignIn(false);
			SocialUtils.GetLocalUserAccessTokenAsync(host, () => tokenReady = true);
			Assert.True(tokenReady);
			Assert.Equal(((PlayGamesLocalUser)Social.localUser).accessToken, SocialUtils.GetAccessToken());
		}

		[Fact]
		public void NoTokenWithoutAFacebookOrGoogleUser()
		{
			EngineHost.Reset();
			// After a reset the local user belongs to neither platform. It authenticates, yet
			// SocialUtils still returns an empty token.
			Social.localUser.Authenticate(null);

			Assert.True(Social.localUser.authenticated);
			Assert.Equal("", SocialUtils.GetAccessToken());
		}
	}
}
