/*
 * Drives the dungeon reward popup: it credits and shows the reward gold and item, lists the
 * player's deck cards, and lets the player pick a card to receive the item. Each card slot's GID
 * label holds the card's unique ID as text and serves as the shared key. The click handlers read
 * it back, compare it, and parse it to find the PlayerCard. SetDungeonReward must run before the
 * item and equip handlers because it resolves the child objects they use, and SendPktEquipItem
 * runs only through the confirm dialog's yes callback.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class RewardItem : MonoBehaviour {

	public GameObject RewardObj;

	public UILabel StringLabel1;
	public UILabel StringLabel2;
	public UILabel RewardGoldLabel;

	/// <summary>
	/// Kept from SetDungeonReward so that SetItemInfo can decide whether to show the gold row.
	/// </summary>
	private int RewardGold = 0;

	/// <summary>
	/// A value of -1 means there is no reward item, and SetItemInfo hides the item panel for it.
	/// </summary>
	private int RewardItemIndex = -1;

	private GameObject RewardItemObj;	
	private GameObject EquipCardObj;	
	private GameObject EquipItemObj;	

	public CardBackPanel ReadOnlyCardBackPanel;


	///////////////////////////////////////////////////////////////////////////////////////////////////////
	//	virtual function 
	///////////////////////////////////////////////////////////////////////////////////////////////////////

	void OnEnable() {
		// Marks the player as in the reward scene while this popup is enabled; OnDisablePopup
		// switches it back to the result scene.
		PlayerPawn.Instance.SetCurrentScene(ESCENE_STATUS.ESS_REWARD);
	}

	void OnDisablePopup() {
		PlayerPawn.Instance.SetCurrentScene(ESCENE_STATUS.ESS_RESULT);
	}

	// Use this for initialization
	void Start () {
		// Fills the deck card slots once, after the scene's objects exist.
		InitCardSlot_Red();
	}
	
	void Awake() {
	}

	// Update is called once per frame
	void Update () {
	
	}

	///////////////////////////////////////////////////////////////////////////////////////////////////////
	//	functions
	///////////////////////////////////////////////////////////////////////////////////////////////////////

	public void OnClick()
	{
		// Ends the battle state first, then leaves for ResultScene.
		BattleSimulator.Instance.SetBattleStatus(EBATTLE_STATUS.EBTLSTATUS_END);
		Application.LoadLevel("ResultScene");
	}	
	public void SetDungeonReward(int gold, int itemIndex, int itemParameter)
	{
		if(RewardObj != null)
		{
			// These paths are resolved under RewardObj. If RewardObj is null, the three fields
			// keep their earlier values, which start out null.
			RewardItemObj = RewardObj.transform.Find("Object/Reward").gameObject;		
			EquipCardObj = RewardObj.transform.Find("Object/MyCard/Card").gameObject;
			EquipItemObj = RewardObj.transform.Find("Object/MyCard/Item/Obj_Info").gameObject;
		}

		RewardItemIndex = itemIndex;
		RewardGold		= gold;

		// Gold is credited here, so each call to this method adds it again.
		PlayerPawn.Instance.AddGold(gold);

		// For example, a gold value of 150 shows "150 Gold".
		RewardGoldLabel.text = string.Format("{0} Gold", gold);

		SetItemInfo(RewardItemObj, itemIndex, itemParameter);
	}

	public long GetRewardItemIndex() {
		return RewardItemIndex;
	}

	/// <summary>
	/// Fills an item panel's three labels and sprite from ItemAbility using the item index and
	/// parameter, or hides the panel when itemIndex is -1. The gold row is always looked up under
	/// RewardItemObj, whichever obj is passed in.
	/// </summary>
	private void		SetItemInfo(GameObject obj, int itemIndex, int itemParameter)
	{
	
		UILabel nameLabel = obj.transform.Find("Label_item1").gameObject.GetComponent<UILabel>();
		UILabel abiLabel = obj.transform.Find("Label_item2").gameObject.GetComponent<UILabel>();
		UILabel skillLabel = obj.transform.Find("Label_item3").gameObject.GetComponent<UILabel>();
		UISprite sprite = obj.transform.Find("Sprite_item").gameObject.GetComponent<UISprite>();
		GameObject GoldObj = RewardItemObj.transform.Find("Label_Gold").gameObject;
		UILabel goldLabel = null;
		if(GoldObj)
		{
			goldLabel = GoldObj.GetComponent<UILabel>();
		}

		if(obj == null || itemIndex == -1)
		{
			obj.SetActive(false);
			return;
		}

		nameLabel.text = ItemAbility.GetItemName(itemIndex);
		abiLabel.text = ItemAbility.GetAbilityString(itemIndex, itemParameter);
		skillLabel.text = ItemAbility.GetSkillString(itemIndex, itemParameter);
		sprite.spriteName = ItemAbility.GetItemSpriteName(itemIndex);		


		// The gold row, its sprite and Label_item4 are shown only while RewardGold is above 0, and
		// hidden otherwise.
		if(RewardGold>0)
		{
			if(goldLabel != null)
			{
				NGUITools.SetActiveSelf(GoldObj.gameObject, true);
				NGUITools.SetActiveSelf(RewardItemObj.transform.Find("SlicedSprite (Gold)").gameObject, true);
				NGUITools.SetActiveSelf(RewardItemObj.transform.Find("Label_item4").gameObject, true);
				
				goldLabel.text = System.Convert.ToString(RewardGold);
			}
		}
		else
		{
			if(goldLabel != null)
			{
				NGUITools.SetActiveSelf(GoldObj.gameObject, false);
				NGUITools.SetActiveSelf(RewardItemObj.transform.Find("SlicedSprite (Gold)").gameObject, false);
				NGUITools.SetActiveSelf(RewardItemObj.transform.Find("Label_item4").gameObject, false);
			}
		}

		obj.SetActive(true);
	}

	/// <summary>
	/// Coroutine that writes the card's unique ID into the slot's GID label, then sets grade,
	/// attribute and level-up marker. It stops early if the GID label is missing.
	/// </summary>
	private IEnumerator SetCardSlot(GameObject obj, PlayerCard card)
	{
		UILabel uniqueID = obj.transform.Find("GID").gameObject.GetComponent<UILabel>();
		if(uniqueID == null)
		{
			Debug.Log("GID Obj is not found");
			yield break;
		}
		uniqueID.text = string.Format("{0}", card.GetUniqueID());

		SceneManager.SetLevelGradeOnCard(card.GetRarity(), card.GetLevel(), obj, true);
		SceneManager.SetAttributeIconOnCard(card, obj, true);

		// The level-up marker is shown only when the card has more than 0 skill points.
		if(card.GetSkillPoint() > 0)
		{
			NGUITools.SetActiveSelf(obj.transform.Find("CardBase/LevelUp").gameObject, true);
		}
		else
		{
			NGUITools.SetActiveSelf(obj.transform.Find("CardBase/LevelUp").gameObject, false);
		}

		if(EquipCardObj != null)
		{
			EquipCardObj.SetActive(true);
		}
		UISprite sprite = obj.transform.Find("CardBase/Image").gameObject.GetComponent<UISprite>();
		// Waits for the card atlas to finish loading before assigning it to the sprite.
		yield return StartCoroutine(UITextureManager.Instance.LoadCardAtlas(card.GetCode()));
		sprite.atlas 		= UITextureManager.Instance.GetCardAtlas(card.GetCode());
		
	}

	/// <summary>
	/// Clears the GID label to empty, which the equip handlers read as no card chosen, and hides
	/// both the equip card and its item panel.
	/// </summary>
	private void UnEquipCardSlot(GameObject obj, PlayerCard card)
	{
		UILabel uniqueID = obj.transform.Find("GID").gameObject.GetComponent<UILabel>();
		if(uniqueID == null)
		{
			Debug.Log("GID Obj is not found");
			return;
		}

		uniqueID.text = string.Empty;
		
		UISprite sprite = obj.transform.Find("CardBase/Image").gameObject.GetComponent<UISprite>();
		sprite.atlas = null;
		sprite.spriteName = string.Empty;
		
		SceneManager.SetLevelGradeOnCard(card.GetRarity(), card.GetLevel(), obj, false);

		NGUITools.SetActiveSelf(obj.transform.Find("CardBase/LevelUp").gameObject, false);		

		EquipCardObj.SetActive(false);
		EquipItemObj.SetActive(false);
	}

	/// <summary>
	/// Walks the 5 deck slots and fills the UI slots Card1 onward only for non-null cards, packing
	/// them together. For example, with cards only in deck slots 0 and 2, they appear as Card1 and
	/// Card2.
	/// </summary>
	private void InitCardSlot_Red()
	{
		if(RewardObj == null)
		{
			Debug.Log("RewardObj Is null");
			return;
		}

		stPlayerDeck stPlayerDeck = PlayerPawn.Instance.GetPlayDeck();

		int slotIdx = 0;
		for(int index = 0; index < 5; ++index)
		{
			PlayerCard card = stPlayerDeck.SlotCards[index];
			if(card == null)	continue;

			GameObject parObj = RewardObj.transform.Find(string.Format("Object/Main_card/Card{0}", (slotIdx+1))).gameObject;
			if(parObj == null)
			{
				Debug.Log("RedPlayerSlotObj is not found");
				continue;
			}
			// obj== Button_Card
			GameObject obj = parObj.transform.Find("Button_Card").gameObject;
			if(obj == null)
			{
				Debug.Log("RedCardObj is not found");
				continue;
			}

			StartCoroutine(SetCardSlot(obj, card));
			parObj.SetActive(true);
			slotIdx++;
		}

	}

	/// <summary>
	/// The slot handlers pass 1-based numbers that match the CardN object names.
	/// </summary>
	public void OnRedPlayerSlot1() {
		OnCardBack(1);
	}

	public void OnRedPlayerSlot2() {
		OnCardBack(2);
	}

	public void OnRedPlayerSlot3() {
		OnCardBack(3);
	}

	public void OnRedPlayerSlot4() {
		OnCardBack(4);
	}

	public void OnRedPlayerSlot5() {
		OnCardBack(5);
	}

	/// <summary>
	/// Reads the GID text written by SetCardSlot and parses it as a long; an empty label makes
	/// Convert.ToInt64 throw.
	/// </summary>
	private void OnCardBack(int slotIndex) {
		GameObject cardbtnObj = RewardObj.transform.Find(string.Format("Object/Main_card/Card{0}/Button_Card", slotIndex)).gameObject;
		UILabel uniqueID = cardbtnObj.transform.Find("GID").GetComponent<UILabel>();
		ReadOnlyCardBackPanel.OnEnabled(PlayerPawn.Instance.GetOwnedPlayerCardByGID(System.Convert.ToInt64(uniqueID.text)));
	}

	public void OnEquipCard1() {
		SetEquipCard(1);
	}

	public void OnEquipCard2() {
		SetEquipCard(2);
	}

	public void OnEquipCard3() {
		SetEquipCard(3);
	}

	public void OnEquipCard4() {
		SetEquipCard(4);
	}

	public void OnEquipCard5() {
		SetEquipCard(5);
	}

	/// <summary>
	/// Works as a toggle: choosing the card already shown in the equip slot clears it, and choosing
	/// any other card replaces it.
	/// </summary>
	public void SetEquipCard(int slotIndex) {
		if(EquipCardObj == null) {
			return;
		}

		GameObject cardbtnObj = RewardObj.transform.Find(string.Format("Object/Main_card/Card{0}/Button_Card", slotIndex)).gameObject;
		UILabel uniqueID = cardbtnObj.transform.Find("GID").GetComponent<UILabel>();
		UILabel equipGID = EquipCardObj.transform.Find("GID").gameObject.GetComponent<UILabel>();

		PlayerCard SelectCard = PlayerPawn.Instance.GetOwnedPlayerCardByGID(System.Convert.ToInt64(uniqueID.text));
		if(SelectCard == null) {
			Debug.Log("Select Card is not found : [GID]" + uniqueID.text);
			return;
		}

		// Compares the GID strings, not the card objects; equal text means the same card was
		// chosen again.
		if(string.Compare(equipGID.text, uniqueID.text) == 0) {
			UnEquipCardSlot(EquipCardObj, SelectCard);
		} else {

			// Shows the weapon item held in the card's current item slot.
			SetItemInfo(EquipItemObj,
			            SelectCard.GetWeaponItem(SelectCard.GetItemSlotNumber()).WeaponItem,
			            SelectCard.GetWeaponItem(SelectCard.GetItemSlotNumber()).WeaponRandomNumber);

			StartCoroutine(SetCardSlot(EquipCardObj, SelectCard));
		}
	}

	/// <summary>
	/// Refreshes the equip item panel for the card with this GID; an unknown GID leaves the panel
	/// unchanged.
	/// </summary>
	public void UpdateItemInfo(long gid) {
		PlayerCard SelectCard = PlayerPawn.Instance.GetOwnedPlayerCardByGID(gid);

		if(SelectCard != null) {
			SetItemInfo(EquipItemObj,
			            SelectCard.GetWeaponItem(SelectCard.GetItemSlotNumber()).WeaponItem,
			            SelectCard.GetWeaponItem(SelectCard.GetItemSlotNumber()).WeaponRandomNumber);

		}
	}

	/// <summary>
	/// An empty GID label means no card is in the equip slot, so nothing opens.
	/// </summary>
	public void OnEquipCardBack() {
		UILabel equipGID = EquipCardObj.transform.Find("GID").gameObject.GetComponent<UILabel>();

		if(!string.IsNullOrEmpty(equipGID.text)) {
			SceneManager.Instance.OnCardClick(PlayerPawn.Instance.GetOwnedPlayerCardByGID(System.Convert.ToInt64(equipGID.text)), true, false);
		}
	}


	public void OnEquipConfirmPopup() {

		UILabel equipGID = EquipCardObj.transform.Find("GID").gameObject.GetComponent<UILabel>();

		if(!string.IsNullOrEmpty(equipGID.text)) {

			//무장을 하시겠습니까?
			string Message = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_ITEM_EQUIP_OK");
			string Title = RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_ALERT");
			// SendPktEquipItem is passed as the yes callback, so the request is sent only after
			// the player confirms.
			PopupManager.Instance.PushPopupDialog(Message, Title, EP_CONFIM.EPC_YESNO, SendPktEquipItem, null, -250);
		} else {
			//무장하실 카드를 선택해주세요.
			string Message = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_ITEM_EQUIP_SELECT_CARD");
			string Title = RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_ALERT");
			PopupManager.Instance.PushPopupDialog(Message, Title, EP_CONFIM.EPC_OK, null, null, -250);
		}
	}

	/// <summary>
	/// Re-reads the GID label at confirmation time, so it uses whichever card is in the equip slot
	/// at that moment. It sends that card's current item slot number along with the GID.
	/// </summary>
	private void SendPktEquipItem() {
		long equipGID = System.Convert.ToInt64(EquipCardObj.transform.Find("GID").gameObject.GetComponent<UILabel>().text);
		Debug.Log("SendPktEquipItem() [GID] : " + equipGID);
		PlayerCard SelectCard = PlayerPawn.Instance.GetOwnedPlayerCardByGID(equipGID);

		if(SelectCard != null) {
			NetworkManager.RPGMInterface.SendEquipRewardItem(equipGID, SelectCard.GetItemSlotNumber());
		}
	}

}
