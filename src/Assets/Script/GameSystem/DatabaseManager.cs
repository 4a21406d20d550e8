/*
 * Keeps one scene-persistent component that builds lookup tables from the static data classes and
 * answers queries against them. Start calls Init, which initializes the four unique-ID helpers,
 * maps each quest ID to the index of the book that lists it, and groups the chat bad words by
 * first character. Every lookup here depends on Init having run. FilterChattingString combines the
 * grouped bad words with the character filters to replace banned words in chat text. The dungeon
 * methods pick a DataDungeonLevel by difficulty, using the boss-rush mode value itself as a level
 * index.
 */
using UnityEngine;
using System.Collections.Generic;

public class DatabaseManager : MonoBehaviour
{
    private static DatabaseManager _instance;

    private DatabaseUIDHelper_CardRace mCardRaceHelper = new DatabaseUIDHelper_CardRace();
    private DatabaseUIDHelper_CardJob mCardJobHelper = new DatabaseUIDHelper_CardJob();
    private DatabaseUIDHelper_QuestBook mQuestBookHelper = new DatabaseUIDHelper_QuestBook();
    private DatabaseUIDHelper_WantedQuest mWantedQuestHelper = new DatabaseUIDHelper_WantedQuest();

    /// <summary>
    /// Quest ID to quest book index, filled by Init and read by GetBookIndexOfQuest.
    /// </summary>
    private Dictionary<int, int> mQuestBookDict = new Dictionary<int, int>();
    /// <summary>
    /// Keyed by the exact first character of each bad word, so the key is case-sensitive; each
    /// group holds the bad-word data IDs that share that character.
    /// </summary>
    private Dictionary<string, WordFilterData> mChattingWordFilterData = new Dictionary<string, WordFilterData>();
    
