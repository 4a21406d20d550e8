/*
 * Reads item records from a binary database file into one shared static list, then hands them out
 * by list position. Load asks DatabaseReader for the item file's reader, and Read parses a leading
 * record count followed by that many fixed-layout records. Each record holds a run of unsigned
 * integers and then four length-prefixed UTF-8 strings, and is appended to m_ItemObjects in file
 * order. GetByID and GetDataCount only return meaningful data after Load has run. The list is
 * appended to and never cleared, while m_ItemObjectsCount is overwritten by each Read.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Immutable item definition: every field is written only inside Read, and the outside world sees
/// the values through getters alone.
/// </summary>
public class DataItem
{
    /// <summary>
    /// Identifier as stored in the record; lookups in GetByID use the list position instead, so
    /// this value need not match an item's index in m_ItemObjects.
    /// </summary>
    private uint m_ID;
    private uint m_Index;
    private uint m_UniqueID;
    private uint m_ItemLevel;
    private uint m_Str;
    private uint m_Dex;
    private uint m_Agi;
    private uint m_Int;
    private uint m_Wis;
    private uint m_Con;
    private uint m_Atk;
    private uint m_Mpow;
    private uint m_HP;
    private uint m_Def;
    private uint m_AllRes;
    private uint m_RFire;
    private uint m_RCold;
    private uint m_RHoly;
    private uint m_RDark;
    private uint m_RArcane;
    private uint m_RNature;
    private uint m_AS;
    private uint m_CS;
    private uint m_AR;
    private uint m_Dodge;
    private uint m_Mentality;
    /// <summary>
    /// Numeric skill value read from the record alongside the string m_SkillCode; the two are
    /// loaded independently and nothing here checks that they agree.
    /// </summary>
    private uint m_SkillCodeEnum;
    /// <summary>
    /// The four string fields stay null when their length prefix in the file is zero or, after the
    /// cast to int in Read, negative.
    /// </summary>
    private string m_ItemName;
    private string m_ItemCode;
    private string m_ImageResource;
    private string m_SkillCode;
    /// <summary>
    /// Record count taken from the file header by the most recent Read, not from
    /// m_ItemObjects.Count, so the two can differ if Read runs more than once.
    /// </summary>
    public static uint m_ItemObjectsCount;

    /// <summary>
    /// Private so that Read is the only place instances are created; every DataItem therefore comes
    /// from the database file.
    /// </summary>
    private DataItem()
    {
    }

    /// <summary>
    /// Shared store of all loaded items, in the order they appear in the file; an item's position
    /// here is the key used by both GetByID overloads.
    /// </summary>
    public static List<DataItem> m_ItemObjects = new List<DataItem>();

    ~DataItem()
    {
    }

    /// <summary>
    /// Looks up by list position with both bounds checked, returning null instead of throwing; e.g.
    /// with 3 items loaded, GetByID(2) returns the third item while GetByID(3) and GetByID(-1)
    /// return null.
    /// </summary>
    public static DataItem GetByID(int ID)
    {
        if (ID >= 0 && ID < m_ItemObjects.Count)
        {
            return m_ItemObjects[ID];
        }
        return null;
    }

    /// <summary>
    /// Unsigned overload: uint.MaxValue is rejected explicitly as "no item", and the cast to int
    /// below cannot overflow because ID has already been checked to be under Count, which is an
    /// int.
    /// </summary>
    public static DataItem GetByID(uint ID)
    {
        if (ID != uint.MaxValue && ID < m_ItemObjects.Count)
        {
            return m_ItemObjects[(int) ID];
        }
        return null;
    }

    /// <summary>
    /// Reports the header count from the last file read; a stored value above int.MaxValue would
    /// come out negative after this cast.
    /// </summary>
    public static int GetDataCount()
    {
        return (int) m_ItemObjectsCount;
    }

    /// <summary>
    /// Returns the record's stored identifier, which is not necessarily the position to pass to
    /// GetByID.
    /// </summary>
    public uint GetID()
    {
        return this.m_ID;
    }

    public uint GetIndex()
    {
        return this.m_Index;
    }

    public uint GetUniqueID()
    {
        return this.m_UniqueID;
    }

    public uint GetItemLevel()
    {
        return this.m_ItemLevel;
    }

    public uint GetStr()
    {
        return this.m_Str;
    }

    public uint GetDex()
    {
        return this.m_Dex;
    }

    public uint GetAgi()
    {
        return this.m_Agi;
    }

    public uint GetInt()
    {
        return this.m_Int;
    }

    public uint GetWis()
    {
        return this.m_Wis;
    }

    public uint GetCon()
    {
        return this.m_Con;
    }

    public uint GetAtk()
    {
        return this.m_Atk;
    }

    public uint GetMpow()
    {
        return this.m_Mpow;
    }

    public uint GetHP()
    {
        return this.m_HP;
    }

    public uint GetDef()
    {
        return this.m_Def;
    }

    public uint GetAllRes()
    {
        return this.m_AllRes;
    }

    public uint GetRFire()
    {
        return this.m_RFire;
    }

    public uint GetRCold()
    {
        return this.m_RCold;
    }

    public uint GetRHoly()
    {
        return this.m_RHoly;
    }

    public uint GetRDark()
    {
        return this.m_RDark;
    }

    public uint GetRArcane()
    {
        return this.m_RArcane;
    }

    public uint GetRNature()
    {
        return this.m_RNature;
    }

    public uint GetAS()
    {
        return this.m_AS;
    }

    public uint GetCS()
    {
        return this.m_CS;
    }

    public uint GetAR()
    {
        return this.m_AR;
    }

    public uint GetDodge()
    {
        return this.m_Dodge;
    }

    public uint GetMentality()
    {
        return this.m_Mentality;
    }

    /// <summary>
    /// Returns the numeric skill value; the string form from the same record is returned by
    /// GetSkillCode.
    /// </summary>
    public uint GetSkillCodeEnum()
    {
        return this.m_SkillCodeEnum;
    }

    /// <summary>
    /// May return null when the record's name length prefix was not positive.
    /// </summary>
    public string GetItemName()
    {
        return this.m_ItemName;
    }

    public string GetItemCode()
    {
        return this.m_ItemCode;
    }

    public string GetImageResource()
    {
        return this.m_ImageResource;
    }

    /// <summary>
    /// May return null when the record's skill-code length prefix was not positive.
    /// </summary>
    public string GetSkillCode()
    {
        return this.m_SkillCode;
    }

    /// <summary>
    /// Returns true when Read completes; a truncated or malformed file makes the BinaryReader throw
    /// out of Read, so the false initial value is never returned and the Close below is skipped in
    /// that case.
    /// </summary>
    public static bool Load()
    {
        bool flag = false;
        BinaryReader reader = DatabaseReader.LoadDataBaseFile(DatabaseReader.EDataBaseFile.DBF_ITEM);
        flag = Read(reader);
        // Read has already closed the stream; closing the BinaryReader a second time here is a
        // no-op for the standard BinaryReader.
        reader.Close();
        return flag;
    }

    private static bool Read(BinaryReader fileStream)
    {
        // The header is an unsigned 32-bit count; the loop compares the int counter against this
        // uint, which C# promotes to long, so the comparison itself cannot wrap.
        m_ItemObjectsCount = fileStream.ReadUInt32();
        for (int i = 0; i < m_ItemObjectsCount; i++)
        {
            DataItem item = new DataItem();
            // The read order below is the record layout: 27 consecutive uint32 values from m_ID
            // through m_SkillCodeEnum, little-endian as BinaryReader reads them. Reordering,
            // inserting or dropping a read shifts every later field and every later record.
            item.m_ID = fileStream.ReadUInt32();
            item.m_Index = fileStream.ReadUInt32();
            item.m_UniqueID = fileStream.ReadUInt32();
            item.m_ItemLevel = fileStream.ReadUInt32();
            item.m_Str = fileStream.ReadUInt32();
            item.m_Dex = fileStream.ReadUInt32();
            item.m_Agi = fileStream.ReadUInt32();
            item.m_Int = fileStream.ReadUInt32();
            item.m_Wis = fileStream.ReadUInt32();
            item.m_Con = fileStream.ReadUInt32();
            item.m_Atk = fileStream.ReadUInt32();
            item.m_Mpow = fileStream.ReadUInt32();
            item.m_HP = fileStream.ReadUInt32();
            item.m_Def = fileStream.ReadUInt32();
            item.m_AllRes = fileStream.ReadUInt32();
            item.m_RFire = fileStream.ReadUInt32();
            item.m_RCold = fileStream.ReadUInt32();
            item.m_RHoly = fileStream.ReadUInt32();
            item.m_RDark = fileStream.ReadUInt32();
            item.m_RArcane = fileStream.ReadUInt32();
            item.m_RNature = fileStream.ReadUInt32();
            item.m_AS = fileStream.ReadUInt32();
            item.m_CS = fileStream.ReadUInt32();
            item.m_AR = fileStream.ReadUInt32();
            item.m_Dodge = fileStream.ReadUInt32();
            item.m_Mentality = fileStream.ReadUInt32();
            item.m_SkillCodeEnum = fileStream.ReadUInt32();
            // Four uint32 values sit between the numeric block and the strings; they are read and
            // discarded only to keep the stream aligned, so removing these calls would make the
            // first string length be read from the wrong bytes.
            fileStream.ReadUInt32();
            fileStream.ReadUInt32();
            fileStream.ReadUInt32();
            fileStream.ReadUInt32();
            // Each string is a uint32 length that includes one trailing byte. With a length of 6,
            // five bytes are decoded as UTF-8 text and the sixth is read and dropped. With 0,
            // nothing more is consumed and the field stays null. The cast to int turns lengths
            // above int.MaxValue negative, which takes the same empty path.
            int count = (int)fileStream.ReadUInt32();
            if (count > 0)
            {
                // ReadBytes can return fewer bytes than requested at end of stream instead of
                // throwing, so a short final string decodes from whatever bytes remain.
                byte[] bytes = fileStream.ReadBytes(count - 1);
                fileStream.ReadByte();
                item.m_ItemName = System.Text.Encoding.UTF8.GetString(bytes);
            }
            // Item code uses the same length-including-terminator layout as the name: count minus
            // one text bytes, then one skipped byte.
            count = (int)fileStream.ReadUInt32();
            if (count > 0)
            {
                byte[] buffer2 = fileStream.ReadBytes(count - 1);
                fileStream.ReadByte();
                item.m_ItemCode = System.Text.Encoding.UTF8.GetString(buffer2);
            }
            // Image resource string, same layout; it must be read after the item code and before
            // the skill code to stay aligned.
            count = (int)fileStream.ReadUInt32();
            if (count > 0)
            {
                byte[] buffer3 = fileStream.ReadBytes(count - 1);
                fileStream.ReadByte();
                item.m_ImageResource = System.Text.Encoding.UTF8.GetString(buffer3);
            }
            // Skill code string, last field of the record; after it the stream sits at the start
            // of the next record's m_ID.
            count = (int)fileStream.ReadUInt32();
            if (count > 0)
            {
                byte[] buffer4 = fileStream.ReadBytes(count - 1);
                fileStream.ReadByte();
                item.m_SkillCode = System.Text.Encoding.UTF8.GetString(buffer4);
            }
            // Appended, never inserted, so list position equals the record's position in the file
            // only if the list was empty before this Read.
            m_ItemObjects.Add(item);
        }
        // Closes the caller's reader here as well as in Load; Read must therefore not be called
        // with a stream the caller still needs afterwards.
        fileStream.Close();
        // Success is unconditional once every record is parsed; failures surface only as
        // exceptions thrown by the BinaryReader calls above.
        return true;
    }

    public static void ResolveDependances()
    {

    }

    /// <summary>
    /// Members have no explicit values, so each one's value is its position in this list starting
    /// at 0, and inserting or removing a member renumbers every member after it.
    /// </summary>
    public enum eItemIds
    {
        ITEM_ITEM01_GO101,
        ITEM_ITEM01_GO102,
        ITEM_ITEM01_GO103,
        ITEM_ITEM01_GO104,
        ITEM_ITEM01_GO105,
        ITEM_ITEM01_GO106,
        ITEM_ITEM01_GO107,
        ITEM_ITEM01_GO108,
        ITEM_ITEM01_GO109,
        ITEM_ITEM01_GO110,
        ITEM_ITEM01_TR101,
        ITEM_ITEM01_TR102,
        ITEM_ITEM01_TR103,
        ITEM_ITEM01_TR104,
        ITEM_ITEM01_TR105,
        ITEM_ITEM01_TR106,
        ITEM_ITEM01_TR107,
        ITEM_ITEM01_TR108,
        ITEM_ITEM01_TR109,
        ITEM_ITEM01_TR110,
        ITEM_ITEM01_GM101,
        ITEM_ITEM01_GM102,
        ITEM_ITEM01_GM103,
        ITEM_ITEM01_GM104,
        ITEM_ITEM01_GM105,
        ITEM_ITEM01_GM106,
        ITEM_ITEM01_GM107,
        ITEM_ITEM01_GM108,
        ITEM_ITEM01_GM109,
        ITEM_ITEM01_GM110,
        ITEM_ITEM01_SP101,
        ITEM_ITEM01_SP102,
        ITEM_ITEM01_SP103,
        ITEM_ITEM01_SP104,
        ITEM_ITEM01_SP105,
        ITEM_ITEM01_SP106,
        ITEM_ITEM01_SP107,
        ITEM_ITEM01_SP108,
        ITEM_ITEM01_SP109,
        ITEM_ITEM01_SP110,
        ITEM_ITEM01_OU101,
        ITEM_ITEM01_OU102,
        ITEM_ITEM01_OU103,
        ITEM_ITEM01_OU104,
        ITEM_ITEM01_OU105,
        ITEM_ITEM01_OU106,
        ITEM_ITEM01_OU107,
        ITEM_ITEM01_OU108,
        ITEM_ITEM01_OU109,
        ITEM_ITEM01_OU110,
        ITEM_ITEM01_OC201,
        ITEM_ITEM01_OC202,
        ITEM_ITEM01_OC203,
        ITEM_ITEM01_OC204,
        ITEM_ITEM01_OC205,
        ITEM_ITEM01_OC206,
        ITEM_ITEM01_OC207,
        ITEM_ITEM01_OC208,
        ITEM_ITEM01_OC209,
        ITEM_ITEM01_OC210,
        ITEM_ITEM01_OC211,
        ITEM_ITEM01_OC212,
        ITEM_ITEM01_OC213,
        ITEM_ITEM01_OC214,
        ITEM_ITEM01_OC215,
        ITEM_ITEM01_OC216,
        ITEM_ITEM01_OC217,
        ITEM_ITEM01_OC218,
        ITEM_ITEM01_OC219,
        ITEM_ITEM01_OC220,
        ITEM_ITEM01_OC221,
        ITEM_ITEM01_OC222,
        ITEM_ITEM01_CY201,
        ITEM_ITEM01_CY202,
        ITEM_ITEM01_CY203,
        ITEM_ITEM01_CY204,
        ITEM_ITEM01_CY205,
        ITEM_ITEM01_CY206,
        ITEM_ITEM01_CY207,
        ITEM_ITEM01_CY208,
        ITEM_ITEM01_CY209,
        ITEM_ITEM01_CY210,
        ITEM_ITEM01_HY201,
        ITEM_ITEM01_HY202,
        ITEM_ITEM01_HY203,
        ITEM_ITEM01_HY204,
        ITEM_ITEM01_HY205,
        ITEM_ITEM01_HY206,
        ITEM_ITEM01_HY207,
        ITEM_ITEM01_HY208,
        ITEM_ITEM01_HY209,
        ITEM_ITEM01_HY210,
        ITEM_ITEM01_GM201,
        ITEM_ITEM01_GM202,
        ITEM_ITEM01_GM203,
        ITEM_ITEM01_GM204,
        ITEM_ITEM01_GM205,
        ITEM_ITEM01_GM206,
        ITEM_ITEM01_GM207,
        ITEM_ITEM01_GM208,
        ITEM_ITEM01_GM209,
        ITEM_ITEM01_GM210,
        ITEM_ITEM01_DK201,
        ITEM_ITEM01_DK202,
        ITEM_ITEM01_DK203,
        ITEM_ITEM01_DK204,
        ITEM_ITEM01_DK205,
        ITEM_ITEM01_DK206,
        ITEM_ITEM01_DK207,
        ITEM_ITEM01_DK208,
        ITEM_ITEM01_DK209,
        ITEM_ITEM01_DK210,
        ITEM_ITEM01_ZM301,
        ITEM_ITEM01_ZM302,
        ITEM_ITEM01_ZM303,
        ITEM_ITEM01_ZM304,
        ITEM_ITEM01_ZM305,
        ITEM_ITEM01_ZM306,
        ITEM_ITEM01_ZM307,
        ITEM_ITEM01_ZM308,
        ITEM_ITEM01_ZM309,
        ITEM_ITEM01_ZM310,
        ITEM_ITEM01_ZM311,
        ITEM_ITEM01_ZM312,
        ITEM_ITEM01_ZM313,
        ITEM_ITEM01_ZM314,
        ITEM_ITEM01_ZM315,
        ITEM_ITEM01_ZM316,
        ITEM_ITEM01_ZM317,
        ITEM_ITEM01_ZM318,
        ITEM_ITEM01_ZM319,
        ITEM_ITEM01_ZM320,
        ITEM_ITEM01_ZM321,
        ITEM_ITEM01_GH301,
        ITEM_ITEM01_GH302,
        ITEM_ITEM01_GH303,
        ITEM_ITEM01_GH304,
        ITEM_ITEM01_GH305,
        ITEM_ITEM01_GH306,
        ITEM_ITEM01_GH307,
        ITEM_ITEM01_GH308,
        ITEM_ITEM01_GH309,
        ITEM_ITEM01_GH310,
        ITEM_ITEM01_GH311,
        ITEM_ITEM01_GH312,
        ITEM_ITEM01_GH313,
        ITEM_ITEM01_GH314,
        ITEM_ITEM01_GH315,
        ITEM_ITEM01_GH316,
        ITEM_ITEM01_GH317,
        ITEM_ITEM01_GH318,
        ITEM_ITEM01_GH319,
        ITEM_ITEM01_GH320,
        ITEM_ITEM01_GH321,
        ITEM_ITEM01_WT301,
        ITEM_ITEM01_WT302,
        ITEM_ITEM01_WT303,
        ITEM_ITEM01_WT304,
        ITEM_ITEM01_WT305,
        ITEM_ITEM01_WT306,
        ITEM_ITEM01_WT307,
        ITEM_ITEM01_NC301,
        ITEM_ITEM01_NC302,
        ITEM_ITEM01_NC303,
        ITEM_ITEM01_NC304,
        ITEM_ITEM01_NC305,
        ITEM_ITEM01_NC306,
        ITEM_ITEM01_NC307,
        ITEM_ITEM01_LC301,
        ITEM_ITEM01_LC302,
        ITEM_ITEM01_LC303,
        ITEM_ITEM01_LC304,
        ITEM_ITEM01_LC305,
        ITEM_ITEM01_LC306,
        ITEM_ITEM01_LC307,
        ITEM_ITEM01_LC308,
        ITEM_ITEM01_LC309,
        ITEM_ITEM01_LC310,
        ITEM_ITEM01_DN301,
        ITEM_ITEM01_DN302,
        ITEM_ITEM01_DN303,
        ITEM_ITEM01_DN304,
        ITEM_ITEM01_DN305,
        ITEM_ITEM01_DN306,
        ITEM_ITEM01_DN307,
        ITEM_ITEM01_DN308,
        ITEM_ITEM01_DN309,
        ITEM_ITEM01_DN310,
        ITEM_ITEM01_WR401,
        ITEM_ITEM01_WR402,
        ITEM_ITEM01_WR403,
        ITEM_ITEM01_WR404,
        ITEM_ITEM01_WR405,
        ITEM_ITEM01_WR406,
        ITEM_ITEM01_WR407,
        ITEM_ITEM01_WR408,
        ITEM_ITEM01_WR409,
        ITEM_ITEM01_WR410,
        ITEM_ITEM01_WR411,
        ITEM_ITEM01_WR412,
        ITEM_ITEM01_WR413,
        ITEM_ITEM01_WR414,
        ITEM_ITEM01_WR415,
        ITEM_ITEM01_WR416,
        ITEM_ITEM01_WR417,
        ITEM_ITEM01_WR418,
        ITEM_ITEM01_WR419,
        ITEM_ITEM01_WR420,
        ITEM_ITEM01_WR421,
        ITEM_ITEM01_WR422,
        ITEM_ITEM01_WR423,
        ITEM_ITEM01_WR424,
        ITEM_ITEM01_NC401,
        ITEM_ITEM01_NC402,
        ITEM_ITEM01_NC403,
        ITEM_ITEM01_NC404,
        ITEM_ITEM01_NC405,
        ITEM_ITEM01_NC406,
        ITEM_ITEM01_NC407,
        ITEM_ITEM01_DN401,
        ITEM_ITEM01_DN402,
        ITEM_ITEM01_DN403,
        ITEM_ITEM01_DN404,
        ITEM_ITEM01_DN405,
        ITEM_ITEM01_DN406,
        ITEM_ITEM01_DN407,
        ITEM_ITEM01_DR401,
        ITEM_ITEM01_DR402,
        ITEM_ITEM01_DR403,
        ITEM_ITEM01_DR404,
        ITEM_ITEM01_DR405,
        ITEM_ITEM01_DR406,
        ITEM_ITEM01_DR407,
        ITEM_ITEM01_DR408,
        ITEM_ITEM01_DR409,
        ITEM_ITEM01_DR410,
        ITEM_ITEM01_LC401,
        ITEM_ITEM01_LC402,
        ITEM_ITEM01_LC403,
        ITEM_ITEM01_LC404,
        ITEM_ITEM01_LC405,
        ITEM_ITEM01_LC406,
        ITEM_ITEM01_LC407,
        ITEM_ITEM01_LC408,
        ITEM_ITEM01_LC409,
        ITEM_ITEM01_LC410,
        ITEM_ITEM01_KE501,
        ITEM_ITEM01_KE502,
        ITEM_ITEM01_KE503,
        ITEM_ITEM01_KE504,
        ITEM_ITEM01_KE505,
        ITEM_ITEM01_KE506,
        ITEM_ITEM01_KE507,
        ITEM_ITEM01_KE508,
        ITEM_ITEM01_KE509,
        ITEM_ITEM01_KE510,
        ITEM_ITEM01_KE511,
        ITEM_ITEM01_KE512,
        ITEM_ITEM01_KE513,
        ITEM_ITEM01_KE514,
        ITEM_ITEM01_KE515,
        ITEM_ITEM01_KE516,
        ITEM_ITEM01_KE517,
        ITEM_ITEM01_KE518,
        ITEM_ITEM01_KE519,
        ITEM_ITEM01_KE520,
        ITEM_ITEM01_KE521,
        ITEM_ITEM01_KE522,
        ITEM_ITEM01_TR501,
        ITEM_ITEM01_TR502,
        ITEM_ITEM01_TR503,
        ITEM_ITEM01_TR504,
        ITEM_ITEM01_TR505,
        ITEM_ITEM01_TR506,
        ITEM_ITEM01_TR507,
        ITEM_ITEM01_TR508,
        ITEM_ITEM01_TR509,
        ITEM_ITEM01_TR510,
        ITEM_ITEM01_OU501,
        ITEM_ITEM01_OU502,
        ITEM_ITEM01_OU503,
        ITEM_ITEM01_OU504,
        ITEM_ITEM01_OU505,
        ITEM_ITEM01_OU506,
        ITEM_ITEM01_OU507,
        ITEM_ITEM01_OU508,
        ITEM_ITEM01_OU509,
        ITEM_ITEM01_OU510,
        ITEM_ITEM01_CY501,
        ITEM_ITEM01_CY502,
        ITEM_ITEM01_CY503,
        ITEM_ITEM01_CY504,
        ITEM_ITEM01_CY505,
        ITEM_ITEM01_CY506,
        ITEM_ITEM01_CY507,
        ITEM_ITEM01_CY508,
        ITEM_ITEM01_CY509,
        ITEM_ITEM01_CY510,
        ITEM_ITEM01_DR501,
        ITEM_ITEM01_DR502,
        ITEM_ITEM01_DR503,
        ITEM_ITEM01_DR504,
        ITEM_ITEM01_DR505,
        ITEM_ITEM01_DR506,
        ITEM_ITEM01_DR507,
        ITEM_ITEM01_DR508,
        ITEM_ITEM01_DR509,
        ITEM_ITEM01_DR510,
        ITEM_ITEM01_OG601,
        ITEM_ITEM01_OG602,
        ITEM_ITEM01_OG603,
        ITEM_ITEM01_OG604,
        ITEM_ITEM01_OG605,
        ITEM_ITEM01_OG606,
        ITEM_ITEM01_OG607,
        ITEM_ITEM01_OG608,
        ITEM_ITEM01_OG609,
        ITEM_ITEM01_OG610,
        ITEM_ITEM01_OG611,
        ITEM_ITEM01_OG612,
        ITEM_ITEM01_OG613,
        ITEM_ITEM01_OG614,
        ITEM_ITEM01_OG615,
        ITEM_ITEM01_OG616,
        ITEM_ITEM01_OG617,
        ITEM_ITEM01_OG618,
        ITEM_ITEM01_OG619,
        ITEM_ITEM01_OG620,
        ITEM_ITEM01_SP601,
        ITEM_ITEM01_SP602,
        ITEM_ITEM01_SP603,
        ITEM_ITEM01_SP604,
        ITEM_ITEM01_SP605,
        ITEM_ITEM01_SP606,
        ITEM_ITEM01_SP607,
        ITEM_ITEM01_DR601,
        ITEM_ITEM01_DR602,
        ITEM_ITEM01_DR603,
        ITEM_ITEM01_DR604,
        ITEM_ITEM01_DR605,
        ITEM_ITEM01_DR606,
        ITEM_ITEM01_DR607,
        /// <summary>
        /// The names skip from DR607 to DR621, but the values do not: DR621 takes the next
        /// consecutive number after DR607.
        /// </summary>
        ITEM_ITEM01_DR621,
        ITEM_ITEM01_DR622,
        ITEM_ITEM01_DR623,
        ITEM_ITEM01_DR624,
        ITEM_ITEM01_DR625,
        ITEM_ITEM01_DR626,
        ITEM_ITEM01_DR627,
        ITEM_ITEM01_DR628,
        ITEM_ITEM01_DR629,
        ITEM_ITEM01_DR630,
        ITEM_ITEM01_DK601,
        ITEM_ITEM01_DK602,
        ITEM_ITEM01_DK603,
        ITEM_ITEM01_DK604,
        ITEM_ITEM01_DK605,
        ITEM_ITEM01_DK606,
        ITEM_ITEM01_DK607,
        ITEM_ITEM01_DK608,
        ITEM_ITEM01_DK609,
        ITEM_ITEM01_DK610,
        ITEM_ITEM01_QS701,
        ITEM_ITEM01_QS702,
        ITEM_ITEM01_QS703,
        ITEM_ITEM01_QS704,
        ITEM_ITEM01_QS705,
        ITEM_ITEM01_QS706,
        ITEM_ITEM01_QS707,
        ITEM_ITEM01_QS708,
        ITEM_ITEM01_QS709,
        ITEM_ITEM01_QS710,
        ITEM_ITEM01_QS711,
        ITEM_ITEM01_QS712,
        ITEM_ITEM01_QS713,
        ITEM_ITEM01_QS714,
        ITEM_ITEM01_SP701,
        ITEM_ITEM01_SP702,
        ITEM_ITEM01_SP703,
        ITEM_ITEM01_SP704,
        ITEM_ITEM01_SP705,
        ITEM_ITEM01_SP706,
        ITEM_ITEM01_SP707,
        ITEM_ITEM01_SP708,
        ITEM_ITEM01_SP709,
        ITEM_ITEM01_SP710,
        ITEM_ITEM01_SP711,
        ITEM_ITEM01_SP712,
        ITEM_ITEM01_SP713,
        ITEM_ITEM01_SP714,
        /// <summary>
        /// QS721 follows SP714 directly in value, even though its name restarts a higher series;
        /// gaps or jumps in the names never create gaps in the numbering.
        /// </summary>
        ITEM_ITEM01_QS721,
        ITEM_ITEM01_QS722,
        ITEM_ITEM01_QS723,
        ITEM_ITEM01_QS724,
        ITEM_ITEM01_QS725,
        ITEM_ITEM01_QS726,
        ITEM_ITEM01_QS727,
        ITEM_ITEM01_QS728,
        ITEM_ITEM01_QS729,
        ITEM_ITEM01_QS730,
        ITEM_ITEM01_QS731,
        ITEM_ITEM01_QS732,
        ITEM_ITEM01_QS733,
        ITEM_ITEM01_QS734,
        ITEM_ITEM01_LE701,
        ITEM_ITEM01_LE702,
        ITEM_ITEM01_LE703,
        ITEM_ITEM01_LE704,
        ITEM_ITEM01_LE705,
        ITEM_ITEM01_LE706,
        ITEM_ITEM01_LE707,
        ITEM_ITEM01_LE708,
        ITEM_ITEM01_LE709,
        ITEM_ITEM01_LE710,
        ITEM_ITEM01_LE711,
        ITEM_ITEM01_LE712,
        ITEM_ITEM01_LE713,
        ITEM_ITEM01_LE714,
        ITEM_ITEM01_KB801,
        ITEM_ITEM01_KB802,
        ITEM_ITEM01_KB803,
        ITEM_ITEM01_KB804,
        ITEM_ITEM01_KB805,
        ITEM_ITEM01_KB806,
        ITEM_ITEM01_KB807,
        ITEM_ITEM01_KB808,
        ITEM_ITEM01_KB809,
        ITEM_ITEM01_KB810,
        ITEM_ITEM01_KB811,
        ITEM_ITEM01_SQ801,
        ITEM_ITEM01_SQ802,
        ITEM_ITEM01_SQ803,
        ITEM_ITEM01_SQ804,
        ITEM_ITEM01_SQ805,
        ITEM_ITEM01_SQ806,
        ITEM_ITEM01_SQ807,
        ITEM_ITEM01_SQ808,
        ITEM_ITEM01_SQ809,
        ITEM_ITEM01_SQ810,
        ITEM_ITEM01_SQ811,
        ITEM_ITEM01_HY801,
        ITEM_ITEM01_HY802,
        ITEM_ITEM01_HY803,
        ITEM_ITEM01_HY804,
        ITEM_ITEM01_HY805,
        ITEM_ITEM01_HY806,
        ITEM_ITEM01_HY807,
        ITEM_ITEM01_HY808,
        ITEM_ITEM01_HY809,
        ITEM_ITEM01_HY810,
        ITEM_ITEM01_HY811,
        ITEM_ITEM01_VM801,
        ITEM_ITEM01_VM802,
        ITEM_ITEM01_VM803,
        ITEM_ITEM01_VM804,
        ITEM_ITEM01_VM805,
        ITEM_ITEM01_VM806,
        ITEM_ITEM01_VM807,
        ITEM_ITEM01_VM808,
        ITEM_ITEM01_VM809,
        ITEM_ITEM01_VM810,
        ITEM_ITEM01_VM811,
        ITEM_ITEM01_VM812,
        ITEM_ITEM01_VM813,
        ITEM_ITEM01_KB901,
        ITEM_ITEM01_KB902,
        ITEM_ITEM01_KB903,
        ITEM_ITEM01_KB904,
        ITEM_ITEM01_KB905,
        ITEM_ITEM01_KB906,
        ITEM_ITEM01_KB907,
        ITEM_ITEM01_KB908,
        ITEM_ITEM01_KB909,
        ITEM_ITEM01_KB910,
        ITEM_ITEM01_KB911,
        ITEM_ITEM01_SQ901,
        ITEM_ITEM01_SQ902,
        ITEM_ITEM01_SQ903,
        ITEM_ITEM01_SQ904,
        ITEM_ITEM01_SQ905,
        ITEM_ITEM01_SQ906,
        ITEM_ITEM01_SQ907,
        ITEM_ITEM01_SQ908,
        ITEM_ITEM01_SQ909,
        ITEM_ITEM01_SQ910,
        ITEM_ITEM01_SQ911,
        ITEM_ITEM01_VW901,
        ITEM_ITEM01_VW902,
        ITEM_ITEM01_VW903,
        ITEM_ITEM01_VW904,
        ITEM_ITEM01_VW905,
        ITEM_ITEM01_VW906,
        ITEM_ITEM01_VW907,
        ITEM_ITEM01_VW908,
        ITEM_ITEM01_VW909,
        ITEM_ITEM01_VW910,
        ITEM_ITEM01_VW911,
        ITEM_ITEM01_VM901,
        ITEM_ITEM01_VM902,
        ITEM_ITEM01_VM903,
        ITEM_ITEM01_VM904,
        ITEM_ITEM01_VM905,
        ITEM_ITEM01_VM906,
        ITEM_ITEM01_VM907,
        ITEM_ITEM01_VM908,
        ITEM_ITEM01_VM909,
        ITEM_ITEM01_VM910,
        ITEM_ITEM01_VM911,
        ITEM_ITEM01_VM912,
        ITEM_ITEM01_VM913,
        /// <summary>
        /// Last real member; its value is one less than ITEM_MAX.
        /// </summary>
        ITEM_ITEM01_USELESS,
        /// <summary>
        /// With 511 members before it, ITEM_MAX has the value 511 and names no item; its value
        /// equals the member count, so it serves as an upper bound.
        /// </summary>
        ITEM_MAX
    }
}
