/*
 * Builds and sends client-to-server protocol packets, one public method per command number, and
 * each method returns whether its packet went out. Every method follows the same path. It asks
 * ConfirmSendCommand whether the command may be sent, opens a PacketWriteStream with the command
 * and a value from GetPacketSequence, clips over-long strings and lists, writes the fields, and
 * closes the stream into a byte array for Send. Only when Send succeeds does it notify
 * OnSendCommand and then OnSendPacket. The five delegate fields are the only state: the owner
 * replaces them to supply transport, sequencing and gating, and their defaults make every call
 * report success without transmitting anything.
 */
using System;
using System.Collections.Generic;
using Protocol.Predef;
using Protocol.RPGM2ClientPackets;
using Protocol.ClientPackets;
using Protocol.Types;

namespace Protocol.Client2RPGMPackets
{
    /// <summary>
    /// The methods keep nothing between calls; everything they depend on comes through the five
    /// public delegate fields, which callers may reassign at any time, and nothing here locks
    /// around the confirm, sequence and send steps.
    /// </summary>
    public class Sender
    {
        /// <summary>
        /// Shape of the source for the sequence value written into each packet header; it is
        /// invoked once per attempt, inside PacketOpen's argument list, after the confirm step and
        /// before any payload is written.
        /// </summary>
        public delegate uint DelegateGetPacketSequence();
        /// <summary>
        /// Shape of the transport; its bool result becomes the method's return value and decides
        /// whether the two notification hooks run.
        /// </summary>
        public delegate bool DelegateSend(byte[] buffer);
        /// <summary>
        /// Shape of the gate consulted first with the command number; a false result aborts before
        /// a stream is created or a sequence value is requested.
        /// </summary>
        public delegate bool DelegateConfirmSendCommand(int command);
        /// <summary>
        /// Shape of the post-send hook that receives the very byte array Send accepted.
        /// </summary>
        public delegate void DelegateSendPacket(byte[] bytes);
        /// <summary>
        /// Shape of the post-send hook that receives the command number whose packet Send accepted.
        /// </summary>
        public delegate void DelegateSendCommand(int command);

        /// <summary>
        /// Default always yields 0, so until the owner assigns a real source every packet header
        /// carries sequence 0.
        /// </summary>
        public DelegateGetPacketSequence GetPacketSequence = () => { return 0; };
        /// <summary>
        /// Default discards the buffer and reports success, so an unwired Sender makes every method
        /// return true although nothing leaves the process. Setting this field to null instead
        /// makes each method throw NullReferenceException after the buffer is built.
        /// </summary>
        public DelegateSend Send = (byte[] a) => { return true; };
        /// <summary>
        /// Default approves every command number. Because it runs before any other work, a gate
        /// that refuses leaves the sequence source, Send and both hooks untouched.
        /// </summary>
        public DelegateConfirmSendCommand ConfirmSendCommand = (int a) => { return true; };
        /// <summary>
        /// No-op default; it runs second, after OnSendCommand, and only for buffers that Send
        /// accepted.
        /// </summary>
        public DelegateSendPacket OnSendPacket = (byte[] a) => { return; };
        /// <summary>
        /// No-op default; it runs first after a successful send and receives the same literal that
        /// the method passed to ConfirmSendCommand and PacketOpen.
        /// </summary>
        public DelegateSendCommand OnSendCommand = (int a) => { return; };

