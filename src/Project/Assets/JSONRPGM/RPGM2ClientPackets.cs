/*
 * Defines the integer command codes that tag packets of this protocol and turns a code back into
 * its name. Codes are public constants on the Command struct, which has no instance fields and is
 * never instantiated here. Related codes sit in shared numeric bands, such as 30 to 39, 350 to 357
 * and 3000 to 3063, with unassigned gaps between them. The static ToString(int) method compares
 * its argument against each constant in declaration order. It returns the identifier text of the
 * first match, or string.Empty when nothing matches, so a new code needs both a constant and a
 * matching branch.
 */
namespace Protocol.RPGM2ClientPackets
{
	//******************** Command ********************
	public struct Command
	{
		/// <summary>
		/// Because these are const fields, C# copies each value into any compiled code that reads
		/// it. Changing a number therefore only reaches other assemblies once they are rebuilt.
		/// Each value must also stay distinct, because ToString stops at the first equal constant.
		/// A second constant with the same number would never have its own name returned. Codes 6
		/// to 8 are not assigned.
		/// </summary>
		public const int PktInitSession = 1;
		public const int PktOpenGame = 2;
		public const int PktCreateGame = 3;
		public const int PktIsValidGame = 4;
		public const int PktInitLeagueUser = 5;
		/// <summary>
		/// PktError uses 9, so it sits apart from the 1 to 5 session codes. ToString(9) returns
		/// "PktError".
		/// </summary>
		public const int PktError = 9;

		/// <summary>
		/// The 10 to 18 band holds update and notice codes. Codes 13 and 17 are unassigned, so
		/// ToString(13) and ToString(17) return string.Empty.
		/// </summary>
		public const int PktUpdateNotice = 10;
		public const int PktInitTicketRegen = 11;
		public const int PktTicketRegen = 12;
		public const int PktNoticeBan = 14;
		public const int PktNoticeExit = 15;
		public const int PktNoticeExpiredCardLevel11 = 16;
		public const int PktNoticeLimitedPvE = 18;

		/// <summary>
		/// Codes 20 to 29 are mostly request codes. PktUpdateConfig (28) and
		/// PktRefreshEnableCardLevel11 (29) complete the band.
		/// </summary>
		public const int PktRequestGameUser = 20;
		public const int PktRequestCardList = 21;
		public const int PktRequestCardDeckList = 22;
		public const int PktRequestDungeonClear = 23;
		public const int PktRequestQuestList = 24;
		public const int PktRequestJokerList = 25;
		public const int PktRequestWantedClear = 26;
		public const int PktRequestConfig = 27;
		public const int PktUpdateConfig = 28;
		public const int PktRefreshEnableCardLevel11 = 29;

		/// <summary>
		/// Codes 30 to 39 cover dungeon floor, battle and reward handling. All ten values in this
		/// band are used.
		/// </summary>
		public const int PktOpenDungeonFloor = 30;
		public const int PktCloseDungeonFloor = 31;
		public const int PktDungeonBattle = 32;
		public const int PktRequestDungeonReward = 33;
		public const int PktEquipRewardItem = 34;
		public const int PktRetryDungeonFloor = 35;
		public const int PktUpdateDungeonCardDeck = 36;
		public const int PktRequestDungeonRewardOfChallenge = 37;
		public const int PktCardExpNotice = 38;
		public const int PktLimitedDungeonCardPack = 39;
		/// <summary>
		/// Card deck and card skill codes continue without a gap from the dungeon band, running
		/// from 40 to 45. Codes 46 to 49 are unassigned.
		/// </summary>
		public const int PktUpdateCardDeck = 40;
		public const int PktCardSkillLevelUp = 41;
		public const int PktCardSkillReset = 42;
		public const int PktSetCurrentCardDeck = 43;
		public const int PktUpdateCardDeckName = 44;
		public const int PktRequestCardPackList = 45;

		/// <summary>
		/// PktBuyCardPack stands alone at 50. Codes 51 to 55 are unassigned.
		/// </summary>
		public const int PktBuyCardPack = 50;

