namespace Protocol.Define
{
	public struct Error
	{
		// No error
		public	const	int	NotError							= 0;

		// Unknown error
		public	const	int	UnknownError						= -1;

		// Database exception
		public	const	int	Database_Session_Failed				= 10000;
		public	const	int	Database_Query_Failed				= 10001;

		// Session exception
		public	const	int	Session_Expired						= 10050;

		// User exception
		public	const	int	Incorrect_Version					= 10200;
		public	const	int	Incorrect_Protocol					= 10201;
		public	const	int	Invalid_Connection					= 10202;
		public	const	int	Invalid_GameStep					= 10203;
		public	const	int	Block_Reconnect						= 10204;

		// System exception
		public	const	int	System_Exception					= 10250;

		// Data exception
		public	const	int	Existing_User						= 10300;		//	이미 있는 사용자입니다.
		public	const	int	Invalid_User						= 10301;		//	잘못된 게임사용자 입니다.
		public	const	int	Invalid_Parameter					= 10302;		//	잘못된 파라미터 입니다.
		public	const	int	Invalid_AccessToken					= 10303;		//	사용자 인증 토큰이 유효하지 않습니다.
		public	const	int	Invalid_ChatRoom					= 10304;		//	잘못된 채팅룸 입니다.
		public	const	int	Invalid_Channel						= 10305;		//	잘못된 채팅 채널 입니다.

		public	const	int	NotFound_User						= 10400;
		public	const	int	Serialize_Failed					= 10401;
		public	const	int	BanUser								= 10402;		//	차단 사용자 입니다.	(10분 차단 기획의 요청으로 추가)
		public	const	int	ChatSanctionUser					= 10403;		//	채팅 차단 사용자 입니다. (10분 채팅 차단 기획의 요청으로 추가)

		public	const	int	CreateChatRoom_Failed				= 10500;
		public	const	int	ChatRoom_NotFound					= 10501;

		public	const	int	Channel_NotFound					= 10600;
		public	const	int	EnterChannel_Failed					= 10601;
		public	const	int	LeaveChannel_Failed					= 10602;

		public	const	int	SetCurrentDeckId_Failed				= 10700;		//	기본 파티 셋 설정에 실패했습니다.
		public	const	int	InvestSkillPoint_Failed				= 10701;		//	스킬 포인트 투자에 실패하였습니다.
		public	const	int	ResetSkillPoint_Failed				= 10702;		//	스킬 포인트 초기화에 실패하였습니다.

		public	const	int	DungeonFloorBuild_Failed			= 10703;		//	던전 층 생성에 실패했습니다.
		public	const	int	QuestCondition_AllClear_Failed		= 10704;		//	퀘스트 보상조건 전체 클리어에 실패했습니다.
		public	const	int	QuestCondition_Reward_Failed		= 10705;		//	퀘스트 보상 지급에 실패했습니다.

		public	const	int	Invalid_GameUser					= 11000;		//	잘못된 게임 사용자입니다.
		public	const	int	Invalid_ChatUser					= 11001;
		public	const	int	Invalid_Card						= 11002;		//	카드가 없습니다.
		public	const	int	Invalid_Cards						= 11003;		//	선택한 카드를 확인할 수 없습니다.
		public	const	int	Invalid_DungeonFloor				= 11004;		//	선택한 던전 층 정보를 확인할 수 없습니다.
		public	const	int	Invalid_State						= 11005;		//	잘못된 상태입니다.
		public	const	int	Invalid_Dungeon						= 11006;		//	잘못된 던전 보상 상태입니다.

		public	const	int	NotEnough_Gold						= 12000;		//	골드가 부족합니다.
		public	const	int	NotEnough_Rune						= 12001;		//	룬이 부족합니다.
		public	const	int	NotEnough_Inventory					= 12002;		//	인벤토리 부족합니다.
		public	const	int	NotEnough_Ticket					= 12003;		//	티켓이 부족합니다.
		public	const	int	NotEnough_Joker						= 12004;		//	조커가 부족합니다.
		public	const	int	NotEnough_JokerBack					= 12004;		//	조커가 부족합니다.
		public	const	int	Already_InventoryMax				= 12005;		//	인벤토리 최대치 입니다.

