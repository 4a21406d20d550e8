/*
 * Loads card race records from a binary database file into a static list and serves them by list
 * position. Load opens the file through DatabaseReader and passes the reader to Read. Read parses
 * a record count, then that many records, each holding an ID, a unique ID, one unkept 32-bit value
 * and a length-prefixed UTF-8 name key. ResolveDependances has nothing to link for this table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class DataCardRace
{
    #region Eenum CardRaceId
    public enum eCardRaceIds : int
    {
        CARDRACE_HUMAN = 0,// 人族
        CARDRACE_IMP = 1,// 小鬼
        CARDRACE_UNDEAD = 2,// 不死族
        CARDRACE_MINOTA = 3,// 牛头人
        CARDRACE_ELF = 4,// 精灵
        CARDRACE_SHADOWELF = 5,// 暗影精灵
        CARDRACE_ORC = 6,// 兽人
        CARDRACE_EVIL = 7,// 邪神
        CARDRACE_BOSS = 8,// Boss
        CARDRACE_ZOMBIE = 9,// 狂暴者
        CARDRACE_SKELETON = 10,// 骷灵兽
        CARDRACE_GHOUL = 11,// 食尸鬼
        CARDRACE_GOBLIN = 12,// 哥布林
        CARDRACE_KENTAUROS = 13,// 半人马
        CARDRACE_WERWOLF = 14,// 狼人
        CARDRACE_BAT = 15,// 蝙蝠
        CARDRACE_WRAITH = 16,// 怨灵
        CARDRACE_SUCCUBUS = 17,// 魅魔
        CARDRACE_NAGA = 18,// 娜迦
        CARDRACE_DWARF = 19,// 侏儒
        CARDRACE_TWINS = 20,// 双子星
        CARDRACE_JOKER = 21,// 小丑
        CARDRACE_OGRE = 22,// 食人魔
        /// <summary>
        /// This member follows CARDRACE_OGRE, so it is 23, the number of races listed.
        /// </summary>
        CARDRACE_MAX
    }
    #endregion

    private DataCardRace() { }
    private uint m_ID;
    private uint m_UniqueID;
    private string m_NameStrID;
    /// <summary>
    /// Read sets this from the file header, and GetDataCount reports it rather than the list's
    /// Count.
    /// </summary>
    public static uint m_CardRaceObjectsCount;
    public static List<DataCardRace> m_CardRaceObjects = new List<DataCardRace>();

    ~DataCardRace()
    {
    }
    #region getInstance methods
    /// <summary>
    /// Looks up by position in the list, not by the stored m_ID. Out-of-range positions, negatives
    /// included, return null.
    /// </summary>
    public static DataCardRace GetByID(int ID)
    {
        if (ID >= 0 && ID < m_CardRaceObjects.Count)
        {
            return m_CardRaceObjects[ID];
        }
        return null;
    }

    /// <summary>
    /// uint.MaxValue is rejected before the int cast. Any ID not below the list length returns
    /// null; for example, 3 with three records loaded gives null.
    /// </summary>
    public static DataCardRace GetByID(uint ID)
    {
        if (ID != uint.MaxValue && ID < m_CardRaceObjects.Count)
        {
            return m_CardRaceObjects[(int)ID];
        }
        return null;
    }

    public static int GetDataCount()
    {
        return (int)m_CardRaceObjectsCount;
    }

    #endregion

    #region get property methods
    public uint GetID()
    {
        return m_ID;
    }

    public uint GetUniqueID()
    {
        return m_UniqueID;
    }

    public string GetNameStrID()
    {
        return m_NameStrID;
    }

    #endregion

    #region load methods
    public static bool Load()
    {
        bool success = false;
        BinaryReader fileStream = DatabaseReader.LoadDataBaseFile(DatabaseReader.EDataBaseFile.DBF_CARDRACE);
        success = Read(fileStream);
        fileStream.Close();
        return success;
    }

    private static bool Read(BinaryReader fileStream)
    {
        m_CardRaceObjectsCount = fileStream.ReadUInt32();
        for (int i = 0; i < m_CardRaceObjectsCount; ++i)
        {
            DataCardRace data = new DataCardRace();
            uint count;
            int stringLength;
            byte[] bytes;
            data.m_ID = fileStream.ReadUInt32();
            data.m_UniqueID = fileStream.ReadUInt32();
            // This read only moves past the field; the value is not kept.
            count = fileStream.ReadUInt32(); 
            stringLength = (int)fileStream.ReadUInt32(); 
            // The stored length counts one final byte beyond the text. A length of 6 reads 5 bytes
            // as the name and skips the sixth. A length of 0 leaves m_NameStrID null.
            if (stringLength > 0)
            {
            bytes = fileStream.ReadBytes(stringLength - 1);
            fileStream.ReadByte();
            data.m_NameStrID = Encoding.UTF8.GetString(bytes);
            }
            m_CardRaceObjects.Add(data);
        }
        fileStream.Close();

        return true;
    }
    #endregion

    #region dependance methods
    public static void ResolveDependances()
    {
        // no dependance, do nothing
    }

    #endregion
}
