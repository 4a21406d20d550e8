// PopupScene.cs names the class RPGM.UI.RPGMLocalization, every other script plain RPGMLocalization.
global using RPGM.UI;

using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

// String groups: the first argument of RPGMLocalization.Get (the group column of Localization.txt).
// 0 static texts, 1 card names, 2 skill names, 3 skill descriptions, 4 item names, 5 quests,
// 6 loading tips, 7 tutorial, 9 scene labels.
public enum EStringTable
{
	eSTR_STATIC = 0,
	eQUEST = 5,
}

public enum eContentGroup
{
	GLOBAL = 0,
	CARD_MASTER = 1,
}

public enum STRING_TYPE
{
	STRTYPE_TIP = 6,
}

public enum LOCALIZE_TYPE
{
	OPTION = 0,
	ABILITY = 4,
}

public static class Const
{
	public enum ETextIdGroup
	{
		POPUP = 0,
	}
}

public static class StringTableManager
{
	public const int STRING_TABLE_SYSTEM = 0;
}

public static class LocalizationConstant
{
	public const int ROOT = 0;
	public const int CARD = 1;
	public const int QUEST = 5;
}

namespace RPGM.UI
{
	// The game's strings, read on first use from StreamingAssets/Localization.txt:
	// key <TAB> group <TAB> English [<TAB> Korean [<TAB> French]]. AppConstants.Language picks the column;
	// an empty column falls back to English, a missing key shows as the key itself.
	public class RPGMLocalization
	{
		public const string FILE_NAME = "Localization.txt";

		static readonly string[] LANGUAGE_CODES = { "en", "ko", "fr" };
		static readonly string[] LANGUAGE_NAMES = { "English", "Korean", "French" };

		static RPGMLocalization mInstance = null;

		Dictionary<int, Dictionary<string, string[]>> mStrings = new Dictionary<int, Dictionary<string, string[]>>();
		Dictionary<int, List<string[]>> mOrdered = new Dictionary<int, List<string[]>>();

		public static RPGMLocalization instance
		{
			get { return GetInstance(); }
		}

		public static RPGMLocalization GetInstance()
		{
			if (mInstance == null)
			{
				mInstance = new RPGMLocalization();
				mInstance.Load(FileUtility.GetStreamFilePath() + FILE_NAME);
			}
			return mInstance;
		}

		// "English", "Korean" or "French" (Unity's SystemLanguage names).
		public string currentLanguage
		{
			get { return LANGUAGE_NAMES[GetLanguageIndex()]; }
		}

		void Load(string path)
		{
			if (File.Exists(path) == false)
			{
				Debug.LogWarning("RPGMLocalization: no strings file " + path);
				return;
			}

			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				if (line.Length == 0 || line[0] == '#')
				{
					continue;
				}

				string[] columns = line.Split('\t');
				int group;
				if (columns.Length < 3 || int.TryParse(columns[1], out group) == false)
				{
					Debug.LogWarning("RPGMLocalization: bad line " + line);
					continue;
				}

				string[] texts = new string[LANGUAGE_CODES.Length];
				for (int i = 0; i < texts.Length; i++)
				{
					texts[i] = (i + 2 < columns.Length) ? columns[i + 2].Replace("\\n", "\n") : string.Empty;
				}

				if (mStrings.ContainsKey(group) == false)
				{
					mStrings.Add(group, new Dictionary<string, string[]>());
					mOrdered.Add(group, new List<string[]>());
				}
				if (mStrings[group].ContainsKey(columns[0]) == true)
				{
					Debug.LogWarning("RPGMLocalization: duplicate key " + columns[0]);
					continue;
				}
				mStrings[group].Add(columns[0], texts);
				mOrdered[group].Add(texts);
			}
		}

		int GetLanguageIndex()
		{
			int index = System.Array.IndexOf(LANGUAGE_CODES, AppConstants.Language);
			return index < 0 ? 0 : index;
		}

		string Pick(string[] texts)
		{
			string text = texts[GetLanguageIndex()];
			return string.IsNullOrEmpty(text) ? texts[0] : text;
		}

		public string Get(int group, string key)
		{
			if (key == null)
			{
				return string.Empty;
			}

			Dictionary<string, string[]> table;
			string[] texts;
			if (mStrings.TryGetValue(group, out table) == false || table.TryGetValue(key, out texts) == false)
			{
				return key;
			}
			return Pick(texts);
		}

		// Any group enum (EStringTable, eContentGroup, ...): its values are the group numbers.
		public string Get(System.Enum group, string key)
		{
			return Get(System.Convert.ToInt32(group), key);
		}

		// The index-th string of a group, in file order.
		public string GetAt(int group, int index)
		{
			List<string[]> list;
			if (mOrdered.TryGetValue(group, out list) == false || index < 0 || index >= list.Count)
			{
				return string.Empty;
			}
			return Pick(list[index]);
		}

		public int GetNumberOfString(int group)
		{
			List<string[]> list;
			return mOrdered.TryGetValue(group, out list) ? list.Count : 0;
		}

		public int GetNumberOfString(STRING_TYPE group)
		{
			return GetNumberOfString((int)group);
		}
	}
}
