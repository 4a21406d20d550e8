using UnityEngine;
using System.Collections.Generic;

using PacketDef;

namespace PacketDef
{
	// The tab of the card upgrade panel.
	public enum UPGRADE_STATE
	{
		US_EXP = 0,		// exp up: cards and jokers fed to the card
		US_STAT,		// stat up with a stat joker
		US_SKILL,		// R-skill change with an attribute joker
		US_GRADE,		// grade upgrade with a grade joker
	}
}

// The card upgrade panel of the card back (tagged "UpGradeGroup"): its tabs choose what is done to the card shown on
// the card back (tagged "CardBackPanel") and keep the material chosen; the stat, skill and grade tabs open the joker
// list (RPGMSubMixCard), whose OK sends the upgrade with that material; the exp tab lists the player's other cards
// (ListItemBox) to feed to it and sends the exp up (OnExpUp).
[AddComponentMenu("RPGM/RPGMUpGradeItem")]
public class RPGMUpGradeItem : MonoBehaviour
{
	public RPGMSubMixCard SubMixCard;
	public Script_ListItemBox ListItemBox;

	private UPGRADE_STATE CurrentState = UPGRADE_STATE.US_EXP;
	private List<long> SelectItemList = new List<long>();

	public UPGRADE_STATE GetCurrentState()
	{
		return CurrentState;
	}

	public List<long> GetSelectItem()
	{
		return SelectItemList;
	}

	public void OnExpClick()
	{
		SetState(UPGRADE_STATE.US_EXP);
	}

	public void OnStatClick()
	{
		SetState(UPGRADE_STATE.US_STAT);
	}

	public void OnSkillClick()
	{
		SetState(UPGRADE_STATE.US_SKILL);
	}

	public void OnGradeClick()
	{
		SetState(UPGRADE_STATE.US_GRADE);
	}

	private PlayerCard GetCard()
	{
		GameObject obj = GameObject.FindWithTag("CardBackPanel");
		CardBackPanel cardBack = (obj != null) ? obj.GetComponent<CardBackPanel>() : null;
		return (cardBack != null) ? cardBack.GetCardData() : null;
	}

	private void SetState(UPGRADE_STATE state)
	{
		CurrentState = state;
		SelectItemList.Clear();

		if (SubMixCard == null)
			return;

		PlayerCard card = GetCard();
		ListItemBox.gameObject.SetActive(state == UPGRADE_STATE.US_EXP && card != null);
		SubMixCard.gameObject.SetActive(state != UPGRADE_STATE.US_EXP && card != null);
		if (card == null)
			return;
		if (state == UPGRADE_STATE.US_EXP)
		{
			ListItemBox.RemoveAllGridItem();
			ListItemBox.SetItemList(card.GetUniqueID());
		}
		else
		{
			SubMixCard.SetSubMixCard(card, state);
		}
	}

	// The list items under the panel report here (their ScriptObj). In the joker tabs the joker list hears of it too:
	// it keeps one joker and shows its OK button.
	public void OnSelectItem(long gid)
	{
		if (SelectItemList.IndexOf(gid) < 0)
			SelectItemList.Add(gid);
		if (IsJokerTab())
			SubMixCard.OnSelectItem(gid);
	}

	public void OnDeselectItem(long gid)
	{
		SelectItemList.Remove(gid);
		if (IsJokerTab())
			SubMixCard.OnDeselectItem(gid);
	}

	public void GetIsAddItem(GameObject obj)
	{
		if (IsJokerTab())
			SubMixCard.GetIsAddItem(obj);
		else
			obj.SendMessage("IsAddItem", true, SendMessageOptions.DontRequireReceiver);
	}

	private bool IsJokerTab()
	{
		return CurrentState != UPGRADE_STATE.US_EXP && SubMixCard != null;
	}

	// A card was deleted (sold, fed, traded): it can no longer be material.
	public void OnDeleteItem(long gid)
	{
		SelectItemList.Remove(gid);
	}

	// The card was upgraded: the material is used up and the tab shows the card as it is now.
	public void OnUpgradeEffect(ECARDEFFECT_TYPE type)
	{
		SetState(CurrentState);
	}

	// Exp up: the chosen cards and jokers are fed to the card; the answer (OnPktCardExpUp) comes back to OnExpClick.
	public void OnExpUp()
	{
		PlayerCard card = GetCard();
		if (CurrentState != UPGRADE_STATE.US_EXP || card == null || SelectItemList.Count == 0)
			return;

		List<long> victimCards = new List<long>();
		List<int> victimJokers = new List<int>();
		foreach (long gid in SelectItemList)
		{
			if (Global.GetJokerCardCode(gid) != string.Empty)
				victimJokers.Add((int)gid);
			else
				victimCards.Add(gid);
		}
		NetworkManager.RPGMInterface.SendPktCardExpUp(card.GetUniqueID(), victimCards, victimJokers);
	}
}
