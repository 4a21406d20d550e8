/*
 * Loads two game data tables from binary database files into static lists and serves them by
 * position. For each class, Load gets a BinaryReader from DatabaseReader and hands it to Read,
 * which takes a record count and then parses that many records in a fixed field order. Read
 * appends each new object to the class's static list and never clears that list. Shop card rows
 * hold only plain values and strings. Reward table rows also hold item IDs, which
 * ResolveDependances later turns into DataItem references, so it has to run after Read has filled
 * the list.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// One row of the shop card table: flags, ranges, prices, counts, three rate lists and five
/// strings, all set once by Read and exposed through getters.
/// </summary>
public class DataShopCard
{
    /// <summary>
    /// Sentinel index that the uint GetByID overload rejects; it equals uint.MaxValue.
    /// </summary>
    public const uint INVALID_DATA_INDEX = 0xFFFFFFFF;
    /// <summary>
    /// Values are consecutive from 0, and SHOPCARD_MAX is one past the last, so it can serve as a
    /// count of the named entries.
    /// </summary>
    public enum eShopCardIds
    {
        SHOPCARD_NORMAL_SINGLE=0,
        SHOPCARD_PREMIUM_SINGLE=1,
        SHOPCARD_NORMAL_PACK=2,
        SHOPCARD_LIGHT_PACK=3,
        SHOPCARD_DARK_PACK=4,
        SHOPCARD_JOKER_SINGLE=5,
        SHOPCARD_JOKER_PACK=6,
        SHOPCARD_JOKER_ELITE=7,
        SHOPCARD_JOKER_EPIC=8,
        SHOPCARD_JOKER_LEGEND=9,
        SHOPCARD_HUMAN_PACK=10,
        SHOPCARD_IMP_PACK=11,
        SHOPCARD_DWARF_PACK=12,
        SHOPCARD_ELF_PACK=13,
        SHOPCARD_MINOTA_PACK=14,
        SHOPCARD_SHADOW_PACK=15,
        SHOPCARD_TWINS_PACK=16,
        SHOPCARD_CHALLENGE_PACK=17,
        SHOPCARD_EXPERT_SINGLE=18,
        SHOPCARD_ELITE_SINGLE=19,
        SHOPCARD_EPIC_SINGLE=20,
        SHOPCARD_LEGEND_SINGLE=21,
        SHOPCARD_LOL_SINGLE=22,
        SHOPCARD_HUMAN_SINGLE=23,
        SHOPCARD_IMP_SINGLE=24,
        SHOPCARD_DWARF_SINGLE=25,
        SHOPCARD_ELF_SINGLE=26,
        SHOPCARD_MINOTA_SINGLE=27,
        SHOPCARD_SHADOW_SINGLE=28,
        SHOPCARD_TWINS_SINGLE=29,
        SHOPCARD_HUMAN_PACK_S=30,
        SHOPCARD_IMP_PACK_S=31,
        SHOPCARD_DWARF_PACK_S=32,
        SHOPCARD_ELF_PACK_S=33,
        SHOPCARD_NEW_JOKER_SINGLE=34,
        SHOPCARD_NEW_JOKER_HIGH_SINGLE=35,
        SHOPCARD_NEW_JOKER_PACK=36,
        SHOPCARD_NEW_JOKER_GRADE_PACK=37,
        SHOPCARD_NEW_JOKER_CHAIN_PACK=38,
        SHOPCARD_JOKER_NOVICE=39,
        SHOPCARD_JOKER_EXPERT=40,
        SHOPCARD_JOKER_PHASE1=41,
        SHOPCARD_JOKER_PHASE2=42,
        SHOPCARD_JOKER_PHASE3=43,
        SHOPCARD_JOKER_PHASE4=44,
        SHOPCARD_COUNTER_SINGLE_A=45,
        SHOPCARD_COUNTER_SINGLE_B=46,
        SHOPCARD_COUNTER_SINGLE_D=47,
        SHOPCARD_NEW_JOKER_STAT_PACK=48,
        SHOPCARD_SHAMAN_SINGLE=49,
        SHOPCARD_MAX=50
    };
    /// <summary>
    /// Read from each record, but GetByID looks rows up by their list position and never compares
    /// this value.
    /// </summary>
    private uint m_ID;
    private bool m_ShopShow;
    private bool m_OnSale;
    private bool m_Recommend;
    private uint m_Range1;
    private uint m_Range2;
    private uint m_Range3;
    private int m_UniqueID;
    private int m_Order;
    private int m_ItemType;
    private int m_Timelimit;
    private int m_Limit;
    private int m_Discount;
    private int m_Rune;
    private int m_Gold;
    private int m_NormalCard;
    private int m_JokerCard;
    /// <summary>
    /// Filled by Read with exactly m_Rate1Count int32 values; m_Rate2 and m_Rate3 follow the same
    /// pattern with their own counts.
    /// </summary>
    private List<int> m_Rate1=new List<int>();
    /// <summary>
    /// Set from the file before its list entries are read, so it matches m_Rate1.Count unless the
    /// list is changed elsewhere.
    /// </summary>
    public uint m_Rate1Count;
    public List<uint> m_propertyIDRate1=new List<uint>();
    private List<int> m_Rate2=new List<int>();
    public uint m_Rate2Count;
    public List<uint> m_propertyIDRate2=new List<uint>();
    private List<int> m_Rate3=new List<int>();
    public uint m_Rate3Count;
    public List<uint> m_propertyIDRate3=new List<uint>();
    private string m_ItemName;
    private string m_Webview;
    private string m_Texture;
    private string m_RefSheet;
    private string m_ItemDesc;
    /// <summary>
    /// Holds the count from the header of the most recently read file, not the length of
    /// m_ShopCardObjects, because Read appends without clearing.
    /// </summary>
    public static uint m_ShopCardObjectsCount=0;	
    /// <summary>
    /// Private, so only Read can create rows and every row comes from the file.
    /// </summary>
    private DataShopCard()
    {
    }
    /// <summary>
    /// Shared static storage: the position here is the ID that GetByID accepts.
    /// </summary>
    public static List<DataShopCard> m_ShopCardObjects=new List<DataShopCard>();
    ~DataShopCard()
    {
    }
    /// <summary>
    /// Returns null rather than throwing for a negative or too large index; for example, with 50
    /// rows loaded, ID 50 or -1 gives null.
    /// </summary>
    public static DataShopCard GetByID(int ID)
    {
        if (ID >= 0 && ID < m_ShopCardObjects.Count)
        {
            return m_ShopCardObjects[ID];
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// Rejects the sentinel explicitly and any index at or beyond the list length, then casts to
    /// int for the list indexer.
    /// </summary>
    public static DataShopCard GetByID(uint ID)
    {
        if (ID != INVALID_DATA_INDEX && ID < m_ShopCardObjects.Count)
        {
            return m_ShopCardObjects[(int)ID];
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// Reports the header count, which can differ from the number of objects in m_ShopCardObjects
    /// if Read has run more than once.
    /// </summary>
    public static int GetDataCount()
    {
        return (int)m_ShopCardObjectsCount;
    }
    public uint GetID()
    {
        return m_ID;
    }
    public bool GetShopShow()
    {
        return m_ShopShow;
    }
    public bool GetOnSale()
    {
        return m_OnSale;
    }
    public bool GetRecommend()
    {
        return m_Recommend;
    }
    public uint GetRange1()
    {
        return m_Range1;
    }
    public uint GetRange2()
    {
        return m_Range2;
    }
    public uint GetRange3()
    {
        return m_Range3;
    }
    public int GetUniqueID()
    {
        return m_UniqueID;
    }
    public int GetOrder()
    {
        return m_Order;
    }
    public int GetItemType()
    {
        return m_ItemType;
    }
    public int GetTimelimit()
    {
        return m_Timelimit;
    }
    public int GetLimit()
    {
        return m_Limit;
    }
    public int GetDiscount()
    {
        return m_Discount;
    }
    public int GetRune()
    {
        return m_Rune;
    }
    public int GetGold()
    {
        return m_Gold;
    }
    public int GetNormalCard()
    {
        return m_NormalCard;
    }
    public int GetJokerCard()
    {
        return m_JokerCard;
    }
    /// <summary>
    /// Indexes the list directly, so an index outside 0..GetRate1Count()-1 throws
    /// ArgumentOutOfRangeException instead of returning a default like GetByID.
    /// </summary>
    public int GetRate1(int index)
    {
        return m_Rate1[ index];
    }
    public int GetRate1Count()
    {
        return (int)m_Rate1Count;
    }
    public int GetRate2(int index)
    {
        return m_Rate2[ index];
    }
    public int GetRate2Count()
    {
        return (int)m_Rate2Count;
    }
    public int GetRate3(int index)
    {
        return m_Rate3[ index];
    }
    public int GetRate3Count()
    {
        return (int)m_Rate3Count;
    }
    public string GetItemName()
    {
        return m_ItemName;
    }
    public string GetWebview()
    {
        return m_Webview;
    }
    public string GetTexture()
    {
        return m_Texture;
    }
    public string GetRefSheet()
    {
        return m_RefSheet;
    }
    public string GetItemDesc()
    {
        return m_ItemDesc;
    }
    /// <summary>
    /// Gets the reader for the shop card database file, parses it, closes it and passes on Read's
    /// result.
    /// </summary>
    public static bool Load()
    {
        bool Result = false;
        BinaryReader fileStream = DatabaseReader.LoadDataBaseFile(DatabaseReader.EDataBaseFile.DBF_SHOPCARD);
        Result= Read(fileStream);
        fileStream.Close();
        return Result;
    }
    /// <summary>
    /// The field order below must match the file layout exactly; reading one field too few or too
    /// many shifts every later value and record.
    /// </summary>
    private static bool Read(BinaryReader fileStream)
    {
        // Count of records in the file; the loop below reads exactly this many records.
        m_ShopCardObjectsCount = fileStream.ReadUInt32();
        for (int i = 0; i < m_ShopCardObjectsCount; i++)
        {
            DataShopCard CurObj = new DataShopCard();
            CurObj.m_ID = fileStream.ReadUInt32();
            // Flags are stored as uint32; any nonzero value, for example 2, becomes true and only
            // 0 becomes false.
            CurObj.m_ShopShow = fileStream.ReadUInt32() == 0 ? false : true;
            CurObj.m_OnSale = fileStream.ReadUInt32() == 0 ? false : true;
            CurObj.m_Recommend = fileStream.ReadUInt32() == 0 ? false : true;
            CurObj.m_Range1 = fileStream.ReadUInt32();
            CurObj.m_Range2 = fileStream.ReadUInt32();
            CurObj.m_Range3 = fileStream.ReadUInt32();
            CurObj.m_UniqueID = fileStream.ReadInt32();
            CurObj.m_Order = fileStream.ReadInt32();
            CurObj.m_ItemType = fileStream.ReadInt32();
            CurObj.m_Timelimit = fileStream.ReadInt32();
            CurObj.m_Limit = fileStream.ReadInt32();
            CurObj.m_Discount = fileStream.ReadInt32();
            CurObj.m_Rune = fileStream.ReadInt32();
            CurObj.m_Gold = fileStream.ReadInt32();
            CurObj.m_NormalCard = fileStream.ReadInt32();
            CurObj.m_JokerCard = fileStream.ReadInt32();
            // Five uint32 values sit here in each record; they are read and discarded only so the
            // stream stays aligned for the rate counts that follow.
            fileStream.ReadUInt32();
            fileStream.ReadUInt32();
            fileStream.ReadUInt32();
            fileStream.ReadUInt32();
            fileStream.ReadUInt32();
            // Each rate list is stored as a uint32 count followed by that many int32 values; a
            // count of 0 leaves the list empty and moves straight to the next count.
            CurObj.m_Rate1Count= fileStream.ReadUInt32();
            if (CurObj.m_Rate1Count != 0)
            {
                for (int j = 0; j < CurObj.m_Rate1Count; j++)
                {
                    int rate1 = fileStream.ReadInt32();
                    CurObj.m_Rate1.Add(rate1);
                }
            }
            CurObj.m_Rate2Count = fileStream.ReadUInt32();
            if (CurObj.m_Rate2Count != 0)
            {
                for (int j = 0; j < CurObj.m_Rate2Count; j++)
                {
                    int rate2 = fileStream.ReadInt32();
                    CurObj.m_Rate2.Add(rate2);
                }
            }
            CurObj.m_Rate3Count = fileStream.ReadUInt32();
            if (CurObj.m_Rate3Count != 0)
            {
                for (int j = 0; j < CurObj.m_Rate3Count; j++)
                {
                    int rate3 = fileStream.ReadInt32();
                    CurObj.m_Rate3.Add(rate3);
                }
            }
            // Strings are stored as a uint32 length that counts one trailing byte after the text;
            // a length that is not positive after the cast to int leaves the field null.
            int strLenth = (int)fileStream.ReadUInt32();
            if (strLenth > 0)
            {
                // With a stored length of 6, five bytes are decoded as UTF-8 text and the sixth is
                // read by ReadByte and dropped, which keeps the reader on the next field.
                byte[] strRead = fileStream.ReadBytes(strLenth - 1);
                fileStream.ReadByte();
                CurObj.m_ItemName = System.Text.Encoding.UTF8.GetString(strRead);
            }
            strLenth = (int)fileStream.ReadUInt32();
            if (strLenth > 0)
            {
                byte[] strRead = fileStream.ReadBytes(strLenth - 1);
                fileStream.ReadByte();
                CurObj.m_Webview = System.Text.Encoding.UTF8.GetString(strRead);
            }
            strLenth = (int)fileStream.ReadUInt32();
            if (strLenth > 0)
            {
                byte[] strRead = fileStream.ReadBytes(strLenth - 1);
                fileStream.ReadByte();
                CurObj.m_Texture = System.Text.Encoding.UTF8.GetString(strRead);
            }
            strLenth = (int)fileStream.ReadUInt32();
            if (strLenth > 0)
            {
                byte[] strRead = fileStream.ReadBytes(strLenth - 1);
                fileStream.ReadByte();
                CurObj.m_RefSheet = System.Text.Encoding.UTF8.GetString(strRead);
            }
            strLenth = (int)fileStream.ReadUInt32();
            if (strLenth > 0)
            {
                byte[] strRead = fileStream.ReadBytes(strLenth - 1);
                fileStream.ReadByte();
                CurObj.m_ItemDesc = System.Text.Encoding.UTF8.GetString(strRead);
            }
            // Added only after every field of the record has been read, so a read that throws
            // partway through a record does not leave a half-filled row in the list.
            m_ShopCardObjects.Add(CurObj);
        }

        fileStream.Close();
        return true;
    }
    /// <summary>
    /// Shop card rows keep no references to other tables, so there is nothing to link after
    /// loading.
    /// </summary>
    public static void ResolveDependances()
    {
    }


}
/// <summary>
/// One row of the reward table: a list of rates, a code string and a list of DataItem references,
/// which ResolveDependances fills after Read has run.
/// </summary>
public class DataRewardTable
{
    public const uint INVALID_DATA_INDEX = 0xFFFFFFFF;
    /// <summary>
    /// Consecutive values from 0, with REWARDTABLE_MAX one past the last named entry.
    /// </summary>
    public enum eRewardTableIds
    {
        REWARDTABLE_GO01=0,
        REWARDTABLE_GO02=1,
        REWARDTABLE_GO03=2,
        REWARDTABLE_GO04=3,
        REWARDTABLE_GO05=4,
        REWARDTABLE_TR01=5,
        REWARDTABLE_TR02=6,
        REWARDTABLE_TR03=7,
        REWARDTABLE_GM01=8,
        REWARDTABLE_GM02=9,
        REWARDTABLE_GM03=10,
        REWARDTABLE_SP21=11,
        REWARDTABLE_SP22=12,
        REWARDTABLE_SP23=13,
        REWARDTABLE_OU01=14,
        REWARDTABLE_OU02=15,
        REWARDTABLE_OU03=16,
        REWARDTABLE_OC01=17,
        REWARDTABLE_OC02=18,
        REWARDTABLE_OC03=19,
        REWARDTABLE_OC04=20,
        REWARDTABLE_OC05=21,
        REWARDTABLE_CY01=22,
        REWARDTABLE_CY02=23,
        REWARDTABLE_CY03=24,
        REWARDTABLE_HY01=25,
        REWARDTABLE_HY02=26,
        REWARDTABLE_HY03=27,
        REWARDTABLE_GM11=28,
        REWARDTABLE_GM12=29,
        REWARDTABLE_GM13=30,
        REWARDTABLE_DK01=31,
        REWARDTABLE_DK02=32,
        REWARDTABLE_DK03=33,
        REWARDTABLE_ZM01=34,
        REWARDTABLE_ZM02=35,
        REWARDTABLE_ZM03=36,
        REWARDTABLE_ZM04=37,
        REWARDTABLE_ZM05=38,
        REWARDTABLE_GH01=39,
        REWARDTABLE_GH02=40,
        REWARDTABLE_GH03=41,
        REWARDTABLE_GH04=42,
        REWARDTABLE_GH05=43,
        REWARDTABLE_WT01=44,
        REWARDTABLE_WT02=45,
        REWARDTABLE_WT03=46,
        REWARDTABLE_NC01=47,
        REWARDTABLE_NC02=48,
        REWARDTABLE_NC03=49,
        REWARDTABLE_LC01=50,
        REWARDTABLE_LC02=51,
        REWARDTABLE_LC03=52,
        REWARDTABLE_LC04=53,
        REWARDTABLE_LC05=54,
        REWARDTABLE_DN01=55,
        REWARDTABLE_DN02=56,
        REWARDTABLE_DN03=57,
        REWARDTABLE_DN04=58,
        REWARDTABLE_DN05=59,
        REWARDTABLE_WR01=60,
        REWARDTABLE_WR02=61,
        REWARDTABLE_WR03=62,
        REWARDTABLE_WR04=63,
        REWARDTABLE_WR05=64,
        REWARDTABLE_NC11=65,
        REWARDTABLE_NC12=66,
        REWARDTABLE_NC13=67,
        REWARDTABLE_DN11=68,
        REWARDTABLE_DN12=69,
        REWARDTABLE_DN13=70,
        REWARDTABLE_DR21=71,
        REWARDTABLE_DR22=72,
        REWARDTABLE_DR23=73,
        REWARDTABLE_DR24=74,
        REWARDTABLE_DR25=75,
        REWARDTABLE_LC11=76,
        REWARDTABLE_LC12=77,
        REWARDTABLE_LC13=78,
        REWARDTABLE_LC14=79,
        REWARDTABLE_LC15=80,
        REWARDTABLE_KE01=81,
        REWARDTABLE_KE02=82,
        REWARDTABLE_KE03=83,
        REWARDTABLE_KE04=84,
        REWARDTABLE_KE05=85,
        REWARDTABLE_TR11=86,
        REWARDTABLE_TR12=87,
        REWARDTABLE_TR13=88,
        REWARDTABLE_OU11=89,
        REWARDTABLE_OU12=90,
        REWARDTABLE_OU13=91,
        REWARDTABLE_CY11=92,
        REWARDTABLE_CY12=93,
        REWARDTABLE_CY13=94,
        REWARDTABLE_DR01=95,
        REWARDTABLE_DR02=96,
        REWARDTABLE_DR03=97,
        REWARDTABLE_DR04=98,
        REWARDTABLE_DR05=99,
        REWARDTABLE_OG01=100,
        REWARDTABLE_OG02=101,
        REWARDTABLE_OG03=102,
        REWARDTABLE_OG04=103,
        REWARDTABLE_OG05=104,
        REWARDTABLE_SP01=105,
        REWARDTABLE_SP02=106,
        REWARDTABLE_SP03=107,
        REWARDTABLE_DR31=108,
        REWARDTABLE_DR32=109,
        REWARDTABLE_DR33=110,
        REWARDTABLE_DR11=111,
        REWARDTABLE_DR12=112,
        REWARDTABLE_DR13=113,
        REWARDTABLE_DR14=114,
        REWARDTABLE_DR15=115,
        REWARDTABLE_DK11=116,
        REWARDTABLE_DK12=117,
        REWARDTABLE_DK13=118,
        REWARDTABLE_QS01=119,
        REWARDTABLE_QS02=120,
        REWARDTABLE_QS03=121,
        REWARDTABLE_QS04=122,
        REWARDTABLE_QS05=123,
        REWARDTABLE_SP11=124,
        REWARDTABLE_SP12=125,
        REWARDTABLE_SP13=126,
        REWARDTABLE_SP14=127,
        REWARDTABLE_SP15=128,
        REWARDTABLE_QS11=129,
        REWARDTABLE_QS12=130,
        REWARDTABLE_QS13=131,
        REWARDTABLE_QS14=132,
        REWARDTABLE_QS15=133,
        REWARDTABLE_LE01=134,
        REWARDTABLE_LE02=135,
        REWARDTABLE_LE03=136,
        REWARDTABLE_LE04=137,
        REWARDTABLE_LE05=138,
        REWARDTABLE_KB01=139,
        REWARDTABLE_KB02=140,
        REWARDTABLE_KB03=141,
        REWARDTABLE_SQ01=142,
        REWARDTABLE_SQ02=143,
        REWARDTABLE_SQ03=144,
        REWARDTABLE_HY11=145,
        REWARDTABLE_HY12=146,
        REWARDTABLE_HY13=147,
        REWARDTABLE_VM01=148,
        REWARDTABLE_VM02=149,
        REWARDTABLE_VM03=150,
        REWARDTABLE_VM04=151,
        REWARDTABLE_KB11=152,
        REWARDTABLE_KB12=153,
        REWARDTABLE_KB13=154,
        REWARDTABLE_SQ11=155,
        REWARDTABLE_SQ12=156,
        REWARDTABLE_SQ13=157,
        REWARDTABLE_VW01=158,
        REWARDTABLE_VW02=159,
        REWARDTABLE_VW03=160,
        REWARDTABLE_VM11=161,
        REWARDTABLE_VM12=162,
        REWARDTABLE_VM13=163,
        REWARDTABLE_VM14=164,
        REWARDTABLE_HU01=165,
        REWARDTABLE_HU02=166,
        REWARDTABLE_HU03=167,
        REWARDTABLE_HU04=168,
        REWARDTABLE_HU05=169,
        REWARDTABLE_LF01=170,
        REWARDTABLE_LF02=171,
        REWARDTABLE_LF03=172,
        REWARDTABLE_LF04=173,
        REWARDTABLE_LF05=174,
        REWARDTABLE_DF01=175,
        REWARDTABLE_DF02=176,
        REWARDTABLE_DF03=177,
        REWARDTABLE_DF04=178,
        REWARDTABLE_DF05=179,
        REWARDTABLE_IM01=180,
        REWARDTABLE_IM02=181,
        REWARDTABLE_IM03=182,
        REWARDTABLE_IM04=183,
        REWARDTABLE_IM05=184,
        REWARDTABLE_MT01=185,
        REWARDTABLE_MT02=186,
        REWARDTABLE_MT03=187,
        REWARDTABLE_MT04=188,
        REWARDTABLE_MT05=189,
        REWARDTABLE_SE01=190,
        REWARDTABLE_SE02=191,
        REWARDTABLE_SE03=192,
        REWARDTABLE_SE04=193,
        REWARDTABLE_SE05=194,
        REWARDTABLE_TW01=195,
        REWARDTABLE_TW02=196,
        REWARDTABLE_TW03=197,
        REWARDTABLE_TW04=198,
        REWARDTABLE_TW05=199,
        REWARDTABLE_MAX=200
    };
    private uint m_ID;
    /// <summary>
    /// Filled by Read with m_RewardRateCount uint32 values in file order.
    /// </summary>
    private List<uint> m_RewardRate=new List<uint>();
    public uint m_RewardRateCount;
    public List<uint> m_propertyIDRewardRate=new List<uint>();
    private string m_RewardCode;
    /// <summary>
    /// Read fills this with one null per stored item ID; ResolveDependances then replaces each null
    /// with the item looked up for the ID in the same position.
    /// </summary>
    private List<DataItem> m_RewardItem=new List<DataItem>();
    public uint m_RewardItemCount;
    /// <summary>
    /// Raw item IDs from the file, parallel to m_RewardItem: entry j here is the ID for slot j
    /// there.
    /// </summary>
    public List<uint> m_propertyIDRewardItem=new List<uint>();
    /// <summary>
    /// Header count from the last file read, used as the loop bound in ResolveDependances.
    /// </summary>
    public static uint m_RewardTableObjectsCount=0;	
    private DataRewardTable()
    {
    }
    public static List<DataRewardTable> m_RewardTableObjects=new List<DataRewardTable>();
    ~DataRewardTable()
    {
    }
    /// <summary>
    /// Same lookup by position as the shop card table: out of range gives null.
    /// </summary>
    public static DataRewardTable GetByID(int ID)
    {
        if (ID >= 0 && ID < m_RewardTableObjects.Count)
        {
            return m_RewardTableObjects[ID];
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// Returns null for INVALID_DATA_INDEX or for any index at or past the list length.
    /// </summary>
    public static DataRewardTable GetByID(uint ID)
    {
        if (ID != INVALID_DATA_INDEX && ID < m_RewardTableObjects.Count)
        {
            return m_RewardTableObjects[(int)ID];
        }
        else
        {
            return null;
        }
    }
    public static int GetDataCount()
    {
        return (int)m_RewardTableObjectsCount;
    }
    public uint GetID()
    {
        return m_ID;
    }
    public uint GetRewardRate(int index)
    {
        return m_RewardRate[ index];
    }
    public int GetRewardRateCount()
    {
        return (int)m_RewardRateCount;
    }
    public string GetRewardCode()
    {
        return m_RewardCode;
    }
    /// <summary>
    /// Before ResolveDependances runs, every slot holds null; afterwards it holds whatever
    /// DataItem.GetByID returned for that slot's ID.
    /// </summary>
    public DataItem GetRewardItem(int index)
    {
        return m_RewardItem[ index];
    }
    /// <summary>
    /// Matches the length of both item lists, since Read adds one entry to each for every ID it
    /// reads.
    /// </summary>
    public int GetRewardItemCount()
    {
        return (int)m_RewardItemCount;
    }
    /// <summary>
    /// Opens the reward table database file, parses it, closes the reader and returns Read's
    /// result.
    /// </summary>
    public static bool Load()
    {
        bool Result = false;
        BinaryReader fileStream = DatabaseReader.LoadDataBaseFile(DatabaseReader.EDataBaseFile.DBF_REWARDTABLE);
        Result= Read(fileStream);
        fileStream.Close();
        return Result;
    }
    /// <summary>
    /// Each record is an ID, one skipped uint32, a counted rate list, a length-prefixed string and
    /// a counted list of item IDs, read in that order.
    /// </summary>
    private static bool Read(BinaryReader fileStream)
    {
        m_RewardTableObjectsCount = fileStream.ReadUInt32();
        for (int i = 0; i < m_RewardTableObjectsCount; i++)
        {
            DataRewardTable CurObj = new DataRewardTable();
            CurObj.m_ID = fileStream.ReadUInt32();
            // Read and discarded; it has to be consumed so that the rate count is read from the
            // right offset.
            fileStream.ReadUInt32();
            // A count of 0 leaves m_RewardRate empty and goes straight to the reward code string.
            CurObj.m_RewardRateCount= fileStream.ReadUInt32();
            if (CurObj.m_RewardRateCount != 0)
            {
                for (int j = 0; j < CurObj.m_RewardRateCount; j++)
                {
                    uint rewardrate = fileStream.ReadUInt32();
                    CurObj.m_RewardRate.Add(rewardrate);
                }
            }
            // Same length rule as the shop card strings: the stored length counts one trailing
            // byte, which is read and dropped, and a non-positive length leaves m_RewardCode null.
            int strLenth = (int)fileStream.ReadUInt32();
            if (strLenth > 0)
            {
                byte[] strRead = fileStream.ReadBytes(strLenth - 1);
                fileStream.ReadByte();
                CurObj.m_RewardCode = System.Text.Encoding.UTF8.GetString(strRead);
            }
            // Only the IDs are read here; item objects are not looked up during Read.
            CurObj.m_RewardItemCount = fileStream.ReadUInt32();
            if (CurObj.m_RewardItemCount != 0)
            {
                for (uint j = 0; j < CurObj.m_RewardItemCount; j++)
                {
                    uint rewarditem = fileStream.ReadUInt32();
                    CurObj.m_propertyIDRewardItem.Add(rewarditem);
                    // The null placeholder keeps m_RewardItem the same length as the ID list, so
                    // ResolveDependances can assign by index without adding entries.
                    CurObj.m_RewardItem.Add(null);
                }
            }
            m_RewardTableObjects.Add(CurObj);
        }

        fileStream.Close();
        return true;
    }
    /// <summary>
    /// Walks every row and every stored item ID, and places the DataItem found for each ID into the
    /// matching slot; rows with no item IDs are skipped by the inner loop.
    /// </summary>
    public static void ResolveDependances()
    {
        for (int i = 0; i < m_RewardTableObjectsCount; i++)
        {
            // Uses the count read from the file, which matches the list lengths Read built for
            // this row.
            for (uint j = 0; j < m_RewardTableObjects[i].m_RewardItemCount; j++)
            {
                uint itemID = m_RewardTableObjects[i].m_propertyIDRewardItem[(int)j];
                // Whatever DataItem.GetByID returns is stored as is, so an ID it cannot resolve
                // can leave the slot null.
                m_RewardTableObjects[i].m_RewardItem[(int)j] = DataItem.GetByID(itemID);
            }
        }
    }


}
