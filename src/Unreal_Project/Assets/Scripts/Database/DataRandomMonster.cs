/*
 * Loads the random monster table from its binary database file into the static list that GetByID
 * indexes by position, with getters for a monster's card level, skill levels, random skill,
 * ultimate level and card code. Load opens the file through DatabaseReader; Read takes a uint
 * count and then, for each record, a uint ID, eight ints, one unused uint and a length-prefixed
 * card code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class DataRandomMonster
{
    private DataRandomMonster() { }
    private uint m_ID;
    private int m_CardLevel;
    private int m_SkillLevel1;
    private int m_SkillLevel2;
    private int m_SkillLevel3;
    private int m_SkillLevel4;
    private int m_RandomSkill;
    private int m_RandomSkillLevel;
    private int m_UltiLevel;
    private string m_CardCode;
    public static uint m_RandomMonsterObjectsCount;
    public static List<DataRandomMonster> m_RandomMonsterObjects = new List<DataRandomMonster>();

    #region getInstance methods
    public static DataRandomMonster GetByID(uint ID)
    {
        // The index is the record's position in the list, not m_ID; uint.MaxValue and any index
        // past the list give null.
        if (ID != uint.MaxValue && ID < m_RandomMonsterObjects.Count)
        {
            return m_RandomMonsterObjects[(int)ID];
        }
        return null;
    }

    #endregion

    #region get property methods
    public uint GetID()
    {
        return m_ID;
    }

    public string GetCardCode()
    {
        return m_CardCode;
    }

    public int GetCardLevel()
    {
        return m_CardLevel;
    }

    public int GetSkillLevel1()
    {
        return m_SkillLevel1;
    }

    public int GetSkillLevel2()
    {
        return m_SkillLevel2;
    }

    public int GetSkillLevel3()
    {
        return m_SkillLevel3;
    }

    public int GetSkillLevel4()
    {
        return m_SkillLevel4;
    }

    public int GetRandomSkill()
    {
        return m_RandomSkill;
    }

    public int GetRandomSkillLevel()
    {
        return m_RandomSkillLevel;
    }

    public int GetUltiLevel()
    {
        return m_UltiLevel;
    }

    #endregion

    #region load methods
    public static bool Load()
    {
        bool success = false;
        BinaryReader fileStream = DatabaseReader.LoadDataBaseFile(DatabaseReader.EDataBaseFile.DBF_RANDOMMONSTER);
        success = Read(fileStream);
        fileStream.Close();
        return success;
    }

    private static bool Read(BinaryReader fileStream)
    {
        m_RandomMonsterObjectsCount = fileStream.ReadUInt32();
        for (int i = 0; i < m_RandomMonsterObjectsCount; ++i)
        {
            DataRandomMonster data = new DataRandomMonster();
            int stringLength;
            byte[] bytes;
            data.m_ID = fileStream.ReadUInt32();
            // The eight ints are read in file order, from card level to ultimate level; changing
            // the order of these reads would shift every later field.
            data.m_CardLevel = fileStream.ReadInt32();
            data.m_SkillLevel1 = fileStream.ReadInt32();
            data.m_SkillLevel2 = fileStream.ReadInt32();
            data.m_SkillLevel3 = fileStream.ReadInt32();
            data.m_SkillLevel4 = fileStream.ReadInt32();
            data.m_RandomSkill = fileStream.ReadInt32();
            data.m_RandomSkillLevel = fileStream.ReadInt32();
            data.m_UltiLevel = fileStream.ReadInt32();
            // A uint field read and dropped to reach the card code.
            fileStream.ReadUInt32();
            stringLength = (int)fileStream.ReadUInt32();
            // The length counts a trailing byte that is skipped: 4 reads 3 bytes of text. A length
            // of 0 reads nothing more and leaves m_CardCode null.
            if (stringLength > 0)
            {
            bytes = fileStream.ReadBytes(stringLength - 1);
            fileStream.ReadByte();
            data.m_CardCode = Encoding.UTF8.GetString(bytes);
            }
            m_RandomMonsterObjects.Add(data);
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
