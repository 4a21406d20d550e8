/*
 * Loads the achievement table into the static list: Load opens the file through DatabaseReader and
 * Read takes a uint count, then for each record two uints, ID and unique ID, appending them in
 * file order. Read returns true once the loop ends, and each call of Load adds its records to
 * those already in the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class DataAchievements
{
    private DataAchievements() { }
    private uint m_ID;
    private uint m_UniqueID;
    public static uint m_AchievementsObjectsCount;
    public static List<DataAchievements> m_AchievementsObjects = new List<DataAchievements>();

    #region load methods
    public static bool Load()
    {
        bool success = false;
        BinaryReader fileStream = DatabaseReader.LoadDataBaseFile(DatabaseReader.EDataBaseFile.DBF_ACHIEVEMENTS);
        success = Read(fileStream);
        fileStream.Close();
        return success;
    }

    private static bool Read(BinaryReader fileStream)
    {
        m_AchievementsObjectsCount = fileStream.ReadUInt32();
        for (int i = 0; i < m_AchievementsObjectsCount; ++i)
        {
            DataAchievements data = new DataAchievements();
            data.m_ID = fileStream.ReadUInt32();
            data.m_UniqueID = fileStream.ReadUInt32();
            m_AchievementsObjects.Add(data);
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
