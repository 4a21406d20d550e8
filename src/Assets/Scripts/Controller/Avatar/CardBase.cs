/*
 * Holds one card's definition, read from string rows, along with where it sits in a deck and a
 * separate set of added stats. Unity's Awake must allocate the skill arrays before SetCardInfo
 * fills them. SetCardInfo first checks race and job from the first four characters of the card
 * code, through GetRace and GetJob. Only if both pass does it copy the name, rarity, base stats,
 * atlas name and skill codes. Deck placement and added stats are written later through setters and
 * read back through getters, and ProcessCardSkill is an empty virtual hook for subclasses.
 */
using UnityEngine;

public class CardBase : ScriptableObject
{

    /// <summary>
    /// Avatar this card belongs to; it is only stored here, and nothing in this class reads it.
    /// </summary>
    public Avatar Parent;


    // 카드의 기본 스탯 - Card.xml
    // ==========================================
    protected UIBattleCardSlot CardSlot;

    // ==========================================

    protected string UniqueID;
    protected long GID;
    // 카드 코드
    public string Code;
    // 종족
    public ECARD_RACE Race; 
    // 직업
    public ECARD_JOB JobGroup;
    /// <summary>
    /// Numeric job column, parsed separately from JobGroup (which comes from the code's letters);
    /// SetCardInfo does not check the two against each other.
    /// </summary>
    public int JobCode;
    // 이름
    public string Name;
    // 희귀도
    public ECARD_RARITY Rarity;
    // 스탯 - 현재 사용하는 스테이터스의 기본 값, 콘쥬어 같은 카드는 아틀라스를 참조해서 써야한다
    protected int BaseStr;
    protected int BaseDex;
    protected int BaseAgi;
    protected int BaseInt;
    protected int BaseWis;
    protected int BaseCon;

    /// <summary>
    /// Added stat values, kept apart from the Base values; they start at 0 and change only through
    /// the SetAdd setters or SetAddStat, never through SetCardInfo.
    /// </summary>
    protected int AddStr;
    protected int AddDex;
    protected int AddAgi;
    protected int AddInt;
    protected int AddWis;
    protected int AddCon;

    protected string UIAtlasName;
    /// <summary>
    /// Set together only by SetUsedinDeck and never checked against each other, so a card can be
    /// marked unused while still holding a slot number.
    /// </summary>
    protected bool bUsedinDeck;
    protected int UsedSlotinDeck;

    // -- 스킬 코드와 레벨 --
    protected string BasicSkillCode;
    /// <summary>
    /// The code and level arrays are created in Awake with sizes 4, 4 and 8; SetCardInfo fills only
    /// the code arrays.
    /// </summary>
    protected string[] NormalSkillCodes;
    protected int[] NormalSkillLevels;

    protected string UltiSkillCode;
    protected int UltiSkillLevel;

    protected string[] RandomSkillCodes;
    protected int RandomSkillIndex;
    protected int RandomSkillLevel;
    // ---------------------

    /**********************/
    public CardBase()
    {
    }    
    /**********************/

    /**********************/
    public void Awake()
    {
        // Unity runs Awake when the ScriptableObject instance is created; SetCardInfo writes into
        // these arrays, so without this step it would throw NullReferenceException.
        NormalSkillCodes = new string[4];
        NormalSkillLevels = new int[4];
        RandomSkillCodes = new string[8];

        UsedSlotinDeck = -1; // 초기화 되지 않았을 때 기본 값은 없는 값으로.
    }
    /**********************/