		public	const	int	NotInitialized_CurrentCardDeck		= 13000;		//	현재 선택 카드 덱을 확인할 수 없습니다.

		public	const	int	NotFound_Card						= 14000;		//	카드를 찾을 수 없습니다.
		public	const	int	NotFound_TargetCard					= 14001;		//	타겟 카드를 찾을 수 없습니다.
		public	const	int	NotFound_VictimCard					= 14002;		//	VictimCard 카드를 찾을 수 없습니다.
		public	const	int	NotFound_CardDeck					= 14003;		//	파티(덱)를 찾을 수 없습니다.
		public	const	int	NotFound_DungeonFloor				= 14004;		//	던전 층을 찾을 수 없습니다.
		public	const	int	NotFound_QuestBook					= 14005;		//	퀘스트를 찾을 수 없습니다.
		public	const	int	NotFound_LeagueBrief				= 14006;		//	리그를 찾을 수 없습니다.
		public	const	int	NotFound_DataTable					= 14007;		//	데이터 테이블을 찾을 수 없습니다.
		public	const	int	NotFound_PickLineUpGroup			= 14008;		//	픽업 LineUp을 찾을 수 없습니다.
		public	const	int	NotFound_PickLineUp					= 14009;		//	픽업 LineUp 정보를 찾을 수 없습니다.
		public	const	int	NotFound_LimitedMode				= 14010;		//	요청한 한정판 모드가 없습니다.

		public	const	int	CompareFailed_Rarity				= 14100;		//	합성 실패, Rarity가 일치하지 않습니다.
		public	const	int	CompareFailed_RarityAndRace			= 14101;		//	합성 실패, Rarity와 Race가 일치하지 않습니다.
		public	const	int	CompareFailed_RarityAndJob			= 14102;		//	합성 실패, Rarity와 Job이 일치하지 않습니다.
		public	const	int	CompareFailed_RarityAndRaceAndJob	= 14103;		//	합성 실패, Rarity와 Race와 Job이 일치하지 않습니다.

		public	const	int	CreateFailed_GUID					= 16000;		//	GUID 생성에 실패했습니다.
		public	const	int	CreateFailed_GameUser				= 16001;		//	게임 사용자 생성에 실패했습니다.
		public	const	int	CreateFailed_DefaultCardList		= 16002;		//	기본 카드 목록 생성에 실패했습니다.
		public	const	int	CreateFailed_DefaultCardDeck		= 16003;		//	기본 카드 덱 생성에 실패했습니다.
		public	const	int	CreateFailed_Card					= 16004;		//	카드 생성에 실패했습니다.

		public	const	int	LoadFailed_GameUser					= 17000;		//	게임 사용자 정보를 로딩하는데 실패했습니다.
		public	const	int	NotSellingItem						= 18000;		//	판매하지 않는 아이템입니다.
		public	const	int	LimitTimeItemOver					= 18001;		//	기간제 판매 종료된 아이템입니다.

		public	const	int	NotFoundMatchServer					= 20000;		//	사용가능한 매칭 서버를 찾을 수 없습니다.
		public	const	int	AutoMatchingPending					= 20001;		//	이미 오토매칭 중입니다.
		public	const	int	NoAutoMatchingPending				= 20002;		//	오토매칭 중이 아닙니다.
		public	const	int	NotFoundRecordData					= 20003;		//	선수기록 정보를 찾을 수 없습니다.
		public	const	int	NotFoundBattle						= 20004;		//	배틀 로그 정보를 찾을 수 없습니다.
		public	const	int	NotFoundBattleResult				= 20005;		//	배틀 결과를 찾을 수 없음
		public	const	int	OverlappingAutoMatching				= 20006;		//	이미 오토매칭 중입니다.
		public	const	int	NotFoundBattleUser					= 20007;		//	배틀 사용자를 찾을 수 없습니다.

		public	const	int	NotFound_LeagueUser					= 20100;		//	리그 사용자를 찾을 수 없습니다.
		public	const	int	UpdateBattleResult_Failed			= 20101;		//	배틀 결과를 갱신할 수 없습니다.
		public	const	int	ExistingBattle						= 20102;		//	이미 배틀이 존재합니다.
		public	const	int	ExistingBuyStarterPack				= 20103;		//	스타터 패키지 구매에 이미 구매했습니다.

