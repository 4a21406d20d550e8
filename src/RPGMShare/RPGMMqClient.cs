/*
 * Runs the game's chat and presence messaging over a message-queue client. One queue per client
 * receives chat from the chat exchange and direct messages from the system exchange, and each
 * incoming message goes to the handler registered for its type in the constructor. Initialize must
 * run first, because it connects, declares both exchanges and stores the queue name that every
 * later Bind and Unbind uses. InitialzePlayerInfo then binds the player's id and name routes and
 * joins a channel. The joined channel is kept as IsPublic plus ChannelName, turned into keys such
 * as public.ko.1 and saved to PlayerPawn.ChatChannel, while Update hands control to
 * Client.Process.
 */
using SimpleMQ;
using System.Collections.Generic;
using SimpleMQ.protocols;

public class RpgmMqClient
{
    /// <summary>
    /// One client instance serves every method; IsClosed and IsOpen still check it for null, in
    /// which case chat counts as closed and not open.
    /// </summary>
    private IMqClient Client = AutoRecovery.Get(new SingleChannelMqClient());

    public RpgmMqClient()
    {
        ChatExchange = "rpgm.chat";
        SystemExchange = "rpgm.system";
        RegionCode = "ko";
        QueueName = string.Empty;
        IsMute = false;

        // Handlers are registered per message type rather than per route, so a ChatMessage
        // arriving on a user route is handled like one from a channel.
        Client.SetHandler<ChatMessage>(HandleChatMessage);
        Client.SetHandler<InviteToChannel>(HandleInviteToChannel);
        Client.SetHandler<InviteToChannelAck>(HandleInviteToChannelAck);
        Client.SetHandler<UserStateReq>(HandleUserStateReq);
        Client.SetHandler<UserStateAck>(HandleUserStateAck);
        Client.SetHandler<AdminMessage>(HandleAdminMessage);
    }

    public string RpgmVHost { get { return "rpgm"; } }

    public string ChatExchange { get; private set; }
    public string SystemExchange { get; private set; }

    public string QueueName { get; private set; }

    // 국가 코드를 받아 public 채널을 만든다.
    public string RegionCode { get; private set; }
    public bool IsPublic { get; private set; }
    public string ChannelName { get; private set; }

    public bool IsMute { get; private set; }

    /// <summary>
    /// Routing key of the joined channel, rebuilt from IsPublic, RegionCode and ChannelName on
    /// every read, and null before any channel is entered. Example: a public ChannelName of 7 with
    /// region ko gives public.ko.7.
    /// </summary>
    public string CurrentChannel
    {
        get
        {
            if (string.IsNullOrEmpty(ChannelName))
                return null;

            if (IsPublic)
                return PublicChannel(ChannelName);
            else
                return PrivateChannel(ChannelName);
        }
    }

    /// <summary>
    /// True once Initialize has stored a queue name; a failed connection leaves it false.
    /// </summary>
    public bool IsInit
    {
        get { return !string.IsNullOrEmpty(QueueName); }
    }
    public bool IsClosed
    {
        get { return (Client == null) || Client.IsClosed; }
    }
    public bool IsOpen
    {
        get { return Client != null && Client.IsOpen; }
    }

    public string PublicChannel(string channel)
    {
        return "public." + RegionCode + "." + channel;
    }

    public string PrivateChannel(string channel)
    {
        return "private." + RegionCode + "." + channel;
    }

    // each user will have own channel named by user gameid
    public string UserChannel(int user)
    {
        return "user.id." + user;
    }

    public string UserChannel(string user)
    {
        return "user.name." + user;
    }

    public void Initialize(string uri)
    {
        try
        {
            // The vhost name is appended as plain text, so the uri must end with a slash for the
            // result to end in /rpgm. On failure the method returns before declaring anything and
            // leaves QueueName empty.
            Client.Init(uri + RpgmVHost);
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.Log(string.Format("######### RabbitMQ ConnectionFactory create failed.\n{0}\n{1}", e.Message, e.StackTrace));
            return;
        }

        Client.ExchangeDeclare(ChatExchange);
        Client.ExchangeDeclare(SystemExchange);

        // The queue name is stored because every later Bind and Unbind needs it.
        QueueName = Client.QueueDeclare();
        // This system route pattern is fixed to ko and does not follow RegionCode.
        Client.Bind(QueueName, SystemExchange, "system.ko.#");

    }

    // 플레이어 정보를 받아 초기화가 다 되었으면 기본 채팅 채널에 들어간다.
    public void InitialzePlayerInfo()
    {
        // Needs a successful Initialize, since both bindings use QueueName. Binding both the
        // numeric id route and the nickname route lets other clients reach this player by either
        // one.
        int myID = PlayerPawn.Instance.MyUserId;
        string myName = PlayerPawn.Instance.MyNickName;
        Client.Bind(QueueName, SystemExchange, UserChannel(myID));
        Client.Bind(QueueName, SystemExchange, UserChannel(myName));

        // A default channel is joined only when none has been entered yet, so calling this again
        // keeps the current channel.
        if (string.IsNullOrEmpty(ChannelName))
            EnterDefaultChannel();
    }

