/*
 * Loads the card job table from its binary database file into the static list that GetByID indexes
 * by position. Load opens the file through DatabaseReader; Read takes a uint count, then for each
 * record an ID, a unique ID, two unused uints and two length-prefixed strings, the name string ID
 * and the icon name, read by ReadString. The reads must keep this order to stay aligned with the
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class DataCardJob
{
    private DataCardJob() { }
    private uint m_ID;
    private uint m_UniqueID;
    private string m_NameStrID;
    private string m_JobIconName;
    public static uint m_CardJobObjectsCount;
    public static List<DataCardJob> m_CardJobObjects = new List<DataCardJob>();

    #region getInstance methods
    public static DataCardJob GetByID(int ID)
    {
        // The position in the list is looked up, not m_ID; a negative or too large index gives
        // null.
        if (ID >= 0 && ID < m_CardJobObjects.Count)
        {
            return m_CardJobObjects[ID];
        }
        return null;
    }

    public static int GetDataCount()
    {
        // The count read from the file header, not the list's Count.
        return (int)m_CardJobObjectsCount;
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

    public string GetJobIconName()
    {
        return m_JobIconName;
    }

    #endregion

    #region load methods
    public static bool Load()
    {
        bool success = false;
        BinaryReader fileStream = DatabaseReader.LoadDataBaseFile(DatabaseReader.EDataBaseFile.DBF_CARDJOB);
        success = Read(fileStream);
        fileStream.Close();
        return success;
    }

    private static bool Read(BinaryReader fileStream)
    {
        m_CardJobObjectsCount = fileStream.ReadUInt32();
        for (int i = 0; i < m_CardJobObjectsCount; ++i)
        {
            DataCardJob data = new DataCardJob();
            data.m_ID = fileStream.ReadUInt32();
            data.m_UniqueID = fileStream.ReadUInt32();
            // Two uint fields of each record are read and dropped so the strings that follow start
            // at the right place.
            fileStream.ReadUInt32();
            fileStream.ReadUInt32();
            data.m_NameStrID = ReadString(fileStream);
            data.m_JobIconName = ReadString(fileStream);
            m_CardJobObjects.Add(data);
        }
        fileStream.Close();

        return true;
    }

    private static string ReadString(BinaryReader fileStream)
    {
        // The length counts one trailing byte that is read and dropped: length 6 reads 5 bytes of
        // UTF-8 and skips 1. Zero, or a length above int.MaxValue that turns negative in the cast,
        // gives null and reads nothing more.
        int stringLength = (int)fileStream.ReadUInt32();
        if (stringLength <= 0)
            return null;
        byte[] bytes = fileStream.ReadBytes(stringLength - 1);
        fileStream.ReadByte();
        return Encoding.UTF8.GetString(bytes);
    }
    #endregion

    #region dependance methods
    public static void ResolveDependances()
    {
        // no dependance, do nothing
    }

    #endregion
}
