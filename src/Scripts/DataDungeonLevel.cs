/*
 * Loads dungeon level records from a binary database file into a static list, each holding an ID,
 * a difficulty string and a list of floor IDs. Load reads the whole file in order, storing the
 * floor IDs and filling the matching floor slots with null. ResolveDependances must run
 * afterwards, once floor data is available, to replace those IDs with DataDungeonFloor objects.
 * GetByID looks records up by their position in the list, not by the stored m_ID.
 */
using System.Collections.Generic;
using System.IO;


public class DataDungeonLevel {
    public enum eDungeonLevelIds {
        DUNGEONLEVEL_LEVEL_01_NORMAL = 0,
        DUNGEONLEVEL_LEVEL_02_NORMAL = 1,
        DUNGEONLEVEL_LEVEL_03_NORMAL = 2,
        DUNGEONLEVEL_LEVEL_04_NORMAL = 3,
        DUNGEONLEVEL_LEVEL_05_NORMAL = 4,
        DUNGEONLEVEL_LEVEL_06_NORMAL = 5,
        DUNGEONLEVEL_LEVEL_07_NORMAL = 6,
        DUNGEONLEVEL_LEVEL_08_NORMAL = 7,
        DUNGEONLEVEL_LEVEL_09_NORMAL = 8,
        DUNGEONLEVEL_LEVEL_01_HARD = 9,
        DUNGEONLEVEL_LEVEL_02_HARD = 10,
        DUNGEONLEVEL_LEVEL_03_HARD = 11,
        DUNGEONLEVEL_LEVEL_04_HARD = 12,
        DUNGEONLEVEL_LEVEL_05_HARD = 13,
        DUNGEONLEVEL_LEVEL_06_HARD = 14,
        DUNGEONLEVEL_LEVEL_07_HARD = 15,
        DUNGEONLEVEL_LEVEL_08_HARD = 16,
        DUNGEONLEVEL_LEVEL_09_HARD = 17,
        DUNGEONLEVEL_LEVEL_01_VERYHARD = 18,
        DUNGEONLEVEL_LEVEL_02_VERYHARD = 19,
        DUNGEONLEVEL_LEVEL_03_VERYHARD = 20,
        DUNGEONLEVEL_LEVEL_04_VERYHARD = 21,
        DUNGEONLEVEL_LEVEL_05_VERYHARD = 22,
        DUNGEONLEVEL_LEVEL_06_VERYHARD = 23,
        DUNGEONLEVEL_LEVEL_07_VERYHARD = 24,
        DUNGEONLEVEL_LEVEL_08_VERYHARD = 25,
        DUNGEONLEVEL_LEVEL_09_VERYHARD = 26,
        DUNGEONLEVEL_LEVEL_01_BOSSRUSH = 27,
        DUNGEONLEVEL_LEVEL_02_BOSSRUSH = 28,
        DUNGEONLEVEL_LEVEL_03_BOSSRUSH = 29,
        DUNGEONLEVEL_LEVEL_04_BOSSRUSH = 30,
        DUNGEONLEVEL_LEVEL_05_BOSSRUSH = 31,
        DUNGEONLEVEL_LEVEL_06_BOSSRUSH = 32,
        DUNGEONLEVEL_LEVEL_02_LIMIT = 33,
        DUNGEONLEVEL_LEVEL_03_LIMIT = 34,
        DUNGEONLEVEL_LEVEL_04_LIMIT = 35,
        DUNGEONLEVEL_LEVEL_05_LIMIT = 36,
        DUNGEONLEVEL_LEVEL_06_LIMIT = 37,
        DUNGEONLEVEL_MAX = 38
    }

    private uint m_ID;
    private string m_DungeonDifficulty;
    public uint m_FloorsCount;
    /// <summary>
    /// Kept the same length as m_propertyIDFloors; entry j stays null until ResolveDependances
    /// looks up m_propertyIDFloors[j].
    /// </summary>
    private List<DataDungeonFloor> m_Floors = new List<DataDungeonFloor>();
    public List<uint> m_propertyIDFloors = new List<uint>();

