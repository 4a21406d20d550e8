/*
 * Loads dungeon records from a binary database file into a static, position-indexed list, then
 * links each record to its level objects. Load opens the file and hands the reader to Read. Read
 * takes a record count, then, for each record, numeric fields, thirteen length-prefixed UTF-8
 * strings and a list of level IDs. Each level slot starts as null and is filled only when
 * ResolveDependances looks the stored IDs up through DataDungeonLevel.GetByID. Callers must
 * therefore run Load before ResolveDependances, and until then GetLevels returns null entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class DataDungeon
{
	/// <summary>
	/// DUNGEON_MAX follows the nine listed values, so it equals 9.
	/// </summary>
	public enum eDungeonIds
	{
		DUNGEON_DUNGEON_01, // 0
		DUNGEON_DUNGEON_02, // 1
		DUNGEON_DUNGEON_03, // 2
		DUNGEON_DUNGEON_04, // 3
		DUNGEON_DUNGEON_05, // 4
		DUNGEON_DUNGEON_06, // 5
		DUNGEON_DUNGEON_07, // 6
		DUNGEON_DUNGEON_08, // 7
		DUNGEON_DUNGEON_09, // 8
		DUNGEON_MAX,
	}

	/// <summary>
	/// Read from the file for each record, but GetByID looks records up by list position, not by
	/// this value.
	/// </summary>
	private	uint	m_ID                                                         ;
	private	uint	m_RewardLimitPack                                            ;
	private	uint	m_RewardLimitQty                                             ;
	/// <summary>
	/// The four limit colour channels are each read as an unsigned 16-bit value, in R, G, B, A
	/// order.
	/// </summary>
	private	ushort	m_LimitBG_R                                                  ;
	private	ushort	m_LimitBG_G                                                  ;
	private	ushort	m_LimitBG_B                                                  ;
	private	ushort	m_LimitBG_A                                                  ;
	private	string	m_Name1                                                      ;
	private	string	m_Name2                                                      ;
	private	string	m_Name3                                                      ;
	private	string	m_Name4                                                      ;
	private	string	m_Name5                                                      ;
	private	string	m_BossName1                                                  ;
	private	string	m_BossName2                                                  ;
	private	string	m_BossName3                                                  ;
	private	string	m_BossName4                                                  ;
	private	string	m_DungeonBG                                                  ;
	private	string	m_FloorBG                                                    ;
	private	string	m_LimitBG1                                                   ;
	private	string	m_LimitBG2                                                   ;
	/// <summary>
	/// Set from the file before any level IDs are read. It bounds the loops over m_propertyIDLevels
	/// and m_Levels, so it must match their lengths.
	/// </summary>
	public	uint	m_LevelsCount	=	0;

	// 배열로 저장되는 데이터 
	private		List<DataDungeonLevel>	m_Levels  = new List<DataDungeonLevel>();
	/// <summary>
	/// Level IDs in file order. m_Levels holds the matching objects at the same indexes once
	/// dependencies are resolved.
	/// </summary>
	public		List<uint>	m_propertyIDLevels	=	new List<uint>();

	/// <summary>
	/// Holds the record count from the file header, and both GetDataCount and ResolveDependances
	/// loop up to this value.
	/// </summary>
	public	static	uint	m_DungeonObjectsCount;
	public	static	List<DataDungeon>	m_DungeonObjects	=	new List<DataDungeon>();

	// Constructor
	private	DataDungeon	()
	{

		
	}

    /// <summary>
    /// The finalizer does nothing.
    /// </summary>
    ~DataDungeon()
    {
    }

	/// <summary>
	/// Treats ID as a position in m_DungeonObjects and returns null outside 0..Count-1. For
	/// example, with 9 records loaded, ID 9 or -1 gives null.
	/// </summary>
	public static DataDungeon GetByID(int ID)
	{
		if (ID >= 0 && ID < m_DungeonObjects.Count)
		{
			return m_DungeonObjects[ID];
		}
		return null;
	}

	/// <summary>
	/// Skips the negative check because the ID is unsigned and rejects uint.MaxValue explicitly
	/// before casting to int for the indexer.
	/// </summary>
	public static DataDungeon GetByID(uint ID)
	{
		if (ID != uint.MaxValue && ID < m_DungeonObjects.Count)
		{
			return m_DungeonObjects[(int)ID];
		}
		return null;
	}

	/**
	 * GetDataCount
	 */
	public static int GetDataCount()
	{
		// Returns the header count from Read, not m_DungeonObjects.Count.
		return (int)m_DungeonObjectsCount;
	}

	/**
	 * public methods for member var.
	 */
	public uint GetID()
	{
		return m_ID;
	}

	public uint GetRewardLimitPack()
	{
		return m_RewardLimitPack;
	}

	public uint GetRewardLimitQty()
	{
		return m_RewardLimitQty;
	}

	public ushort GetLimitBG_R()
	{
		return m_LimitBG_R;
	}

	public ushort GetLimitBG_G()
	{
		return m_LimitBG_G;
	}

	public ushort GetLimitBG_B()
	{
		return m_LimitBG_B;
	}

	public ushort GetLimitBG_A()
	{
		return m_LimitBG_A;
	}

	public string GetName1()
	{
		return m_Name1; 
	}

	public string GetName2()
	{
		return m_Name2; 
	}

	public string GetName3()
	{
		return m_Name3; 
	}

	public string GetName4()
	{
		return m_Name4; 
	}

	public string GetName5()
	{
		return m_Name5; 
	}

	public string GetBossName1()
	{
		return m_BossName1; 
	}

	public string GetBossName2()
	{
		return m_BossName2; 
	}

	public string GetBossName3()
	{
		return m_BossName3; 
	}

	public string GetBossName4()
	{
		return m_BossName4; 
	}

	public string GetDungeonBG()
	{
		return m_DungeonBG; 
	}

	public string GetFloorBG()
	{
		return m_FloorBG; 
	}

	public string GetLimitBG1()
	{
		return m_LimitBG1; 
	}

	public string GetLimitBG2()
	{
		return m_LimitBG2; 
	}

	/// <summary>
	/// Throws for an index outside 0..GetLevelsCount()-1, and returns null for any slot
	/// ResolveDependances has not filled.
	/// </summary>
	public DataDungeonLevel GetLevels(int index)
	{
		return m_Levels[index];
	}

	public int GetLevelsCount()
	{
		return (int)m_LevelsCount;
	}
	/**
	 * Load / Read
	 */
	public static bool Load()
	{
		// Read returns true whenever it finishes. A truncated file instead throws
		// EndOfStreamException from BinaryReader before any return value is produced.
		bool returnBool = false;

		// The reader is opened here and closed below after Read has consumed it.
		BinaryReader fileStream = DatabaseReader.LoadDataBaseFile(DatabaseReader.EDataBaseFile.DBF_DUNGEON);

		returnBool = Read(fileStream);

		fileStream.Close();
		
		return returnBool;
	}
	
	/// <summary>
	/// The field order read here must match the file layout exactly, because there are no markers
	/// or offsets and one wrong read shifts every value after it.
	/// </summary>
	private static bool Read(BinaryReader fileStream)
	{
		// read objects count
		m_DungeonObjectsCount	= fileStream.ReadUInt32();

		// Reused for each string's byte length and not for list sizes.
		int		tempListCount;

		// read objects
		for (int objectIndex = 0; objectIndex < m_DungeonObjectsCount; ++objectIndex)
		{
			// New records are appended, so calling Read again adds to any existing entries instead
			// of replacing them.
			DataDungeon	dataObject	=	new DataDungeon();

			dataObject.m_ID	=	fileStream.ReadUInt32();
			dataObject.m_RewardLimitPack	=	fileStream.ReadUInt32();
			dataObject.m_RewardLimitQty	=	fileStream.ReadUInt32();
			dataObject.m_LimitBG_R	=	fileStream.ReadUInt16();
			dataObject.m_LimitBG_G	=	fileStream.ReadUInt16();
			dataObject.m_LimitBG_B	=	fileStream.ReadUInt16();
			dataObject.m_LimitBG_A	=	fileStream.ReadUInt16();

			// skip for dependency
			fileStream.ReadInt32();
			// Together with the read above this makes thirteen four-byte values, which are
			// consumed and discarded so that the string lengths that follow line up.
			fileStream.ReadInt32();
			fileStream.ReadInt32();
			fileStream.ReadInt32();
			fileStream.ReadInt32();
			fileStream.ReadInt32();
			fileStream.ReadInt32();
			fileStream.ReadInt32();
			fileStream.ReadInt32();
			fileStream.ReadInt32();
			fileStream.ReadInt32();
			fileStream.ReadInt32();
			fileStream.ReadInt32();


			// The stored length includes one trailing byte. For a length of 6, five bytes are
			// decoded as UTF-8 and the sixth is read and dropped. A length of 0 reads nothing and
			// leaves the field null.
			tempListCount				= (int)fileStream.ReadUInt32();	// get string length
			if (tempListCount > 0)
			{
				byte[]	tempString	= fileStream.ReadBytes(tempListCount - 1);
				fileStream.ReadByte();
				dataObject.m_Name1	= System.Text.Encoding.UTF8.GetString(tempString);
			}

			tempListCount				= (int)fileStream.ReadUInt32();	// get string length
			if (tempListCount > 0)
			{
				byte[]	tempString	= fileStream.ReadBytes(tempListCount - 1);
				fileStream.ReadByte();
				dataObject.m_Name2	= System.Text.Encoding.UTF8.GetString(tempString);
			}

			tempListCount				= (int)fileStream.ReadUInt32();	// get string length
			if (tempListCount > 0)
			{
				byte[]	tempString	= fileStream.ReadBytes(tempListCount - 1);
				fileStream.ReadByte();
				dataObject.m_Name3	= System.Text.Encoding.UTF8.GetString(tempString);
			}

			tempListCount				= (int)fileStream.ReadUInt32();	// get string length
			if (tempListCount > 0)
			{
				byte[]	tempString	= fileStream.ReadBytes(tempListCount - 1);
				fileStream.ReadByte();
				dataObject.m_Name4	= System.Text.Encoding.UTF8.GetString(tempString);
			}

			tempListCount				= (int)fileStream.ReadUInt32();	// get string length
			if (tempListCount > 0)
			{
				byte[]	tempString	= fileStream.ReadBytes(tempListCount - 1);
				fileStream.ReadByte();
				dataObject.m_Name5	= System.Text.Encoding.UTF8.GetString(tempString);
			}

			tempListCount				= (int)fileStream.ReadUInt32();	// get string length
			if (tempListCount > 0)
			{
				byte[]	tempString	= fileStream.ReadBytes(tempListCount - 1);
				fileStream.ReadByte();
				dataObject.m_BossName1	= System.Text.Encoding.UTF8.GetString(tempString);
			}

			tempListCount				= (int)fileStream.ReadUInt32();	// get string length
			if (tempListCount > 0)
			{
				byte[]	tempString	= fileStream.ReadBytes(tempListCount - 1);
				fileStream.ReadByte();
				dataObject.m_BossName2	= System.Text.Encoding.UTF8.GetString(tempString);
			}

			tempListCount				= (int)fileStream.ReadUInt32();	// get string length
			if (tempListCount > 0)
			{
				byte[]	tempString	= fileStream.ReadBytes(tempListCount - 1);
				fileStream.ReadByte();
				dataObject.m_BossName3	= System.Text.Encoding.UTF8.GetString(tempString);
			}

			tempListCount				= (int)fileStream.ReadUInt32();	// get string length
			if (tempListCount > 0)
			{
				byte[]	tempString	= fileStream.ReadBytes(tempListCount - 1);
				fileStream.ReadByte();
				dataObject.m_BossName4	= System.Text.Encoding.UTF8.GetString(tempString);
			}

			tempListCount				= (int)fileStream.ReadUInt32();	// get string length
			if (tempListCount > 0)
			{
				byte[]	tempString	= fileStream.ReadBytes(tempListCount - 1);
				fileStream.ReadByte();
				dataObject.m_DungeonBG	= System.Text.Encoding.UTF8.GetString(tempString);
			}

			tempListCount				= (int)fileStream.ReadUInt32();	// get string length
			if (tempListCount > 0)
			{
				byte[]	tempString	= fileStream.ReadBytes(tempListCount - 1);
				fileStream.ReadByte();
				dataObject.m_FloorBG	= System.Text.Encoding.UTF8.GetString(tempString);
			}

			tempListCount				= (int)fileStream.ReadUInt32();	// get string length
			if (tempListCount > 0)
			{
				byte[]	tempString	= fileStream.ReadBytes(tempListCount - 1);
				fileStream.ReadByte();
				dataObject.m_LimitBG1	= System.Text.Encoding.UTF8.GetString(tempString);
			}

			tempListCount				= (int)fileStream.ReadUInt32();	// get string length
			if (tempListCount > 0)
			{
				byte[]	tempString	= fileStream.ReadBytes(tempListCount - 1);
				fileStream.ReadByte();
				dataObject.m_LimitBG2	= System.Text.Encoding.UTF8.GetString(tempString);
			}

	

			// Comes after all thirteen strings and gives how many four-byte level IDs follow.
			dataObject.m_LevelsCount	= fileStream.ReadUInt32();

			if (dataObject.m_LevelsCount != 0)
			{
				uint	tempLevelsId;
				for (int tempIndex = 0; tempIndex < dataObject.m_LevelsCount; ++tempIndex)
				{
					// Only the ID is kept here, because level objects are resolved later through
					// DataDungeonLevel.
					tempLevelsId	= fileStream.ReadUInt32();
					dataObject.m_propertyIDLevels.Add(tempLevelsId);
					// This placeholder gives m_Levels the same length as m_propertyIDLevels, so
					// ResolveDependances can assign by index. Without it, that assignment would
					// throw ArgumentOutOfRangeException.
					dataObject.m_Levels.Add(null);
				}
			}
	

			// The record's position in the list becomes the ID that GetByID accepts.
			m_DungeonObjects.Add(dataObject);
		}
		
		fileStream.Close();

		return true;
	}


    /**
	 * ResolveDependances
	 */
	public static void ResolveDependances()
	{
		// read objects
		for (int objectIndex = 0; objectIndex < m_DungeonObjectsCount; ++objectIndex)
		{
			
			// Dungeons with no levels are skipped, and their lists stay empty.
			if (0 != m_DungeonObjects[objectIndex].m_LevelsCount)
			{
				uint	tempIndex;
				for (int tempCount = 0; tempCount < m_DungeonObjects[objectIndex].m_LevelsCount; ++tempCount)
				{
					// The ID is taken from the same index as the slot being filled, so the order
					// of the levels follows the file.
					tempIndex	= m_DungeonObjects[objectIndex].m_propertyIDLevels[tempCount];
					// Overwrites the null placeholder with whatever DataDungeonLevel.GetByID
					// returns for that ID.
					m_DungeonObjects[objectIndex].m_Levels[tempCount]	=	DataDungeonLevel.GetByID(tempIndex);
				}
			}
		}
	}
}
