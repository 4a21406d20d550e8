/*
 * Serializes outgoing protocol messages and hands each one to a replaceable transport, with one
 * public method per numeric command id. Every SendPkt method runs the same sequence:
 * ConfirmSendCommand is asked about the id, a PacketWriteStream is opened with that id and a
 * number from GetPacketSequence, the arguments are written in a fixed order, and the closed byte
 * array goes to Send. Only when Send returns true do OnSendCommand and then OnSendPacket run and
 * the method return true. The five delegate fields are the only shared state and default to
 * no-ops. Several methods clip strings or lists to fixed caps before writing them.
 */
using System;

namespace Protocol.RPGM2ClientPackets
{
    public class Sender
    {
        /// <summary>
        /// Supplies the number passed to PacketOpen for each packet. It is called exactly once per
        /// packet, after ConfirmSendCommand has approved the id and before any argument is written.
        /// A refused command therefore never draws a number, but a packet whose Send later fails
        /// has already drawn one.
        /// </summary>
        public delegate uint DelegateGetPacketSequence();
        /// <summary>
        /// The default returns 0, so every packet is opened with sequence 0 until the owner assigns
        /// a real source to this field.
        /// </summary>
        public DelegateGetPacketSequence GetPacketSequence = delegate() {return 0; };
 
        /// <summary>
        /// Transport hook that receives the finished packet bytes and returns true when they were
        /// handed off. A false result makes the calling SendPkt method return false and skip both
        /// notification hooks.
        /// </summary>
        public delegate bool DelegateSend(byte[] buffer);
        /// <summary>
        /// The default discards the bytes yet reports success. With no transport assigned, every
        /// send still fires OnSendCommand and OnSendPacket and returns true.
        /// </summary>
        public DelegateSend Send = delegate(byte[] a) { return true; }; 
 
        /// <summary>
        /// Gate consulted first with the numeric command id. Returning false aborts before a stream
        /// is created, before GetPacketSequence is called and before anything reaches Send.
        /// </summary>
        public delegate bool DelegateConfirmSendCommand(int command);
        /// <summary>
        /// The default approves every command id, so nothing is filtered until the owner replaces
        /// it.
        /// </summary>
        public DelegateConfirmSendCommand ConfirmSendCommand = delegate(int a) { return true; }; 
 
        /// <summary>
        /// Post-send hook that receives the same array that was passed to Send. It runs only after
        /// Send returned true, and always after OnSendCommand.
        /// </summary>
        public delegate void DelegateSendPacket(byte[] bytes);
        /// <summary>
        /// The default ignores the packet.
        /// </summary>
        public DelegateSendPacket OnSendPacket = delegate(byte[] a) { return; }; 
 
        /// <summary>
        /// Post-send hook that receives the id of a packet that was sent successfully. It runs
        /// before OnSendPacket, so observers of the id see it before observers of the raw bytes.
        /// </summary>
        public delegate void DelegateSendCommand(int command);
        /// <summary>
        /// The default does nothing.
        /// </summary>
        public DelegateSendCommand OnSendCommand = delegate(int a) { return; };

        /// <summary>
        /// Command 1 writes two ints: nServerVersion first, then nAccessToken. The steps below form
        /// the pattern every other method in this class repeats with its own id and fields.
        /// </summary>
        public bool SendPktInitSession(int nServerVersion, int nAccessToken)
        {
            // The check comes before the stream exists, so a refusal allocates nothing and leaves
            // the sequence source untouched.
            if (ConfirmSendCommand(1) == false) return false;
 
            // Each call builds a fresh stream, so packets share no buffer. The delegates are the
            // only state reused across calls.
            var stream = new PacketWriteStream();

            // PacketOpen receives the command id and the current sequence value. This id must stay
            // equal to the ones given to ConfirmSendCommand and OnSendCommand in the same method,
            // or observers and the gate see a different command than the one sent.
            stream.PacketOpen(1, GetPacketSequence());
            // The payload layout is exactly the order of these Write calls. A reader has to
            // consume the fields in the same order, so reordering or inserting writes changes the
            // wire format for this command.
            stream.Write(nServerVersion);
            stream.Write(nAccessToken);

            // PacketClose yields the array that is both sent and later given to OnSendPacket. The
            // same instance reaches both hooks.
            var bytes = stream.PacketClose();
            // Both notifications depend on this result. A false from Send returns false with
            // neither hook called.
            if (Send(bytes) == true)
            {
                // The id is reported before the bytes, so OnSendCommand observers always run
                // first.
                OnSendCommand(1);
                OnSendPacket(bytes);
                return true;
            }

            // Reached only when Send reported failure. The sequence number was already drawn for
            // this attempt, and nothing is retried.
            return false;
        }