		/// <summary>
		/// PktBuyJoker uses 56 and is listed before the 60s shop codes. Codes 57 to 59 are
		/// unassigned.
		/// </summary>
		public const int PktBuyJoker = 56;
		/// <summary>
		/// Shop and card-upgrade codes run from 60 to 77. Code 72 is the only unassigned value
		/// inside that run.
		/// </summary>
		public const int PktBuyItem = 60;
		public const int PktBuyDeckCase = 61;
		public const int PktExtendInventory = 62;
		public const int PktSellCard = 63;
		public const int PktBuyCardExpBoost = 64;
		public const int PktBuyCardLevel11 = 65;
		public const int PktBuyCardItemSlot = 66;
		public const int PktChangeEquipItem = 67;
		public const int PktOpenCardPack = 68;
		public const int PktCardTradeSystem = 69;
		public const int PktBuyPackage = 70;
		public const int PktGetShopBuyBriefs = 71;
		public const int PktCardUpgrade = 73;
		public const int PktRSkillChange = 74;
		public const int PktStatUp = 75;
		public const int PktCardExpUp = 76;
		public const int PktBuyPackageRune = 77;
		
		/// <summary>
		/// In-app purchase codes take 80 to 82, with PktCheckPurchaseCondition at 85. Codes 83 and
		/// 84 are unassigned.
		/// </summary>
		public const int PktPurchaseInAppProduct = 80;
		public const int PktConsumeInAppProduct = 81;
		public const int PktPaymentTransactionComplete = 82;
		public const int PktCheckPurchaseCondition = 85;
		 
		/// <summary>
		/// League codes use 90 and 91.
		/// </summary>
		public const int PktRequestGameUserLeague = 90;
		public const int PktRequestLeagueUsers = 91;
		
		/// <summary>
		/// Quest codes use 100, 101, 110 and 111. Codes 102 to 109 are unassigned.
		/// </summary>
		public const int PktQuestNotice = 100;
		public const int PktQuestClear = 101;
		public const int PktGetQuestReward = 110;
		public const int PktGetQuestBookReward = 111;
		/// <summary>
		/// Matching codes use 200 to 203, a separate band from the quest codes, even though
		/// ToString checks them right after the quest branches.
		/// </summary>
		public const int PktAutoMatching = 200;
		public const int PktCancelMatching = 201;
		public const int PktAutoMatchingComplete = 202;
		public const int PktUpdateMatchingState = 203;

		/// <summary>
		/// Battle readiness and state codes use 300, 301 and 305. Codes 302 to 304 are unassigned.
		/// </summary>
		public const int PktNotifyBattleReady = 300;
		public const int PktUpdateBattleCardDeck = 301;
		public const int PktBroadCastBattleState = 305;

		/// <summary>
		/// Battle record and result codes continue in the same hundred, from 310 to 315.
		/// </summary>
		public const int PktGetRecordData = 310;
		public const int PktGetBattleBrief = 311;
		public const int PktGetBattleResult = 312;
		public const int PktGetBattleCardDeck = 313;
		public const int PktBattleOut = 314;
		public const int PktUpdateBattleReward = 315;
		
		/// <summary>
		/// The Wanted dungeon codes use 350 to 357. They repeat the open, close, battle, reward and
		/// card-deck pattern of the 30s band.
		/// </summary>
		public const int PktRequestWantedDungeon = 350;
		public const int PktOpenWantedDungeonFloor = 351;
		public const int PktCloseWantedDungeonFloor = 352;
		public const int PktWantedDungeonBattle = 353;
		public const int PktWantedDungeonBattleEnd = 354;
		public const int PktRequestWantedDungeonReward = 355;
		public const int PktRequestWantedQuestReward = 356;
		public const int PktUpdateWantedCardDeck = 357;
		
		/// <summary>
		/// Tutorial codes use 400 to 402.
		/// </summary>
		public const int PktGetTutorialState = 400;
		public const int PktUpdateTutorialState = 401;
		public const int PktTutorialBuyPack = 402;

		/// <summary>
		/// Friend codes use 500 and 501.
		/// </summary>
		public const int PktRequestFriendList = 500;
		public const int PktAddFriend = 501;
		
		/// <summary>
		/// Event codes use 700, 703 and 704. Codes 701 and 702 are unassigned.
		/// </summary>
		public const int PktEventUseCoupon = 700;
		public const int PktRequestEventReview = 703;
		public const int PktEventReview = 704;

		/// <summary>
		/// PktAttendanceReward alone uses 901.
		/// </summary>
		public const int PktAttendanceReward = 901;

		/// <summary>
		/// PktSystemMessage uses 1000 and PktDummy uses 2000. Each is alone in its thousand.
		/// </summary>
		public const int PktSystemMessage = 1000;
		public const int PktDummy = 2000;
		
