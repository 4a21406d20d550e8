/*
 * Drives the friend screen: it labels the search buttons, fills a card grid from FriendManager's
 * list, and handles chat-channel invitations in both directions. Enabling the object notifies
 * NetworkManager and requests the friend list, and the grid is drawn when SetFriendList or
 * SetFriend is called. Disabling it notifies the leave and restores the main theme unless the
 * application is quitting. Sent invitations sit in SendInvitationList with a countdown that Update
 * decreases and CheckInvitationState consults to refuse repeats. Received invitations queue in
 * RecvInvitationList until the popup's accept or reject callback answers the oldest one.
 */
using UnityEngine;

using System.Collections.Generic;

public class FriendScene : MonoBehaviour {

	public Script_ListItemBox FriendListItemBox;
	public GameObject FriendPrefabObj;

	/// <summary>
	/// Outgoing invitations, each with a countdown in seconds started by SendInvitation; an entry
	/// here blocks another invitation to the same GameId until it expires or is refused.
	/// </summary>
	List<stInvitationInfo> SendInvitationList = new List<stInvitationInfo>();
	/// <summary>
	/// Incoming invitations in arrival order; AcceptInvitation and RejectInvitation answer index 0,
	/// so popups are matched to entries by order.
	/// </summary>
	List<stInvitationInfo> RecvInvitationList = new List<stInvitationInfo>();

	void Start ()
	{
		Init ();
	}
	
	void Init()
	{
		transform.Find ("Button_Find/Button_nickname/Label").GetComponent<UILabel>().text =
			RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_FRIEND_NICK_NAME");

		transform.Find ("Button_Find/Button_fenreto/Label").GetComponent<UILabel>().text =
			RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_FRIEND_FENRETO_S");

		transform.Find ("Button_Find/Button_phone/Label").GetComponent<UILabel>().text =
			RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_FRIEND_PHONE_NUMBER");

		transform.Find ("Button_Find/Button_address/Label").GetComponent<UILabel>().text =
			RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_FRIEND_MY_ADDRESS_BOOK");
	}
	
	/// <summary>
	/// Set by OnApplicationQuit so that OnDisable, which Unity also calls during shutdown, skips
	/// switching the music.
	/// </summary>
	private bool isShuttingDown;
	void OnApplicationQuit()
	{
		isShuttingDown = true;
	}

	void OnEnable()
	{
		NetworkManager.Instance.OnEnterFriend ();
		
		SceneManager.Instance.SetCurrentHelpStatus (EHELP_STATUS.EHSTATUS_HELP_FRIEND);

		PlayerPawn.Instance.SetCurrentScene(ESCENE_STATUS.ESS_FRIEND);
		
		NetworkManager.RPGMInterface.SendRequestFriendList ();

		SceneManager.Instance.OnPlayShopTheme();
	}
	
	void OnDisable()
	{
		if (false == isShuttingDown)
		{
			SceneManager.Instance.OnPlayMainThemeStatic ();
		}
		
		NetworkManager.Instance.OnLeaveFriend ();
	}

	void Update()
	{
		float fDeltaTime = Time.deltaTime;

		for(int i = 0; i < SendInvitationList.Count; ++i)
		{
            stInvitationInfo info = SendInvitationList[i];

			// An entry is removed once its timer has reached zero or below, about ten seconds
			// after SendInvitation set it to 10.0.
			if(info.InvitationTimer <= 0.0f)
			{
				SendInvitationList.Remove(info);
			}
			else
			{
				info.InvitationTimer -= fDeltaTime;

				// Reading the entry into a local and assigning it back by index is what stores the
				// decrement if stInvitationInfo is a value type.
				SendInvitationList[i] = info;
			}
		}

	}

