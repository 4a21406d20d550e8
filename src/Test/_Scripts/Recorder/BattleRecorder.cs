/*
 * Logs battle events per card, per team and for deaths during playback, then folds them into
 * stPlayerBattleResult values. InitBattleRecorderInfo creates an event log and a result entry
 * under the same string key for each card in the first five slots of each side, and for the keys
 * "ETEAMSIDE_RED", "ETEAMSIDE_BLUE" and "DEADEVENT". While the battle runs, the AddBattleEvent
 * methods append entries tagged with the simulator's current phase, stored as '+'-joined text.
 * CalcBattleEvent splits each entry back into numbers and passes them to the matching result
 * methods. ClearData must run before InitBattleRecorderInfo is called again, because re-adding a
 * key throws.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// Event log for one card, one team or the dead-event bucket. It is stored boxed in a Hashtable,
/// and copies taken out share the same Events list, so adding to a copy still updates the stored
/// log.
/// </summary>
public struct stRecordedEvent {

	public string PlayerCode;
	public ETEAM_SIDE TeamSide;
	public List< stBattleEvent > Events;

    /// <summary>
    /// Must be called before any AddEvent method, since it creates the Events list they append to.
    /// </summary>
    public void InitRecordEvent( string inCode, ETEAM_SIDE inSide )
	{
		PlayerCode = inCode;
		TeamSide = inSide;
		Events = new List< stBattleEvent >();
	}
	
	public void AddEvent_TakeDamage( int inPhase, int inHP, int inDamage, ESKILL_ATTRIBUTE inAttr )
	{
		// The HP argument is not stored. The text holds phase, damage and attribute value in that
		// order; for example, phase 3, 120 damage and attribute 2 give "3+120+2", which
		// ParsingRecordData reads back by position.
		stBattleEvent newEvent = new stBattleEvent();
        newEvent.BattleEvent = EBATTLE_EVENT.EBTLEVENT_TAKEDAMAGE;
        newEvent.EventData = string.Format("{0}+{1}+{2}", inPhase, inDamage, (int)inAttr);
		Events.Add( newEvent );
	}
	
	public void AddEvent_DamageTo( int inPhase, int inDamage, ESKILL_ATTRIBUTE inAttr )
	{
		stBattleEvent newEvent = new stBattleEvent();
        newEvent.BattleEvent = EBATTLE_EVENT.EBTLEVENT_DAMAGETO;
        newEvent.EventData = string.Format("{0}+{1}+{2}", inPhase, inDamage, (int)inAttr);
		Events.Add( newEvent );
	}
	
	public void AddEvent_HealTo( int inPhase, int inHeal, ESKILL_ATTRIBUTE inAttr )
	{
		stBattleEvent newEvent = new stBattleEvent();
        newEvent.BattleEvent = EBATTLE_EVENT.EBTLEVENT_HEALTO;
        newEvent.EventData = string.Format("{0}+{1}+{2}", inPhase, inHeal, (int)inAttr);
		Events.Add( newEvent );
	}
	
	public void AddEvent_SkillCasting( int inPhase, ESKILLCASTING_TYPE inType)
	{
		stBattleEvent newEvent = new stBattleEvent();
        newEvent.BattleEvent = EBATTLE_EVENT.EBTLEVENT_SKILLCASTING;
        // Holds only phase and casting type, which are read back as data[0] and data[1].
        newEvent.EventData = string.Format("{0}+{1}", inPhase, (int)inType);
		Events.Add( newEvent );
	}
	
	public void AddEvent_PPShare( float inShare )
	{
		stBattleEvent newEvent = new stBattleEvent();
        newEvent.BattleEvent = EBATTLE_EVENT.EBTLEVENT_TEAMHPSHARE;
		// A single number, formatted here and parsed later, both with the current culture.
		newEvent.EventData = string.Format("{0}", inShare);
		Events.Add( newEvent );
	}
	
	public void AddEvent_Dead( int inTime, int inTeamSide, int inIndex )
	{
		stBattleEvent newEvent = new stBattleEvent();
        newEvent.BattleEvent = EBATTLE_EVENT.EBTLEVENT_DEAD;
        // The order is time, side as an integer, then slot index; CalcBattleEvent casts the side
        // back to ETEAM_SIDE.
        newEvent.EventData = string.Format("{0}+{1}+{2}", inTime, inTeamSide, inIndex);
		Events.Add( newEvent );
	}
}

public class BattleRecorder : MonoBehaviour {
	
	public BattleRecorder() {}
	
	static BattleRecorder _instance = null;
	
	Hashtable InitRecordEvent;
	/// <summary>
	/// Counts game-processing time in 0.1 steps, one per fixed update.
	/// </summary>
	float BattleTick;
	
	/// <summary>
	/// Both tables share the same string keys: a card's unique ID as text, or one of the team and
	/// dead-event names.
	/// </summary>
	Hashtable BattleRecorderTable;
	Hashtable BattleResultTable;
	
	public void Awake()
	{
		// Persists across scenes so events logged during the battle are still there after leaving
		// it.
		DontDestroyOnLoad( gameObject );
		BattleRecorderTable = new Hashtable();
		BattleResultTable = new Hashtable();
	}
	
	/// <summary>
	/// Works like BattleSimulator.Instance: the cached instance, else one found in the scene, else
	/// one created on a new GameObject.
	/// </summary>
	public static BattleRecorder Instance 
	{
		get
		{
			if (_instance == null)
			{
				_instance = (BattleRecorder)FindObjectOfType(typeof(BattleRecorder));
				
				if (_instance == null)
				{
					GameObject container = new GameObject();
					container.name = "BattleRecorder";
					_instance = container.AddComponent(typeof(BattleRecorder)) as BattleRecorder;
				}
			}
			
			return _instance;
		}
	}
	
	void OnApplicationQuit()
	{
		_instance = null;
	}
	
	// Use this for initialization
	void Start () {
        Debug.Log( "BattleRecorder Start!!" );
	}
	
	// Update is called once per frame
	void Update () {
    }
	
	void FixedUpdate()
	{
        // Only game-processing time is counted. With fixedDeltaTime set to 0.1 by StartSimulator,
        // each step adds one fixed interval.
        if (BattleSimulator.Instance.GetBattleStatus() != EBATTLE_STATUS.EBTLSTATUS_GAMEPROCESS)
        {
			return;
		}
		BattleTick += 0.1f;
	}
	
	public void InitBattleRecorderInfo()
	{
		// Reads the first five slots of each side from the simulator's avatars, so those avatars
		// must exist. Hashtable.Add throws if a key already exists, for example on a second call
		// without ClearData or if two cards share a unique ID.
		for( int i = 0; i < 5; i++ )
		{
            stRecordedEvent newEvent = new stRecordedEvent();
			PlayerCard card = BattleSimulator.Instance.GetAvatar( ETEAM_SIDE.ETEAMSIDE_RED ).GetPlayerCard(i);
			if( card != null ) 
			{
				newEvent.InitRecordEvent( card.GetUniqueID().ToString(), ETEAM_SIDE.ETEAMSIDE_RED );
				BattleRecorderTable.Add( card.GetUniqueID().ToString(), newEvent );

                stPlayerBattleResult playerResult = new stPlayerBattleResult(true);
				BattleResultTable.Add( card.GetUniqueID().ToString(), playerResult );
			}
		}
		
		for( int i = 0; i < 5; i++ )
		{
			stRecordedEvent newEvent = new stRecordedEvent();
			PlayerCard card = BattleSimulator.Instance.GetAvatar( ETEAM_SIDE.ETEAMSIDE_BLUE ).GetPlayerCard(i);
			if( card != null ) 
			{
				newEvent.InitRecordEvent( card.GetUniqueID().ToString(), ETEAM_SIDE.ETEAMSIDE_BLUE);
				BattleRecorderTable.Add( card.GetUniqueID().ToString(), newEvent );

                stPlayerBattleResult playerResult = new stPlayerBattleResult(true);
				BattleResultTable.Add( card.GetUniqueID().ToString(), playerResult );
			}
		}
		
		// Team and dead-event entries are added whatever the lineup, so CalcBattleEvent can always
		// index them.
		stRecordedEvent newTeamEventRed = new stRecordedEvent();
		newTeamEventRed.InitRecordEvent( "ETEAMSIDE_RED", ETEAM_SIDE.ETEAMSIDE_RED );
		BattleRecorderTable.Add( "ETEAMSIDE_RED", newTeamEventRed );
        stPlayerBattleResult playerResultTeamRed = new stPlayerBattleResult(true);
		BattleResultTable.Add( "ETEAMSIDE_RED", playerResultTeamRed );
		
		stRecordedEvent newTeamEventBlue = new stRecordedEvent();
		newTeamEventBlue.InitRecordEvent( "ETEAMSIDE_BLUE", ETEAM_SIDE.ETEAMSIDE_BLUE );
		BattleRecorderTable.Add( "ETEAMSIDE_BLUE", newTeamEventBlue );
        stPlayerBattleResult playerResultTeamBlue = new stPlayerBattleResult(true);
		BattleResultTable.Add( "ETEAMSIDE_BLUE", playerResultTeamBlue );
		
		stRecordedEvent newDeadEvent = new stRecordedEvent();
		newDeadEvent.InitRecordEvent( "DEADEVENT", ETEAM_SIDE.ETEAMSIDE_NONE );
		BattleRecorderTable.Add( "DEADEVENT", newDeadEvent );
        stPlayerBattleResult playerResultDead = new stPlayerBattleResult(true);
		BattleResultTable.Add( "DEADEVENT", playerResultDead );
	}
	
	public void ClearData()
	{
		BattleRecorderTable.Clear();
		BattleResultTable.Clear();
	}
	
	public void CalcBattleEvent()
	{
		for( int i = 0; i < 5; i++ )
		{
			PlayerCard card = BattleSimulator.Instance.GetAvatar( ETEAM_SIDE.ETEAMSIDE_RED ).GetPlayerCard(i);
			if( card != null ) 
			{
				// Cards whose category is 91 are left unparsed on both sides. For Blue the
				// continue has the same effect, because it is the last step of the loop.
				if( card.GetCategory() != 91 )
				{
					ParsingRecordData( card.GetUniqueID().ToString() );
				}
			}
			
			PlayerCard card2 = BattleSimulator.Instance.GetAvatar( ETEAM_SIDE.ETEAMSIDE_BLUE ).GetPlayerCard(i);
			if( card2 != null ) 
			{
				if( card2.GetCategory() == 91 )
				{
					continue;
				}
				ParsingRecordData( card2.GetUniqueID().ToString() );
			}
		}
        stRecordedEvent newTeamEventRed = (stRecordedEvent)BattleRecorderTable["ETEAMSIDE_RED"];
        // Team results come from GetTeamHPOccupation, and only power-share entries are added to
        // them, each parsed from data[0].
        stPlayerBattleResult playerResultTeamRed = GetTeamHPOccupation("ETEAMSIDE_RED");
		for( int i = 0; i < newTeamEventRed.Events.Count; i++ )
		{
			string[] data = newTeamEventRed.Events[i].EventData.Split('+');
			if( newTeamEventRed.Events[i].BattleEvent == EBATTLE_EVENT.EBTLEVENT_TEAMHPSHARE )
			{
				playerResultTeamRed.AddPowerPoint( Convert.ToSingle(data[0]) );
			}
		}
		
		stRecordedEvent newTeamEventBlue = (stRecordedEvent)BattleRecorderTable["ETEAMSIDE_BLUE"];
        stPlayerBattleResult playerResultTeamBlue = GetTeamHPOccupation("ETEAMSIDE_BLUE");
		for( int i = 0; i < newTeamEventBlue.Events.Count; i++ )
		{
			string[] data = newTeamEventBlue.Events[i].EventData.Split('+');
			if( newTeamEventBlue.Events[i].BattleEvent == EBATTLE_EVENT.EBTLEVENT_TEAMHPSHARE )
			{
				playerResultTeamBlue.AddPowerPoint( Convert.ToSingle(data[0]) );
			}
		}
		
		// Dead entries are split into time, side and slot index and passed on in that order.
		stRecordedEvent newDeadEventRed = (stRecordedEvent)BattleRecorderTable["DEADEVENT"];
        stPlayerBattleResult playerResultDead = GetTeamHPOccupation("DEADEVENT");
		for( int i = 0; i < newDeadEventRed.Events.Count; i++ )
		{
			string[] data = newDeadEventRed.Events[i].EventData.Split('+');
			if( newDeadEventRed.Events[i].BattleEvent == EBATTLE_EVENT.EBTLEVENT_DEAD )
			{
				playerResultDead.AddDeadEvent( Convert.ToInt32(data[0]), (ETEAM_SIDE)Convert.ToInt32(data[1]), Convert.ToInt32(data[2]) );
			}
		}
	}
	
	void ParsingRecordData( string inCode )
	{
        // Unboxing needs both tables to hold this key. InitBattleRecorderInfo registers every card
        // that CalcBattleEvent asks for, as long as the avatars have not changed since, because
        // both read the first five slots.
        stRecordedEvent targetEvent = (stRecordedEvent)BattleRecorderTable[inCode];
        stPlayerBattleResult playerResult = (stPlayerBattleResult)BattleResultTable[inCode];
        for ( int i = 0; i < targetEvent.Events.Count; i++ )
		{
			// The text fields are phase, amount and attribute, and the result methods take them in
			// reverse as attribute, amount and phase. Skill casting passes type then phase, and
			// other event kinds are ignored here.
			string[] data = targetEvent.Events[i].EventData.Split('+');
			if( targetEvent.Events[i].BattleEvent == EBATTLE_EVENT.EBTLEVENT_TAKEDAMAGE )
			{
				playerResult.AddTakeDamage( (ESKILL_ATTRIBUTE)Convert.ToInt32(data[2]), Convert.ToInt32(data[1]), Convert.ToInt32(data[0]));
			}
			else if( targetEvent.Events[i].BattleEvent == EBATTLE_EVENT.EBTLEVENT_DAMAGETO )
			{
				playerResult.AddDamageTo( (ESKILL_ATTRIBUTE)Convert.ToInt32(data[2]), Convert.ToInt32(data[1]), Convert.ToInt32(data[0]));
			}
			else if( targetEvent.Events[i].BattleEvent == EBATTLE_EVENT.EBTLEVENT_HEALTO )
			{
				playerResult.AddHealTo( (ESKILL_ATTRIBUTE)Convert.ToInt32(data[2]), Convert.ToInt32(data[1]), Convert.ToInt32(data[0]));
			}
			else if( targetEvent.Events[i].BattleEvent == EBATTLE_EVENT.EBTLEVENT_SKILLCASTING )
            {
                playerResult.AddSkillCastingInfo((ESKILLCASTING_TYPE)Convert.ToInt32(data[1]), Convert.ToInt32(data[0]) );
			}
		}
	}
	
	public void AddTakeDamage( string inCode, int inDamage )
	{
	}
	
	public stPlayerBattleResult GetPlayerHPOccupation( PlayerCard inCard )
	{
        // The card must have been registered by InitBattleRecorderInfo; a missing key yields null,
        // and unboxing null to a struct throws.
        stPlayerBattleResult playerResult = (stPlayerBattleResult)BattleResultTable[inCard.GetUniqueID().ToString()];
		return playerResult;
	}
	
	public stPlayerBattleResult GetTeamHPOccupation( string inTeamCode )
	{
		// A missing table or key gives a fresh empty result that is not stored, so changes to it
		// are not kept.
		if( BattleResultTable == null || !BattleResultTable.ContainsKey( inTeamCode ) )
        {
            stPlayerBattleResult emptyResult = new stPlayerBattleResult(true);
			return emptyResult;
		}
        stPlayerBattleResult playerResult = (stPlayerBattleResult)BattleResultTable[inTeamCode];
		return playerResult;
	}
	
	public void AddBattleEvent_TakeDamage( PlayerCard inPlayer, int inHP, int inDamage, ESKILL_ATTRIBUTE inAttr )
	{
		// Events for cards that were never registered are dropped without error, and each logged
		// event carries the simulator's current phase.
		if( BattleRecorderTable.Contains( inPlayer.GetUniqueID().ToString() ) )
		{
			stRecordedEvent target = (stRecordedEvent)BattleRecorderTable[inPlayer.GetUniqueID().ToString()];
			target.AddEvent_TakeDamage( BattleSimulator.Instance.GetGeneratedPhase(), inHP, inDamage, inAttr );
		}
	}
	
	public void AddBattleEvent_DamageTo( PlayerCard inPlayer, int inDamage, ESKILL_ATTRIBUTE inAttr )
	{
		if( BattleRecorderTable.Contains( inPlayer.GetUniqueID().ToString() ) )
		{
			stRecordedEvent target = (stRecordedEvent)BattleRecorderTable[inPlayer.GetUniqueID().ToString()];
			target.AddEvent_DamageTo( BattleSimulator.Instance.GetGeneratedPhase(), inDamage, inAttr );
		}
	}
	
	public void AddBattleEvent_HealTo( PlayerCard inPlayer, int inHeal, ESKILL_ATTRIBUTE inAttr )
	{
		if( BattleRecorderTable.Contains( inPlayer.GetUniqueID().ToString() ) )
		{
			stRecordedEvent target = (stRecordedEvent)BattleRecorderTable[inPlayer.GetUniqueID().ToString()];
			target.AddEvent_HealTo( BattleSimulator.Instance.GetGeneratedPhase(), inHeal, inAttr );
		}
	}
	
	public void AddBattleEvent_SkillCasting( PlayerCard inPlayer, ESKILLCASTING_TYPE inType )
	{
		if( BattleRecorderTable.Contains( inPlayer.GetUniqueID().ToString() ) )
		{
			stRecordedEvent target = (stRecordedEvent)BattleRecorderTable[inPlayer.GetUniqueID().ToString()];
			target.AddEvent_SkillCasting( BattleSimulator.Instance.GetGeneratedPhase(), inType );
		}
	}
	
	public void AddBattleEvent_PPShare( ETEAM_SIDE inSide, float inPPShare )
	{
		// Sides other than Red and Blue are ignored.
		if( inSide == ETEAM_SIDE.ETEAMSIDE_RED )
		{
			if( BattleRecorderTable.Contains( "ETEAMSIDE_RED" ) )
			{
				stRecordedEvent target = (stRecordedEvent)BattleRecorderTable["ETEAMSIDE_RED"];
				target.AddEvent_PPShare( inPPShare );
			}
		}
		else if( inSide == ETEAM_SIDE.ETEAMSIDE_BLUE )
		{
			if( BattleRecorderTable.Contains( "ETEAMSIDE_BLUE" ) )
			{
				stRecordedEvent target = (stRecordedEvent)BattleRecorderTable["ETEAMSIDE_BLUE"];
				target.AddEvent_PPShare( inPPShare );
			}
		}
	}
	
	public void AddBattleEvent_Dead( ETEAM_SIDE inSide, int inIndex, int inTime  )
	{
		// Deaths from both sides go into the single DEADEVENT log, with the side stored in the
		// text.
		if( BattleRecorderTable.Contains( "DEADEVENT" ) )
		{
			stRecordedEvent target = (stRecordedEvent)BattleRecorderTable["DEADEVENT"];
			target.AddEvent_Dead( inTime, (int)inSide, inIndex );
		}
	}
}