    public static DatabaseManager Instance
    {
        get
        {
            // An existing DatabaseManager in the loaded scenes is reused; otherwise a new
            // GameObject is created to carry one. A new one fills its tables only when Unity calls
            // its Start, so lookups made before then see empty dictionaries.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(DatabaseManager)) as DatabaseManager;
                if(_instance == null)
                {
                    _instance = new GameObject("DatabaseManager").AddComponent<DatabaseManager>();
                }
            }
            return _instance;          
        }
    }

    public static DatabaseManager GetInstance()
    {
        return Instance;
    }
    
    void Awake()
    {
        // Keeps the manager and the tables built by Init alive across scene loads.
        DontDestroyOnLoad(this.gameObject);

    }

    void OnApplicationQuit()
    {
    }
	// Use this for initialization
	void Start () 
    {
        Init();
	}

    void Update()
    {
    }

    void Init()
    {
        mCardRaceHelper.Init();
        mCardJobHelper.Init();
        mQuestBookHelper.Init();
        mWantedQuestHelper.Init();

        // Books are read by data ID 0 through GetDataCount()-1, so the stored book index equals
        // the book's data ID.
        for (int questBookIndex = 0; questBookIndex < DataQuestBook.GetDataCount(); questBookIndex++)
        {
            DataQuestBook dataQuestBook = DataQuestBook.GetByID(questBookIndex);

            for (int nQuest = 0; nQuest < dataQuestBook.GetQuestsCount(); nQuest++)
            {
                int questID = (int)dataQuestBook.GetQuests(nQuest).GetID();

                // Dictionary.Add throws ArgumentException if one quest ID is listed in two books,
                // which stops the rest of Init.
                mQuestBookDict.Add(questID, questBookIndex);
            }

        }

        // Walks from the last bad-word ID down to 0, so AddDataID receives each group's IDs from
        // highest to lowest.
        for( int badWordIndex = (int)DataChattingBadWord.m_ChattingBadWordObjectsCount - 1; badWordIndex >= 0; badWordIndex-- )
        {
            string badWord = DataChattingBadWord.GetByID(badWordIndex).GetBadWord();
            if( false == string.IsNullOrEmpty(badWord) )
            {
                // Grouping uses the exact character, so "Abc" and "abc" go to groups "A" and "a";
                // empty entries were skipped above, so Substring always has a character to take.
                string firstChar = badWord.Substring(0,1);

                WordFilterData filterData = null;
                if (mChattingWordFilterData.TryGetValue(firstChar, out filterData))
                {
                    filterData.AddDataID(badWordIndex);
                }
                else
                {
                    filterData = new WordFilterData();
                    filterData.FirstChar = firstChar;
                    filterData.AddDataID(badWordIndex);
                    mChattingWordFilterData.Add(firstChar, filterData);
                }

            }
        }


    }


    public DataCardRace GetDataCardRaceByUID(int uid)
    {
        return mCardRaceHelper.GetByUniqueID(uid);
    }

    public DataCardJob GetDataCardJobByUID(int uid)
    {
        return mCardJobHelper.GetByUniqueID(uid);
    }

    public DataQuestBook GetDataQuestBookByUID(int uid)
    {
        return mQuestBookHelper.GetByUniqueID(uid);
    }


    public DataQuest GetDataQuesstByWantedIndex(int uid)
    {
        return mWantedQuestHelper.GetByUniqueID(uid);
    }

    /// <summary>
    /// Returns -1 when the quest is in no book or Init has not run yet.
    /// </summary>
    public int GetBookIndexOfQuest( int questIndex )
    {
        int bookIndex = 0;
        if(mQuestBookDict.TryGetValue(questIndex, out bookIndex ) )
        {
            return bookIndex;
        }

        return -1;
    }


    /// <summary>
    /// Keeps ASCII letters and digits plus characters in the listed Hangul ranges and drops
    /// everything else, e.g. "a-1 가!" becomes "a1가". Input and result are logged joined by '+'.
    /// </summary>
    public string AcceptAlphaNumericHangul(string inString)
    {
        char[] Char = inString.ToCharArray();
        List<char> AcceptedChar = new List<char>();

        for (int CharIndex = 0, Length = inString.Length; CharIndex < Length; CharIndex++)
        {
            char TempChar = Char[CharIndex];

            if (TempChar >= 128)    //128 <= TempChar 완성형 한글이랑 자음 모음만 남도록.
            {
                if ((TempChar >= 0x1100 && TempChar <= 0x11ff) || //한글 자모
                    (TempChar >= 0xA960 && TempChar <= 0xA97F) || //한글 확장 자모
                    (TempChar >= 0xD7B0 && TempChar <= 0xD7Ff) || //한글 확장 자모
                    (TempChar >= 0x3130 && TempChar <= 0x318f) ||//한글 호환 자모 
                    (TempChar >= 0xAC00 && TempChar <= 0xD7Af)) // 한글완성형 
                {
                    AcceptedChar.Add(Char[CharIndex]);
                }
            }
            else if ( ( 'A' <= TempChar && 'Z' >= TempChar ) ||
                    ( 'a' <= TempChar && 'z' >= TempChar ) ||
                    ( '0' <= TempChar && '9' >= TempChar ) )
            {
                AcceptedChar.Add(Char[CharIndex]);
            }
        }

        char[] AcceptedCharArray = AcceptedChar.ToArray();
        string str = new string(AcceptedCharArray);
        Debug.Log(inString + "+" + str);

        return str;
    }

    /// <summary>
    /// Drops ASCII punctuation, spaces and control characters but keeps ASCII letters, digits and
    /// every character of code 128 or above, e.g. "ab_c! 가" becomes "abc가".
    /// </summary>
    public string RemoveAsciiExceptAlphaNumeric(string inString)
    {
        char[] Char = inString.ToCharArray();
        List<char> AcceptedChar = new List<char>();


        for (int CharIndex = 0, Length = inString.Length; CharIndex < Length; CharIndex++)
        {
            char TempChar = Char[CharIndex];

            if (TempChar >= 128)
            {
				AcceptedChar.Add(Char[CharIndex]);
            }
            else if (('A' <= TempChar && 'Z' >= TempChar) ||
                    ('a' <= TempChar && 'z' >= TempChar) ||
                    ('0' <= TempChar && '9' >= TempChar))
            {
                AcceptedChar.Add(Char[CharIndex]);
            }
        }

        char[] AcceptedCharArray = AcceptedChar.ToArray();
        string str = new string(AcceptedCharArray);
        Debug.Log(inString + "+"+str);

        return str;
    }
	/// <summary>
	/// Keeps only characters of code 128 or above, removing all ASCII, letters and digits included,
	/// e.g. "A1가B" becomes "가".
	/// </summary>
	public string RemoveAlphaNumeric(string inString)
	{
		char[] Char = inString.ToCharArray();
		List<char> AcceptedChar = new List<char>();
		
		
		for (int CharIndex = 0, Length = inString.Length; CharIndex < Length; CharIndex++)
		{
			char TempChar = Char[CharIndex];
			
			if (TempChar >= 128)
			{
				AcceptedChar.Add(Char[CharIndex]);
			}
		}
		
		char[] AcceptedCharArray = AcceptedChar.ToArray();
		string str = new string(AcceptedCharArray);
		Debug.Log(inString + "+"+str);

        return str;
    }


    /// <summary>
    /// Each bad-word entry works in one of two modes chosen by bHasSeperator: flagged entries are
    /// replaced as case-insensitive substrings anywhere, unflagged ones only as whole tokens
    /// between the delimiters. Each replacement works on retString as left by the earlier ones.
    /// </summary>
    public string FilterChattingString( string inString )
    {
        string retString = inString;

        // Built once from the original input: each uppercased token, plus its non-ASCII-only form
        // when stripping ASCII changed it, e.g. "A가나" adds "A가나" and "가나". It is not refreshed as
        // retString changes.
        HashSet<string> checkSrcStringHash = new HashSet<string>();
        char [] delemiter = new char[]{' ', ',', '.', '/'};
        string UpperString = inString.ToUpper();
        string[] checkSrcStrings = UpperString.Split(delemiter);

        foreach (string srcItem in checkSrcStrings)
        {
            if( string.IsNullOrEmpty(srcItem) )
            {
                continue;
            }

            if (false == checkSrcStringHash.Contains(srcItem) )
            {
                checkSrcStringHash.Add(srcItem);
            }

            string RemoveAlphaNumericSrc = RemoveAlphaNumeric(srcItem);

            if (false == string.IsNullOrEmpty(RemoveAlphaNumericSrc))
            {
                if(srcItem != RemoveAlphaNumericSrc )
                {
                    if (false == checkSrcStringHash.Contains(RemoveAlphaNumericSrc))
                    {
                        checkSrcStringHash.Add(RemoveAlphaNumericSrc);
                    }
                }
            }
        }


        Dictionary<string, WordFilterData>.Enumerator it = mChattingWordFilterData.GetEnumerator();

        while( it.MoveNext() )
        {
            WordFilterData filterData = it.Current.Value;

            // 찾기 문자열이 첫글자를 가지고 있는지를 판별.
            if (retString.IndexOf(filterData.FirstChar, System.StringComparison.OrdinalIgnoreCase) >= 0)
            {
                foreach(WordFilterItem filterItem in filterData.DataIDList )
                {
                    int dataID = filterItem.DataID;

                    DataChattingBadWord badWordData = DataChattingBadWord.GetByID(dataID);
                    string badWord = badWordData.GetBadWord();
                    string replaceWord = badWordData.GetReplaceWord();

                    // Flagged entries also match inside longer words.
                    if( filterItem.bHasSeperator )
                    {
                        if( retString.IndexOf(badWord, System.StringComparison.OrdinalIgnoreCase) >= 0 )
                        {
                            retString = retString.Replace( badWord, replaceWord, System.StringComparison.OrdinalIgnoreCase );
                        }
                    }
                    else
                    {
                        bool bContainFilterItem = false;

                        // An unflagged entry rewrites the text only if its uppercased bad word is
                        // one of the collected tokens.
                        if( checkSrcStringHash.Contains(badWord.ToUpper()))
                        {
                            bContainFilterItem = true;
                        }
                        if(true == bContainFilterItem)
                        {
                            // checkStrings keeps each token's original case; CheckStringsToUpper
                            // first holds the uppercase form for comparison and is then
                            // overwritten with the output tokens.
                            string[] checkStrings = retString.Split(delemiter);
                            string[] CheckStringsToUpper = new string[checkStrings.Length];

                            for (int i = 0; i < checkStrings.Length; i++ )
                            {
                                CheckStringsToUpper[i] = checkStrings[i].ToUpper();
                            }

                            string[] retStrings = new string[checkStrings.Length];
                            for (int i = 0; i < checkStrings.Length; i++)
                            {
                                string removeAlphaNumericCheckString = RemoveAlphaNumeric(CheckStringsToUpper[i]);

                                // A token is replaced if it equals the bad word ignoring case, or
                                // if it contained ASCII and its non-ASCII remainder equals the bad
                                // word: with bad word "가나", "가나" and "A가나1" are replaced, "가나다" is
                                // kept.
                                if (0 == string.Compare(CheckStringsToUpper[i], badWord, true ) 
                                    || ( CheckStringsToUpper[i].Length != removeAlphaNumericCheckString.Length && 0 == string.Compare(removeAlphaNumericCheckString, badWord, true) ) )
                                {
                                    CheckStringsToUpper[i] = replaceWord;
                                }
                                else
                                {
                                    CheckStringsToUpper[i] = checkStrings[i];
                                }
                            }

                            // Recovers the delimiter that followed each token from positions in
                            // the text before this entry's replacements. An empty token consumes
                            // one delimiter; a non-empty one skips its length and takes the next
                            // character. For "ab, cd": "ab" takes ',' at 2, the empty token takes
                            // ' ' at 3, and "cd" ends at 6 with none left.
                            string[] seperators = new string[checkStrings.Length];
                            int seperatorIndex = 0;
                            for (int i = 0; i < checkStrings.Length; i++ )
                            {
                                if( string.IsNullOrEmpty(checkStrings[i]) )
                                {
                                    if (seperatorIndex < retString.Length )
                                    {
                                        seperators[i] = retString.Substring(seperatorIndex, 1);
                                        seperatorIndex++;
                                    }
                                }
                                else
                                {
                                    int sepIndex = seperatorIndex + checkStrings[i].Length;
                                    if( sepIndex < retString.Length )
                                    {
                                        seperators[i] = retString.Substring(sepIndex, 1);
                                        sepIndex++;
                                    }

                                    seperatorIndex = sepIndex;
                                }
                            }

                            // Joins each output token with its recovered delimiter, so "ab, cd"
                            // with "cd" replaced by "**" gives "ab, **".
                            retString = string.Empty;
                            for (int i = 0; i < CheckStringsToUpper.Length; i++ )
                            {
                                if (false == string.IsNullOrEmpty(seperators[i]) )
                                {
                                    retString = retString + CheckStringsToUpper[i] + seperators[i];
                                }
                                else
                                {
                                    retString += CheckStringsToUpper[i];
                                }
                                
                            }

                        }
                    }

                }
            }

            
        }

        
       

        return retString;
    }

	/// <summary>
	/// Difficulty is an int because GetDungeonLevel also uses it as a level index.
	/// </summary>
	public bool IsDifficultyBossRush(int inDifficulty)
	{
		if(inDifficulty == (int)EDUNGEON_LEVEL_MODE.EDLM_BOSSRUSH)
		{
            return true;
		}

		return false;
	}
    public bool IsDifficultyLimit(int inDifficulty)
    {
        if (inDifficulty == (int)EDUNGEON_LEVEL_MODE.EDLM_LIMIT)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns null when the dungeon has too few levels. The boss-rush value is itself the level
    /// index, so it is valid only when the dungeon has more levels than that value.
    /// </summary>
    public DataDungeonLevel GetDungeonLevel(int dungeonIndex, int difficulty)
    {
        DataDungeon dungeon = DataDungeon.GetByID(dungeonIndex);
        DataDungeonLevel level = null;
        if (IsDifficultyBossRush(difficulty))
        {
            if (dungeon.GetLevelsCount() > (int)EDUNGEON_LEVEL_MODE.EDLM_BOSSRUSH)
            {
                level = dungeon.GetLevels(difficulty);
            }
        }
        else
        {
            if (difficulty < dungeon.GetLevelsCount())
            {
                level = dungeon.GetLevels(difficulty);
            }
        }

        return level;
    }

    /// <summary>
    /// Returns 1 when the dungeon has a level at the boss-rush index and 0 otherwise.
    /// </summary>
    public int GetBossRushCount( int dungeonIndex )
    {
        DataDungeon dungeon = DataDungeon.GetByID(dungeonIndex);
        if( dungeon.GetLevelsCount() > (int)EDUNGEON_LEVEL_MODE.EDLM_BOSSRUSH )
        {
            return 1;
        }

        return 0;
    }

    public DataDungeonLevel GetLevelBossRush(int dungeonIndex, int rushIndex)
    {
        return GetDungeonLevel(dungeonIndex, (int)EDUNGEON_LEVEL_MODE.EDLM_BOSSRUSH);
    }

    public int GetBossRushFloorCount( int dungeonIndex, int rushIndex)
    {
        DataDungeonLevel BossRushLevel = GetLevelBossRush(dungeonIndex, rushIndex);

        if(null != BossRushLevel)
        { 
            return BossRushLevel.GetFloorsCount();
        }

        return 0;
    }

    /// <summary>
    /// The limit mode value is passed to GetDungeonLevel as the level index; the result is 0 when
    /// the dungeon has no level there.
    /// </summary>
    public int GetLimitDungeonFloorCount(int dungeonIndex)
    {
        DataDungeonLevel LimitLevel = GetDungeonLevel(dungeonIndex, (int)EDUNGEON_LEVEL_MODE.EDLM_LIMIT);

        if (null != LimitLevel)
        {
            return LimitLevel.GetFloorsCount();
        }

        return 0;
    }
}
