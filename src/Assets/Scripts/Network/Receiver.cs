/*
 * Splits a received byte buffer into consecutive packets and sends each one, by its command
 * number, to a public delegate field that callers replace to handle it. Parse walks the buffer
 * with a running offset and opens a PacketReadStream on the unread tail. For each opened packet it
 * fires OnRecvPacket, OnRecvCommand and OnParseBegin. The one block whose number matches then
 * reads the body fields in order and calls its handler, after which Parse fires OnParseEnd and
 * moves on by the packet's Length. Exceptions raised inside a block go to OnParseException instead
 * of leaving Parse, and Parse ignores the bool every handler returns.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Protocol;


namespace Protocol.RPGM2ClientPackets {
	/// <summary>
	/// Parse keeps no state of its own between calls, and the class holds nothing but its public
	/// delegate fields. A caller configures an instance by assigning the handlers it cares about
	/// before calling Parse; any handler left alone keeps its do-nothing default.
	/// </summary>
	public class Receiver {
		/// <summary>
		/// Returns how many bytes, counted from index 0, were used up as whole packets. For
		/// example, say size is 30 and holds a 12-byte packet, a 10-byte packet and 8 more bytes.
		/// If PacketOpen reports false on those last 8, the loop stops and returns 22, so bytes 22
		/// to 29 are not counted. With size 0 the loop never runs and 0 is returned.
		/// </summary>
		public int Parse( byte[] bytes, int size)
		{
			// Offset of the next unread packet, which is also the return value. It only ever grows
			// by whole packet lengths.
			var nTotalCnt = 0;
			// Runs while unread bytes remain. Progress depends on each opened packet reporting a
			// positive Length, because adding that Length is the only way the offset moves.
			while(size > nTotalCnt)
			{
				// The stream is given the whole buffer, the count of bytes not yet consumed (size
				// minus the offset) and the offset they start at. Each iteration therefore begins
				// at the first byte after the previous packet.
				var eCmd = new PacketReadStream( bytes, size - nTotalCnt, nTotalCnt);
				// A false result ends parsing for this call instead of skipping ahead. Nothing
				// from this offset onward is added to the returned count.
				if( !eCmd.PacketOpen())
					break;

				// These three notifications run before the body is read and outside any try block.
				// An exception thrown by one of them leaves Parse instead of reaching
				// OnParseException.
				OnRecvPacket( eCmd.GetBytes());
				OnRecvCommand( eCmd.Command);
				// OnParseBegin is matched by OnParseEnd further down for every opened packet,
				// known command or not. The only case where the second call is missed is an
				// exception thrown outside the try blocks.
				OnParseBegin( eCmd.Command);

				// Each command gets its own separate if rather than an else-if chain. The numbers
				// are distinct, so at most one block runs. A command with no block reads nothing
				// and calls no handler, but it is still skipped by its Length. Reads inside a
				// block consume the body in sequence, so their order must follow the order the
				// fields were written.
				if( eCmd.Command == 1) {
					// The try covers both the reads and the handler call. A short or malformed
					// body and an exception thrown by the handler both end up in OnParseException.
					// The handler is never called with partly read values, because a failed read
					// jumps straight to the catch.
					try {
						int nServerVersion;
						// Two ints, version first and token second; the handler receives them in
						// that same order.
						eCmd.Read(out nServerVersion);
						int nAccessToken;
						eCmd.Read(out nAccessToken);
						
						OnPktInitSession( nServerVersion, nAccessToken);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Reads one GameUserBrief through the generic single-value overload. The same type
				// is read singly by commands 3 and 501 and as a list by command 500.
				if( eCmd.Command == 2) {
					try {
						GameUserBrief Brief;
						eCmd.Read<GameUserBrief>(out Brief);
						
						OnPktOpenGame( Brief);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// The string comes before the brief. Swapping these two reads would make each of
				// them consume the other's bytes.
				if( eCmd.Command == 3) {
					try {
						string szGameGuid;
						eCmd.Read(out szGameGuid);
						GameUserBrief Brief;
						eCmd.Read<GameUserBrief>(out Brief);
						
						OnPktCreateGame( szGameGuid, Brief);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A single bool body, passed on to the handler without any check here.
				if( eCmd.Command == 4) {
					try {
						bool bValid;
						eCmd.Read(out bValid);
						
						OnPktIsValidGame( bValid);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Read order is int, long, int. The middle field must stay declared as long so
				// that the long overload of Read is chosen.
				if( eCmd.Command == 5) {
					try {
						int nRating;
						eCmd.Read(out nRating);
						long nMatchId;
						eCmd.Read(out nMatchId);
						int nLeagueType;
						eCmd.Read(out nLeagueType);
						
						OnPktInitLeagueUser( nRating, nMatchId, nLeagueType);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// This body holds two shorts rather than ints. Changing the declared type would
				// select a different Read overload and change what the reads consume.
				if( eCmd.Command == 9) {
					try {
						short nCommand;
						eCmd.Read(out nCommand);
						short nErrorCode;
						eCmd.Read(out nErrorCode);
						
						OnPktError( nCommand, nErrorCode);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// One int, the whole body of command 10.
				if( eCmd.Command == 10) {
					try {
						int nType;
						eCmd.Read(out nType);
						
						OnPktUpdateNotice( nType);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Three ints in the order regen, increase, total. Command 12 carries the same
				// three values between other fields.
				if( eCmd.Command == 11) {
					try {
						int nRegen;
						eCmd.Read(out nRegen);
						int nIncrease;
						eCmd.Read(out nIncrease);
						int nTotal;
						eCmd.Read(out nTotal);
						
						OnPktInitTicketRegen( nRegen, nIncrease, nTotal);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Command 12 has six reads: a leading uint sequence, a long tick, the three ints
				// of command 11 and a trailing int. The handler gets them in that order.
				if( eCmd.Command == 12) {
					try {
						uint nSeq;
						eCmd.Read(out nSeq);
						long nGlobalTick;
						eCmd.Read(out nGlobalTick);
						int nRegen;
						eCmd.Read(out nRegen);
						int nIncrease;
						eCmd.Read(out nIncrease);
						int nTotal;
						eCmd.Read(out nTotal);
						int nRemainTime;
						eCmd.Read(out nRemainTime);
						
						OnPktTicketRegen( nSeq, nGlobalTick, nRegen, nIncrease, nTotal, nRemainTime);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A single long, passed straight to the ban handler.
				if( eCmd.Command == 14) {
					try {
						long nBanTick;
						eCmd.Read(out nBanTick);
						
						OnPktNoticeBan( nBanTick);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// An int type followed by a string message.
				if( eCmd.Command == 15) {
					try {
						int nType;
						eCmd.Read(out nType);
						string szMessage;
						eCmd.Read(out szMessage);
						
						OnPktNoticeExit( nType, szMessage);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// The non-generic Read fills a List<long>. Command 29 reads the same shape and
				// calls a different handler.
				if( eCmd.Command == 16) {
					try {
						List<long> listExpiredGids;
						eCmd.Read(out listExpiredGids);
						
						OnPktNoticeExpiredCardLevel11( listExpiredGids);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A single LimitedModeBrief. Commands 3002 and 3000 read the same type, and 3000
				// follows it with an int.
				if( eCmd.Command == 18) {
					try {
						LimitedModeBrief Brief;
						eCmd.Read<LimitedModeBrief>(out Brief);
						
						OnPktNoticeLimitedPvE( Brief);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Command 20 reads seven values of four brief types plus three primitives, in this
				// order. All seven reads must succeed before the handler runs, since any failure
				// jumps to the catch.
				if( eCmd.Command == 20) {
					try {
						GameUserBrief Brief;
						eCmd.Read<GameUserBrief>(out Brief);
						GameUserProperty Property;
						eCmd.Read<GameUserProperty>(out Property);
						GameUserExpiration Expiration;
						eCmd.Read<GameUserExpiration>(out Expiration);
						long nServerDateTick;
						eCmd.Read(out nServerDateTick);
						int nInventoryMax;
						eCmd.Read(out nInventoryMax);
						bool bIsBattle;
						eCmd.Read(out bIsBattle);
						GameUserOpenFlag OpenFlag;
						eCmd.Read<GameUserOpenFlag>(out OpenFlag);
						
						OnPktRequestGameUser( Brief, Property, Expiration, nServerDateTick, nInventoryMax, bIsBattle, OpenFlag);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// With an out List<CardBrief>, the generic Read selects the list overload. That
				// differs from the single-item Read<CardBrief> used by commands 73 to 76. Here the
				// page number is read before the list.
				if( eCmd.Command == 21) {
					try {
						int nNextPage;
						eCmd.Read(out nNextPage);
						List<CardBrief> listCard;
						eCmd.Read<CardBrief>(out listCard);
						
						OnPktRequestCardList( nNextPage, listCard);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Unlike command 21, the page number comes after the list, with the current deck
				// id read first.
				if( eCmd.Command == 22) {
					try {
						int nCurrentDeckId;
						eCmd.Read(out nCurrentDeckId);
						List<CardDeckBrief> listCardDeck;
						eCmd.Read<CardDeckBrief>(out listCardDeck);
						int nNextPage;
						eCmd.Read(out nNextPage);
						
						OnPktRequestCardDeckList( nCurrentDeckId, listCardDeck, nNextPage);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// The whole body of command 23 is one list of briefs.
				if( eCmd.Command == 23) {
					try {
						List<DungeonClearBrief> listBrief;
						eCmd.Read<DungeonClearBrief>(out listBrief);
						
						OnPktRequestDungeonClear( listBrief);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Book id and state are read before the list of quests.
				if( eCmd.Command == 24) {
					try {
						int nBookId;
						eCmd.Read(out nBookId);
						int nState;
						eCmd.Read(out nState);
						List<QuestBrief> listBrief;
						eCmd.Read<QuestBrief>(out listBrief);
						
						OnPktRequestQuestList( nBookId, nState, listBrief);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A list of JokerBrief and nothing else.
				if( eCmd.Command == 25) {
					try {
						List<JokerBrief> listJoker;
						eCmd.Read<JokerBrief>(out listJoker);
						
						OnPktRequestJokerList( listJoker);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// An int read before a single WantedBrief.
				if( eCmd.Command == 26) {
					try {
						int nInitRating;
						eCmd.Read(out nInitRating);
						WantedBrief Brief;
						eCmd.Read<WantedBrief>(out Brief);
						
						OnPktRequestWantedClear( nInitRating, Brief);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// One ConfigBrief passed straight to the handler.
				if( eCmd.Command == 27) {
					try {
						ConfigBrief Brief;
						eCmd.Read<ConfigBrief>(out Brief);
						
						OnPktRequestConfig( Brief);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// The body is empty and nothing is read from the stream. The try here only guards
				// the handler call itself, and commands 31, 36, 201 and the other empty-body
				// blocks below follow the same pattern.
				if( eCmd.Command == 28) {
					try {
						
						OnPktUpdateConfig();
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Same List<long> shape as command 16, sent to a different handler.
				if( eCmd.Command == 29) {
					try {
						List<long> listExpiredGids;
						eCmd.Read(out listExpiredGids);
						
						OnPktRefreshEnableCardLevel11( listExpiredGids);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Four ints: dungeon, floor and two ticket counts. Command 35 has an identical
				// layout and only the handler differs.
				if( eCmd.Command == 30) {
					try {
						int nDungeonId;
						eCmd.Read(out nDungeonId);
						int nFloor;
						eCmd.Read(out nFloor);
						int nNormalTicket;
						eCmd.Read(out nNormalTicket);
						int nPremiumTicket;
						eCmd.Read(out nPremiumTicket);
						
						OnPktOpenDungeonFloor( nDungeonId, nFloor, nNormalTicket, nPremiumTicket);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Empty body; any exception comes from the handler alone.
				if( eCmd.Command == 31) {
					try {
						
						OnPktCloseDungeonFloor();
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Passes the open stream itself instead of decoded fields, so the handler decodes
				// the body. An exception it throws while reading still lands in the catch below.
				// Afterwards the offset still advances by eCmd.Length, however much the handler
				// read.
				if( eCmd.Command == 32) {
					try {
						
						OnPktDungeonBattle( eCmd);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Four ints. The reward handler receives gold, the item id and its parameter, then
				// a ticket count.
				if( eCmd.Command == 33) {
					try {
						int nGold;
						eCmd.Read(out nGold);
						int nItemId;
						eCmd.Read(out nItemId);
						int nItemParameter;
						eCmd.Read(out nItemParameter);
						int nNormalTicket;
						eCmd.Read(out nNormalTicket);
						
						OnPktRequestDungeonReward( nGold, nItemId, nItemParameter, nNormalTicket);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A long card id leads, followed by three ints for the item and its slot.
				if( eCmd.Command == 34) {
					try {
						long nCardGid;
						eCmd.Read(out nCardGid);
						int nItemId;
						eCmd.Read(out nItemId);
						int nItemParameter;
						eCmd.Read(out nItemParameter);
						int nItemSlotNumber;
						eCmd.Read(out nItemSlotNumber);
						
						OnPktEquipRewardItem( nCardGid, nItemId, nItemParameter, nItemSlotNumber);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Same four-int layout as command 30. Keeping the two in step matters if either
				// changes.
				if( eCmd.Command == 35) {
					try {
						int nDungeonId;
						eCmd.Read(out nDungeonId);
						int nFloor;
						eCmd.Read(out nFloor);
						int nNormalTicket;
						eCmd.Read(out nNormalTicket);
						int nPremiumTicket;
						eCmd.Read(out nPremiumTicket);
						
						OnPktRetryDungeonFloor( nDungeonId, nFloor, nNormalTicket, nPremiumTicket);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Empty body; only the handler call is guarded.
				if( eCmd.Command == 36) {
					try {
						
						OnPktUpdateDungeonCardDeck();
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A single ticket count.
				if( eCmd.Command == 37) {
					try {
						int nNormalTicket;
						eCmd.Read(out nNormalTicket);
						
						OnPktRequestDungeonRewardOfChallenge( nNormalTicket);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A list of CardBrief, using the same list overload as command 21.
				if( eCmd.Command == 38) {
					try {
						List<CardBrief> listCard;
						eCmd.Read<CardBrief>(out listCard);
						
						OnPktCardExpNotice( listCard);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Three ints, with pack type and count before the dungeon id.
				if( eCmd.Command == 39) {
					try {
						int nCardPackType;
						eCmd.Read(out nCardPackType);
						int nCardPackCnt;
						eCmd.Read(out nCardPackCnt);
						int nDungeonId;
						eCmd.Read(out nDungeonId);
						
						OnPktLimitedDungeonCardPack( nCardPackType, nCardPackCnt, nDungeonId);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A single CardDeckBrief, the same type read singly by commands 61 and 313.
				if( eCmd.Command == 40) {
					try {
						CardDeckBrief CardDeck;
						eCmd.Read<CardDeckBrief>(out CardDeck);
						
						OnPktUpdateCardDeck( CardDeck);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A long id followed by an int skill kind. Command 3022 uses the same layout for a
				// different handler.
				if( eCmd.Command == 41) {
					try {
						long nGid;
						eCmd.Read(out nGid);
						int nSkillKind;
						eCmd.Read(out nSkillKind);
						
						OnPktCardSkillLevelUp( nGid, nSkillKind);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A long id followed by an int gold amount.
				if( eCmd.Command == 42) {
					try {
						long nGid;
						eCmd.Read(out nGid);
						int nGold;
						eCmd.Read(out nGold);
						
						OnPktCardSkillReset( nGid, nGold);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// One int deck id.
				if( eCmd.Command == 43) {
					try {
						int nCurrentCardDeckId;
						eCmd.Read(out nCurrentCardDeckId);
						
						OnPktSetCurrentCardDeck( nCurrentCardDeckId);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Deck id first, then the new name as a string.
				if( eCmd.Command == 44) {
					try {
						int nCardDeckId;
						eCmd.Read(out nCardDeckId);
						string szName;
						eCmd.Read(out szName);
						
						OnPktUpdateCardDeckName( nCardDeckId, szName);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A list of CardPackBrief and nothing else.
				if( eCmd.Command == 45) {
					try {
						List<CardPackBrief> listCardPack;
						eCmd.Read<CardPackBrief>(out listCardPack);
						
						OnPktRequestCardPackList( listCardPack);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Three ints before the card list. Command 56 has the same layout with a joker
				// list instead.
				if( eCmd.Command == 50) {
					try {
						int nShopId;
						eCmd.Read(out nShopId);
						int nRune;
						eCmd.Read(out nRune);
						int nGold;
						eCmd.Read(out nGold);
						List<CardBrief> listCard;
						eCmd.Read<CardBrief>(out listCard);
						
						OnPktBuyCardPack( nShopId, nRune, nGold, listCard);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Mirrors command 50, but the list is of JokerBrief.
				if( eCmd.Command == 56) {
					try {
						int nShopId;
						eCmd.Read(out nShopId);
						int nRune;
						eCmd.Read(out nRune);
						int nGold;
						eCmd.Read(out nGold);
						List<JokerBrief> listJoker;
						eCmd.Read<JokerBrief>(out listJoker);
						
						OnPktBuyJoker( nShopId, nRune, nGold, listJoker);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Two ints: shop id, then rune.
				if( eCmd.Command == 60) {
					try {
						int nShopId;
						eCmd.Read(out nShopId);
						int nRune;
						eCmd.Read(out nRune);
						
						OnPktBuyItem( nShopId, nRune);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A deck brief is read before the int rune, so the order differs from commands
				// whose rune comes first.
				if( eCmd.Command == 61) {
					try {
						CardDeckBrief DeckBrief;
						eCmd.Read<CardDeckBrief>(out DeckBrief);
						int nRune;
						eCmd.Read(out nRune);
						
						OnPktBuyDeckCase( DeckBrief, nRune);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Two ints: rune, then the new inventory maximum.
				if( eCmd.Command == 62) {
					try {
						int nRune;
						eCmd.Read(out nRune);
						int nInventoryMax;
						eCmd.Read(out nInventoryMax);
						
						OnPktExtendInventory( nRune, nInventoryMax);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// An int gold amount, then the List<long> of card ids.
				if( eCmd.Command == 63) {
					try {
						int nGold;
						eCmd.Read(out nGold);
						List<long> listCardIds;
						eCmd.Read(out listCardIds);
						
						OnPktSellCard( nGold, listCardIds);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// An int rune, then a long card id.
				if( eCmd.Command == 64) {
					try {
						int nRune;
						eCmd.Read(out nRune);
						long nCardId;
						eCmd.Read(out nCardId);
						
						OnPktBuyCardExpBoost( nRune, nCardId);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Five reads: rune, card id, shop id, period and a long server tick. The handler
				// receives them in this order.
				if( eCmd.Command == 65) {
					try {
						int nRune;
						eCmd.Read(out nRune);
						long nCardId;
						eCmd.Read(out nCardId);
						int nShopId;
						eCmd.Read(out nShopId);
						int nPeriod;
						eCmd.Read(out nPeriod);
						long nServerDateTick;
						eCmd.Read(out nServerDateTick);
						
						OnPktBuyCardLevel11( nRune, nCardId, nShopId, nPeriod, nServerDateTick);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Four reads. The second is a long, and the others are ints.
				if( eCmd.Command == 66) {
					try {
						int nRune;
						eCmd.Read(out nRune);
						long nCardId;
						eCmd.Read(out nCardId);
						int nShopId;
						eCmd.Read(out nShopId);
						int nItemSlotExpansionCount;
						eCmd.Read(out nItemSlotExpansionCount);
						
						OnPktBuyCardItemSlot( nRune, nCardId, nShopId, nItemSlotExpansionCount);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A long card id, then an int slot number.
				if( eCmd.Command == 67) {
					try {
						long nCardId;
						eCmd.Read(out nCardId);
						int nItemSlotNumber;
						eCmd.Read(out nItemSlotNumber);
						
						OnPktChangeEquipItem( nCardId, nItemSlotNumber);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Both a card list and a joker list are read before the two pack ints. A failure
				// on either list skips the handler.
				if( eCmd.Command == 68) {
					try {
						int nShopId;
						eCmd.Read(out nShopId);
						List<CardBrief> listCard;
						eCmd.Read<CardBrief>(out listCard);
						List<JokerBrief> listJoker;
						eCmd.Read<JokerBrief>(out listJoker);
						int nCardPackType;
						eCmd.Read(out nCardPackType);
						int nCardPackCount;
						eCmd.Read(out nCardPackCount);
						
						OnPktOpenCardPack( nShopId, listCard, listJoker, nCardPackType, nCardPackCount);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A single CardPackBrief, then a List<long> of cards.
				if( eCmd.Command == 69) {
					try {
						CardPackBrief Created;
						eCmd.Read<CardPackBrief>(out Created);
						List<long> DeleteCards;
						eCmd.Read(out DeleteCards);
						
						OnPktCardTradeSystem( Created, DeleteCards);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Shop id followed by a list of PackageBrief.
				if( eCmd.Command == 70) {
					try {
						int nShopId;
						eCmd.Read(out nShopId);
						List<PackageBrief> listBriefs;
						eCmd.Read<PackageBrief>(out listBriefs);
						
						OnPktBuyPackage( nShopId, listBriefs);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Two lists of the same ShopBuyBrief type read back to back. The first goes to
				// ItemBriefs and the second to CardBriefs, so their order decides which is which.
				if( eCmd.Command == 71) {
					try {
						List<ShopBuyBrief> ItemBriefs;
						eCmd.Read<ShopBuyBrief>(out ItemBriefs);
						List<ShopBuyBrief> CardBriefs;
						eCmd.Read<ShopBuyBrief>(out CardBriefs);
						
						OnPktGetShopBuyBriefs( ItemBriefs, CardBriefs);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// The single-item Read<CardBrief> overload, followed by two ints and a List<long>.
				if( eCmd.Command == 73) {
					try {
						CardBrief Created;
						eCmd.Read<CardBrief>(out Created);
						int nGradeJokerType;
						eCmd.Read(out nGradeJokerType);
						int nGradeJokerCount;
						eCmd.Read(out nGradeJokerCount);
						List<long> DeleteCards;
						eCmd.Read(out DeleteCards);
						
						OnPktCardUpgrade( Created, nGradeJokerType, nGradeJokerCount, DeleteCards);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A single CardBrief, a long, then an int. Command 75 starts with this same layout
				// and adds two ints.
				if( eCmd.Command == 74) {
					try {
						CardBrief Updated;
						eCmd.Read<CardBrief>(out Updated);
						long nVictim;
						eCmd.Read(out nVictim);
						int nJokerType;
						eCmd.Read(out nJokerType);
						
						OnPktRSkillChange( Updated, nVictim, nJokerType);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Extends command 74's three fields with a stat and a plus value.
				if( eCmd.Command == 75) {
					try {
						CardBrief Updated;
						eCmd.Read<CardBrief>(out Updated);
						long nVictim;
						eCmd.Read(out nVictim);
						int nJokerType;
						eCmd.Read(out nJokerType);
						int nStat;
						eCmd.Read(out nStat);
						int nPlus;
						eCmd.Read(out nPlus);
						
						OnPktStatUp( Updated, nVictim, nJokerType, nStat, nPlus);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// The last two reads are a List<long> then a List<int>. Each list type picks its
				// own non-generic overload.
				if( eCmd.Command == 76) {
					try {
						CardBrief Updated;
						eCmd.Read<CardBrief>(out Updated);
						int nExp;
						eCmd.Read(out nExp);
						List<long> listCardIds;
						eCmd.Read(out listCardIds);
						List<int> listJokerIds;
						eCmd.Read(out listJokerIds);
						
						OnPktCardExpUp( Updated, nExp, listCardIds, listJokerIds);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Like command 70, but with an int rune between the shop id and the list.
				if( eCmd.Command == 77) {
					try {
						int nShopId;
						eCmd.Read(out nShopId);
						int nRune;
						eCmd.Read(out nRune);
						List<PackageBrief> listBriefs;
						eCmd.Read<PackageBrief>(out listBriefs);
						
						OnPktBuyPackageRune( nShopId, nRune, listBriefs);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A string order id and an int status. Commands 81 and 82 use the same
				// string-then-int layout.
				if( eCmd.Command == 80) {
					try {
						string szOrderId;
						eCmd.Read(out szOrderId);
						int nStatus;
						eCmd.Read(out nStatus);
						
						OnPktPurchaseInAppProduct( szOrderId, nStatus);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Same layout as command 80, sent to the consume handler.
				if( eCmd.Command == 81) {
					try {
						string szOrderId;
						eCmd.Read(out szOrderId);
						int nStatus;
						eCmd.Read(out nStatus);
						
						OnPktConsumeInAppProduct( szOrderId, nStatus);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Same string-then-int layout, naming a transaction id.
				if( eCmd.Command == 82) {
					try {
						string szTransactionId;
						eCmd.Read(out szTransactionId);
						int nStatus;
						eCmd.Read(out nStatus);
						
						OnPktPaymentTransactionComplete( szTransactionId, nStatus);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Two ints: payload first, then error.
				if( eCmd.Command == 85) {
					try {
						int nPayload;
						eCmd.Read(out nPayload);
						int nError;
						eCmd.Read(out nError);
						
						OnPktCheckPurchaseCondition( nPayload, nError);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A single league brief for the current user.
				if( eCmd.Command == 90) {
					try {
						GameUserLeagueBrief Brief;
						eCmd.Read<GameUserLeagueBrief>(out Brief);
						
						OnPktRequestGameUserLeague( Brief);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A list of LeagueUserBrief.
				if( eCmd.Command == 91) {
					try {
						List<LeagueUserBrief> listBrief;
						eCmd.Read<LeagueUserBrief>(out listBrief);
						
						OnPktRequestLeagueUsers( listBrief);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A single QuestBrief. Command 24 reads the same type as a list.
				if( eCmd.Command == 100) {
					try {
						QuestBrief Brief;
						eCmd.Read<QuestBrief>(out Brief);
						
						OnPktQuestNotice( Brief);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// One int quest id.
				if( eCmd.Command == 101) {
					try {
						int nQuestId;
						eCmd.Read(out nQuestId);
						
						OnPktQuestClear( nQuestId);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Three ints: quest id, gold, rune.
				if( eCmd.Command == 110) {
					try {
						int nQuestId;
						eCmd.Read(out nQuestId);
						int nGold;
						eCmd.Read(out nGold);
						int nRune;
						eCmd.Read(out nRune);
						
						OnPktGetQuestReward( nQuestId, nGold, nRune);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Book id, then rune.
				if( eCmd.Command == 111) {
					try {
						int nBookId;
						eCmd.Read(out nBookId);
						int nRune;
						eCmd.Read(out nRune);
						
						OnPktGetQuestBookReward( nBookId, nRune);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Empty body, like command 201 below.
				if( eCmd.Command == 200) {
					try {
						
						OnPktAutoMatching();
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Empty body; only the handler is guarded.
				if( eCmd.Command == 201) {
					try {
						
						OnPktCancelMatching();
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// One long match id. It must stay declared long for the long overload to be
				// chosen.
				if( eCmd.Command == 202) {
					try {
						long nMatchId;
						eCmd.Read(out nMatchId);
						
						OnPktAutoMatchingComplete( nMatchId);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Two ints: state, then waiting.
				if( eCmd.Command == 203) {
					try {
						int nState;
						eCmd.Read(out nState);
						int nWaiting;
						eCmd.Read(out nWaiting);
						
						OnPktUpdateMatchingState( nState, nWaiting);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// One int game id.
				if( eCmd.Command == 300) {
					try {
						int nGameId;
						eCmd.Read(out nGameId);
						
						OnPktNotifyBattleReady( nGameId);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Empty body.
				if( eCmd.Command == 301) {
					try {
						
						OnPktUpdateBattleCardDeck();
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Three ints: battle index, state and delta time. Command 311 begins with these
				// same three fields.
				if( eCmd.Command == 305) {
					try {
						int nBattleIdx;
						eCmd.Read(out nBattleIdx);
						int nState;
						eCmd.Read(out nState);
						int nDeltaTime;
						eCmd.Read(out nDeltaTime);
						
						OnPktBroadCastBattleState( nBattleIdx, nState, nDeltaTime);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Like command 32, this hands the stream to the handler for it to decode. The
				// offset still moves by eCmd.Length afterwards.
				if( eCmd.Command == 310) {
					try {
						
						OnPktGetRecordData( eCmd);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Eight ints read in sequence. The first three match command 305, and five more
				// follow for the two user ids and three winners.
				if( eCmd.Command == 311) {
					try {
						int nBattleIdx;
						eCmd.Read(out nBattleIdx);
						int nState;
						eCmd.Read(out nState);
						int nDeltaTime;
						eCmd.Read(out nDeltaTime);
						int nRedUserId;
						eCmd.Read(out nRedUserId);
						int nBlueUserId;
						eCmd.Read(out nBlueUserId);
						int nWinner1;
						eCmd.Read(out nWinner1);
						int nWinner2;
						eCmd.Read(out nWinner2);
						int nWinner3;
						eCmd.Read(out nWinner3);
						
						OnPktGetBattleBrief( nBattleIdx, nState, nDeltaTime, nRedUserId, nBlueUserId, nWinner1, nWinner2, nWinner3);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// One int winner.
				if( eCmd.Command == 312) {
					try {
						int nWinner;
						eCmd.Read(out nWinner);
						
						OnPktGetBattleResult( nWinner);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A single CardDeckBrief, the same type as command 40.
				if( eCmd.Command == 313) {
					try {
						CardDeckBrief CardDeck;
						eCmd.Read<CardDeckBrief>(out CardDeck);
						
						OnPktGetBattleCardDeck( CardDeck);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Empty body.
				if( eCmd.Command == 314) {
					try {
						
						OnPktBattleOut();
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Three ints. The first local lacks the n prefix used elsewhere, but it is read
				// and passed on the same way.
				if( eCmd.Command == 315) {
					try {
						int LeagueType;
						eCmd.Read(out LeagueType);
						int nRating;
						eCmd.Read(out nRating);
						int nExp;
						eCmd.Read(out nExp);
						
						OnPktUpdateBattleReward( LeagueType, nRating, nExp);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// An int and then three lists of CardSimpleBrief read one after another. Their
				// positions alone decide which list becomes DungeonCards1, 2 or 3.
				if( eCmd.Command == 350) {
					try {
						int nFloorRating;
						eCmd.Read(out nFloorRating);
						List<CardSimpleBrief> DungeonCards1;
						eCmd.Read<CardSimpleBrief>(out DungeonCards1);
						List<CardSimpleBrief> DungeonCards2;
						eCmd.Read<CardSimpleBrief>(out DungeonCards2);
						List<CardSimpleBrief> DungeonCards3;
						eCmd.Read<CardSimpleBrief>(out DungeonCards3);
						
						OnPktRequestWantedDungeon( nFloorRating, DungeonCards1, DungeonCards2, DungeonCards3);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Two ints: dungeon index, then floor index.
				if( eCmd.Command == 351) {
					try {
						int nDungeonIdx;
						eCmd.Read(out nDungeonIdx);
						int nFloorIdx;
						eCmd.Read(out nFloorIdx);
						
						OnPktOpenWantedDungeonFloor( nDungeonIdx, nFloorIdx);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Empty body.
				if( eCmd.Command == 352) {
					try {
						
						OnPktCloseWantedDungeonFloor();
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Hands the stream to the handler, as commands 32, 310 and 3032 also do.
				if( eCmd.Command == 353) {
					try {
						
						OnPktWantedDungeonBattle( eCmd);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A single bool.
				if( eCmd.Command == 354) {
					try {
						bool bClearQuest;
						eCmd.Read(out bClearQuest);
						
						OnPktWantedDungeonBattleEnd( bClearQuest);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Two ints: gold, then rune. Command 356 reads the same pair for a different
				// handler.
				if( eCmd.Command == 355) {
					try {
						int nGold;
						eCmd.Read(out nGold);
						int nRune;
						eCmd.Read(out nRune);
						
						OnPktRequestWantedDungeonReward( nGold, nRune);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Same gold-then-rune layout as command 355.
				if( eCmd.Command == 356) {
					try {
						int nGold;
						eCmd.Read(out nGold);
						int nRune;
						eCmd.Read(out nRune);
						
						OnPktRequestWantedQuestReward( nGold, nRune);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Empty body.
				if( eCmd.Command == 357) {
					try {
						
						OnPktUpdateWantedCardDeck();
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// One string holding the state, passed to the handler as read.
				if( eCmd.Command == 400) {
					try {
						string szState;
						eCmd.Read(out szState);
						
						OnPktGetTutorialState( szState);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Empty body.
				if( eCmd.Command == 401) {
					try {
						
						OnPktUpdateTutorialState();
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Two ints followed by a CardBrief list.
				if( eCmd.Command == 402) {
					try {
						int nType;
						eCmd.Read(out nType);
						int nGold;
						eCmd.Read(out nGold);
						List<CardBrief> Cards;
						eCmd.Read<CardBrief>(out Cards);
						
						OnPktTutorialBuyPack( nType, nGold, Cards);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A list of GameUserBrief, the list form of the brief that command 501 reads
				// singly.
				if( eCmd.Command == 500) {
					try {
						List<GameUserBrief> Briefs;
						eCmd.Read<GameUserBrief>(out Briefs);
						
						OnPktRequestFriendList( Briefs);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A single GameUserBrief.
				if( eCmd.Command == 501) {
					try {
						GameUserBrief Brief;
						eCmd.Read<GameUserBrief>(out Brief);
						
						OnPktAddFriend( Brief);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Five ints, with the list of card packs read last. The handler receives all six
				// values in read order.
				if( eCmd.Command == 700) {
					try {
						int nCouponType;
						eCmd.Read(out nCouponType);
						int nRetCode;
						eCmd.Read(out nRetCode);
						int nGold;
						eCmd.Read(out nGold);
						int nRune;
						eCmd.Read(out nRune);
						int nPremiumTicket;
						eCmd.Read(out nPremiumTicket);
						List<CardPackBrief> CardPacks;
						eCmd.Read<CardPackBrief>(out CardPacks);
						
						OnPktEventUseCoupon( nCouponType, nRetCode, nGold, nRune, nPremiumTicket, CardPacks);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A single bool.
				if( eCmd.Command == 703) {
					try {
						bool bReview;
						eCmd.Read(out bReview);
						
						OnPktRequestEventReview( bReview);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Three ints: gold, rune, premium ticket.
				if( eCmd.Command == 704) {
					try {
						int nGold;
						eCmd.Read(out nGold);
						int nRune;
						eCmd.Read(out nRune);
						int nPremiumTicket;
						eCmd.Read(out nPremiumTicket);
						
						OnPktEventReview( nGold, nRune, nPremiumTicket);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Two ints: sheet, then count.
				if( eCmd.Command == 901) {
					try {
						int nAttendanceSheet;
						eCmd.Read(out nAttendanceSheet);
						int nAttendanceCount;
						eCmd.Read(out nAttendanceCount);
						
						OnPktAttendanceReward( nAttendanceSheet, nAttendanceCount);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// One string message.
				if( eCmd.Command == 1000) {
					try {
						string szMessage;
						eCmd.Read(out szMessage);
						
						OnPktSystemMessage( szMessage);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Empty body. The handler is still invoked, and OnParseBegin and OnParseEnd still
				// bracket it.
				if( eCmd.Command == 2000) {
					try {
						
						OnPktDummy();
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A LimitedModeBrief, then an int rune.
				if( eCmd.Command == 3000) {
					try {
						LimitedModeBrief Brief;
						eCmd.Read<LimitedModeBrief>(out Brief);
						int nRune;
						eCmd.Read(out nRune);
						
						OnPktLimitedPvEOpenMode( Brief, nRune);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Empty body.
				if( eCmd.Command == 3001) {
					try {
						
						OnPktLimitedPvECloseMode();
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Same single-brief layout as command 18.
				if( eCmd.Command == 3002) {
					try {
						LimitedModeBrief Brief;
						eCmd.Read<LimitedModeBrief>(out Brief);
						
						OnPktLimitedPvEGetModeBrief( Brief);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// An int gold amount, then a list of CardPackBrief.
				if( eCmd.Command == 3003) {
					try {
						int nGold;
						eCmd.Read(out nGold);
						List<CardPackBrief> CardPacks;
						eCmd.Read<CardPackBrief>(out CardPacks);
						
						OnPktLimitedPvEGetModeReward( nGold, CardPacks);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A list of LimitedModeRacePackBrief.
				if( eCmd.Command == 3004) {
					try {
						List<LimitedModeRacePackBrief> RacePacks;
						eCmd.Read<LimitedModeRacePackBrief>(out RacePacks);
						
						OnPktLimitedPvEGetRacePack( RacePacks);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Empty body.
				if( eCmd.Command == 3005) {
					try {
						
						OnPktLimitedPvEGiveUp();
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A CardBrief list and nothing else.
				if( eCmd.Command == 3010) {
					try {
						List<CardBrief> Cards;
						eCmd.Read<CardBrief>(out Cards);
						
						OnPktLimitedPvECardPackOpen( Cards);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A single LimitedModeCardDeckBrief. Commands 3021 and 3040 read the same type.
				if( eCmd.Command == 3020) {
					try {
						LimitedModeCardDeckBrief Brief;
						eCmd.Read<LimitedModeCardDeckBrief>(out Brief);
						
						OnPktLimitedPvESetCardDeck( Brief);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Same layout as command 3020, sent to the update handler.
				if( eCmd.Command == 3021) {
					try {
						LimitedModeCardDeckBrief Brief;
						eCmd.Read<LimitedModeCardDeckBrief>(out Brief);
						
						OnPktLimitedPvEUpdateCardDeck( Brief);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Same long-then-int layout as command 41.
				if( eCmd.Command == 3022) {
					try {
						long nGid;
						eCmd.Read(out nGid);
						int nSkillKind;
						eCmd.Read(out nSkillKind);
						
						OnPktLimitedPvECardSkillLevelUp( nGid, nSkillKind);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Only a long id. Unlike command 42, there is no gold value after it.
				if( eCmd.Command == 3023) {
					try {
						long nGid;
						eCmd.Read(out nGid);
						
						OnPktLimitedPvECardSkillReset( nGid);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// An int type, then a List<int> of filters through the non-generic overload.
				if( eCmd.Command == 3024) {
					try {
						int nType;
						eCmd.Read(out nType);
						List<int> Filters;
						eCmd.Read(out Filters);
						
						OnPktLimitedPvECardFilter( nType, Filters);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A CardDeckSimpleBrief, then a list of CardSlimBrief. Each is read through its
				// own generic type argument.
				if( eCmd.Command == 3030) {
					try {
						CardDeckSimpleBrief DeckBrief;
						eCmd.Read<CardDeckSimpleBrief>(out DeckBrief);
						List<CardSlimBrief> DungeonCards;
						eCmd.Read<CardSlimBrief>(out DungeonCards);
						
						OnPktLimitedPvEOpenDungeonFloor( DeckBrief, DungeonCards);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Empty body.
				if( eCmd.Command == 3031) {
					try {
						
						OnPktLimitedPvECloseDungeonFloor();
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Hands the stream to the handler for decoding.
				if( eCmd.Command == 3032) {
					try {
						
						OnPktLimitedPvEDungeonBattle( eCmd);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A single LimitedModeCardDeckBrief, like command 3020.
				if( eCmd.Command == 3040) {
					try {
						LimitedModeCardDeckBrief CardDeck;
						eCmd.Read<LimitedModeCardDeckBrief>(out CardDeck);
						
						OnPktLimitedPvERequestCardDeck( CardDeck);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Page number before the card list, the same order as command 21.
				if( eCmd.Command == 3041) {
					try {
						int nNextPage;
						eCmd.Read(out nNextPage);
						List<CardBrief> Cards;
						eCmd.Read<CardBrief>(out Cards);
						
						OnPktLimitedPvERequestCardList( nNextPage, Cards);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// One int floor.
				if( eCmd.Command == 3050) {
					try {
						int nFloor;
						eCmd.Read(out nFloor);
						
						OnPktLimitedPvERequestBestFloor( nFloor);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// Empty body.
				if( eCmd.Command == 3060) {
					try {
						
						OnPktNoticeGetMessage();
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// One MessageBrief, read through the single-value generic overload even though the
				// local is named in the plural.
				if( eCmd.Command == 3062) {
					try {
						MessageBrief Messages;
						eCmd.Read<MessageBrief>(out Messages);
						
						OnPktNoticeProcessMessage( Messages);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				
				// A MessageBrief followed by a single CardBrief.
				if( eCmd.Command == 3063) {
					try {
						MessageBrief Messages;
						eCmd.Read<MessageBrief>(out Messages);
						CardBrief Card;
						eCmd.Read<CardBrief>(out Card);
						
						OnPktNoticeProcessCardMessage( Messages, Card);
					} catch( Exception e) {
						OnParseException(e);
					}
				}
				// Runs for every opened packet, whether a block matched and whether or not that
				// block threw.
				OnParseEnd( eCmd.Command);
				// The offset moves by the packet's reported Length, not by how much the block
				// read. The next iteration starts there even when reads stopped early or a stream
				// handler read only part of the body.
				nTotalCnt += eCmd.Length;
			}

			// Only whole packets opened by PacketOpen are counted here.
			return nTotalCnt;
		}
		
		/// <summary>
		/// Each handled command has its own delegate type, named after its handler field without
		/// the On prefix. Parameters follow the order in which Parse reads the fields. Every type
		/// returns bool, but Parse throws the value away.
		/// </summary>
		public delegate bool PktInitSession( int nServerVersion, int nAccessToken);
		
		public delegate bool PktOpenGame( GameUserBrief Brief);
		
		public delegate bool PktCreateGame( string szGameGuid, GameUserBrief Brief);
		
		public delegate bool PktIsValidGame( bool bValid);
		
		public delegate bool PktInitLeagueUser( int nRating, long nMatchId, int nLeagueType);
		
		/// <summary>
		/// Unlike most handlers, this one takes shorts, to match the two shorts that command 9
		/// reads.
		/// </summary>
		public delegate bool PktError( short nCommand, short nErrorCode);
		
		public delegate bool PktUpdateNotice( int nType);
		
		public delegate bool PktInitTicketRegen( int nRegen, int nIncrease, int nTotal);
		
		/// <summary>
		/// The only handler whose first parameter is a uint.
		/// </summary>
		public delegate bool PktTicketRegen( uint nSeq, long nGlobalTick, int nRegen, int nIncrease, int nTotal, int nRemainTime);
		
		public delegate bool PktNoticeBan( long nBanTick);
		
		public delegate bool PktNoticeExit( int nType, string szMessage);
		
		public delegate bool PktNoticeExpiredCardLevel11( List<long> Gids);
		
		public delegate bool PktNoticeLimitedPvE( LimitedModeBrief Brief);
		
		public delegate bool PktRequestGameUser( GameUserBrief Brief, GameUserProperty Property, GameUserExpiration Expiration, long nServerDateTick, int nInventoryMax, bool bIsBattle, GameUserOpenFlag OpenFlag);
		
		public delegate bool PktRequestCardList( int nNextPage, List<CardBrief> Cards);
		
		public delegate bool PktRequestCardDeckList( int nCurrentDeckId, List<CardDeckBrief> CardDecks, int nNextPage);
		
		public delegate bool PktRequestDungeonClear( List<DungeonClearBrief> Briefs);
		
		public delegate bool PktRequestQuestList( int nBookId, int nState, List<QuestBrief> Briefs);
		
		public delegate bool PktRequestJokerList( List<JokerBrief> Jokers);
		
		public delegate bool PktRequestWantedClear( int nInitRating, WantedBrief Brief);
		
		public delegate bool PktRequestConfig( ConfigBrief Brief);
		
		public delegate bool PktUpdateConfig();
		
		public delegate bool PktRefreshEnableCardLevel11( List<long> ExpiredGids);
		
		public delegate bool PktOpenDungeonFloor( int nDungeonId, int nFloor, int nNormalTicket, int nPremiumTicket);
		
		public delegate bool PktCloseDungeonFloor();
		
		/// <summary>
		/// Delegates that take a PacketReadStream receive the same stream Parse opened. Decoding
		/// the body is left to the handler, and commands 310, 353 and 3032 work the same way.
		/// </summary>
		public delegate bool PktDungeonBattle( PacketReadStream stream);
		
		public delegate bool PktRequestDungeonReward( int nGold, int nItemId, int nItemParameter, int nNormalTicket);
		
		public delegate bool PktEquipRewardItem( long nCardGid, int nItemId, int nItemParameter, int nItemSlotNumber);
		
		public delegate bool PktRetryDungeonFloor( int nDungeonId, int nFloor, int nNormalTicket, int nPremiumTicket);
		
		public delegate bool PktUpdateDungeonCardDeck();
		
		public delegate bool PktRequestDungeonRewardOfChallenge( int nNormalTicket);
		
		public delegate bool PktCardExpNotice( List<CardBrief> Cards);
		
		public delegate bool PktLimitedDungeonCardPack( int nCardPackType, int nCardPackCnt, int nDungeonId);
		
		public delegate bool PktUpdateCardDeck( CardDeckBrief CardDeck);
		
		public delegate bool PktCardSkillLevelUp( long nGid, int nSkillKind);
		
		public delegate bool PktCardSkillReset( long nGid, int nGold);
		
		public delegate bool PktSetCurrentCardDeck( int nCurrentCardDeckId);
		
		public delegate bool PktUpdateCardDeckName( int nCardDeckId, string szName);
		
		public delegate bool PktRequestCardPackList( List<CardPackBrief> CardPacks);
		
		public delegate bool PktBuyCardPack( int nShopId, int nRune, int nGold, List<CardBrief> Cards);
		
		public delegate bool PktBuyJoker( int nShopId, int nRune, int nGold, List<JokerBrief> Jokers);
		
		public delegate bool PktBuyItem( int nShopId, int nRune);
		
		public delegate bool PktBuyDeckCase( CardDeckBrief CardDeck, int nRune);
		
		public delegate bool PktExtendInventory( int nRune, int nInventoryMax);
		
		public delegate bool PktSellCard( int nGold, List<long> CardIds);
		
		public delegate bool PktBuyCardExpBoost( int nRune, long nCardId);
		
		public delegate bool PktBuyCardLevel11( int nRune, long nCardId, int nShopId, int nPeriod, long nServerDateTick);
		
		public delegate bool PktBuyCardItemSlot( int nRune, long nCardId, int nShopId, int nItemSlotExpansionCount);
		
		public delegate bool PktChangeEquipItem( long nCardId, int nItemSlotNumber);
		
		public delegate bool PktOpenCardPack( int nShopId, List<CardBrief> Cards, List<JokerBrief> Jokers, int nCardPackType, int nCardPackCount);
		
		public delegate bool PktCardTradeSystem( CardPackBrief Created, List<long> DeleteCards);
		
		public delegate bool PktBuyPackage( int nShopId, List<PackageBrief> Briefs);
		
		public delegate bool PktGetShopBuyBriefs( List<ShopBuyBrief> ItemBriefs, List<ShopBuyBrief> CardBriefs);
		
		public delegate bool PktCardUpgrade( CardBrief Created, int nGradeJokerType, int nGradeJokerCount, List<long> DeleteCards);
		
		public delegate bool PktRSkillChange( CardBrief Updated, long nVictim, int nJokerType);
		
		public delegate bool PktStatUp( CardBrief Updated, long nVictim, int nJokerType, int nStat, int nPlus);
		
		public delegate bool PktCardExpUp( CardBrief Updated, int nExp, List<long> Cards, List<int> Jokers);
		
		public delegate bool PktBuyPackageRune( int nShopId, int nRune, List<PackageBrief> Briefs);
		
		public delegate bool PktPurchaseInAppProduct( string szOrderId, int nStatus);
		
		public delegate bool PktConsumeInAppProduct( string szOrderId, int nStatus);
		
		public delegate bool PktPaymentTransactionComplete( string szTransactionId, int nStatus);
		
		public delegate bool PktCheckPurchaseCondition( int nPayload, int nError);
		
		public delegate bool PktRequestGameUserLeague( GameUserLeagueBrief Brief);
		
		public delegate bool PktRequestLeagueUsers( List<LeagueUserBrief> Briefs);
		
		public delegate bool PktQuestNotice( QuestBrief Brief);
		
		public delegate bool PktQuestClear( int nQuestId);
		
		public delegate bool PktGetQuestReward( int nQuestId, int nGold, int nRune);
		
		public delegate bool PktGetQuestBookReward( int nBookId, int nRune);
		
		public delegate bool PktAutoMatching();
		
		public delegate bool PktCancelMatching();
		
		public delegate bool PktAutoMatchingComplete( long nMatchId);
		
		public delegate bool PktUpdateMatchingState( int nState, int nWaiting);
		
		public delegate bool PktNotifyBattleReady( int nGameId);
		
		public delegate bool PktUpdateBattleCardDeck();
		
		public delegate bool PktBroadCastBattleState( int nBattleIdx, int nState, int nDeltaTime);
		
		public delegate bool PktGetRecordData( PacketReadStream stream);
		
		/// <summary>
		/// Eight int parameters in the exact order command 311 reads them.
		/// </summary>
		public delegate bool PktGetBattleBrief( int nBattleIdx, int nState, int nDeltaTime, int nRedUserId, int nBlueUserId, int nWinner1, int nWinner2, int nWinner3);
		
		public delegate bool PktGetBattleResult( int nWinner);
		
		public delegate bool PktGetBattleCardDeck( CardDeckBrief CardDeck);
		
		public delegate bool PktBattleOut();
		
		public delegate bool PktUpdateBattleReward( int nLeagueType, int nRating, int nExp);
		
		/// <summary>
		/// Three lists of the same type, told apart only by position.
		/// </summary>
		public delegate bool PktRequestWantedDungeon( int nFloorRating, List<CardSimpleBrief> DungeonCards1, List<CardSimpleBrief> DungeonCards2, List<CardSimpleBrief> DungeonCards3);
		
		public delegate bool PktOpenWantedDungeonFloor( int nDungeonIdx, int nFloorIdx);
		
		public delegate bool PktCloseWantedDungeonFloor();
		
		public delegate bool PktWantedDungeonBattle( PacketReadStream stream);
		
		public delegate bool PktWantedDungeonBattleEnd( bool bClearQuest);
		
		public delegate bool PktRequestWantedDungeonReward( int nGold, int nRune);
		
		public delegate bool PktRequestWantedQuestReward( int nGold, int nRune);
		
		public delegate bool PktUpdateWantedCardDeck();
		
		public delegate bool PktGetTutorialState( string szState);
		
		public delegate bool PktUpdateTutorialState();
		
		public delegate bool PktTutorialBuyPack( int nType, int nGold, List<CardBrief> Cards);
		
		public delegate bool PktRequestFriendList( List<GameUserBrief> Briefs);
		
		public delegate bool PktAddFriend( GameUserBrief Brief);
		
		public delegate bool PktEventUseCoupon( int nCouponType, int nRetCode, int nGold, int nRune, int nPremiumTicket, List<CardPackBrief> CardPacks);
		
		public delegate bool PktRequestEventReview( bool bReview);
		
		public delegate bool PktEventReview( int nGold, int nRune, int nPremiumTicket);
		
		public delegate bool PktAttendanceReward( int nAttendanceSheet, int nAttendanceCount);
		
		public delegate bool PktSystemMessage( string szMessage);
		
		public delegate bool PktDummy();
		
		public delegate bool PktLimitedPvEOpenMode( LimitedModeBrief Brief, int nRune);
		
		public delegate bool PktLimitedPvECloseMode();
		
		public delegate bool PktLimitedPvEGetModeBrief( LimitedModeBrief Brief);
		
		public delegate bool PktLimitedPvEGetModeReward( int nGold, List<CardPackBrief> CardPacks);
		
		public delegate bool PktLimitedPvEGetRacePack( List<LimitedModeRacePackBrief> RacePacks);
		
		public delegate bool PktLimitedPvEGiveUp();
		
		public delegate bool PktLimitedPvECardPackOpen( List<CardBrief> Cards);
		
		public delegate bool PktLimitedPvESetCardDeck( LimitedModeCardDeckBrief Brief);
		
		public delegate bool PktLimitedPvEUpdateCardDeck( LimitedModeCardDeckBrief Brief);
		
		public delegate bool PktLimitedPvECardSkillLevelUp( long nGid, int nSkillKind);
		
		public delegate bool PktLimitedPvECardSkillReset( long nGid);
		
		public delegate bool PktLimitedPvECardFilter( int nType, List<int> Filters);
		
		public delegate bool PktLimitedPvEOpenDungeonFloor( CardDeckSimpleBrief DeckBrief, List<CardSlimBrief> DungeonCards);
		
		public delegate bool PktLimitedPvECloseDungeonFloor();
		
		public delegate bool PktLimitedPvEDungeonBattle( PacketReadStream stream);
		
		public delegate bool PktLimitedPvERequestCardDeck( LimitedModeCardDeckBrief CardDeck);
		
		public delegate bool PktLimitedPvERequestCardList( int nNextPage, List<CardBrief> Cards);
		
		public delegate bool PktLimitedPvERequestBestFloor( int nFloor);
		
		public delegate bool PktNoticeGetMessage();
		
		public delegate bool PktNoticeProcessMessage( MessageBrief Messages);
		
		public delegate bool PktNoticeProcessCardMessage( MessageBrief Messages, CardBrief Card);
		
		/// <summary>
		/// Each handler field starts as a lambda that ignores its arguments and returns true, so
		/// Parse can call any field without checking for null. If a field is set to null, calling
		/// it throws NullReferenceException inside the block's try. OnParseException then receives
		/// that exception.
		/// </summary>
		public PktInitSession OnPktInitSession = (nServerVersion, nAccessToken) => { return true; };
		
		public PktOpenGame OnPktOpenGame = (Brief) => { return true; };
		
		public PktCreateGame OnPktCreateGame = (szGameGuid, Brief) => { return true; };
		
		public PktIsValidGame OnPktIsValidGame = (bValid) => { return true; };
		
		public PktInitLeagueUser OnPktInitLeagueUser = (nRating, nMatchId, nLeagueType) => { return true; };
		
		public PktError OnPktError = (nCommand, nErrorCode) => { return true; };
		
		public PktUpdateNotice OnPktUpdateNotice = (nType) => { return true; };
		
		public PktInitTicketRegen OnPktInitTicketRegen = (nRegen, nIncrease, nTotal) => { return true; };
		
		public PktTicketRegen OnPktTicketRegen = (nSeq, nGlobalTick, nRegen, nIncrease, nTotal, nRemainTime) => { return true; };
		
		public PktNoticeBan OnPktNoticeBan = (nBanTick) => { return true; };
		
		public PktNoticeExit OnPktNoticeExit = (nType, szMessage) => { return true; };
		
		public PktNoticeExpiredCardLevel11 OnPktNoticeExpiredCardLevel11 = (listExpiredGids) => { return true; };
		
		public PktNoticeLimitedPvE OnPktNoticeLimitedPvE = (Brief) => { return true; };
		
		public PktRequestGameUser OnPktRequestGameUser = (Brief, Property, Expiration, nServerDateTick, nInventoryMax, bIsBattle, OpenFlag) => { return true; };
		
		public PktRequestCardList OnPktRequestCardList = (nNextPage, listCard) => { return true; };
		
		public PktRequestCardDeckList OnPktRequestCardDeckList = (nCurrentDeckId, listCardDeck, nNextPage) => { return true; };
		
		public PktRequestDungeonClear OnPktRequestDungeonClear = (listBrief) => { return true; };
		
		public PktRequestQuestList OnPktRequestQuestList = (nBookId, nState, listBrief) => { return true; };
		
		public PktRequestJokerList OnPktRequestJokerList = (listJoker) => { return true; };
		
		public PktRequestWantedClear OnPktRequestWantedClear = (nInitRating, Brief) => { return true; };
		
		public PktRequestConfig OnPktRequestConfig = (Brief) => { return true; };
		
		public PktUpdateConfig OnPktUpdateConfig = () => { return true; };
		
		public PktRefreshEnableCardLevel11 OnPktRefreshEnableCardLevel11 = (listExpiredGids) => { return true; };
		
		public PktOpenDungeonFloor OnPktOpenDungeonFloor = (nDungeonId, nFloor, nNormalTicket, nPremiumTicket) => { return true; };
		
		public PktCloseDungeonFloor OnPktCloseDungeonFloor = () => { return true; };
		
		/// <summary>
		/// The default ignores the stream it is handed. Reading nothing from it is harmless because
		/// Parse advances by eCmd.Length regardless.
		/// </summary>
		public PktDungeonBattle OnPktDungeonBattle = (stream) => { return true; };
		
		public PktRequestDungeonReward OnPktRequestDungeonReward = (nGold, nItemId, nItemParameter, nNormalTicket) => { return true; };
		
		public PktEquipRewardItem OnPktEquipRewardItem = (nCardGid, nItemId, nItemParameter, nItemSlotNumber) => { return true; };
		
		public PktRetryDungeonFloor OnPktRetryDungeonFloor = (nDungeonId, nFloor, nNormalTicket, nPremiumTicket) => { return true; };
		
		public PktUpdateDungeonCardDeck OnPktUpdateDungeonCardDeck = () => { return true; };
		
		public PktRequestDungeonRewardOfChallenge OnPktRequestDungeonRewardOfChallenge = (nNormalTicket) => { return true; };
		
		public PktCardExpNotice OnPktCardExpNotice = (listCard) => { return true; };
		
		public PktLimitedDungeonCardPack OnPktLimitedDungeonCardPack = (nCardPackType, nCardPackCnt, nDungeonId) => { return true; };
		
		public PktUpdateCardDeck OnPktUpdateCardDeck = (CardDeck) => { return true; };
		
		public PktCardSkillLevelUp OnPktCardSkillLevelUp = (nGid, nSkillKind) => { return true; };
		
		public PktCardSkillReset OnPktCardSkillReset = (nGid, nGold) => { return true; };
		
		public PktSetCurrentCardDeck OnPktSetCurrentCardDeck = (nCurrentCardDeckId) => { return true; };
		
		public PktUpdateCardDeckName OnPktUpdateCardDeckName = (nCardDeckId, szName) => { return true; };
		
		public PktRequestCardPackList OnPktRequestCardPackList = (listCardPack) => { return true; };
		
		public PktBuyCardPack OnPktBuyCardPack = (nShopId, nRune, nGold, listCard) => { return true; };
		
		public PktBuyJoker OnPktBuyJoker = (nShopId, nRune, nGold, listJoker) => { return true; };
		
		public PktBuyItem OnPktBuyItem = (nShopId, nRune) => { return true; };
		
		public PktBuyDeckCase OnPktBuyDeckCase = (DeckBrief, nRune) => { return true; };
		
		public PktExtendInventory OnPktExtendInventory = (nRune, nInventoryMax) => { return true; };
		
		public PktSellCard OnPktSellCard = (nGold, listCardIds) => { return true; };
		
		public PktBuyCardExpBoost OnPktBuyCardExpBoost = (nRune, nCardId) => { return true; };
		
		public PktBuyCardLevel11 OnPktBuyCardLevel11 = (nRune, nCardId, nShopId, nPeriod, nServerDateTick) => { return true; };
		
		public PktBuyCardItemSlot OnPktBuyCardItemSlot = (nRune, nCardId, nShopId, nItemSlotExpansionCount) => { return true; };
		
		public PktChangeEquipItem OnPktChangeEquipItem = (nCardId, nItemSlotNumber) => { return true; };
		
		public PktOpenCardPack OnPktOpenCardPack = (nShopId, listCard, listJoker, nCardPackType, nCardPackCount) => { return true; };
		
		public PktCardTradeSystem OnPktCardTradeSystem = (Created, DeleteCards) => { return true; };
		
		public PktBuyPackage OnPktBuyPackage = (nShopId, listBriefs) => { return true; };
		
		public PktGetShopBuyBriefs OnPktGetShopBuyBriefs = (ItemBriefs, CardBriefs) => { return true; };
		
		public PktCardUpgrade OnPktCardUpgrade = (Created, nGradeJokerType, nGradeJokerCount, DeleteCards) => { return true; };
		
		public PktRSkillChange OnPktRSkillChange = (Updated, nVictim, nJokerType) => { return true; };
		
		public PktStatUp OnPktStatUp = (Updated, nVictim, nJokerType, nStat, nPlus) => { return true; };
		
		public PktCardExpUp OnPktCardExpUp = (Updated, nExp, listCardIds, listJokerIds) => { return true; };
		
		public PktBuyPackageRune OnPktBuyPackageRune = (nShopId, nRune, listBriefs) => { return true; };
		
		public PktPurchaseInAppProduct OnPktPurchaseInAppProduct = (szOrderId, nStatus) => { return true; };
		
		public PktConsumeInAppProduct OnPktConsumeInAppProduct = (szOrderId, nStatus) => { return true; };
		
		public PktPaymentTransactionComplete OnPktPaymentTransactionComplete = (szTransactionId, nStatus) => { return true; };
		
		public PktCheckPurchaseCondition OnPktCheckPurchaseCondition = (nPayload, nError) => { return true; };
		
		public PktRequestGameUserLeague OnPktRequestGameUserLeague = (Brief) => { return true; };
		
		public PktRequestLeagueUsers OnPktRequestLeagueUsers = (listBrief) => { return true; };
		
		public PktQuestNotice OnPktQuestNotice = (Brief) => { return true; };
		
		public PktQuestClear OnPktQuestClear = (nQuestId) => { return true; };
		
		public PktGetQuestReward OnPktGetQuestReward = (nQuestId, nGold, nRune) => { return true; };
		
		public PktGetQuestBookReward OnPktGetQuestBookReward = (nBookId, nRune) => { return true; };
		
		public PktAutoMatching OnPktAutoMatching = () => { return true; };
		
		public PktCancelMatching OnPktCancelMatching = () => { return true; };
		
		public PktAutoMatchingComplete OnPktAutoMatchingComplete = (nMatchId) => { return true; };
		
		public PktUpdateMatchingState OnPktUpdateMatchingState = (nState, nWaiting) => { return true; };
		
		public PktNotifyBattleReady OnPktNotifyBattleReady = (nGameId) => { return true; };
		
		public PktUpdateBattleCardDeck OnPktUpdateBattleCardDeck = () => { return true; };
		
		public PktBroadCastBattleState OnPktBroadCastBattleState = (nBattleIdx, nState, nDeltaTime) => { return true; };
		
		/// <summary>
		/// Another stream handler whose default reads nothing from the stream.
		/// </summary>
		public PktGetRecordData OnPktGetRecordData = (stream) => { return true; };
		
		public PktGetBattleBrief OnPktGetBattleBrief = (nBattleIdx, nState, nDeltaTime, nRedUserId, nBlueUserId, nWinner1, nWinner2, nWinner3) => { return true; };
		
		public PktGetBattleResult OnPktGetBattleResult = (nWinner) => { return true; };
		
		public PktGetBattleCardDeck OnPktGetBattleCardDeck = (CardDeck) => { return true; };
		
		public PktBattleOut OnPktBattleOut = () => { return true; };
		
		public PktUpdateBattleReward OnPktUpdateBattleReward = (LeagueType, nRating, nExp) => { return true; };
		
		public PktRequestWantedDungeon OnPktRequestWantedDungeon = (nFloorRating, DungeonCards1, DungeonCards2, DungeonCards3) => { return true; };
		
		public PktOpenWantedDungeonFloor OnPktOpenWantedDungeonFloor = (nDungeonIdx, nFloorIdx) => { return true; };
		
		public PktCloseWantedDungeonFloor OnPktCloseWantedDungeonFloor = () => { return true; };
		
		/// <summary>
		/// Default for command 353; like the other stream defaults, it leaves the body unread.
		/// </summary>
		public PktWantedDungeonBattle OnPktWantedDungeonBattle = (stream) => { return true; };
		
		public PktWantedDungeonBattleEnd OnPktWantedDungeonBattleEnd = (bClearQuest) => { return true; };
		
		public PktRequestWantedDungeonReward OnPktRequestWantedDungeonReward = (nGold, nRune) => { return true; };
		
		public PktRequestWantedQuestReward OnPktRequestWantedQuestReward = (nGold, nRune) => { return true; };
		
		public PktUpdateWantedCardDeck OnPktUpdateWantedCardDeck = () => { return true; };
		
		public PktGetTutorialState OnPktGetTutorialState = (szState) => { return true; };
		
		public PktUpdateTutorialState OnPktUpdateTutorialState = () => { return true; };
		
		public PktTutorialBuyPack OnPktTutorialBuyPack = (nType, nGold, Cards) => { return true; };
		
		public PktRequestFriendList OnPktRequestFriendList = (Briefs) => { return true; };
		
		public PktAddFriend OnPktAddFriend = (Brief) => { return true; };
		
		public PktEventUseCoupon OnPktEventUseCoupon = (nCouponType, nRetCode, nGold, nRune, nPremiumTicket, CardPacks) => { return true; };
		
		public PktRequestEventReview OnPktRequestEventReview = (bReview) => { return true; };
		
		public PktEventReview OnPktEventReview = (nGold, nRune, nPremiumTicket) => { return true; };
		
		public PktAttendanceReward OnPktAttendanceReward = (nAttendanceSheet, nAttendanceCount) => { return true; };
		
		public PktSystemMessage OnPktSystemMessage = (szMessage) => { return true; };
		
		public PktDummy OnPktDummy = () => { return true; };
		
		public PktLimitedPvEOpenMode OnPktLimitedPvEOpenMode = (Brief, nRune) => { return true; };
		
		public PktLimitedPvECloseMode OnPktLimitedPvECloseMode = () => { return true; };
		
		public PktLimitedPvEGetModeBrief OnPktLimitedPvEGetModeBrief = (Brief) => { return true; };
		
		public PktLimitedPvEGetModeReward OnPktLimitedPvEGetModeReward = (nGold, CardPacks) => { return true; };
		
		public PktLimitedPvEGetRacePack OnPktLimitedPvEGetRacePack = (RacePacks) => { return true; };
		
		public PktLimitedPvEGiveUp OnPktLimitedPvEGiveUp = () => { return true; };
		
		public PktLimitedPvECardPackOpen OnPktLimitedPvECardPackOpen = (Cards) => { return true; };
		
		public PktLimitedPvESetCardDeck OnPktLimitedPvESetCardDeck = (Brief) => { return true; };
		
		public PktLimitedPvEUpdateCardDeck OnPktLimitedPvEUpdateCardDeck = (Brief) => { return true; };
		
		public PktLimitedPvECardSkillLevelUp OnPktLimitedPvECardSkillLevelUp = (nGid, nSkillKind) => { return true; };
		
		public PktLimitedPvECardSkillReset OnPktLimitedPvECardSkillReset = (nGid) => { return true; };
		
		public PktLimitedPvECardFilter OnPktLimitedPvECardFilter = (nType, Filters) => { return true; };
		
		public PktLimitedPvEOpenDungeonFloor OnPktLimitedPvEOpenDungeonFloor = (DeckBrief, DungeonCards) => { return true; };
		
		public PktLimitedPvECloseDungeonFloor OnPktLimitedPvECloseDungeonFloor = () => { return true; };
		
		/// <summary>
		/// Default for command 3032, the last of the four stream-taking handlers.
		/// </summary>
		public PktLimitedPvEDungeonBattle OnPktLimitedPvEDungeonBattle = (stream) => { return true; };
		
		public PktLimitedPvERequestCardDeck OnPktLimitedPvERequestCardDeck = (CardDeck) => { return true; };
		
		public PktLimitedPvERequestCardList OnPktLimitedPvERequestCardList = (nNextPage, Cards) => { return true; };
		
		public PktLimitedPvERequestBestFloor OnPktLimitedPvERequestBestFloor = (nFloor) => { return true; };
		
		public PktNoticeGetMessage OnPktNoticeGetMessage = () => { return true; };
		
		public PktNoticeProcessMessage OnPktNoticeProcessMessage = (Messages) => { return true; };
		
		public PktNoticeProcessCardMessage OnPktNoticeProcessCardMessage = (Messages, Card) => { return true; };
		
		/// <summary>
		/// Receives every exception caught inside a command block. The default discards it, so a
		/// packet that fails to decode is skipped with no sign unless a handler is assigned. An
		/// exception thrown from this handler is raised inside a catch, so it leaves Parse.
		/// </summary>
		public delegate void ParseExceptionHandler( Exception exception);
		public ParseExceptionHandler OnParseException = (exception) => {return; };
		
		/// <summary>
		/// Called with whatever eCmd.GetBytes() returns, once for each opened packet and before any
		/// field is decoded.
		/// </summary>
		public delegate void DelegateRecvPacket( byte[] bytes);
		public DelegateRecvPacket OnRecvPacket = (bytes) => { return; };

		/// <summary>
		/// Called with the command number before decoding. It runs for commands that have no block
		/// as well.
		/// </summary>
		public delegate void DelegateRecvCommand( int command);
		public DelegateRecvCommand OnRecvCommand = (command) => { return; };

		/// <summary>
		/// OnParseBegin and OnParseEnd share this single delegate type. Parse calls both with the
		/// same command number around each packet's block.
		/// </summary>
		public delegate void DelegateParseNotice( int command);
		public DelegateParseNotice OnParseBegin = (command) => { return; };
		public DelegateParseNotice OnParseEnd = (command) => { return; };
	}
}
