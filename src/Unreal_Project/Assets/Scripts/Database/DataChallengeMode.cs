/*
 * Loads challenge-mode floor records from a binary database file into a static list, then links
 * each record's monster slots to DataRandomMonster entries. Load passes a DatabaseReader stream to
 * Read. For each record, Read takes fixed integer fields, two unkept values, five counted lists of
 * draw values, two length-prefixed UTF-8 strings and five counted lists of monster IDs. For each
 * monster ID it stores the ID and puts a null placeholder at the same index of the slot list.
 * ResolveDependances must run after Read, because it walks those ID lists and swaps each
 * placeholder for the result of DataRandomMonster.GetByID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class DataChallengeMode
{
    #region Eenum ChallengeModeId
    public enum eChallengeModeIds : int
    {
        CHALLENGEMODE_DUNGEON99_FLOOR01 = 0,// Dungeon99 Floor01
        CHALLENGEMODE_DUNGEON99_FLOOR02 = 1,// Dungeon99 Floor02
        CHALLENGEMODE_DUNGEON99_FLOOR03 = 2,// Dungeon99 Floor03
        CHALLENGEMODE_DUNGEON99_FLOOR04 = 3,// Dungeon99 Floor04
        CHALLENGEMODE_DUNGEON99_FLOOR05 = 4,// Dungeon99 Floor05
        CHALLENGEMODE_DUNGEON99_FLOOR06 = 5,// Dungeon99 Floor06
        CHALLENGEMODE_DUNGEON99_FLOOR07 = 6,// Dungeon99 Floor07
        CHALLENGEMODE_DUNGEON99_FLOOR08 = 7,// Dungeon99 Floor08
        CHALLENGEMODE_DUNGEON99_FLOOR09 = 8,// Dungeon99 Floor09
        CHALLENGEMODE_DUNGEON99_FLOOR10 = 9,// Dungeon99 Floor10
        CHALLENGEMODE_DUNGEON99_FLOOR11 = 10,// Dungeon99 Floor11
        CHALLENGEMODE_DUNGEON99_FLOOR12 = 11,// Dungeon99 Floor12
        CHALLENGEMODE_DUNGEON99_FLOOR13 = 12,// Dungeon99 Floor13
        CHALLENGEMODE_DUNGEON99_FLOOR14 = 13,// Dungeon99 Floor14
        CHALLENGEMODE_DUNGEON99_FLOOR15 = 14,// Dungeon99 Floor15
        CHALLENGEMODE_DUNGEON99_FLOOR16 = 15,// Dungeon99 Floor16
        CHALLENGEMODE_DUNGEON99_FLOOR17 = 16,// Dungeon99 Floor17
        CHALLENGEMODE_DUNGEON99_FLOOR18 = 17,// Dungeon99 Floor18
        CHALLENGEMODE_DUNGEON99_FLOOR19 = 18,// Dungeon99 Floor19
        CHALLENGEMODE_DUNGEON99_FLOOR20 = 19,// Dungeon99 Floor20
        CHALLENGEMODE_DUNGEON99_FLOOR21 = 20,// Dungeon99 Floor21
        CHALLENGEMODE_DUNGEON99_FLOOR22 = 21,// Dungeon99 Floor22
        CHALLENGEMODE_DUNGEON99_FLOOR23 = 22,// Dungeon99 Floor23
        CHALLENGEMODE_DUNGEON99_FLOOR24 = 23,// Dungeon99 Floor24
        CHALLENGEMODE_DUNGEON99_FLOOR25 = 24,// Dungeon99 Floor25
        CHALLENGEMODE_DUNGEON99_FLOOR26 = 25,// Dungeon99 Floor26
        CHALLENGEMODE_DUNGEON99_FLOOR27 = 26,// Dungeon99 Floor27
        CHALLENGEMODE_DUNGEON99_FLOOR28 = 27,// Dungeon99 Floor28
        CHALLENGEMODE_DUNGEON99_FLOOR29 = 28,// Dungeon99 Floor29
        CHALLENGEMODE_DUNGEON99_FLOOR30 = 29,// Dungeon99 Floor30
        CHALLENGEMODE_DUNGEON99_FLOOR31 = 30,// Dungeon99 Floor31
        CHALLENGEMODE_DUNGEON99_FLOOR32 = 31,// Dungeon99 Floor32
        CHALLENGEMODE_DUNGEON99_FLOOR33 = 32,// Dungeon99 Floor33
        CHALLENGEMODE_DUNGEON99_FLOOR34 = 33,// Dungeon99 Floor34
        CHALLENGEMODE_DUNGEON99_FLOOR35 = 34,// Dungeon99 Floor35
        CHALLENGEMODE_DUNGEON99_FLOOR36 = 35,// Dungeon99 Floor36
        CHALLENGEMODE_DUNGEON99_FLOOR37 = 36,// Dungeon99 Floor37
        CHALLENGEMODE_DUNGEON99_FLOOR38 = 37,// Dungeon99 Floor38
        CHALLENGEMODE_DUNGEON99_FLOOR39 = 38,// Dungeon99 Floor39
        CHALLENGEMODE_DUNGEON99_FLOOR40 = 39,// Dungeon99 Floor40
        CHALLENGEMODE_DUNGEON99_FLOOR41 = 40,// Dungeon99 Floor41
        CHALLENGEMODE_DUNGEON99_FLOOR42 = 41,// Dungeon99 Floor42
        CHALLENGEMODE_DUNGEON99_FLOOR43 = 42,// Dungeon99 Floor43
        CHALLENGEMODE_DUNGEON99_FLOOR44 = 43,// Dungeon99 Floor44
        CHALLENGEMODE_DUNGEON99_FLOOR45 = 44,// Dungeon99 Floor45
        CHALLENGEMODE_DUNGEON99_FLOOR46 = 45,// Dungeon99 Floor46
        CHALLENGEMODE_DUNGEON99_FLOOR47 = 46,// Dungeon99 Floor47
        CHALLENGEMODE_DUNGEON99_FLOOR48 = 47,// Dungeon99 Floor48
        CHALLENGEMODE_DUNGEON99_FLOOR49 = 48,// Dungeon99 Floor49
        CHALLENGEMODE_DUNGEON99_FLOOR50 = 49,// Dungeon99 Floor50
        /// <summary>
        /// This member follows FLOOR50, so it is 50, the number of floors listed. Casting a member
        /// to int gives a list position for GetByID, which picks the intended record only if the
        /// file stores records in that order.
        /// </summary>
        CHALLENGEMODE_MAX
    }
    #endregion

    private DataChallengeMode() { }
    private uint m_ID;
    private int m_FloorNum;
    private int m_Ticket;
    private int m_DeckType;
    private int m_DeckDisposition;
    /// <summary>
    /// Each draw-value group is a list plus a count read from the file. Read adds exactly that many
    /// values to a fresh record, so the count and list length agree per record.
    /// </summary>
    private List<int> m_DrawValue1 = new List<int>();
    public uint m_DrawValue1Count;
    public List<uint> m_propertyIDDrawValue1 = new List<uint>();
    private List<int> m_DrawValue2 = new List<int>();
    public uint m_DrawValue2Count;
    public List<uint> m_propertyIDDrawValue2 = new List<uint>();
    private List<int> m_DrawValue3 = new List<int>();
    public uint m_DrawValue3Count;
    public List<uint> m_propertyIDDrawValue3 = new List<uint>();
    private List<int> m_DrawValue4 = new List<int>();
    public uint m_DrawValue4Count;
    public List<uint> m_propertyIDDrawValue4 = new List<uint>();
    private List<int> m_DrawValue5 = new List<int>();
    public uint m_DrawValue5Count;
    public List<uint> m_propertyIDDrawValue5 = new List<uint>();
    private string m_FloorName;
    private string m_FloorDifficulty;
    /// <summary>
    /// Holds one entry per ID in m_propertyIDMonsterSlot1, at the same index. Entries are null
    /// after Read and become DataRandomMonster lookups in ResolveDependances.
    /// </summary>
    private List<DataRandomMonster> m_MonsterSlot1 = new List<DataRandomMonster>();
    public uint m_MonsterSlot1Count;
    /// <summary>
    /// Keeps the raw IDs read from the file so ResolveDependances can turn them into
    /// DataRandomMonster references later.
    /// </summary>
    public List<uint> m_propertyIDMonsterSlot1 = new List<uint>();
    private List<DataRandomMonster> m_MonsterSlot2 = new List<DataRandomMonster>();
    public uint m_MonsterSlot2Count;
    public List<uint> m_propertyIDMonsterSlot2 = new List<uint>();
    private List<DataRandomMonster> m_MonsterSlot3 = new List<DataRandomMonster>();
    public uint m_MonsterSlot3Count;
    public List<uint> m_propertyIDMonsterSlot3 = new List<uint>();
    private List<DataRandomMonster> m_MonsterSlot4 = new List<DataRandomMonster>();
    public uint m_MonsterSlot4Count;
    public List<uint> m_propertyIDMonsterSlot4 = new List<uint>();
    private List<DataRandomMonster> m_MonsterSlot5 = new List<DataRandomMonster>();
    public uint m_MonsterSlot5Count;
    public List<uint> m_propertyIDMonsterSlot5 = new List<uint>();
    /// <summary>
    /// Holds the record count from the file header. ResolveDependances and GetDataCount use this
    /// value rather than the list's Count.
    /// </summary>
    public static uint m_ChallengeModeObjectsCount;
    public static List<DataChallengeMode> m_ChallengeModeObjects = new List<DataChallengeMode>();

    ~DataChallengeMode()
    {
    }
    #region getInstance methods
    /// <summary>
    /// Looks up by position in the loaded list, not by searching on m_ID. Negative or too-large
    /// positions return null.
    /// </summary>
    public static DataChallengeMode GetByID(int ID)
    {
        if (ID >= 0 && ID < m_ChallengeModeObjects.Count)
        {
            return m_ChallengeModeObjects[ID];
        }
        return null;
    }

    /// <summary>
    /// Rejects uint.MaxValue before casting to int, then indexes like the int overload. With 50
    /// records loaded, 49 returns the last record and 50 returns null.
    /// </summary>
    public static DataChallengeMode GetByID(uint ID)
    {
        if (ID != uint.MaxValue && ID < m_ChallengeModeObjects.Count)
        {
            return m_ChallengeModeObjects[(int)ID];
        }
        return null;
    }

    public static int GetDataCount()
    {
        return (int)m_ChallengeModeObjectsCount;
    }

    #endregion

    #region get property methods
    public uint GetID()
    {
        return m_ID;
    }

    public int GetFloorNum()
    {
        return m_FloorNum;
    }

    public int GetTicket()
    {
        return m_Ticket;
    }

    public int GetDeckType()
    {
        return m_DeckType;
    }

    public int GetDeckDisposition()
    {
        return m_DeckDisposition;
    }
    /// <summary>
    /// The index must run from 0 to GetDrawValue1Count() minus 1, because this indexes the list
    /// directly and List throws outside that range. The same rule holds for the other draw-value
    /// and monster-slot getters.
    /// </summary>
    public int GetDrawValue1(int index)
    {
        return this.m_DrawValue1[index];
    }

    public int GetDrawValue1Count()
    {
        return (int)(this.m_DrawValue1Count);
    }
    public int GetDrawValue2(int index)
    {
        return this.m_DrawValue2[index];
    }

    public int GetDrawValue2Count()
    {
        return (int)(this.m_DrawValue2Count);
    }
    public int GetDrawValue3(int index)
    {
        return this.m_DrawValue3[index];
    }

    public int GetDrawValue3Count()
    {
        return (int)(this.m_DrawValue3Count);
    }
    public int GetDrawValue4(int index)
    {
        return this.m_DrawValue4[index];
    }

    public int GetDrawValue4Count()
    {
        return (int)(this.m_DrawValue4Count);
    }
    public int GetDrawValue5(int index)
    {
        return this.m_DrawValue5[index];
    }

    public int GetDrawValue5Count()
    {
        return (int)(this.m_DrawValue5Count);
    }
    public string GetFloorName()
    {
        return m_FloorName;
    }

    public string GetFloorDifficulty()
    {
        return m_FloorDifficulty;
    }
    /// <summary>
    /// Returns null for an index whose ID has not been resolved yet, because Read only stores a
    /// placeholder here.
    /// </summary>
    public DataRandomMonster GetMonsterSlot1(int index)
    {
        return this.m_MonsterSlot1[index];
    }

    public int GetMonsterSlot1Count()
    {
        return (int)(this.m_MonsterSlot1Count);
    }
    public DataRandomMonster GetMonsterSlot2(int index)
    {
        return this.m_MonsterSlot2[index];
    }

    public int GetMonsterSlot2Count()
    {
        return (int)(this.m_MonsterSlot2Count);
    }
    public DataRandomMonster GetMonsterSlot3(int index)
    {
        return this.m_MonsterSlot3[index];
    }

    public int GetMonsterSlot3Count()
    {
        return (int)(this.m_MonsterSlot3Count);
    }
    public DataRandomMonster GetMonsterSlot4(int index)
    {
        return this.m_MonsterSlot4[index];
    }

    public int GetMonsterSlot4Count()
    {
        return (int)(this.m_MonsterSlot4Count);
    }
    public DataRandomMonster GetMonsterSlot5(int index)
    {
        return this.m_MonsterSlot5[index];
    }

    public int GetMonsterSlot5Count()
    {
        return (int)(this.m_MonsterSlot5Count);
    }
    #endregion

    #region load methods
    public static bool Load()
    {
        bool success = false;
        // The DBF_CHALLENGEMODE entry selects the file. Read parses the stream strictly in order,
        // so its field reads must match the file layout exactly.
        BinaryReader fileStream = DatabaseReader.LoadDataBaseFile(DatabaseReader.EDataBaseFile.DBF_CHALLENGEMODE);
        success = Read(fileStream);
        fileStream.Close();
        return success;
    }

    private static bool Read(BinaryReader fileStream)
    {
        // Every record is read in one fixed sequence with no per-record size. One extra or missing
        // read therefore shifts all later fields and records.
        m_ChallengeModeObjectsCount = fileStream.ReadUInt32();
        for (int i = 0; i < m_ChallengeModeObjectsCount; ++i)
        {
            DataChallengeMode data = new DataChallengeMode();
            uint count;
            uint propertyID;
            int stringLength;
            byte[] bytes;
            data.m_ID = fileStream.ReadUInt32();
            data.m_FloorNum = fileStream.ReadInt32();
            data.m_Ticket = fileStream.ReadInt32();
            data.m_DeckType = fileStream.ReadInt32();
            data.m_DeckDisposition = fileStream.ReadInt32();
            // These two values are read and dropped. The reads are still needed so the draw-value
            // counts that follow line up.
            count = fileStream.ReadUInt32(); 
            count = fileStream.ReadUInt32(); 
            // Each draw-value group is a 32-bit count followed by that many 32-bit signed values.
            // A count of 0 leaves the list empty and moves straight to the next group, while a
            // count of 3 consumes 12 bytes of values.
            data.m_DrawValue1Count = fileStream.ReadUInt32();
            if (data.m_DrawValue1Count != 0)
            {
            for (int j = 0; j < data.m_DrawValue1Count; ++j)
            {
            int drawValue1 = fileStream.ReadInt32();
            data.m_DrawValue1.Add(drawValue1);
            }
            }
            data.m_DrawValue2Count = fileStream.ReadUInt32();
            if (data.m_DrawValue2Count != 0)
            {
            for (int j = 0; j < data.m_DrawValue2Count; ++j)
            {
            int drawValue2 = fileStream.ReadInt32();
            data.m_DrawValue2.Add(drawValue2);
            }
            }
            data.m_DrawValue3Count = fileStream.ReadUInt32();
            if (data.m_DrawValue3Count != 0)
            {
            for (int j = 0; j < data.m_DrawValue3Count; ++j)
            {
            int drawValue3 = fileStream.ReadInt32();
            data.m_DrawValue3.Add(drawValue3);
            }
            }
            data.m_DrawValue4Count = fileStream.ReadUInt32();
            if (data.m_DrawValue4Count != 0)
            {
            for (int j = 0; j < data.m_DrawValue4Count; ++j)
            {
            int drawValue4 = fileStream.ReadInt32();
            data.m_DrawValue4.Add(drawValue4);
            }
            }
            data.m_DrawValue5Count = fileStream.ReadUInt32();
            if (data.m_DrawValue5Count != 0)
            {
            for (int j = 0; j < data.m_DrawValue5Count; ++j)
            {
            int drawValue5 = fileStream.ReadInt32();
            data.m_DrawValue5.Add(drawValue5);
            }
            }
            // The stored length of this string counts one trailing byte that is skipped. A length
            // of 8 gives 7 bytes of UTF-8 text, and a length of 0 leaves m_FloorName null.
            stringLength = (int)fileStream.ReadUInt32(); 
            if (stringLength > 0)
            {
            bytes = fileStream.ReadBytes(stringLength - 1);
            fileStream.ReadByte();
            data.m_FloorName = Encoding.UTF8.GetString(bytes);
            }
            // The difficulty text uses the same string layout and is read right after the floor
            // name.
            stringLength = (int)fileStream.ReadUInt32(); 
            if (stringLength > 0)
            {
            bytes = fileStream.ReadBytes(stringLength - 1);
            fileStream.ReadByte();
            data.m_FloorDifficulty = Encoding.UTF8.GetString(bytes);
            }
            // Each monster slot is a 32-bit count followed by that many 32-bit IDs. Each ID goes
            // to the property list, and a null goes to the slot list at the same index so
            // ResolveDependances can fill it by index.
            data.m_MonsterSlot1Count = fileStream.ReadUInt32();
            if (data.m_MonsterSlot1Count != 0)
            {
            for (int j = 0; j < data.m_MonsterSlot1Count; ++j)
            {
            propertyID = fileStream.ReadUInt32();
            data.m_propertyIDMonsterSlot1.Add(propertyID);
            data.m_MonsterSlot1.Add(null);
            }
            }
            data.m_MonsterSlot2Count = fileStream.ReadUInt32();
            if (data.m_MonsterSlot2Count != 0)
            {
            for (int j = 0; j < data.m_MonsterSlot2Count; ++j)
            {
            propertyID = fileStream.ReadUInt32();
            data.m_propertyIDMonsterSlot2.Add(propertyID);
            data.m_MonsterSlot2.Add(null);
            }
            }
            data.m_MonsterSlot3Count = fileStream.ReadUInt32();
            if (data.m_MonsterSlot3Count != 0)
            {
            for (int j = 0; j < data.m_MonsterSlot3Count; ++j)
            {
            propertyID = fileStream.ReadUInt32();
            data.m_propertyIDMonsterSlot3.Add(propertyID);
            data.m_MonsterSlot3.Add(null);
            }
            }
            data.m_MonsterSlot4Count = fileStream.ReadUInt32();
            if (data.m_MonsterSlot4Count != 0)
            {
            for (int j = 0; j < data.m_MonsterSlot4Count; ++j)
            {
            propertyID = fileStream.ReadUInt32();
            data.m_propertyIDMonsterSlot4.Add(propertyID);
            data.m_MonsterSlot4.Add(null);
            }
            }
            data.m_MonsterSlot5Count = fileStream.ReadUInt32();
            if (data.m_MonsterSlot5Count != 0)
            {
            for (int j = 0; j < data.m_MonsterSlot5Count; ++j)
            {
            propertyID = fileStream.ReadUInt32();
            data.m_propertyIDMonsterSlot5.Add(propertyID);
            data.m_MonsterSlot5.Add(null);
            }
            }
            // Records are added in file order, so a record's list position is its index in the
            // file, which is what GetByID uses.
            m_ChallengeModeObjects.Add(data);
        }
        fileStream.Close();

        return true;
    }
    #endregion

    #region dependance methods
    /// <summary>
    /// Walks every loaded record and all five slots, replacing each placeholder with
    /// DataRandomMonster.GetByID of the stored ID. Before Read the record count is 0, so nothing is
    /// replaced; calling it again repeats the same lookups.
    /// </summary>
    public static void ResolveDependances()
    {
        for (int i = 0; i < m_ChallengeModeObjectsCount; ++i)
        {
            uint propertyValue;
            // The inner bound uses the slot count from the file. That count matches the length of
            // both parallel lists, because Read added one entry to each per ID.
            for (int j = 0; j < m_ChallengeModeObjects[i].m_MonsterSlot1Count; ++j)
            {
                propertyValue = m_ChallengeModeObjects[i].m_propertyIDMonsterSlot1[j];
                // The lookup result is stored as is, so the slot holds exactly what
                // DataRandomMonster.GetByID returns for that ID at the time of the call.
                m_ChallengeModeObjects[i].m_MonsterSlot1[j] = DataRandomMonster.GetByID(propertyValue);
            }
            // Slots 2 to 5 repeat the same index-for-index replacement on their own ID lists,
            // independently of each other.
            for (int j = 0; j < m_ChallengeModeObjects[i].m_MonsterSlot2Count; ++j)
            {
                propertyValue = m_ChallengeModeObjects[i].m_propertyIDMonsterSlot2[j];
                m_ChallengeModeObjects[i].m_MonsterSlot2[j] = DataRandomMonster.GetByID(propertyValue);
            }
            for (int j = 0; j < m_ChallengeModeObjects[i].m_MonsterSlot3Count; ++j)
            {
                propertyValue = m_ChallengeModeObjects[i].m_propertyIDMonsterSlot3[j];
                m_ChallengeModeObjects[i].m_MonsterSlot3[j] = DataRandomMonster.GetByID(propertyValue);
            }
            for (int j = 0; j < m_ChallengeModeObjects[i].m_MonsterSlot4Count; ++j)
            {
                propertyValue = m_ChallengeModeObjects[i].m_propertyIDMonsterSlot4[j];
                m_ChallengeModeObjects[i].m_MonsterSlot4[j] = DataRandomMonster.GetByID(propertyValue);
            }
            for (int j = 0; j < m_ChallengeModeObjects[i].m_MonsterSlot5Count; ++j)
            {
                propertyValue = m_ChallengeModeObjects[i].m_propertyIDMonsterSlot5[j];
                m_ChallengeModeObjects[i].m_MonsterSlot5[j] = DataRandomMonster.GetByID(propertyValue);
            }
        }
    }

    #endregion
}
