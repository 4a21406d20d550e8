/*
 * Plays back a recorded battle as a persistent singleton. Record data is loaded from a file or
 * streamed in, two Avatar sides are built from it and linked as enemies, and a status machine
 * driven by Update moves from a one-second initialize wait into the intro and then game
 * processing. During game processing each frame scales time by cheat settings, advances the record
 * table, steps a phase counter and updates both avatars. Fast-forwarding goes through
 * AdvancePlayTime, either from a pending skip when game processing begins or from the time away
 * after an app resume in PVP. Skill casts are routed to battle UI card slots and logged with
 * BattleRecorder.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Protocol;

public class BattleSimulator : MonoBehaviour {

    public RecordDataTable RecordedDataTable;
	Avatar Red;
	Avatar Blue;
	/// <summary>
	/// Set to true by AdvancePlayTime before the record table is pushed forward.
	/// </summary>
	bool bPlayUpdateForce = false;

	public BattleSimulator() {}

	static BattleSimulator _instance = null;
	public static BattleSimulator GetInstance()
	{
		return Instance;
	}
	
	/// <summary>
	/// Current phase number; it starts at 1 and the stepping logic in Update and AdvanceUpdate
	/// holds it at 5 at most.
	/// </summary>
	int GeneratedPhase;
	/// <summary>
	/// Length of the current phase; it starts at Global.PhaseGenTime and becomes 60 once phase 5 is
	/// reached.
	/// </summary>
	float PhaseChangeTime;
	/// <summary>
	/// Time gathered toward the next phase change; the overflow is carried over after each step.
	/// </summary>
	float PhaseGenTime;
	/// <summary>
	/// Time spent in the initialize status; Update leaves that status once this passes one second.
	/// </summary>
	float ProcessTick;
	EBATTLE_STATUS BattleStatus;
	List<PlayerCard> MonsterLineup;

    /// <summary>
    /// Where EndReadRecordStreamData sends the game once a streamed record is complete.
    /// </summary>
    EBattleSimulatorTargetScene TargetScene;
    /// <summary>
    /// Seconds to fast-forward once; it is applied and zeroed when the status next becomes game
    /// processing.
    /// </summary>
    float TimeToSkip;

    void Awake()
    {
		Debug.Log("BattleSimulator()");

		// Keeps the simulator and its loaded record alive across scene loads, such as the move to
		// the battle or result scene.
		DontDestroyOnLoad( gameObject );
		
		BattleStatus = EBATTLE_STATUS.EBTLSTATUS_NONE;
		GeneratedPhase = 1;
		PhaseGenTime = 0.0f;

		MonsterLineup = new List<PlayerCard>();
		
		RecordedDataTable = new RecordDataTable();
	}
	
	/// <summary>
	/// Returns the cached instance, else one found in the scene, else a new GameObject holding a
	/// fresh component whose Awake then sets up the record table.
	/// </summary>
	public static BattleSimulator Instance 
	{
		get
		{
			if (_instance == null)
			{
				_instance = (BattleSimulator)FindObjectOfType(typeof(BattleSimulator));
				
				if (_instance == null)
				{
					GameObject container = new GameObject();
					container.name = "BattleSimulator";
					_instance = container.AddComponent(typeof(BattleSimulator)) as BattleSimulator;
				}
			}
			
			return _instance;
		}
	}
	
	void OnApplicationQuit()
	{
		// Drops the cached reference so a later Instance access searches again.
		_instance = null;
	}
	
	public bool IsPlayUpdateForce
	{
		set { bPlayUpdateForce = value; }
		get { return bPlayUpdateForce; }
	}

    public void SetTargetScene(EBattleSimulatorTargetScene ts, float timeToSkip)
    {
        this.TargetScene = ts;
        this.TimeToSkip = timeToSkip;
    }

	/// <summary>
	/// Resets status to none and releases both avatars; the record table itself is left as it is.
	/// </summary>
	public void ClearData()
	{
		SetBattleStatus( EBATTLE_STATUS.EBTLSTATUS_NONE );
		
		MonsterLineup.Clear();
		
		Red = null;
		Blue = null;
	}

    public void StartSimulator()
    {
        // A fixed step of 0.1 seconds matches the 0.1 that BattleRecorder.FixedUpdate adds to its
        // tick on each step.
        Time.fixedDeltaTime = 0.1f;
        GeneratedPhase = 1;
        PhaseGenTime = 0.0f;
        ProcessTick = 0.0f;
        PhaseChangeTime = Global.PhaseGenTime;

        // Entering initialize makes Update start counting toward the one-second wait before the
        // intro.
        SetBattleStatus(EBATTLE_STATUS.EBTLSTATUS_INITIALIZE);

        UIBattleManager.Instance.InitUIBattleManager();

        // The recorder is cleared first because its tables use Hashtable.Add, which throws on a
        // key already present. It builds its entries from the current Red and Blue avatars, so
        // these must be loaded before this call.
        BattleRecorder.Instance.ClearData();
        BattleRecorder.Instance.InitBattleRecorderInfo();

        BattleScene bs = (BattleScene)FindObjectOfType(typeof(BattleScene));

        if (bs == null)
        {
            return;
        }
    }
	
	void Start()
	{
	
	}

    public void SetBattleStatus(EBATTLE_STATUS inStatus)
    {
        BattleStatus = inStatus;
		Debug.Log( "SetBattleStatus: " + inStatus );
        // The tutorial flag is raised every time the end status is set.
        if (BattleStatus == EBATTLE_STATUS.EBTLSTATUS_ENDPROCESS)
        {
            TutorialManager.Instance.RaiseFlag("FLAG_END_BATTLE");
        }

        if (BattleStatus == EBATTLE_STATUS.EBTLSTATUS_GAMEPROCESS)
        {
            // A pending skip is applied only once; zeroing it means re-entering game processing
            // does not fast-forward again.
            if (this.TimeToSkip > 0.0f)
            {
                AdvancePlayTime(this.TimeToSkip);
                this.TimeToSkip = 0.0f;
            }
        }
    }

	public bool LoadRecordData()
	{	
		// Reads Record.txt from the folder given by FileUtility.GetStreamFilePath. On failure it
		// returns false and leaves the avatars unchanged.
		if( !RecordedDataTable.OpenRecordData( FileUtility.GetStreamFilePath() + "/Record.txt" ) )
		{
			Debug.Log( "RecordData Open Failed!" );
			return false;
		}

        BattleRecorder.Instance.InitBattleRecorderInfo();

		Debug.Log( "RecordData Open MaxLine : " + RecordedDataTable.GetMaxLine() );

		// Each side gets a new Avatar filled from the table in turn, and then the two are linked
		// as each other's enemy.
		Red = new Avatar();
		RecordedDataTable.SetLineUp( Red );

		Blue = new Avatar();	
		RecordedDataTable.SetLineUp( Blue );
        
        Red.SetEnemyAvatar( Blue );
        Blue.SetEnemyAvatar( Red );

        return true;
    }

    /// <summary>
    /// Streamed loading runs this first, then ReadRecordStreamData for each piece of data, then
    /// EndReadRecordStreamData, which builds the avatars and changes scene.
    /// </summary>
    public void BeginReadRecordStreamData(bool bResetRecordTable)
    {
        RecordedDataTable.BeginReadRecordStreamData(bResetRecordTable);
    }

    public void ReadRecordStreamData(string streamData)
    {
        RecordedDataTable.ReadRecordStreamData(streamData);
    }

    public void EndReadRecordStreamData()
    {
        Red = new Avatar();
        RecordedDataTable.SetLineUp(Red);

        Blue = new Avatar();
        RecordedDataTable.SetLineUp(Blue);

        Red.SetEnemyAvatar(Blue);
        Blue.SetEnemyAvatar(Red);

        // The battle target clears the menu location and goes through the scene transition. The
        // result target loads ResultScene directly, resets the target to battle for the next
        // stream and drops any pending skip time.
        if (this.TargetScene == EBattleSimulatorTargetScene.BST_BattleScene)
        {
            SceneManager.Instance.ClearMenuLocation();

            SceneTransition.Instance.GotoNextScene(ENextScene.NextScene_Battle);
        }
        else if(this.TargetScene == EBattleSimulatorTargetScene.BST_ResultScene)
        {
            this.TargetScene = EBattleSimulatorTargetScene.BST_BattleScene;

            Application.LoadLevel("ResultScene");

            this.TimeToSkip = 0.0f;
        }
    }

	// Update is called once per frame
	void Update () {
        if (BattleStatus == EBATTLE_STATUS.EBTLSTATUS_INITIALIZE)
        {
            // Initialize uses plain frame time without the cheat dilation. After more than one
            // second it moves to the intro and starts the UI intro.
            float deltaTime = Time.deltaTime;
            ProcessTick += deltaTime;
            if (ProcessTick > 1.0f)
            {
                SetBattleStatus(EBATTLE_STATUS.EBTLSTATUS_INTROPROCESS);
                UIBattleManager.Instance.StartIntroProcess();
            }
        }
		else if( BattleStatus == EBATTLE_STATUS.EBTLSTATUS_GAMEPROCESS ||
				 BattleStatus == EBATTLE_STATUS.EBTLSTATUS_ENDPROCESS )
		{	
			// Frame time is scaled by the PVP or non-PVP dilation setting and set to zero while
			// the battle is paused. Pausing therefore freezes the record table, the phases and the
			// avatars together.
			float deltaTime = Time.deltaTime;
            if (BattleScene.LastBattleType == EBattleType.Battle_PVP)
            {
				deltaTime = Time.deltaTime * CheatManager.Settings.fPVPBattleTimeDilation;
            }
            else
            {
                deltaTime = Time.deltaTime * CheatManager.Settings.fBattleTimeDilation;
            }

			if (CheatManager.Settings.bPauseBattle)
				deltaTime = 0;

			// The record table keeps advancing during the end status, while phases and avatars
			// advance only in game processing.
			RecordedDataTable.Update( deltaTime );
			
			if ( BattleStatus == EBATTLE_STATUS.EBTLSTATUS_GAMEPROCESS )
			{
				PhaseGenTime += deltaTime;
				// There is at most one phase step per frame, and any extra time stays in
				// PhaseGenTime. At phase 5 the interval becomes 60, and the next overflow bumps
				// the phase to 6, which is set back to 5. For example, PhaseGenTime 59.5 plus a
				// delta of 1 gives 60.5, so the phase stays 5 and PhaseGenTime becomes 0.5.
				if( PhaseGenTime > PhaseChangeTime )
				{
					GeneratedPhase++;
					PhaseGenTime -= PhaseChangeTime;
					
					if( GeneratedPhase == 5 )
					{
						PhaseChangeTime = 60.0f;
					}
					else if( GeneratedPhase == 6 )
					{
						GeneratedPhase = 5;
					}
				}
				
				// Both avatars are updated before either applies recorded actions for this frame.
				Red.Update( deltaTime );
				Blue.Update( deltaTime );
				Red.ProcessByRecord( deltaTime );
				Blue.ProcessByRecord( deltaTime );
			}
		}
	}

	public void SetPlayerSkillCast(int TeamSide, long GID, string SkillName, int Phase, ESKILLCASTING_TYPE inType)
	{
		PlayerCard card = null;
		UIBattleCardSlot uibcs = null;
		
		// Team side 1 is Red and 2 is Blue. Any other value, or a GID not on that side, ends the
		// call with no effect.
		if( TeamSide == 1 )
		{
			card = Red.GetPlayerCardByGID( GID );
		}
		else if( TeamSide == 2 )
		{
			card = Blue.GetPlayerCardByGID( GID );
		}
		
		if( card == null )
		{
			return;
		}
		
		uibcs = UIBattleManager.Instance.GetCardSlot( (ETEAM_SIDE)TeamSide, GID );
		
		if( uibcs == null )
		{
			return;
		}

        string code = string.Format("STR_{0}", SkillName);
        string msg = RPGMLocalization.instance.Get(2, code);

        // If the lookup in table 2 gives null or empty, or an 11-character string with "][-]" at
        // index 7, the card's own entry from table 1 is shown instead.
        if (string.IsNullOrEmpty(msg) || (msg.IndexOf("][-]") == 7 && msg.Length == 7 + 4))
        {
            code = string.Format("STR_{0}", card.GetCode());
            msg = RPGMLocalization.instance.Get(1, code);
        }

        uibcs.StartSkillCast(msg, Phase);
        uibcs.ClearCastingBar();

        // Only casts with a positive phase are logged to the recorder; the UI slot is updated
        // either way.
        if (Phase > 0)
            BattleRecorder.Instance.AddBattleEvent_SkillCasting(card, inType);
    }

	public void SetDebugData(int TeamSide, long GID, string debugData)
    {
		PlayerCard card = null;
		UIBattleCardSlot uibcs = null;
		
		if( TeamSide == 1 )
		{
			card = Red.GetPlayerCardByGID( GID );
		}
		else if( TeamSide == 2 )
		{
			card = Blue.GetPlayerCardByGID( GID );
		}
		
		if( card == null )
		{
			return;
		}
		
		uibcs = UIBattleManager.Instance.GetCardSlot( (ETEAM_SIDE)TeamSide, GID );
		
		if( uibcs == null )
		{
			return;
		}

		uibcs.SetDebugData( debugData );
	}

	public Avatar GetAvatar( ETEAM_SIDE inSide )
	{
		if( inSide == ETEAM_SIDE.ETEAMSIDE_RED )
		{
			return Red;
		}
		else if( inSide == ETEAM_SIDE.ETEAMSIDE_BLUE )
		{
			return Blue;
		}
		return null;
	}
	
	public EBATTLE_STATUS GetBattleStatus()
	{
		return BattleStatus;
	}
	
	public int GetGeneratedPhase()
	{
		return GeneratedPhase;
	}
	
	public float GetPhaseGenTime()
	{
		// Progress through the current phase as a fraction; for example, 15 of 60 seconds gives
		// 0.25.
		return 	PhaseGenTime / PhaseChangeTime;
	}
	
	public void GetCardAtlasNameList( out List<string> AtlasNames )
	{
		AtlasNames = new List<string>();
		
		// Checks slots 0 to 7 on each side, Red before Blue at each index. Empty slots are skipped
		// and repeated codes are kept.
		for (int i = 0; i < 8; i++)
		{
			PlayerCard card = Red.GetPlayerCard(i);
			
			if( card != null )
			{
				AtlasNames.Add( card.GetCode() );
			}
			
			card = Blue.GetPlayerCard(i);
			
			if( card != null )
			{
				AtlasNames.Add( card.GetCode() );
			}			
		}
	}
	
	public void AdvancePlayTime( float timeToAdv )
	{
		// Zero or negative times are ignored. Otherwise the record table is pushed ahead by the
		// whole amount in one call, and the battle theme is given the same offset.
		if( timeToAdv > 0.0f )
		{
			IsPlayUpdateForce = true;
			RecordedDataTable.UpdateForce( timeToAdv );
            SceneManager.Instance.OnPlayBattleTheme(1, timeToAdv);
		}
	}
	
	public void AdvanceUpdate( float fDelta )
	{
		// Uses the same phase stepping as Update but leaves the avatars and the record table
		// untouched.
		PhaseGenTime += fDelta;
		if( PhaseGenTime > PhaseChangeTime )
		{
			GeneratedPhase++;
			PhaseGenTime -= PhaseChangeTime;
			
			if( GeneratedPhase == 5 )
			{
				PhaseChangeTime = 60.0f;
			}
			else if( GeneratedPhase == 6 )
			{
				GeneratedPhase = 5;
			}
		}
	}

	public void PauseBattleUpdate()
	{
		// Goes through the cheat settings flag that Update checks, which sets the battle delta to
		// zero.
		CheatManager.Settings.bPauseBattle = true;
	}

	public void ResumeBattleUpdate()
	{
		CheatManager.Settings.bPauseBattle = false;
	}

	/// <summary>
	/// Real time at the last pause. realtimeSinceStartup keeps counting while the app is paused, so
	/// the difference on resume is the time away.
	/// </summary>
	static float lastPauseTime;
	void OnApplicationPause(bool pauseStatus)
	{
		if( pauseStatus ){
			lastPauseTime = Time.realtimeSinceStartup;
		}else if( !pauseStatus){
			float diff = Time.realtimeSinceStartup - lastPauseTime;

			// Relies on the status enum's order, so only statuses from initialize through game
			// processing count, and only PVP battles are fast-forwarded. For example, a pause at
			// 100.0 and a resume at 130.0 skip 30 seconds.
			if ((int)BattleStatus >= (int)EBATTLE_STATUS.EBTLSTATUS_INITIALIZE &&
				(int)BattleStatus <= (int)EBATTLE_STATUS.EBTLSTATUS_GAMEPROCESS)
			{
				if (BattleScene.LastBattleType == EBattleType.Battle_PVP)
					AdvancePlayTime(diff);
			}
		}
	}

	public bool IsVictoryMyGameID(int inGameID)
	{
		// Non-PVP battles always report false.
		if(BattleScene.LastBattleType != EBattleType.Battle_PVP)
			return false;

		Debug.Log("red : " + Red.GetUserGameID() + " blue : " + Blue.GetUserGameID() + " my : " + inGameID);

		if (SceneManager.Instance.WinnerSide == ETEAM_SIDE.ETEAMSIDE_RED)
        {
            if (Red != null && Red.GetUserGameID() == inGameID)
            {
                return true;
            }
        }
        else if (SceneManager.Instance.WinnerSide == ETEAM_SIDE.ETEAMSIDE_BLUE)
        {
            if (Blue != null && Blue.GetUserGameID() == inGameID)
            {
                return true;
            }
        }

        return false;
	}

    public int GetRedUserGameID()
    {
        return Red.GetUserGameID();
    }

    public int GetBlueUserGameID()
    {
        return Blue.GetUserGameID();
    }

    public ETEAM_SIDE GetPlayerTeamSide()
    {
        // Collects the nonzero unique IDs of every card in all of the player's decks, with
        // duplicates merged.
        HashSet<long> seqIDSet = new HashSet<long>();

        int deckCount = PlayerPawn.Instance.GetDeckCount();
        for (int j = 0; j < deckCount; j++)
        {
            stPlayerDeck deck = PlayerPawn.Instance.GetDeckAtIndex(j);
            for (int i = 0; i < deck.SlotCards.Length; i++)
            {
                if (deck.SlotCards[i] != null)
                {
                    long seqID = deck.SlotCards[i].GetUniqueID();
                    if (seqID != 0 && !seqIDSet.Contains(seqID))
                    {
                        seqIDSet.Add(seqID);
                    }
                }
            }
        }

        // Scans slots 0 to 4, checking Red before Blue at each index. The first side holding one
        // of the player's cards wins, and Red is returned if none match.
        for (int i = 0; i < 5; i++)
        {
            if (Red.GetPlayerCard(i) != null)
            {
                long seqID = Red.GetPlayerCard(i).GetUniqueID();
                if (seqID != 0 && seqIDSet.Contains(seqID))
                {
                    return ETEAM_SIDE.ETEAMSIDE_RED;
                }
            }

            if (Blue.GetPlayerCard(i) != null)
            {
                long seqID = Blue.GetPlayerCard(i).GetUniqueID();
                if (seqID != 0 && seqIDSet.Contains(seqID))
                {
                    return ETEAM_SIDE.ETEAMSIDE_BLUE;
                }
            }
        }

        return ETEAM_SIDE.ETEAMSIDE_RED;
    }
}