    /**********************/
    public bool SetCardInfo(string[] Data, string[] SkillData)
    {
        // Code is assigned first because GetRace and GetJob read it; it needs at least four
        // characters or Substring throws. If validation then fails, Code stays overwritten while
        // every other field keeps its old value.
        Code = Data[(int)ECARD_XML.ECX_CODE];

        if (GetRace() == ECARD_RACE.ECR_NONE)
        {
            return false;
        }

        // A missing job is accepted only for boss-race codes: a "Bs" prefix with an unknown job
        // passes, while "Hu" with an unknown job returns false.
        if (GetJob() == ECARD_JOB.ECJ_NONE)
        {
            if (GetRace() != ECARD_RACE.ECR_BOSS)
            {
                return false;
            }
        }

        Race = GetRace();
        JobGroup = GetJob();
        // Convert.ToInt32 throws FormatException on non-numeric text, so a bad column stops the
        // method partway, with the earlier fields already assigned.
        JobCode = System.Convert.ToInt32(Data[(int)ECARD_XML.ECX_Job]);
        Name = Data[(int)ECARD_XML.ECX_NAME];
        // The rarity column is one higher than the enum's underlying value: text "1" becomes
        // (ECARD_RARITY)0 and "3" becomes (ECARD_RARITY)2.
        Rarity = (ECARD_RARITY)(System.Convert.ToInt32(Data[(int)ECARD_XML.ECX_RARITY]) - 1);

        BaseStr = System.Convert.ToInt32(Data[(int)ECARD_XML.ECX_STR]);
        BaseDex = System.Convert.ToInt32(Data[(int)ECARD_XML.ECX_DEX]);
        BaseAgi = System.Convert.ToInt32(Data[(int)ECARD_XML.ECX_AGI]);
        BaseInt = System.Convert.ToInt32(Data[(int)ECARD_XML.ECX_INT]);
        BaseWis = System.Convert.ToInt32(Data[(int)ECARD_XML.ECX_WIS]);
        BaseCon = System.Convert.ToInt32(Data[(int)ECARD_XML.ECX_CON]);

        UIAtlasName = Data[(int)ECARD_XML.ECX_AtlasName];

        // SkillData layout: the basic code sits at its enum index, normal slot n is read from n+1,
        // the ultimate from its enum index, and random slot n from n+6. For example, a normal slot
        // whose enum value is 0 reads SkillData[1].
        BasicSkillCode = SkillData[(int)ECARD_BASIC_SKILL_INDEX.ECBSI_BASIC];

        NormalSkillCodes[(int)ECARD_NORMAL_SKILL_INDEX.ECNI_ONE] = SkillData[(int)ECARD_NORMAL_SKILL_INDEX.ECNI_ONE + 1];
        NormalSkillCodes[(int)ECARD_NORMAL_SKILL_INDEX.ECNI_TWO] = SkillData[(int)ECARD_NORMAL_SKILL_INDEX.ECNI_TWO + 1];
        NormalSkillCodes[(int)ECARD_NORMAL_SKILL_INDEX.ECNI_THREE] = SkillData[(int)ECARD_NORMAL_SKILL_INDEX.ECNI_THREE + 1];
        NormalSkillCodes[(int)ECARD_NORMAL_SKILL_INDEX.ECNI_FOUR] = SkillData[(int)ECARD_NORMAL_SKILL_INDEX.ECNI_FOUR + 1];

        UltiSkillCode = SkillData[(int)ECARD_UTIMATE_SKILL_INDEX.ECUS_UTIMATE];

        // Eight random slots fill the 8-element array from Awake, so SkillData must reach at least
        // index ECRI_EIGHT + 6 or this throws IndexOutOfRangeException.
        RandomSkillCodes[(int)ECARD_RANDOM_SKILL_INDEX.ECRI_ONE] = SkillData[(int)ECARD_RANDOM_SKILL_INDEX.ECRI_ONE + 6];
        RandomSkillCodes[(int)ECARD_RANDOM_SKILL_INDEX.ECRI_TWO] = SkillData[(int)ECARD_RANDOM_SKILL_INDEX.ECRI_TWO + 6];
        RandomSkillCodes[(int)ECARD_RANDOM_SKILL_INDEX.ECRI_THREE] = SkillData[(int)ECARD_RANDOM_SKILL_INDEX.ECRI_THREE + 6];
        RandomSkillCodes[(int)ECARD_RANDOM_SKILL_INDEX.ECRI_FOUR] = SkillData[(int)ECARD_RANDOM_SKILL_INDEX.ECRI_FOUR + 6];
        RandomSkillCodes[(int)ECARD_RANDOM_SKILL_INDEX.ECRI_FIVE] = SkillData[(int)ECARD_RANDOM_SKILL_INDEX.ECRI_FIVE + 6];
        RandomSkillCodes[(int)ECARD_RANDOM_SKILL_INDEX.ECRI_SIX] = SkillData[(int)ECARD_RANDOM_SKILL_INDEX.ECRI_SIX + 6];
        RandomSkillCodes[(int)ECARD_RANDOM_SKILL_INDEX.ECRI_SEVEN] = SkillData[(int)ECARD_RANDOM_SKILL_INDEX.ECRI_SEVEN + 6];
        RandomSkillCodes[(int)ECARD_RANDOM_SKILL_INDEX.ECRI_EIGHT] = SkillData[(int)ECARD_RANDOM_SKILL_INDEX.ECRI_EIGHT + 6];

        return true;
    }
    /**********************/