        /// <summary>
        /// Command 2 carries a single GameUserBrief, serialized by the stream's Write overload for
        /// that type.
        /// </summary>
        public bool SendPktOpenGame(GameUserBrief Brief)
        {
            if (ConfirmSendCommand(2) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(2, GetPacketSequence());
            stream.Write(Brief);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(2);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 3 writes a game identifier string followed by a GameUserBrief.
        /// </summary>
        public bool SendPktCreateGame(string szGameGuid, GameUserBrief Brief)
        {
            if (ConfirmSendCommand(3) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(3, GetPacketSequence());
// Identifiers longer than 37 characters keep only their first 37: a 40-character value loses its
// last 3, while 37 or fewer pass unchanged. Remove returns a new string, so the caller's variable
// is unaffected. A null szGameGuid throws here, after the sequence number has been drawn and
// before anything is sent.
if (37 < szGameGuid.Length) szGameGuid = szGameGuid.Remove(37); 
            stream.Write(szGameGuid);
            stream.Write(Brief);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(3);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 4 carries one bool flag and nothing else.
        /// </summary>
        public bool SendPktIsValidGame(bool bValid)
        {
            if (ConfirmSendCommand(4) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(4, GetPacketSequence());
            stream.Write(bValid);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(4);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 5 writes an int rating, a long match id and an int league type, in that order.
        /// The middle field goes through the long overload, so the three fields are not all the
        /// same width.
        /// </summary>
        public bool SendPktInitLeagueUser(int nRating, long nMatchId, int nLeagueType)
        {
            if (ConfirmSendCommand(5) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(5, GetPacketSequence());
            stream.Write(nRating);
            stream.Write(nMatchId);
            stream.Write(nLeagueType);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(5);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 9 writes two shorts. Its own id in PacketOpen is always 9, independent of
        /// whatever command value is placed in the nCommand payload field.
        /// </summary>
        public bool SendPktError(short nCommand, short nErrorCode)
        {
            if (ConfirmSendCommand(9) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(9, GetPacketSequence());
            stream.Write(nCommand);
            stream.Write(nErrorCode);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(9);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 10 carries a single int type.
        /// </summary>
        public bool SendPktUpdateNotice(int nType)
        {
            if (ConfirmSendCommand(10) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(10, GetPacketSequence());
            stream.Write(nType);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(10);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 11 writes three ints in order: nRegen, nIncrease, nTotal. Command 12 repeats
        /// these three inside a larger layout.
        /// </summary>
        public bool SendPktInitTicketRegen(int nRegen, int nIncrease, int nTotal)
        {
            if (ConfirmSendCommand(11) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(11, GetPacketSequence());
            stream.Write(nRegen);
            stream.Write(nIncrease);
            stream.Write(nTotal);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(11);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 12 writes a uint nSeq, a long tick and four ints. nSeq is ordinary payload,
        /// separate from the value GetPacketSequence supplies to PacketOpen.
        /// </summary>
        public bool SendPktTicketRegen(uint nSeq, long nGlobalTick, int nRegen, int nIncrease, int nTotal, int nRemainTime)
        {
            if (ConfirmSendCommand(12) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(12, GetPacketSequence());
            stream.Write(nSeq);
            stream.Write(nGlobalTick);
            stream.Write(nRegen);
            stream.Write(nIncrease);
            stream.Write(nTotal);
            stream.Write(nRemainTime);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(12);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 14 carries one long tick value.
        /// </summary>
        public bool SendPktNoticeBan(long nBanTick)
        {
            if (ConfirmSendCommand(14) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(14, GetPacketSequence());
            stream.Write(nBanTick);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(14);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 15 writes an int type followed by a message string.
        /// </summary>
        public bool SendPktNoticeExit(int nType, string szMessage)
        {
            if (ConfirmSendCommand(15) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(15, GetPacketSequence());
// Messages over 128 characters are cut to their first 128; for example, a 150-character message is
// sent as characters 0 to 127. The cut happens before either field is written, so the type still
// precedes the text on the wire.
if (128 < szMessage.Length) szMessage = szMessage.Remove(128); 
            stream.Write(nType);
            stream.Write(szMessage);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(15);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 16 carries only a list of long ids, capped at 200.
        /// </summary>
        public bool SendPktNoticeExpiredCardLevel11(System.Collections.Generic.List<long> Gids)
        {
            if (ConfirmSendCommand(16) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(16, GetPacketSequence());
// Clips the caller's list in place. With 230 ids, RemoveRange(200, 30) drops the last 30, and the
// caller's list stays at 200 entries after the call, whether or not Send succeeds.
if (200 < Gids.Count) Gids.RemoveRange(200, Gids.Count - 200);
            stream.Write(Gids);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(16);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 18 carries one LimitedModeBrief. Commands 3000 and 3002 write the same type.
        /// </summary>
        public bool SendPktNoticeLimitedPvE(LimitedModeBrief Brief)
        {
            if (ConfirmSendCommand(18) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(18, GetPacketSequence());
            stream.Write(Brief);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(18);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 20 has the largest fixed-shape payload here. It writes three user structures, a
        /// long server tick, an int inventory cap, a bool and an open-flag structure, strictly in
        /// parameter order.
        /// </summary>
        public bool SendPktRequestGameUser(GameUserBrief Brief, GameUserProperty Property, GameUserExpiration Expiration, long nServerDateTick, int nInventoryMax, bool bIsBattle, GameUserOpenFlag OpenFlag)
        {
            if (ConfirmSendCommand(20) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(20, GetPacketSequence());
            stream.Write(Brief);
            stream.Write(Property);
            stream.Write(Expiration);
            stream.Write(nServerDateTick);
            stream.Write(nInventoryMax);
            stream.Write(bIsBattle);
            stream.Write(OpenFlag);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(20);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 21 writes the next page number, then a card list capped at 25.
        /// </summary>
        public bool SendPktRequestCardList(int nNextPage, System.Collections.Generic.List<CardBrief> Cards)
        {
            if (ConfirmSendCommand(21) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(21, GetPacketSequence());
// Extras are removed from the caller's own list: 30 cards become 25 via RemoveRange(25, 5). The
// paging int is written first regardless of the list's size, and an empty list is written as is.
if (25 < Cards.Count) Cards.RemoveRange(25, Cards.Count - 25);
            stream.Write(nNextPage);
            stream.Write(Cards);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(21);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 22 writes the current deck id, the deck list, and then the next page number.
        /// Unlike command 21, the page number follows the list.
        /// </summary>
        public bool SendPktRequestCardDeckList(int nCurrentDeckId, System.Collections.Generic.List<CardDeckBrief> CardDecks, int nNextPage)
        {
            if (ConfirmSendCommand(22) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(22, GetPacketSequence());
// Caps decks at 32 by removing from the passed list: 33 decks lose their last entry. Lists of 32
// or fewer are untouched.
if (32 < CardDecks.Count) CardDecks.RemoveRange(32, CardDecks.Count - 32);
            stream.Write(nCurrentDeckId);
            stream.Write(CardDecks);
            stream.Write(nNextPage);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(22);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 23 carries only a list of dungeon-clear entries, capped at 32.
        /// </summary>
        public bool SendPktRequestDungeonClear(System.Collections.Generic.List<DungeonClearBrief> Briefs)
        {
            if (ConfirmSendCommand(23) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(23, GetPacketSequence());
// Applies the same in-place 32-entry cap as the other list commands. An empty list is left alone
// and still written.
if (32 < Briefs.Count) Briefs.RemoveRange(32, Briefs.Count - 32);
            stream.Write(Briefs);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(23);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 24 writes a book id, a state and then at most 32 quest entries.
        /// </summary>
        public bool SendPktRequestQuestList(int nBookId, int nState, System.Collections.Generic.List<QuestBrief> Briefs)
        {
            if (ConfirmSendCommand(24) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(24, GetPacketSequence());
// The trim runs before any field of this command is written, so the two ints precede a list of at
// most 32.
if (32 < Briefs.Count) Briefs.RemoveRange(32, Briefs.Count - 32);
            stream.Write(nBookId);
            stream.Write(nState);
            stream.Write(Briefs);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(24);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 25 carries a joker list capped at 32.
        /// </summary>
        public bool SendPktRequestJokerList(System.Collections.Generic.List<JokerBrief> Jokers)
        {
            if (ConfirmSendCommand(25) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(25, GetPacketSequence());
// The trim is in place, so a caller that reuses this list afterwards sees at most 32 items.
if (32 < Jokers.Count) Jokers.RemoveRange(32, Jokers.Count - 32);
            stream.Write(Jokers);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(25);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 26 writes an int rating followed by a WantedBrief.
        /// </summary>
        public bool SendPktRequestWantedClear(int nInitRating, WantedBrief Brief)
        {
            if (ConfirmSendCommand(26) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(26, GetPacketSequence());
            stream.Write(nInitRating);
            stream.Write(Brief);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(26);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 27 carries one ConfigBrief.
        /// </summary>
        public bool SendPktRequestConfig(ConfigBrief Brief)
        {
            if (ConfirmSendCommand(27) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(27, GetPacketSequence());
            stream.Write(Brief);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(27);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 28 has no payload fields. The packet holds only what PacketOpen and PacketClose
        /// produce from the id and sequence.
        /// </summary>
        public bool SendPktUpdateConfig()
        {
            if (ConfirmSendCommand(28) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(28, GetPacketSequence());

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(28);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 29 carries a list of long ids with the same 200 cap as command 16.
        /// </summary>
        public bool SendPktRefreshEnableCardLevel11(System.Collections.Generic.List<long> ExpiredGids)
        {
            if (ConfirmSendCommand(29) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(29, GetPacketSequence());
// For 201 ids, RemoveRange(200, 1) removes the final id from the caller's list before it is
// written.
if (200 < ExpiredGids.Count) ExpiredGids.RemoveRange(200, ExpiredGids.Count - 200);
            stream.Write(ExpiredGids);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(29);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 30 writes four ints: dungeon id, floor, normal ticket and premium ticket.
        /// Command 35 uses the identical layout.
        /// </summary>
        public bool SendPktOpenDungeonFloor(int nDungeonId, int nFloor, int nNormalTicket, int nPremiumTicket)
        {
            if (ConfirmSendCommand(30) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(30, GetPacketSequence());
            stream.Write(nDungeonId);
            stream.Write(nFloor);
            stream.Write(nNormalTicket);
            stream.Write(nPremiumTicket);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(30);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 31 has no payload fields.
        /// </summary>
        public bool SendPktCloseDungeonFloor()
        {
            if (ConfirmSendCommand(31) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(31, GetPacketSequence());

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(31);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 33 writes four ints: gold, item id, item parameter and normal ticket.
        /// </summary>
        public bool SendPktRequestDungeonReward(int nGold, int nItemId, int nItemParameter, int nNormalTicket)
        {
            if (ConfirmSendCommand(33) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(33, GetPacketSequence());
            stream.Write(nGold);
            stream.Write(nItemId);
            stream.Write(nItemParameter);
            stream.Write(nNormalTicket);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(33);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 34 writes a long card id, then three ints for item id, parameter and slot
        /// number.
        /// </summary>
        public bool SendPktEquipRewardItem(long nCardGid, int nItemId, int nItemParameter, int nItemSlotNumber)
        {
            if (ConfirmSendCommand(34) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(34, GetPacketSequence());
            stream.Write(nCardGid);
            stream.Write(nItemId);
            stream.Write(nItemParameter);
            stream.Write(nItemSlotNumber);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(34);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 35 shares command 30's four-int layout but is opened with its own id, so a
        /// reader tells them apart only by that id.
        /// </summary>
        public bool SendPktRetryDungeonFloor(int nDungeonId, int nFloor, int nNormalTicket, int nPremiumTicket)
        {
            if (ConfirmSendCommand(35) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(35, GetPacketSequence());
            stream.Write(nDungeonId);
            stream.Write(nFloor);
            stream.Write(nNormalTicket);
            stream.Write(nPremiumTicket);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(35);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 36 has no payload fields.
        /// </summary>
        public bool SendPktUpdateDungeonCardDeck()
        {
            if (ConfirmSendCommand(36) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(36, GetPacketSequence());

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(36);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 37 carries a single int ticket count.
        /// </summary>
        public bool SendPktRequestDungeonRewardOfChallenge(int nNormalTicket)
        {
            if (ConfirmSendCommand(37) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(37, GetPacketSequence());
            stream.Write(nNormalTicket);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(37);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 38 carries a card list capped at 8.
        /// </summary>
        public bool SendPktCardExpNotice(System.Collections.Generic.List<CardBrief> Cards)
        {
            if (ConfirmSendCommand(38) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(38, GetPacketSequence());
// With 12 cards, RemoveRange(8, 4) removes the last 4 from the caller's list. Only the first 8 are
// written.
if (8 < Cards.Count) Cards.RemoveRange(8, Cards.Count - 8);
            stream.Write(Cards);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(38);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 39 writes three ints: pack type, pack count and dungeon id.
        /// </summary>
        public bool SendPktLimitedDungeonCardPack(int nCardPackType, int nCardPackCnt, int nDungeonId)
        {
            if (ConfirmSendCommand(39) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(39, GetPacketSequence());
            stream.Write(nCardPackType);
            stream.Write(nCardPackCnt);
            stream.Write(nDungeonId);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(39);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 40 carries one CardDeckBrief.
        /// </summary>
        public bool SendPktUpdateCardDeck(CardDeckBrief CardDeck)
        {
            if (ConfirmSendCommand(40) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(40, GetPacketSequence());
            stream.Write(CardDeck);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(40);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 41 writes a long id and an int skill kind. Command 3022 uses the same layout
        /// under another id.
        /// </summary>
        public bool SendPktCardSkillLevelUp(long nGid, int nSkillKind)
        {
            if (ConfirmSendCommand(41) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(41, GetPacketSequence());
            stream.Write(nGid);
            stream.Write(nSkillKind);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(41);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 42 writes a long id and an int gold amount. Command 3023 sends the id without
        /// the gold field.
        /// </summary>
        public bool SendPktCardSkillReset(long nGid, int nGold)
        {
            if (ConfirmSendCommand(42) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(42, GetPacketSequence());
            stream.Write(nGid);
            stream.Write(nGold);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(42);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 43 carries a single int deck id.
        /// </summary>
        public bool SendPktSetCurrentCardDeck(int nCurrentCardDeckId)
        {
            if (ConfirmSendCommand(43) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(43, GetPacketSequence());
            stream.Write(nCurrentCardDeckId);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(43);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 44 writes a deck id, then a name string capped at 37 characters.
        /// </summary>
        public bool SendPktUpdateCardDeckName(int nCardDeckId, string szName)
        {
            if (ConfirmSendCommand(44) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(44, GetPacketSequence());
// Names over 37 characters are cut to 37, the same limit command 3 applies to its identifier. The
// int id is still written before the shortened name.
if (37 < szName.Length) szName = szName.Remove(37); 
            stream.Write(nCardDeckId);
            stream.Write(szName);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(44);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 45 carries a card-pack list capped at 32.
        /// </summary>
        public bool SendPktRequestCardPackList(System.Collections.Generic.List<CardPackBrief> CardPacks)
        {
            if (ConfirmSendCommand(45) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(45, GetPacketSequence());
// With 40 packs, RemoveRange(32, 8) leaves the first 32 in the caller's list.
if (32 < CardPacks.Count) CardPacks.RemoveRange(32, CardPacks.Count - 32);
            stream.Write(CardPacks);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(45);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 50 writes shop id, rune and gold, then up to 8 cards.
        /// </summary>
        public bool SendPktBuyCardPack(int nShopId, int nRune, int nGold, System.Collections.Generic.List<CardBrief> Cards)
        {
            if (ConfirmSendCommand(50) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(50, GetPacketSequence());
// The list is clipped before the three ints are written but is itself written last.
if (8 < Cards.Count) Cards.RemoveRange(8, Cards.Count - 8);
            stream.Write(nShopId);
            stream.Write(nRune);
            stream.Write(nGold);
            stream.Write(Cards);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(50);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 56 mirrors command 50's layout with a joker list in place of the card list.
        /// </summary>
        public bool SendPktBuyJoker(int nShopId, int nRune, int nGold, System.Collections.Generic.List<JokerBrief> Jokers)
        {
            if (ConfirmSendCommand(56) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(56, GetPacketSequence());
// Applies the same 8-item in-place cap to the caller's joker list.
if (8 < Jokers.Count) Jokers.RemoveRange(8, Jokers.Count - 8);
            stream.Write(nShopId);
            stream.Write(nRune);
            stream.Write(nGold);
            stream.Write(Jokers);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(56);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 60 writes shop id and rune, both ints.
        /// </summary>
        public bool SendPktBuyItem(int nShopId, int nRune)
        {
            if (ConfirmSendCommand(60) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(60, GetPacketSequence());
            stream.Write(nShopId);
            stream.Write(nRune);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(60);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 61 writes a CardDeckBrief, then an int rune.
        /// </summary>
        public bool SendPktBuyDeckCase(CardDeckBrief CardDeck, int nRune)
        {
            if (ConfirmSendCommand(61) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(61, GetPacketSequence());
            stream.Write(CardDeck);
            stream.Write(nRune);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(61);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 62 writes rune and the inventory maximum, in that order.
        /// </summary>
        public bool SendPktExtendInventory(int nRune, int nInventoryMax)
        {
            if (ConfirmSendCommand(62) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(62, GetPacketSequence());
            stream.Write(nRune);
            stream.Write(nInventoryMax);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(62);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 63 writes a gold int and then up to 150 long ids.
        /// </summary>
        public bool SendPktSellCard(int nGold, System.Collections.Generic.List<long> CardIds)
        {
            if (ConfirmSendCommand(63) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(63, GetPacketSequence());
// With 160 ids, RemoveRange(150, 10) leaves the first 150 in the caller's list.
if (150 < CardIds.Count) CardIds.RemoveRange(150, CardIds.Count - 150);
            stream.Write(nGold);
            stream.Write(CardIds);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(63);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 64 writes an int rune, then a long card id.
        /// </summary>
        public bool SendPktBuyCardExpBoost(int nRune, long nCardId)
        {
            if (ConfirmSendCommand(64) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(64, GetPacketSequence());
            stream.Write(nRune);
            stream.Write(nCardId);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(64);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 65 writes rune, a long card id, shop id, period and a long server tick. The int
        /// and long overloads alternate in exactly this order.
        /// </summary>
        public bool SendPktBuyCardLevel11(int nRune, long nCardId, int nShopId, int nPeriod, long nServerDateTick)
        {
            if (ConfirmSendCommand(65) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(65, GetPacketSequence());
            stream.Write(nRune);
            stream.Write(nCardId);
            stream.Write(nShopId);
            stream.Write(nPeriod);
            stream.Write(nServerDateTick);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(65);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 66 writes rune, a long card id, shop id and an expansion count.
        /// </summary>
        public bool SendPktBuyCardItemSlot(int nRune, long nCardId, int nShopId, int nItemSlotExpansionCount)
        {
            if (ConfirmSendCommand(66) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(66, GetPacketSequence());
            stream.Write(nRune);
            stream.Write(nCardId);
            stream.Write(nShopId);
            stream.Write(nItemSlotExpansionCount);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(66);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 67 writes a long card id, then an int slot number.
        /// </summary>
        public bool SendPktChangeEquipItem(long nCardId, int nItemSlotNumber)
        {
            if (ConfirmSendCommand(67) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(67, GetPacketSequence());
            stream.Write(nCardId);
            stream.Write(nItemSlotNumber);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(67);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 68 writes shop id, up to 8 cards, up to 8 jokers, pack type and pack count.
        /// </summary>
        public bool SendPktOpenCardPack(int nShopId, System.Collections.Generic.List<CardBrief> Cards, System.Collections.Generic.List<JokerBrief> Jokers, int nCardPackType, int nCardPackCount)
        {
            if (ConfirmSendCommand(68) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(68, GetPacketSequence());
// Both lists are clipped independently to 8. With 10 cards and 3 jokers, only the card list
// changes, losing its last 2.
if (8 < Cards.Count) Cards.RemoveRange(8, Cards.Count - 8);
if (8 < Jokers.Count) Jokers.RemoveRange(8, Jokers.Count - 8);
            stream.Write(nShopId);
            stream.Write(Cards);
            stream.Write(Jokers);
            stream.Write(nCardPackType);
            stream.Write(nCardPackCount);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(68);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 69 writes a CardPackBrief, then at most 6 long ids.
        /// </summary>
        public bool SendPktCardTradeSystem(CardPackBrief Created, System.Collections.Generic.List<long> DeleteCards)
        {
            if (ConfirmSendCommand(69) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(69, GetPacketSequence());
// Six is the cap here: 9 ids become 6 through RemoveRange(6, 3) on the caller's list.
if (6 < DeleteCards.Count) DeleteCards.RemoveRange(6, DeleteCards.Count - 6);
            stream.Write(Created);
            stream.Write(DeleteCards);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(69);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 70 writes shop id, then up to 10 package entries.
        /// </summary>
        public bool SendPktBuyPackage(int nShopId, System.Collections.Generic.List<PackageBrief> Briefs)
        {
            if (ConfirmSendCommand(70) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(70, GetPacketSequence());
// 15 entries become 10 in the caller's list before writing.
if (10 < Briefs.Count) Briefs.RemoveRange(10, Briefs.Count - 10);
            stream.Write(nShopId);
            stream.Write(Briefs);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(70);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 71 writes two ShopBuyBrief lists, each with its own cap.
        /// </summary>
        public bool SendPktGetShopBuyBriefs(System.Collections.Generic.List<ShopBuyBrief> ItemBriefs, System.Collections.Generic.List<ShopBuyBrief> CardBriefs)
        {
            if (ConfirmSendCommand(71) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(71, GetPacketSequence());
// The first list is capped at 50 and the second at 12. Both trims alter the passed lists and
// finish before either list is written.
if (50 < ItemBriefs.Count) ItemBriefs.RemoveRange(50, ItemBriefs.Count - 50);
if (12 < CardBriefs.Count) CardBriefs.RemoveRange(12, CardBriefs.Count - 12);
            stream.Write(ItemBriefs);
            stream.Write(CardBriefs);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(71);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 73 writes a CardBrief, two ints and up to 6 long ids.
        /// </summary>
        public bool SendPktCardUpgrade(CardBrief Created, int nGradeJokerType, int nGradeJokerCount, System.Collections.Generic.List<long> DeleteCards)
        {
            if (ConfirmSendCommand(73) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(73, GetPacketSequence());
// Applies the same 6-id cap as command 69.
if (6 < DeleteCards.Count) DeleteCards.RemoveRange(6, DeleteCards.Count - 6);
            stream.Write(Created);
            stream.Write(nGradeJokerType);
            stream.Write(nGradeJokerCount);
            stream.Write(DeleteCards);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(73);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 74 writes a CardBrief, a long nVictim and an int joker type.
        /// </summary>
        public bool SendPktRSkillChange(CardBrief Updated, long nVictim, int nJokerType)
        {
            if (ConfirmSendCommand(74) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(74, GetPacketSequence());
            stream.Write(Updated);
            stream.Write(nVictim);
            stream.Write(nJokerType);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(74);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 75 extends command 74's layout with two more ints, nStat and nPlus, written
        /// last.
        /// </summary>
        public bool SendPktStatUp(CardBrief Updated, long nVictim, int nJokerType, int nStat, int nPlus)
        {
            if (ConfirmSendCommand(75) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(75, GetPacketSequence());
            stream.Write(Updated);
            stream.Write(nVictim);
            stream.Write(nJokerType);
            stream.Write(nStat);
            stream.Write(nPlus);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(75);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 76 writes a CardBrief, an int, a list of long ids and a list of ints.
        /// </summary>
        public bool SendPktCardExpUp(CardBrief Updated, int nExp, System.Collections.Generic.List<long> Cards, System.Collections.Generic.List<int> Jokers)
        {
            if (ConfirmSendCommand(76) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(76, GetPacketSequence());
// The long list is capped at 50 and the int list at 12. For example, 55 and 12 entries become 50
// and 12, and only the first list is changed.
if (50 < Cards.Count) Cards.RemoveRange(50, Cards.Count - 50);
if (12 < Jokers.Count) Jokers.RemoveRange(12, Jokers.Count - 12);
            stream.Write(Updated);
            stream.Write(nExp);
            stream.Write(Cards);
            stream.Write(Jokers);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(76);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 77 is command 70's layout with an int rune inserted between shop id and the
        /// list.
        /// </summary>
        public bool SendPktBuyPackageRune(int nShopId, int nRune, System.Collections.Generic.List<PackageBrief> Briefs)
        {
            if (ConfirmSendCommand(77) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(77, GetPacketSequence());
// Uses the same cap of 10 as command 70.
if (10 < Briefs.Count) Briefs.RemoveRange(10, Briefs.Count - 10);
            stream.Write(nShopId);
            stream.Write(nRune);
            stream.Write(Briefs);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(77);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 80 writes an order id string, then an int status.
        /// </summary>
        public bool SendPktPurchaseInAppProduct(string szOrderId, int nStatus)
        {
            if (ConfirmSendCommand(80) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(80, GetPacketSequence());
// Order ids longer than 32 characters are shortened to their first 32. Commands 81 and 82 use the
// same limit.
if (32 < szOrderId.Length) szOrderId = szOrderId.Remove(32); 
            stream.Write(szOrderId);
            stream.Write(nStatus);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(80);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 81 has the same layout and string cap as command 80.
        /// </summary>
        public bool SendPktConsumeInAppProduct(string szOrderId, int nStatus)
        {
            if (ConfirmSendCommand(81) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(81, GetPacketSequence());
// Applies the same 32-character cut as command 80.
if (32 < szOrderId.Length) szOrderId = szOrderId.Remove(32); 
            stream.Write(szOrderId);
            stream.Write(nStatus);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(81);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 82 writes a transaction id string, then a status int.
        /// </summary>
        public bool SendPktPaymentTransactionComplete(string szTransactionId, int nStatus)
        {
            if (ConfirmSendCommand(82) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(82, GetPacketSequence());
// A 40-character id is sent as its first 32 characters.
if (32 < szTransactionId.Length) szTransactionId = szTransactionId.Remove(32); 
            stream.Write(szTransactionId);
            stream.Write(nStatus);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(82);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 85 writes two ints: payload, then error.
        /// </summary>
        public bool SendPktCheckPurchaseCondition(int nPayload, int nError)
        {
            if (ConfirmSendCommand(85) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(85, GetPacketSequence());
            stream.Write(nPayload);
            stream.Write(nError);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(85);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 90 carries one GameUserLeagueBrief.
        /// </summary>
        public bool SendPktRequestGameUserLeague(GameUserLeagueBrief Brief)
        {
            if (ConfirmSendCommand(90) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(90, GetPacketSequence());
            stream.Write(Brief);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(90);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 91 carries up to 20 league-user entries.
        /// </summary>
        public bool SendPktRequestLeagueUsers(System.Collections.Generic.List<LeagueUserBrief> Briefs)
        {
            if (ConfirmSendCommand(91) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(91, GetPacketSequence());
// With 25 entries, RemoveRange(20, 5) drops the last 5 from the caller's list.
if (20 < Briefs.Count) Briefs.RemoveRange(20, Briefs.Count - 20);
            stream.Write(Briefs);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(91);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 100 carries one QuestBrief.
        /// </summary>
        public bool SendPktQuestNotice(QuestBrief Brief)
        {
            if (ConfirmSendCommand(100) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(100, GetPacketSequence());
            stream.Write(Brief);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(100);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 101 carries a single int quest id.
        /// </summary>
        public bool SendPktQuestClear(int nQuestId)
        {
            if (ConfirmSendCommand(101) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(101, GetPacketSequence());
            stream.Write(nQuestId);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(101);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 110 writes quest id, gold and rune.
        /// </summary>
        public bool SendPktGetQuestReward(int nQuestId, int nGold, int nRune)
        {
            if (ConfirmSendCommand(110) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(110, GetPacketSequence());
            stream.Write(nQuestId);
            stream.Write(nGold);
            stream.Write(nRune);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(110);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 111 writes book id and rune.
        /// </summary>
        public bool SendPktGetQuestBookReward(int nBookId, int nRune)
        {
            if (ConfirmSendCommand(111) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(111, GetPacketSequence());
            stream.Write(nBookId);
            stream.Write(nRune);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(111);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 200 has no payload fields.
        /// </summary>
        public bool SendPktAutoMatching()
        {
            if (ConfirmSendCommand(200) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(200, GetPacketSequence());

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(200);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 201 has no payload fields.
        /// </summary>
        public bool SendPktCancelMatching()
        {
            if (ConfirmSendCommand(201) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(201, GetPacketSequence());

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(201);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 202 carries one long match id.
        /// </summary>
        public bool SendPktAutoMatchingComplete(long nMatchId)
        {
            if (ConfirmSendCommand(202) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(202, GetPacketSequence());
            stream.Write(nMatchId);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(202);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 203 writes two ints: state, then waiting.
        /// </summary>
        public bool SendPktUpdateMatchingState(int nState, int nWaiting)
        {
            if (ConfirmSendCommand(203) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(203, GetPacketSequence());
            stream.Write(nState);
            stream.Write(nWaiting);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(203);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 300 carries a single int game id.
        /// </summary>
        public bool SendPktNotifyBattleReady(int nGameId)
        {
            if (ConfirmSendCommand(300) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(300, GetPacketSequence());
            stream.Write(nGameId);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(300);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 301 has no payload fields.
        /// </summary>
        public bool SendPktUpdateBattleCardDeck()
        {
            if (ConfirmSendCommand(301) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(301, GetPacketSequence());

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(301);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 305 writes three ints: battle index, state and delta time.
        /// </summary>
        public bool SendPktBroadCastBattleState(int nBattleIdx, int nState, int nDeltaTime)
        {
            if (ConfirmSendCommand(305) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(305, GetPacketSequence());
            stream.Write(nBattleIdx);
            stream.Write(nState);
            stream.Write(nDeltaTime);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(305);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 311 begins with command 305's three ints and appends two user ids and three
        /// winner values, eight ints in all.
        /// </summary>
        public bool SendPktGetBattleBrief(int nBattleIdx, int nState, int nDeltaTime, int nRedUserId, int nBlueUserId, int nWinner1, int nWinner2, int nWinner3)
        {
            if (ConfirmSendCommand(311) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(311, GetPacketSequence());
            stream.Write(nBattleIdx);
            stream.Write(nState);
            stream.Write(nDeltaTime);
            stream.Write(nRedUserId);
            stream.Write(nBlueUserId);
            stream.Write(nWinner1);
            stream.Write(nWinner2);
            stream.Write(nWinner3);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(311);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 312 carries a single int.
        /// </summary>
        public bool SendPktGetBattleResult(int nWinner)
        {
            if (ConfirmSendCommand(312) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(312, GetPacketSequence());
            stream.Write(nWinner);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(312);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 313 carries one CardDeckBrief.
        /// </summary>
        public bool SendPktGetBattleCardDeck(CardDeckBrief CardDeck)
        {
            if (ConfirmSendCommand(313) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(313, GetPacketSequence());
            stream.Write(CardDeck);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(313);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 314 has no payload fields.
        /// </summary>
        public bool SendPktBattleOut()
        {
            if (ConfirmSendCommand(314) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(314, GetPacketSequence());

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(314);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 315 writes three ints: league type, rating and exp.
        /// </summary>
        public bool SendPktUpdateBattleReward(int nLeagueType, int nRating, int nExp)
        {
            if (ConfirmSendCommand(315) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(315, GetPacketSequence());
            stream.Write(nLeagueType);
            stream.Write(nRating);
            stream.Write(nExp);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(315);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 350 writes an int, then three CardSimpleBrief lists, each capped at 5.
        /// </summary>
        public bool SendPktRequestWantedDungeon(int nFloorRating, System.Collections.Generic.List<CardSimpleBrief> DungeonCards1, System.Collections.Generic.List<CardSimpleBrief> DungeonCards2, System.Collections.Generic.List<CardSimpleBrief> DungeonCards3)
        {
            if (ConfirmSendCommand(350) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(350, GetPacketSequence());
// Each list is trimmed on its own. Lists of 7, 5 and 2 become 5, 5 and 2, so only the first one
// loses items.
if (5 < DungeonCards1.Count) DungeonCards1.RemoveRange(5, DungeonCards1.Count - 5);
if (5 < DungeonCards2.Count) DungeonCards2.RemoveRange(5, DungeonCards2.Count - 5);
if (5 < DungeonCards3.Count) DungeonCards3.RemoveRange(5, DungeonCards3.Count - 5);
            stream.Write(nFloorRating);
            stream.Write(DungeonCards1);
            stream.Write(DungeonCards2);
            stream.Write(DungeonCards3);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(350);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 351 writes two ints: dungeon index, then floor index.
        /// </summary>
        public bool SendPktOpenWantedDungeonFloor(int nDungeonIdx, int nFloorIdx)
        {
            if (ConfirmSendCommand(351) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(351, GetPacketSequence());
            stream.Write(nDungeonIdx);
            stream.Write(nFloorIdx);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(351);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 352 has no payload fields.
        /// </summary>
        public bool SendPktCloseWantedDungeonFloor()
        {
            if (ConfirmSendCommand(352) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(352, GetPacketSequence());

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(352);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 354 carries one bool.
        /// </summary>
        public bool SendPktWantedDungeonBattleEnd(bool bClearQuest)
        {
            if (ConfirmSendCommand(354) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(354, GetPacketSequence());
            stream.Write(bClearQuest);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(354);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 355 writes gold, then rune.
        /// </summary>
        public bool SendPktRequestWantedDungeonReward(int nGold, int nRune)
        {
            if (ConfirmSendCommand(355) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(355, GetPacketSequence());
            stream.Write(nGold);
            stream.Write(nRune);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(355);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 356 has the same gold-then-rune layout as command 355.
        /// </summary>
        public bool SendPktRequestWantedQuestReward(int nGold, int nRune)
        {
            if (ConfirmSendCommand(356) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(356, GetPacketSequence());
            stream.Write(nGold);
            stream.Write(nRune);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(356);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 357 has no payload fields.
        /// </summary>
        public bool SendPktUpdateWantedCardDeck()
        {
            if (ConfirmSendCommand(357) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(357, GetPacketSequence());

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(357);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 400 carries one string capped at 64 characters.
        /// </summary>
        public bool SendPktGetTutorialState(string szState)
        {
            if (ConfirmSendCommand(400) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(400, GetPacketSequence());
// A 70-character state is sent as its first 64 characters.
if (64 < szState.Length) szState = szState.Remove(64); 
            stream.Write(szState);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(400);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 401 has no payload fields.
        /// </summary>
        public bool SendPktUpdateTutorialState()
        {
            if (ConfirmSendCommand(401) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(401, GetPacketSequence());

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(401);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 402 writes type, gold, then up to 8 cards.
        /// </summary>
        public bool SendPktTutorialBuyPack(int nType, int nGold, System.Collections.Generic.List<CardBrief> Cards)
        {
            if (ConfirmSendCommand(402) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(402, GetPacketSequence());
// Uses the 8-item cap shared by the other card-pack lists, applied in place.
if (8 < Cards.Count) Cards.RemoveRange(8, Cards.Count - 8);
            stream.Write(nType);
            stream.Write(nGold);
            stream.Write(Cards);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(402);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 500 carries a GameUserBrief list capped at 100.
        /// </summary>
        public bool SendPktRequestFriendList(System.Collections.Generic.List<GameUserBrief> Briefs)
        {
            if (ConfirmSendCommand(500) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(500, GetPacketSequence());
// With 120 entries, RemoveRange(100, 20) leaves the first 100 in the caller's list.
if (100 < Briefs.Count) Briefs.RemoveRange(100, Briefs.Count - 100);
            stream.Write(Briefs);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(500);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 501 carries one GameUserBrief.
        /// </summary>
        public bool SendPktAddFriend(GameUserBrief Brief)
        {
            if (ConfirmSendCommand(501) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(501, GetPacketSequence());
            stream.Write(Brief);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(501);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 700 writes five ints, then up to 8 CardPackBrief entries.
        /// </summary>
        public bool SendPktEventUseCoupon(int nCouponType, int nRetCode, int nGold, int nRune, int nPremiumTicket, System.Collections.Generic.List<CardPackBrief> CardPacks)
        {
            if (ConfirmSendCommand(700) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(700, GetPacketSequence());
// The cap of 8 is applied before all five int writes, but the list is still written last.
if (8 < CardPacks.Count) CardPacks.RemoveRange(8, CardPacks.Count - 8);
            stream.Write(nCouponType);
            stream.Write(nRetCode);
            stream.Write(nGold);
            stream.Write(nRune);
            stream.Write(nPremiumTicket);
            stream.Write(CardPacks);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(700);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 703 carries one bool.
        /// </summary>
        public bool SendPktRequestEventReview(bool bReview)
        {
            if (ConfirmSendCommand(703) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(703, GetPacketSequence());
            stream.Write(bReview);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(703);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 704 writes three ints: gold, rune and premium ticket.
        /// </summary>
        public bool SendPktEventReview(int nGold, int nRune, int nPremiumTicket)
        {
            if (ConfirmSendCommand(704) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(704, GetPacketSequence());
            stream.Write(nGold);
            stream.Write(nRune);
            stream.Write(nPremiumTicket);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(704);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 901 writes two ints: sheet, then count.
        /// </summary>
        public bool SendPktAttendanceReward(int nAttendanceSheet, int nAttendanceCount)
        {
            if (ConfirmSendCommand(901) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(901, GetPacketSequence());
            stream.Write(nAttendanceSheet);
            stream.Write(nAttendanceCount);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(901);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 1000 carries one string capped at 64 characters.
        /// </summary>
        public bool SendPktSystemMessage(string szMessage)
        {
            if (ConfirmSendCommand(1000) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(1000, GetPacketSequence());
// Applies the same 64-character limit as command 400.
if (64 < szMessage.Length) szMessage = szMessage.Remove(64); 
            stream.Write(szMessage);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(1000);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 2000 has no payload fields.
        /// </summary>
        public bool SendPktDummy()
        {
            if (ConfirmSendCommand(2000) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(2000, GetPacketSequence());

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(2000);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 3000 writes a LimitedModeBrief, then an int rune. Commands 18 and 3002 send the
        /// same brief without the rune.
        /// </summary>
        public bool SendPktLimitedPvEOpenMode(LimitedModeBrief Brief, int nRune)
        {
            if (ConfirmSendCommand(3000) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(3000, GetPacketSequence());
            stream.Write(Brief);
            stream.Write(nRune);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(3000);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 3001 has no payload fields.
        /// </summary>
        public bool SendPktLimitedPvECloseMode()
        {
            if (ConfirmSendCommand(3001) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(3001, GetPacketSequence());

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(3001);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 3002 carries one LimitedModeBrief.
        /// </summary>
        public bool SendPktLimitedPvEGetModeBrief(LimitedModeBrief Brief)
        {
            if (ConfirmSendCommand(3002) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(3002, GetPacketSequence());
            stream.Write(Brief);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(3002);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 3003 writes gold, then up to 8 CardPackBrief entries.
        /// </summary>
        public bool SendPktLimitedPvEGetModeReward(int nGold, System.Collections.Generic.List<CardPackBrief> CardPacks)
        {
            if (ConfirmSendCommand(3003) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(3003, GetPacketSequence());
// Caps the list at 8 in place, the same as command 700's list.
if (8 < CardPacks.Count) CardPacks.RemoveRange(8, CardPacks.Count - 8);
            stream.Write(nGold);
            stream.Write(CardPacks);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(3003);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 3004 carries up to 8 race-pack entries.
        /// </summary>
        public bool SendPktLimitedPvEGetRacePack(System.Collections.Generic.List<LimitedModeRacePackBrief> RacePacks)
        {
            if (ConfirmSendCommand(3004) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(3004, GetPacketSequence());
// The cap of 8 removes surplus entries from the caller's list.
if (8 < RacePacks.Count) RacePacks.RemoveRange(8, RacePacks.Count - 8);
            stream.Write(RacePacks);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(3004);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 3005 has no payload fields.
        /// </summary>
        public bool SendPktLimitedPvEGiveUp()
        {
            if (ConfirmSendCommand(3005) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(3005, GetPacketSequence());

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(3005);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 3010 carries up to 8 cards.
        /// </summary>
        public bool SendPktLimitedPvECardPackOpen(System.Collections.Generic.List<CardBrief> Cards)
        {
            if (ConfirmSendCommand(3010) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(3010, GetPacketSequence());
// With 9 cards, RemoveRange(8, 1) drops the last one.
if (8 < Cards.Count) Cards.RemoveRange(8, Cards.Count - 8);
            stream.Write(Cards);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(3010);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 3020 carries one LimitedModeCardDeckBrief.
        /// </summary>
        public bool SendPktLimitedPvESetCardDeck(LimitedModeCardDeckBrief Brief)
        {
            if (ConfirmSendCommand(3020) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(3020, GetPacketSequence());
            stream.Write(Brief);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(3020);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 3021 has the same layout as command 3020 under a different id.
        /// </summary>
        public bool SendPktLimitedPvEUpdateCardDeck(LimitedModeCardDeckBrief Brief)
        {
            if (ConfirmSendCommand(3021) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(3021, GetPacketSequence());
            stream.Write(Brief);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(3021);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 3022 uses the same long id and int skill kind layout as command 41.
        /// </summary>
        public bool SendPktLimitedPvECardSkillLevelUp(long nGid, int nSkillKind)
        {
            if (ConfirmSendCommand(3022) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(3022, GetPacketSequence());
            stream.Write(nGid);
            stream.Write(nSkillKind);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(3022);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 3023 writes only a long id. Command 42 adds a gold int after the id.
        /// </summary>
        public bool SendPktLimitedPvECardSkillReset(long nGid)
        {
            if (ConfirmSendCommand(3023) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(3023, GetPacketSequence());
            stream.Write(nGid);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(3023);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 3024 writes an int type, then up to 45 ints.
        /// </summary>
        public bool SendPktLimitedPvECardFilter(int nType, System.Collections.Generic.List<int> Filters)
        {
            if (ConfirmSendCommand(3024) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(3024, GetPacketSequence());
// With 50 filters, RemoveRange(45, 5) leaves the first 45 in the caller's list.
if (45 < Filters.Count) Filters.RemoveRange(45, Filters.Count - 45);
            stream.Write(nType);
            stream.Write(Filters);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(3024);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 3030 writes a CardDeckSimpleBrief, then up to 5 CardSlimBrief entries.
        /// </summary>
        public bool SendPktLimitedPvEOpenDungeonFloor(CardDeckSimpleBrief DeckBrief, System.Collections.Generic.List<CardSlimBrief> DungeonCards)
        {
            if (ConfirmSendCommand(3030) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(3030, GetPacketSequence());
// Uses the cap of 5 that command 350 applies to each of its lists.
if (5 < DungeonCards.Count) DungeonCards.RemoveRange(5, DungeonCards.Count - 5);
            stream.Write(DeckBrief);
            stream.Write(DungeonCards);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(3030);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 3031 has no payload fields.
        /// </summary>
        public bool SendPktLimitedPvECloseDungeonFloor()
        {
            if (ConfirmSendCommand(3031) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(3031, GetPacketSequence());

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(3031);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 3040 carries one LimitedModeCardDeckBrief.
        /// </summary>
        public bool SendPktLimitedPvERequestCardDeck(LimitedModeCardDeckBrief CardDeck)
        {
            if (ConfirmSendCommand(3040) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(3040, GetPacketSequence());
            stream.Write(CardDeck);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(3040);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 3041 repeats command 21's layout: page number first, then at most 25 cards.
        /// </summary>
        public bool SendPktLimitedPvERequestCardList(int nNextPage, System.Collections.Generic.List<CardBrief> Cards)
        {
            if (ConfirmSendCommand(3041) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(3041, GetPacketSequence());
// Applies the same 25-card in-place cap as command 21.
if (25 < Cards.Count) Cards.RemoveRange(25, Cards.Count - 25);
            stream.Write(nNextPage);
            stream.Write(Cards);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(3041);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 3050 carries a single int floor.
        /// </summary>
        public bool SendPktLimitedPvERequestBestFloor(int nFloor)
        {
            if (ConfirmSendCommand(3050) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(3050, GetPacketSequence());
            stream.Write(nFloor);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(3050);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 3060 has no payload fields.
        /// </summary>
        public bool SendPktNoticeGetMessage()
        {
            if (ConfirmSendCommand(3060) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(3060, GetPacketSequence());

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(3060);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 3062 carries one MessageBrief.
        /// </summary>
        public bool SendPktNoticeProcessMessage(MessageBrief Messages)
        {
            if (ConfirmSendCommand(3062) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(3062, GetPacketSequence());
            stream.Write(Messages);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(3062);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Command 3063 writes a MessageBrief, then a CardBrief.
        /// </summary>
        public bool SendPktNoticeProcessCardMessage(MessageBrief Messages, CardBrief Card)
        {
            if (ConfirmSendCommand(3063) == false) return false;
 
            var stream = new PacketWriteStream();

            stream.PacketOpen(3063, GetPacketSequence());
            stream.Write(Messages);
            stream.Write(Card);

            var bytes = stream.PacketClose();
            if (Send(bytes) == true)
            {
                OnSendCommand(3063);
                OnSendPacket(bytes);
                return true;
            }

            return false;
        }

    }
}
