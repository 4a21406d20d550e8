/*
 * Keeps one CardManager alive across scene loads and sets the shared Global constants in Awake. It
 * also turns server card briefs into PlayerCard objects. Instance finds the manager in the scene
 * or creates one. AddComponent triggers Awake, so the constants are set before the first access
 * through Instance returns. The sort constants are bit flags, each a power of 16 and so in its own
 * hex digit, and the ALL masks are their sums. CreateNewCard copies skills, progression and items
 * from the brief onto the static card data and registers the card with PlayerPawn.
 * CreateNewSubMixCard builds a blank card with a given code and id and does not register it.
 */
using System.Xml.Serialization;
using UnityEngine;

public class CardManager : MonoBehaviour {
    public CardManager() {
    }

	private static CardManager _instance = null;
	public static CardManager Instance
	{
		get{
			if(_instance == null) {
				_instance = (CardManager) FindObjectOfType(typeof(CardManager));
				if(_instance == null) {
					GameObject container = new GameObject("Card Manager");
					_instance = container.AddComponent(typeof(CardManager)) as CardManager;
				}
			}

			return _instance;
		}
	}

    void Awake() {
        // Without this, loading a new scene would destroy the manager, and Instance would create a
        // fresh one that runs Awake again.
        DontDestroyOnLoad(gameObject);

        Global.MAX_CARDLEVEL = 10;
        Global.MAX_SKILLLEVEL = 3;

        //same as RARITY COMMON
        Global.CARDSORT_RACE_HU = 1;
        Global.CARDSORT_RACE_LF = 16;
        Global.CARDSORT_RACE_MT = 256;
        Global.CARDSORT_RACE_Light = 273;  // CARDSORT_RACE_HU + CARDSORT_RACE_LF + CARDSORT_RACE_MT ;

        //same as RARITY UNCOMMON
        Global.CARDSORT_RACE_IM = 4096;
        Global.CARDSORT_RACE_DW = 65536;
        Global.CARDSORT_RACE_TW = 1048576;
        Global.CARDSORT_RACE_Dark = 1118208;  //CARDSORT_RACE_IM + CARDSORT_RACE_DW + CARDSORT_RACE_TW ;

        //same as RARITY RARE
        Global.CARDSORT_RACE_SE = 16777216;

        Global.CARDSORT_RACE_ALL = 286331153;

        Global.CARDSORT_RARITY_COMMON = 1;
        Global.CARDSORT_RARITY_UNCOMMON = 16;
        Global.CARDSORT_RARITY_RARE = 256;
        Global.CARDSORT_RARITY_EPIC = 4096;
        Global.CARDSORT_RARITY_LEGEND = 65536;
        Global.CARDSORT_RARITY_ALL = 69905; // CARDSORT_RARITY_COMMON + CARDSORT_RARITY_UNCOMMON + CARDSORT_RARITY_RARE + CARDSORT_RARITY_EPIC + CARDSORT_RARITY_LEGEND;

        // Joker and item flags reuse the values 1, 16 and 256, so they are only meaningful within
        // their own group of masks.
        Global.CARDSORT_JOKER_STAT = 1;
        Global.CARDSORT_JOKER_ATTR = 16;
        Global.CARDSORT_JOKER_GRADE = 256;
        Global.CARDSORT_JOKER = 1;
        Global.CARDSORT_TICKET = 16;
        Global.CARDSORT_CARDPACK = 256;

        Global.CARDSORT_JOBGROUP_WARRIOR = 1;
        Global.CARDSORT_JOBGROUP_THIEF = 16;
        Global.CARDSORT_JOBGROUP_HUNTER = 256;
        Global.CARDSORT_JOBGROUP_WIZARD = 4096;
        Global.CARDSORT_JOBGROUP_WARLOCK = 65536;
        Global.CARDSORT_JOBGROUP_PALADIN = 1048576;
        Global.CARDSORT_JOBGROUP_PRIEST = 16777216;
        Global.CARDSORT_JOBGROUP_SHAMAN = 268435456;
        // This is the sum of the eight job-group flags: 1 + 16 + 256 + 4096 + 65536 + 1048576 +
        // 16777216 + 268435456 = 286331153.
        Global.CARDSORT_JOBGROUP_ALL = 286331153;

        Global.FixedDeltaTick = 0.1f;

        Global.DetectableTime = 0.5f;
        Global.PhaseGenTime = 30;
        Global.InitiativeGenTime = 1;
        Global.InfiniteTime = 1000;
        Global.AggroSortingTime = 1;
    }

    // Use this for initialization
    void Start() {
    }

