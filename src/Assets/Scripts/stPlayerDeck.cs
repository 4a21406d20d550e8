public class stPlayerDeck
{
    public int DeckId;
    public int DeckType;
    public int Disposition;
    public string DeckName;
    public int Wins;
    public int Loses;
    public PlayerCard[] SlotCards;
    public stMatchInfo[] MatchList;
    public bool bRaceSymbolOn;

	public stPlayerDeck()
	{
		DeckId = 0;
		DeckName = string.Empty;
		Wins = 0;
		Loses = 0;
		SlotCards = new PlayerCard[8];
		MatchList = new stMatchInfo[10];
        bRaceSymbolOn = false;
	}

	public void Clear()
	{
		Wins = 0;
		Loses = 0;
		for(int i = 0; i < 8; i++)
		{
			SlotCards[i] = null;
		}
	}

	public bool FindPlayerCard(long gid)
	{
		for(int i=0;i<5;i++)
		{
			if(SlotCards[i] != null && SlotCards[i].GetUniqueID() == gid) return true;
		}

		return false;
	}

	public void RemovePlayerCard(long inGID)
	{
		for(int i=0;i<5;i++)
		{
			if(SlotCards[i] != null && SlotCards[i].GetUniqueID() == inGID){
				SlotCards[i] = null;
				return;
			}
						
		}
	}

    public bool IsAbleToPVEBattle()
    {
		for (int i = 0; i < 5; i++)
		{
			if (SlotCards[i] != null)
			{
				return true;
			}
		}
		return false;
    }

    // 3장 이상 장착한 덱인가? - PVP 매칭 가능 여부
    public bool IsAbleToPVPBattle()
    {
        if(UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor)
			return true;
		int iCount = 0;
		for(int i=0;i<5;i++)
		{
			if(SlotCards[i] != null)
			{
				iCount++;
			}
		}
		if(iCount < 3) return false;
		return true;
    }

    //덱 파티 파워를 반환
	//인게임 파티 파워가 아닌 백엔드 파워. 만렙, 99성급, 0제한의 카드 파워 환산
    public float GetPartyPowerPoint(int inPhase)
    {
		int	iCount = 0;
		float fTotalPower = 0f;
        if(inPhase > 4 || inPhase < 0)
            return fTotalPower;

		for(int i = 0; i < 5; i++)
		{
			if(SlotCards[i] != null)
			{
				fTotalPower += SlotCards[i].GetPowerPoint(inPhase);
				iCount++;
			}
		}
		if(iCount == 0)
			return fTotalPower;
		return fTotalPower / iCount;
    }

    public int GetAvatarCode()
    {
        DataShopItem d = DataShopItem.GetByID(DeckType);
		if(d != null){
            return d.GetUniqueID();
        }
		return DeckType;
    }

	/// <summary>
	/// 덱에 장착된 카드들이 모두 현재 장착하는 엘프 계열과 같은 계열로만 구성되어 있을 경우에만
	/// 계열 일치 효과를 발동할 수 있다.
	/// 
	/// 흠... racemask 어트리뷰트로 대체하려고 했으나 그러면
	/// 장착만 안한상태에서는 계열일치가 해당하지 않아도 발동이 보이고 실제 덱을 구성하고 나서
	/// 장착시에 계열일치가 해제되는 흐름을 가질 수 밖에 없어서 그 방향으로 수정함
	/// 
	/// </summary>
	public void RefreshRaceSymbol()
	{
		AvatarData avatarData = new AvatarData();			
		if (!RPGMCombatSystem.FindAvatarData(GetAvatarCode(), avatarData) ) return;

		bRaceSymbolOn = false;

		for(int i=0;i<8;i++)
		{
			if (SlotCards[i] != null) {

				//한 카드라도 계열이 일치하지 않으면 바로 리턴
				if ( !Global.IsDeckCaseRaceSymbol(avatarData.RaceType, SlotCards[i].GetRace()) ) {
					bRaceSymbolOn = false;
					return;
				} else {
					bRaceSymbolOn = true;
				}
			}
		}

	}

}
