/*
 * Runs the client's handshake with the authentication server, from obtaining a device guid through
 * opening a session and requesting the game and chat server addresses. Start creates the senders
 * and registers one response handler per packet type, so it must run before Connect or any bind
 * method is used. Connect sends either a guid-creation request or a prepare-session request, and
 * each response handler decides the next request or popup. The guid is stored per auth server URL
 * through ConnectionGuid and read back by the Guid property. The needToReconnect flag links the
 * BindSocial methods to the bind response handler, which reads it to choose between reconnecting
 * and opening a session.
 */
using UnityEngine;
using System;
using NetworkCore;
using NetworkCoreWS;
using Protocol;

public class AuthNetworkInterface : BaseNetworkInterface
{
    /// <summary>
    /// Copied from NetworkManager in Start, so it stays null until then, which is why Update checks
    /// it.
    /// </summary>
    public NetworkCoreWS.Server AuthServer { get; private set; }
    public AuthenticationSender AuthSender { get; private set; }
    public ServerSender ServerSender { get; private set; }

    /// <summary>
    /// Looked up by the auth server URL, so a different server URL gives a different guid; null or
    /// empty means none is stored yet, and Connect then requests one.
    /// </summary>
    public string Guid
    {
        get { return ConnectionGuid.Get(AuthServer.Url); }
    }

    /// <summary>
    /// For bind types 2 and 3 this is the platform social user's id, otherwise the player's
    /// nickname; it is sent with both open-session and bind requests.
    /// </summary>
    public string UserId
    {
        get
        {
            if (SocialType == 2 || SocialType == 3)
            {
                return UnityEngine.Social.localUser.id;
            }
            return PlayerPawn.Instance.MyNickName;
        }
    }

    public string AccessToken
    {
        get { return SocialUtils.GetAccessToken(); }
    }

    /// <summary>
    /// Read from PlayerPawn, which the prepare-session handler updates from the server's reply.
    /// </summary>
    public int SocialType
    {
        get
        {
            return (int)PlayerPawn.Instance.MyAccountBindType;
        }
    }

    /// <summary>
    /// Set true only by BindSocialUpdateAndReconnect and false by BindSocialInsert and
    /// BindSocialUpdate; the bind response handler reads it to pick its next step.
    /// </summary>
    private bool needToReconnect = false;

    /// <summary>
    /// Read only when a bind fails with result 301: true rebinds at once to the guid in the reply,
    /// false lets the user choose through a popup. Nothing in this class assigns it.
    /// </summary>
    public bool emptyGuest = true;