		public	const	int	Overlapped_NickName					= 20200;		//	중복된 닉네임 입니다.

		public	const	int	NotFoundGameServer					= 20300;		//	게임 서버를 찾을 수 없음
		public	const	int	NotFoundChatChannelServer			= 20301;		//	채팅 채널 서버를 찾을 수 없음

		public	const	int	NotFoundAuthToken					= 20400;		//	인증 토큰을 찾을 수 없음
		public	const	int	AuthFailed							= 20401;		//	인증 실패

		public	const	int	FriendListIsFull					= 20500;		//	친구 목록이 가득찼습니다.
		public	const	int	AddFriendFailed						= 20501;		//	친구 신청에 실패했습니다.
		public	const	int	ExistingFriend						= 20502;		//	이미 친구 신청 상태 입니다.

		public	const	int	NotEnable_Wanted					= 20600;		//	현금성 상품은 사용할 수 없습니다.
		public	const	int	NotFound_WantedFloor				= 20601;		//	몬스터웰 층을 찾을 수 없습니다.

		public	const	int	ForbiddenNickName					= 20602;		//	금지된 닉네임 입니다.

		public	const	int	AddFriend_Failed					= 20800;		//	친구 신청에 실패했습니다.

		public	const	int	LimitedPvE_NotFound					= 21000;		//	존재하지 않는 던전레이드
		public	const	int	LimitedPvE_OpenFailed				= 21001;		//	던전레이드 오픈 실패
		public	const	int	LimitedPvE_CardOpenFailed			= 21002;		//	던전레이드 카드 팩 오픈 실패
		public	const	int	LimitedPvE_NotEnough_CardPack		= 21003;		//  던전레이드 보유중인 카드 팩이 부족합니다.
		public	const	int	LimitedPvE_Invalid_Stage			= 21005;		//  올바르지 않은 스테이지입니다.
		public	const	int	LimitedPvE_Invalid_Floor			= 21006;		//  올바르지 않은 층입니다.
		public	const	int	LimitedPvE_Closed					= 21007;		//	오픈할 던전레이드가 종료되었습니다.
		public	const	int	LimitedDungeon_Closed				= 21008;		//  이벤트 던전이 종료되었습니다.

		public	const	int	Existing_Account					= 30000;		//	이미 있는 계정입니다.

