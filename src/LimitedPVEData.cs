using UnityEngine;

// 제한 PvE(도전 모드) 층 라인업: 현재 층부터 세 층 (DataChallengeMode 행 = 층, 끝나면 처음부터 반복),
// 각 층 몬스터 자리 1..5 의 첫 몬스터 (DataRandomMonster)
public class LimitedPVEData
{
	public static int CurrentFloor
	{
		get { return LimitedPVEScene.Floor; }
	}

	static string GetLineupCardCode(int floor, int lineup, int slot)
	{
		int count = DataChallengeMode.GetDataCount();
		if (count <= 0 || floor < 0 || lineup < 0)
			return string.Empty;

		DataChallengeMode data = DataChallengeMode.GetByID((floor + lineup) % count);
		DataRandomMonster monster = null;
		switch (slot)
		{
		case 0: if (data.GetMonsterSlot1Count() > 0) monster = data.GetMonsterSlot1(0); break;
		case 1: if (data.GetMonsterSlot2Count() > 0) monster = data.GetMonsterSlot2(0); break;
		case 2: if (data.GetMonsterSlot3Count() > 0) monster = data.GetMonsterSlot3(0); break;
		case 3: if (data.GetMonsterSlot4Count() > 0) monster = data.GetMonsterSlot4(0); break;
		case 4: if (data.GetMonsterSlot5Count() > 0) monster = data.GetMonsterSlot5(0); break;
		}
		return (monster != null) ? monster.GetCardCode() : string.Empty;
	}

	// 직업 아이콘: 카드 코드의 직업 + 등급 (WantedData.GetWantedDungeonFloorLineUp 과 같은 규칙)
	public static string GetLimitedPVELinupIconName(int floor, int lineup, int slot)
	{
		string code = GetLineupCardCode(floor, lineup, slot);
		if (code.Length < 8)
			return string.Empty;
		return code.Substring(2, 2) + code.Substring(7, 1);
	}

	// 초상화 아틀라스를 읽을 카드 코드
	public static string GetLimitedPVELineupCaseImageName(int floor, int lineup, int slot)
	{
		return GetLineupCardCode(floor, lineup, slot);
	}
}