    public void Start()
    {
        AuthServer = NetworkManager.Instance.AuthServer;
        AuthSender = new AuthenticationSender(AuthServer.Sender);
        ServerSender = new ServerSender(AuthServer.Sender);

        AuthenticationParser p;
        p = AuthServer.CreateParser<AuthenticationParser>();

        p.OnAuthenticationCreateguid += packet =>
        {
            if (packet.IsSucceed(packet.Result))
            {
                NetworkManager.Instance.GuidCreated = true;
                // Storing the guid under the server URL lets later reads of Guid, and so the next
                // Connect, send Preparesession instead of requesting a new guid.
                ConnectionGuid.Set(AuthServer.Url, packet.Guid);
                PopupScene.Instance.OpenSelectAuthTypePopup();
            }
            else
            {
                PopupManager.Instance.PushPopupDialog(RPGMLocalization.instance.Get(StringTableManager.STRING_TABLE_SYSTEM, "STR_AUTH_FAIL_GUEST"), string.Empty, PopupData.ButtonType.YES, null);
            }

            return true;
        };

        p.OnAuthenticationPreparesession += packet =>
        {
            int retCode = packet.Result;
            if (packet.IsSucceed(packet.Result))
            {
                PlayerPawn.Instance.MyAccountBindType = packet.Bindtype;
                if (PlayerPawn.Instance.MyAccountBindType == (int)AccountBindInfo.EBindAccountType.Type_Guest)
                {
                    PopupScene.Instance.OpenSelectAuthTypePopup();
                }
                else if (PlayerPawn.Instance.MyAccountBindType == (int)AccountBindInfo.EBindAccountType.Type_Google)
                {
                    OpenSession();
                }
                else
                {
                    PopupScene.Instance.Login();
                }
            }
            else
            {
                // Only result -1 leads to a fresh guid request from the device identifier; any
                // other failure is just logged.
                if (retCode == -1)
                {
                    AuthSender.Createguid(UnityEngine.SystemInfo.deviceUniqueIdentifier);
                }
                NetLog("OnAuthenticationPreparesession result:{0}", retCode.ToString());
            }
            return true;
        };

        p.OnAuthenticationOpensession += packet =>
        {
            int retCode = packet.Result;
            if (packet.IsSucceed(packet.Result))
            {
                // The game and chat address requests are sent only for connections not already up,
                // so a repeated open-session does not set them up twice.
                NetworkManager.Instance.OpenSession(packet.Guid, packet.Sessionid);
                if (!NetworkManager.RPGMInterface.IsConnected)
                {
                    ServerSender.Gameserver();
                }
                if (!NetworkManager.Instance.ChatServer.IsInit)
                {
                    ServerSender.Chatserver();
                }
            }
            else
            {
                // 401 returns the user to auth type selection; 402 and 403 both unbind the social
                // user for the current guid, and a successful unbind opens the same selection
                // popup.
                if (retCode == 401)
                {
                    PopupScene.Instance.OpenSelectAuthTypePopup();
                }
                else if (retCode == 402)
                {
                    AuthSender.Unbindsocialuser(Guid);
                }
                else if (retCode == 403)
                {
                    AuthSender.Unbindsocialuser(Guid);
                }
                NetLog("OnAuthenticationOpensession result:{0}", retCode.ToString());
            }
            return true;
        };

        p.OnAuthenticationBindsocialuser += packet =>
        {
            if (packet.IsSucceed(packet.Result))
            {
                // Pops one network notice and lowers the interface's notice counter.
                NetworkManager.RPGMInterface.PopNetworkNotice();

                // After BindSocialUpdateAndReconnect the auth server is reconnected instead of
                // opening a session here.
                if (needToReconnect)
                {
                    SceneManager.Instance.SetMainUserInfo();
                    NetworkManager.Instance.ReconnectAuthServer();
                }
                else
                {
                    AuthSender.Opensession(packet.Guid, UserId);
                }
            }
            else
            {
                if (packet.Result == 301)
                {
                    if (emptyGuest)
                    {
                        BindSocialUpdateAndReconnect(packet.Guid);
                    }
                    else
                    {
                        // The guid from the reply is handed to PopupScene so the user's choice in
                        // the restore-or-bind popup can use it.
                        PopupScene.Instance.prevBoundGuid = packet.Guid;
                        PopupScene.Instance.OpenSelectRestoreOrBindNewPopup();
                    }
                }
                else
                {
                    PopupManager.Instance.PushPopupDialog(packet.Result.ToString(), RPGMLocalization.instance.Get(StringTableManager.STRING_TABLE_SYSTEM, "STR_POPUP_TITL_ERROR"), PopupData.ButtonType.YES, null);
                }
            }

            return true;
        };

        p.OnAuthenticationUnbindsocialuser += packet =>
        {
            if (packet.IsSucceed(packet.Result))
            {
                PopupScene.Instance.OpenSelectAuthTypePopup();
            }
            return true;
        };

        ServerParser sp;
        sp = AuthServer.CreateParser<ServerParser>();

        sp.OnServerGameserver += packet =>
        {
            if (packet.IsSucceed(packet.Result))
            {
                NetworkManager.Instance.ConnectGameServer(packet.Ip);
            }
            else
            {
                PopupManager.Instance.ClearNotice();
                // The retry button calls RetyrGetGameServer with its default delay of 0, which
                // sends the game server request again.
                PopupManager.Instance.PushPopupDialog(RPGMLocalization.instance.Get(StringTableManager.STRING_TABLE_SYSTEM, "STR_AUTH_FAIL_SERVER"), string.Empty, PopupData.ButtonType.RETRY | PopupData.ButtonType.EXIT, ()=> { RetyrGetGameServer(); }, null);
            }
            return true;
        };

        sp.OnServerChatserver += packet =>
        {
            if (packet.IsSucceed(packet.Result))
            {
                NetworkManager.Instance.ChatServer.Initialize(packet.Uri);
            }
            return true;
        };
    }

    /// <summary>
    /// Pumps the auth server with elapsed time in whole milliseconds, e.g. a deltaTime of 0.0167 s
    /// becomes 16, then lets the base class check response timeouts.
    /// </summary>
    public override void Update()
    {
        if (AuthServer != null)
        {
            AuthServer.Update((int)(UnityEngine.Time.deltaTime * 1000));
        }

        base.Update();
    }
    
    public void Connect()
    {
        // With no stored guid the agreement link is fetched and a guid is requested from the
        // device identifier; the guid response handler stores the result.
        if (string.IsNullOrEmpty(Guid))
        {
            LinkUtils.GetAgreement(SceneManager.Instance.OpenWebViewCallback);
            AuthSender.Createguid(UnityEngine.SystemInfo.deviceUniqueIdentifier);
        }
        else
        {
            AuthSender.Preparesession(Guid);
        }
    }

    /// <summary>
    /// The delay is passed unchanged to NetworkManager.DelayAction.
    /// </summary>
    public void RetyrGetGameServer(int delayTime = 0)
    {
        NetworkManager.Instance.DelayAction(delayTime, () =>
        {
            ServerSender.Gameserver();
        });
    }

    void ApplicationQuit()
    {
        UnityEngine.Application.Quit();
    }
    
    public void BindSocialInsert()
    {
        needToReconnect = false;
        // BindSocialInsert and BindSocialUpdate differ only in the third Bindsocialuser argument,
        // 0 here and 1 there.
        AuthSender.Bindsocialuser(Guid, SocialType, 0, UserId, AccessToken);
    }

    public void BindSocialUpdate()
    {
        needToReconnect = false;
        AuthSender.Bindsocialuser(Guid, SocialType, 1, UserId, AccessToken);
    }

    public void BindSocialUpdateAndReconnect(string guid)
    {
        // The guid is stored before reconnecting so that Guid returns it after the reconnect, and
        // GuidCreated is cleared.
        ConnectionGuid.Set(AuthServer.Url, guid);
        needToReconnect = true;
        NetworkManager.Instance.GuidCreated = false;
        AuthSender.Bindsocialuser(guid, SocialType, 1, UserId, AccessToken);
    }

    public void OpenSession()
    {
        AuthSender.Opensession(Guid, UserId);
    }
}
