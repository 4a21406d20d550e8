/*
 * Stores a player's saved progress: clear records per dungeon and per quest, held in arrays
 * indexed by table position, plus lists of book IDs marked cleared or rewarded. Init must run
 * before any quest accessor, because it sizes both arrays from the dungeon and quest tables. Quest
 * accessors use the ID directly as an array index. For an out-of-range ID, setters do nothing,
 * while getters log an error and return 0 or false.
 */
using UnityEngine;
using System.Collections.Generic;

public class SavedPlayerData
{
	public stLevelClearData[] DungeonClearData;
	public stQuestClearData[] QuestClearData;

	public List<int> BookIndexClear = new List<int>();
	public List<int> BookIndexGotReward = new List<int>();

	public SavedPlayerData(){

	}

	public void Init()
	{
		int iDataCount = DataDungeon.GetDataCount();
		DungeonClearData = new stLevelClearData[iDataCount];
		for(int i=0;i<iDataCount;i++)
		{
			DataDungeon dungeonData = DataDungeon.GetByID(i);

			// Floor count comes from the dungeon's first level only, so every record is sized by
			// level 0.
			DataDungeonLevel dungeonLevelData = dungeonData.GetLevels(0);
			int brs_floor_cnt = DatabaseManager.Instance.GetBossRushFloorCount(i, 0);
			int limit_dungeon_floor = DatabaseManager.Instance.GetLimitDungeonFloorCount(i);
			DungeonClearData[i].Init(5, dungeonLevelData.GetFloorsCount(), brs_floor_cnt, limit_dungeon_floor);
		}

		int iDataQuestCount = DataQuest.GetDataCount();
		QuestClearData = new stQuestClearData[iDataQuestCount];
		for(int i=0;i<iDataQuestCount;i++)
		{
			DataQuest questData = DataQuest.GetByID(i);
			// Total parts is the sum of the three objective quantities, truncated to int; e.g. 10,
			// 5 and 0 give 15.
			int partSum = (int)(questData.GetOBJ1QTY() + questData.GetOBJ2QTY() + questData.GetOBJ3QTY());
			// The record gets the quest's own ID while sitting at table index i.
			QuestClearData[i].Init((int)questData.GetID(), partSum, 3);
		}


	}

	public void SetQuestData(int questId, List<int> data, bool gotReward){

		if(questId>=0 && questId < QuestClearData.Length)
		{
			QuestClearData[questId].SetData(data, gotReward);
		}
	}

	public void SetQuestGotReward(int questId, bool gotReward)
	{
		
		if(questId>=0 && questId < QuestClearData.Length)
		{
			QuestClearData[questId].bGotReward = gotReward;
		}
	}

	public void SetQuestBookGotReward(int bookId, bool gotReward)
	{
		// A book ID is added only when absent and removed only when present, so these setters
		// never add a duplicate and repeated calls change nothing.
		if(gotReward && BookIndexGotReward.IndexOf(bookId)<0)
		{
			BookIndexGotReward.Add(bookId);
		}
		else if(!gotReward && BookIndexGotReward.IndexOf(bookId)>=0)
		{
			BookIndexGotReward.Remove(bookId);
		}
	}

	public void SetQuestBookClear(int bookId, bool bookClear)
	{
		if(bookClear && BookIndexClear.IndexOf(bookId)<0)
		{
			BookIndexClear.Add(bookId);
		}
		else if(!bookClear && BookIndexClear.IndexOf(bookId)>=0)
		{
			BookIndexClear.Remove(bookId);
		}
	}

	public int GetQuestObjectiveQty(int questId, int questObjective){

		if(questId>=0 && questId < QuestClearData.Length)
		{
			return QuestClearData[questId].GetQtyAt(questObjective);
		}
		Debug.LogError("Quest not found, " + questId);
		return 0;
	}

	public bool CheckQuestClear(int questId){
		if(questId>=0 && questId < QuestClearData.Length)
		{
			return QuestClearData[questId].bQuestClear;
		}
		Debug.LogError("Quest not found, " + questId);
		return false;
	}//check whether a specific quest is CLEAR?

	public bool CheckToGetReward(int questId){
		if(questId>=0 && questId < QuestClearData.Length)
		{
			return QuestClearData[questId].bGotReward;
		}
		Debug.LogError("Quest not found, " + questId);
		return false;
	}

	public bool CheckToGetRewardBook(int bookId){
		// Membership in the rewarded list is the whole answer; unknown book IDs give false.
		if(BookIndexGotReward.IndexOf(bookId)>=0)
		{
			return true;
		}
		return false;
	}

	public bool CheckToClearBook(int bookId){
		if(BookIndexClear.IndexOf(bookId)>=0)
		{
			return true;
		}
		return false;
	}

	public int GetQuestCurrentSumQty(int questId){
		if(questId>=0 && questId < QuestClearData.Length)
		{
			return QuestClearData[questId].curSumQty;
		}
		Debug.LogError("Quest not found, " + questId);
		return 0;
	}

	public int GetQuestTotalSumQty(int questId){
		if(questId>=0 && questId < QuestClearData.Length)
		{
			return QuestClearData[questId].totalSumQty;
		}
		Debug.LogError("Quest not found, " + questId);
		return 0;
	}


}
