/*
 * Loads the shop item table from a binary file into a static list and serves read-only rows from
 * it. Load asks DatabaseReader for the ShopItem file. Read then parses a uint32 record count
 * followed by that many fixed-layout records, appending each parsed row to m_ShopItemObjects. Rows
 * are fetched by list position through GetByID and read through getters, and the private
 * constructor means rows are only created inside Read. The list and its count are static and
 * shared by every caller.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

public class DataShopItem
{
	/// <summary>
	/// Members are numbered from 0 upward in declaration order, so SHOPITEM_MAX is 101, the number
	/// of members before it. Inserting a member shifts the value of every member after it.
	/// </summary>
	public enum eShopItemIds
	{
		SHOPITEM_STARTER_SET_1 = 0,
		SHOPITEM_STARTER_SET_2,
		SHOPITEM_PACKAGE_SET_1,
		SHOPITEM_PACKAGE_SET_2,
		SHOPITEM_TICKET_SINGLE_3,
		SHOPITEM_TICKET_SINGLE_4,
		SHOPITEM_TICKET_SINGLE_1,
		SHOPITEM_TICKET_SINGLE_2,
		SHOPITEM_FULL_PACKAGE,
		SHOPITEM_BATTLE_2X3,
		SHOPITEM_BATTLE_2X7,
		SHOPITEM_BATTLE_2X17,
		SHOPITEM_GOLD_2X3,
		SHOPITEM_GOLD_2X7,
		SHOPITEM_GOLD_2X14,
		SHOPITEM_EXP_2X3,
		SHOPITEM_EXP_2X7,
		SHOPITEM_EXP_2X14,
		SHOPITEM_LEVEL_11,
		SHOPITEM_ITEMSLOTEXTEND_1,
		SHOPITEM_ITEMSLOTEXTEND_2,
		SHOPITEM_RUNE_1,
		SHOPITEM_RUNE_2,
		SHOPITEM_RUNE_3,
		SHOPITEM_RUNE_4,
		SHOPITEM_RUNE_5,
		SHOPITEM_GOLD_1,
		SHOPITEM_GOLD_2,
		SHOPITEM_GOLD_3,
		SHOPITEM_GOLD_4,
		SHOPITEM_GOLD_5,
		SHOPITEM_EXPANSION_1,
		SHOPITEM_EXPANSION_2,
		SHOPITEM_EXPANSION_3,
		SHOPITEM_EXPANSION_4,
		SHOPITEM_EXPANSION_5,
		SHOPITEM_EXPANSION_6,
		SHOPITEM_EXPANSION_7,
		SHOPITEM_EXPANSION_8,
		SHOPITEM_EXPANSION_9,
		SHOPITEM_EXPANSION_10,
		SHOPITEM_EXPANSION_11,
		SHOPITEM_BASIC_DECK,
		SHOPITEM_DECK_ALL_LIGHT,
		SHOPITEM_DECK_ALL_DARK,
		SHOPITEM_DECK_HUMAN_1,
		SHOPITEM_DECK_HUMAN_2,
		SHOPITEM_DECK_DWARF_1,
		SHOPITEM_DECK_DWARF_2,
		SHOPITEM_DECK_IMP_1,
		SHOPITEM_DECK_IMP_2,
		SHOPITEM_DECK_ELF_1,
		SHOPITEM_DECK_ELF_2,
		SHOPITEM_DECK_MINOTA_1,
		SHOPITEM_DECK_MINOTA_2,
		SHOPITEM_DECK_TWINS_1,
		SHOPITEM_DECK_TWINS_2,
		SHOPITEM_DECK_SHADOW_1,
		SHOPITEM_DECK_SHADOW_2,
		SHOPITEM_RUNE_6,
		SHOPITEM_CHALLENGE_MODE,
		SHOPITEM_WELCOME_A,
		SHOPITEM_WELCOME_B,
		SHOPITEM_WELCOME_C,
		SHOPITEM_WELCOME_D,
		SHOPITEM_WELCOME_E,
		SHOPITEM_WELCOME_F,
		SHOPITEM_WELCOME_G,
		SHOPITEM_WELCOME_H,
		SHOPITEM_WELCOME_I,
		SHOPITEM_WELCOME_J,
		SHOPITEM_WELCOME_K,
		SHOPITEM_WELCOME_L,
		SHOPITEM_WELCOME_M,
		SHOPITEM_WELCOME_N,
		SHOPITEM_WELCOME_O,
		SHOPITEM_WELCOME_P,
		SHOPITEM_WELCOME_Q,
		SHOPITEM_WELCOME_R,
		SHOPITEM_WELCOME_S,
		SHOPITEM_WELCOME_T,
		SHOPITEM_WELCOME_U,
		SHOPITEM_WELCOME_V,
		SHOPITEM_WELCOME_W,
		SHOPITEM_WELCOME_X,
		SHOPITEM_WELCOME_Y,
		SHOPITEM_WELCOME_Z,
		SHOPITEM_BATTLE_2X1,
		SHOPITEM_GOLD_2X1,
		SHOPITEM_EXP_2X1,
		SHOPITEM_FULL_PACKAGEX1,
		SHOPITEM_COUNTER_A,
		SHOPITEM_COUNTER_B,
		SHOPITEM_COUNTER_C,
		SHOPITEM_COUNTER_D,
		SHOPITEM_RUNE_7,
		SHOPITEM_NEW_PACKAGE_SET_1,
		SHOPITEM_NEW_PACKAGE_SET_2,
		SHOPITEM_CHUSEOK_2016_NEWBIE,
		SHOPITEM_CHUSEOK_2016_OLDBIE,
		SHOPITEM_FULL_PACKAGEX7,
		SHOPITEM_MAX,
	};
		
	/// <summary>
	/// Read straight from the record, but GetByID does not consult it because lookups go by list
	/// position.
	/// </summary>
	private uint    m_ID;
	/// <summary>
	/// Read stores these three flags as bools, mapping a stored uint32 of 0 to false and any other
	/// value to true.
	/// </summary>
	private bool 	m_ShopShow				= false;
	private bool 	m_OnSale				= false;
	private bool 	m_Recommend				= false;
	private uint	m_ItemType			    = 0;
	private int 	m_UniqueID				= 0;
	private int 	m_Order					= 0;
	private int 	m_Timelimit				= 0;
	private int 	m_Limit					= 0;
	private int 	m_Discount				= 0;
	private int 	m_Value					= 0;
	private int 	m_Rune					= 0;
	private int 	m_Cash					= 0;
	private int 	m_AuthType				= 0;
	private int 	m_AuthValue				= 0;
	/// <summary>
	/// The five strings stay null when their stored length is 0, so callers can receive null rather
	/// than an empty string.
	/// </summary>
	private string 	m_InAppID;
	private string 	m_ItemName;
	private string 	m_Webview;
	private string 	m_Texture;
	private string 	m_ItemDesc;


	/// <summary>
	/// Read fills this in file order and nothing here clears it, so a second Load appends a second
	/// copy of every row.
	/// </summary>
	public static List<DataShopItem>	m_ShopItemObjects	= new List<DataShopItem>();
	/// <summary>
	/// Replaced with the file's record count on each Read. Unlike the list it does not accumulate,
	/// so it equals m_ShopItemObjects.Count only after a single load.
	/// </summary>
	public static uint 					m_ShopItemObjectsCount = 0;
	
	private DataShopItem()
	{
	}
	
	~DataShopItem()
	{
	}
	
	/// <summary>
	/// Looks up a row by its position in m_ShopItemObjects, not by m_ID. Negative or out-of-range
	/// indexes return null; for example, ID 5 with 3 loaded rows gives null.
	/// </summary>
	public static DataShopItem GetByID(int ID)
	{
		if(ID >= 0 && ID < m_ShopItemObjects.Count)
		{
            return m_ShopItemObjects[ID];
		}

        return null;
	}
	
	/// <summary>
	/// Same position lookup for unsigned input. uint.MaxValue is rejected explicitly, and any other
	/// value not below the list count returns null.
	/// </summary>
	public static DataShopItem GetByID(uint ID)
	{
		if(ID != uint.MaxValue && ID < m_ShopItemObjects.Count)
		{
			return m_ShopItemObjects[(int)ID];
		}
		return null;
	}

	/// <summary>
	/// Returns the count from the last Read, cast to int, so a stored count above int.MaxValue
	/// would come back negative.
	/// </summary>
	public static int GetDataCount()
	{
		return (int)m_ShopItemObjectsCount;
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

	public uint GetItemType()
	{
		return m_ItemType;
	}

	public int GetUniqueID()
	{
		return m_UniqueID;
	}

	public int GetOrder()
	{
		return m_Order;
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

	public int GetValue()
	{
		return m_Value;
	}

	public int GetRune()
	{
		return m_Rune;
	}

	public int GetCash()
	{
		return m_Cash;
	}

	public int GetAuthType()
	{
		return m_AuthType;
	}

	public int GetAuthValue()
	{
		return m_AuthValue;
	}

	public string GetInAppID()
	{
		return m_InAppID;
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
	
	public string GetItemDesc()
	{
		return m_ItemDesc;
	}
	
	/// <summary>
	/// Returns Read's result, which is true whenever parsing finishes. A missing file or reading
	/// past the end of the stream surfaces as an exception, not as false.
	/// </summary>
	public static bool Load()
	{
		bool bResult = false;
		
		BinaryReader fileStream = DatabaseReader.LoadDataBaseFile(DatabaseReader.EDataBaseFile.DBF_SHOPITEM);
		bResult = Read(fileStream);
		fileStream.Close();

		return bResult;
	}
	
	private static bool Read(BinaryReader fileStream)
	{
		// The file starts with a little-endian uint32 record count. The loop then reads exactly
		// that many records back to back, with no separators between them.
		m_ShopItemObjectsCount = fileStream.ReadUInt32();
		for(int i=0; i < m_ShopItemObjectsCount; ++i)
        {
			DataShopItem dataShopItem = new DataShopItem();
			
			// Each record begins with 15 four-byte values: five uint32 (ID, three flags, item
			// type) followed by ten int32. They must be read in exactly this order to match the
			// file layout.
			dataShopItem.m_ID					= fileStream.ReadUInt32();
			dataShopItem.m_ShopShow			    = (fileStream.ReadUInt32() == 0 ? false : true);
			dataShopItem.m_OnSale			    = (fileStream.ReadUInt32() == 0 ? false : true);
			dataShopItem.m_Recommend			= (fileStream.ReadUInt32() == 0 ? false : true);
			dataShopItem.m_ItemType				= fileStream.ReadUInt32();
			dataShopItem.m_UniqueID				= fileStream.ReadInt32();
			dataShopItem.m_Order				= fileStream.ReadInt32();
			dataShopItem.m_Timelimit			= fileStream.ReadInt32();
			dataShopItem.m_Limit				= fileStream.ReadInt32();
			dataShopItem.m_Discount				= fileStream.ReadInt32();
			dataShopItem.m_Value				= fileStream.ReadInt32();
			dataShopItem.m_Rune					= fileStream.ReadInt32();
			dataShopItem.m_Cash					= fileStream.ReadInt32();
			dataShopItem.m_AuthType				= fileStream.ReadInt32();
			dataShopItem.m_AuthValue			= fileStream.ReadInt32();
							 // Five more four-byte values are consumed and discarded so the stream
							 // lines up with the first string, which makes the fixed part of each
							 // record 80 bytes.
							 fileStream.ReadUInt32(); //offset
							 fileStream.ReadUInt32(); //offset
							 fileStream.ReadUInt32(); //offset
							 fileStream.ReadUInt32(); //offset
							 fileStream.ReadUInt32(); //offset
			// Each string is stored as a uint32 length that counts one trailing byte, followed by
			// the bytes. A length of 6 decodes 5 UTF-8 bytes as text and skips the sixth; a length
			// of 0 reads nothing and leaves the field null.
			int nStrLength						= (int)fileStream.ReadUInt32();
			if(nStrLength > 0)
			{
				byte[]			btStr				= fileStream.ReadBytes(nStrLength - 1);
				fileStream.ReadByte();
				dataShopItem.m_InAppID			= Encoding.UTF8.GetString(btStr);
			}
			
			// The remaining four strings use the same length-prefixed layout, in the order item
			// name, webview, texture, description.
			nStrLength							= (int)fileStream.ReadUInt32();
			if(nStrLength > 0)
			{
				byte[]			btStr				= fileStream.ReadBytes(nStrLength - 1);
				fileStream.ReadByte();
				dataShopItem.m_ItemName			= Encoding.UTF8.GetString(btStr);
			}
		
			nStrLength							= (int)fileStream.ReadUInt32();
			if(nStrLength > 0)
			{
				byte[]			btStr				= fileStream.ReadBytes(nStrLength - 1);
				fileStream.ReadByte();
				dataShopItem.m_Webview			= Encoding.UTF8.GetString(btStr);
			}
		
			nStrLength							= (int)fileStream.ReadUInt32();
			if(nStrLength > 0)
			{
				byte[]			btStr				= fileStream.ReadBytes(nStrLength - 1);
				fileStream.ReadByte();
				dataShopItem.m_Texture			= Encoding.UTF8.GetString(btStr);
			}
			
			nStrLength							= (int)fileStream.ReadUInt32();
			if(nStrLength > 0)
			{
				byte[]			btStr				= fileStream.ReadBytes(nStrLength - 1);
				fileStream.ReadByte();
				dataShopItem.m_ItemDesc			    = Encoding.UTF8.GetString(btStr);
			}
			
			// Rows are appended in file order, so a row's GetByID index is its position in the
			// file plus the number of rows already in the list.
			m_ShopItemObjects.Add(dataShopItem);
		}
		fileStream.Close();
		return true;
	}
	
	/// <summary>
	/// Has an empty body; DatabaseHelper calls it in its second pass, like the other tables'
	/// resolve step.
	/// </summary>
	public static void ResolveDependances()
	{
	}
}
