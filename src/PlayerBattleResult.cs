/*
 * Accumulates one player's battle statistics over five phases: damage dealt, damage taken and
 * healing per attribute, and skill casts per casting type. It also keeps a list of power-point
 * samples and a list of death events. Phases are passed as 1 to 5 and attributes from 1, each
 * shifted down by one to index the arrays, while casting types index from 0. The Get and Total
 * methods read or sum the same arrays per phase, per attribute or over everything. As a struct, it
 * must be built with the bool constructor, because the default value has null arrays and lists.
 */
using UnityEngine;

using System.Collections.Generic;

public struct stPlayerBattleResult
{
	/// <summary>
	/// These are arrays of structs holding int arrays, so copies of stPlayerBattleResult share the
	/// same storage, and adding through a copy changes the original's totals.
	/// </summary>
	private stBTEvent_PhaseData[] DamageToData;
	private stBTEvent_PhaseData[] TakeDamageData;
	private stBTEvent_PhaseData[] HealToData;
	private stBTEvent_PhaseData[] SkillCastingData;

	private List<float> PowerPointList;
	private List<stBTEvent_DeadData> DeadDataList;
	
	/// <summary>
	/// The value of bNew is not read; calling this constructor is what allocates five phases, each
	/// with 8 attribute slots or 4 casting-type slots.
	/// </summary>
	public stPlayerBattleResult( bool bNew )
	{
		DamageToData = new stBTEvent_PhaseData[ 5 ];
		HealToData = new stBTEvent_PhaseData[ 5 ];
		TakeDamageData = new stBTEvent_PhaseData[ 5 ];
		SkillCastingData = new stBTEvent_PhaseData[ 5 ];
		
		for( int i = 0; i < 5; i ++ )
		{
			DamageToData[ i ].Data = new int[ 8 ];
			HealToData[ i ].Data = new int[ 8 ];
			TakeDamageData[ i ].Data = new int[ 8 ];
			SkillCastingData[ i ].Data = new int[ 4 ];
		}

		PowerPointList = new List<float>();
		DeadDataList = new List<stBTEvent_DeadData>();
	}

	public void AddDamageTo( ESKILL_ATTRIBUTE inAttr, int inDamage, int inPhase )
	{
		// Zero is rejected first because the next check indexes with inPhase - 1. For example,
		// inPhase 2 with attribute value 3 adds to DamageToData[1].Data[2], while inPhase 6 or
		// attribute value 9 is logged and ignored.
		if(0 == inPhase || 0 == (int)inAttr)
		{
			Debug.LogError(string.Format("AddDamageTo: Out of index! inAttr={0}, inPhase={1}", inAttr, inPhase));
			return;
		}
		if(inPhase > DamageToData.Length || (int)inAttr > DamageToData[inPhase - 1].Data.Length)
		{
			// The slot count in the message is reported as 0 when the phase itself is out of
			// range, so formatting never indexes past the array.
			Debug.LogError(string.Format("AddDamageTo: Out of index! inAttr={0}/{1}, inPhase={2}/{3}", inAttr, DamageToData.Length, inPhase, (inPhase > DamageToData.Length ? 0 : DamageToData[inPhase - 1].Data.Length)));
			return;
		}	
		DamageToData[ inPhase - 1 ].Data[ (int)inAttr - 1 ] += inDamage;	
	}

	public int GetDamageTo( ESKILL_ATTRIBUTE inAttr, int inPhase )
	{
		// Expects phase 1 to 5 and attribute 1 to 8 with no checks; values outside that range
		// throw IndexOutOfRangeException.
		return DamageToData[ inPhase - 1 ].Data[ (int)inAttr - 1 ];
	}

	public int GetTotalDamageToByPhase( int inPhase )
	{
		int Damage = 0;

		for( int i = 0; i < 8; i ++ )
		{
			Damage += DamageToData[ inPhase - 1 ].Data[ i ];
		}
		
		return Damage;
	}
	
	public int GetTotalDamageTo( ESKILL_ATTRIBUTE inAttr )
	{
		int Damage = 0;

		for( int i = 0; i < 5; i ++ )
		{
			Damage += DamageToData[ i ].Data[ (int)inAttr - 1 ];
		}
		
		return Damage;
	}
	
	/// <summary>
	/// Sums all 40 cells, 5 phases by 8 attributes.
	/// </summary>
	public int GetTotalDamageToByAll()
	{
		int Damage = 0;

		for( int Phase = 0; Phase < 5; Phase ++ )
		{
			for( int i = 0; i < 8; i ++ )
			{
				Damage += DamageToData[ Phase ].Data[ i ];
			}
		}
		
		return Damage;
	}
	
	/// <summary>
	/// Has no range checks, unlike AddDamageTo, so an out-of-range phase or attribute throws.
	/// </summary>
	public void AddHealTo( ESKILL_ATTRIBUTE inAttr, int inHeal, int inPhase )
	{
		HealToData[ inPhase - 1 ].Data[ (int)inAttr - 1 ] += inHeal;
	}
	
	public int GetHealTo( ESKILL_ATTRIBUTE inAttr, int inPhase )
	{
		return HealToData[ inPhase - 1 ].Data[ (int)inAttr - 1 ];	
	}
	