		/// <summary>
		/// The LimitedPvE codes start at 3000. Mode control uses 3000 to 3005.
		/// </summary>
		public const int PktLimitedPvEOpenMode = 3000;
		public const int PktLimitedPvECloseMode = 3001;
		public const int PktLimitedPvEGetModeBrief = 3002;
		public const int PktLimitedPvEGetModeReward = 3003;
		public const int PktLimitedPvEGetRacePack = 3004;
		public const int PktLimitedPvEGiveUp = 3005;
		
		/// <summary>
		/// The card pack open code uses 3010.
		/// </summary>
		public const int PktLimitedPvECardPackOpen = 3010;
		
		/// <summary>
		/// Deck, skill and filter codes for LimitedPvE use 3020 to 3024. They mirror the 40s card
		/// deck codes with their own numbers.
		/// </summary>
		public const int PktLimitedPvESetCardDeck = 3020;
		public const int PktLimitedPvEUpdateCardDeck = 3021;
		public const int PktLimitedPvECardSkillLevelUp = 3022;
		public const int PktLimitedPvECardSkillReset = 3023;
		public const int PktLimitedPvECardFilter = 3024;
		
		/// <summary>
		/// LimitedPvE dungeon floor and battle codes use 3030 to 3032. They mirror 30 to 32 of the
		/// main dungeon band.
		/// </summary>
		public const int PktLimitedPvEOpenDungeonFloor = 3030;
		public const int PktLimitedPvECloseDungeonFloor = 3031;
		public const int PktLimitedPvEDungeonBattle = 3032;
		
		/// <summary>
		/// LimitedPvE card deck and card list requests use 3040 and 3041.
		/// </summary>
		public const int PktLimitedPvERequestCardDeck = 3040;
		public const int PktLimitedPvERequestCardList = 3041;
		
		/// <summary>
		/// The best floor request uses 3050.
		/// </summary>
		public const int PktLimitedPvERequestBestFloor = 3050;

		/// <summary>
		/// Notice message codes use 3060, 3062 and 3063. Code 3061 is unassigned.
		/// </summary>
		public const int PktNoticeGetMessage = 3060;
		public const int PktNoticeProcessMessage = 3062;
		public const int PktNoticeProcessCardMessage = 3063;

