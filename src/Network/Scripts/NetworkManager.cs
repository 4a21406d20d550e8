/*
 * Keeps one persistent scene object that owns the client's network connections: a queued URL-based
 * auth server, a packet-based game server, a chat client, and the two interface objects that drive
 * them. The constructor builds all of them and attaches logging hooks. Awake, Start and Update
 * forward Unity's lifecycle calls to the interfaces, and Update also pumps the chat client each
 * frame. Login identifiers are stored through OpenSession, and the game server connection is made
 * separately through ConnectGameServer. Screen enter and leave handlers turn UI navigation into
 * game-interface requests.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Collections;
using NetworkCore;
using NetworkCoreWS;
using Protocol;

public class NetworkManager : MonoBehaviour
{
    public static int DelayTimeSec = 10;

    private static NetworkManager instance;
    /// <summary>
    /// Returns the cached reference if set. Otherwise it looks for an existing component in the
    /// scene, and only if none is found does it create a GameObject named Network Manager and add
    /// this component to it.
    /// </summary>
    public static NetworkManager Instance
    {
        get
        {
            if (null == instance)
            {
                instance = FindObjectOfType(typeof(NetworkManager)) as NetworkManager;
                if (null == instance)
                {
                    instance = new GameObject("Network Manager").AddComponent<NetworkManager>();
                }
            }

            return instance;
        }
    }

    public static NetworkManager GetInstance()
    {
        return Instance;
    }

    #region Interface
    private AuthNetworkInterface mAuthInterface;
    private RPGMNetworkInterface mRPGMInterface;

    /// <summary>
    /// Both static accessors go through Instance, so reading either one can create the manager if
    /// none exists yet.
    /// </summary>
    public static AuthNetworkInterface AuthInterface
    {
        get { return Instance.mAuthInterface; }
    }

    public static RPGMNetworkInterface RPGMInterface
    {
        get { return Instance.mRPGMInterface; }
    }
    #endregion

    #region Server
    public AsyncQueueServer AuthServer { get; private set; }
    public RPGMServer RPGMServer { get; private set; }
    public RpgmMqClient ChatServer { get; private set; }
    #endregion

    #region Session
    public string SessionId { get; set; }
    public string Guid { get; set; }
    public bool GuidCreated { get; set; }
    #endregion

    /// <summary>
    /// Runs when Unity adds the component, before Awake, so every server and interface already
    /// exists when the lifecycle methods call into them.
    /// </summary>
    private NetworkManager()
    {
        AuthServer = new AsyncQueueServer();
        // Fallback host, used when AppConstants.Urls.Auth can't be parsed as a Uri. The parse
        // exception is swallowed and setup continues with this value.
        string h = "auth.game-service.example";
        try
        {
            Uri authServerUri = new Uri(AppConstants.Urls.Auth);
            h = authServerUri.Host;
        }
        catch (System.Exception)
        { }
        AuthServer.Initialize(AppConstants.Urls.Auth, h, 100000);
        AuthServer.OnException += (exception) =>
        {
            Log.Get().WriteLine(exception.ToString());
        };

        AuthServer.Sender.OnPost += (url, headers, parameters, api, sequence) =>
        {
            Log.Get().WriteLine("[{0}] H:{1} P:{2} Seq.{3}", url, headers.ToQueryString(), parameters.ToQueryString(), sequence);
            return true;
        };

        // Only logs the raw response, reports handled as false, and returns true.
        AuthServer.OnPostParse += (string response, out bool handled) =>
        {
            handled = false;

            Log.Get().WriteLine("Recv {0}", response);
            return true;
        };

        RPGMServer = new RPGMServer();
        RPGMServer.Sender.OnSendPacket += (bytes) =>
        {
            int packetLength, command, flag;
            uint sequence;

            // Decodes length, command, flag and sequence from the header so the command can be
            // logged by name from the client-to-server table.
            PacketAnalysis.GetHeader(bytes, out packetLength, out command, out flag, out sequence);
            Log.Get().WriteLine("Pkt: (g) {0} Send {1} Length: {2}, Command: {3}, Sequence: {4}, Flag: {5}", System.DateTime.Now.ToLongTimeString(), Protocol.Client2RPGMPackets.Command.ToString(command), packetLength, command, sequence, flag);
        };

        RPGMServer.OnRecvPacket += (bytes) =>
        {
            int packetLength, command, flag;
            uint sequence;

            // Uses the server-to-client command table, because received packets carry the other
            // direction's command numbers.
            PacketAnalysis.GetHeader(bytes, out packetLength, out command, out flag, out sequence);
            Log.Get().WriteLine("Pkt: (g) {0} Recv {1} Length: {2}, Command: {3}, Sequence: {4}, Flag: {5}", System.DateTime.Now.ToLongTimeString(), Protocol.RPGM2ClientPackets.Command.ToString(command), packetLength, command, sequence, flag);
        };

        // Installs a handler that ignores every message passed to WriteLineConsole.
        Log.Get().WriteLineConsole = (message) =>
        {
        };

        ChatServer = new RpgmMqClient();
        
        mAuthInterface = new AuthNetworkInterface();
        mRPGMInterface = new RPGMNetworkInterface();
    }

    void Awake()
    {
        // Keeps the manager and its connections alive across scene loads.
        DontDestroyOnLoad(this);

        mRPGMInterface.Awake();
        AnalyticsEventHelper.NetworkAwake();
    }

    // Use this for initialization
    void Start()
    {
        mAuthInterface.Start();
        mRPGMInterface.Start();

        // The auth connection opens automatically only on a front-end launch; otherwise
        // ConnectAuthServer must be called explicitly.
        if (RPGMManager.Instance.WasLaunchedFrontEnd())
            ConnectAuthServer();
    }

    // Update is called once per frame
    void Update()
    {
        mAuthInterface.Update();
        mRPGMInterface.Update();

        ChatServer.Update();
    }

    void OnApplicationQuit()
    {
        if (RPGMServer != null)
        {
            RPGMServer.Shutdown();
            RPGMServer = null;
        }

        if (ChatServer != null)
        {
            ChatServer.Shutdown();
            ChatServer = null;
        }

        // Clearing the cached reference makes the next Instance access search the scene again.
        instance = null;
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Only resuming (pauseStatus false) does any work: it resends the analytics awake event
        // and activates the game interface.
        if (!pauseStatus)
        {
            AnalyticsEventHelper.NetworkAwake();
            mRPGMInterface.ActivateApp();
        }
    }

    public void ConnectAuthServer()
    {
        mAuthInterface.Connect();
    }

    public void ReconnectAuthServer()
    {
        // Clears player state and logs out of the game server before reconnecting to auth.
        PlayerPawn.Instance.ClearByLogout();
        mRPGMInterface.Logout();
        mAuthInterface.Connect();
    }

    public void Disconnect()
    {
        PlayerPawn.Instance.ClearByLogout();
        mRPGMInterface.Logout();
    }

    /// <summary>
    /// Defers the parameterless reconnect through a coroutine. For example, delayTime 10 waits ten
    /// seconds of scaled game time, then clears the player, logs out and reconnects.
    /// </summary>
    public void ReconnectAuthServer(int delayTime)
    {
        DelayAction(delayTime, () =>
        {
            ReconnectAuthServer();
        });
    }

    public void OpenSession(string guid, string sessionid)
    {
        Guid = guid;
        SessionId = sessionid;
        
        // Initializes LinkUtils with the web front URL and the new session id.
        LinkUtils.Instance.Initialize(AppConstants.Urls.WebFront, sessionid);
    }
    
    public void ConnectGameServer(string ip)
    {
        mRPGMInterface.RPGMServerIP = ip;
        // The port is fixed; only the IP varies between calls.
        mRPGMInterface.RPGMServerPort = 4580;
        mRPGMInterface.Connect();
    }

    /// <summary>
    /// Runs as a coroutine on this component, so the action never fires if the component is
    /// destroyed or its GameObject is deactivated first.
    /// </summary>
    public void DelayAction(int delayTimeSec, Action action)
    {
        this.StartCoroutine(OnDelay(delayTimeSec, action));
    }

    IEnumerator OnDelay(int delayTimeSec, Action action)
    {
        yield return new WaitForSeconds(delayTimeSec);
        action();
    }

    #region OnScreen Events
    /// <summary>
    /// Entering the shop requests buy briefs and entering quests requests the full quest list;
    /// every leave handler and OnCloseWebView send the check-message packet.
    /// </summary>
    public void OnEnterShop()
    {
        Debug.Log("OnEnterShop");
        mRPGMInterface.SendPktGetShopBuyBriefs();
    }

    public void OnLeaveShop()
    {
        Debug.Log("OnLeaveShop");
        mRPGMInterface.SendPktCheckMessage();
    }

    public void OnEnterQuest()
    {
        Debug.Log("OnEnterQuest");
        mRPGMInterface.RequestAllQuestList();
    }

    public void OnLeaveQuest()
    {
        Debug.Log("OnLeaveQuest");
        mRPGMInterface.SendPktCheckMessage();
    }

    public void OnEnterDungeon()
    {
        Debug.Log("OnEnterDungeon");
    }

    public void OnLeaveDungeon()
    {
        Debug.Log("OnLeaveDungeon");
        mRPGMInterface.SendPktCheckMessage();
    }

    public void OnEnterDeckEdit()
    {
        Debug.Log("OnEnterDeckEdit");
    }

    public void OnLeaveDeckEdit()
    {
        Debug.Log("OnLeaveDeckEdit");
        mRPGMInterface.SendPktCheckMessage();
    }

    public void OnEnterFriend()
    {
        Debug.Log("OnEnterFriend");
    }

    public void OnLeaveFriend()
    {
        Debug.Log("OnLeaveFriend");
        mRPGMInterface.SendPktCheckMessage();
    }

    public void OnEnterArena()
    {
        Debug.Log("OnEnterArena");
    }

    public void OnLeaveArena()
    {
        Debug.Log("OnLeaveArena");
        mRPGMInterface.SendPktCheckMessage();
    }

    public void OnCloseWebView()
    {
        Debug.Log("OnCloseWebView");
        mRPGMInterface.SendPktCheckMessage();
    }
    #endregion
}