        /// <summary>
        /// Command 1, with three ints (server version, access token, bundle version code) followed
        /// by the hash string. The command literal appears three times in this method and in every
        /// other one; changing one copy without the others makes the gate, the header and the
        /// notification disagree. A null szHashCode throws NullReferenceException at the Length
        /// check, which runs after PacketOpen, so GetPacketSequence has already been called for a
        /// packet that is never sent.
        /// </summary>
        public bool SendPktInitSession(int nServerVersion, int nAccessToken, int nBundleVersionCode, string szHashCode)
        {
            // A false result here means nothing else ran: no stream is created, no sequence value
            // is taken, and neither Send nor either hook is called.
            if (!ConfirmSendCommand(1)) return false;

            var ows = new PacketWriteStream();
            // Opening the stream is what asks for a sequence value, so that happens once per
            // attempt whether or not Send later succeeds.
            ows.PacketOpen(1, GetPacketSequence());

            // Remove(36) keeps the first 36 UTF-16 characters, so a 40-character hash goes out as
            // its first 36, while 36 or fewer pass unchanged. The limit counts chars, not encoded
            // bytes, and reassigning the parameter leaves the caller's string as it was.
            if (36 < szHashCode.Length) szHashCode = szHashCode.Remove(36);

            // These writes go one after another into the same stream, so their order is the packet
            // layout; swapping two of them changes what the receiver finds in each position.
            ows.Write(nServerVersion);
            ows.Write(nAccessToken);
            ows.Write(nBundleVersionCode);
            ows.Write(szHashCode);
            
            // PacketClose yields the one byte array that both Send and, on success, OnSendPacket
            // receive.
            var buffer = ows.PacketClose();
            // When Send returns false, both hooks are skipped and the method returns false. The
            // stream is not kept, so a retry means calling the method again, which calls
            // ConfirmSendCommand and GetPacketSequence again.
            if (Send(buffer))
            {
                // Hooks run only after Send reports success: first the command number, then the
                // bytes.
                OnSendCommand(1);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 2: the token, the session id clipped to 64 characters, the game guid clipped to
        /// 37, then language and platform. Both strings are measured before anything is written, so
        /// a null in either throws before Send is reached.
        /// </summary>
        public bool SendPktOpenGame(int nAccessToken, string szSessionId, string szGameGuid, int nLanguage, int nPlatform)
        {
            if (!ConfirmSendCommand(2)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(2, GetPacketSequence());

            // A 70-character session id loses its last 6 characters. Only the local copies are
            // clipped, so the caller keeps the full strings.
            if (64 < szSessionId.Length) szSessionId = szSessionId.Remove(64);
            if (37 < szGameGuid.Length) szGameGuid = szGameGuid.Remove(37);

            ows.Write(nAccessToken);
            ows.Write(szSessionId);
            ows.Write(szGameGuid);
            ows.Write(nLanguage);
            ows.Write(nPlatform);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(2);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 3 repeats command 2's five fields in the same order and appends a nickname
        /// clipped to 32 characters, so a 40-character nickname goes out as its first 32.
        /// </summary>
        public bool SendPktCreateGame(int nAccessToken, string szSessionId, string szGameGuid, int nLanguage, int nPlatform, string szNickName)
        {
            if (!ConfirmSendCommand(3)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(3, GetPacketSequence());

            if (64 < szSessionId.Length) szSessionId = szSessionId.Remove(64);
            if (37 < szGameGuid.Length) szGameGuid = szGameGuid.Remove(37);
            // The nickname is clipped last, so a null nickname throws only after the session id
            // and guid copies were already shortened; since only locals change, the caller sees no
            // difference.
            if (32 < szNickName.Length) szNickName = szNickName.Remove(32);

            ows.Write(nAccessToken);
            ows.Write(szSessionId);
            ows.Write(szGameGuid);
            ows.Write(nLanguage);
            ows.Write(nPlatform);
            ows.Write(szNickName);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(3);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 4 carries only the guid, clipped to 37 characters, and has no access token ahead
        /// of it, unlike most commands here.
        /// </summary>
        public bool SendPktIsValidGame(string szGameGuid)
        {
            if (!ConfirmSendCommand(4)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(4, GetPacketSequence());

            if (37 < szGameGuid.Length) szGameGuid = szGameGuid.Remove(37);

            ows.Write(szGameGuid);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(4);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 5, whose body is the access token alone. Many commands below share this
        /// single-int body and differ only in the number placed in the header, the gate and the
        /// hook.
        /// </summary>
        public bool SendPktInitLeagueUser(int nAccessToken)
        {
            if (!ConfirmSendCommand(5)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(5, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(5);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 11, with a token-only body. The numbering jumps from 5 to 11, so command numbers
        /// are not contiguous and have to be copied exactly rather than computed from a neighbour.
        /// </summary>
        public bool SendPktInitTicketRegen(int nAccessToken)
        {
            if (!ConfirmSendCommand(11)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(11, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(11);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 12: the int token followed by nSeq, a uint that goes through a different Write
        /// overload. This body field is separate from the header value that GetPacketSequence
        /// supplies.
        /// </summary>
        public bool SendPktTicketRegen(int nAccessToken, uint nSeq)
        {
            if (!ConfirmSendCommand(12)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(12, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nSeq);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(12);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 20, token only; it can fail only at the gate or at Send, since no argument is
        /// checked or clipped.
        /// </summary>
        public bool SendPktRequestGameUser(int nAccessToken)
        {
            if (!ConfirmSendCommand(20)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(20, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(20);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 21, token only. Under the default delegates it returns true and transmits
        /// nothing.
        /// </summary>
        public bool SendPktRequestCardList(int nAccessToken)
        {
            if (!ConfirmSendCommand(21)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(21, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(21);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 22, token only; the body has the same single field as command 21.
        /// </summary>
        public bool SendPktRequestCardDeckList(int nAccessToken)
        {
            if (!ConfirmSendCommand(22)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(22, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(22);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 23, token-only body.
        /// </summary>
        public bool SendPktRequestDungeonClear(int nAccessToken)
        {
            if (!ConfirmSendCommand(23)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(23, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(23);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 24: the token, then nBookId. Neither int is range-checked, so any value,
        /// negatives included, is written as given.
        /// </summary>
        public bool SendPktRequestQuestList(int nAccessToken, int nBookId)
        {
            if (!ConfirmSendCommand(24)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(24, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nBookId);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(24);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 25, token only.
        /// </summary>
        public bool SendPktRequestJokerList(int nAccessToken)
        {
            if (!ConfirmSendCommand(25)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(25, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(25);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 26, token only.
        /// </summary>
        public bool SendPktRequestWantedClear(int nAccessToken)
        {
            if (!ConfirmSendCommand(26)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(26, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(26);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 27, token only.
        /// </summary>
        public bool SendPktRequestConfig(int nAccessToken)
        {
            if (!ConfirmSendCommand(27)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(27, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(27);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 28: the token, then a ConfigBrief passed to its own Write overload. Brief is
        /// handed over as is, and this method does no null or content check on it.
        /// </summary>
        public bool SendPktUpdateConfig(int nAccessToken, ConfigBrief Brief)
        {
            if (!ConfirmSendCommand(28)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(28, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(Brief);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(28);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 29: the token, then a list of longs capped at 200 entries.
        /// </summary>
        public bool SendPktRefreshEnableCardLevel11(int nAccessToken, List<long> ExpiredGids)
        {
            if (!ConfirmSendCommand(29)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(29, GetPacketSequence());

            // RemoveRange shortens the caller's own List in place. With 230 entries it removes 30
            // starting at index 200, so afterwards the caller holds only the first 200 even if
            // Send fails. Exactly 200 entries pass untouched, and a null list throws here, after
            // the sequence value was taken.
            if (200 < ExpiredGids.Count) ExpiredGids.RemoveRange(200, (ExpiredGids.Count - 200));

            ows.Write(nAccessToken);
            ows.Write(ExpiredGids);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(29);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 30: six ints in the order token, dungeon id, difficulty, floor, normal ticket,
        /// premium ticket. Because all six share one type, swapping two arguments at a call site
        /// compiles and quietly changes the packet.
        /// </summary>
        public bool SendPktOpenDungeonFloor(int nAccessToken, int nDungeonId, int nDifficulty, int nFloor, int nNormalTicket, int nPremiumTicket)
        {
            if (!ConfirmSendCommand(30)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(30, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nDungeonId);
            ows.Write(nDifficulty);
            ows.Write(nFloor);
            ows.Write(nNormalTicket);
            ows.Write(nPremiumTicket);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(30);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 31, token only.
        /// </summary>
        public bool SendPktCloseDungeonFloor(int nAccessToken)
        {
            if (!ConfirmSendCommand(31)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(31, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(31);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 32, token only.
        /// </summary>
        public bool SendPktDungeonBattle(int nAccessToken)
        {
            if (!ConfirmSendCommand(32)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(32, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(32);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 33, token only.
        /// </summary>
        public bool SendPktRequestDungeonReward(int nAccessToken)
        {
            if (!ConfirmSendCommand(33)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(33, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(33);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 34: int token, long nCardGid, int slot number. The long selects a different
        /// Write overload from its int neighbours, so passing an int where the long belongs changes
        /// the written field type.
        /// </summary>
        public bool SendPktEquipRewardItem(int nAccessToken, long nCardGid, int nItemSlotNumber)
        {
            if (!ConfirmSendCommand(34)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(34, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nCardGid);
            ows.Write(nItemSlotNumber);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(34);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 35: the token followed by the same two ticket ints that end command 30, without
        /// the dungeon, difficulty and floor fields.
        /// </summary>
        public bool SendPktRetryDungeonFloor(int nAccessToken, int nNormalTicket, int nPremiumTicket)
        {
            if (!ConfirmSendCommand(35)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(35, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nNormalTicket);
            ows.Write(nPremiumTicket);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(35);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 36: the token plus a CardDeckBrief. Commands 40, 301 and 357 send this same
        /// two-field body and differ only in the command number.
        /// </summary>
        public bool SendPktUpdateDungeonCardDeck(int nAccessToken, CardDeckBrief CardDeck)
        {
            if (!ConfirmSendCommand(36)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(36, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(CardDeck);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(36);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 37, token only.
        /// </summary>
        public bool SendPktRequestDungeonRewardOfChallenge(int nAccessToken)
        {
            if (!ConfirmSendCommand(37)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(37, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(37);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 40, with the same token-plus-CardDeckBrief body as command 36.
        /// </summary>
        public bool SendPktUpdateCardDeck(int nAccessToken, CardDeckBrief CardDeck)
        {
            if (!ConfirmSendCommand(40)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(40, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(CardDeck);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(40);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 41: int token, long nGid, int nSkillKind. Command 3022 sends the identical
        /// layout under a different number.
        /// </summary>
        public bool SendPktCardSkillLevelUp(int nAccessToken, long nGid, int nSkillKind)
        {
            if (!ConfirmSendCommand(41)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(41, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nGid);
            ows.Write(nSkillKind);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(41);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 42: the token and nGid, which is command 41's layout without the trailing int;
        /// command 3023 mirrors it.
        /// </summary>
        public bool SendPktCardSkillReset(int nAccessToken, long nGid)
        {
            if (!ConfirmSendCommand(42)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(42, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nGid);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(42);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 43: the token and the current deck id, both ints, with no range check.
        /// </summary>
        public bool SendPktSetCurrentCardDeck(int nAccessToken, int nCurrentCardDeckId)
        {
            if (!ConfirmSendCommand(43)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(43, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nCurrentCardDeckId);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(43);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 44: the token, the deck id, then the name clipped to 37 characters.
        /// </summary>
        public bool SendPktUpdateCardDeckName(int nAccessToken, int nCardDeckId, string szName)
        {
            if (!ConfirmSendCommand(44)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(44, GetPacketSequence());

            // A 50-character name goes out as its first 37. A null name throws here, before any
            // field is written but after PacketOpen.
            if (37 < szName.Length) szName = szName.Remove(37);

            ows.Write(nAccessToken);
            ows.Write(nCardDeckId);
            ows.Write(szName);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(44);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 45, token only.
        /// </summary>
        public bool SendPktRequestCardPackList(int nAccessToken)
        {
            if (!ConfirmSendCommand(45)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(45, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(45);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 50: the token and nShopId. Commands 56, 61, 68 and 77 share this two-int body.
        /// </summary>
        public bool SendPktBuyCardPack(int nAccessToken, int nShopId)
        {
            if (!ConfirmSendCommand(50)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(50, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nShopId);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(50);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 56, with the token and shop id as two ints.
        /// </summary>
        public bool SendPktBuyJoker(int nAccessToken, int nShopId)
        {
            if (!ConfirmSendCommand(56)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(56, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nShopId);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(56);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 60: the token, the shop id, then the order id clipped to 32 characters. Command
        /// 70 sends the same layout.
        /// </summary>
        public bool SendPktBuyItem(int nAccessToken, int nShopId, string szOrderId)
        {
            if (!ConfirmSendCommand(60)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(60, GetPacketSequence());

            // Clipping to 32 means two order ids that share their first 32 characters look
            // identical once written.
            if (32 < szOrderId.Length) szOrderId = szOrderId.Remove(32);

            ows.Write(nAccessToken);
            ows.Write(nShopId);
            ows.Write(szOrderId);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(60);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 61: token and shop id.
        /// </summary>
        public bool SendPktBuyDeckCase(int nAccessToken, int nShopId)
        {
            if (!ConfirmSendCommand(61)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(61, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nShopId);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(61);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 62, token only.
        /// </summary>
        public bool SendPktExtendInventory(int nAccessToken)
        {
            if (!ConfirmSendCommand(62)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(62, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(62);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 63: the token and a list of longs capped at 150 entries.
        /// </summary>
        public bool SendPktSellCard(int nAccessToken, List<long> CardIds)
        {
            if (!ConfirmSendCommand(63)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(63, GetPacketSequence());

            // The caller's list is trimmed in place: 160 ids become the first 150, and the 10
            // removed ids are gone from the caller's list whether or not Send succeeds.
            if (150 < CardIds.Count) CardIds.RemoveRange(150, (CardIds.Count - 150));

            ows.Write(nAccessToken);
            ows.Write(CardIds);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(63);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 64: int token then one long.
        /// </summary>
        public bool SendPktBuyCardExpBoost(int nAccessToken, long nCardId)
        {
            if (!ConfirmSendCommand(64)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(64, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nCardId);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(64);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 65: int token, long card id, int shop id. Command 66 uses the identical layout.
        /// </summary>
        public bool SendPktBuyCardLevel11(int nAccessToken, long nCardId, int nShopId)
        {
            if (!ConfirmSendCommand(65)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(65, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nCardId);
            ows.Write(nShopId);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(65);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 66, with the same long-between-two-ints body as command 65.
        /// </summary>
        public bool SendPktBuyCardItemSlot(int nAccessToken, long nCardId, int nShopId)
        {
            if (!ConfirmSendCommand(66)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(66, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nCardId);
            ows.Write(nShopId);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(66);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 67: int token, long card id, int slot number, which is the same field types and
        /// order as command 34.
        /// </summary>
        public bool SendPktChangeEquipItem(int nAccessToken, long nCardId, int nItemSlotNumber)
        {
            if (!ConfirmSendCommand(67)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(67, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nCardId);
            ows.Write(nItemSlotNumber);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(67);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 68: token and shop id.
        /// </summary>
        public bool SendPktOpenCardPack(int nAccessToken, int nShopId)
        {
            if (!ConfirmSendCommand(68)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(68, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nShopId);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(68);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 69: the token and a list of longs capped at 6 entries.
        /// </summary>
        public bool SendPktCardTradeSystem(int nAccessToken, List<long> Victims)
        {
            if (!ConfirmSendCommand(69)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(69, GetPacketSequence());

            // With 9 entries, RemoveRange(6, 3) keeps the first six, and the caller's list is
            // shortened as well.
            if (6 < Victims.Count) Victims.RemoveRange(6, (Victims.Count - 6));

            ows.Write(nAccessToken);
            ows.Write(Victims);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(69);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 70, with the same token, shop id and clipped order id as command 60.
        /// </summary>
        public bool SendPktBuyPackage(int nAccessToken, int nShopId, string szOrderId)
        {
            if (!ConfirmSendCommand(70)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(70, GetPacketSequence());

            // The cut keeps the first 32 characters; a shorter or equal-length order id passes
            // unchanged.
            if (32 < szOrderId.Length) szOrderId = szOrderId.Remove(32);

            ows.Write(nAccessToken);
            ows.Write(nShopId);
            ows.Write(szOrderId);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(70);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 71, token only.
        /// </summary>
        public bool SendPktGetShopBuyBriefs(int nAccessToken)
        {
            if (!ConfirmSendCommand(71)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(71, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(71);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 73: the token, a long target, two ints, then the list capped at 6. The list is
        /// written last even though it is trimmed before the first field goes into the stream.
        /// </summary>
        public bool SendPktCardUpgrade(int nAccessToken, long nTarget, int nGradeJokerType, int nGradeJokerCount, List<long> Victims)
        {
            if (!ConfirmSendCommand(73)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(73, GetPacketSequence());

            // Because trimming precedes every Write, a null Victims list throws before any field
            // is written, although the sequence value was already taken.
            if (6 < Victims.Count) Victims.RemoveRange(6, (Victims.Count - 6));

            ows.Write(nAccessToken);
            ows.Write(nTarget);
            ows.Write(nGradeJokerType);
            ows.Write(nGradeJokerCount);
            ows.Write(Victims);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(73);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 74: int token, two longs (target first, then victim), and an int. Command 75
        /// uses the identical layout, so only the number tells them apart.
        /// </summary>
        public bool SendPktRSkillChange(int nAccessToken, long nTarget, long nVictim, int nJokerType)
        {
            if (!ConfirmSendCommand(74)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(74, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nTarget);
            ows.Write(nVictim);
            ows.Write(nJokerType);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(74);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 75, with the same four fields in the same order as command 74.
        /// </summary>
        public bool SendPktStatUp(int nAccessToken, long nTarget, long nVictim, int nJokerType)
        {
            if (!ConfirmSendCommand(75)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(75, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nTarget);
            ows.Write(nVictim);
            ows.Write(nJokerType);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(75);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 76: the token, a long target, a list of longs capped at 50, then a list of ints
        /// capped at 12, in that order.
        /// </summary>
        public bool SendPktCardExpUp(int nAccessToken, long nTarget, List<long> Cards, List<int> Jokers)
        {
            if (!ConfirmSendCommand(76)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(76, GetPacketSequence());

            // Both caps edit the caller's lists: 55 cards and 15 jokers leave 50 and 12 behind. If
            // Cards is null the method throws before Jokers is checked; if only Jokers is null,
            // Cards has already been trimmed when the throw happens.
            if (50 < Cards.Count) Cards.RemoveRange(50, (Cards.Count - 50));
            if (12 < Jokers.Count) Jokers.RemoveRange(12, (Jokers.Count - 12));

            ows.Write(nAccessToken);
            ows.Write(nTarget);
            ows.Write(Cards);
            ows.Write(Jokers);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(76);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 77: token and shop id.
        /// </summary>
        public bool SendPktBuyPackageRune(int nAccessToken, int nShopId)
        {
            if (!ConfirmSendCommand(77)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(77, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nShopId);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(77);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 80: the token and an order id clipped to 32 characters.
        /// </summary>
        public bool SendPktPurchaseInAppProduct(int nAccessToken, string szOrderId)
        {
            if (!ConfirmSendCommand(80)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(80, GetPacketSequence());

            if (32 < szOrderId.Length) szOrderId = szOrderId.Remove(32);

            ows.Write(nAccessToken);
            ows.Write(szOrderId);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(80);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 81: the token, then an order id and a product id each clipped to 32 characters,
        /// then a purchase token clipped to 1024.
        /// </summary>
        public bool SendPktConsumeInAppProduct(int nAccessToken, string szOrderId, string szProductId, string szPurchaseToken)
        {
            if (!ConfirmSendCommand(81)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(81, GetPacketSequence());

            if (32 < szOrderId.Length) szOrderId = szOrderId.Remove(32);
            if (32 < szProductId.Length) szProductId = szProductId.Remove(32);
            // A purchase token of 1500 characters goes out as its first 1024, and the method still
            // returns true if Send accepts the shortened packet.
            if (1024 < szPurchaseToken.Length) szPurchaseToken = szPurchaseToken.Remove(1024);

            ows.Write(nAccessToken);
            ows.Write(szOrderId);
            ows.Write(szProductId);
            ows.Write(szPurchaseToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(81);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 82: the token, a transaction id clipped to 32 characters, and receipt data
        /// clipped to 6144 characters, the largest string cap in this class.
        /// </summary>
        public bool SendPktPaymentTransactionComplete(int nAccessToken, string szTransactionId, string szReceiptData)
        {
            if (!ConfirmSendCommand(82)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(82, GetPacketSequence());

            if (32 < szTransactionId.Length) szTransactionId = szTransactionId.Remove(32);
            // An over-long receipt is cut rather than rejected. The method's true result reflects
            // only Send, not whether the whole receipt fit.
            if (6144 < szReceiptData.Length) szReceiptData = szReceiptData.Remove(6144);

            ows.Write(nAccessToken);
            ows.Write(szTransactionId);
            ows.Write(szReceiptData);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(82);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 85: the token and nPayload, two ints written unchanged.
        /// </summary>
        public bool SendPktCheckPurchaseCondition(int nAccessToken, int nPayload)
        {
            if (!ConfirmSendCommand(85)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(85, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nPayload);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(85);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 90, token only.
        /// </summary>
        public bool SendPktRequestGameUserLeague(int nAccessToken)
        {
            if (!ConfirmSendCommand(90)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(90, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(90);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 91, token only.
        /// </summary>
        public bool SendPktRequestLeagueUsers(int nAccessToken)
        {
            if (!ConfirmSendCommand(91)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(91, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(91);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 110: the token and the quest id.
        /// </summary>
        public bool SendPktGetQuestReward(int nAccessToken, int nQuestId)
        {
            if (!ConfirmSendCommand(110)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(110, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nQuestId);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(110);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 111: the token and nBookId, the same two-int shape as command 24.
        /// </summary>
        public bool SendPktGetQuestBookReward(int nAccessToken, int nBookId)
        {
            if (!ConfirmSendCommand(111)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(111, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nBookId);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(111);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 200, token only.
        /// </summary>
        public bool SendPktAutoMatching(int nAccessToken)
        {
            if (!ConfirmSendCommand(200)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(200, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(200);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 201, token only.
        /// </summary>
        public bool SendPktCancelMatching(int nAccessToken)
        {
            if (!ConfirmSendCommand(201)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(201, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(201);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 300, token only.
        /// </summary>
        public bool SendPktBattleReady(int nAccessToken)
        {
            if (!ConfirmSendCommand(300)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(300, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(300);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 301: the token plus a CardDeckBrief, as in command 36.
        /// </summary>
        public bool SendPktUpdateBattleCardDeck(int nAccessToken, CardDeckBrief CardDeck)
        {
            if (!ConfirmSendCommand(301)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(301, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(CardDeck);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(301);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 310: the token and nBattleIdx.
        /// </summary>
        public bool SendPktGetRecordData(int nAccessToken, int nBattleIdx)
        {
            if (!ConfirmSendCommand(310)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(310, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nBattleIdx);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(310);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 311, token only.
        /// </summary>
        public bool SendPktGetBattleBrief(int nAccessToken)
        {
            if (!ConfirmSendCommand(311)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(311, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(311);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 312, token only.
        /// </summary>
        public bool SendPktGetBattleResult(int nAccessToken)
        {
            if (!ConfirmSendCommand(312)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(312, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(312);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 313, token only.
        /// </summary>
        public bool SendPktGetBattleCardDeck(int nAccessToken)
        {
            if (!ConfirmSendCommand(313)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(313, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(313);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 314, token only.
        /// </summary>
        public bool SendPktBattleOut(int nAccessToken)
        {
            if (!ConfirmSendCommand(314)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(314, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(314);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 350: the token and nDungeonIdx. Commands 355 and 356 send the same two ints.
        /// </summary>
        public bool SendPktRequestWantedDungeon(int nAccessToken, int nDungeonIdx)
        {
            if (!ConfirmSendCommand(350)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(350, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nDungeonIdx);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(350);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 351: the token, nDungeonIdx and nFloorIdx, in that order.
        /// </summary>
        public bool SendPktOpenWantedDungeonFloor(int nAccessToken, int nDungeonIdx, int nFloorIdx)
        {
            if (!ConfirmSendCommand(351)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(351, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nDungeonIdx);
            ows.Write(nFloorIdx);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(351);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 352, token only.
        /// </summary>
        public bool SendPktCloseWantedDungeonFloor(int nAccessToken)
        {
            if (!ConfirmSendCommand(352)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(352, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(352);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 353, token only.
        /// </summary>
        public bool SendPktWantedDungeonBattle(int nAccessToken)
        {
            if (!ConfirmSendCommand(353)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(353, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(353);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 354, token only.
        /// </summary>
        public bool SendPktWantedDungeonBattleEnd(int nAccessToken)
        {
            if (!ConfirmSendCommand(354)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(354, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(354);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 355: token and dungeon index.
        /// </summary>
        public bool SendPktRequestWantedDungeonReward(int nAccessToken, int nDungeonIdx)
        {
            if (!ConfirmSendCommand(355)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(355, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nDungeonIdx);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(355);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 356: token and dungeon index, the same body as command 355.
        /// </summary>
        public bool SendPktRequestWantedQuestReward(int nAccessToken, int nDungeonIdx)
        {
            if (!ConfirmSendCommand(356)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(356, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nDungeonIdx);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(356);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 357: the token plus a CardDeckBrief, the fourth command with this body.
        /// </summary>
        public bool SendPktUpdateWantedCardDeck(int nAccessToken, CardDeckBrief CardDeck)
        {
            if (!ConfirmSendCommand(357)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(357, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(CardDeck);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(357);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 400, token only.
        /// </summary>
        public bool SendPktGetTutorialState(int nAccessToken)
        {
            if (!ConfirmSendCommand(400)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(400, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(400);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 401: the token and a state string clipped to 64 characters.
        /// </summary>
        public bool SendPktUpdateTutorialState(int nAccessToken, string szState)
        {
            if (!ConfirmSendCommand(401)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(401, GetPacketSequence());

            // An 80-character state goes out as its first 64; only the local copy changes.
            if (64 < szState.Length) szState = szState.Remove(64);

            ows.Write(nAccessToken);
            ows.Write(szState);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(401);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 402: the token and nType. Command 3024 sends the same two-int body.
        /// </summary>
        public bool SendPktTutorialBuyPack(int nAccessToken, int nType)
        {
            if (!ConfirmSendCommand(402)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(402, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nType);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(402);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 500, token only.
        /// </summary>
        public bool SendPktRequestFriendList(int nAccessToken)
        {
            if (!ConfirmSendCommand(500)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(500, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(500);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 501: the token and a nickname clipped to 32 characters, the same limit command 3
        /// applies to its nickname.
        /// </summary>
        public bool SendPktAddFriend(int nAccessToken, string szNickName)
        {
            if (!ConfirmSendCommand(501)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(501, GetPacketSequence());

            if (32 < szNickName.Length) szNickName = szNickName.Remove(32);

            ows.Write(nAccessToken);
            ows.Write(szNickName);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(501);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 700: the token and a coupon id clipped to 64 characters.
        /// </summary>
        public bool SendPktEventUseCoupon(int nAccessToken, string szCouponId)
        {
            if (!ConfirmSendCommand(700)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(700, GetPacketSequence());

            if (64 < szCouponId.Length) szCouponId = szCouponId.Remove(64);

            ows.Write(nAccessToken);
            ows.Write(szCouponId);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(700);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 703, token only.
        /// </summary>
        public bool SendPktRequestEventReview(int nAccessToken)
        {
            if (!ConfirmSendCommand(703)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(703, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(703);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 704, token only.
        /// </summary>
        public bool SendPktEventReview(int nAccessToken)
        {
            if (!ConfirmSendCommand(704)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(704, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(704);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 3000, token only; the numbers from here on sit in a separate high range.
        /// </summary>
        public bool SendPktLimitedPvEOpenMode(int nAccessToken)
        {
            if (!ConfirmSendCommand(3000)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(3000, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(3000);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 3001, token only.
        /// </summary>
        public bool SendPktLimitedPvECloseMode(int nAccessToken)
        {
            if (!ConfirmSendCommand(3001)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(3001, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(3001);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 3002, token only.
        /// </summary>
        public bool SendPktLimitedPvEGetModeBrief(int nAccessToken)
        {
            if (!ConfirmSendCommand(3002)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(3002, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(3002);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 3003, token only.
        /// </summary>
        public bool SendPktLimitedPvEGetModeReward(int nAccessToken)
        {
            if (!ConfirmSendCommand(3003)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(3003, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(3003);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 3004, token only.
        /// </summary>
        public bool SendPktLimitedPvEGetRacePack(int nAccessToken)
        {
            if (!ConfirmSendCommand(3004)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(3004, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(3004);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 3005, token only.
        /// </summary>
        public bool SendPktLimitedPvEGiveUp(int nAccessToken)
        {
            if (!ConfirmSendCommand(3005)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(3005, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(3005);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 3010, token only.
        /// </summary>
        public bool SendPktLimitedPvECardPackOpen(int nAccessToken)
        {
            if (!ConfirmSendCommand(3010)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(3010, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(3010);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 3020: the token, the deck id, then Gids passed to a Write overload that takes an
        /// extra argument. Unlike every other list sender here, this method never calls RemoveRange
        /// or reads Count, so nothing in it changes or checks the caller's list before it is handed
        /// to Write.
        /// </summary>
        public bool SendPktLimitedPvESetCardDeck(int nAccessToken, int nDeckId, List<long> Gids)
        {
            if (!ConfirmSendCommand(3020)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(3020, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nDeckId);
            ows.Write(Gids, 8);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(3020);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 3021: the token plus a LimitedModeCardDeckBrief. That type differs from the
        /// CardDeckBrief used by commands 36, 40, 301 and 357, so a different Write overload is
        /// chosen.
        /// </summary>
        public bool SendPktLimitedPvEUpdateCardDeck(int nAccessToken, LimitedModeCardDeckBrief CardDeck)
        {
            if (!ConfirmSendCommand(3021)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(3021, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(CardDeck);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(3021);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 3022, with the same int, long, int layout as command 41.
        /// </summary>
        public bool SendPktLimitedPvECardSkillLevelUp(int nAccessToken, long nGid, int nSkillKind)
        {
            if (!ConfirmSendCommand(3022)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(3022, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nGid);
            ows.Write(nSkillKind);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(3022);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 3023, with the same token-and-long layout as command 42.
        /// </summary>
        public bool SendPktLimitedPvECardSkillReset(int nAccessToken, long nGid)
        {
            if (!ConfirmSendCommand(3023)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(3023, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nGid);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(3023);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 3024: the token and nType, as in command 402.
        /// </summary>
        public bool SendPktLimitedPvECardFilter(int nAccessToken, int nType)
        {
            if (!ConfirmSendCommand(3024)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(3024, GetPacketSequence());

            ows.Write(nAccessToken);
            ows.Write(nType);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(3024);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 3030, token only.
        /// </summary>
        public bool SendPktLimitedPvEOpenDungeonFloor(int nAccessToken)
        {
            if (!ConfirmSendCommand(3030)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(3030, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(3030);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 3031, token only.
        /// </summary>
        public bool SendPktLimitedPvECloseDungeonFloor(int nAccessToken)
        {
            if (!ConfirmSendCommand(3031)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(3031, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(3031);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 3032, token only.
        /// </summary>
        public bool SendPktLimitedPvEDungeonBattle(int nAccessToken)
        {
            if (!ConfirmSendCommand(3032)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(3032, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(3032);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 3040, token only.
        /// </summary>
        public bool SendPktLimitedPvERequestCardDeck(int nAccessToken)
        {
            if (!ConfirmSendCommand(3040)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(3040, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(3040);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 3041, token only.
        /// </summary>
        public bool SendPktLimitedPvERequestCardList(int nAccessToken)
        {
            if (!ConfirmSendCommand(3041)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(3041, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(3041);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 3050, token only.
        /// </summary>
        public bool SendPktLimitedPvERequestBestFloor(int nAccessToken)
        {
            if (!ConfirmSendCommand(3050)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(3050, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(3050);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 3061, token only.
        /// </summary>
        public bool SendPktCheckMessages(int nAccessToken)
        {
            if (!ConfirmSendCommand(3061)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(3061, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(3061);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Command 3070, token only; like every method above, it returns false only when the gate
        /// refuses or Send fails.
        /// </summary>
        public bool SendPktCheckDailyBonus(int nAccessToken)
        {
            if (!ConfirmSendCommand(3070)) return false;

            var ows = new PacketWriteStream();
            ows.PacketOpen(3070, GetPacketSequence());

            ows.Write(nAccessToken);
            
            var buffer = ows.PacketClose();
            if (Send(buffer))
            {
                OnSendCommand(3070);
                OnSendPacket(buffer);
            
                return true;
            }
            return false;
        }
    }
}
