/*
 * An integer code is assigned to each client request packet, and a code can be turned back into
 * its constant name. Codes sit in numeric blocks by area: session and game setup, tickets, data
 * requests, dungeons, decks, shop and cards, in-app purchase, league, quests, matching, battle,
 * wanted dungeons, tutorial, friends, events, and a LimitedPvE block from 3000 up. ToString must
 * be kept in step with the constants. A constant without a case returns string.Empty. C# rejects
 * two cases with the same value, so a duplicate code is caught at compile time once both are in
 * the switch.
 */
using System;

namespace Protocol.Client2RPGMPackets
{
	/// <summary>
	/// As C# consts, these codes are compiled into every assembly that references them. Changing
	/// one without rebuilding those assemblies leaves them using the old number.
	/// </summary>
	[Serializable]
	public struct Command
	{
		/// <summary>
		/// Codes 1 to 5 cover session start and game open, create and validity checks. Codes 6 to
		/// 10 are unassigned.
		/// </summary>
		public const int PktInitSession							= 1;
		public const int PktOpenGame							= 2;
		public const int PktCreateGame							= 3;
		public const int PktIsValidGame							= 4;
		public const int PktInitLeagueUser						= 5;

		/// <summary>
		/// Ticket regeneration uses 11 and 12. Codes 13 to 19 have no constant.
		/// </summary>
		public const int PktInitTicketRegen						= 11;
		public const int PktTicketRegen							= 12;

		/// <summary>
		/// Codes 20 to 27 are the PktRequest codes, one per kind of data, and they run without
		/// gaps.
		/// </summary>
		public const int PktRequestGameUser						= 20;
		public const int PktRequestCardList						= 21;
		public const int PktRequestCardDeckList					= 22;
		public const int PktRequestDungeonClear					= 23;
		public const int PktRequestQuestList					= 24;
		public const int PktRequestJokerList					= 25;
		public const int PktRequestWantedClear					= 26;
		public const int PktRequestConfig						= 27;

		/// <summary>
		/// PktUpdateConfig and PktRefreshEnableCardLevel11 close the 20s block at 28 and 29, right
		/// after PktRequestConfig at 27.
		/// </summary>
		public const int PktUpdateConfig						= 28;
		public const int PktRefreshEnableCardLevel11			= 29;

		/// <summary>
		/// Dungeon floor commands fill 30 to 37 with no gap.
		/// </summary>
		public const int PktOpenDungeonFloor					= 30;
		public const int PktCloseDungeonFloor					= 31;
		public const int PktDungeonBattle						= 32;
		public const int PktRequestDungeonReward				= 33;
		public const int PktEquipRewardItem						= 34;
		public const int PktRetryDungeonFloor					= 35;
		public const int PktUpdateDungeonCardDeck				= 36;
		public const int PktRequestDungeonRewardOfChallenge		= 37;

		/// <summary>
		/// Deck and skill commands use 40 to 45. Codes 46 to 49 are unassigned.
		/// </summary>
		public const int PktUpdateCardDeck						= 40;
		public const int PktCardSkillLevelUp					= 41;
		public const int PktCardSkillReset						= 42;
		public const int PktSetCurrentCardDeck					= 43;
		public const int PktUpdateCardDeckName					= 44;
		public const int PktRequestCardPackList					= 45;

		/// <summary>
		/// Shop and card commands span 50 to 77 with gaps: 51 to 55, 57 to 59 and 72 have no
		/// constant, so ToString(72) returns string.Empty.
		/// </summary>
		public const int PktBuyCardPack							= 50;
		/// <summary>
		/// PktBuyJoker sits at 56, apart from PktBuyCardPack at 50.
		/// </summary>
		public const int PktBuyJoker							= 56;
		public const int PktBuyItem								= 60;
		public const int PktBuyDeckCase							= 61;
		public const int PktExtendInventory						= 62;
		public const int PktSellCard							= 63;
		public const int PktBuyCardExpBoost						= 64;
		public const int PktBuyCardLevel11						= 65;
		public const int PktBuyCardItemSlot						= 66;
		public const int PktChangeEquipItem						= 67;
		public const int PktOpenCardPack						= 68;
		public const int PktCardTradeSystem						= 69;
		public const int PktBuyPackage							= 70;
		public const int PktGetShopBuyBriefs					= 71;
		public const int PktCardUpgrade							= 73;
		public const int PktRSkillChange						= 74;
		public const int PktStatUp								= 75;
		public const int PktCardExpUp							= 76;
		public const int PktBuyPackageRune						= 77;