		public static string ToString(int value)
		{
			if (NotError == value) {
				return "NotError";
			}

			// Unknown error
			if (UnknownError == value) {
				return "UnknownError";
			}

			// Database exception
			if (Database_Session_Failed == value) {
				return "Database_Session_Failed";
			}

			if (Database_Query_Failed == value) {
				return "Database_Query_Failed";
			}

			// Session exception
			if (Session_Expired == value) {
				return "Session_Expired";
			}

			// User exception
			if (Incorrect_Version == value) {
				return "Incorrect_Version";
			}

			if (Incorrect_Protocol == value) {
				return "Incorrect_Protocol";
			}

			if (Invalid_Connection == value) {
				return "Invalid_Connection";
			}

			if (Invalid_GameStep == value) {
				return "Invalid_GameStep";
			}

			if (Block_Reconnect == value) {
				return "Block_Reconnect";
			}

			// System exception
			if (System_Exception == value) {
				return "System_Exception";
			}

			// Data exception
			// 이미 있는 사용자입니다.
			if (Existing_User == value) {
				return "Existing_User";
			}

			// 잘못된 계정 입니다.
			if (Invalid_User == value) {
				return "Invalid_User";
			}

			// 잘못된 파라미터 입니다.
			if (Invalid_Parameter == value) {
				return "Invalid_Parameter";
			}

			// 사용자 인증 토큰이 유효하지 않습니다.
			if (Invalid_AccessToken == value) {
				return "Invalid_AccessToken";
			}

			// 잘못된 채팅룸 입니다.
			if (Invalid_ChatRoom == value) {
				return "Invalid_ChatRoom";
			}

			// 잘못된 채팅 채널 입니다.
			if (Invalid_Channel == value) {
				return "Invalid_Channel";
			}

			if (NotFound_User == value) {
				return "NotFound_User";
			}

			if (Serialize_Failed == value) {
				return "Serialize_Failed";
			}

			// 차단 사용자 입니다.
			if (BanUser == value) {
				return "BanUser";
			}

			// 채팅 차단 사용자 입니다.
			if (ChatSanctionUser == value) {
				return "ChatSanctionUser";
			}

			if (CreateChatRoom_Failed == value) {
				return "CreateChatRoom_Failed";
			}

			if (ChatRoom_NotFound == value) {
				return "ChatRoom_NotFound";
			}

			if (Channel_NotFound == value) {
				return "Channel_NotFound";
			}

			if (EnterChannel_Failed == value) {
				return "EnterChannel_Failed";
			}

			if (LeaveChannel_Failed == value) {
				return "LeaveChannel_Failed";
			}

			// 기본 파티 셋 설정에 실패했습니다.
			if (SetCurrentDeckId_Failed == value) {
				return "SetCurrentDeckId_Failed";
			}

			// 스킬 포인트 투자에 실패하였습니다.
			if (InvestSkillPoint_Failed == value) {
				return "InvestSkillPoint_Failed";
			}

			// 스킬 포인트 초기화에 실패하였습니다.
			if (ResetSkillPoint_Failed == value) {
				return "ResetSkillPoint_Failed";
			}

			// 던전 층 생성에 실패했습니다.
			if (DungeonFloorBuild_Failed == value) {
				return "DungeonFloorBuild_Failed";
			}

			// 퀘스트 보상조건 전체 클리어에 실패했습니다.
			if (QuestCondition_AllClear_Failed == value) {
				return "QuestCondition_AllClear_Failed";
			}

			if (QuestCondition_Reward_Failed == value) {				//	퀘스트 보상 지급에 실패했습니다.
				return "QuestCondition_Reward_Failed";
			}

			// 잘못된 계정입니다.
			if (Invalid_GameUser == value) {
				return "Invalid_GameUser";
			}

			if (Invalid_ChatUser == value) {
				return "Invalid_ChatUser";
			}

			if (Invalid_Card == value) {
				return "Invalid_Card";
			}

			if (Invalid_Cards == value) {
				return "Invalid_Cards";
			}

			// 선택한 던전 층 정보를 확인할 수 없습니다.
			if (Invalid_DungeonFloor == value) {
				return "Invalid_DungeonFloor";
			}

			if (Invalid_State == value) {
				return "Invalid_State";
			}

			if (Invalid_Dungeon == value) {
				return "Invalid_Dungeon";
			}

			if (NotEnough_Gold == value) {
				return "NotEnough_Gold";
			}

			if (NotEnough_Rune == value) {
				return "NotEnough_Rune";
			}

			if (NotEnough_Inventory == value) {
				return "NotEnough_Inventory";
			}

			if (NotEnough_Ticket == value) {
				return "NotEnough_Ticket";
			}

			if (NotEnough_Joker == value) {
				return "NotEnough_Joker";
			}

			if (NotEnough_JokerBack == value) {
				return "NotEnough_JokerBack";
			}

			if (Already_InventoryMax == value) {
				return "Already_InventoryMax";
			}

			// 현재 선택 카드 덱을 확인할 수 없습니다.
			if (NotInitialized_CurrentCardDeck == value) {
				return "NotInitialized_CurrentCardDeck";
			}

			if (NotFound_Card == value) {
				return "NotFound_Card";
			}

			if (NotFound_TargetCard == value) {
				return "NotFound_TargetCard";
			}

			if (NotFound_VictimCard == value) {
				return "NotFound_VictimCard";
			}

			if (NotFound_CardDeck == value) {
				return "NotFound_CardDeck";
			}

			if (NotFound_DungeonFloor == value) {
				return "NotFound_DungeonFloor";
			}

			if (NotFound_QuestBook == value) {
				return "NotFound_QuestBook";
			}

			// 리그를 찾을 수 없습니다.
			if (NotFound_LeagueBrief == value) {
				return "NotFound_LeagueBrief";
			}

			if (NotFound_DataTable == value) {				//	데이터 테이블을 찾을 수 없습니다.
				return "NotFound_DataTable";
			}

			// 픽업 LineUpGroup을 찾을 수 없습니다.
			if (NotFound_PickLineUpGroup == value) {
				return "NotFound_PickLineUpGroup";
			}

			if (NotFound_PickLineUp == value) {
				return "NotFound_PickLineUp";
			}

			// 요청한 한정판 모드가 없습니다.
			if (NotFound_LimitedMode == value) {
				return "NotFound_LimitedMode";
			}

			// 합성 실패, Rarity가 일치하지 않습니다.
			if (CompareFailed_Rarity == value) {
				return "CompareFailed_Rarity";
			}

			// 합성 실패, Rarity와 Race가 일치하지 않습니다.
			if (CompareFailed_RarityAndRace == value) {
				return "CompareFailed_RarityAndRace";
			}

			// 합성 실패, Rarity와 Job이 일치하지 않습니다.
			if (CompareFailed_RarityAndJob == value) {
				return "CompareFailed_RarityAndJob";
			}

			// 합성 실패, Rarity와 Race와 Job이 일치하지 않습니다.
			if (CompareFailed_RarityAndRaceAndJob == value) {
				return "CompareFailed_RarityAndRaceAndJob";
			}

			// GUID 생성에 실패했습니다.
			if (CreateFailed_GUID == value) {
				return "CreateFailed_GUID";
			}

			// 게임 사용자 생성에 실패했습니다.
			if (CreateFailed_GameUser == value) {
				return "CreateFailed_GameUser";
			}

			// 기본 카드 목록 생성에 실패했습니다.
			if (CreateFailed_DefaultCardList == value) {
				return "CreateFailed_DefaultCardList";
			}

			// 기본 카드 덱 생성에 실패했습니다.
			if (CreateFailed_DefaultCardDeck == value) {
				return "CreateFailed_DefaultCardDeck";
			}

			// 카드 생성에 실패했습니다.
			if (CreateFailed_Card == value) {
				return "CreateFailed_Card";
			}

			// 게임 사용자 정보를 로딩하는데 실패했습니다.
			if (LoadFailed_GameUser == value) {
				return "LoadFailed_GameUser";
			}

			// 판매하지 않는 아이템입니다.
			if (NotSellingItem == value) {
				return "NotSellingItem";
			}

			// 기간제 판매 종료된 아이템입니다.
			if (LimitTimeItemOver == value) {
				return "LimitTimeItemOver";
			}

			// 사용가능한 매칭 서버를 찾을 수 없습니다.
			if (NotFoundMatchServer == value) {
				return "NotFoundMatchServer";
			}

			// 이미 오토매칭 중입니다.
			if (AutoMatchingPending == value) {
				return "AutoMatchingPending";
			}

			if (NoAutoMatchingPending == value) {			//	오토매칭 중이 아닙니다.
				return "NoAutoMatchingPending";
			}

			// 선수기록 정보를 찾을 수 없습니다.
			if (NotFoundRecordData == value) {
				return "NotFoundRecordData";
			}

			// 배틀 로그 정보를 찾을 수 없습니다.
			if (NotFoundBattle == value) {
				return "NotFoundBattle";
			}

			// 배틀 결과를 찾을 수 없음
			if (NotFoundBattleResult == value) {
				return "NotFoundBattleResult";
			}

			// 이미 오토매칭 중입니다.
			if (OverlappingAutoMatching == value) {
				return "OverlappingAutoMatching";
			}

			// 배틀 사용자를 찾을 수 없습니다.
			if (NotFoundBattleUser == value) {
				return "NotFoundBattleUser";
			}

			// 리그 사용자를 찾을 수 없습니다.
			if (NotFound_LeagueUser == value) {
				return "NotFound_LeagueUser";
			}

			// 배틀 결과를 갱신할 수 없습니다.
			if (UpdateBattleResult_Failed == value) {
				return "UpdateBattleResult_Failed";
			}

			// 이미 배틀이 존재합니다.
			if (ExistingBattle == value) {
				return "ExistingBattle";
			}

			// 스타터 패키지 구매에 이미 구매했습니다.
			if (ExistingBuyStarterPack == value) {
				return "ExistingBuyStarterPack";
			}

			// 중복된 닉네임 입니다.
			if (Overlapped_NickName == value) {
				return "Overlapped_NickName";
			}

			// 게임 서버를 찾을 수 없음
			if (NotFoundGameServer == value) {
				return "NotFoundGameServer";
			}

			// 채팅 채널 서버를 찾을 수 없음
			if (NotFoundChatChannelServer == value) {
				return "NotFoundChatChannelServer";
			}

			// 인증 토큰을 찾을 수 없음
			if (NotFoundAuthToken == value) {
				return "NotFoundAuthToken";
			}

			// 인증 실패
			if (AuthFailed == value) {
				return "AuthFailed";
			}

			// 친구 목록이 가득찼습니다.
			if (FriendListIsFull == value) {
				return "FriendListIsFull";
			}

			if (AddFriendFailed == value) {
				return "AddFriendFailed";
			}

			// 이미 친구 신청 상태 입니다.
			if (ExistingFriend == value) {
				return "ExistingFriend";
			}

			if (NotEnable_Wanted == value) {				//	현금성 상품은 사용할 수 없습니다.
				return "NotEnable_Wanted";
			}

			// 몬스터웰 층을 찾을 수 없습니다.
			if (NotFound_WantedFloor == value) {
				return "NotFound_WantedFloor";
			}

			if (ForbiddenNickName == value) {				//	금지된 닉네임 입니다.
				return "ForbiddenNickName";
			}

			// 친구 신청에 실패했습니다.
			if (AddFriend_Failed == value) {
				return "AddFriend_Failed";
			}

			// 던전레이드 존재하지 않음
			if (LimitedPvE_NotFound == value) {
				return "LimitedPvE_NotFound";
			}

			// 던전레이드 오픈 실패
			if (LimitedPvE_OpenFailed == value) {
				return "LimitedPvE_OpenFailed";
			}

			// 던전레이드 카드 팩 오픈 실패
			if (LimitedPvE_CardOpenFailed == value) {
				return "LimitedPvE_CardOpenFailed";
			}

			//  던전레이드 보유중인 카드 팩이 부족합니다.
			if (LimitedPvE_NotEnough_CardPack == value) {
				return "LimitedPvE_NotEnough_CardPack";
			}

			//  올바르지 않은 스테이지입니다.
			if (LimitedPvE_Invalid_Stage == value) {
				return "LimitedPvE_Invalid_Stage";
			}

			//  올바르지 않은 층입니다.
			if (LimitedPvE_Invalid_Floor == value) {
				return "LimitedPvE_Invalid_Floor";
			}

			//	오픈할 던전레이드가 종료되었습니다.
			if (LimitedPvE_Closed == value) {
				return "LimitedPvE_Closed";
			}

			//	이벤트 던전이 종료되었습니다.
			if (LimitedDungeon_Closed == value) {
				return "LimitedDungeon_Closed";
			}

			// 이미 있는 계정입니다.
			if (Existing_Account == value) {
				return "Existing_Account";
			}

			return string.Empty;
		}
	}

	public struct Language
	{
		public	const	int	Korean						= 0;
		public	const	int	English						= 1;

		public static string ToString(int value)
		{
			if (Korean == value) {
				return "Korean";
			}

			if (English == value) {
				return "English";
			}

			return string.Empty;
		}
	}

	public struct Platform
	{
		public	const	int	Unknown						= 0;

		// 에디터
		public	const	int	Editor						= 1;

		// 안드로이드
		public	const	int	Android						= 2;

		// IOS
		public	const	int	iOS							= 3;

		public static string ToString(int value)
		{
			if (Unknown == value) {
				return "Unknown";
			}

			// 에디터
			if (Editor == value) {
				return "Editor";
			}

			// 안드로이드
			if (Android == value) {
				return "Android";
			}

			// IOS
			if (iOS == value) {
				return "iOS";
			}

			return string.Empty;
		}
	}

	public struct Session
	{
		// 만료시간 600초
		public	const	int	Expire						= 600;

		public static string ToString(int value)
		{
			if (Expire == value) {
				return "Expire";
			}

			return string.Empty;
		}
	}
}