    /**********************/
    private ECARD_RACE GetRace()
    {
        // The two-letter prefix is matched exactly and case-sensitively, so "hu" gives ECR_NONE; a
        // Code shorter than two characters throws ArgumentOutOfRangeException.
        string RaceName = Code.Substring(0, 2);

        if (RaceName == "Hu")
        {
            return ECARD_RACE.ECR_HUMAN;
        }
        else if (RaceName == "Im")
        {
            return ECARD_RACE.ECR_IMP;
        }
        else if (RaceName == "Ud")
        {
            return ECARD_RACE.ECR_UNDEAD;
        }
        else if (RaceName == "Lf")
        {
            return ECARD_RACE.ECR_ELF;
        }
        else if (RaceName == "Se")
        {
            return ECARD_RACE.ECR_SHADOWELF;
        }
        else if (RaceName == "Oc")
        {
            return ECARD_RACE.ECR_ORC;
        }
        else if (RaceName == "Ev")
        {
            return ECARD_RACE.ECR_EVIL;
        }
        else if (RaceName == "Mt")
        {
            return ECARD_RACE.ECR_MINOTA;
        }
        else if (RaceName == "Bs")
        {
            return ECARD_RACE.ECR_BOSS;
        }
        else if (RaceName == "Zm")
        {
            return ECARD_RACE.ECR_ZOMBIE;
        }
        else if (RaceName == "St")
        {
            return ECARD_RACE.ECR_SKELETON;
        }
        else if (RaceName == "Gh")
        {
            return ECARD_RACE.ECR_GHOUL;
        }
        else if (RaceName == "Go")
        {
            return ECARD_RACE.ECR_GOBLIN;
        }
        else if (RaceName == "Ke")
        {
            return ECARD_RACE.ECR_KENTAUROS;
        }
        else if (RaceName == "Ww")
        {
            return ECARD_RACE.ECR_WERWOLF;
        }
        else if (RaceName == "Bt")
        {
            return ECARD_RACE.ECR_BAT;
        }
        else if (RaceName == "Wr")
        {
            return ECARD_RACE.ECR_WRAITH;
        }
        else if (RaceName == "Sc")
        {
            return ECARD_RACE.ECR_SUCCUBUS;
        }
        else if (RaceName == "Ng")
        {
            return ECARD_RACE.ECR_NAGA;
        }
        else if (RaceName == "Df")
        {
            return ECARD_RACE.ECR_DWARF;
        }
        else if (RaceName == "Tw")
        {
            return ECARD_RACE.ECR_TWINS;
        }
        else if (RaceName == "Jk")
        {
            return ECARD_RACE.ECR_JOKER;
        }
        else if (RaceName == "Og")
        {
            return ECARD_RACE.ECR_OGRE;
        }
        else if (RaceName == "Ca")
        {
            return ECARD_RACE.ECR_CARDPACK;
        }

        // Any unmatched prefix falls through to ECR_NONE, which makes SetCardInfo reject the card.
        return ECARD_RACE.ECR_NONE;
    }
    /**********************/

    /**********************/
    // UIDeckWindow에서 스트링을 얻어올라고 할 때 필요 함
    public string GetRaceString()
    {
        // Returns the raw prefix even when no race matches it, unlike GetRace.
        return Code.Substring(0, 2);
    }
    /**********************/


    /**********************/
    private ECARD_JOB GetJob()
    {
        // Characters at positions 2 and 3 name the job: a code beginning "HuWa" gives race
        // ECR_HUMAN and job ECJ_WARRIOR.
        string JobName = Code.Substring(2, 2);

        if (JobName == "Wa")
        {
            return ECARD_JOB.ECJ_WARRIOR;
        }
        else if (JobName == "Wz")
        {
            return ECARD_JOB.ECJ_WIZARD;
        }
        else if (JobName == "Wl")
        {
            return ECARD_JOB.ECJ_WARLOCK;
        }
        else if (JobName == "Pr")
        {
            return ECARD_JOB.ECJ_PRIEST;
        }
        else if (JobName == "Pa")
        {
            return ECARD_JOB.ECJ_PALADIN;
        }
        else if (JobName == "Sh")
        {
            return ECARD_JOB.ECJ_SHAMAN;
        }
        else if (JobName == "Th")
        {
            return ECARD_JOB.ECJ_THIEF;
        }
        else if (JobName == "Ht")
        {
            return ECARD_JOB.ECJ_HUNTER;
        }

        // An unmatched job yields ECJ_NONE, which SetCardInfo accepts only for the boss race.
        return ECARD_JOB.ECJ_NONE;
    }
    /**********************/

