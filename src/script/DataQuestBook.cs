/*
 * Reads quest-book records from a binary database file into a static list, then links each book to
 * its quest objects. Load opens the file through DatabaseReader and Read parses a record count
 * followed by that many records: ID, reward rune, unique ID, a skipped uint, a length-prefixed
 * UTF-8 name and a list of quest IDs. Each quest slot starts as null and is only filled when
 * ResolveDependances replaces it with DataQuest.GetByID of the stored ID, so that call has to come
 * after Read. Lookups by GetByID use the position in the list, not the stored m_ID.
 */
using UnityEngine;
using System.IO;
using System;

public class DataQuestBook
{
    private uint m_ID;
    private uint m_RewardRune;
    private int m_UniqueID;
    private String m_BookName;
    /// <summary>
    /// Only Read creates instances, so every book comes from the database file.
    /// </summary>
    private DataQuestBook() {}

    public uint m_QuestsCount;
    private System.Collections.Generic.List<DataQuest> m_Quests = new System.Collections.Generic.List<DataQuest>();
    /// <summary>
    /// Raw quest IDs from the file, kept at the same index as the matching entry in m_Quests.
    /// </summary>
    public System.Collections.Generic.List<uint> m_propertyIDQuests = new System.Collections.Generic.List<uint>();
    ~DataQuestBook() {}

    public enum eQuestBookIds
    {
        QUESTBOOK_QUEST_BOOK_TUTORIAL = 0,
        QUESTBOOK_QB_DAILY = 1,
        QUESTBOOK_QB_ACT1_NORMAL = 2,
        QUESTBOOK_QB_ACT1_HARD = 3,
        QUESTBOOK_QB_ACT1_HELL = 4,
        QUESTBOOK_QB_ACT2_NORMAL = 5,
        QUESTBOOK_QB_ACT2_HARD = 6,
        QUESTBOOK_QB_ACT2_HELL = 7,
        QUESTBOOK_QB_ACT3_NORMAL = 8,
        QUESTBOOK_QB_ACT3_CHALLENGE = 9,
        QUESTBOOK_QB_ACT4_NORMAL = 10,
        QUESTBOOK_QB_ACT4_CHALLENGE = 11,
        QUESTBOOK_QB_ACT5_NORMAL = 12,
        QUESTBOOK_QB_ACT5_CHALLENGE = 13,
        QUESTBOOK_QB_ACT6_NORMAL = 14,
        QUESTBOOK_QB_ACT6_CHALLENGE = 15,
        QUESTBOOK_QB_ACT7_NORMAL = 16,
        QUESTBOOK_QB_ACT7_CHALLENGE = 17,
        QUESTBOOK_QB_ACT8_NORMAL = 18,
        QUESTBOOK_QB_ACT8_CHALLENGE = 19,
        QUESTBOOK_QB_ACT9_NORMAL = 20,
        QUESTBOOK_QB_ACT9_CHALLENGE = 21,
        QUESTBOOK_QUEST_BOOK_LEAGUE_APPRENTICE = 22,
        QUESTBOOK_QUEST_BOOK_LEAGUE_EXPERT = 23,
        QUESTBOOK_QUEST_BOOK_LEAGUE_ELITE = 24,
        QUESTBOOK_QUEST_BOOK_LEAGUE_EPIC = 25,
        QUESTBOOK_QUEST_BOOK_LEAGUE_LEGEND = 26,
        QUESTBOOK_QUEST_BOOK_REPEAT = 27,
        QUESTBOOK_MAX = 28
    }
    /// <summary>
    /// Read appends to this list without clearing it, while m_QuestBookObjectsCount is overwritten
    /// with the count from the file.
    /// </summary>
    public static System.Collections.Generic.List<DataQuestBook> m_QuestBookObjects = new System.Collections.Generic.List<DataQuestBook>();
    public static uint m_QuestBookObjectsCount = 0;
    #region Data Accessor
    public static DataQuestBook GetByID(int ID)
    {
        // Negative IDs return null. With 28 books loaded, ID 3 returns the fourth book read and ID
        // 28 returns null.
        if (ID >= 0 && ID < DataQuestBook.m_QuestBookObjects.Count)
            return DataQuestBook.m_QuestBookObjects[ID];
        return null;
    }
    public static DataQuestBook GetByID(uint ID)
    {
        // uint.MaxValue is rejected before the cast to int.
        if (ID != uint.MaxValue && ID < DataQuestBook.m_QuestBookObjects.Count)
            return DataQuestBook.m_QuestBookObjects[(int)ID];
        return null;
    }