		public static string ToString(int command)
		{
			// This is a static overload taking an int. It does not override object.ToString(), so
			// calling ToString() on a Command value still uses the inherited version. The chain
			// checks codes in the same order they are declared and returns at the first match. A
			// low code like 1 matches on the first comparison, while 3063 passes every earlier
			// branch before it matches. The returned text equals the constant's identifier, e.g.
			// 40 yields "PktUpdateCardDeck". A renamed constant keeps returning its old text until
			// the string literal here is edited as well.
			if(command == PktInitSession) return "PktInitSession";
			else if(command == PktOpenGame) return "PktOpenGame";
			else if(command == PktCreateGame) return "PktCreateGame";
			else if(command == PktIsValidGame) return "PktIsValidGame";
			else if(command == PktInitLeagueUser) return "PktInitLeagueUser";
			else if(command == PktError) return "PktError";
			
			else if(command == PktUpdateNotice) return "PktUpdateNotice";
			else if(command == PktInitTicketRegen) return "PktInitTicketRegen";
			else if(command == PktTicketRegen) return "PktTicketRegen";
			else if(command == PktNoticeBan) return "PktNoticeBan";
			else if(command == PktNoticeExit) return "PktNoticeExit";
			else if(command == PktNoticeExpiredCardLevel11) return "PktNoticeExpiredCardLevel11";
			else if(command == PktNoticeLimitedPvE) return "PktNoticeLimitedPvE";
			
			else if(command == PktRequestGameUser) return "PktRequestGameUser";
			else if(command == PktRequestCardList) return "PktRequestCardList";
			else if(command == PktRequestCardDeckList) return "PktRequestCardDeckList";
			else if(command == PktRequestDungeonClear) return "PktRequestDungeonClear";
			else if(command == PktRequestQuestList) return "PktRequestQuestList";
			else if(command == PktRequestJokerList) return "PktRequestJokerList";
			else if(command == PktRequestWantedClear) return "PktRequestWantedClear";
			else if(command == PktRequestConfig) return "PktRequestConfig";
			else if(command == PktUpdateConfig) return "PktUpdateConfig";
			else if(command == PktRefreshEnableCardLevel11) return "PktRefreshEnableCardLevel11";
			
			else if(command == PktOpenDungeonFloor) return "PktOpenDungeonFloor";
			else if(command == PktCloseDungeonFloor) return "PktCloseDungeonFloor";
			else if(command == PktDungeonBattle) return "PktDungeonBattle";
			else if(command == PktRequestDungeonReward) return "PktRequestDungeonReward";
			else if(command == PktEquipRewardItem) return "PktEquipRewardItem";
			else if(command == PktRetryDungeonFloor) return "PktRetryDungeonFloor";
			else if(command == PktUpdateDungeonCardDeck) return "PktUpdateDungeonCardDeck";
			else if(command == PktRequestDungeonRewardOfChallenge) return "PktRequestDungeonRewardOfChallenge";
			else if(command == PktCardExpNotice) return "PktCardExpNotice";
			else if(command == PktLimitedDungeonCardPack) return "PktLimitedDungeonCardPack";
			
			else if(command == PktUpdateCardDeck) return "PktUpdateCardDeck";
			else if(command == PktCardSkillLevelUp) return "PktCardSkillLevelUp";
			else if(command == PktCardSkillReset) return "PktCardSkillReset";
			else if(command == PktSetCurrentCardDeck) return "PktSetCurrentCardDeck";
			else if(command == PktUpdateCardDeckName) return "PktUpdateCardDeckName";
			else if(command == PktRequestCardPackList) return "PktRequestCardPackList";
			
			else if(command == PktBuyCardPack) return "PktBuyCardPack";
			 
			else if(command == PktBuyJoker) return "PktBuyJoker";
			else if(command == PktBuyItem) return "PktBuyItem";
			else if(command == PktBuyDeckCase) return "PktBuyDeckCase";
			else if(command == PktExtendInventory) return "PktExtendInventory";
			else if(command == PktSellCard) return "PktSellCard";
			else if(command == PktBuyCardExpBoost) return "PktBuyCardExpBoost";
			else if(command == PktBuyCardLevel11) return "PktBuyCardLevel11";
			else if(command == PktBuyCardItemSlot) return "PktBuyCardItemSlot";
			else if(command == PktChangeEquipItem) return "PktChangeEquipItem";
			else if(command == PktOpenCardPack) return "PktOpenCardPack";
			else if(command == PktCardTradeSystem) return "PktCardTradeSystem";
			else if(command == PktBuyPackage) return "PktBuyPackage";
			else if(command == PktGetShopBuyBriefs) return "PktGetShopBuyBriefs";
			else if(command == PktCardUpgrade) return "PktCardUpgrade";
			else if(command == PktRSkillChange) return "PktRSkillChange";
			else if(command == PktStatUp) return "PktStatUp";
			else if(command == PktCardExpUp) return "PktCardExpUp";
			else if(command == PktBuyPackageRune) return "PktBuyPackageRune";
			
			else if(command == PktPurchaseInAppProduct) return "PktPurchaseInAppProduct";
			else if(command == PktConsumeInAppProduct) return "PktConsumeInAppProduct";
			else if(command == PktPaymentTransactionComplete) return "PktPaymentTransactionComplete";
			else if(command == PktCheckPurchaseCondition) return "PktCheckPurchaseCondition";
			 
			else if(command == PktRequestGameUserLeague) return "PktRequestGameUserLeague";
			else if(command == PktRequestLeagueUsers) return "PktRequestLeagueUsers";
			
			else if(command == PktQuestNotice) return "PktQuestNotice";
			else if(command == PktQuestClear) return "PktQuestClear";
			else if(command == PktGetQuestReward) return "PktGetQuestReward";
			else if(command == PktGetQuestBookReward) return "PktGetQuestBookReward";
			else if(command == PktAutoMatching) return "PktAutoMatching";
			else if(command == PktCancelMatching) return "PktCancelMatching";
			else if(command == PktAutoMatchingComplete) return "PktAutoMatchingComplete";
			else if(command == PktUpdateMatchingState) return "PktUpdateMatchingState";

			else if(command == PktNotifyBattleReady) return "PktNotifyBattleReady";
			else if(command == PktUpdateBattleCardDeck) return "PktUpdateBattleCardDeck";
			else if(command == PktBroadCastBattleState) return "PktBroadCastBattleState";

			else if(command == PktGetRecordData) return "PktGetRecordData";
			else if(command == PktGetBattleBrief) return "PktGetBattleBrief";
			else if(command == PktGetBattleResult) return "PktGetBattleResult";
			else if(command == PktGetBattleCardDeck) return "PktGetBattleCardDeck";
			else if(command == PktBattleOut) return "PktBattleOut";
			else if(command == PktUpdateBattleReward) return "PktUpdateBattleReward";
			
			else if(command == PktRequestWantedDungeon) return "PktRequestWantedDungeon";
			else if(command == PktOpenWantedDungeonFloor) return "PktOpenWantedDungeonFloor";
			else if(command == PktCloseWantedDungeonFloor) return "PktCloseWantedDungeonFloor";
			else if(command == PktWantedDungeonBattle) return "PktWantedDungeonBattle";
			else if(command == PktWantedDungeonBattleEnd) return "PktWantedDungeonBattleEnd";
			else if(command == PktRequestWantedDungeonReward) return "PktRequestWantedDungeonReward";
			else if(command == PktRequestWantedQuestReward) return "PktRequestWantedQuestReward";
			else if(command == PktUpdateWantedCardDeck) return "PktUpdateWantedCardDeck";
			
			else if(command == PktGetTutorialState) return "PktGetTutorialState";
			else if(command == PktUpdateTutorialState) return "PktUpdateTutorialState";
			else if(command == PktTutorialBuyPack) return "PktTutorialBuyPack";

			else if(command == PktRequestFriendList) return "PktRequestFriendList";
			else if(command == PktAddFriend) return "PktAddFriend";
			
			else if(command == PktEventUseCoupon) return "PktEventUseCoupon";
			else if(command == PktRequestEventReview) return "PktRequestEventReview";
			else if(command == PktEventReview) return "PktEventReview";
			
			else if(command == PktAttendanceReward) return "PktAttendanceReward";
			
			else if(command == PktSystemMessage) return "PktSystemMessage";
			else if(command == PktDummy) return "PktDummy";
			
			else if(command == PktLimitedPvEOpenMode) return "PktLimitedPvEOpenMode";
			else if(command == PktLimitedPvECloseMode) return "PktLimitedPvECloseMode";
			else if(command == PktLimitedPvEGetModeBrief) return "PktLimitedPvEGetModeBrief";
			else if(command == PktLimitedPvEGetModeReward) return "PktLimitedPvEGetModeReward";
			else if(command == PktLimitedPvEGetRacePack) return "PktLimitedPvEGetRacePack";
			else if(command == PktLimitedPvEGiveUp) return "PktLimitedPvEGiveUp";
			
			else if(command == PktLimitedPvECardPackOpen) return "PktLimitedPvECardPackOpen";
			
			else if(command == PktLimitedPvESetCardDeck) return "PktLimitedPvESetCardDeck";
			else if(command == PktLimitedPvEUpdateCardDeck) return "PktLimitedPvEUpdateCardDeck";
			else if(command == PktLimitedPvECardSkillLevelUp) return "PktLimitedPvECardSkillLevelUp";
			else if(command == PktLimitedPvECardSkillReset) return "PktLimitedPvECardSkillReset";
			else if(command == PktLimitedPvECardFilter) return "PktLimitedPvECardFilter";
			
			else if(command == PktLimitedPvEOpenDungeonFloor) return "PktLimitedPvEOpenDungeonFloor";
			else if(command == PktLimitedPvECloseDungeonFloor) return "PktLimitedPvECloseDungeonFloor";
			else if(command == PktLimitedPvEDungeonBattle) return "PktLimitedPvEDungeonBattle";
			
			else if(command == PktLimitedPvERequestCardDeck) return "PktLimitedPvERequestCardDeck";
			else if(command == PktLimitedPvERequestCardList) return "PktLimitedPvERequestCardList";
			
			else if(command == PktLimitedPvERequestBestFloor) return "PktLimitedPvERequestBestFloor";

			else if(command == PktNoticeGetMessage) return "PktNoticeGetMessage";
			else if(command == PktNoticeProcessMessage) return "PktNoticeProcessMessage";
			else if(command == PktNoticeProcessCardMessage) return "PktNoticeProcessCardMessage";
			
			// This is reached for any int that matches no constant, including the unassigned gaps,
			// zero and negative values. For example, ToString(6), ToString(0) and ToString(-1) all
			// return string.Empty. No exception is thrown, so callers must treat an empty result
			// as an unknown code. An empty string is not a valid name.
			return string.Empty;
		}
	}
}
