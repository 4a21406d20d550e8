/*
 * Singleton component that survives scene loads and fetches web page URLs from a front server.
 * Initialize must run first: it builds the queue server with a session id header, logging hooks
 * and a parser whose getlink handler pops the notice and passes the URL to the stored callback.
 * GetLink pushes a notice, stores the callback and sends the request, and Update pumps the server
 * each frame. The static helpers each pair a Location path with an extras string. GetAgreement
 * instead builds its URL locally and calls back immediately.
 */
using System;
using NetworkCoreWS;
using UnityEngine;

public class LinkUtils : MonoBehaviour
{
    /// <summary>
    /// Holds only one pending callback; calling GetLink again before the reply replaces the earlier
    /// one.
    /// </summary>
    private Action<string> Callback;

    private static LinkUtils instance;
    /// <summary>
    /// Uses an existing LinkUtils in the scene if there is one, otherwise creates a new GameObject
    /// for it.
    /// </summary>
    public static LinkUtils Instance
    {
        get
        {
            if (null == instance)
            {
                instance = FindObjectOfType(typeof(LinkUtils)) as LinkUtils;
                if (null == instance)
                {
                    instance = new GameObject("LinkUtils").AddComponent<LinkUtils>();
                }
            }

            return instance;
        }
    }

    public AsyncQueueServer FrontServer { get; private set; }
    public Protocol.Web_ProtocolSender ProtocolSender { get; private set; }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        if (FrontServer != null)
        {
            FrontServer.Update((int)(Time.deltaTime * 1000.0f));
        }
    }

    private void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public void Initialize(string frontUrl, string sessionId)
    {
        FrontServer = new AsyncQueueServer();
        FrontServer.Initialize(frontUrl, null, 100000);
        FrontServer.OnException += (exception) =>
        {
            Log.Get().WriteLine(exception.ToString());
        };

        // Every request carries this header; SetSessionId replaces it later and GetLink refuses to
        // send while it is empty.
        FrontServer.Sender.Headers["sessionid"] = sessionId;

        FrontServer.Sender.OnPost += (url, headers, parameters, api, sequence) =>
        {
            Log.Get().WriteLine("[{0}] H:{1} P:{2} Seq.{3}", url, headers.ToQueryString(), parameters.ToQueryString(), sequence);
            return true;
        };

        FrontServer.OnPostParse += (string response, out bool handled) =>
        {
            handled = false;

            Log.Get().WriteLine("Recv {0}", response);
            return true;
        };

        ProtocolSender = new Protocol.Web_ProtocolSender(FrontServer.Sender);

        var parser = FrontServer.CreateParser<Protocol.Web_ProtocolParser>();

        parser.OnWeb_ProtocolGetlink += (packet) =>
        {
            // The notice pushed in GetLink is popped on success and on failure alike, but the
            // callback runs only on success.
            NetworkManager.RPGMInterface.PopNetworkNotice();

            if (packet.IsSucceed(packet.Result))
            {
                if (Callback != null)
                    Callback(packet.Url);
            }
            return true;
        };
    }

    public struct Location
    {
        public static string Agreement = "platform/agreement/RPGM";
        public static string FAQ = "platform/faq/RPGM";
        public static string Inquiry = "platform/inquiry/RPGM";

        public static string Coupon = "coupon/RPGM";
        public static string Coupon_Register = "coupon/register";

        public static string Announce = "announce/RPGM";
        public static string Announce_View = "announce/view";

        public static string Event = "event/RPGM";
        public static string Event_View = "event/view";

        public static string Lobby = "views/RPGM/lobby";

        public static string Rank = "RPGM/challenge/rank";
        public static string Arena = "RPGM/arena/reward";
    }

    /// <summary>
    /// Returns false, changing nothing, before Initialize has created the server.
    /// </summary>
    public bool SetSessionId(string sessionId)
    {
        if (FrontServer == null)
        {
            return false;
        }

        FrontServer.Sender.Headers["sessionid"] = sessionId;
        return true;
    }

    public string GetSessionId()
    {
        if (FrontServer == null)
        {
            return null;
        }

        return FrontServer.Sender.Headers["sessionid"];
    }

    /// <summary>
    /// Returns false without pushing a notice before Initialize or while the session id is empty;
    /// otherwise it returns the sender's result.
    /// </summary>
    public bool GetLink(string location, string extras, Action<string> callback)
    {
        if (ProtocolSender == null)
        {
            return false;
        }

        if (string.IsNullOrEmpty(GetSessionId()))
        {
            return false;
        }

        NetworkManager.RPGMInterface.PushNetworkNotice("STR_POPUP_MSG_RECEIVING_DATA");

        Callback = callback;
        return ProtocolSender.Getlink(AppConstants.Language, location, extras);
    }

    public static bool Get(string location, string extras, Action<string> callback)
    {
        return Instance.GetLink(location, extras, callback);
    }

    /// <summary>
    /// Sends no request and shows no notice; the callback runs synchronously before this returns
    /// true.
    /// </summary>
    public static bool GetAgreement(Action<string> callback)
    {
        string url = AppConstants.Urls.WebFrontGet(Location.Agreement);
        callback(url);
        return true;
    }

    public static bool GetFAQ(Action<string> callback)
    {
        return LinkUtils.Get(LinkUtils.Location.FAQ, string.Empty, callback);
    }

    public static bool GetInquiry(Action<string> callback)
    {
        return LinkUtils.Get(LinkUtils.Location.Inquiry, string.Empty, callback);
    }

    public static bool GetCoupon(Action<string> callback)
    {
        return LinkUtils.Get(LinkUtils.Location.Coupon, string.Empty, callback);
    }
    /// <summary>
    /// The coupon type travels as the extras string.
    /// </summary>
    public static bool GetCouponRegister(string couponType, Action<string> callback)
    {
        return LinkUtils.Get(LinkUtils.Location.Coupon_Register, couponType, callback);
    }

    public static bool GetAnnounce(Action<string> callback)
    {
        return LinkUtils.Get(LinkUtils.Location.Announce, string.Empty, callback);
    }

    /// <summary>
    /// The seq value travels as the extras string, as in GetEventView.
    /// </summary>
    public static bool GetAnnounceView(string seq, Action<string> callback)
    {
        return LinkUtils.Get(LinkUtils.Location.Announce_View, seq, callback);
    }

    public static bool GetEvent(Action<string> callback)
    {
        return LinkUtils.Get(LinkUtils.Location.Event, string.Empty, callback);
    }

    public static bool GetEventView(string seq, Action<string> callback)
    {
        return LinkUtils.Get(LinkUtils.Location.Event_View, seq, callback);
    }

    public static bool GetLobby(Action<string> callback)
    {
        return LinkUtils.Get(LinkUtils.Location.Lobby, string.Empty, callback);
    }

    public static bool GetRank(Action<string> callback)
    {
        return LinkUtils.Get(LinkUtils.Location.Rank, string.Empty, callback);
    }

    public static bool GetArena(Action<string> callback)
    {
        return LinkUtils.Get(LinkUtils.Location.Arena, string.Empty, callback);
    }
}