    public void Update()
    {
        Client.Process();
    }

    public void Shutdown()
    {
        if (IsOpen)
            Client.Shutdown();
    }

    // PlayerPawn.ChatChannel 에 값이 있으면 이 채널에 들어가고
    // 없으면 시스템 언어에 맞는 국가 채널에 들어간다.
    public void EnterDefaultChannel()
    {
        // A saved key is parsed back into its parts. For public.ko.7 the prefix marks it public
        // and the text after the last dot, 7, is the name. The saved region is dropped and the
        // current RegionCode is used instead. A key with no dot, or one ending in a dot, yields no
        // name and falls through to the language default.
        if (!string.IsNullOrEmpty(PlayerPawn.ChatChannel))
        {
            string lastId = PlayerPawn.ChatChannel.Trim();
            bool isPublic = lastId.StartsWith("public");
            int channelIndex = lastId.LastIndexOf('.');
            string channel = null;
            if (0 < channelIndex && channelIndex < lastId.Length)
                channel = lastId.Substring(channelIndex + 1);
            if (!string.IsNullOrEmpty(channel))
            {
                EnterChannel(channel, isPublic);
                return;
            }
        }
        // Unknown languages share the ko branch and join public channel 1, while en joins public
        // channel 10.
        switch (AppConstants.Language)
        {
            default:
            case "ko":
                EnterChannel("1");
                break;
            case "en":
                EnterChannel("10");
                break;
        }
    }

    public void EnterChannel(string channel, bool isPublic = true)
    {
        if (string.IsNullOrEmpty(channel))
            return;

        if (string.IsNullOrEmpty(channel.Trim()))
            return;

        // The old binding must be removed before IsPublic and ChannelName change, because
        // CurrentChannel is computed from them and would otherwise name the new channel.
        if (!string.IsNullOrEmpty(CurrentChannel))
            Client.Unbind(QueueName, ChatExchange, CurrentChannel);

        IsPublic = isPublic;
        ChannelName = channel.Trim();
        Client.Bind(QueueName, ChatExchange, CurrentChannel);

        string msg = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_CHATTING_ENTER_CHANNEL");
        ChattingScene chattingScene = SceneManager.Instance.ChattingSceneObj.GetComponent<ChattingScene>();
        if (null != chattingScene)
        {
            chattingScene.SetChannelName(channel);
            chattingScene.AddChattingString(null, string.Format(msg, channel), EChattingType.ECT_SYSTEM_MESSAGE, "[583f81]");
        }

        // The config file is written only when the key actually changed, so re-entering the saved
        // channel at start-up saves nothing.
        if (CurrentChannel != PlayerPawn.ChatChannel)
        {
            PlayerPawn.ChatChannel = CurrentChannel;
            GameOption.SaveConfigFile();
        }
    }

    public void SendInviteToCurrentChannel(int gameid)
    {
        InviteToChannel invite = new InviteToChannel();
        invite.UserID = PlayerPawn.Instance.MyUserId;
        invite.UserName = PlayerPawn.Instance.MyNickName;
        // The bare name and public flag are sent rather than the full key, so the receiver can
        // pass them straight to EnterChannel, which rebuilds the key with its own RegionCode.
        invite.Channel = ChannelName;
        invite.IsPublic = IsPublic;
        Client.Publish(SystemExchange, UserChannel(gameid), invite);
    }

    public void HandleInviteToChannel(IMqClient channel, Message msg)
    {
        InviteToChannel invited = msg.ToObject<InviteToChannel>();
        // When IsChatting is false for the inviter, a refusal ack goes back at once and no popup
        // is shown.
        if (!PlayerPawn.Instance.IsChatting(invited.UserID))
        {
            SendInviteToChannelAck(invited.UserID, true);
            return;
        }

        FriendScene scene = SceneManager.Instance.FriendScene;
        if (null != scene)
            scene.PopupInvitation(invited.UserID, invited.UserName, invited.Channel, invited.IsPublic);
    }

    public void SendInviteToChannelAck(int gameid, bool refuse)
    {
        InviteToChannelAck ack = new InviteToChannelAck();
        ack.IsRefuse = refuse;
        ack.UserID = PlayerPawn.Instance.MyUserId;
        ack.UserName = PlayerPawn.Instance.MyNickName;
        Client.Publish(SystemExchange, UserChannel(gameid), ack);
    }

