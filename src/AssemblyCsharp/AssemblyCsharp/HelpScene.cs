/*
 * Shows and hides help panels that are children of a persistent object, one panel per EHELP_STATUS
 * value. SetCurrentHelpStatus records the active screen and, for screens other than card backs,
 * the previous one; SetActiveScene toggles the current panel together with the shared Obj_UI.
 * Card-back help (card, upgrade, skill, status) nests two levels deep: SetCardBackDepth pushes a
 * level and OnCardBackDisable pops it, returning to upgrade help or to the screen saved before the
 * card back opened.
 */
using UnityEngine;

public class HelpScene : MonoBehaviour {
	
	bool IsActive = false;

	EHELP_STATUS CurrentHelpStatus = EHELP_STATUS.EHSTATUS_HELP_MAIN;
	EHELP_STATUS LastActiveStatus = EHELP_STATUS.EHSTATUS_HELP_MAIN;

    enCardBackDepth ActiveCardBackDepth = enCardBackDepth.enCD_NONE;

	/// <summary>
	/// Child names indexed by (int)EHELP_STATUS, so the order must match the enum's values; an
	/// index outside the 23 entries throws.
	/// </summary>
	string[] HelpObjName = 
	{
		"HelpBattle(Battle)",
		"HelpCard(CardBack1)",
		"HelpChange(Deck3)",
		"HelpDungeon(Dungeon1)",
		"HelpEditor(Deck1)",
		"HelpFloor(Dungeon2)",
		"HelpFriend(Friend)",
		"HelpGuild1(Guild1)",
		"HelpGuild2(Guild2)",
		"HelpLeader(Deck2)",
		"HelpLeague(Ranking)",//Ranking
		"HelpLimitedChallenge(Challenge)",
		"HelpMain(Main)",
		"HelpQuest(Quest)",
		"HelpResultBase(Result1)",
		"HelpResultOne(Result2)",
		"HelpResultParty(Result3)",
		"HelpResultPVP(Result0)",
		"HelpResultSub(Result4)",
		"HelpShop(Shop)",
		"HelpSkill(CardBack3)",
		"HelpStatus(CardBack4)",
		"HelpUpgrade(CardBack2)"
	};

	// Use this for initialization
	void Awake () 
	{
		// Keeps the help object and its panels alive across scene loads.
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{

	}

	// Update is called once per frame
	void Update () {
		
	}

    public void SetCardBackDepth()
    {
        // Steps NONE to DEPTH_1 to DEPTH_2; further calls at DEPTH_2 leave it unchanged.
        if ( enCardBackDepth.enCD_NONE == ActiveCardBackDepth )
        {
            ActiveCardBackDepth = enCardBackDepth.enCD_DEPTH_1;
        }
        else if( enCardBackDepth.enCD_DEPTH_1 == ActiveCardBackDepth )
        {
            ActiveCardBackDepth = enCardBackDepth.enCD_DEPTH_2;
        }
    }

    public void SetCurrentHelpStatus(EHELP_STATUS status)
	{
        // Card-back statuses are never saved as LastActiveStatus, so closing the card back can
        // return to the screen underneath it.
        if (EHELP_STATUS.EHSTATUS_HELP_UPGRADE != CurrentHelpStatus
            && EHELP_STATUS.EHSTATUS_HELP_SKILL != CurrentHelpStatus
            && EHELP_STATUS.EHSTATUS_HELP_STATUS != CurrentHelpStatus
            && EHELP_STATUS.EHSTATUS_HELP_CARD != CurrentHelpStatus )
        {
            LastActiveStatus = CurrentHelpStatus;
        }

		CurrentHelpStatus = status;
		Debug.Log ("SetCurrentHelpStatus() : " + status);
	}

	public void SetActiveScene()
	{
		// NONE has no panel, so the toggle does nothing.
		if (EHELP_STATUS.EHSTATUS_HELP_NONE == CurrentHelpStatus)
			return;

		// League help opens the arena page in a web view instead of a panel and leaves IsActive
		// unchanged.
		if (EHELP_STATUS.EHSTATUS_HELP_LEAGUE == CurrentHelpStatus)
		{
            LinkUtils.GetArena(SceneManager.Instance.OpenWebViewCallback);
			return;
		}

		IsActive = !IsActive;

		// When toggling off on a screen other than a card back, the panel of LastActiveStatus is
		// hidden as well as the current one.
		if (false == IsActive
			&& EHELP_STATUS.EHSTATUS_HELP_UPGRADE != CurrentHelpStatus
			&& EHELP_STATUS.EHSTATUS_HELP_SKILL != CurrentHelpStatus
			&& EHELP_STATUS.EHSTATUS_HELP_STATUS != CurrentHelpStatus
			&& EHELP_STATUS.EHSTATUS_HELP_CARD != CurrentHelpStatus)
		{
			this.gameObject.transform.Find(HelpObjName[(int)LastActiveStatus]).gameObject.SetActive(false);
		}

		this.gameObject.transform.Find("Obj_UI").gameObject.SetActive(IsActive);
		this.gameObject.transform.Find(HelpObjName[(int)CurrentHelpStatus]).gameObject.SetActive(IsActive);
	}

	// Callback
	void OnHelpClick()
	{
		SceneManager.Instance.OnHelpClick ();
	}

    public void OnCardBackDisable()
    {
        // The current panel is hidden before CurrentHelpStatus changes, because
        // DisableCurrentHelpStatus finds the panel by the current status.
        DisableCurrentHelpStatus();

        if ( enCardBackDepth.enCD_DEPTH_1 == ActiveCardBackDepth )
        {
            CurrentHelpStatus = LastActiveStatus;

            ActiveCardBackDepth = enCardBackDepth.enCD_NONE;
        }
        else if ( enCardBackDepth.enCD_DEPTH_2 == ActiveCardBackDepth )
        {
            // Example: card help opens at depth 1, then upgrade at depth 2; the first close
            // returns to UPGRADE at depth 1 and the second restores LastActiveStatus at NONE.
            CurrentHelpStatus = EHELP_STATUS.EHSTATUS_HELP_UPGRADE;

            ActiveCardBackDepth = enCardBackDepth.enCD_DEPTH_1;
        }
    }

	public void DisableCurrentHelpStatus()
	{
		if (EHELP_STATUS.EHSTATUS_HELP_NONE == CurrentHelpStatus)
			return;

		this.gameObject.transform.Find("Obj_UI").gameObject.SetActive(false);
		this.gameObject.transform.Find(HelpObjName[(int)CurrentHelpStatus]).gameObject.SetActive(false);

		// Resetting IsActive makes the next SetActiveScene call show help rather than hide it.
		IsActive = false;
	}
}
