/*
 * Defines fixed-layout records that are written to a PacketWriteStream and read back from a
 * PacketReadStream. Every struct implements ISerializeInterface and IDeserializeInterface with a
 * pair of methods that walk the fields in one order, one Write or Read per field, and add up the
 * counts those calls return. That call order is the wire layout. Serialize and Deserialize of a
 * struct must name the same fields, in the same order and with the same types; otherwise every
 * later field is read from the wrong position. List and string fields are passed together with a
 * const length declared on the struct, and WantedBrief nests two other structs from this file as
 * list elements.
 */
using System.Collections.Generic;

namespace Protocol
{
    /// <summary>
    /// Seven values per record: a long id, five ints and an int list passed with nLimitedMonIdLen.
    /// </summary>
    public struct LimitedModeBrief : ISerializeInterface, IDeserializeInterface
    {
        /// <summary>
        /// This length is passed with nLimitedMonId to both Write and Read. Changing it alters what
        /// both methods exchange for this field, so any reader of records written with the old
        /// value will disagree.
        /// </summary>
        public const int nLimitedMonIdLen = 5;

        public long nGid;
        public int nMode;
        public int nCardPackCount;
        public int nFailCount;              // PvE 랭킹에 사용할 실패 횟수
        public int nStage;                  // PvP and PvE 의 경우 1~8단계를 나타내는 값
        public int nFloor;                  // 1~8 단계의 각 층 계수를 나타내는 값으로, nStage 층에서 이번 ROUND 층 수
        public List<int> nLimitedMonId;                 // 프리 Pick 몬스터 리스트

        /// <summary>
        /// Writes the fields in declaration order and returns the sum of the counts the Write calls
        /// report. nGid goes through the long overload and the five ints through the int overload,
        /// so changing a field's type changes which overload runs.
        /// </summary>
        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(this.nGid);
            nWrote += stream.Write(this.nMode);
            nWrote += stream.Write(this.nCardPackCount);
            nWrote += stream.Write(this.nFailCount);
            nWrote += stream.Write(this.nStage);
            nWrote += stream.Write(this.nFloor);
            nWrote += stream.Write(this.nLimitedMonId, nLimitedMonIdLen);