    /**********************/
    // UIDeckWindow에서 스트링을 얻어올라고 할 때 필요 함
    public string GetJobString()
    {
        return Code.Substring(2, 2);
    }
    /**********************/


    /**********************/
    private string GetRarityCode()
    {
        // Maps Rarity to a display word; values outside the five cases return "Error", e.g. a
        // rarity column of "0" becomes (ECARD_RARITY)(-1).
        if (Rarity == ECARD_RARITY.ECR_COMMON)
        {
            return "Common";
        }
        else if (Rarity == ECARD_RARITY.ECR_UNCOMMON)
        {
            return "Uncommon";
        }
        else if (Rarity == ECARD_RARITY.ECR_RARE)
        {
            return "Rare";
        }
        else if (Rarity == ECARD_RARITY.ECR_EPIC)
        {
            return "Epic";
        }
        else if (Rarity == ECARD_RARITY.ECR_LEGEND)
        {
            return "Legend";
        }

        return "Error";
    }
    /**********************/


    /**********************/
    // UIDeckWindow에서 이름을 얻어올 때 필요 함
    public string GetName()
    {
        return Name;
    }
    /**********************/


    /**********************/
    // UIDeckWindow에서 이름을 얻어올 때 필요 함
    public string GetAtlasName()
    {
        return UIAtlasName;
    }
    /**********************/

    /**********************/
    public string GetCode()
    {
        return Code;
    }
    /**********************/

    /**********************/
    public ECARD_JOB GetJobGroup()
    {
        return JobGroup;
    }
    /**********************/

    /**********************/
    public void SetUsedinDeck(int inSlot, bool bUsed)
    {
        // Stores the slot and the flag exactly as given, with no range or consistency check.
        UsedSlotinDeck = inSlot;
        bUsedinDeck = bUsed;
    }
    /**********************/

    /**********************/
    public bool IsUsedinDeck()
    {
        return bUsedinDeck;
    }
    /**********************/

    /**********************/
    public int GetUsedSlotinDeck()
    {
        // Returns -1 (set in Awake) until SetUsedinDeck is called.
        return UsedSlotinDeck;
    }
    /**********************/

    /**********************/    
    public void SetAddStrenth(int stat)
    {
        // Each setter overwrites the value rather than adding to it.
        AddStr = stat;
    }

    /**********************/    
    public void SetAddDexterity(int stat)
    {
        AddDex = stat;
    }

    /**********************/    
    public void SetAddAgility(int stat)
    {
        AddAgi = stat;
    }

    /**********************/    
    public void SetAddIntelligence(int stat)
    {
        AddInt = stat;
    }

    /**********************/    
    public void SetAddConstitution(int stat)
    {
        AddCon = stat;
    }

    /**********************/    
    public void SetAddWisdom(int stat)
    {
        AddWis = stat;
    }

    /**********************/
    public int GetAddStrenth()
    {
        return AddStr;
    }

    /**********************/    
    public int GetAddDexterity()
    {
        return AddDex;
    }

    /**********************/    
    public int GetAddAgility()
    {
        return AddAgi;
    }

    /**********************/    
    public int GetAddIntelligence()
    {
        return AddInt;
    }

    /**********************/    
    public int GetAddConstitution()
    {
        return AddCon;
    }

    /**********************/    
    public int GetAddWisdom()
    {
        return AddWis;
    }

    /**********************/
    public void SetAddStat(CardStatBase addStat)
    {
        // Replaces all six added stats at once; a null addStat throws NullReferenceException
        // before any field changes.
        AddStr = addStat.AddStr;
        AddDex = addStat.AddDex;
        AddAgi = addStat.AddAgi;
        AddInt = addStat.AddInt;
        AddCon = addStat.AddCon;
        AddWis = addStat.AddWis;
    }
    /**********************/

    /**********************/
    virtual public void ProcessCardSkill()
    {
    }   
    /**********************/        

}
