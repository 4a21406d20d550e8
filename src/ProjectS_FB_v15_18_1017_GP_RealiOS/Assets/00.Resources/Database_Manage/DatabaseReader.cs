/*
 * Maps a table enum value to its file name and opens that file for binary reading, under a folder
 * set beforehand by SetDataDirectory.
 */
using System.IO;

public class DatabaseReader
{
    /// <summary>
    /// Each value is used as an index into DATA_FILE_NAMES, so the enum and the array must stay in
    /// the same order and have the same length.
    /// </summary>
    public enum EDataBaseFile
	{
		DBF_CARDJOB = 0,
        DBF_CARDRACE,
		DBF_DUNGEONFLOOR,
        DBF_DUNGEONLEVEL,
        DBF_DUNGEON,
		DBF_RANDOMMONSTER,
		DBF_CHALLENGEMODE,
        DBF_EXPFUSION,
        DBF_ACHIEVEMENTS,
        DBF_ITEM,
        DBF_ONEDAYEVENT,
        DBF_QUEST,
        DBF_QUESTBOOK,
		DBF_REWARDTABLE,
		DBF_SHOPCARD,
		DBF_SHOPITEM,
        DBF_PACKAGE,
        DBF_CHATTINGBADWORD,
	};

	static public string[] DATA_FILE_NAMES = 
	{
		"CardJob.bytes",
        "CardRace.bytes",
		"DungeonFloor.bytes",
        "DungeonLevel.bytes",
        "Dungeon.bytes",
		"RandomMonster.bytes",
		"ChallengeMode.bytes",
		"ExpFusion.bytes",
        "Achievements.bytes",
        "Item.bytes",
		"OneDayEvent.bytes",
        "Quest.bytes",
        "QuestBook.bytes",
		"RewardTable.bytes",
		"ShopCard.bytes",
		"ShopItem.bytes",
        "Package.bytes",
        "ChattingBadWord.bytes",
    };

	static public string m_DataDirectory;

	static public void SetDataDirectory(string InDir)
	{
		m_DataDirectory = InDir;
	}

	/// <summary>
	/// Builds the path as folder + "/" + name, for example ShopItem.bytes for DBF_SHOPITEM, and
	/// opens it read-only; File.Open throws if the file is absent. The caller owns the returned
	/// reader and must close it.
	/// </summary>
	static public BinaryReader LoadDataBaseFile(EDataBaseFile fileId)
	{
		string InFile = m_DataDirectory + "/" + DATA_FILE_NAMES[(int)fileId];
		BinaryReader fileStream = new BinaryReader( File.Open(InFile, FileMode.Open, FileAccess.Read) );
		return fileStream;
		
	}
}
