/*
 * Decodes a byte buffer that holds one or more client packets and hands each packet's fields to a
 * public delegate field chosen by its numeric command. Parse opens a PacketReadStream at the
 * current offset and fires the raw-bytes, command and begin notices. It then reads the fields that
 * command carries in a fixed order, invokes the matching On handler, fires the end notice and
 * moves on by the packet's length. Each delegate field starts as an empty anonymous method, so a
 * caller assigns only the ones it needs. Exceptions thrown while reading fields or running an On
 * handler go to OnParseException, and parsing continues with the next packet.
 */
namespace Protocol.Client2RPGMPackets{	public class Receiver	{		public delegate bool PktInitSession(int nServerVersion, int nAccessToken, int nBundleVersionCode, System.String szHashCode);		public delegate bool PktOpenGame(int nAccessToken, System.String szSessionId, System.String szGameGuid, int nLanguage, int nPlatform);		public delegate bool PktCreateGame(int nAccessToken, System.String szSessionId, System.String szGameGuid, int nLanguage, int nPlatform, System.String szNickName);		public delegate bool PktIsValidGame(System.String szGameGuid);		public delegate bool PktInitLeagueUser(int nAccessToken);		public delegate bool PktInitTicketRegen(int nAccessToken);		public delegate bool PktTicketRegen(int nAccessToken, uint nSeq);		public delegate bool PktRequestGameUser(int nAccessToken);		public delegate bool PktRequestCardList(int nAccessToken);		public delegate bool PktRequestCardDeckList(int nAccessToken);		public delegate bool PktRequestDungeonClear(int nAccessToken);		public delegate bool PktRequestQuestList(int nAccessToken, int nBookId);		public delegate bool PktRequestJokerList(int nAccessToken);		public delegate bool PktRequestWantedClear(int nAccessToken);		public delegate bool PktRequestConfig(int nAccessToken);		public delegate bool PktUpdateConfig(int nAccessToken, ConfigBrief Brief);		public delegate bool PktRefreshEnableCardLevel11(int nAccessToken, System.Collections.Generic.List<long> ExpiredGids);		public delegate bool PktOpenDungeonFloor(int nAccessToken, int nDungeonId, int nDifficulty, int nFloor, int nNormalTicket, int nPremiumTicket);		public delegate bool PktCloseDungeonFloor(int nAccessToken);		public delegate bool PktDungeonBattle(int nAccessToken);		public delegate bool PktRequestDungeonReward(int nAccessToken);		public delegate bool PktEquipRewardItem(int nAccessToken, long nCardGid, int nItemSlotNumber);		public delegate bool PktRetryDungeonFloor(int nAccessToken, int nNormalTicket, int nPremiumTicket);		public delegate bool PktUpdateDungeonCardDeck(int nAccessToken, CardDeckBrief CardDeck);		public delegate bool PktRequestDungeonRewardOfChallenge(int nAccessToken);		public delegate bool PktUpdateCardDeck(int nAccessToken, CardDeckBrief CardDeck);		public delegate bool PktCardSkillLevelUp(int nAccessToken, long nGid, int nSkillKind);		public delegate bool PktCardSkillReset(int nAccessToken, long nGid);		public delegate bool PktSetCurrentCardDeck(int nAccessToken, int nCurrentCardDeckId);		public delegate bool PktUpdateCardDeckName(int nAccessToken, int nCardDeckId, System.String szName);		public delegate bool PktRequestCardPackList(int nAccessToken);		public delegate bool PktBuyCardPack(int nAccessToken, int nShopId);		public delegate bool PktBuyJoker(int nAccessToken, int nShopId);		public delegate bool PktBuyItem(int nAccessToken, int nShopId, System.String szOrderId);		public delegate bool PktBuyDeckCase(int nAccessToken, int nShopId);		public delegate bool PktExtendInventory(int nAccessToken);		public delegate bool PktSellCard(int nAccessToken, System.Collections.Generic.List<long> CardIds);		public delegate bool PktBuyCardExpBoost(int nAccessToken, long nCardId);		public delegate bool PktBuyCardLevel11(int nAccessToken, long nCardId, int nShopId);		public delegate bool PktBuyCardItemSlot(int nAccessToken, long nCardId, int nShopId);		public delegate bool PktChangeEquipItem(int nAccessToken, long nCardId, int nItemSlotNumber);		public delegate bool PktOpenCardPack(int nAccessToken, int nShopId);		public delegate bool PktCardTradeSystem(int nAccessToken, System.Collections.Generic.List<long> Victims);		public delegate bool PktBuyPackage(int nAccessToken, int nShopId, System.String szOrderId);		public delegate bool PktGetShopBuyBriefs(int nAccessToken);		public delegate bool PktCardUpgrade(int nAccessToken, long nTarget, int nGradeJokerType, int nGradeJokerCount, System.Collections.Generic.List<long> Victims);		public delegate bool PktRSkillChange(int nAccessToken, long nTarget, long nVictim, int nJokerType);		public delegate bool PktStatUp(int nAccessToken, long nTarget, long nVictim, int nJokerType);		public delegate bool PktCardExpUp(int nAccessToken, long nTarget, System.Collections.Generic.List<long> Cards, System.Collections.Generic.List<int> Jokers);		public delegate bool PktBuyPackageRune(int nAccessToken, int nShopId);		public delegate bool PktPurchaseInAppProduct(int nAccessToken, System.String szOrderId);		public delegate bool PktConsumeInAppProduct(int nAccessToken, System.String szOrderId, System.String szProductId, System.String szPurchaseToken);		public delegate bool PktPaymentTransactionComplete(int nAccessToken, System.String szTransactionId, System.String szReceiptData);		public delegate bool PktCheckPurchaseCondition(int nAccessToken, int nPayload);		public delegate bool PktRequestGameUserLeague(int nAccessToken);		public delegate bool PktRequestLeagueUsers(int nAccessToken);		public delegate bool PktGetQuestReward(int nAccessToken, int nQuestId);		public delegate bool PktGetQuestBookReward(int nAccessToken, int nBookId);		public delegate bool PktAutoMatching(int nAccessToken);		public delegate bool PktCancelMatching(int nAccessToken);		public delegate bool PktBattleReady(int nAccessToken);		public delegate bool PktUpdateBattleCardDeck(int nAccessToken, CardDeckBrief CardDeck);		public delegate bool PktGetRecordData(int nAccessToken, int nBattleIdx);		public delegate bool PktGetBattleBrief(int nAccessToken);		public delegate bool PktGetBattleResult(int nAccessToken);		public delegate bool PktGetBattleCardDeck(int nAccessToken);		public delegate bool PktBattleOut(int nAccessToken);		public delegate bool PktRequestWantedDungeon(int nAccessToken, int nDungeonIdx);		public delegate bool PktOpenWantedDungeonFloor(int nAccessToken, int nDungeonIdx, int nFloorIdx);		public delegate bool PktCloseWantedDungeonFloor(int nAccessToken);		public delegate bool PktWantedDungeonBattle(int nAccessToken);		public delegate bool PktWantedDungeonBattleEnd(int nAccessToken);		public delegate bool PktRequestWantedDungeonReward(int nAccessToken, int nDungeonIdx);		public delegate bool PktRequestWantedQuestReward(int nAccessToken, int nDungeonIdx);		public delegate bool PktUpdateWantedCardDeck(int nAccessToken, CardDeckBrief CardDeck);		public delegate bool PktGetTutorialState(int nAccessToken);		public delegate bool PktUpdateTutorialState(int nAccessToken, System.String szState);		public delegate bool PktTutorialBuyPack(int nAccessToken, int nType);		public delegate bool PktRequestFriendList(int nAccessToken);		public delegate bool PktAddFriend(int nAccessToken, System.String szNickName);		public delegate bool PktEventUseCoupon(int nAccessToken, System.String szCouponId);		public delegate bool PktRequestEventReview(int nAccessToken);		public delegate bool PktEventReview(int nAccessToken);		public delegate bool PktLimitedPvEOpenMode(int nAccessToken);		public delegate bool PktLimitedPvECloseMode(int nAccessToken);		public delegate bool PktLimitedPvEGetModeBrief(int nAccessToken);		public delegate bool PktLimitedPvEGetModeReward(int nAccessToken);		public delegate bool PktLimitedPvEGetRacePack(int nAccessToken);		public delegate bool PktLimitedPvEGiveUp(int nAccessToken);		public delegate bool PktLimitedPvECardPackOpen(int nAccessToken);		public delegate bool PktLimitedPvESetCardDeck(int nAccessToken, int nDeckId, System.Collections.Generic.List<long> Gids);		public delegate bool PktLimitedPvEUpdateCardDeck(int nAccessToken, LimitedModeCardDeckBrief CardDeck);		public delegate bool PktLimitedPvECardSkillLevelUp(int nAccessToken, long nGid, int nSkillKind);		public delegate bool PktLimitedPvECardSkillReset(int nAccessToken, long nGid);		public delegate bool PktLimitedPvECardFilter(int nAccessToken, int nType);		public delegate bool PktLimitedPvEOpenDungeonFloor(int nAccessToken);		public delegate bool PktLimitedPvECloseDungeonFloor(int nAccessToken);		public delegate bool PktLimitedPvEDungeonBattle(int nAccessToken);		public delegate bool PktLimitedPvERequestCardDeck(int nAccessToken);		public delegate bool PktLimitedPvERequestCardList(int nAccessToken);		public delegate bool PktLimitedPvERequestBestFloor(int nAccessToken);		public delegate bool PktCheckMessages(int nAccessToken);		public delegate bool PktCheckDailyBonus(int nAccessToken);		public delegate void ParseExceptionHandler(System.Exception exception);		public delegate void DelegateRecvPacket(byte[] bytes);		public delegate void DelegateRecvCommand(int command);		public delegate void DelegateParseNotice(int command);		public PktInitSession OnPktInitSession = delegate
		{
			// The parameterless anonymous-method form converts to any delegate type, so this stub
			// fits PktInitSession's four parameters, ignores them and reports true. Parse discards
			// the bool that every handler returns, so a replacement's result has no effect on
			// decoding or on the byte count.
			return true;
		}
		/// <summary>
		/// These are plain public fields, not events. Assigning one replaces the stub outright,
		/// while += chains handlers, and a chained bool delegate yields only the last handler's
		/// result. This one runs for command 2 with token, session id, game guid, language and
		/// platform, in that order.
		/// </summary>
		;		public PktOpenGame OnPktOpenGame = delegate
		{
			return true;
		}
		/// <summary>
		/// Runs for command 3, whose payload is the command 2 layout followed by one more string,
		/// the nickname.
		/// </summary>
		;		public PktCreateGame OnPktCreateGame = delegate
		{
			return true;
		}
		/// <summary>
		/// Runs for command 4, which carries a single string and no access token.
		/// </summary>
		;		public PktIsValidGame OnPktIsValidGame = delegate
		{
			return true;
		}
		;		public PktInitLeagueUser OnPktInitLeagueUser = delegate
		{
			return true;
		}
		;		public PktInitTicketRegen OnPktInitTicketRegen = delegate
		{
			return true;
		}
		/// <summary>
		/// Runs for command 12, which adds the only unsigned field that any branch reads.
		/// </summary>
		;		public PktTicketRegen OnPktTicketRegen = delegate
		{
			return true;
		}
		;		public PktRequestGameUser OnPktRequestGameUser = delegate
		{
			return true;
		}
		;		public PktRequestCardList OnPktRequestCardList = delegate
		{
			return true;
		}
		;		public PktRequestCardDeckList OnPktRequestCardDeckList = delegate
		{
			return true;
		}
		;		public PktRequestDungeonClear OnPktRequestDungeonClear = delegate
		{
			return true;
		}
		;		public PktRequestQuestList OnPktRequestQuestList = delegate
		{
			return true;
		}
		;		public PktRequestJokerList OnPktRequestJokerList = delegate
		{
			return true;
		}
		;		public PktRequestWantedClear OnPktRequestWantedClear = delegate
		{
			return true;
		}
		;		public PktRequestConfig OnPktRequestConfig = delegate
		{
			return true;
		}
		/// <summary>
		/// Runs for command 28, which follows the token with a whole ConfigBrief value.
		/// </summary>
		;		public PktUpdateConfig OnPktUpdateConfig = delegate
		{
			return true;
		}
		/// <summary>
		/// Runs for command 29, which follows the token with a list of gids; the list object the
		/// stream's read produced is passed straight through.
		/// </summary>
		;		public PktRefreshEnableCardLevel11 OnPktRefreshEnableCardLevel11 = delegate
		{
			return true;
		}
		/// <summary>
		/// Runs for command 30 with six ints: token, dungeon, difficulty, floor, normal ticket and
		/// premium ticket.
		/// </summary>
		;		public PktOpenDungeonFloor OnPktOpenDungeonFloor = delegate
		{
			return true;
		}
		;		public PktCloseDungeonFloor OnPktCloseDungeonFloor = delegate
		{
			return true;
		}
		;		public PktDungeonBattle OnPktDungeonBattle = delegate
		{
			return true;
		}
		;		public PktRequestDungeonReward OnPktRequestDungeonReward = delegate
		{
			return true;
		}
		;		public PktEquipRewardItem OnPktEquipRewardItem = delegate
		{
			return true;
		}
		;		public PktRetryDungeonFloor OnPktRetryDungeonFloor = delegate
		{
			return true;
		}
		;		public PktUpdateDungeonCardDeck OnPktUpdateDungeonCardDeck = delegate
		{
			return true;
		}
		;		public PktRequestDungeonRewardOfChallenge OnPktRequestDungeonRewardOfChallenge = delegate
		{
			return true;
		}
		;		public PktUpdateCardDeck OnPktUpdateCardDeck = delegate
		{
			return true;
		}
		;		public PktCardSkillLevelUp OnPktCardSkillLevelUp = delegate
		{
			return true;
		}
		;		public PktCardSkillReset OnPktCardSkillReset = delegate
		{
			return true;
		}
		;		public PktSetCurrentCardDeck OnPktSetCurrentCardDeck = delegate
		{
			return true;
		}
		;		public PktUpdateCardDeckName OnPktUpdateCardDeckName = delegate
		{
			return true;
		}
		;		public PktRequestCardPackList OnPktRequestCardPackList = delegate
		{
			return true;
		}
		;		public PktBuyCardPack OnPktBuyCardPack = delegate
		{
			return true;
		}
		;		public PktBuyJoker OnPktBuyJoker = delegate
		{
			return true;
		}
		;		public PktBuyItem OnPktBuyItem = delegate
		{
			return true;
		}
		;		public PktBuyDeckCase OnPktBuyDeckCase = delegate
		{
			return true;
		}
		;		public PktExtendInventory OnPktExtendInventory = delegate
		{
			return true;
		}
		/// <summary>
		/// Runs for command 63 with the token and a List&lt;long&gt; of card ids.
		/// </summary>
		;		public PktSellCard OnPktSellCard = delegate
		{
			return true;
		}
		;		public PktBuyCardExpBoost OnPktBuyCardExpBoost = delegate
		{
			return true;
		}
		;		public PktBuyCardLevel11 OnPktBuyCardLevel11 = delegate
		{
			return true;
		}
		;		public PktBuyCardItemSlot OnPktBuyCardItemSlot = delegate
		{
			return true;
		}
		;		public PktChangeEquipItem OnPktChangeEquipItem = delegate
		{
			return true;
		}
		;		public PktOpenCardPack OnPktOpenCardPack = delegate
		{
			return true;
		}
		/// <summary>
		/// Runs for command 69 with the token and a List&lt;long&gt; read with the same overload as
		/// the other gid lists.
		/// </summary>
		;		public PktCardTradeSystem OnPktCardTradeSystem = delegate
		{
			return true;
		}
		;		public PktBuyPackage OnPktBuyPackage = delegate
		{
			return true;
		}
		;		public PktGetShopBuyBriefs OnPktGetShopBuyBriefs = delegate
		{
			return true;
		}
		/// <summary>
		/// Runs for command 73, the only branch that takes three scalars after the token and then a
		/// list.
		/// </summary>
		;		public PktCardUpgrade OnPktCardUpgrade = delegate
		{
			return true;
		}
		;		public PktRSkillChange OnPktRSkillChange = delegate
		{
			return true;
		}
		;		public PktStatUp OnPktStatUp = delegate
		{
			return true;
		}
		;		public PktCardExpUp OnPktCardExpUp = delegate
		{
			return true;
		}
		;		public PktBuyPackageRune OnPktBuyPackageRune = delegate
		{
			return true;
		}
		/// <summary>
		/// Runs for command 80 with the token and one order id string.
		/// </summary>
		;		public PktPurchaseInAppProduct OnPktPurchaseInAppProduct = delegate
		{
			return true;
		}
		/// <summary>
		/// Runs for command 81 with three strings after the token; their order on the wire is the
		/// only thing that tells them apart.
		/// </summary>
		;		public PktConsumeInAppProduct OnPktConsumeInAppProduct = delegate
		{
			return true;
		}
		;		public PktPaymentTransactionComplete OnPktPaymentTransactionComplete = delegate
		{
			return true;
		}
		;		public PktCheckPurchaseCondition OnPktCheckPurchaseCondition = delegate
		{
			return true;
		}
		;		public PktRequestGameUserLeague OnPktRequestGameUserLeague = delegate
		{
			return true;
		}
		;		public PktRequestLeagueUsers OnPktRequestLeagueUsers = delegate
		{
			return true;
		}
		;		public PktGetQuestReward OnPktGetQuestReward = delegate
		{
			return true;
		}
		;		public PktGetQuestBookReward OnPktGetQuestBookReward = delegate
		{
			return true;
		}
		/// <summary>
		/// Runs for command 200, which carries only the token, as does the cancel command 201.
		/// </summary>
		;		public PktAutoMatching OnPktAutoMatching = delegate
		{
			return true;
		}
		;		public PktCancelMatching OnPktCancelMatching = delegate
		{
			return true;
		}
		;		public PktBattleReady OnPktBattleReady = delegate
		{
			return true;
		}
		/// <summary>
		/// Runs for command 301, one of four commands that read a CardDeckBrief after the token.
		/// </summary>
		;		public PktUpdateBattleCardDeck OnPktUpdateBattleCardDeck = delegate
		{
			return true;
		}
		;		public PktGetRecordData OnPktGetRecordData = delegate
		{
			return true;
		}
		;		public PktGetBattleBrief OnPktGetBattleBrief = delegate
		{
			return true;
		}
		;		public PktGetBattleResult OnPktGetBattleResult = delegate
		{
			return true;
		}
		;		public PktGetBattleCardDeck OnPktGetBattleCardDeck = delegate
		{
			return true;
		}
		;		public PktBattleOut OnPktBattleOut = delegate
		{
			return true;
		}
		/// <summary>
		/// Runs for command 350 with the token and a dungeon index; commands 355 and 356 share this
		/// same layout.
		/// </summary>
		;		public PktRequestWantedDungeon OnPktRequestWantedDungeon = delegate
		{
			return true;
		}
		;		public PktOpenWantedDungeonFloor OnPktOpenWantedDungeonFloor = delegate
		{
			return true;
		}
		;		public PktCloseWantedDungeonFloor OnPktCloseWantedDungeonFloor = delegate
		{
			return true;
		}
		;		public PktWantedDungeonBattle OnPktWantedDungeonBattle = delegate
		{
			return true;
		}
		;		public PktWantedDungeonBattleEnd OnPktWantedDungeonBattleEnd = delegate
		{
			return true;
		}
		;		public PktRequestWantedDungeonReward OnPktRequestWantedDungeonReward = delegate
		{
			return true;
		}
		;		public PktRequestWantedQuestReward OnPktRequestWantedQuestReward = delegate
		{
			return true;
		}
		;		public PktUpdateWantedCardDeck OnPktUpdateWantedCardDeck = delegate
		{
			return true;
		}
		/// <summary>
		/// Runs for command 400; the tutorial commands run from 400 to 402.
		/// </summary>
		;		public PktGetTutorialState OnPktGetTutorialState = delegate
		{
			return true;
		}
		;		public PktUpdateTutorialState OnPktUpdateTutorialState = delegate
		{
			return true;
		}
		;		public PktTutorialBuyPack OnPktTutorialBuyPack = delegate
		{
			return true;
		}
		;		public PktRequestFriendList OnPktRequestFriendList = delegate
		{
			return true;
		}
		/// <summary>
		/// Runs for command 501 with the token and a nickname string.
		/// </summary>
		;		public PktAddFriend OnPktAddFriend = delegate
		{
			return true;
		}
		/// <summary>
		/// Runs for command 700 with the token and a coupon id string; there are no branches for
		/// 701 or 702.
		/// </summary>
		;		public PktEventUseCoupon OnPktEventUseCoupon = delegate
		{
			return true;
		}
		;		public PktRequestEventReview OnPktRequestEventReview = delegate
		{
			return true;
		}
		;		public PktEventReview OnPktEventReview = delegate
		{
			return true;
		}
		/// <summary>
		/// Runs for command 3000. The LimitedPvE handlers occupy commands 3000 to 3050, and most of
		/// them carry only the access token.
		/// </summary>
		;		public PktLimitedPvEOpenMode OnPktLimitedPvEOpenMode = delegate
		{
			return true;
		}
		;		public PktLimitedPvECloseMode OnPktLimitedPvECloseMode = delegate
		{
			return true;
		}
		;		public PktLimitedPvEGetModeBrief OnPktLimitedPvEGetModeBrief = delegate
		{
			return true;
		}
		;		public PktLimitedPvEGetModeReward OnPktLimitedPvEGetModeReward = delegate
		{
			return true;
		}
		;		public PktLimitedPvEGetRacePack OnPktLimitedPvEGetRacePack = delegate
		{
			return true;
		}
		;		public PktLimitedPvEGiveUp OnPktLimitedPvEGiveUp = delegate
		{
			return true;
		}
		;		public PktLimitedPvECardPackOpen OnPktLimitedPvECardPackOpen = delegate
		{
			return true;
		}
		/// <summary>
		/// Runs for command 3020 with the token, a deck id and a gid list read through a
		/// two-argument overload.
		/// </summary>
		;		public PktLimitedPvESetCardDeck OnPktLimitedPvESetCardDeck = delegate
		{
			return true;
		}
		/// <summary>
		/// Runs for command 3021, whose deck type is LimitedModeCardDeckBrief rather than the
		/// CardDeckBrief used by the other deck updates.
		/// </summary>
		;		public PktLimitedPvEUpdateCardDeck OnPktLimitedPvEUpdateCardDeck = delegate
		{
			return true;
		}
		;		public PktLimitedPvECardSkillLevelUp OnPktLimitedPvECardSkillLevelUp = delegate
		{
			return true;
		}
		;		public PktLimitedPvECardSkillReset OnPktLimitedPvECardSkillReset = delegate
		{
			return true;
		}
		;		public PktLimitedPvECardFilter OnPktLimitedPvECardFilter = delegate
		{
			return true;
		}
		;		public PktLimitedPvEOpenDungeonFloor OnPktLimitedPvEOpenDungeonFloor = delegate
		{
			return true;
		}
		;		public PktLimitedPvECloseDungeonFloor OnPktLimitedPvECloseDungeonFloor = delegate
		{
			return true;
		}
		;		public PktLimitedPvEDungeonBattle OnPktLimitedPvEDungeonBattle = delegate
		{
			return true;
		}
		;		public PktLimitedPvERequestCardDeck OnPktLimitedPvERequestCardDeck = delegate
		{
			return true;
		}
		;		public PktLimitedPvERequestCardList OnPktLimitedPvERequestCardList = delegate
		{
			return true;
		}
		;		public PktLimitedPvERequestBestFloor OnPktLimitedPvERequestBestFloor = delegate
		{
			return true;
		}
		/// <summary>
		/// Runs for command 3061, which carries only the token; there is no branch for 3060.
		/// </summary>
		;		public PktCheckMessages OnPktCheckMessages = delegate
		{
			return true;
		}
		/// <summary>
		/// Runs for command 3070, the highest command with a branch, which carries only the token.
		/// </summary>
		;		public PktCheckDailyBonus OnPktCheckDailyBonus = delegate
		{
			return true;
		}
		/// <summary>
		/// Receives any exception caught around a command branch, whether it came from a field read
		/// or from the On handler itself. The default discards it, so a malformed packet leaves no
		/// trace unless this field is assigned.
		/// </summary>
		;		public ParseExceptionHandler OnParseException = delegate
		{
			return;
		}
		/// <summary>
		/// Gets stream.GetBytes() for each opened packet as the first notice, before any field is
		/// decoded. It therefore sees packets of every command, including those with no branch.
		/// </summary>
		;		public DelegateRecvPacket OnRecvPacket = delegate
		{
			return;
		}
		/// <summary>
		/// Gets the command number right after OnRecvPacket, for every opened packet.
		/// </summary>
		;		public DelegateRecvCommand OnRecvCommand = delegate
		{
			return;
		}
		/// <summary>
		/// OnParseBegin and OnParseEnd share this delegate type and bracket each packet's decoding
		/// with its command number. Neither call sits inside a try, so an exception either one
		/// throws ends Parse and leaves the rest of the buffer unread.
		/// </summary>
		;		public DelegateParseNotice OnParseBegin = delegate
		{
			return;
		}
		/// <summary>
		/// Invoked last for each packet: after its handler has run or its exception has been
		/// caught, and just before count advances.
		/// </summary>
		;		public DelegateParseNotice OnParseEnd = delegate
		{
			return;
		}
		/// <summary>
		/// Returns the number of bytes taken by packets that opened, counted from the start of
		/// bytes; only the first size bytes are considered. Example: with size 40, packets of
		/// Length 16 and 14 open, then the remaining 10 bytes fail PacketOpen. Parse returns 30,
		/// and the notices and handlers ran for two packets.
		/// </summary>
		;		public int Parse(byte[] bytes, int size)
		{
			// count is both the offset of the packet being opened and the running total that is
			// returned; it only grows, by stream.Length per opened packet.
			int count = 0;
			// With size zero or less the loop never runs and Parse returns 0 without creating a
			// stream.
			while (size > count)
			{
				// A new stream is built for each packet over the bytes still unparsed: size -
				// count bytes starting at offset count. With size 40 and count 16 it spans the
				// last 24 bytes.
				PacketReadStream stream = new PacketReadStream(bytes, size - count, count);
				// When the packet at count does not open, parsing stops there. No notice fires for
				// it and count excludes it, so the returned total ends at the last packet that
				// opened.
				if (!stream.PacketOpen())
				{
					break;
				}
				// These three notices run for every opened packet in this order, before any field
				// is read and outside the try blocks. They also fire for commands with no branch
				// below.
				OnRecvPacket(stream.GetBytes());
				OnRecvCommand(stream.Command);
				OnParseBegin(stream.Command);
				// Branches are separate if statements rather than else-if, and each tests
				// stream.Command again. A command with no branch gets only the notices and is
				// skipped by its length. Command 1 is read as server version, access token, bundle
				// version code and hash string, in exactly that order.
				if (stream.Command == 1)
				{
					// Each try spans both the field reads and the handler call. A read that throws
					// means the handler is not invoked, and a handler that throws is treated the
					// same as a bad read.
					try
					{
						int nServerVersion;
						// Reads are positional: each out value takes the next bytes from the
						// stream. Reordering these lines, or a sender writing fields in another
						// order, shifts every later field of the packet.
						stream.Read(out nServerVersion);
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nBundleVersionCode;
						stream.Read(out nBundleVersionCode);
						System.String szHashCode;
						stream.Read(out szHashCode);
						// The handler's bool result is dropped; whatever it returns, Parse
						// continues with OnParseEnd and the next packet.
						OnPktInitSession(nServerVersion, nAccessToken, nBundleVersionCode, szHashCode);
					}
					catch (System.Exception exception)
					{
						// After the exception is passed on, control still reaches OnParseEnd and
						// the length step, so one packet with a short or bad field does not stop
						// the packets after it. A handler field set to null throws
						// NullReferenceException when invoked, and that exception is routed here
						// the same way.
						OnParseException(exception);
					}
				}
				if (stream.Command == 2)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						System.String szSessionId;
						stream.Read(out szSessionId);
						System.String szGameGuid;
						stream.Read(out szGameGuid);
						int nLanguage;
						stream.Read(out nLanguage);
						int nPlatform;
						stream.Read(out nPlatform);
						OnPktOpenGame(nAccessToken, szSessionId, szGameGuid, nLanguage, nPlatform);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 3)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						System.String szSessionId;
						stream.Read(out szSessionId);
						System.String szGameGuid;
						stream.Read(out szGameGuid);
						int nLanguage;
						stream.Read(out nLanguage);
						int nPlatform;
						stream.Read(out nPlatform);
						System.String szNickName;
						stream.Read(out szNickName);
						OnPktCreateGame(nAccessToken, szSessionId, szGameGuid, nLanguage, nPlatform, szNickName);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				// Unlike most branches, command 4 carries no access token; its only field is the
				// game guid string.
				if (stream.Command == 4)
				{
					try
					{
						System.String szGameGuid;
						stream.Read(out szGameGuid);
						OnPktIsValidGame(szGameGuid);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 5)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktInitLeagueUser(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				// No branch exists for commands 6 through 10, so such packets raise only the
				// notices; the numbering continues at 11.
				if (stream.Command == 11)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktInitTicketRegen(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				// nSeq is declared uint, so the uint Read overload is chosen. Declaring it as int
				// would pick the int overload instead.
				if (stream.Command == 12)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						uint nSeq;
						stream.Read(out nSeq);
						OnPktTicketRegen(nAccessToken, nSeq);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 20)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktRequestGameUser(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 21)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktRequestCardList(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 22)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktRequestCardDeckList(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 23)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktRequestDungeonClear(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 24)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nBookId;
						stream.Read(out nBookId);
						OnPktRequestQuestList(nAccessToken, nBookId);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 25)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktRequestJokerList(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 26)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktRequestWantedClear(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 27)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktRequestConfig(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 28)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						ConfigBrief Brief;
						// ConfigBrief is read whole by the overload for that type, so its field
						// layout is decided by that read rather than by this branch.
						stream.Read(out Brief);
						OnPktUpdateConfig(nAccessToken, Brief);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 29)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						System.Collections.Generic.List<long> ExpiredGids;
						// The gid list arrives through the List<long> overload, which also serves
						// commands 63, 69, 73 and 76.
						stream.Read(out ExpiredGids);
						OnPktRefreshEnableCardLevel11(nAccessToken, ExpiredGids);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 30)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nDungeonId;
						stream.Read(out nDungeonId);
						int nDifficulty;
						stream.Read(out nDifficulty);
						int nFloor;
						stream.Read(out nFloor);
						int nNormalTicket;
						stream.Read(out nNormalTicket);
						int nPremiumTicket;
						stream.Read(out nPremiumTicket);
						// Arguments are passed in the order they were read, token first and
						// premium ticket last. Swapping two of these same-typed reads would still
						// compile and would silently exchange their values.
						OnPktOpenDungeonFloor(nAccessToken, nDungeonId, nDifficulty, nFloor, nNormalTicket, nPremiumTicket);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 31)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktCloseDungeonFloor(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 32)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktDungeonBattle(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 33)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktRequestDungeonReward(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 34)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						long nCardGid;
						stream.Read(out nCardGid);
						int nItemSlotNumber;
						stream.Read(out nItemSlotNumber);
						OnPktEquipRewardItem(nAccessToken, nCardGid, nItemSlotNumber);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 35)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nNormalTicket;
						stream.Read(out nNormalTicket);
						int nPremiumTicket;
						stream.Read(out nPremiumTicket);
						OnPktRetryDungeonFloor(nAccessToken, nNormalTicket, nPremiumTicket);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 36)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						CardDeckBrief CardDeck;
						// CardDeckBrief is read whole. Commands 36, 40, 301 and 357 all read this
						// same type after the token, and each goes to a different handler.
						stream.Read(out CardDeck);
						OnPktUpdateDungeonCardDeck(nAccessToken, CardDeck);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 37)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktRequestDungeonRewardOfChallenge(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 40)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						CardDeckBrief CardDeck;
						stream.Read(out CardDeck);
						OnPktUpdateCardDeck(nAccessToken, CardDeck);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 41)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						long nGid;
						stream.Read(out nGid);
						int nSkillKind;
						stream.Read(out nSkillKind);
						OnPktCardSkillLevelUp(nAccessToken, nGid, nSkillKind);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 42)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						long nGid;
						stream.Read(out nGid);
						OnPktCardSkillReset(nAccessToken, nGid);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 43)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nCurrentCardDeckId;
						stream.Read(out nCurrentCardDeckId);
						OnPktSetCurrentCardDeck(nAccessToken, nCurrentCardDeckId);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 44)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nCardDeckId;
						stream.Read(out nCardDeckId);
						System.String szName;
						stream.Read(out szName);
						OnPktUpdateCardDeckName(nAccessToken, nCardDeckId, szName);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 45)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktRequestCardPackList(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				// Gaps between commands, such as 46 to 49 and 51 to 55, have no branch and get
				// only the notices.
				if (stream.Command == 50)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nShopId;
						stream.Read(out nShopId);
						OnPktBuyCardPack(nAccessToken, nShopId);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 56)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nShopId;
						stream.Read(out nShopId);
						OnPktBuyJoker(nAccessToken, nShopId);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 60)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nShopId;
						stream.Read(out nShopId);
						System.String szOrderId;
						stream.Read(out szOrderId);
						OnPktBuyItem(nAccessToken, nShopId, szOrderId);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 61)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nShopId;
						stream.Read(out nShopId);
						OnPktBuyDeckCase(nAccessToken, nShopId);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 62)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktExtendInventory(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 63)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						System.Collections.Generic.List<long> CardIds;
						stream.Read(out CardIds);
						OnPktSellCard(nAccessToken, CardIds);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 64)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						long nCardId;
						stream.Read(out nCardId);
						OnPktBuyCardExpBoost(nAccessToken, nCardId);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 65)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						long nCardId;
						stream.Read(out nCardId);
						int nShopId;
						stream.Read(out nShopId);
						OnPktBuyCardLevel11(nAccessToken, nCardId, nShopId);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 66)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						long nCardId;
						stream.Read(out nCardId);
						int nShopId;
						stream.Read(out nShopId);
						OnPktBuyCardItemSlot(nAccessToken, nCardId, nShopId);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 67)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						long nCardId;
						stream.Read(out nCardId);
						int nItemSlotNumber;
						stream.Read(out nItemSlotNumber);
						OnPktChangeEquipItem(nAccessToken, nCardId, nItemSlotNumber);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 68)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nShopId;
						stream.Read(out nShopId);
						OnPktOpenCardPack(nAccessToken, nShopId);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 69)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						System.Collections.Generic.List<long> Victims;
						stream.Read(out Victims);
						OnPktCardTradeSystem(nAccessToken, Victims);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 70)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nShopId;
						stream.Read(out nShopId);
						System.String szOrderId;
						stream.Read(out szOrderId);
						OnPktBuyPackage(nAccessToken, nShopId, szOrderId);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 71)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktGetShopBuyBriefs(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 73)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						long nTarget;
						stream.Read(out nTarget);
						int nGradeJokerType;
						stream.Read(out nGradeJokerType);
						int nGradeJokerCount;
						stream.Read(out nGradeJokerCount);
						System.Collections.Generic.List<long> Victims;
						// The victim list comes last, after the target gid and the two joker ints,
						// so its position in the packet depends on those three scalars being read
						// first.
						stream.Read(out Victims);
						OnPktCardUpgrade(nAccessToken, nTarget, nGradeJokerType, nGradeJokerCount, Victims);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 74)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						long nTarget;
						stream.Read(out nTarget);
						long nVictim;
						stream.Read(out nVictim);
						int nJokerType;
						stream.Read(out nJokerType);
						OnPktRSkillChange(nAccessToken, nTarget, nVictim, nJokerType);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 75)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						long nTarget;
						stream.Read(out nTarget);
						long nVictim;
						stream.Read(out nVictim);
						int nJokerType;
						stream.Read(out nJokerType);
						OnPktStatUp(nAccessToken, nTarget, nVictim, nJokerType);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 76)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						long nTarget;
						stream.Read(out nTarget);
						System.Collections.Generic.List<long> Cards;
						// Two lists are read back to back, cards as List<long> and then jokers as
						// List<int>; the second read starts where the first list ends.
						stream.Read(out Cards);
						System.Collections.Generic.List<int> Jokers;
						stream.Read(out Jokers);
						OnPktCardExpUp(nAccessToken, nTarget, Cards, Jokers);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 77)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nShopId;
						stream.Read(out nShopId);
						OnPktBuyPackageRune(nAccessToken, nShopId);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				// Command 80 sends only an order id after the token, while command 81 below adds
				// product id and purchase token.
				if (stream.Command == 80)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						System.String szOrderId;
						stream.Read(out szOrderId);
						OnPktPurchaseInAppProduct(nAccessToken, szOrderId);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 81)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						System.String szOrderId;
						stream.Read(out szOrderId);
						System.String szProductId;
						stream.Read(out szProductId);
						System.String szPurchaseToken;
						stream.Read(out szPurchaseToken);
						// The three strings use the same string overload, so passing them in the
						// wrong order would compile and hand the handler swapped values.
						OnPktConsumeInAppProduct(nAccessToken, szOrderId, szProductId, szPurchaseToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 82)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						System.String szTransactionId;
						stream.Read(out szTransactionId);
						System.String szReceiptData;
						stream.Read(out szReceiptData);
						OnPktPaymentTransactionComplete(nAccessToken, szTransactionId, szReceiptData);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				// Command 85 carries one int payload after the token; it is passed on unchanged.
				if (stream.Command == 85)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nPayload;
						stream.Read(out nPayload);
						OnPktCheckPurchaseCondition(nAccessToken, nPayload);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 90)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktRequestGameUserLeague(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 91)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktRequestLeagueUsers(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				// Commands 110 and 111 each add one int, a quest id or a book id, and reach
				// separate handlers.
				if (stream.Command == 110)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nQuestId;
						stream.Read(out nQuestId);
						OnPktGetQuestReward(nAccessToken, nQuestId);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 111)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nBookId;
						stream.Read(out nBookId);
						OnPktGetQuestBookReward(nAccessToken, nBookId);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				// The matchmaking and battle branches from 200 to 314 add at most one field after
				// the token: a CardDeckBrief for 301 or a battle index for 310.
				if (stream.Command == 200)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktAutoMatching(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 201)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktCancelMatching(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 300)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktBattleReady(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 301)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						CardDeckBrief CardDeck;
						stream.Read(out CardDeck);
						OnPktUpdateBattleCardDeck(nAccessToken, CardDeck);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 310)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nBattleIdx;
						stream.Read(out nBattleIdx);
						OnPktGetRecordData(nAccessToken, nBattleIdx);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 311)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktGetBattleBrief(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 312)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktGetBattleResult(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 313)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktGetBattleCardDeck(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 314)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktBattleOut(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 350)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nDungeonIdx;
						stream.Read(out nDungeonIdx);
						OnPktRequestWantedDungeon(nAccessToken, nDungeonIdx);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 351)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nDungeonIdx;
						stream.Read(out nDungeonIdx);
						int nFloorIdx;
						stream.Read(out nFloorIdx);
						// Command 351 is the only wanted-dungeon branch with two indexes, dungeon
						// first and then floor.
						OnPktOpenWantedDungeonFloor(nAccessToken, nDungeonIdx, nFloorIdx);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 352)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktCloseWantedDungeonFloor(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 353)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktWantedDungeonBattle(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 354)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktWantedDungeonBattleEnd(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 355)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nDungeonIdx;
						stream.Read(out nDungeonIdx);
						OnPktRequestWantedDungeonReward(nAccessToken, nDungeonIdx);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 356)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nDungeonIdx;
						stream.Read(out nDungeonIdx);
						OnPktRequestWantedQuestReward(nAccessToken, nDungeonIdx);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 357)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						CardDeckBrief CardDeck;
						stream.Read(out CardDeck);
						OnPktUpdateWantedCardDeck(nAccessToken, CardDeck);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				// Command 400 carries only the token, 401 adds a state string and 402 adds a type
				// int.
				if (stream.Command == 400)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktGetTutorialState(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 401)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						System.String szState;
						stream.Read(out szState);
						OnPktUpdateTutorialState(nAccessToken, szState);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 402)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nType;
						stream.Read(out nType);
						OnPktTutorialBuyPack(nAccessToken, nType);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 500)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktRequestFriendList(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 501)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						System.String szNickName;
						stream.Read(out szNickName);
						OnPktAddFriend(nAccessToken, szNickName);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				// Command 700 reads the coupon id as a string, and commands 703 and 704 carry only
				// the token.
				if (stream.Command == 700)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						System.String szCouponId;
						stream.Read(out szCouponId);
						OnPktEventUseCoupon(nAccessToken, szCouponId);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 703)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktRequestEventReview(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 704)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktEventReview(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				// The LimitedPvE commands start here at 3000, and each of their branches still
				// reads the access token first.
				if (stream.Command == 3000)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktLimitedPvEOpenMode(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 3001)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktLimitedPvECloseMode(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 3002)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktLimitedPvEGetModeBrief(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 3003)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktLimitedPvEGetModeReward(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 3004)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktLimitedPvEGetRacePack(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 3005)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktLimitedPvEGiveUp(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 3010)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktLimitedPvECardPackOpen(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 3020)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nDeckId;
						stream.Read(out nDeckId);
						System.Collections.Generic.List<long> Gids;
						// This is the only list read in Parse that is given a second argument, 8.
						// Keep it matched to how the sender writes this deck's gids.
						stream.Read(out Gids, 8);
						OnPktLimitedPvESetCardDeck(nAccessToken, nDeckId, Gids);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 3021)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						LimitedModeCardDeckBrief CardDeck;
						// LimitedModeCardDeckBrief is a different type from CardDeckBrief, so this
						// read resolves to its own overload.
						stream.Read(out CardDeck);
						OnPktLimitedPvEUpdateCardDeck(nAccessToken, CardDeck);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 3022)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						long nGid;
						stream.Read(out nGid);
						int nSkillKind;
						stream.Read(out nSkillKind);
						OnPktLimitedPvECardSkillLevelUp(nAccessToken, nGid, nSkillKind);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 3023)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						long nGid;
						stream.Read(out nGid);
						OnPktLimitedPvECardSkillReset(nAccessToken, nGid);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 3024)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						int nType;
						stream.Read(out nType);
						OnPktLimitedPvECardFilter(nAccessToken, nType);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 3030)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktLimitedPvEOpenDungeonFloor(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 3031)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktLimitedPvECloseDungeonFloor(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 3032)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktLimitedPvEDungeonBattle(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 3040)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktLimitedPvERequestCardDeck(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 3041)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktLimitedPvERequestCardList(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 3050)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktLimitedPvERequestBestFloor(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				// Commands 3061 and 3070 follow the LimitedPvE range but are handled the same way,
				// with only the token.
				if (stream.Command == 3061)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktCheckMessages(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				if (stream.Command == 3070)
				{
					try
					{
						int nAccessToken;
						stream.Read(out nAccessToken);
						OnPktCheckDailyBonus(nAccessToken);
					}
					catch (System.Exception exception)
					{
						OnParseException(exception);
					}
				}
				// OnParseEnd is outside the try, so it fires both after a caught exception and for
				// commands with no branch.
				OnParseEnd(stream.Command);
				// The offset moves by the length the stream reports for the packet, not by how
				// many fields were read. A branch that reads fewer bytes or throws partway
				// therefore still moves count by the full Length. Example: count 16 and Length 14
				// give 30.
				count += stream.Length;
			}
			// count equals the sum of Length over the packets that opened; bytes after the last
			// opened packet are not included.
			return count;
		}
	}
}