    public static int GetDataCount()
    {
        return (int)DataQuestBook.m_QuestBookObjectsCount;
    }

    public uint GetID()
    {
        return m_ID;
    }

    public uint GetRewardRune()
    {
        return m_RewardRune;
    }

    public int GetUniqueID()
    {
        return m_UniqueID;
    }

    public String GetBookName()
    {
        return m_BookName;
    }

    /// <summary>
    /// There is no bounds check, so an index outside the list throws. Before ResolveDependances has
    /// run, the entry is null.
    /// </summary>
    public DataQuest GetQuests(int index)
    {
        return this.m_Quests[index];
    }

    public int GetQuestsCount()
    {
        return (int)this.m_QuestsCount;
    }
    #endregion
    #region Binary Read
    public static Boolean Load()
    {
        Boolean bRet = false;
        BinaryReader fileStream = DatabaseReader.LoadDataBaseFile(DatabaseReader.EDataBaseFile.DBF_QUESTBOOK);
        bRet = DataQuestBook.Read(fileStream);
        fileStream.Close();
        return bRet;
    }
    private static Boolean Read(BinaryReader fileStream)
    {
        DataQuestBook.m_QuestBookObjectsCount = fileStream.ReadUInt32();
        for (int i = 0; i < DataQuestBook.m_QuestBookObjectsCount; i++)
        {
            DataQuestBook temp = new DataQuestBook();
            temp.m_ID = fileStream.ReadUInt32();
            temp.m_RewardRune = fileStream.ReadUInt32();
            temp.m_UniqueID = fileStream.ReadInt32();
            fileStream.ReadUInt32(); // hash sting
            // The stored length includes one trailing byte that is read and discarded. For
            // example, a length of 6 gives 5 bytes of text. A length of 0 leaves m_BookName null.
            int iTextLength = (int)fileStream.ReadUInt32();
            if (iTextLength > 0)
            {
                byte[] bytes = fileStream.ReadBytes(iTextLength - 1);
                fileStream.ReadByte();
                temp.m_BookName = System.Text.Encoding.UTF8.GetString(bytes);
            }

            temp.m_QuestsCount = fileStream.ReadUInt32();
            if (temp.m_QuestsCount != 0)
            {
                for (uint i1 = 0; i1 < temp.m_QuestsCount; i1++)
                {
                    uint data = fileStream.ReadUInt32();
                    temp.m_propertyIDQuests.Add(data);
                    // A null placeholder keeps m_Quests the same length as m_propertyIDQuests, so
                    // ResolveDependances can assign by index.
                    temp.m_Quests.Add(null);
                }
            }
            DataQuestBook.m_QuestBookObjects.Add(temp);
        }
        fileStream.Close();
        return true;
    }
    public static void ResolveDependances()
    {
        for (int i = 0; i < DataQuestBook.m_QuestBookObjectsCount; ++i)
        {
            {
                // The loop assumes both lists hold m_QuestsCount entries, which Read guarantees.
                for (int i1 = 0; i1 < DataQuestBook.m_QuestBookObjects[i].m_QuestsCount; i1++)
                {
                    uint desc = DataQuestBook.m_QuestBookObjects[i].m_propertyIDQuests[i1];
                    DataQuestBook.m_QuestBookObjects[i].m_Quests[i1] = DataQuest.GetByID(desc);
                }
            }
        }
    }
    #endregion
}
