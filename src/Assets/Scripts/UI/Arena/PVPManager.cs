/*
 * Keeps one league player list for the whole game: Instance finds a PVPManager in the scene or
 * creates one, Awake keeps it across scene loads, and callers clear the list and add each user
 * before reading it.
 */
using UnityEngine;
using System.Collections.Generic;

public enum EAutoMatchingState
{
	None,
	Searching,
	MatchingComplete,
}

// 리그 순위표의 유저
public struct stPVP_Player
{
	public int GameId;
	public string NickName;
	public int Rating;
	public int win;
	public int lose;
}

// PvP 결과 보상 (OnPktUpdateBattleReward)
public struct stPVPReward
{
	public int LeagueType;
	public int LeagueFlag;
	public int Rating;
	public int Exp;
	public int Gold;
}

// 리그 유저 목록 (RankingScene)
public class PVPManager : MonoBehaviour
{
	private static PVPManager _instance;

	List<stPVP_Player> PlayerList = new List<stPVP_Player>();

	public static PVPManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(PVPManager)) as PVPManager;
				if (_instance == null)
				{
					_instance = new GameObject("PVPManager").AddComponent<PVPManager>();
				}
			}
			return _instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}

	public void ClearPlayerList()
	{
		PlayerList.Clear();
	}

	public void AddLeagueUser(stPVP_Player player)
	{
		// Users are appended in call order, and a repeated GameId is kept twice.
		PlayerList.Add(player);
	}

	public List<stPVP_Player> GetPlayerList()
	{
		// The list itself is returned, so a caller's changes show here.
		return PlayerList;
	}
}
