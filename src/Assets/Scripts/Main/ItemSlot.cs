using System.Text;
using UnityEngine;
public class ItemSlot : MonoBehaviour
{
    public const int MAX_ITEM_SLOT = 3;
    /// <summary>
    /// Supplies the card data that every method here reads, so it must be assigned before any slot
    /// is clicked or redrawn.
    /// </summary>
    public CardBackPanel CardBack;

    

    /// <summary>
    /// Detail popup for the selected item; PressToWeaponItem fills its labels and sprite, and the
    /// other methods only hide it.
    /// </summary>
    public GameObject ItemInfoPopupObj;

    /// <summary>
    /// Slot index that was last clicked or equipped; -1 means none yet, so the first click always
    /// takes the equip branch.
    /// </summary>
    int SelectIndex = -1;

    // Use this for initialization
	void Start ()
    {
	
	}

	 void Update()
        {
            
        }

    void OnAcceptToChargeRune()
    {     
        PopupScene.Instance.ShowBuyPopupRune();
    }
	 
    /// <summary>
    /// The clicked object carries its slot index in integer parameter 0 of its UICommonParam,
    /// counted from zero.
    /// </summary>
    void OnItemSlotClick( GameObject obj )
    {
        // Only cards owned by the local player can change items; other cards ignore the click.
        PlayerCard targetCard = PlayerPawn.Instance.GetOwnedPlayerCardByGID(CardBack.GetCardData().GetUniqueID());
        if (targetCard == null)
        {
            return;
        }

        // Cards on the target team side are read-only here.
        if(CardBack.GetCardData().GetTeamSide() == (int)ETEAM_SIDE.ETEAMSIDE_TARGET )
        {
            return;
        }
		
		var num = obj.GetComponent<UICommonParam>().GetIntParam(0);
        if (num >= 3)
        {
            return;
        }

        ItemSlotData slotData = CardBack.GetCardData().GetWeaponItem( obj.GetComponent<UICommonParam>().GetIntParam(0) );	

        // An empty slot whose index exceeds the expansion count is locked. For example, with an
        // expansion count of 0, slot 0 is open and slots 1 and 2 are locked, which matches how
        // SetEquipItem draws them.
        if( slotData.WeaponItem == -1 &&  obj.GetComponent<UICommonParam>().GetIntParam(0) > CardBack.GetCardData().GetItemSlotExpansionCount() )
        {
            if (obj.GetComponent<UICommonParam>().GetIntParam(0) > CardBack.GetCardData().GetItemSlotExpansionCount())
            {

                // The shop id grows with the expansion count: 19 with no expansions, then 20 after
                // one. BuyItemSlot sends the same id, so the price shown and the item bought
                // agree.
                stShop_ItemData shopData = ShopManager.Instance.GetItemDataByShopId( 19 + CardBack.GetCardData().GetItemSlotExpansionCount() );

                string infoText = null;

                // No Money.
                if( shopData.ItemValue[0].Rune > PlayerPawn.Instance.MyRune )
                {
                    // When the rune price exceeds the player's runes, a yes answer opens the rune
                    // purchase popup instead of buying.
                    PopupManager.Instance.PushPopupDialogLocalized("STR_POPUP_MSG_RECHARGE_RUNE", "STR_POPUP_TITL_ALERT", (int)(PopupData.POPUP_TYPE.YES_NO), OnAcceptToChargeRune);
                }
                else
                {
					infoText = string.Format(RPGMLocalization.instance.Get((int)LOCALIZE_TYPE.OPTION, "STR_SHOP_ITEM_DESC_ITEMSLOTEXTEND"), shopData.ItemValue[0].Rune);
                    // The formatted text embeds the rune price, and a yes answer calls
                    // BuyItemSlot.
                    PopupManager.Instance.PushPopupDialogLocalized(infoText,"STR_POPUP_TITL_BUY", (int)(PopupData.POPUP_TYPE.YES_NO), BuyItemSlot);
                }
            }

            
            // Returning here leaves SelectIndex unchanged, so clicking a locked slot never counts
            // as a selection.
            ItemInfoPopupObj.SetActive(false);
            return;
        }

        

        // A second click on the selected slot toggles the detail popup and sends nothing to the
        // server.
        if (obj.GetComponent<UICommonParam>().GetIntParam(0) == SelectIndex)
        {
            if (slotData.WeaponItem != -1)
            {
                if (ItemInfoPopupObj.activeSelf)
                {
                    ItemInfoPopupObj.SetActive(false);
                }
                else
                {
                    PressToWeaponItem(slotData.WeaponItem, slotData.WeaponRandomNumber);
                }

            }
        }
        else
        {
            // A different slot sends an equip request, and the popup is then filled from the local
            // slot data of that slot.
            EquipItem(obj.GetComponent<UICommonParam>().GetIntParam(0));

            if (slotData.WeaponItem < 0)
            {
                ItemInfoPopupObj.SetActive(false);
            }
            else
            {
                PressToWeaponItem(slotData.WeaponItem, slotData.WeaponRandomNumber);
            }
        }

        // Recorded after both branches, so the next click on this slot toggles the popup.
        SelectIndex = obj.GetComponent<UICommonParam>().GetIntParam(0);
    }