    void OnApplicationQuit() {
        // Clearing the static reference stops Instance from returning a destroyed object after
        // quitting.
        _instance = null;
    }

    //PlayerCard에 빌드부분과 BattleSimulator에 중복되는 부분을 합쳐본다.
    public PlayerCard CreateNewCard(Protocol.CardBrief card) {
        NativeCardBrief nativeCard = new NativeCardBrief();

        nativeCard.CardCode = card.szCode;
        nativeCard.UniqueID = card.nGid;
        // The brief must hold at least four normal skill levels, or indexing throws.
        nativeCard.SkillLevel_1 = card.nNormalSkillLevel[0];
        nativeCard.SkillLevel_2 = card.nNormalSkillLevel[1];
        nativeCard.SkillLevel_3 = card.nNormalSkillLevel[2];
        nativeCard.SkillLevel_4 = card.nNormalSkillLevel[3];
        nativeCard.RandomSkill = card.nRandomSkillIndex;
        nativeCard.RandomSkill_Level = card.nRandomSkillLevel;

        CardData objCardData = new CardData();

        // The static card data is filled by code lookup. An unknown code logs an error and returns
        // null before anything is registered.
        if (RPGMCombatSystem.FindCardData(card.szCode, objCardData) == false) {
            Debug.LogError("FAILED FINDCARDDATA " + card.szCode);
            return null;
        }

        PlayerCard newCard = new PlayerCard(nativeCard, objCardData);
        newCard.Build(null);

        // Progression and stats are applied after Build, overriding whatever the base build set.
        newCard.SetLevel(card.nLevel);
        newCard.SetExp(card.nExp);
        newCard.SetSkillPoint(card.nSkillPoint);
        newCard.SetAddStr(card.nStr);
        newCard.SetAddDex(card.nDex);
        newCard.SetAddAgi(card.nAgi);
        newCard.SetAddInt(card.nInt);
        newCard.SetAddWis(card.nWis);
        newCard.SetAddCon(card.nCon);
        newCard.SetLevel11Date(card.nLevel11Date);

        // nItemParameter must be at least as long as nItemId, because each index is read from both
        // lists.
        for(int i = 0 ; i < card.nItemId.Count; i++) {
            newCard.SetWeaponItem(i, card.nItemId[i], card.nItemParameter[i]);
        }

        // nItemSlotNumber is used as an index into nItemId, so it must be a valid index into that
        // list.
        newCard.UseWeaponItem(card.nItemId[card.nItemSlotNumber]);
        newCard.SetItemSlotNumber(card.nItemSlotNumber);
        newCard.SetItemSlotExpansionCount(card.nItemSlotExpansionCount);
        // Only cards built from server briefs are added to the player's owned cards.
        PlayerPawn.Instance.AddOwnedCard(newCard);

        return newCard;
    }

    public PlayerCard CreateNewSubMixCard(string inCode, long inGID) {

        NativeCardBrief nativeCard = new NativeCardBrief();

        nativeCard.CardCode = inCode;
        nativeCard.UniqueID = inGID;
        nativeCard.SkillLevel_1 = 0;
        nativeCard.SkillLevel_2 = 0;
        nativeCard.SkillLevel_3 = 0;
        nativeCard.SkillLevel_4 = 0;
        nativeCard.RandomSkill = 0;
        nativeCard.RandomSkill_Level = 0;

        CardData objCardData = new CardData();

        if (RPGMCombatSystem.FindCardData(inCode, objCardData) == false)
        {
            Debug.LogError("FAILED FINDCARDDATA " + inCode);
            return null;
        }

        PlayerCard newCard = new PlayerCard(nativeCard, objCardData);
        newCard.Build(null);
        // Every level, experience, skill point and stat bonus starts at zero.
        newCard.SetLevel(0);
        newCard.SetExp(0);
        newCard.SetSkillPoint(0);
        newCard.SetAddStr(0);
        newCard.SetAddDex(0);
        newCard.SetAddAgi(0);
        newCard.SetAddInt(0);
        newCard.SetAddWis(0);
        newCard.SetAddCon(0);
        newCard.SetLevel11Date(0);

        // Three weapon slots are cleared with -1 as both the item id and the parameter, and -1 is
        // also the item put in use.
        for (int i = 0; i < 3; i++)
        {
            newCard.SetWeaponItem(i, -1, -1);
        }

        newCard.UseWeaponItem(-1);
        newCard.SetItemSlotNumber(0);
        newCard.SetItemSlotExpansionCount(0);

        // Unlike CreateNewCard, this card is not added to PlayerPawn.
        return newCard;
    }

}
