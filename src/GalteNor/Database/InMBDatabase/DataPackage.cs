/*
 * Loads package contents from a binary database file into a static list and serves them by load
 * position. Load gets a reader from DatabaseReader and hands it to Read. Read takes a record count
 * and, for each record, an ID followed by three length-prefixed int arrays for item types, item
 * IDs and item values, appending each record to m_PackageObjects. GetByID and the per-record
 * getters then read from that list. The getters index their lists directly, so an index at or past
 * the stored count throws.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class DataPackage
{
	
	public enum ePackageIds
	{
		PACKAGE_STARTER_SET_1,
		
		PACKAGE_STARTER_SET_2,
		
		PACKAGE_PACKAGE_SET_1,
		
		PACKAGE_PACKAGE_SET_2,
		
		PACKAGE_WELCOME_A,
		
		PACKAGE_WELCOME_B,
		
		PACKAGE_WELCOME_C,
		
		PACKAGE_WELCOME_D,
		
		PACKAGE_WELCOME_E,
		
		PACKAGE_WELCOME_F,
		
		PACKAGE_WELCOME_G,
		
		PACKAGE_WELCOME_H,
		
		PACKAGE_WELCOME_I,
		
		PACKAGE_WELCOME_J,
		
		PACKAGE_WELCOME_K,
		
		PACKAGE_WELCOME_L,
		
		PACKAGE_WELCOME_M,
		
		PACKAGE_WELCOME_N,
		
		PACKAGE_WELCOME_O,
		
		PACKAGE_WELCOME_P,
		
		PACKAGE_WELCOME_Q,
		
		PACKAGE_WELCOME_R,
		
		PACKAGE_WELCOME_S,
		
		PACKAGE_WELCOME_T,
		
		PACKAGE_WELCOME_U,
		
		PACKAGE_WELCOME_V,
		
		PACKAGE_WELCOME_W,
		
		PACKAGE_WELCOME_X,
		
		PACKAGE_WELCOME_Y,
		
		PACKAGE_WELCOME_Z,
		
		PACKAGE_COUNTER_A,
		
		PACKAGE_COUNTER_B,
		
		PACKAGE_COUNTER_C,
		
		PACKAGE_COUNTER_D,
		
		PACKAGE_NEW_PACKAGE_SET_1,
		
		PACKAGE_NEW_PACKAGE_SET_2,
		
		PACKAGE_CHUSEOK_2016_NEWBIE,
		
		PACKAGE_CHUSEOK_2016_OLDBIE,
		
			
			
		/// <summary>
		/// PACKAGE_MAX takes the value 38, the number of entries above it.
		/// </summary>
		PACKAGE_MAX,
	}
		
	uint		m_ID;
	List<int>		m_ItemType = new List<int>();
	public uint		m_ItemTypeCount;
	public List<uint>	m_propertyIDItemType = new List<uint>();
	List<int>		m_ItemId = new List<int>();
	public uint		m_ItemIdCount;
	public List<uint>	m_propertyIDItemId = new List<uint>();
	List<int>		m_ItemValue = new List<int>();
	public uint		m_ItemValueCount;
	public List<uint>	m_propertyIDItemValue = new List<uint>();
	

	/// <summary>
	/// Holds the count read from the file header; GetDataCount returns this value rather than
	/// m_PackageObjects.Count.
	/// </summary>
	public static uint m_PackageObjectsCount = 0;
	public static List<DataPackage>	m_PackageObjects	= new List<DataPackage>();
			
	DataPackage()
	{
	}
	~DataPackage()
	{
	}

	public static DataPackage GetByID( int ID )
	{
		if (ID >= 0 && ID < m_PackageObjects.Count) 
		{
			return m_PackageObjects[ID];
		}
		return null;
	}

	/// <summary>
	/// The uint overload rejects uint.MaxValue and compares against the list size, so any ID at or
	/// above the number of loaded records gives null.
	/// </summary>
	public static DataPackage GetByID( uint ID )
	{
		if (ID != uint.MaxValue && ID < m_PackageObjects.Count) 
		{
			return m_PackageObjects[(int)ID];
		}
		return null;
	}

	public static int GetDataCount()
	{
		return (int)m_PackageObjectsCount;
	}

	public uint GetID()
	{
		return m_ID;
	}
	public int GetItemType(int index)
	{
		return m_ItemType[index];
	}
	public int GetItemTypeCount()
	{
		return (int)m_ItemTypeCount;
	}
	public int GetItemId(int index)
	{
		return m_ItemId[index];
	}
	public int GetItemIdCount()
	{
		return (int)m_ItemIdCount;
	}
	public int GetItemValue(int index)
	{
		return m_ItemValue[index];
	}
	public int GetItemValueCount()
	{
		return (int)m_ItemValueCount;
	}

	
	public static bool Load()
	{
		bool ret = false;
		// Read's result is returned unchanged and is true whenever parsing finishes without an
		// exception.
		BinaryReader reader = DatabaseReader.LoadDataBaseFile(DatabaseReader.EDataBaseFile.DBF_PACKAGE);
		ret = Read(reader);

		reader.Close();
		return ret;
	}

	static bool Read(BinaryReader fileStream)
	{
		
		m_PackageObjectsCount = fileStream.ReadUInt32();
		for (int i=0; i<m_PackageObjectsCount; ++i)
		{
			DataPackage dataPackage = new DataPackage();
			dataPackage.m_ID = fileStream.ReadUInt32();

			// Each array carries its own count, so the three counts are read independently; bound
			// each getter by its matching count method.
			dataPackage.m_ItemTypeCount = fileStream.ReadUInt32();
			if(dataPackage.m_ItemTypeCount != 0)
			{
				for(int j = 0; j < dataPackage.m_ItemTypeCount; ++j)
				{
					int ItemTypetmp = fileStream.ReadInt32();
					dataPackage.m_ItemType.Add(ItemTypetmp);
				}
			}
			dataPackage.m_ItemIdCount = fileStream.ReadUInt32();
			if(dataPackage.m_ItemIdCount != 0)
			{
				for(int j = 0; j < dataPackage.m_ItemIdCount; ++j)
				{
					int ItemIdtmp = fileStream.ReadInt32();
					dataPackage.m_ItemId.Add(ItemIdtmp);
				}
			}
			dataPackage.m_ItemValueCount = fileStream.ReadUInt32();
			if(dataPackage.m_ItemValueCount != 0)
			{
				for(int j = 0; j < dataPackage.m_ItemValueCount; ++j)
				{
					int ItemValuetmp = fileStream.ReadInt32();
					dataPackage.m_ItemValue.Add(ItemValuetmp);
				}
			}
			
			m_PackageObjects.Add(dataPackage);
		}
		
		fileStream.Close();
		return true;
	}
	
	public static void ResolveDependances()
	{
		 
	}

}