    void PressToWeaponItem(int index, int randomIndex)
    {
        if (CardBack.GetCardData() == null)
        {
            return;
        }

        // Labels are filled while the popup is hidden and shown at the end; the early return above
        // leaves the popup as it was.
        ItemInfoPopupObj.SetActive(false);

        UILabel labelItem = ItemInfoPopupObj.transform.Find("Label_item1").gameObject.GetComponent<UILabel>();
        labelItem.text = ItemAbility.GetItemName(index);

        labelItem = ItemInfoPopupObj.transform.Find("Label_item2").gameObject.GetComponent<UILabel>();
        labelItem.text = ItemAbility.GetAbilityString(index, randomIndex);

        labelItem = ItemInfoPopupObj.transform.Find("Label_item3").gameObject.GetComponent<UILabel>();
        labelItem.text = ItemAbility.GetSkillString(index, randomIndex);

        GameObject obj = ItemInfoPopupObj.transform.Find("Sprite_item").gameObject;
        // An index of -1 hides only the item image; the three labels are still set from that
        // index.
        if (index == -1)
        {
            obj.SetActive(false);
        }
        else
        {
            UISprite imageItem = obj.GetComponent<UISprite>();
            imageItem.spriteName = ItemAbility.GetItemSpriteName(index);
            obj.SetActive(true);
        }

        ItemInfoPopupObj.SetActive(true);
    }

    public void ReleaseToWeaponItem()
    {   
        ItemInfoPopupObj.SetActive(false);
    }

    void BuyItemSlot()
    {
        // An expansion count of MAX_ITEM_SLOT - 1, which is 2, means all three slots are open, so
        // no purchase is sent.
        if (CardBack.GetCardData().GetItemSlotExpansionCount() == (ItemSlot.MAX_ITEM_SLOT - 1))
        {
            return;
        }

        NetworkManager.RPGMInterface.SendPktBuyCardItemSlot(CardBack.GetCardData().GetUniqueID(), 19 + CardBack.GetCardData().GetItemSlotExpansionCount() );

    }

    void EquipItem( int index)
    {
        NetworkManager.RPGMInterface.SendPktChangeEquipItem(CardBack.GetCardData().GetUniqueID(), index);
    }
    /// <summary>
    /// Redraws all slots from the card data. Child names are numbered from 1 (Obj_ItemSlot1 to 3),
    /// while data indexes start at 0.
    /// </summary>
    public void SetEquipItem()
    {
        for (int count = 0; count < MAX_ITEM_SLOT; ++count)
        {
            GameObject sprite = gameObject.transform.Find(string.Format("Obj_ItemSlot{0}/Sprite_WeaponItem", count+1)).gameObject;
            GameObject select = gameObject.transform.Find(string.Format("Obj_ItemSlot{0}/OnSelect", count + 1)).gameObject;
            GameObject label = gameObject.transform.Find(string.Format("Obj_ItemSlot{0}/Label_ItemSlot", count + 1)).gameObject;

            ItemSlotData slotData = CardBack.GetCardData().GetWeaponItem(count);

            if (count == CardBack.GetCardData().GetItemSlotNumber())
            {
                select.SetActive(true);
            }
            else
            {
                select.SetActive(false);
            }

            // An empty slot shows plain text when unlocked (index at most the expansion count), or
            // the closed sprite and expand text when locked. With an expansion count of 1, slots 0
            // and 1 are open and slot 2 is locked.
            if (slotData.WeaponItem == -1)
            {
                if (count <= CardBack.GetCardData().GetItemSlotExpansionCount())
                {
                    sprite.SetActive(false);
                    label.GetComponent<UILabel>().text = RPGMLocalization.instance.Get((int)LOCALIZE_TYPE.OPTION, "STR_TEXT_ITMESLOT");
                    label.SetActive(true);
                }
                else
                {
                    UISprite imageItem = sprite.GetComponent<UISprite>();
                    imageItem.spriteName = "ItemClosed";
                    sprite.SetActive(true);
					label.GetComponent<UILabel>().text = RPGMLocalization.instance.Get((int)LOCALIZE_TYPE.OPTION, "STR_TEXT_ITMESLOT_EXPAND");
					label.SetActive(true);
                }
               
            }
            else
            {
				UISprite imageItem = sprite.GetComponent<UISprite>();
				imageItem.spriteName = ItemAbility.GetItemSpriteName(slotData.WeaponItem);
				sprite.SetActive(true);
				label.SetActive(false);
            }
        }

        // After drawing, the item in the card's current slot is passed to UseWeaponItem before
        // CalcMaxHealth runs, so the health calculation follows the item change.
        CardBack.GetCardData().UseWeaponItem(CardBack.GetCardData().GetWeaponItem(CardBack.GetCardData().GetItemSlotNumber()).WeaponItem);
        CardBack.GetCardData().CalcMaxHealth();

        // Syncs the click state with the server-side slot, so clicking the equipped slot toggles
        // its popup instead of sending another equip request.
        SelectIndex = CardBack.GetCardData().GetItemSlotNumber();
    }
}