	void OnInvitationClick(GameObject obj)
    {
		// The clicked button sits two levels below the card whose Label_User_ID holds the
		// nickname, so the label is found from the grandparent.
		string nickname = obj.transform.parent.transform.parent.Find("Label_User_ID").GetComponent<UILabel>().text;
		Debug.Log("OnInvitationClick() : " + nickname);

        stFriend_Player pFriend = FriendManager.Instance.GetFriend(nickname);
        // A GameId of -1 from GetFriend means the nickname is not in the friend list, so nothing
        // is sent.
        if( -1 == pFriend.GameId )
        {
            return;
        }
        // Refuses a second invitation while an earlier one to the same player is still counting
        // down.
        if(false == CheckInvitationState(pFriend.GameId))
        {
            string szMsg = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_FRIEND_CHATTING_INVITATION_DELAY");
            PopupManager.Instance.PushPopupDialog( szMsg, Global.GetPopupTitle("STR_POPUP_TITL_ALERT"),
                                                   PopupData.ButtonFlag.BF_OK, null, null, -250 );
            return;
        }

        // Recording the invitation starts its ten-second countdown; InvitationRefused later looks
        // it up by the same GameId.
        SendInvitation(pFriend.GameId);
        
        NetworkManager.Instance.ChatServer.SendInviteToCurrentChannel( pFriend.GameId );

	}

    public void InvitationRefused(int nGameId, string szNickName)
    {
        int nCount = SendInvitationList.Count;
        for( int i = 0; i < nCount; ++i )
        {
            // Only the first matching entry is reported and removed; the break also stops the loop
            // before the shortened list is indexed past its new end.
            if( SendInvitationList[i].GameId == nGameId )
            {
                string szMsg = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_FRIEND_CHATTING_INVITATION_REFUSE");
                // The nickname is passed as format argument 0 of the localized refuse message.
                PopupManager.Instance.PushPopupDialog( string.Format(szMsg, szNickName), Global.GetPopupTitle("STR_POPUP_TITL_ALERT"),
                                                       PopupData.ButtonFlag.BF_OK, null, null, -250 );

                SendInvitationList.Remove( SendInvitationList[i] );
                break;
            }
        }

    }

    public void PopupInvitation(int nGameId, string szNickName, string szChannelName, bool isPublic)
	{
		stInvitationInfo info = new stInvitationInfo();
        info.GameId = nGameId;
		info.ChannelName = szChannelName;
		info.IsPublic = isPublic;

		// Queued before the popup opens so the accept or reject callback finds an entry at index
		// 0.
		RecvInvitationList.Add (info);

        string szMsg = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_FRIEND_CHATTING_INVITATION");
        string szTitle = RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_ALERT");

        // Nickname and channel name fill format arguments 0 and 1; OK runs AcceptInvitation and
        // Cancel runs RejectInvitation.
        PopupManager.Instance.PushPopupDialog(string.Format(szMsg, szNickName, szChannelName), szTitle,
            PopupData.ButtonFlag.BF_OK_CANCEL, AcceptInvitation, RejectInvitation, -250);
    }
    
	void AcceptInvitation()
	{
		SceneManager.Instance.OnChattingClick ();

		// Answers the oldest queued invitation, which matches this popup only when popups are
		// answered in arrival order.
		stInvitationInfo info = RecvInvitationList [0];
        // Accept sends the ack with false and RejectInvitation sends true; the stored channel name
        // and IsPublic flag are then used to enter the channel.
        NetworkManager.Instance.ChatServer.SendInviteToChannelAck(info.GameId, false);
		NetworkManager.Instance.ChatServer.EnterChannel (info.ChannelName, info.IsPublic);
		
		RecvInvitationList.Remove (info);
	}

	void RejectInvitation()
	{
		stInvitationInfo info = RecvInvitationList [0];
        NetworkManager.Instance.ChatServer.SendInviteToChannelAck(info.GameId, true);

		RecvInvitationList.Remove (info);
	}

	public void FindNickName()
	{
		Debug.Log("FindNickName()");

		string szMsg = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_ENTER_NICK_NAME");
		string szTitle = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_FRIEND_NICK_NAME");
        
        PopupManager.Instance.PushPopupDialog( szMsg, szTitle, PopupData.ButtonFlag.BF_OK_WITH_INPUT, CheckNickName, null, -250 );
	}

