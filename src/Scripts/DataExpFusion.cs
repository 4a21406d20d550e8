/*
 * Loads experience fusion records, each an ID and a signed experience value, from a binary
 * database file into a static list in file order. Load has to run before GetByID or GetDataCount
 * return anything useful. Lookups use list position, and ResolveDependances has nothing to link.
 */
using System.Collections.Generic;
using System.IO;


public class DataExpFusion {
    public enum eExpFusionIds {
        EXPFUSION_COMMON = 0,
        EXPFUSION_UNCOMMON = 1,
        EXPFUSION_ELITE = 2,
        EXPFUSION_EPIC = 3,
        EXPFUSION_LEGEND = 4,
        EXPFUSION_MAX = 5
    }

    private uint m_ID;
    private int m_Exp;

    /// <summary>
    /// Read appends to this in the order records appear in the file and does not clear it first.
    /// </summary>
    public static List<DataExpFusion> m_ExpFusionObjects = new List<DataExpFusion>();
    public static uint m_ExpFusionObjectsCount;


    private DataExpFusion() {
    }

     ~DataExpFusion() {
    }

    public static DataExpFusion GetByID(int ID) {
        if (ID >= 0 && ID < m_ExpFusionObjects.Count) {
            return m_ExpFusionObjects[ID];
        }
        return null;
    }

    /// <summary>
    /// Out-of-range positions, including uint.MaxValue, return null rather than throwing.
    /// </summary>
    public static DataExpFusion GetByID(uint ID) {
        if (ID != uint.MaxValue && ID < m_ExpFusionObjects.Count) {
            return m_ExpFusionObjects[(int)ID];
        }
        return null;
    }

    public static int GetDataCount() {
        return ((int)(m_ExpFusionObjectsCount));
    }

    public uint GetID() {
        return this.m_ID;
    }

    public int GetExp() {
        return this.m_Exp;
    }

    public static bool Load() {
        bool loaded = false;
        BinaryReader fileStream = DatabaseReader.LoadDataBaseFile(DatabaseReader.EDataBaseFile.DBF_EXPFUSION);
        loaded = Read(fileStream);
        fileStream.Close();
        return loaded;
    }

        private static bool Read(BinaryReader fileStream) {
        // Each record is two 4-byte values: the unsigned ID, then the signed experience.
        m_ExpFusionObjectsCount = fileStream.ReadUInt32();
        for (uint j = 0; j < m_ExpFusionObjectsCount; j++) {
            DataExpFusion data = new DataExpFusion();
            data.m_ID = fileStream.ReadUInt32();
            data.m_Exp = fileStream.ReadInt32();
            m_ExpFusionObjects.Add(data);
        }
        fileStream.Close();
        return true;
    }

    public static void ResolveDependances() {
    }
}
