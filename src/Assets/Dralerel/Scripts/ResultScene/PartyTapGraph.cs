using UnityEngine;
using System.Collections.Generic;

// The skill-casting bars of the result screen's player tab (one card) and party tab (the whole team): for each phase
// (Obj_Phase1..5) and casting type (normal, counter, help, extra) the bar FilledSprite_<type> shows the count of the
// battle record (BattleRecorder) against a scale of 15 casts a card, and Label_<type> the count. DrowGraph sets them,
// Update (each frame of the result screen) grows the bars to their value within a second.
public static class PartyTapGraph
{
	private const int MAX_CASTING_PER_CARD = 15;
	private const float DROW_SECONDS = 1.0f;
	private static readonly string[] BarNames = { "1_Normal", "2_Counter", "3_Help", "4_Extra" };

	private static List<UIFilledSprite> Bars = new List<UIFilledSprite>();
	private static List<float> BarValues = new List<float>();
	private static float DrowTime = 0.0f;

	// playerIndex: the card's place among the team's cards shown (summons left out); -1 = the whole team.
	public static void DrowGraph(GameObject progressObj, ETEAM_SIDE team, int playerIndex)
	{
		Bars.Clear();
		BarValues.Clear();
		DrowTime = 0.0f;
		progressObj.SetActive(true);

		List<PlayerCard> players = GetPlayers(team);
		if (playerIndex >= 0)
		{
			if (playerIndex >= players.Count)
				return;
			players = new List<PlayerCard> { players[playerIndex] };
		}
		float max = MAX_CASTING_PER_CARD * Mathf.Max(1, players.Count);

		for (int phase = 0; phase < 5; ++phase)
		{
			Transform phaseObj = progressObj.transform.Find("Obj_Phase" + (phase + 1));
			for (int type = 0; type < BarNames.Length; ++type)
			{
				int count = 0;
				foreach (PlayerCard player in players)
				{
					count += BattleRecorder.Instance.GetPlayerHPOccupation(player).GetSkillCastingInfo((ESKILLCASTING_TYPE)type, phase + 1);
				}

				UIFilledSprite bar = phaseObj.Find("FilledSprite_" + BarNames[type]).GetComponent<UIFilledSprite>();
				bar.fillAmount = 0.0f;
				Bars.Add(bar);
				BarValues.Add(Mathf.Clamp01(count / max));
				phaseObj.Find("Label_" + BarNames[type]).GetComponent<UILabel>().text = string.Format("{0}", count);
			}
		}
	}

	public static void Update()
	{
		if (Bars.Count == 0)
			return;

		DrowTime += Time.deltaTime;
		float rate = Mathf.Clamp01(DrowTime / DROW_SECONDS);
		for (int i = 0; i < Bars.Count; ++i)
		{
			if (Bars[i] != null)
				Bars[i].fillAmount = BarValues[i] * rate;
		}
		if (rate >= 1.0f)
		{
			Bars.Clear();
			BarValues.Clear();
		}
	}

	// The team's cards in slot order, as the result screen lists them.
	private static List<PlayerCard> GetPlayers(ETEAM_SIDE team)
	{
		List<PlayerCard> players = new List<PlayerCard>();
		Avatar avatar = BattleSimulator.Instance.GetAvatar(team);
		if (avatar == null)
			return players;

		for (int i = 0; i < 5; ++i)
		{
			PlayerCard card = avatar.GetPlayerCard(i);
			if (card != null && card.GetCategory() != 91)
				players.Add(card);
		}
		return players;
	}
}