		/// <summary>
		/// In-app purchase commands use 80 to 82, in the order purchase, consume, complete.
		/// InAppProduct.Status lists Purchased, Consumed and Completed as 1 to 3 in the same order.
		/// </summary>
		public const int PktPurchaseInAppProduct				= 80;
		public const int PktConsumeInAppProduct					= 81;
		public const int PktPaymentTransactionComplete			= 82;

		/// <summary>
		/// 85 stands alone, between the in-app block and the league block at 90.
		/// </summary>
		public const int PktCheckPurchaseCondition				= 85;

		/// <summary>
		/// League requests use 90 and 91.
		/// </summary>
		public const int PktRequestGameUserLeague				= 90;
		public const int PktRequestLeagueUsers					= 91;

		/// <summary>
		/// Quest reward commands use 110 and 111.
		/// </summary>
		public const int PktGetQuestReward						= 110;
		public const int PktGetQuestBookReward					= 111;

		// Match
		public const int PktAutoMatching						= 200;
		/// <summary>
		/// Matching commands start a hundreds block at 200, and PktCancelMatching follows at 201.
		/// Codes 112 to 199 are unnamed.
		/// </summary>
		public const int PktCancelMatching						= 201;

		// Battle
		public const int PktBattleReady							= 300;
		/// <summary>
		/// Battle commands begin at 300 and 301, then jump to 310 to 314, leaving 302 to 309
		/// unassigned.
		/// </summary>
		public const int PktUpdateBattleCardDeck				= 301;
		public const int PktGetRecordData						= 310;
		public const int PktGetBattleBrief						= 311;
		public const int PktGetBattleResult						= 312;
		public const int PktGetBattleCardDeck					= 313;
		public const int PktBattleOut							= 314;

		/// <summary>
		/// Wanted dungeon commands fill 350 to 357 without gaps, inside the same 300s block as
		/// battle.
		/// </summary>
		public const int PktRequestWantedDungeon				= 350;
		public const int PktOpenWantedDungeonFloor				= 351;
		public const int PktCloseWantedDungeonFloor				= 352;
		public const int PktWantedDungeonBattle					= 353;
		public const int PktWantedDungeonBattleEnd				= 354;
		public const int PktRequestWantedDungeonReward			= 355;
		public const int PktRequestWantedQuestReward			= 356;
		public const int PktUpdateWantedCardDeck				= 357;

		/// <summary>
		/// Tutorial commands use 400 to 402.
		/// </summary>
		public const int PktGetTutorialState					= 400;
		public const int PktUpdateTutorialState					= 401;

		public const int PktTutorialBuyPack						= 402;

		/// <summary>
		/// Friend commands use 500 and 501.
		/// </summary>
		public const int PktRequestFriendList					= 500;
		public const int PktAddFriend							= 501;

		/// <summary>
		/// Event commands use 700, then 703 and 704. Codes 701 and 702 are unassigned.
		/// </summary>
		public const int PktEventUseCoupon						= 700;

		public const int PktRequestEventReview					= 703;
		public const int PktEventReview							= 704;

		// LimitedPvE
		public const int PktLimitedPvEOpenMode					= 3000;
		/// <summary>
		/// LimitedPvE commands start at 3000 and are grouped by tens: mode control 3000–3005, pack
		/// opening 3010, deck and skill 3020–3024, dungeon floors 3030–3032, data requests
		/// 3040–3041 and best floor 3050.
		/// </summary>
		public const int PktLimitedPvECloseMode					= 3001;
		public const int PktLimitedPvEGetModeBrief				= 3002;
		public const int PktLimitedPvEGetModeReward				= 3003;
		public const int PktLimitedPvEGetRacePack				= 3004;
		public const int PktLimitedPvEGiveUp					= 3005;

		public const int PktLimitedPvECardPackOpen				= 3010;
		
		public const int PktLimitedPvESetCardDeck				= 3020;
		public const int PktLimitedPvEUpdateCardDeck			= 3021;
		public const int PktLimitedPvECardSkillLevelUp			= 3022;
		public const int PktLimitedPvECardSkillReset			= 3023;
		public const int PktLimitedPvECardFilter				= 3024;

		public const int PktLimitedPvEOpenDungeonFloor			= 3030;
		public const int PktLimitedPvECloseDungeonFloor			= 3031;
		public const int PktLimitedPvEDungeonBattle				= 3032;

		public const int PktLimitedPvERequestCardDeck			= 3040;
		public const int PktLimitedPvERequestCardList			= 3041;

