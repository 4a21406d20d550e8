/*
 * Battle events arrive as static calls on RPGMStaticEventWrapper, which passes each one on to
 * whatever observer RPGMManager.Instance.currentObserver holds at that moment. RPGMEventObserver
 * is the observer implementation shown here. It turns the raw integer arguments into enums and
 * spreads each event across UIBattleManager, BattleSimulator, BattleRecorder, PlayerPawn and scene
 * state. The observer shares one flag, BattleSimulator.Instance.IsPlayUpdateForce, across several
 * methods. While that flag is true, purely visual effects are skipped: counter, help, extra-hit,
 * stun start, target arrows and dodges. Game-state changes still apply, and onEvent_UpdateForceEnd
 * clears the flag.
 */
using UnityEngine;

public class RPGMStaticEventWrapper {
	/// <summary>
	/// The observer is read again on every call, so swapping currentObserver redirects all later
	/// events at once. RPGMEventObserver's LogOut override is empty, so log text sent while it is
	/// installed is discarded.
	/// </summary>
	public static void LogOut(int logLevel, string szText)
	{
		// With no observer set, the event is dropped silently rather than throwing. Every wrapper
		// method below follows the same guard-then-forward pattern.
		if (RPGMManager.Instance.currentObserver != null) {
			RPGMManager.Instance.currentObserver.LogOut(logLevel, szText);
		}
	}
	