	void CheckNickName()
	{
		string nickname = PopupManager.Instance.GetPopupUserInputString();
		string DefaultText = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_ENTER_NICK_NAME");

		// Rejects an empty name, one longer than 12 characters, or text equal to the localized
		// prompt shown in the popup; for example a 13-character name fails the length test.
		if (0 == nickname.Length || 12 < nickname.Length || nickname == DefaultText)
		{
			string szMsg = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_FRIEND_NONE");
			PopupManager.Instance.PushPopupDialog( szMsg, Global.GetPopupTitle("STR_POPUP_TITL_ERROR"),
				PopupData.ButtonFlag.BF_OK, null, null, -250 );
			return;
		}
		
		stFriend_Player pFriend = FriendManager.Instance.GetFriend(nickname);

		// A GameId other than -1 means the name is already a friend, so no add request is sent.
		if (-1 != pFriend.GameId)
		{
			string szMsg = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_FRIEND_ALREADY");
			PopupManager.Instance.PushPopupDialog( szMsg, Global.GetPopupTitle("STR_POPUP_TITL_ERROR"),
				PopupData.ButtonFlag.BF_OK, null, null, -250 );
			return;
		}

		NetworkManager.RPGMInterface.SendAddFriend(nickname);
        
	}

	GameObject GetFriendObject( string nickname)
	{
		// Cards are found by GameObject name, which this method sets to the nickname; a new card
		// is created only when none exists yet.
		Transform child = FriendListItemBox.CardListGrid.transform.FindChild(nickname);

		if(null == child)
		{
			GameObject card = FriendListItemBox.AddCardToGrid(FriendPrefabObj);

			card.name = nickname;
			
			return card;
		}
		else
		{
			return child.gameObject;
		}
	}

	void SetFriendData(stFriend_Player friend)
	{
		GameObject friend_object = GetFriendObject(friend.NickName);

		UILabel IDLabel = friend_object.transform.Find("Label_User_ID").gameObject.GetComponent<UILabel>();
		IDLabel.text = string.Format("{0}", friend.NickName);
		
		GameObject CardBack_Online = friend_object.transform.Find("CardBack_Online").gameObject;
		GameObject CardBack_Offline = friend_object.transform.Find("CardBack_Offline").gameObject;

		// Convert.ToBoolean turns State into the online flag, and only the matching card back is
		// left active.
		bool isOnline = System.Convert.ToBoolean(friend.State);

		if (true == isOnline)
		{
			CardBack_Online .SetActive( true);
			CardBack_Offline.SetActive(false);

            GameObject buttonInvitation = friend_object.transform.Find("CardBack_Online/Button_invitation").gameObject;
            
            // A BlockInvite value of 2 hides the invite button; any other value shows it.
            if(2 != friend.BlockInvite)
            {
                buttonInvitation.SetActive(true);
            }
            else
            {
                buttonInvitation.SetActive(false);
            }
        }
		else
		{
			CardBack_Online .SetActive(false);
			CardBack_Offline.SetActive( true);
		}
	}

	public void SetFriendList()
	{
		// The grid is cleared first so friends no longer in FriendManager's list lose their cards;
		// each listed friend is then drawn through SetFriendData.
		FriendListItemBox.RemoveAllGridItem ();

		List<stFriend_Player> FriendList = FriendManager.Instance.GetFriendList ();

		int cnt = FriendList.Count;

		for (int i = 0; i < cnt; i++)
		{
			SetFriendData(FriendList[i]);
		}
		
		// The grid is laid out once after all cards are added rather than per card.
		FriendListItemBox.Reposition();
	}

	public void SetFriend(stFriend_Player friend)
	{
		// Updates an existing card or adds one, then lays out the grid again.
		SetFriendData(friend);

		FriendListItemBox.Reposition ();
	}

	public void SendInvitation(int gameID)
	{
		stInvitationInfo info = new stInvitationInfo();

		info.GameId = gameID;
		// Ten seconds, since Update subtracts Time.deltaTime each frame.
		info.InvitationTimer = 10.0f;

		SendInvitationList.Add (info);
	}

	bool CheckInvitationState(int gameID)
	{
		int listCount = SendInvitationList.Count;

		for (int i = 0; i < listCount; i++)
		{
			if(SendInvitationList[i].GameId == gameID)
			{
				// Only an untouched timer of exactly 10.0 passes; after one 0.016-second frame it
				// is 9.984, so further invitations are blocked until the entry is removed. A
				// GameId with no entry is allowed.
				if (SendInvitationList[i].InvitationTimer < 10.0f)
				{
					return false;	// 전송 불가
				}
				else
				{
					return true;
				}
			}
		}

		return true;
	}
}