    /// <summary>
    /// Filled only by Read, in file order; Read appends to it without clearing it first.
    /// </summary>
    public static List<DataDungeonLevel> m_DungeonLevelObjects = new List<DataDungeonLevel>();
    public static uint m_DungeonLevelObjectsCount;


    private DataDungeonLevel() {
    }

     ~DataDungeonLevel() {
    }

    /// <summary>
    /// Returns null for negative or out-of-range positions instead of throwing; e.g. with 38
    /// records loaded, 0 to 37 resolve and 38 gives null.
    /// </summary>
    public static DataDungeonLevel GetByID(int ID) {
        if (ID >= 0 && ID < m_DungeonLevelObjects.Count) {
            return m_DungeonLevelObjects[ID];
        }
        return null;
    }

    public static DataDungeonLevel GetByID(uint ID) {
        // uint.MaxValue is excluded explicitly, so it yields null like any other out-of-range
        // value.
        if (ID != uint.MaxValue && ID < m_DungeonLevelObjects.Count) {
            return m_DungeonLevelObjects[(int)ID];
        }
        return null;
    }

    public static int GetDataCount() {
        return ((int)(m_DungeonLevelObjectsCount));
    }

    public uint GetID() {
        return this.m_ID;
    }

    public string GetDungeonDifficulty() {
        return this.m_DungeonDifficulty;
    }

    /// <summary>
    /// Indexes the list directly, so an out-of-range index throws; before ResolveDependances has
    /// run, the entry returned is null.
    /// </summary>
    public DataDungeonFloor GetFloors(int index) {
        return m_Floors[index];
    }

    public int GetFloorsCount() {
        return ((int)m_FloorsCount);
    }

    public static bool Load() {
        bool loaded = false;
        BinaryReader fileStream = DatabaseReader.LoadDataBaseFile(DatabaseReader.EDataBaseFile.DBF_DUNGEONLEVEL);
        loaded = Read(fileStream);
        fileStream.Close();
        return loaded;
    }

        private static bool Read(BinaryReader fileStream) {
        // Each record is laid out as: ID, one unused uint, string byte length, string bytes, floor
        // count, then that many floor IDs.
        m_DungeonLevelObjectsCount = fileStream.ReadUInt32();
        for (uint j = 0; j < m_DungeonLevelObjectsCount; j++) {
            DataDungeonLevel data = new DataDungeonLevel();
            data.m_ID = fileStream.ReadUInt32();
            // Read and discarded so the following fields stay aligned.
            fileStream.ReadUInt32();
            // The length counts one trailing byte that is read separately and dropped; e.g. a
            // length of 7 decodes 6 bytes as UTF-8, then skips 1. A length of 0 reads no string
            // bytes and leaves m_DungeonDifficulty null.
            int byteLen = (int)fileStream.ReadUInt32();
            if (byteLen > 0) {
                byte[] tempData = fileStream.ReadBytes(byteLen - 1);
                fileStream.ReadByte();
                data.m_DungeonDifficulty = System.Text.Encoding.UTF8.GetString(tempData);
            }
            data.m_FloorsCount = fileStream.ReadUInt32();
            if (data.m_FloorsCount > 0) {
                uint _tempVar;
for (int i = 0; i < data.m_FloorsCount; i++) {
                    _tempVar = fileStream.ReadUInt32();
                    data.m_propertyIDFloors.Add(_tempVar);
                    // Adding a placeholder keeps m_Floors the same length as the ID list, so
                    // ResolveDependances can assign each slot by index.
                    data.m_Floors.Add(null);
                }
            }
            
            m_DungeonLevelObjects.Add(data);
        }
        fileStream.Close();
        return true;
    }

    public static void ResolveDependances() {
        for (int i = 0; i < m_DungeonLevelObjectsCount; i++) {
            uint _tempVar;
// Relies on m_FloorsCount matching the length of both lists, which Read ensures by adding one
// entry to each per floor.
for (int j = 0; j < m_DungeonLevelObjects[i].m_FloorsCount; j++) {
                _tempVar = m_DungeonLevelObjects[i].m_propertyIDFloors[j];
                m_DungeonLevelObjects[i].m_Floors[j] = DataDungeonFloor.GetByID(_tempVar);
            }
        }
    }
}
