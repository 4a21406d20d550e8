/*
 * Checks the game tables that DataFixture loads once under a lock on its type. Every test in the
 * "Data" collection reads the static record lists that load fills. The tests check that each row's
 * ID equals its position and that dungeon floors and challenge rows resolve to monsters whose card
 * codes appear in the card list. They also check that each quest sits in one book, that unique-ID
 * helpers reject a second Init, that the shop rows the code indexes exist, and that every STR_ key
 * has its text. The missing-file test takes the same lock because it swaps the reader's folder and
 * restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xunit;

namespace RPGM.Tests
{
	// Loads the shipped tables once per run (one fixture at a time: the loader is not thread-safe), from the folder the game reads them from (Application.dataPath/StreamingAssets/XmlData).
	public class DataFixture
	{
		/// <summary>
		/// The path is built by concatenation rather than Path.Combine, so the trailing separator
		/// of AppContext.BaseDirectory supplies the slash. The missing-file test restores the
		/// reader to this folder.
		/// </summary>
		public static readonly string Folder = AppContext.BaseDirectory + "Data/StreamingAssets/XmlData";

		public DataFixture()
		{
			// This is the same lock the missing-file test takes, so a load never overlaps that
			// test's temporary switch of the reader's data directory.
			lock (typeof(DataFixture))
			{
				DatabaseHelper.LoadDatabase(Folder);
			}
		}
	}

	/// <summary>
	/// Test classes marked [Collection("Data")] share one DataFixture instance and run one after
	/// another rather than in parallel.
	/// </summary>
	[CollectionDefinition("Data")]
	public class DataCollection : ICollectionFixture<DataFixture> { }

	[Collection("Data")]
	public class DataTests
	{
		[Fact]
		public void EveryTableLoadsWholeRecordsAtTheirIds()
		{
			// the code finds a record by its ID as its row: a misread field shifts every later ID
			AssertRows(DataCardJob.m_CardJobObjects, r => r.GetID());
			AssertRows(DataCardRace.m_CardRaceObjects, r => r.GetID());
			AssertRows(DataDungeonFloor.m_DungeonFloorObjects, r => r.GetID());
			AssertRows(DataDungeonLevel.m_DungeonLevelObjects, r => r.GetID());
			AssertRows(DataDungeon.m_DungeonObjects, r => r.GetID());
			AssertRows(DataRandomMonster.m_RandomMonsterObjects, r => r.GetID());
			AssertRows(DataChallengeMode.m_ChallengeModeObjects, r => r.GetID());
			AssertRows(DataExpFusion.m_ExpFusionObjects, r => r.GetID());
			AssertRows(DataItem.m_ItemObjects, r => r.GetID());
			AssertRows(DataOneDayEvent.m_OneDayEventObjects, r => r.GetID());
			AssertRows(DataQuest.m_QuestObjects, r => r.GetID());
			AssertRows(DataQuestBook.m_QuestBookObjects, r => r.GetID());
			AssertRows(DataRewardTable.m_RewardTableObjects, r => r.GetID());
			AssertRows(DataShopCard.m_ShopCardObjects, r => r.GetID());
			AssertRows(DataShopItem.m_ShopItemObjects, r => r.GetID());
			AssertRows(DataPackage.m_PackageObjects, r => r.GetID());
			AssertRows(DataChattingBadWord.m_ChattingBadWordObjects, r => r.GetID());
			// The achievements list is only checked for having rows, not for IDs matching their
			// positions.
			Assert.NotEmpty(DataAchievements.m_AchievementsObjects);
			// These are spot checks against the shipped data: the text of bad-word row 2 and the
			// reward count of one-day event 0 must match exactly.
			Assert.Equal("bad word", DataChattingBadWord.GetByID(2).GetBadWord());
			Assert.Equal(28, DataOneDayEvent.GetByID(0).GetRewardValueCount());
		}

		[Fact]
		public void DungeonsResolveToFloorsOfListedCards()
		{
			// Exactly three dungeons of five levels each are expected. Every level needs at least
			// one floor, and AssertCards runs on every floor.
			Assert.Equal(3, DataDungeon.GetDataCount());
			for (int d = 0; d < DataDungeon.GetDataCount(); d++)
			{
				DataDungeon dungeon = DataDungeon.GetByID(d);
				Assert.Equal(5, dungeon.GetLevelsCount());
				for (int l = 0; l < dungeon.GetLevelsCount(); l++)
				{
					DataDungeonLevel level = dungeon.GetLevels(l);
					Assert.True(level.GetFloorsCount() > 0);
					for (int f = 0; f < level.GetFloorsCount(); f++)
					{
						DataDungeonFloor floor = level.GetFloors(f);
						// Slot pairs each count with its getter as a lazy sequence, so a getter is
						// only called for indices below its count.
						AssertCards(Slot(floor.GetMonsterSlot1Count(), floor.GetMonsterSlot1), Slot(floor.GetMonsterSlot2Count(), floor.GetMonsterSlot2), Slot(floor.GetMonsterSlot3Count(), floor.GetMonsterSlot3), Slot(floor.GetMonsterSlot4Count(), floor.GetMonsterSlot4), Slot(floor.GetMonsterSlot5Count(), floor.GetMonsterSlot5));
					}
				}
			}
			// Challenge-mode rows carry the same five monster slots as dungeon floors and are
			// checked the same way, outside the dungeon hierarchy.
			foreach (DataChallengeMode floor in DataChallengeMode.m_ChallengeModeObjects)
			{
				AssertCards(Slot(floor.GetMonsterSlot1Count(), floor.GetMonsterSlot1), Slot(floor.GetMonsterSlot2Count(), floor.GetMonsterSlot2), Slot(floor.GetMonsterSlot3Count(), floor.GetMonsterSlot3), Slot(floor.GetMonsterSlot4Count(), floor.GetMonsterSlot4), Slot(floor.GetMonsterSlot5Count(), floor.GetMonsterSlot5));
			}
		}

		[Fact]
		public void QuestsSitInOneBookAndUniqueIdsAreUnique()
		{
			// This maps each quest ID to its book index. Dictionary.Add throws on a repeated key,
			// so a quest listed in two books, or twice in one book, fails the test.
			Dictionary<uint, int> bookOfQuest = new Dictionary<uint, int>();
			for (int b = 0; b < DataQuestBook.GetDataCount(); b++)
			{
				DataQuestBook book = DataQuestBook.GetByID(b);
				for (int q = 0; q < book.GetQuestsCount(); q++)
				{
					bookOfQuest.Add(book.GetQuests(q).GetID(), b);
					Assert.Equal(0u, book.GetQuests(q).GetWantedIndex());
				}
			}
			// Quest 0 must belong to book 0, and book 20 must exist.
			Assert.Equal(0, bookOfQuest[0]);
			Assert.NotNull(DataQuestBook.GetByID(20));

			// what DatabaseManager.Init builds; a repeated unique id throws there
			new DatabaseUIDHelper_CardRace().Init();
			new DatabaseUIDHelper_CardJob().Init();
			new DatabaseUIDHelper_QuestBook().Init();
			DatabaseUIDHelper_WantedQuest wanted = new DatabaseUIDHelper_WantedQuest();
			wanted.Init();
			// Unique ID 3 of the wanted-quest index must point at that exact dungeon floor, and an
			// unknown unique ID returns null instead of throwing.
			Assert.Equal(90002u, wanted.GetByUniqueID(3).GetDungeonFloor());
			Assert.Null(wanted.GetByUniqueID(99));
			// A second Init on the same helper is expected to throw ArgumentException, the same
			// exception a repeated unique ID raises.
			Assert.Throws<ArgumentException>(() => wanted.Init());
		}

		[Fact]
		public void ShopRowsTheCodeIndexesExistAndPackagesAreSold()
		{
			// Each listed row must exist and carry its own row number as its ID. For example, if
			// row 18 held ID 19, GetByID(18) would fail here.
			foreach (int row in new int[] { 6, 18, 19, 20, 31, 41, 60 })
			{
				Assert.Equal((uint)row, DataShopItem.GetByID(row).GetID());
			}
			// ShopManager.LoadPackageData: every package is sold by a ShopItem of type 1001 whose Value is the package
			foreach (DataPackage package in DataPackage.m_PackageObjects)
			{
				Assert.Contains(DataShopItem.m_ShopItemObjects, item => item.GetItemType() == 1001 && item.GetValue() == package.GetID());
			}
		}

		// A key with no row shows as the key itself: every key a table row, the card list or a "STR_..." literal of the scripts
		// names has its text in English, Korean and French.
		[Fact]
		public void EveryKeyOfTheTablesAndScriptsHasItsTextInTheThreeLanguages()
		{
			// CallerFilePath gives this source file's path at compile time, so the source tree is
			// found two folders up from the test sources rather than from the build output.
			string src = Path.Combine(Path.GetDirectoryName(SourceFile()), "../../src/");
			// Only lines splitting into exactly five tab-separated columns, with columns 2 to 4
			// all non-empty, count. A key with one blank translation therefore counts as missing.
			HashSet<string> texts = new HashSet<string>(File.ReadLines(src + "Data/StreamingAssets/Localization.txt").Select(l => l.Split('\t'))
				.Where(c => c.Length == 5 && c.Skip(2).All(t => t.Length > 0)).Select(c => c[0]));
			// Script keys are quoted "STR_..." literals. The lookahead drops a literal followed by
			// +, which is only the prefix of a key built at run time. Table files and the card
			// list are scanned for any STR_ word.
			IEnumerable<string> keys = Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories).SelectMany(f => Regex.Matches(File.ReadAllText(f), "\"(STR_\\w+)\"(?!\\s*\\+)").Select(m => m.Groups[1].Value))
				.Concat(Directory.GetFiles(src + "Data/Tables", "*.txt").Append(src + "Data/StreamingAssets/CardList.bytes").SelectMany(f => Regex.Matches(File.ReadAllText(f), @"\bSTR_\w+").Select(m => m.Value)));
			// Distinct lists each missing key once, so the failure names every missing key a
			// single time.
			Assert.Empty(keys.Where(k => !texts.Contains(k)).Distinct());
		}

		static string SourceFile([CallerFilePath] string path = null)
		{
			return path;
		}

		[Fact]
		public void AMissingFileIsReportedByTheReader()
		{
			// The random name under the temp folder gives an empty directory of this run's own.
			string empty = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(empty);
			lock (typeof(DataFixture))		// the reader's folder is shared with the fixtures' loads
			{
				DatabaseReader.SetDataDirectory(empty);
				try
				{
					Assert.Throws<FileNotFoundException>(() => DatabaseReader.LoadDataBaseFile(DatabaseReader.EDataBaseFile.DBF_QUEST));
				}
				finally
				{
					// The folder is restored before the lock is released, so the next fixture load
					// reads the shipped folder again. Directory.Delete succeeds because nothing
					// was written into the temp folder.
					DatabaseReader.SetDataDirectory(DataFixture.Folder);
					Directory.Delete(empty);
				}
			}
		}

		/// <summary>
		/// AssertRows requires a non-empty list in which row i has ID i. For example, IDs 0, 1, 3
		/// fail at index 2.
		/// </summary>
		static void AssertRows<T>(List<T> rows, Func<T, uint> id)
		{
			Assert.NotEmpty(rows);
			for (int i = 0; i < rows.Count; i++)
			{
				Assert.Equal((uint)i, id(rows[i]));
			}
		}

		static IEnumerable<DataRandomMonster> Slot(int count, Func<int, DataRandomMonster> monster)
		{
			for (int i = 0; i < count; i++)
			{
				yield return monster(i);
			}
		}

		/// <summary>
		/// The card codes are the first tab-separated column of every card-list line not starting
		/// with #. They are read once, when the class is first used.
		/// </summary>
		static readonly HashSet<string> CardCodes = new HashSet<string>(File.ReadAllLines(AppContext.BaseDirectory + "Data/StreamingAssets/CardList.bytes").Where(l => !l.StartsWith("#")).Select(l => l.Split('\t')[0]));

		/// <summary>
		/// AssertCards counts monsters across all slots, so a floor whose slots are all empty fails
		/// even if no card code is wrong.
		/// </summary>
		static void AssertCards(params IEnumerable<DataRandomMonster>[] slots)
		{
			int monsters = 0;
			foreach (IEnumerable<DataRandomMonster> slot in slots)
			{
				foreach (DataRandomMonster monster in slot)
				{
					Assert.Contains(monster.GetCardCode(), CardCodes);
					monsters++;
				}
			}
			Assert.True(monsters > 0);
		}
	}
}
