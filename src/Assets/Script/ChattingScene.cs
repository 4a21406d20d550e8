/*
 * Drives a chat window that shows either a one-line small view or a scrolling big list. Every
 * incoming line passes through AddChattingString, which drops blocked nicks, appends to a bounded
 * history and draws into whichever view IsBigChat selects; in the Lobby scene it only stores.
 * OnSendClick either runs a slash command (block, unblock, help) or filters the text, puts the
 * league grade in front and sends it to the chat server. The big list is drawn by setting up the
 * single ChattingItem on Cardfreb and then passing Cardfreb to AddCardToGrid, once per entry.
 * Channel handlers enter a numbered channel or a typed private one, then show the channel
 * control's "off" child.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChattingScene : MonoBehaviour
{
    public GameObject SmallChatObj = null;
    public GameObject BigChatObj = null;
    public Script_ChattingListItemBox ListItemBox = null;
    public GameObject Cardfreb = null;
    public GameObject InputObj = null;
    public GameObject SmallChatControlObj = null;
    public GameObject BigChatControlObj = null;
    /// <summary>
    /// Chat history that the big list is redrawn from. AddChattingString trims it to at most 65
    /// entries: at 65 it removes the oldest entry before adding, so the count stays at 65.
    /// </summary>
    private List<ChatData> ChattingList = new List<ChatData>();

    /// <summary>
    /// Selects the view new lines are drawn into: true appends rows to the big list, false replaces
    /// the small view's label.
    /// </summary>
    private bool IsBigChat = false;

    public UILabel SelectChattingIndex;

    /// <summary>
    /// channelType
    /// </summary>
    private EchannelType channelType = EchannelType.ECT_Free;
    string[] ChannelButtonColor = new string[]{
                                               "channel_Green",
                                               "channel_Yellow",
                                               "channel_Orange",
                                               "channel_Red", };

	// Use this for initialization
	void Awake () 
	{
	}

	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    #region 채팅 입력 처리
    /// <summary>
    /// channelType
    /// </summary>
    /// <returns>The channel type.</returns>
    public EchannelType GetchannelType()
    {
        return channelType;
    }
    public void SetchannelType(EchannelType type)
    {
        channelType = type;
    }

    public void SmallActive()
    {
        IsBigChat = false;
    }

    public void BigActive()
    {
        IsBigChat = true;
    }

    /// <summary>
    /// Shows the small control's "off" child and the big control's "on" child, then rebuilds the
    /// big list from history before switching to big mode, so later lines are appended to an
    /// up-to-date grid.
    /// </summary>
    public void ActiveBigChat()
    {
        SmallChatControlObj.transform.Find("off").gameObject.SetActive(true);
        BigChatControlObj.transform.Find("on").gameObject.SetActive(true);

        DrowBigChattingList();
        IsBigChat = true;
    }

    /// <summary>
    /// Only activates the small control's "on" child; nothing is deactivated here.
    /// </summary>
    public void ActiveSmallChat()
    {
        SmallChatControlObj.transform.Find("on").gameObject.SetActive(true);
        IsBigChat = false;
    }

    void OnChattingItem(long index)
    {
        SelectChattingIndex.text = index.ToString();
    }

    /// <summary>
    /// Looks up an owned card by gid and appends "race name" to the input text with no separator.
    /// The name comes from the localization key STR_{code}_02, so code 1234 gives "STR_1234_02".
    /// </summary>
    public void AddCard(long gid)
    {
        PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(gid);
        string strCard = string.Format("{0} {1}",Global.GetRaceString((ECARD_RACE)card.GetRace()),
            RPGMLocalization.instance.Get(eContentGroup.CARD_MASTER, string.Format("STR_{0}_02",card.GetCode())));
        
        UIInput uiInput = InputObj.GetComponent<UIInput>();
        uiInput.text += strCard;

        ListItemBox.AddCardToGrid(Cardfreb);
        ListItemBox.Reposition();
    }

    void OnChannelClick()
    {
        // Uses the grid's current child count as the index into the owned card list. For example,
        // with 3 grid children and 5 cards it appends card index 3; once the count reaches the
        // list size the method returns without changes.
        long index = ListItemBox.CardListGrid.transform.childCount;
        List<PlayerCard> list = PlayerPawn.Instance.GetOwnedPlayerList();
        if(-1 == index || index >= list.Count)
        {
            return;
        }

        string strCard = string.Format("{0} {1}",Global.GetRaceString((ECARD_RACE)list[(int)index].GetRace()),
            RPGMLocalization.instance.Get(eContentGroup.CARD_MASTER, string.Format("STR_{0}_02",list[(int)index].GetCode())));

        UIInput uiInput = InputObj.GetComponent<UIInput>();
        uiInput.text += strCard;

        ListItemBox.AddCardToGrid(Cardfreb);
        ListItemBox.Reposition();
    }

    void OnSendClick()
    {
        UIInput uiInput = InputObj.GetComponent<UIInput>();
        if(string.IsNullOrEmpty(uiInput.text))
        {
            return;
        }

        // Splits on single spaces, so "/block  Bob" with two spaces leaves parsed[1] empty and is
        // treated as a request for the block list.
        string[] parsed = uiInput.text.Split(new char[]{' '});
        int count = parsed.Length;

        string cmd = null;
        // A leading "/" marks a command. The word after it is compared, ignoring case, with the
        // localized STR_BLOCK and STR_UNBLOCK texts and with "?".
        if (!string.IsNullOrEmpty(parsed[0]) && parsed[0].StartsWith("/")) {
            cmd = parsed[0].Substring(1);


            if (string.Equals(cmd, RPGMLocalization.instance.Get(eContentGroup.GLOBAL,"STR_BLOCK"), System.StringComparison.OrdinalIgnoreCase)) {
                // With no name after the block command, the block list is requested instead of a
                // name being added.
                if(1 >= count || string.IsNullOrEmpty(parsed[1]))
                {
                    ChattingBlockList.Instance.GetBlockList();
                }
                else
                {
                ChattingBlockList.Instance.AddName(parsed[1]);
                }
            } else if (string.Equals(cmd, RPGMLocalization.instance.Get(eContentGroup.GLOBAL,"STR_UNBLOCK"), System.StringComparison.OrdinalIgnoreCase)) {
                // An unblock with no name does nothing, but cmd stays set, so the text is still
                // not sent as chat.
                if(1 < count && !string.IsNullOrEmpty(parsed[1]))
                {
                    ChattingBlockList.Instance.DeleteName(parsed[1]);
                }
            }else if (string.Equals(cmd, "?", System.StringComparison.OrdinalIgnoreCase)){
                // Help prints three localized lines as local system messages with a null nick;
                // they are never sent to the server.
                string helpmsg = RPGMLocalization.instance.Get(eContentGroup.GLOBAL,"STR_POPUP_MSG_CHATTING_HELP1");
                AddChattingString(null,helpmsg,EChattingType.ECT_SYSTEM_MESSAGE,"[583f81]");
                helpmsg = RPGMLocalization.instance.Get(eContentGroup.GLOBAL,"STR_POPUP_MSG_CHATTING_HELP2");
                AddChattingString(null,helpmsg,EChattingType.ECT_SYSTEM_MESSAGE,"[583f81]");
                helpmsg = RPGMLocalization.instance.Get(eContentGroup.GLOBAL,"STR_POPUP_MSG_CHATTING_HELP3");
                AddChattingString(null,helpmsg,EChattingType.ECT_SYSTEM_MESSAGE,"[583f81]");
            }

            else
            {
                // An unknown slash command clears cmd, so the whole text, slash included, is sent
                // as an ordinary chat line.
                cmd = null;
            }
        }

        if(string.IsNullOrEmpty(cmd))
        {
            string message = DatabaseManager.Instance.FilterChattingString(uiInput.text);
            // Puts the grade in front of the filtered text, the same grade-first layout that
            // AddSmall parses from a line's first character.
            string msg = string.Format("{0}{1}",PlayerPawn.Instance.MyLeagueGrade,message);
            NetworkManager.Instance.ChatServer.SendMessage(msg);
        }

        // Clears the input after every non-empty submit, whether it was a command or a message.
        uiInput.text = string.Empty;
    }

    public void AddChattingString(string nick, string message, EChattingType type, string color)
    {
        if(ChattingBlockList.Instance.CheckBlockName(nick))
        {
            return;
        }
        if (64 < ChattingList.Count) {
            ChattingList.RemoveAt(0);
        }

        ChatData data = new ChatData();

        data.nick = nick;
        data.message = message;
        data.type = type;
        data.color = color;

        ChattingList.Add(data);

        var curScene = PlayerPawn.Instance.GetCurrentScene();
        // In the Lobby the line is kept only in history; it appears when ActiveBigChat later
        // redraws the list.
        if( EScene.Lobby == curScene)
        {
            return;
        }

        if( IsBigChat)
        {
            AddBig(data);
            return;
        }

        AddSmall(data);
    }

    /// <summary>
    /// Appends one row to the big list and decides whether to follow new messages. The view jumps
    /// to the bottom only when it was already scrolled near the bottom, so reading older lines is
    /// not interrupted.
    /// </summary>
    void AddBig(ChatData data)
    {
        ChattingItem item = Cardfreb.GetComponent<ChattingItem>();
        item.SetItem(data, null);
        ListItemBox.AddCardToGrid(Cardfreb);
        ListItemBox.Reposition();

        UIDraggablePanel panel = BigChatObj.transform.Find("subcardpanel").GetComponent<UIDraggablePanel>();
        float a = panel.verticalScrollBar.scrollValue;

        // Near-bottom threshold. With 19 entries, b = 1 - 2/10 = 0.8, so a scroll value above 0.8
        // jumps to 1. At exactly 9 entries this is a float division by zero that gives -Infinity
        // without throwing, and the check below returns first.
        float b = 1f - 2f/(ChattingList.Count - 9);
        if( 9 >= ChattingList.Count)
        {
            panel.SetDragAmount(0, 0, false);
            return;
        }

        if( a > b)
        {
            panel.SetDragAmount(0, 1, false);
            return;
        }
    }
    void AddSmall(ChatData data)
    {
        // System lines show only coloured text with the grade sprite hidden, and notices use the
        // PhaseBig05 sprite. "[-]" closes the colour tag that data.color opens.
        if(EChattingType.ECT_SYSTEM_MESSAGE == data.type)
        {
            SmallChatObj.transform.Find("Label").GetComponent<UILabel>().text = data.color + data.message + "[-]";
            SmallChatObj.transform.Find("Sprite").GetComponent<UISprite>().gameObject.SetActive(false);
        }
        else if(EChattingType.ECT_NOTICE == data.type)
        {
            SmallChatObj.transform.Find("Label").GetComponent<UILabel>().text = data.color + data.message + "[-]";
            SmallChatObj.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "PhaseBig05";
            SmallChatObj.transform.Find("Sprite").GetComponent<UISprite>().gameObject.SetActive(true);
        }
        else
        {
            // Other lines must start with a digit grade: "2Hello" gives sprite "Grade03" and the
            // label "nick : Hello". A non-digit first character makes int.Parse throw, and an
            // empty message makes Substring throw.
            SmallChatObj.transform.Find("Sprite").GetComponent<UISprite>().spriteName = string.Format("Grade0{0}",int.Parse(data.message.Substring(0,1)) + 1);
            SmallChatObj.transform.Find("Sprite").GetComponent<UISprite>().gameObject.SetActive(true);

            SmallChatObj.transform.Find("Label").GetComponent<UILabel>().text = data.color + data.nick + " : " + data.message.Substring(1) + "[-]";
        }

        // Also sets IsBigChat back to false, so the next line goes to the small view again.
        ActiveSmallChat();
    }

    public void DrowBigChattingList()
    {
        // With empty history the method returns before clearing the grid, so any existing rows
        // stay.
        if(0 == ChattingList.Count)
        {
            return;
        }

        ListItemBox.RemoveAllGridItem();

        ChattingItem item = Cardfreb.GetComponent<ChattingItem>();
        for(int i = 0; i < ChattingList.Count ; ++i)
        {
            item.SetItem(ChattingList[i], null);
            ListItemBox.AddCardToGrid(Cardfreb);
        }
        ListItemBox.Reposition();

        UIDraggablePanel panel = BigChatObj.transform.Find("subcardpanel").GetComponent<UIDraggablePanel>();
        // Nine or fewer entries scroll to the top; more entries scroll to the newest line at the
        // bottom.
        if( 9 >= ChattingList.Count)
        {
            panel.SetDragAmount(0, 0, false);
        }
        else
        {
            panel.SetDragAmount(0, 1, false);
        }
    }

    /// <summary>
    /// Removes all chatting item.
    /// </summary>
    public void RemoveAllChattingItem()
    {
        // Empties history, resets the scroll position, then clears and repositions the grid, so
        // the next redraw starts empty.
        ChattingList.Clear();

        UIDraggablePanel panel = BigChatObj.transform.Find("subcardpanel").GetComponent<UIDraggablePanel>();
        panel.SetDragAmount(0, 0, false);

        ListItemBox.RemoveAllGridItem();
        ListItemBox.Reposition();
    }

    public void AddSingleChat(string str)
    {
        // Writes straight to the small label without touching history, so the text is lost on the
        // next redraw.
        SmallChatObj.transform.Find("Label").GetComponent<UILabel>().text = str;
    }

    public void SetChannelName(string name)
    {
        BigChatObj.transform.Find("Label").GetComponent<UILabel>().text = name;
    }

    void OnChannel1()
    {
        // Numbered channels pass true as the second argument; OnPrivateChannel passes false with a
        // typed name.
        NetworkManager.Instance.ChatServer.EnterChannel("1",true);
        DisableChannelObj();
    }
    void OnChannel2()
    {
        NetworkManager.Instance.ChatServer.EnterChannel("2",true);
        DisableChannelObj();
    }
    void OnChannel3()
    {
        NetworkManager.Instance.ChatServer.EnterChannel("3",true);
        DisableChannelObj();
    }
    void OnChannel4()
    {
        NetworkManager.Instance.ChatServer.EnterChannel("4",true);
        DisableChannelObj();
    }
    void OnChannel5()
    {
        NetworkManager.Instance.ChatServer.EnterChannel("5",true);
        DisableChannelObj();
    }
    void OnChannel6()
    {
        NetworkManager.Instance.ChatServer.EnterChannel("6",true);
        DisableChannelObj();
    }
    void OnChannel7()
    {
        NetworkManager.Instance.ChatServer.EnterChannel("7",true);
        DisableChannelObj();
    }
    void OnChannel8()
    {
        NetworkManager.Instance.ChatServer.EnterChannel("8",true);
        DisableChannelObj();
    }
    void OnChannel9()
    {
        NetworkManager.Instance.ChatServer.EnterChannel("9",true);
        DisableChannelObj();
    }

    void OnChannel10()
    {
        NetworkManager.Instance.ChatServer.EnterChannel("10",true);
        DisableChannelObj();
    }

    void OnPrivateChannel()
    {
        // string.Format with no arguments returns the path unchanged. An empty name returns early
        // and leaves the channel panel open.
        UIInput uiInput = transform.Find(string.Format("channel/channel/Obj_Input",new object[0])).GetComponent<UIInput>();
        if(uiInput.text.Length == 0)
        {
            return;
        }

        NetworkManager.Instance.ChatServer.EnterChannel(uiInput.text,false);
        uiInput.text = string.Empty;
        DisableChannelObj();
    }

    /// <summary>
    /// Disables the channel object.
    /// </summary>
    public void DisableChannelObj()
    {
        transform.Find("control_channel/off").gameObject.SetActive(true);
    }
    /// <summary>
    /// Scrolls the big list to the bottom only when it holds more than nine entries.
    /// </summary>
    private void DisableBigChatObj()
    {
        if(9 < ChattingList.Count)
        {
            UIDraggablePanel panel = BigChatObj.transform.Find("subcardpanel").GetComponent<UIDraggablePanel>();
            panel.SetDragAmount(0, 1, false);
        }
    }
    void OnClickCafe()
    {
        // Builds the community page URL and opens it with Application.OpenURL.
        string url = AppConstants.Urls.WebFrontGoto("community");
        Application.OpenURL(url);
    }
    /// <summary>
    /// Reconnect this instance.
    /// </summary>
    public void ReConnect()
    {
    }
    #endregion
}
