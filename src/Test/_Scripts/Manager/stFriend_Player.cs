// 친구 (FriendManager), State = 접속 중, BlockInvite = 상대의 채팅 초대 옵션 (2 = 거부)
public struct stFriend_Player
{
	public int GameId;
	public string NickName;
	public bool State;
	public int BlockInvite;
}

// 채팅 채널 초대 (FriendScene): 보낸 초대는 InvitationTimer 초 동안 다시 보낼 수 없다.
public struct stInvitationInfo
{
	public int GameId;
	public string ChannelName;
	public bool IsPublic;
	public float InvitationTimer;
}