    public void HandleInviteToChannelAck(IMqClient channel, Message msg)
    {
        InviteToChannelAck ack = msg.ToObject<InviteToChannelAck>();
        // Only refusals reach the UI; an accepting ack is read and then ignored.
        if (ack.IsRefuse)
        {
            FriendScene scene = SceneManager.Instance.FriendScene;
            if (null != scene)
                scene.InvitationRefused(ack.UserID, ack.UserName);
        }
    }

    public void SendMessage(string sendMessage)
    {
        // 채팅 종료가 되거나 밴 상태면 전송 불가
        if (IsClosed)
            return;

        // Negative user ids are rejected, but id 0 still passes this check.
        if (PlayerPawn.Instance.MyUserId < 0)
            return;

        ChatMessage chat = new ChatMessage();
        chat.Name = PlayerPawn.Instance.MyNickName;
        chat.Message = sendMessage;
        // A muted player's text is published to their own user-id route on the system exchange
        // instead of the channel. It therefore reaches only queues bound to that route, such as
        // this client's own, and with id 0 it is not published at all.
        if (!IsMute)
            Client.Publish(ChatExchange, CurrentChannel, chat);
        else
        {
            if (PlayerPawn.Instance.MyUserId > 0)
                Client.Publish(SystemExchange, UserChannel(PlayerPawn.Instance.MyUserId), chat);
        }
    }

    public void HandleChatMessage(IMqClient channel, Message msg)
    {
        ChatMessage chat = msg.ToObject<ChatMessage>();
        string nameColor = "[989a84]";
        // Own lines are recognised by nickname equality, not by id, and get the lighter name
        // colour.
        if (chat.Name == PlayerPawn.Instance.MyNickName)
            nameColor = "[e4e3c7]";
        EChattingType type = EChattingType.ECT_NOMAL;
        ChattingScene chattingScene = SceneManager.Instance.ChattingSceneObj.GetComponent<ChattingScene>();
        if (null != chattingScene)
            chattingScene.AddChattingString(chat.Name, chat.Message, type, nameColor);
    }

    public void SendUserSateReq(int gameid)
    {
        // 채팅 종료가 되거나 밴 상태면 전송 불가
        if (IsClosed)
            return;

        UserStateReq userState = new UserStateReq();
        userState.From = PlayerPawn.Instance.MyUserId;
        userState.To = gameid;
        Client.Publish(SystemExchange, UserChannel(gameid), userState);
    }

    public void SendUserSateReq(List<int> gameids)
    {
        if (IsClosed)
            return;

        foreach (var gameid in gameids)
            SendUserSateReq(gameid);
    }

    public void HandleUserStateReq(IMqClient channel, Message msg)
    {
        UserStateReq req = msg.ToObject<UserStateReq>();

        UserStateAck userState = new UserStateAck();
        userState.GameID = PlayerPawn.Instance.MyUserId;
        userState.NickName = PlayerPawn.Instance.MyNickName;
        userState.State = true; // 구버전 충돌 방지. 신버전 클라이언트는 사용하지 않음.
        userState.BlockInvite = 0;
        // The reply is addressed to the requester's id route taken from From.
        Client.Publish(SystemExchange, UserChannel(req.From), userState);
    }

    public void HandleUserStateAck(IMqClient channel, Message msg)
    {
        UserStateAck ack = msg.ToObject<UserStateAck>();
        stFriend_Player friend;

        // Each ack becomes a fresh friend entry that is handed to the friend scene if one exists;
        // nothing is stored here.
        friend = new stFriend_Player();
        friend.GameId = ack.GameID;
        friend.NickName = ack.NickName;
        friend.State = ack.State;
        friend.BlockInvite = ack.BlockInvite;

        if (null != SceneManager.Instance.FriendScene)
            SceneManager.Instance.FriendScene.SetFriend(friend);
    }

    private void HandleAdminMessage(IMqClient channel, Message msg)
    {
        AdminMessage admin = msg.ToObject<AdminMessage>();

        if (admin.Type == AdminMessageType.USER_MUTE)
        {
            bool isTrue = false;
            // An unparsable Value unmutes the player, because a failed TryParse makes IsMute
            // false.
            IsMute = (bool.TryParse(admin.Value, out isTrue) ? isTrue : false);
        }
        if (admin.Type == AdminMessageType.ADMIN_NOTICE)
        {
            ChattingScene chattingScene = SceneManager.Instance.ChattingSceneObj.GetComponent<ChattingScene>();
            if (null != chattingScene)
            {
                // A notice with no Message falls back to a localized field: Message_ko when the
                // app language is ko and Message_en for any other language. If the chosen field is
                // also empty, nothing is shown.
                if (string.IsNullOrEmpty(admin.Message))
                    admin.Message = (AppConstants.Language == "ko" ? admin.Message_ko : admin.Message_en);
                if (!string.IsNullOrEmpty(admin.Message))
                    chattingScene.AddChattingString(null, admin.Message, EChattingType.ECT_NOTICE, admin.MessageColor);
            }
        }
    }
};