	public int GetTotalHealToByPhase( int inPhase )
	{
		int Heal = 0;

		for( int i = 0; i < 8; i ++ )
		{
			Heal += HealToData[ inPhase - 1 ].Data[ i ];
		}
		
		return Heal;
	}
	
	public int GetTotalHealTo( ESKILL_ATTRIBUTE inAttr )
	{
		int Heal = 0;

		for( int i = 0; i < 5; i ++ )
		{
			Heal += HealToData[ i ].Data[ (int)inAttr - 1 ];
		}
		
		return Heal;
	}
	
	public int GetTotalHealToByAll()
	{
		int Heal = 0;

		for( int Phase = 0; Phase < 5; Phase ++ )
		{
			for( int i = 0; i < 8; i ++ )
			{
				Heal += HealToData[ Phase ].Data[ i ];
			}
		}
		
		return Heal;
	}
	
	/// <summary>
	/// Uses the same checks and indexing as AddDamageTo; inHeal is the amount added to damage
	/// taken.
	/// </summary>
	public void AddTakeDamage( ESKILL_ATTRIBUTE inAttr, int inHeal, int inPhase )
	{
		if(0 == inPhase || 0 == (int)inAttr)
		{
			Debug.LogError(string.Format("AddTakeDamage: Out of index! inAttr={0}, inPhase={1}", inAttr, inPhase));
			return;
		}
		if(inPhase > TakeDamageData.Length || (int)inAttr > TakeDamageData[inPhase - 1].Data.Length)
		{
			Debug.LogError(string.Format("AddTakeDamage: Out of index! inAttr={0}/{1}, inPhase={2}/{3}", inAttr, TakeDamageData.Length, inPhase, (inPhase > TakeDamageData.Length ? 0 : TakeDamageData[inPhase - 1].Data.Length)));
			return;
		}	
		TakeDamageData[ inPhase - 1 ].Data[ (int)inAttr - 1 ] += inHeal;
	}
	
	public int GetTakeDamage( ESKILL_ATTRIBUTE inAttr, int inPhase )
	{
		return TakeDamageData[ inPhase - 1 ].Data[ (int)inAttr - 1 ];	
	}
	
	public int GetTotalTakeDamageByPhase( int inPhase )
	{
		int Heal = 0;

		for( int i = 0; i < 8; i ++ )
		{
			Heal += TakeDamageData[ inPhase - 1 ].Data[ i ];
		}
		
		return Heal;
	}
	
	public int GetTotalTakeDamage( ESKILL_ATTRIBUTE inAttr )
	{
		int Heal = 0;

		for( int i = 0; i < 5; i ++ )
		{
			Heal += TakeDamageData[ i ].Data[ (int)inAttr - 1 ];
		}
		
		return Heal;
	}
	
	public int GetTotalTakeDamageByAll()
	{
		int Heal = 0;

		for( int Phase = 0; Phase < 5; Phase ++ )
		{
			for( int i = 0; i < 8; i ++ )
			{
				Heal += TakeDamageData[ Phase ].Data[ i ];
			}
		}
		
		return Heal;
	}

	/// <summary>
	/// Casting types index from 0 into 4 slots, and each call counts one cast. For example, type
	/// value 2 in phase 3 increments SkillCastingData[2].Data[2].
	/// </summary>
	public void AddSkillCastingInfo( ESKILLCASTING_TYPE inType, int inPhase )
	{
		SkillCastingData[ inPhase - 1 ].Data[ (int)inType ] ++;
	}

	public int GetSkillCastingInfo( ESKILLCASTING_TYPE inType, int inPhase )
	{
		return SkillCastingData[ inPhase - 1 ].Data[ (int)inType ];
	}

	public int GetTotalSkillCastingInfoByPhase( int inPhase )
	{
		int Count = 0;

		for( int i = 0; i < 4; i ++ )
		{
			Count += SkillCastingData[ inPhase - 1 ].Data[ i ];
		}
		
		return Count;
	}
	
	public int GetTotalSkillCasting( ESKILLCASTING_TYPE inType )
	{
		int Count = 0;

		for( int i = 0; i < 5; i ++ )
		{
			Count += SkillCastingData[ i ].Data[ (int)inType ];
		}
		
		return Count;
	}
	
	public int GetTotalSkillCastingByAll()
	{
		int Count = 0;

		for( int Phase = 0; Phase < 5; Phase ++ )
		{
			for( int i = 0; i < 4; i ++ )
			{
				Count += SkillCastingData[ Phase ].Data[ i ];
			}
		}
		
		return Count;
	}

	public void AddPowerPoint( float inPP )
	{
		PowerPointList.Add( inPP );
	}

	/// <summary>
	/// Returns the live list, not a copy.
	/// </summary>
	public List<float> GetPowerPoint()
	{
		return PowerPointList;
	}
	
	/// <summary>
	/// Each death is appended in call order with its time, side and index; nothing is sorted or
	/// deduplicated.
	/// </summary>
	public void AddDeadEvent( int inTime, ETEAM_SIDE inSide, int inIndex )
	{
		stBTEvent_DeadData stDeadData = new stBTEvent_DeadData();

		stDeadData.nTime = inTime;
		stDeadData.TeamSide = inSide;
		stDeadData.nIndex = inIndex;
		
		DeadDataList.Add( stDeadData );
	}

	public List<stBTEvent_DeadData> GetDeadEvent()
	{
		return DeadDataList;
	}
}
