/*
 * Loads one-day event reward records from a binary database file into a static list and serves
 * them by load position. Load gets a reader from DatabaseReader and passes it to Read, which reads
 * a record count and then, for each record, an ID and two length-prefixed int arrays, appending
 * each record to m_OneDayEventObjects. GetByID indexes that list by position, not by matching
 * m_ID.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class DataOneDayEvent
{
	
	public enum eOneDayEventIds
	{
		ONEDAYEVENT_0,		
			
		ONEDAYEVENT_1,
		
		ONEDAYEVENT_2,

		/// <summary>
		/// ONEDAYEVENT_MAX takes the value 3, the number of entries above it.
		/// </summary>
		ONEDAYEVENT_MAX,
	}
		
	uint			m_ID;
	List<int>			m_RewardID = new List<int>();
	public uint		m_RewardIDCount;
	public List<uint>	m_propertyIDRewardID = new List<uint>();
	List<int>			m_RewardValue = new List<int>();
	public uint		m_RewardValueCount;
	public List<uint>	m_propertyIDRewardValue = new List<uint>();
	

	public static uint m_OneDayEventObjectsCount = 0;
	public static List<DataOneDayEvent>	m_OneDayEventObjects	= new List<DataOneDayEvent>();
			
	DataOneDayEvent()
	{
	}
	~DataOneDayEvent()
	{
	}

	/// <summary>
	/// Returns the record at that list position, or null for a negative or out-of-range ID.
	/// </summary>
	public static DataOneDayEvent GetByID( int ID )
	{
		if (ID >= 0 && ID < m_OneDayEventObjects.Count) 
		{
			return m_OneDayEventObjects[ID];
		}
		return null;
	}

	public static DataOneDayEvent GetByID( uint ID )
	{
		// The uint overload rejects uint.MaxValue; with 2 loaded records, ID 1 returns the second
		// record and ID 2 returns null.
		if (ID != uint.MaxValue && ID < m_OneDayEventObjects.Count) 
		{
			return m_OneDayEventObjects[(int)ID];
		}
		return null;
	}

	public static int GetDataCount()
	{
		return (int)m_OneDayEventObjectsCount;
	}

	public uint GetID()
	{
		return m_ID;
	}
	public int GetRewardID(int index)
	{
		return m_RewardID[index];
	}
	public int GetRewardIDCount()
	{
		return (int)m_RewardIDCount;
	}
	public int GetRewardValue(int index)
	{
		return m_RewardValue[index];
	}
	public int GetRewardValueCount()
	{
		return (int)m_RewardValueCount;
	}

	
	public static bool Load()
	{
		bool ret = false;
		BinaryReader reader = DatabaseReader.LoadDataBaseFile(DatabaseReader.EDataBaseFile.DBF_ONEDAYEVENT);
		ret = Read(reader);

		reader.Close();
		return ret;
	}

	static bool Read(BinaryReader fileStream)
	{
		
		// Each record is a uint ID, then a uint reward-ID count and that many int32s, then a uint
		// reward-value count and that many int32s. For example, a count of 1 followed by 7, 2, 10,
		// 20, 1, 5 yields ID 7 with rewards [10, 20] and values [5].
		m_OneDayEventObjectsCount = fileStream.ReadUInt32();
		for (int i=0; i<m_OneDayEventObjectsCount; ++i)
		{
			DataOneDayEvent dataOneDayEvent = new DataOneDayEvent();
			dataOneDayEvent.m_ID = fileStream.ReadUInt32();

			dataOneDayEvent.m_RewardIDCount = fileStream.ReadUInt32();
			if(dataOneDayEvent.m_RewardIDCount != 0)
			{
				for(int j = 0; j < dataOneDayEvent.m_RewardIDCount; ++j)
				{
					int RewardIDtmp = fileStream.ReadInt32();
					dataOneDayEvent.m_RewardID.Add(RewardIDtmp);
				}
			}
			dataOneDayEvent.m_RewardValueCount = fileStream.ReadUInt32();
			if(dataOneDayEvent.m_RewardValueCount != 0)
			{
				for(int j = 0; j < dataOneDayEvent.m_RewardValueCount; ++j)
				{
					int RewardValuetmp = fileStream.ReadInt32();
					dataOneDayEvent.m_RewardValue.Add(RewardValuetmp);
				}
			}
			
			m_OneDayEventObjects.Add(dataOneDayEvent);
		}
		
		fileStream.Close();
		return true;
	}
	
	public static void ResolveDependances()
	{
		 
	}

}