		public const int PktLimitedPvERequestBestFloor			= 3050;

		/// <summary>
		/// PktCheckMessages (3061) and PktCheckDailyBonus (3070) sit in the 3000 range although
		/// their names have no LimitedPvE prefix. Code 3060 is unassigned.
		/// </summary>
		public const int PktCheckMessages						= 3061;

		public const int PktCheckDailyBonus						= 3070;
		
		/// <summary>
		/// Looks the code up by exact value and returns the constant's name. Any code without a
		/// case returns string.Empty rather than null, including 0, negative numbers and the gaps
		/// between blocks.
		/// </summary>
		public static string ToString(int command) 
		{
			switch(command)
			{
				// Cases follow declaration order so a new constant can be matched to its case by
				// position. The order does not change any result.
				case PktInitSession:							return "PktInitSession";
				case PktOpenGame:								return "PktOpenGame";
				case PktCreateGame:								return "PktCreateGame";
				case PktIsValidGame:							return "PktIsValidGame";
				case PktInitLeagueUser:							return "PktInitLeagueUser";
					
				case PktInitTicketRegen:						return "PktInitTicketRegen";
				case PktTicketRegen:							return "PktTicketRegen";
					
				case PktRequestGameUser:						return "PktRequestGameUser";
				case PktRequestCardList:						return "PktRequestCardList";
				case PktRequestCardDeckList:					return "PktRequestCardDeckList";
				case PktRequestDungeonClear:					return "PktRequestDungeonClear";
				case PktRequestQuestList:						return "PktRequestQuestList";
				case PktRequestJokerList:						return "PktRequestJokerList";
				case PktRequestWantedClear:						return "PktRequestWantedClear";
				case PktRequestConfig:							return "PktRequestConfig";
					
				case PktUpdateConfig:							return "PktUpdateConfig";
				case PktRefreshEnableCardLevel11:				return "PktRefreshEnableCardLevel11";
					
				case PktOpenDungeonFloor:						return "PktOpenDungeonFloor";
				case PktCloseDungeonFloor:						return "PktCloseDungeonFloor";
				case PktDungeonBattle:							return "PktDungeonBattle";
				case PktRequestDungeonReward:					return "PktRequestDungeonReward";
				case PktEquipRewardItem:						return "PktEquipRewardItem";
				case PktRetryDungeonFloor:						return "PktRetryDungeonFloor";
				case PktUpdateDungeonCardDeck:					return "PktUpdateDungeonCardDeck";
				case PktRequestDungeonRewardOfChallenge:		return "PktRequestDungeonRewardOfChallenge";
					
				case PktUpdateCardDeck:							return "PktUpdateCardDeck";
				case PktCardSkillLevelUp:						return "PktCardSkillLevelUp";
				case PktCardSkillReset:							return "PktCardSkillReset";
				case PktSetCurrentCardDeck:						return "PktSetCurrentCardDeck";
				case PktUpdateCardDeckName:						return "PktUpdateCardDeckName";
				case PktRequestCardPackList:					return "PktRequestCardPackList";
					
				case PktBuyCardPack:							return "PktBuyCardPack";
				case PktBuyJoker:								return "PktBuyJoker";
				case PktBuyItem:								return "PktBuyItem";
				case PktBuyDeckCase:							return "PktBuyDeckCase";
				case PktExtendInventory:						return "PktExtendInventory";
				case PktSellCard:								return "PktSellCard";
				case PktBuyCardExpBoost:						return "PktBuyCardExpBoost";
				case PktBuyCardLevel11:							return "PktBuyCardLevel11";
				case PktBuyCardItemSlot:						return "PktBuyCardItemSlot";
				case PktChangeEquipItem:						return "PktChangeEquipItem";
				case PktOpenCardPack:							return "PktOpenCardPack";
				case PktCardTradeSystem:						return "PktCardTradeSystem";
				case PktBuyPackage:								return "PktBuyPackage";
				case PktGetShopBuyBriefs:						return "PktGetShopBuyBriefs";
				case PktCardUpgrade:							return "PktCardUpgrade";
				case PktRSkillChange:							return "PktRSkillChange";
				case PktStatUp:									return "PktStatUp";
				case PktCardExpUp:								return "PktCardExpUp";
				case PktBuyPackageRune:							return "PktBuyPackageRune";
					
				case PktPurchaseInAppProduct:					return "PktPurchaseInAppProduct";
				case PktConsumeInAppProduct:					return "PktConsumeInAppProduct";
				case PktPaymentTransactionComplete:				return "PktPaymentTransactionComplete";
					
				case PktCheckPurchaseCondition:					return "PktCheckPurchaseCondition";
					
				case PktRequestGameUserLeague:					return "PktRequestGameUserLeague";
				case PktRequestLeagueUsers:						return "PktRequestLeagueUsers";
					
				case PktGetQuestReward:							return "PktGetQuestReward";
				case PktGetQuestBookReward:						return "PktGetQuestBookReward";

				// A code in the unnamed range 112 to 199 falls through to string.Empty.
				case PktAutoMatching:							return "PktAutoMatching";
				case PktCancelMatching:							return "PktCancelMatching";
					
				case PktBattleReady:							return "PktBattleReady";
				case PktUpdateBattleCardDeck:					return "PktUpdateBattleCardDeck";
				case PktGetRecordData:							return "PktGetRecordData";
				case PktGetBattleBrief:							return "PktGetBattleBrief";
				case PktGetBattleResult:						return "PktGetBattleResult";
				case PktGetBattleCardDeck:						return "PktGetBattleCardDeck";
				case PktBattleOut:								return "PktBattleOut";
					
				case PktRequestWantedDungeon:					return "PktRequestWantedDungeon";
				case PktOpenWantedDungeonFloor:					return "PktOpenWantedDungeonFloor";
				case PktCloseWantedDungeonFloor:				return "PktCloseWantedDungeonFloor";
				case PktWantedDungeonBattle:					return "PktWantedDungeonBattle";
				case PktWantedDungeonBattleEnd:					return "PktWantedDungeonBattleEnd";
				case PktRequestWantedDungeonReward:				return "PktRequestWantedDungeonReward";
				case PktRequestWantedQuestReward:				return "PktRequestWantedQuestReward";
				case PktUpdateWantedCardDeck:					return "PktUpdateWantedCardDeck";

				case PktGetTutorialState:						return "PktGetTutorialState";
				case PktUpdateTutorialState:					return "PktUpdateTutorialState";

				case PktTutorialBuyPack:						return "PktTutorialBuyPack";
					
				case PktRequestFriendList:						return "PktRequestFriendList";
				case PktAddFriend:								return "PktAddFriend";

				case PktEventUseCoupon:							return "PktEventUseCoupon";

				case PktRequestEventReview:						return "PktRequestEventReview";
				case PktEventReview:							return "PktEventReview";

				// LimitedPvE
				case PktLimitedPvEOpenMode:						return "PktLimitedPvEOpenMode";
				// LimitedPvE cases mirror the 3000 block. A new 30xx constant needs its own case
				// here to get a name.
				case PktLimitedPvECloseMode:					return "PktLimitedPvECloseMode";
				case PktLimitedPvEGetModeBrief:					return "PktLimitedPvEGetModeBrief";
				case PktLimitedPvEGetModeReward:				return "PktLimitedPvEGetModeReward";
				case PktLimitedPvEGetRacePack:					return "PktLimitedPvEGetRacePack";
				case PktLimitedPvEGiveUp:						return "PktLimitedPvEGiveUp";

				case PktLimitedPvECardPackOpen:					return "PktLimitedPvECardPackOpen";

				case PktLimitedPvESetCardDeck:					return "PktLimitedPvESetCardDeck";
				case PktLimitedPvEUpdateCardDeck:				return "PktLimitedPvEUpdateCardDeck";
				case PktLimitedPvECardSkillLevelUp:				return "PktLimitedPvECardSkillLevelUp";
				case PktLimitedPvECardSkillReset:				return "PktLimitedPvECardSkillReset";
				case PktLimitedPvECardFilter:					return "PktLimitedPvECardFilter";

				case PktLimitedPvEOpenDungeonFloor:				return "PktLimitedPvEOpenDungeonFloor";
				case PktLimitedPvECloseDungeonFloor:			return "PktLimitedPvECloseDungeonFloor";
				case PktLimitedPvEDungeonBattle:				return "PktLimitedPvEDungeonBattle";

				case PktLimitedPvERequestCardDeck:				return "PktLimitedPvERequestCardDeck";
				case PktLimitedPvERequestCardList:				return "PktLimitedPvERequestCardList";

				case PktLimitedPvERequestBestFloor:				return "PktLimitedPvERequestBestFloor";

				case PktCheckMessages:							return "PktCheckMessages";
				case PktCheckDailyBonus:						return "PktCheckDailyBonus";
			}
			
			// Returning string.Empty lets callers concatenate or compare the result without a null
			// check. An empty result marks an unknown code.
			return string.Empty;
		}
	}
}