            return nWrote;
        }
        /// <summary>
        /// Reads in exactly the order Serialize writes. The out arguments land straight in this
        /// struct's fields. Called on a copy, such as a value fetched from a List indexer, it fills
        /// the copy and leaves the stored element unchanged.
        /// </summary>
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out this.nGid);
            nRead += stream.Read(out this.nMode);
            nRead += stream.Read(out this.nCardPackCount);
            nRead += stream.Read(out this.nFailCount);
            nRead += stream.Read(out this.nStage);
            nRead += stream.Read(out this.nFloor);
            nRead += stream.Read(out this.nLimitedMonId, nLimitedMonIdLen);

            return nRead;
        }
    }
    /// <summary>
    /// Two-int record, nType then nCount. JokerBrief has the same types in the same order, so the
    /// two make identical sequences of Write calls.
    /// </summary>
    public struct LimitedModeRacePackBrief : ISerializeInterface, IDeserializeInterface
    {
        public int nType;
        public int nCount;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;
            
            nWrote += stream.Write(this.nType);
            nWrote += stream.Write(this.nCount);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out this.nType);
            nRead += stream.Read(out this.nCount);

            return nRead;
        }
    }
    /// <summary>
    /// Deck record like CardDeckBrief minus nDeckId and szDeckName: nDeckType, nDisposition, a list
    /// of long ids passed with nGidLen, then a bool.
    /// </summary>
    public struct LimitedModeCardDeckBrief : ISerializeInterface, IDeserializeInterface
    {
        /// <summary>
        /// Same value, 8, as CardDeckBrief.nGidLen, so both deck records pass the same length for
        /// their id lists.
        /// </summary>
        public const int nGidLen = 8;

        public int nDeckType;
        public int nDisposition;
        public List<long> nGid;
        public bool bRaceEffect;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(nDeckType);
            nWrote += stream.Write(nDisposition);
            // Passes the List<long> reference plus nGidLen. A struct created with default or an
            // empty new holds null here until a list is assigned.
            nWrote += stream.Write(nGid, nGidLen);
            nWrote += stream.Write(bRaceEffect);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out nDeckType);
            nRead += stream.Read(out nDisposition);
            nRead += stream.Read(out nGid, nGidLen);
            // The bool is read last, after the id list, mirroring Serialize; moving it earlier in
            // one method only would shift both values.
            nRead += stream.Read(out bRaceEffect);
            
            return nRead;
        }
    }
    /// <summary>
    /// One PvE ranking row. szNickName is passed with length 32, the same nickname length
    /// GameUserBrief and LeagueUserBrief declare.
    /// </summary>
    public struct LimitedModePvERankBrief : ISerializeInterface, IDeserializeInterface
    {
        public const int szNickNameLen = 32;

        public int nRank;
        public int nGameId;
        public string szNickName;
        public int nFloor;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(this.nRank);
            nWrote += stream.Write(this.nGameId);
            // The string overload takes szNickNameLen alongside the value; Deserialize passes the
            // same constant so both sides agree on this field.
            nWrote += stream.Write(this.szNickName, szNickNameLen);
            nWrote += stream.Write(this.nFloor);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out this.nRank);
            nRead += stream.Read(out this.nGameId);
            nRead += stream.Read(out this.szNickName, szNickNameLen);
            nRead += stream.Read(out this.nFloor);

            return nRead;
        }
    }
    /// <summary>
    /// Ranking row for a single user. The update date travels as a string with declared length
    /// szUpdateDateLen rather than as a number.
    /// </summary>
    public struct LimitedModePvEUserRankBrief : ISerializeInterface, IDeserializeInterface
    {
        public const int szUpdateDateLen = 32;

        public int nRank;
        public int nFloor;
        public string szUpdateDate;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(this.nRank);
            nWrote += stream.Write(this.nFloor);
            nWrote += stream.Write(this.szUpdateDate, szUpdateDateLen);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out this.nRank);
            nRead += stream.Read(out this.nFloor);
            // The date string is the last field, so any field added after it must be appended to
            // both methods after this call.
            nRead += stream.Read(out this.szUpdateDate, szUpdateDateLen);

            return nRead;
        }
    }
    /// <summary>
    /// Compact user record: id, nickname with length szNickNameLen, then the win total.
    /// </summary>
    public struct GameUserBrief : ISerializeInterface, IDeserializeInterface
    {
        public const int szNickNameLen = 32;

        public int nGameId;
        public string szNickName;
        public int nTotalWin;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(this.nGameId);
            nWrote += stream.Write(this.szNickName, szNickNameLen);
            nWrote += stream.Write(this.nTotalWin);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out this.nGameId);
            nRead += stream.Read(out this.szNickName, szNickNameLen);
            nRead += stream.Read(out this.nTotalWin);

            return nRead;
        }
    }
    /// <summary>
    /// Currency and ticket counters: the two amounts are long and the two tickets are int.
    /// EventRewardBrief carries gold, rune and premium ticket as int, so the two records are not
    /// interchangeable even where names match.
    /// </summary>
    public struct GameUserProperty : ISerializeInterface, IDeserializeInterface
    {
        public long nGameGold;
        public long nGameRune;
        public int nNormalTicket;
        public int nPremiumTicket;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(this.nGameGold);
            nWrote += stream.Write(this.nGameRune);
            nWrote += stream.Write(this.nNormalTicket);
            nWrote += stream.Write(this.nPremiumTicket);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out this.nGameGold);
            nRead += stream.Read(out this.nGameRune);
            nRead += stream.Read(out this.nNormalTicket);
            nRead += stream.Read(out this.nPremiumTicket);

            return nRead;
        }
    }
    /// <summary>
    /// Three long values written through the long overload in the order battle speed, gold, exp.
    /// </summary>
    public struct GameUserExpiration : ISerializeInterface, IDeserializeInterface
    {
        public long nBattleSpeed2xTick;
        public long nGold2xTick;
        public long nExp2xTick;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(this.nBattleSpeed2xTick);
            nWrote += stream.Write(this.nGold2xTick);
            nWrote += stream.Write(this.nExp2xTick);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out this.nBattleSpeed2xTick);
            nRead += stream.Read(out this.nGold2xTick);
            nRead += stream.Read(out this.nExp2xTick);

            return nRead;
        }
    }
    /// <summary>
    /// Bools are interleaved with ints (int, int, bool, int, int, bool). Reordering fields in one
    /// method without the other makes every value after the change come from the wrong overload.
    /// </summary>
    public struct GameUserOpenFlag : ISerializeInterface, IDeserializeInterface
    {
        public int nWeek;
        public int nInventoryMax;
        public bool bLimitedPvEOpen;
        public int nNormalDungeonMaxId;
        public int nBossRushDungeonMaxId;
        public bool bLimitedDungeonOpen;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(this.nWeek);
            nWrote += stream.Write(this.nInventoryMax);
            nWrote += stream.Write(this.bLimitedPvEOpen);
            nWrote += stream.Write(this.nNormalDungeonMaxId);
            nWrote += stream.Write(this.nBossRushDungeonMaxId);
            nWrote += stream.Write(this.bLimitedDungeonOpen);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out this.nWeek);
            nRead += stream.Read(out this.nInventoryMax);
            nRead += stream.Read(out this.bLimitedPvEOpen);
            nRead += stream.Read(out this.nNormalDungeonMaxId);
            nRead += stream.Read(out this.nBossRushDungeonMaxId);
            nRead += stream.Read(out this.bLimitedDungeonOpen);

            return nRead;
        }
    }
    /// <summary>
    /// Dungeon clear state: an id, an int list passed with nUnlockFloorLen 5, then a bool.
    /// </summary>
    public struct DungeonClearBrief : ISerializeInterface, IDeserializeInterface
    {
        public const int nUnlockFloorLen = 5;

        public int nId;
        public List<int> nUnlockFloor;
        public bool bRewardLimited;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(nId);
            nWrote += stream.Write(nUnlockFloor, nUnlockFloorLen);
            nWrote += stream.Write(bRewardLimited);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out nId);
            nRead += stream.Read(out nUnlockFloor, nUnlockFloorLen);
            nRead += stream.Read(out bRewardLimited);

            return nRead;
        }
    }
    /// <summary>
    /// Quest progress: an id, an int list passed with nValueLen 3 and a reward int, in that order.
    /// </summary>
    public struct QuestBrief : ISerializeInterface, IDeserializeInterface
    {
        public const int nValueLen = 3;

        public int nId;
        public List<int> nValue;
        public int nReward;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(nId);
            nWrote += stream.Write(nValue, nValueLen);
            nWrote += stream.Write(nReward);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out nId);
            nRead += stream.Read(out nValue, nValueLen);
            nRead += stream.Read(out nReward);

            return nRead;
        }
    }
    /// <summary>
    /// Three ints in the order quest index, object index, count.
    /// </summary>
    public struct QuestObjectiveBrief : ISerializeInterface, IDeserializeInterface
    {
        /// <summary>
        /// 퀘스트 objective similar condition
        /// </summary>
        public int nQuestIndex;
        public int nObjectIndex;
        public int nCount;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(nQuestIndex);
            nWrote += stream.Write(nObjectIndex);
            nWrote += stream.Write(nCount);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out nQuestIndex);
            nRead += stream.Read(out nObjectIndex);
            nRead += stream.Read(out nCount);

            return nRead;
        }
    }
    /// <summary>
    /// Full card record of 22 fields. It holds a long id, a code string passed with szCodeLen,
    /// three int lists passed with lengths 4, 3 and 3 (10 list entries if each is filled to its
    /// length), six stat ints, two bools, a long and two slot counters.
    /// </summary>
    public struct CardBrief : ISerializeInterface, IDeserializeInterface
    {
        public const int szCodeLen = 32;
        public const int nNormalSkillLevelLen = 4;
        /// <summary>
        /// Item ids and item parameters are each passed with length 3.
        /// </summary>
        public const int nItemIdLen = 3;
        public const int nItemParameterLen = 3;

        public long nGid;
        public string szCode;
        public int nLevel;
        public int nExp;
        public int nSkillPoint;
        public List<int> nNormalSkillLevel;
        public int nUltiSkillLevel;
        public int nRandomSkillIndex;
        public int nRandomSkillLevel;
        public int nStr;
        public int nDex;
        public int nAgi;
        public int nInt;
        public int nWis;
        public int nCon;
        public List<int> nItemId;
        public List<int> nItemParameter;
        public bool bExpBoost;
        public bool bLevel11Boost;
        public long nLevel11Date;
        public int nItemSlotNumber;
        public int nItemSlotExpansionCount;

        /// <summary>
        /// The first nine Write calls match CardSlimBrief.Serialize, using the same length
        /// constants. The other 13 follow after nRandomSkillLevel, so new fields belong after
        /// nItemSlotExpansionCount if that shared start must stay intact.
        /// </summary>
        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(nGid);
            nWrote += stream.Write(szCode, szCodeLen);
            nWrote += stream.Write(nLevel);
            nWrote += stream.Write(nExp);
            nWrote += stream.Write(nSkillPoint);
            nWrote += stream.Write(nNormalSkillLevel, nNormalSkillLevelLen);
            nWrote += stream.Write(nUltiSkillLevel);
            nWrote += stream.Write(nRandomSkillIndex);
            nWrote += stream.Write(nRandomSkillLevel);
            nWrote += stream.Write(nStr);
            nWrote += stream.Write(nDex);
            nWrote += stream.Write(nAgi);
            nWrote += stream.Write(nInt);
            nWrote += stream.Write(nWis);
            nWrote += stream.Write(nCon);
            nWrote += stream.Write(nItemId, nItemIdLen);
            nWrote += stream.Write(nItemParameter, nItemParameterLen);
            nWrote += stream.Write(bExpBoost);
            nWrote += stream.Write(bLevel11Boost);
            nWrote += stream.Write(nLevel11Date);
            nWrote += stream.Write(nItemSlotNumber);
            nWrote += stream.Write(nItemSlotExpansionCount);

            return nWrote;
        }
        /// <summary>
        /// Reads all 22 fields in the order Serialize writes them. The three list reads use the
        /// same constants, 4, 3 and 3, as the writes.
        /// </summary>
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out nGid);
            nRead += stream.Read(out szCode, szCodeLen);
            nRead += stream.Read(out nLevel);
            nRead += stream.Read(out nExp);
            nRead += stream.Read(out nSkillPoint);
            nRead += stream.Read(out nNormalSkillLevel, nNormalSkillLevelLen);
            nRead += stream.Read(out nUltiSkillLevel);
            nRead += stream.Read(out nRandomSkillIndex);
            nRead += stream.Read(out nRandomSkillLevel);
            nRead += stream.Read(out nStr);
            nRead += stream.Read(out nDex);
            nRead += stream.Read(out nAgi);
            nRead += stream.Read(out nInt);
            nRead += stream.Read(out nWis);
            nRead += stream.Read(out nCon);
            nRead += stream.Read(out nItemId, nItemIdLen);
            nRead += stream.Read(out nItemParameter, nItemParameterLen);
            nRead += stream.Read(out bExpBoost);
            nRead += stream.Read(out bLevel11Boost);
            nRead += stream.Read(out nLevel11Date);
            nRead += stream.Read(out nItemSlotNumber);
            nRead += stream.Read(out nItemSlotExpansionCount);

            return nRead;
        }
    }
    /// <summary>
    /// Leading part of CardBrief: the same first nine fields in the same order with the same length
    /// constants, stopping after nRandomSkillLevel.
    /// </summary>
    public struct CardSlimBrief : ISerializeInterface, IDeserializeInterface
    {
        public const int szCodeLen = 32;
        public const int nNormalSkillLevelLen = 4;

        public long nGid;
        public string szCode;
        public int nLevel;
        public int nExp;
        public int nSkillPoint;
        public List<int> nNormalSkillLevel;
        public int nUltiSkillLevel;
        public int nRandomSkillIndex;
        public int nRandomSkillLevel;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(nGid);
            nWrote += stream.Write(szCode, szCodeLen);
            nWrote += stream.Write(nLevel);
            nWrote += stream.Write(nExp);
            nWrote += stream.Write(nSkillPoint);
            nWrote += stream.Write(nNormalSkillLevel, nNormalSkillLevelLen);
            nWrote += stream.Write(nUltiSkillLevel);
            nWrote += stream.Write(nRandomSkillIndex);
            nWrote += stream.Write(nRandomSkillLevel);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out nGid);
            nRead += stream.Read(out szCode, szCodeLen);
            nRead += stream.Read(out nLevel);
            nRead += stream.Read(out nExp);
            nRead += stream.Read(out nSkillPoint);
            nRead += stream.Read(out nNormalSkillLevel, nNormalSkillLevelLen);
            nRead += stream.Read(out nUltiSkillLevel);
            nRead += stream.Read(out nRandomSkillIndex);
            nRead += stream.Read(out nRandomSkillLevel);

            return nRead;
        }
    }
    /// <summary>
    /// Only the card code. Each method makes a single call, so its return value is exactly what
    /// that one call reports.
    /// </summary>
    public struct CardSimpleBrief : ISerializeInterface, IDeserializeInterface
    {
        public const int szCodeLen = 32;

        public string szCode;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(szCode, szCodeLen);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out szCode, szCodeLen);

            return nRead;
        }
    }
    /// <summary>
    /// Named deck: id, type and disposition ints, a name passed with szDeckNameLen 32, eight long
    /// ids by nGidLen, then a bool.
    /// </summary>
    public struct CardDeckBrief : ISerializeInterface, IDeserializeInterface
    {
        public const int szDeckNameLen = 32;
        public const int nGidLen = 8;

        public int nDeckId;
        public int nDeckType;
        public int nDisposition;
        public string szDeckName;
        public List<long> nGid;
        public bool bRaceEffect;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(nDeckId);
            nWrote += stream.Write(nDeckType);
            nWrote += stream.Write(nDisposition);
            nWrote += stream.Write(szDeckName, szDeckNameLen);
            // The id list sits after the name and before the bool, the same relative place it has
            // in LimitedModeCardDeckBrief.
            nWrote += stream.Write(nGid, nGidLen);
            nWrote += stream.Write(bRaceEffect);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out nDeckId);
            nRead += stream.Read(out nDeckType);
            nRead += stream.Read(out nDisposition);
            nRead += stream.Read(out szDeckName, szDeckNameLen);
            nRead += stream.Read(out nGid, nGidLen);
            nRead += stream.Read(out bRaceEffect);

            return nRead;
        }
    }
    /// <summary>
    /// Two ints: avatar code then disposition.
    /// </summary>
    public struct CardDeckSimpleBrief : ISerializeInterface, IDeserializeInterface
    {
        public int nAvatarCode;
        public int nDisposition;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(nAvatarCode);
            nWrote += stream.Write(nDisposition);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out nAvatarCode);
            nRead += stream.Read(out nDisposition);

            return nRead;
        }
    }
    /// <summary>
    /// Same shape as LimitedModeRacePackBrief: nType then nCount, both int.
    /// </summary>
    public struct JokerBrief : ISerializeInterface, IDeserializeInterface
    {
        public int nType;
        public int nCount;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(nType);
            nWrote += stream.Write(nCount);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out nType);
            nRead += stream.Read(out nCount);

            return nRead;
        }
    }
    /// <summary>
    /// Five ints in the order league id, league type, rating, win, defeat.
    /// </summary>
    public struct GameUserLeagueBrief : ISerializeInterface, IDeserializeInterface
    {
        public int nLeagueId;
        public int nLeagueType;
        public int nRating;
        public int nWin;
        public int nDefeat;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(this.nLeagueId);
            nWrote += stream.Write(this.nLeagueType);
            nWrote += stream.Write(this.nRating);
            nWrote += stream.Write(this.nWin);
            nWrote += stream.Write(this.nDefeat);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out this.nLeagueId);
            nRead += stream.Read(out this.nLeagueType);
            nRead += stream.Read(out this.nRating);
            nRead += stream.Read(out this.nWin);
            nRead += stream.Read(out this.nDefeat);

            return nRead;
        }
    }
    /// <summary>
    /// League row. nRating comes before szNickName here, while in GameUserBrief the nickname
    /// follows nGameId directly, so the two rows are not interchangeable.
    /// </summary>
    public struct LeagueUserBrief : ISerializeInterface, IDeserializeInterface
    {
        public const int szNickNameLen = 32;

        public int nGameId;
        public int nRating;
        public string szNickName;
        public int nWin;
        public int nDefeat;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(this.nGameId);
            nWrote += stream.Write(this.nRating);
            nWrote += stream.Write(this.szNickName, szNickNameLen);
            nWrote += stream.Write(this.nWin);
            nWrote += stream.Write(this.nDefeat);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out this.nGameId);
            nRead += stream.Read(out this.nRating);
            nRead += stream.Read(out this.szNickName, szNickNameLen);
            nRead += stream.Read(out this.nWin);
            nRead += stream.Read(out this.nDefeat);

            return nRead;
        }
    }
    /// <summary>
    /// One dungeon entry for WantedBrief: a clear int and an int list passed with nFloorClearLen 3.
    /// </summary>
    public struct WantedDungeonBrief : ISerializeInterface, IDeserializeInterface
    {
        public const int nFloorClearLen = 3;

        public int nDungeonClear;
        public List<int> nFloorClear;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(nDungeonClear);
            nWrote += stream.Write(nFloorClear, nFloorClearLen);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out nDungeonClear);
            nRead += stream.Read(out nFloorClear, nFloorClearLen);

            return nRead;
        }
    }
    /// <summary>
    /// One quest entry for WantedBrief: clear then index, both int.
    /// </summary>
    public struct WantedQuestBrief : ISerializeInterface, IDeserializeInterface
    {
        public int nQuestClear;
        public int nQuestIndex;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(nQuestClear);
            nWrote += stream.Write(nQuestIndex);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out nQuestClear);
            nRead += stream.Read(out nQuestIndex);

            return nRead;
        }
    }
    /// <summary>
    /// Nested record: Dungeons and Quests are lists of the two structs above, each passed with
    /// length 8. If every list is filled to its declared length, one record holds 8 × (1 + 3) = 32
    /// dungeon ints plus 8 × 2 = 16 quest ints.
    /// </summary>
    public struct WantedBrief : ISerializeInterface, IDeserializeInterface
    {
        public const int DungeonsLen = 8;
        public const int QuestsLen = 8;

        public List<WantedDungeonBrief> Dungeons;
        public List<WantedQuestBrief> Quests;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            // Dungeons always go before Quests; Deserialize reads them in the same order with the
            // same constants.
            nWrote += stream.Write(Dungeons, DungeonsLen);
            nWrote += stream.Write(Quests, QuestsLen);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out Dungeons, DungeonsLen);
            nRead += stream.Read(out Quests, QuestsLen);

            return nRead;
        }
    }
    /// <summary>
    /// Two bools then two ints: main theme, effect audio, chatting, challenge.
    /// </summary>
    public struct ConfigBrief : ISerializeInterface, IDeserializeInterface
    {
        public bool bMainTheme;
        public bool bEffectAudio;
        public int nChatting;
        public int nChallenge;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(bMainTheme);
            nWrote += stream.Write(bEffectAudio);
            nWrote += stream.Write(nChatting);
            nWrote += stream.Write(nChallenge);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out bMainTheme);
            nRead += stream.Read(out bEffectAudio);
            nRead += stream.Read(out nChatting);
            nRead += stream.Read(out nChallenge);

            return nRead;
        }
    }
    /// <summary>
    /// Reward amounts are all int, including gold and rune.
    /// </summary>
    public struct EventRewardBrief : ISerializeInterface, IDeserializeInterface
    {
        public int nType;
        public int nGold;
        public int nRune;
        public int nPremiumTicket;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(nType);
            nWrote += stream.Write(nGold);
            nWrote += stream.Write(nRune);
            nWrote += stream.Write(nPremiumTicket);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;
            nRead += stream.Read(out nType);
            nRead += stream.Read(out nGold);
            nRead += stream.Read(out nRune);
            nRead += stream.Read(out nPremiumTicket);

            return nRead;
        }
    }
    /// <summary>
    /// Shop id and count, the same types in the same order as ShopBuyBrief.
    /// </summary>
    public struct CardPackBrief : ISerializeInterface, IDeserializeInterface
    {
        public int nShopId;
        public int nCount;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(nShopId);
            nWrote += stream.Write(nCount);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out nShopId);
            nRead += stream.Read(out nCount);

            return nRead;
        }
    }
    /// <summary>
    /// Three ints followed by a long, so nData is the only field here written through the long
    /// overload.
    /// </summary>
    public struct PackageBrief : ISerializeInterface, IDeserializeInterface
    {
        public int nType;
        public int nShopId;
        public int nValue;
        public long nData;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(nType);
            nWrote += stream.Write(nShopId);
            nWrote += stream.Write(nValue);
            nWrote += stream.Write(nData);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out nType);
            nRead += stream.Read(out nShopId);
            nRead += stream.Read(out nValue);
            nRead += stream.Read(out nData);

            return nRead;
        }
    }
    /// <summary>
    /// Same layout as CardPackBrief: nShopId then nCount.
    /// </summary>
    public struct ShopBuyBrief : ISerializeInterface, IDeserializeInterface
    {
        public int nShopId;
        public int nCount;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(this.nShopId);
            nWrote += stream.Write(this.nCount);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out this.nShopId);
            nRead += stream.Read(out this.nCount);

            return nRead;
        }
    }
    /// <summary>
    /// Message record: two ints, a code passed with szCodeLen 32, two ints, then start and end as
    /// long.
    /// </summary>
    public struct MessageBrief : ISerializeInterface, IDeserializeInterface
    {
        public const int szCodeLen = 32;

        public int nId;
        public int nType;
        public string szCode;
        public int nItemId;
        public int nAmount;
        public long nStartTime;
        public long nEndTime;

        public int Serialize(PacketWriteStream stream)
        {
            int nWrote = 0;

            nWrote += stream.Write(nId);
            nWrote += stream.Write(nType);
            nWrote += stream.Write(szCode, szCodeLen);
            nWrote += stream.Write(nItemId);
            nWrote += stream.Write(nAmount);
            nWrote += stream.Write(nStartTime);
            nWrote += stream.Write(nEndTime);

            return nWrote;
        }
        public int Deserialize(PacketReadStream stream)
        {
            int nRead = 0;

            nRead += stream.Read(out nId);
            nRead += stream.Read(out nType);
            nRead += stream.Read(out szCode, szCodeLen);
            nRead += stream.Read(out nItemId);
            nRead += stream.Read(out nAmount);
            nRead += stream.Read(out nStartTime);
            nRead += stream.Read(out nEndTime);

            return nRead;
        }
    }
}
