/*
 * Loads every static data table once from one folder, in two passes. First each table's Load reads
 * its own file, then each ResolveDependances runs after all tables are loaded, so a table can
 * refer to rows of any other table.
 */
using UnityEngine;

public class DatabaseHelper
{
	static public bool bInitDatabaseLoader = false;
	/// <summary>
	/// Returns at once when the flag is set, so repeated calls reuse the loaded tables. The flag is
	/// set only after both passes, so an exception during loading leaves it false. The bool results
	/// of the Load calls are discarded.
	/// </summary>
	static public void LoadDatabase(string dataFileFolder)
	{
		if(bInitDatabaseLoader)
		{
			return;
		}
		
		// Must come before the loads, because DatabaseReader builds each file path from this
		// folder.
		DatabaseReader.SetDataDirectory(dataFileFolder);
		
		DataCardJob.Load();
		DataCardRace.Load();
		DataDungeonFloor.Load();
		DataDungeonLevel.Load();
		DataDungeon.Load();
		DataRandomMonster.Load();
		DataChallengeMode.Load();
		DataExpFusion.Load();
        DataAchievements.Load();
		DataItem.Load();
		DataOneDayEvent.Load();
		DataQuest.Load();
		DataQuestBook.Load();
		DataRewardTable.Load();
		DataShopCard.Load();
		DataShopItem.Load();
        DataPackage.Load();
        DataChattingBadWord.Load();

		DataCardJob.ResolveDependances();
		DataCardRace.ResolveDependances();		
		DataDungeonFloor.ResolveDependances();
		DataDungeonLevel.ResolveDependances();
		DataDungeon.ResolveDependances();
		DataRandomMonster.ResolveDependances();
		DataChallengeMode.ResolveDependances();
		DataExpFusion.ResolveDependances();
        DataAchievements.ResolveDependances();
		DataItem.ResolveDependances();
		DataOneDayEvent.ResolveDependances();
		DataQuest.ResolveDependances();
		DataQuestBook.ResolveDependances();
		DataRewardTable.ResolveDependances();
		DataShopCard.ResolveDependances();
		DataShopItem.ResolveDependances();
        DataPackage.ResolveDependances();
        DataChattingBadWord.ResolveDependances();

		bInitDatabaseLoader = true;
	}

	/// <summary>
	/// Only checks the flag and leaves it set, so a later LoadDatabase call still returns early.
	/// </summary>
	static public void UnloadDatabase()
	{
		if(!bInitDatabaseLoader)
		{
			return;
		}
	}
}