	//▶ Event Wrapper ---------------------------------------------------------------------------------------------
	public static void onEvent_Debug(int TeamSide, long GID, string Data)
	{
		if (RPGMManager.Instance.currentObserver != null) {
			RPGMManager.Instance.currentObserver.onEvent_Debug(TeamSide, GID, Data);
		}
	}
	public static void onEvent_SkillCasting(int TeamSide, long GID, string SkillName, int Phase, int Type)
	{
		if (RPGMManager.Instance.currentObserver != null) {
			RPGMManager.Instance.currentObserver.onEvent_SkillCasting(TeamSide, GID, SkillName, Phase, Type);
		}
	}
	public static void onEvent_SkillCastingProcess(int TeamSide, long GID, float fProcess)
	{	
		if (RPGMManager.Instance.currentObserver != null) {
			RPGMManager.Instance.currentObserver.onEvent_SkillCastingProcess(TeamSide, GID, fProcess);
		}
	}
	/// <summary>
	/// Both sides of the exchange travel together: TeamSide and GID name the unit that was hit,
	/// while byTeamSide and byGID name the unit that dealt the hit.
	/// </summary>
	public static void onEvent_PlayHit(int TeamSide, long GID, int Damage, int Attr, int Phase, float HealthRate, int byTeamSide, long byGID)
	{
		if (RPGMManager.Instance.currentObserver != null) {
			RPGMManager.Instance.currentObserver.onEvent_PlayHit(TeamSide, GID, Damage, Attr, Phase, HealthRate, byTeamSide, byGID);
		}
	}
	public static void onEvent_PlayHeal(int TeamSide, long GID, int Heal, int Attr, int Phase, float HealthRate, int byTeamSide, long byGID)
	{
		if (RPGMManager.Instance.currentObserver != null) {
			RPGMManager.Instance.currentObserver.onEvent_PlayHeal(TeamSide, GID, Heal, Attr, Phase, HealthRate, byTeamSide, byGID);
		}
	}
	public static void onEvent_PlayStun(int TeamSide, long GID, float fDuration)
	{
		if (RPGMManager.Instance.currentObserver != null) {
			RPGMManager.Instance.currentObserver.onEvent_PlayStun(TeamSide, GID, fDuration);
		}
	}
	public static void onEvent_EndStun(int TeamSide, long GID)
	{
		if (RPGMManager.Instance.currentObserver != null) {
			RPGMManager.Instance.currentObserver.onEvent_EndStun(TeamSide, GID);
		}
	}
	public static void onEvent_AddBuff(int TeamSide, long GID, int Attr)
	{
		if (RPGMManager.Instance.currentObserver != null) {
			RPGMManager.Instance.currentObserver.onEvent_AddBuff(TeamSide, GID, Attr);
		}
	}
	public static void onEvent_RemoveBuff(int TeamSide, long GID, int Attr)
	{
		if (RPGMManager.Instance.currentObserver != null) {
			RPGMManager.Instance.currentObserver.onEvent_RemoveBuff(TeamSide, GID, Attr);
		}
	}
	public static void onEvent_AddDeBuff(int TeamSide, long GID, int Attr)
	{
		if (RPGMManager.Instance.currentObserver != null) {
			RPGMManager.Instance.currentObserver.onEvent_AddDeBuff(TeamSide, GID, Attr);
		}
	}
	public static void onEvent_RemoveDeBuff(int TeamSide, long GID, int Attr)
	{
		if (RPGMManager.Instance.currentObserver != null) {
			RPGMManager.Instance.currentObserver.onEvent_RemoveDeBuff(TeamSide, GID, Attr);
		}
	}
	public static void onEvent_AggroRanking(int TeamSide, long GID, int Ranking)
	{
		if (RPGMManager.Instance.currentObserver != null) {
			RPGMManager.Instance.currentObserver.onEvent_AggroRanking(TeamSide, GID, Ranking);
		}
	}	
	/// <summary>
	/// Arrow and dodge events carry a Source and a Target id in place of a single GID.
	/// </summary>
	public static void onEvent_ComponentArrow(int TeamSide, long Source, long Target, int Attr, int Mana)
	{
		if (RPGMManager.Instance.currentObserver != null) {
			RPGMManager.Instance.currentObserver.onEvent_ComponentArrow( TeamSide, Source, Target, Attr, Mana);
		}
	}	
	public static void onEvent_CastingDone(int TeamSide, long GID)
	{
		if (RPGMManager.Instance.currentObserver != null) {
			RPGMManager.Instance.currentObserver.onEvent_CastingDone(TeamSide, GID);
		}
	}	
	public static void onEvent_Dodge(int TeamSide, long Source, long Target, int DodgeType, int Attr, int Mana)
	{
		if (RPGMManager.Instance.currentObserver != null) {
			RPGMManager.Instance.currentObserver.onEvent_Dodge(TeamSide, Source, Target, DodgeType, Attr, Mana);
		}
	}
	public static void onEvent_Dead(int TeamSide, long GID, float inTime)
	{
		if (RPGMManager.Instance.currentObserver != null) {
			RPGMManager.Instance.currentObserver.onEvent_Dead(TeamSide, GID, inTime);
		}
	}
	public static void onEvent_EndBattle(int TeamSide)
	{
		if (RPGMManager.Instance.currentObserver != null) {
			RPGMManager.Instance.currentObserver.onEvent_EndBattle(TeamSide);
		}
	}
	public static void onEvent_PlayCustomEffect(int TeamSide, long GID, int CustomEffect, int Value)
	{
		if (RPGMManager.Instance.currentObserver != null) {
			RPGMManager.Instance.currentObserver.onEvent_PlayCustomEffect(TeamSide, GID, CustomEffect, Value);
		}		
	}
	/// <summary>
	/// UpdateForceEnd and UpdateForce form a pair. The first clears the forced-update flag in the
	/// observer, and the second advances the simulator by a time delta.
	/// </summary>
	public static void onEvent_UpdateForceEnd()
	{
		if (RPGMManager.Instance.currentObserver != null) {
			RPGMManager.Instance.currentObserver.onEvent_UpdateForceEnd();
		}		
	}	
	public static void onEvent_UpdateForce(float fDelta)
	{
		if (RPGMManager.Instance.currentObserver != null) {
			RPGMManager.Instance.currentObserver.onEvent_UpdateForce(fDelta);
		}
	}
	public static void onEvent_Summon(int TeamSide, long GID)
	{
		if (RPGMManager.Instance.currentObserver != null) {
			RPGMManager.Instance.currentObserver.onEvent_Summon(TeamSide, GID);
		}
	}
}
//───────────────────────────────────────────────────────────────
public class RPGMEventObserver : EventObserver {
	//▶ Callbacks ---------------------------------------------------------------------------------------------
	public override void LogOut(int logLevel, string szText)
	{
	}
	public override void onEvent_Debug(int TeamSide, long GID, string Data)
	{
		// Debug text reaches the simulator only while the cheat setting bShowDebug is on;
		// otherwise the event does nothing.
		if (CheatManager.Settings.bShowDebug)
			BattleSimulator.Instance.SetDebugData(TeamSide, GID, Data); // Cheat Action
	}
	// 캐스팅은 일종의 시스템 체력바에 출력된다고 가정합니다. 
	public override void onEvent_SkillCasting(int TeamSide, long GID, string SkillName, int Phase, int Type)
	{
		// The casting phase effect is set for every casting type before the type-specific branch
		// runs.
		UIBattleManager.Instance.SetCastingPhaseEffect((ETEAM_SIDE)TeamSide, GID, Phase);
		// COUNTER and HELP both call SetCounterEffect and pass the raw Type, so the UI can tell
		// them apart. EXTRA uses SetExtraHitEffect instead. Any other Type value, including
		// numbers with no matching enum member, is recorded as NORMAL with no extra effect.
		if (Type == (int)ESKILLCASTING_TYPE.ESKCASTING_COUNTER)
		{
			BattleSimulator.Instance.SetPlayerSkillCast(TeamSide, GID, SkillName, Phase, ESKILLCASTING_TYPE.ESKCASTING_COUNTER);
			// The cast itself is still recorded during a forced update; only the popup effect is
			// suppressed.
			if ( !BattleSimulator.Instance.IsPlayUpdateForce)
				UIBattleManager.Instance.SetCounterEffect((ETEAM_SIDE)TeamSide, GID, Type); // 카운터 뜨는거가 Casting 이후로 뜨게 된다. 	
		}
		else if (Type == (int)ESKILLCASTING_TYPE.ESKCASTING_HELP)
		{
			BattleSimulator.Instance.SetPlayerSkillCast(TeamSide, GID, SkillName, Phase, ESKILLCASTING_TYPE.ESKCASTING_HELP);
			if ( !BattleSimulator.Instance.IsPlayUpdateForce)
				UIBattleManager.Instance.SetCounterEffect((ETEAM_SIDE)TeamSide, GID, Type); // 도움뜨는거가 Casting 이후로 뜨게 된다.
		}
		else if (Type == (int)ESKILLCASTING_TYPE.ESKCASTING_EXTRA)
		{
			BattleSimulator.Instance.SetPlayerSkillCast(TeamSide, GID, SkillName, Phase, ESKILLCASTING_TYPE.ESKCASTING_EXTRA);
			if ( !BattleSimulator.Instance.IsPlayUpdateForce)
				UIBattleManager.Instance.SetExtraHitEffect((ETEAM_SIDE)TeamSide, GID); // 더블 스킬이 Casting 이후로 뜨게 한다.
		}
		else 
		{
			BattleSimulator.Instance.SetPlayerSkillCast(TeamSide, GID, SkillName, Phase, ESKILLCASTING_TYPE.ESKCASTING_NORMAL);
		}
	}
	public override void onEvent_SkillCastingProcess(int TeamSide, long GID, float fProcess)
	{
		// The progress value is passed through unchanged, with no clamping here.
		UIBattleManager.Instance.SkillCastingProcess((ETEAM_SIDE)TeamSide, GID, fProcess);
	}		
	public override void onEvent_PlayHit(int TeamSide, long GID, int Damage, int Attr, int Phase, float HealthRate, int byTeamSide, long byGID)
	{
		// The integer-to-enum casts do no range check, so an out-of-range Attr or Phase becomes an
		// unnamed enum value.
		UIBattleManager.Instance.PlayHit((ETEAM_SIDE)TeamSide, GID, Damage, (ESKILL_ATTRIBUTE)Attr, (EANIMATION_PHASE)Phase, HealthRate, (ETEAM_SIDE)byTeamSide, byGID); // 근접or원거리 hit & totem animation
	}
	public override void onEvent_PlayHeal(int TeamSide, long GID, int Heal, int Attr, int Phase, float HealthRate, int byTeamSide, long byGID)
	{
		UIBattleManager.Instance.PlayHeal((ETEAM_SIDE)TeamSide, GID, Heal, (ESKILL_ATTRIBUTE)Attr, (EANIMATION_PHASE)Phase, HealthRate, (ETEAM_SIDE)byTeamSide, byGID); // 근접or원거리 hit & totem animation
	}
	public override void onEvent_PlayStun(int TeamSide, long GID, float fDuration)
	{
		// UpdateForce로 감았을 때는 만약 매프레임 동안 같은 이벤트로 들어오면 이미 표시중이라 PopupMessage도 또 표시된다.
		// Stun필드 내에 캐스팅 수까지 넣어서 캐스팅 번호가 다르면 이미한 새로운 요청이라고 판단해서 스킬캐스팅 시간에 따라 표시해줘야한다.
		if ( !BattleSimulator.Instance.IsPlayUpdateForce)
		{
			// A zero or negative duration skips the stun visual, but the casting effect below is
			// still removed.
			if (fDuration > 0.0f)
				UIBattleManager.Instance.PlayStunEffect((ETEAM_SIDE)TeamSide, GID);
			// 자연스러운 연출을 위해 스턴에 들어갈 때 캐스팅 연출을 멈춰버린다. 이렇게 하면 곧바로 이벤트로 들어가는 공격 애니는 나왔을 것이다.
			UIBattleManager.Instance.RemoveCastingPhaseEffect((ETEAM_SIDE)TeamSide, GID); 
		}
	}
	/// <summary>
	/// Unlike PlayStun, this is not gated on IsPlayUpdateForce, so a stun visual shown earlier is
	/// still cleared during a forced update.
	/// </summary>
	public override void onEvent_EndStun(int TeamSide, long GID)
	{
		// 스턴 끝은 오버클럭턴에 걸려도 스턴 기간 지나면 꺼지도록 해준다.
		UIBattleManager.Instance.EndStunEffect((ETEAM_SIDE)TeamSide, GID);
	}
	public override void onEvent_AddBuff(int TeamSide, long GID, int Attr)
	{
		UIBattleManager.Instance.AddBuff((ETEAM_SIDE)TeamSide, GID, (ESKILL_ATTRIBUTE)Attr);
	}
	public override void onEvent_RemoveBuff(int TeamSide, long GID, int Attr)
	{
		UIBattleManager.Instance.RemoveBuff((ETEAM_SIDE)TeamSide, GID, (ESKILL_ATTRIBUTE)Attr);
	}
	public override void onEvent_AddDeBuff(int TeamSide, long GID, int Attr)
	{
		UIBattleManager.Instance.AddDeBuff((ETEAM_SIDE)TeamSide, GID, (ESKILL_ATTRIBUTE)Attr);
	}
	public override void onEvent_RemoveDeBuff(int TeamSide, long GID, int Attr)
	{
		UIBattleManager.Instance.RemoveDeBuff((ETEAM_SIDE)TeamSide, GID, (ESKILL_ATTRIBUTE)Attr);
	}
	public override void onEvent_AggroRanking(int TeamSide, long GID, int Ranking)
	{
		UIBattleManager.Instance.SetAggroRanking((ETEAM_SIDE)TeamSide, GID, Ranking);
	}		
	// 타겟잡는 화살표 
	public override void onEvent_ComponentArrow(int TeamSide, long Source, long Target, int Attr, int Mana)
	{
		// The target arrow is visual only, so it is skipped while a forced update is running.
		if ( !BattleSimulator.Instance.IsPlayUpdateForce)
			UIBattleManager.Instance.SetOnTargetArrow((ETEAM_SIDE)TeamSide, Source, Target, (ESKILL_ATTRIBUTE)Attr, Mana);
	}
	public override void onEvent_CastingDone(int TeamSide, long GID)
	{
		// This runs for every casting end, whether or not a stun came first.
		UIBattleManager.Instance.RemoveCastingPhaseEffect((ETEAM_SIDE)TeamSide, GID); // CastingPhase 있는 스킬은 Stun 상태로 들어갈 때 강제로 없애버리지만 스턴이 안 걸리는 것도 있어서 대비책으로 한 번 더.
	}	
	public override void onEvent_Dodge(int TeamSide, long Source, long Target, int DodgeType, int Attr, int Mana)
	{
		if ( !BattleSimulator.Instance.IsPlayUpdateForce)
		{
			// A dodge reuses the same arrow call as ComponentArrow and then marks the Target, not
			// the Source, with the dodge effect. Both calls are skipped during a forced update.
			UIBattleManager.Instance.SetOnTargetArrow((ETEAM_SIDE)TeamSide, Source, Target, (ESKILL_ATTRIBUTE)Attr, Mana);
			UIBattleManager.Instance.SetDodgeEffect((ETEAM_SIDE)TeamSide, Target, (ESKILLDODGE_TYPE)DodgeType);
		}
	}
	public override void onEvent_Dead(int TeamSide, long GID, float inTime)
	{
		// The UI death state is set before the recorder lookup, whether or not that lookup finds a
		// matching card.
		UIBattleManager.Instance.SetDead((ETEAM_SIDE)TeamSide, GID);

		int index = 0; // 실제 번호는 소환수까지 포함된 번호가 아닌 캐릭터번호 기준.
		// Only the first five card slots are scanned. The index counts only non-summon cards
		// before the match. Example: slot 0 is a character, slot 1 is a summon, and slot 2 is a
		// character whose id equals GID; the recorded index is 1. If GID belongs to a summon or is
		// not found, no death is recorded.
		for (int i = 0; i < 5; i++)
		{
			PlayerCard card = BattleSimulator.Instance.GetAvatar((ETEAM_SIDE)TeamSide).GetPlayerCard(i);
			if (card != null && card.GetCategory() != (int)ECHARECTOR_CATEGORY.ECHARECTOR_SUMMON)
			{

				if (card.GetUniqueID() == GID)
				{
					// The cast to int truncates the time toward zero, so 12.7 is recorded as 12.
					BattleRecorder.Instance.AddBattleEvent_Dead((ETEAM_SIDE)TeamSide, index, (int)inTime);
					break;
				}					
				index++;
			}
		}
	}
	public override void onEvent_EndBattle(int TeamSide)
	{
		// Open popups are cleared first, before any end-of-battle UI starts.
		PopupManager.Instance.ClearPopup();
		ETEAM_SIDE WinnerSide = (ETEAM_SIDE)TeamSide;

		// 전투 데이타 준비
		SceneManager.Instance.WinnerSide = WinnerSide;
		// Only PVP battles store the winner through SetPVPBattleWinner; every battle type sets
		// SceneManager's WinnerSide.
		if (BattleScene.LastBattleType == EBattleType.Battle_PVP) {
			BattleScene.SetPVPBattleWinner(WinnerSide);			
		}

		// The simulator enters its end-process state before the outcome is computed or shown.
		BattleSimulator.Instance.SetBattleStatus(EBATTLE_STATUS.EBTLSTATUS_ENDPROCESS);//  전투 종료 상태로 만듭니다. 
		bool IsWin = false;
		// In PVP, a win means the winner matches the player's own team side. In every other battle
		// type, a RED winner counts as a win and any other side counts as a loss.
		if (BattleScene.LastBattleType == EBattleType.Battle_PVP)
		{
			if (SceneManager.Instance.WinnerSide == BattleSimulator.Instance.GetPlayerTeamSide())
				IsWin = true;
		}
		else if (WinnerSide == ETEAM_SIDE.ETEAMSIDE_RED)
		{
			IsWin = true;
		}

		// The win counter goes up once per EndBattle call that counts as a win.
		if (IsWin)
			PlayerPawn.Instance.MyWinCount++;
		
		// The UI and PlayerPawn receive the same WinnerSide and IsWin values, so both show the
		// same result.
		UIBattleManager.Instance.StartEndProcess(WinnerSide, IsWin);
		PlayerPawn.Instance.EndBattleSequence(IsWin);

		// Battle events are calculated only when the game is not a simulation game.
		if (!CheatManager.Instance.IsSimulationGame())
			BattleRecorder.Instance.CalcBattleEvent();
	}
	public override void onEvent_PlayCustomEffect(int TeamSide, long GID, int CustomEffect, int Value)
	{
		UIBattleManager.Instance.SetCustomEffect((ETEAM_SIDE)TeamSide, GID, (ECUSTOMEFFECT_TYPE)CustomEffect, Value);
	}
	public override void onEvent_UpdateForceEnd()
	{
		// Clearing the flag here lets the visual effects gated on IsPlayUpdateForce show again.
		BattleSimulator.Instance.IsPlayUpdateForce = false;
	}	
	public override void onEvent_UpdateForce(float fDelta)
	{
		// Each UpdateForce event advances the simulator by exactly fDelta.
		BattleSimulator.Instance.AdvanceUpdate(fDelta);		
	}	
	public override void onEvent_Summon(int TeamSide, long GID)
	{
		// Every summon event adds a card slot for that GID, with no duplicate check made here.
		UIBattleManager.Instance.AddSummonCardSlot((ETEAM_SIDE)TeamSide, GID);
	}
}
