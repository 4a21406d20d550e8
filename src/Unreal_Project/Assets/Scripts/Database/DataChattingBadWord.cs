/*
 * Loads chat word-replacement pairs from a binary database file into a static list that is looked
 * up by position. Load passes a DatabaseReader stream to Read. Read takes a record count, then for
 * each record an ID, two unkept 32-bit values and two length-prefixed UTF-8 strings for the word
 * and its replacement.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class DataChattingBadWord
{
    private DataChattingBadWord() { }
    private uint m_ID;
    private string m_BadWord;
    private string m_ReplaceWord;
    public static uint m_ChattingBadWordObjectsCount;
    public static List<DataChattingBadWord> m_ChattingBadWordObjects = new List<DataChattingBadWord>();

    ~DataChattingBadWord()
    {
    }
    #region getInstance methods
    /// <summary>
    /// Returns the record at this list position, which is not necessarily the record whose m_ID
    /// equals it. Positions out of range give null.
    /// </summary>
    public static DataChattingBadWord GetByID(int ID)
    {
        if (ID >= 0 && ID < m_ChattingBadWordObjects.Count)
        {
            return m_ChattingBadWordObjects[ID];
        }
        return null;
    }

    /// <summary>
    /// uint.MaxValue is excluded before the cast to int. Other values at or past the list length
    /// return null.
    /// </summary>
    public static DataChattingBadWord GetByID(uint ID)
    {
        if (ID != uint.MaxValue && ID < m_ChattingBadWordObjects.Count)
        {
            return m_ChattingBadWordObjects[(int)ID];
        }
        return null;
    }
    #endregion

    #region get property methods
    public uint GetID()
    {
        return m_ID;
    }

    public string GetBadWord()
    {
        return m_BadWord;
    }

    public string GetReplaceWord()
    {
        return m_ReplaceWord;
    }

    #endregion

    #region load methods
    public static bool Load()
    {
        bool success = false;
        BinaryReader fileStream = DatabaseReader.LoadDataBaseFile(DatabaseReader.EDataBaseFile.DBF_CHATTINGBADWORD);
        success = Read(fileStream);
        fileStream.Close();
        return success;
    }

    private static bool Read(BinaryReader fileStream)
    {
        m_ChattingBadWordObjectsCount = fileStream.ReadUInt32();
        for (int i = 0; i < m_ChattingBadWordObjectsCount; ++i)
        {
            DataChattingBadWord data = new DataChattingBadWord();
            uint count;
            int stringLength;
            byte[] bytes;
            data.m_ID = fileStream.ReadUInt32();
            // These two values are read only to keep the stream aligned before the strings.
            count = fileStream.ReadUInt32(); 
            count = fileStream.ReadUInt32(); 
            // The stored length includes one trailing byte that is skipped. A length of 5 yields 4
            // bytes of text, and a length of 0 leaves the field null.
            stringLength = (int)fileStream.ReadUInt32(); 
            if (stringLength > 0)
            {
            bytes = fileStream.ReadBytes(stringLength - 1);
            fileStream.ReadByte();
            data.m_BadWord = Encoding.UTF8.GetString(bytes);
            }
            stringLength = (int)fileStream.ReadUInt32(); 
            if (stringLength > 0)
            {
            bytes = fileStream.ReadBytes(stringLength - 1);
            fileStream.ReadByte();
            data.m_ReplaceWord = Encoding.UTF8.GetString(bytes);
            }
            m_ChattingBadWordObjects.Add(data);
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
