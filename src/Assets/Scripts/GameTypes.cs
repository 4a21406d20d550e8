// 게임 상태 enum 과 작은 구조체 (SceneManager, PlayerPawn, 팝업, 카드, 상점)

// 같은 값을 다른 이름으로 부르는 enum: 한 enum 의 별칭
global using SHOP_ID_TYPE = EShopListId;
global using SPECIAL_SHOP_ITEM_TYPE = SHOP_ITEM_TYPE;
global using ELMA_ITEM_KIND = SHOP_ITEM_TYPE;

// PlayerPawn.SetCurrentScene: 현재 화면 (AnalyticsEventHelper.LogScreen 순서)
public enum ESCENE_STATUS
{
	ESS_LOADING,
	ESS_MAINMENU,
	ESS_SHOP,
	ESS_BATTLE,
	ESS_REWARD,
	ESS_RESULT,
	ESS_DECKEDIT,
	ESS_DECKSELECT,
	ESS_DUNGEON,
	ESS_RANKING,
	ESS_FRIEND,
	ESS_LIMITEDPVE,
}

// 메인 메뉴 위치 (SceneManager 메뉴 스택)
public enum EMainMenuLocation
{
	MainMenu_None,
	MainMenu,
	MainMenu_Deck,
	MainMenu_Dungeon1,
	MainMenu_Dungeon2,
	MainMenu_Wanted,
	MainMenu_Quest,
	MainMenu_Shop,
	MainMenu_Ranking,
	MainMenu_ChallengeModeLobby,
}

public enum EGameMode_Type
{
	GameMode_Normal,
	GameMode_LimitedPVE,
}

// HelpScene.HelpObjName 의 인덱스
public enum EHELP_STATUS
{
	EHSTATUS_HELP_BATTLE,
	EHSTATUS_HELP_CARD,
	EHSTATUS_HELP_CHANGE,
	EHSTATUS_HELP_DUNGEON,
	EHSTATUS_HELP_EDITOR,
	EHSTATUS_HELP_FLOOR,
	EHSTATUS_HELP_FRIEND,
	EHSTATUS_HELP_GUILD1,
	EHSTATUS_HELP_GUILD2,
	EHSTATUS_HELP_LEADER,
	EHSTATUS_HELP_LEAGUE,
	EHSTATUS_HELP_LIMITEDPVE,
	EHSTATUS_HELP_MAIN,
	EHSTATUS_HELP_QUEST,
	EHSTATUS_HELP_RESULTBASE,
	EHSTATUS_HELP_RESULTONE,
	EHSTATUS_HELP_RESULTPARTY,
	EHSTATUS_HELP_RESULTPVP,
	EHSTATUS_HELP_RESULTSUB,
	EHSTATUS_HELP_SHOP,
	EHSTATUS_HELP_SKILL,
	EHSTATUS_HELP_STATUS,
	EHSTATUS_HELP_UPGRADE,
	EHSTATUS_HELP_NONE,
}

public enum enCardBackDepth
{
	enCD_NONE,
	enCD_DEPTH_1,
	enCD_DEPTH_2,
}

public enum ESOUND_TYPE
{
	ESNDTYPE_CARD_SCROLL,
	ESNDTYPE_CARD_STATUP,
	ESNDTYPE_CARD_GET_1,
	ESNDTYPE_CARD_GET_2,
	ESNDTYPE_CARD_GET_3,
	ESNDTYPE_CARD_GET_4,
	ESNDTYPE_CARD_POPUP,
	ESNDTYPE_GET_RUNE,
	ESNDTYPE_LEVEL_UP,
	ESNDTYPE_EQUIP_ITEM,
	ESNDTYPE_WIN,
	ESNDTYPE_LOSE,
	ESNDTYPE_CHARACTERISTIC,
	ESNDTYPE_SKILL_UP,
	ESNDTYPE_BATTLESTART,
}

// SceneManager.OnPlayBattleTheme(nMultiType): 1 = 1배속, 2 = 2배속
public enum ESoundBGM
{
	BATTLE_NORMAL = 1,
	BATTLE_NORMAL_X2 = 2,
}

