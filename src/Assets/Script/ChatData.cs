// 채팅 한 줄 (ChattingScene.ChattingList)
public class ChatData
{
	public string nick;
	public string message;		// 일반 채팅은 첫 글자가 리그 등급
	public EChattingType type;
	public string color;
}

public enum EChattingType
{
	ECT_NOMAL,
	ECT_NONE = ECT_NOMAL,		// 일반 채팅 (ChattingItem 은 ECT_NONE 으로 비교)
	ECT_SYSTEM_MESSAGE,
	ECT_NOTICE,
}

public enum EchannelType
{
	ECT_Free,
}

// 채팅을 그리지 않는 화면: 로딩 중에는 채팅 UI 가 없다.
public static class EScene
{
	public const ESCENE_STATUS Lobby = ESCENE_STATUS.ESS_LOADING;
}
