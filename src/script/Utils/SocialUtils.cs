/*
 * Wraps Unity's Social API for the Google Play Games and Facebook platforms: activating a
 * platform, signing in and out, and reading the local user's picture and access token. Waits run
 * as coroutines on a caller-supplied MonoBehaviour, polling once a second and giving up after
 * TimeoutSec. Callbacks fire when a wait ends, whether or not the awaited value appeared. SignOut
 * reports a Facebook timeout as false, and the picture and token waits call nothing back when the
 * local user has no id.
 */
using System.Collections;
using System;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SocialUtils
{
    const int TimeoutSec = 10;

    public static void InitFacebookAsync(Action callback = null)
    {
        FacebookPlatform.Activate(callback);
    }

    public static void InitGooglePlay(Action callback = null)
    {
        PlayGamesPlatform.Activate();
        if (callback != null)
        {
            callback.Invoke();
        }
    }

    public static string GetAccessToken()
    {
        // The token comes from whichever platform's local user is active. Any other user type
        // gives an empty string, which the token coroutine treats as not ready.
        if (Social.localUser is PlayGamesLocalUser)
        {
            return (Social.localUser as PlayGamesLocalUser).accessToken;
        }

        if (Social.localUser is FacebookLocalUser)
        {
            return (Social.localUser as FacebookLocalUser).accessToken;
        }

        return string.Empty;
    }

    public static void SignInAsync(Action<bool> callback = null)
    {
        // An already authenticated user gets a true callback at once without authenticating again.
        if (Social.localUser.authenticated == true)
        {
            if (callback != null)
            {
                callback.Invoke(true);
            }
        }
        else
        {
            Social.localUser.Authenticate(callback);
        }
    }

    public static void SignOutAsync(MonoBehaviour behaviour, Action<bool> callback = null)
    {
        behaviour.StartCoroutine(SignOut(TimeoutSec, callback));
    }

    public static void GetPictureAsync(MonoBehaviour behaviour, System.Action callback = null)
    {
        behaviour.StartCoroutine(GetPicture(TimeoutSec, callback));
    }

    public static void GetLocalUserAccessTokenAsync(MonoBehaviour behaviour, System.Action callback = null)
    {
        behaviour.StartCoroutine(GetLocalUserAccessToken(TimeoutSec, callback));
    }


    private static IEnumerator SignOut(int timeOut, Action<bool> callback = null)
    {
        var success = true;

        // Play Games signs out without waiting. For Facebook the loop checks once a second and
        // fails once the count passes the timeout, so a timeout of 10 waits up to 11 seconds. Any
        // other platform reports success without signing out.
        if(Social.Active is PlayGamesPlatform)
        {
            (Social.Active as PlayGamesPlatform).SignOut();
        }
        else if (Social.Active is FacebookPlatform)
        {
            var platform = (Social.Active as FacebookPlatform);

            platform.SignOut();

            var waitTime = 0;
            while (platform.IsAuthenticated())
            {
                yield return new WaitForSeconds(1);

                waitTime++;
                if(waitTime > timeOut)
                {
                    success = false;
                    break;
                }
            }
        }

        if(callback != null)
        {
            callback(success);
        }
    }

    private static IEnumerator GetPicture(int timeOut, System.Action callback = null)
    {
        var id = Social.localUser.id;

        // When the local user has no id, nothing happens and even the callback is skipped.
        if (!string.IsNullOrEmpty(id))
        {
            var waitTime = 0;
            // The callback also runs after a timeout, so the image may still be null when it
            // fires.
            while (null == Social.localUser.image)
            {
                yield return new WaitForSeconds(1);

                waitTime++;
                if (waitTime > timeOut)
                {
                    break;
                }
            }

            if(callback != null)
            {
                callback();
            }
        }
    }

    private static IEnumerator GetLocalUserAccessToken(int timeOut, System.Action callback = null)
    {
        var id = Social.localUser.id;

        if (!string.IsNullOrEmpty(id))
        {
            var waitTime = 0;
            // Polls until a token is available or the timeout passes, and the callback cannot tell
            // which of the two happened.
            while (string.IsNullOrEmpty(SocialUtils.GetAccessToken()))
            {
                yield return new WaitForSeconds(1);

                waitTime++;
                if (waitTime > timeOut)
                {
                    break;
                }
            }

            if (callback != null)
            {
                callback();
            }
        }
    }
}