// 게임 옵션 (서버 설정값, GameOption 체크박스 순서; 친구 정보 BlockInvite 2 = 초대 거부)
public enum EINVITE_OPTION
{
	EIOPTION_CHANNEL,
	EIOPTION_FRIEND,
	EIOPTION_OFF,
}

// 프레임 옵션: { 30, 20 } 의 인덱스
public enum EFRAME_OPTION
{
	EFOPTION_30,
	EFOPTION_20,
}

// 리그 등급 (Global.GetLeagueName 순서)
public enum LEAGUE_GRADE
{
}

// CardBackPanel 팝업 종류 (EPPTYPE_SKILLUP1 + 스킬 인덱스)
public enum EPOPUP_TYPE
{
	EPPTYPE_NONE,
	EPPTYPE_RESET,
	EPPTYPE_SKILLUP1,
	EPPTYPE_SKILLUP2,
	EPPTYPE_SKILLUP3,
	EPPTYPE_SKILLUP4,
	EPPTYPE_SKILLUP5,
	EPPTYPE_SKILLUP6,
	EPPTYPE_EXP2X,
	EPPTYPE_EXP2X_NOTENOUGHRUNE,
	EPPTYPE_LIMITEDPVE_RESET,
}

public enum ECARDBACK_TYPE
{
	ECBTYPE_CARD,
	ECBTYPE_SUBCARD,
	ECBTYPE_JOKERCARD,
}

// Global.GetQuestLocationByFloorId
public enum EQUEST_LOCATION_TYPE
{
	QL_UNKNOWN,
	QL_TUTORIAL,
	QL_DUNGEON,
	QL_WANTED,
	QL_PVP,
	QL_CHALLENGE,
	QL_SHOP,
}

// Card.xml 열 (CardBase.SetCardInfo)
public enum ECARD_XML
{
	ECX_CODE,
	ECX_NAME,
	ECX_Job,
	ECX_RARITY,
	ECX_STR,
	ECX_DEX,
	ECX_AGI,
	ECX_INT,
	ECX_WIS,
	ECX_CON,
	ECX_AtlasName,
}

// 스킬 데이터 배열: 0 기본, 1..4 일반(+1), 5 궁극, 6..13 랜덤(+6)
public enum ECARD_BASIC_SKILL_INDEX
{
	ECBSI_BASIC = 0,
}

public enum ECARD_NORMAL_SKILL_INDEX
{
	ECNI_ONE,
	ECNI_TWO,
	ECNI_THREE,
	ECNI_FOUR,
}

public enum ECARD_UTIMATE_SKILL_INDEX
{
	ECUS_UTIMATE = 5,
}

public enum ECARD_RANDOM_SKILL_INDEX
{
	ECRI_ONE,
	ECRI_TWO,
	ECRI_THREE,
	ECRI_FOUR,
	ECRI_FIVE,
	ECRI_SIX,
	ECRI_SEVEN,
	ECRI_EIGHT,
}

// 상점: DataShopItem 행 = shop id
public enum EShopListId
{
	JOKER_NORMAL_PACK_01 = 6,
	ESHP_Level11Use_id = 18,
}

// 상점: DataShopItem 의 ItemType 값
public enum SHOP_ITEM_TYPE
{
	SHOP_JOKER_NORMAL = 1002,
	SHOP_JOKER_PREMIUM = 1003,
	JOKER = SHOP_JOKER_NORMAL,
	GOLD = 8000,
	RUNE = 9000,
}

namespace Common
{
	// 조커를 파는 상점 카드 (DataShopCard.eShopCardIds): 카드팩 대신 조커 구입으로 보낸다.
	public enum Sales
	{
		Sale_Joker1 = 5,		// SHOPCARD_JOKER_SINGLE
		Sale_Joker2 = 6,		// SHOPCARD_JOKER_PACK
		Sale_MixJoker = 34,		// SHOPCARD_NEW_JOKER_SINGLE
		Sale_MixJoker_1 = 35,
		Sale_MixJoker_2 = 36,
		Sale_MixJoker_3 = 37,
		Sale_MixJoker_4 = 38,
	}
}

// 조커 카드 / 카드팩 보유 수 (nType = 조커 종류 또는 카드팩 shop id)
public struct stJokerCard
{
	public int nType;
	public int nCount;
}

// 결과 화면 그래프 막대
public struct stResultDataSticks
{
}
