/*
 * Sends requests for card item slots, equipped items, card trades and in-app purchases, and
 * applies the replies. Each Send method passes the stored AccessToken to RPGMServer.Sender. Each
 * On method takes the reply's values, updates PlayerPawn's cards and currency, and then refreshes
 * the card views on screen. ReadOnlyBack is refreshed only in the reward and shop scenes. CardBack
 * is refreshed in other scenes, and after a slot purchase in any scene. The two slot handlers
 * return false when the card they name is not owned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class RPGMNetworkInterface : BaseNetworkInterface
{
    public bool OnPktRefreshEnableCardLevel11(List<Int64> ExpiredGids)
    {
        // Only logs the notice and reports success.
        Debug.Log("OnPktRefreshEnableCardLevel11");
        return true;
    }

    public void SendPktBuyCardItemSlot(Int64 nCardId, int nIndex)
    {
        if (RPGMServer.Sender.SendPktBuyCardItemSlot(this.AccessToken, nCardId, nIndex))
        {
            NetLog("SendPktBuyCardItemSlot()");
        }
    }

    public bool OnPktBuyCardItemSlot(int nRune, long nCardId, int nIndex, int nItemSlotExpansionCount)
    {
        // The rune cost is removed by adding its negative before the card lookup, so the runes are
        // deducted even when the card is missing and false is returned.
        PlayerPawn.Instance.AddRune(-nRune);
        SceneManager.Instance.RefreshGameUserInfo();

        PlayerCard playerCard = PlayerPawn.Instance.GetOwnedPlayerCardByGID(nCardId);
        if (playerCard != null)
        {
            playerCard.SetItemSlotExpansionCount(nItemSlotExpansionCount);

            // The read-only card view is refreshed only in the reward and shop scenes, while the
            // card view below is refreshed in any scene where it exists.
            if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_REWARD || PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_SHOP)
            {
                if (SceneManager.Instance.ReadOnlyBack)
                {
                    SceneManager.Instance.ReadOnlyBack.ItemSlotObj.GetComponent<ItemSlot>().SetEquipItem();
                }
            }

            if (SceneManager.Instance.CardBack)
            {
                SceneManager.Instance.CardBack.ItemSlotObj.GetComponent<ItemSlot>().SetEquipItem();
            }

            return true;
        }

        return false;
    }

    public void SendPktChangeEquipItem(Int64 nCardId, int nIndex)
    {
        if (RPGMServer.Sender.SendPktChangeEquipItem(this.AccessToken, nCardId, nIndex))
        {
            NetLog("SendPktChangeEquipItem()");
        }
    }

    public bool OnPktChangeEquipItem(long nCardId, int nItemSlotNumber)
    {
        PlayerCard playerCard = PlayerPawn.Instance.GetOwnedPlayerCardByGID(nCardId);

        if (playerCard != null)
        {
            playerCard.SetItemSlotNumber(nItemSlotNumber);

            // In the reward or shop scene the read-only view is redrawn, along with the reward
            // item of an open result scene. Any other scene redraws the card view instead.
            if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_REWARD || PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_SHOP)
            {
                if (SceneManager.Instance.ReadOnlyBack)
                {
                    SceneManager.Instance.ReadOnlyBack.ItemSlotObj.GetComponent<ItemSlot>().SetEquipItem();
                    SceneManager.Instance.ReadOnlyBack.SetStat();
                    SceneManager.Instance.ReadOnlyBack.SetStatus();
                    SceneManager.Instance.ReadOnlyBack.SetSkillPopup(SceneManager.Instance.ReadOnlyBack.GetSelectSkillIndex());

                    if (SceneManager.Instance.resultScene)
                    {
                        RewardItem reward = SceneManager.Instance.resultScene.RewardObj.GetComponent("RewardItem") as RewardItem;
                        reward.UpdateItemInfo(nCardId);
                    }
                }
            }
            else
            {
                if (SceneManager.Instance.CardBack)
                {
                    SceneManager.Instance.CardBack.ItemSlotObj.GetComponent<ItemSlot>().SetEquipItem();
                    SceneManager.Instance.CardBack.SetStat();
                    SceneManager.Instance.CardBack.SetStatus();
                    SceneManager.Instance.CardBack.SetSkillPopup(SceneManager.Instance.CardBack.GetSelectSkillIndex());
                }
            }

            return true;
        }

        return false;
    }

    public void SendPktCardTradeSystem()
    {
        List<long> CardIds = PlayerPawn.Instance.GetCardTradeList();
        // An empty trade list sends nothing, so no reply will arrive.
        if (CardIds.Count == 0)
        {
            return;
        }

        if (RPGMServer.Sender.SendPktCardTradeSystem(this.AccessToken, CardIds))
        {
        }
    }

    public bool OnPktCardTradeSystem(Protocol.CardPackBrief Created, List<long> DeleteCards)
    {
        // The created pack is added first. Then every traded card is removed from the owned items
        // and from any deck, and only after that is the deck saved and the views refreshed.
        PlayerPawn.Instance.AddCardPack(Created.nShopId, Created.nCount);
        for (int i = 0; i < DeleteCards.Count; i++)
        {
            Global.DeleteItem(DeckEditScene.EDeckEditorItemType.Card, DeleteCards[i]);
            PlayerPawn.Instance.RemoveCardonDeck(DeleteCards[i]);
        }

        Global.OnSaveDeck();
        SceneManager.Instance.DeckScene.RefreshGridItem();
        SceneManager.Instance.RefreshGameUserInfo();
        PlayerPawn.Instance.UpdateOwnedSpecialCard();

        // The trade UI is reset only if it is open: the price label goes back to 0 of 6, the
        // pending trade list is emptied, and the result popup shows the sprite of the created
        // pack's shop item.
        if (SceneManager.Instance.GetSceneInstance().CardTradeObj.activeSelf)
        {
            UILabel sellCountLabel = GameObject.FindWithTag("TotalCardSellPrice").GetComponent("UILabel") as UILabel;
            sellCountLabel.text = string.Format("0 / {0}", 6);
            PlayerPawn.Instance.RemoveAllCardTrade();

            GameObject sceneObj = SceneManager.Instance.GetSceneInstance().CardTradeObj;
            GameObject popup = sceneObj.transform.Find("BlackPanel/Obj_TradePopUp").gameObject;
            UISprite item = popup.transform.Find("Dialog/Unique/Sprite (Battle_RedCard1)").GetComponent<UISprite>();
            stShop_ItemData shopItem = ShopManager.Instance.GetCardDataByShopId((int)Created.nShopId);
            item.atlas = UITextureManager.Instance.GetShopItemAtlas(shopItem.SpriteName);
            item.spriteName = shopItem.SpriteName;
            UILabel resultLabel = popup.transform.Find("Dialog/Label_Message").GetComponent<UILabel>();
            popup.SetActive(true);
        }

        return true;
    }

    public void SendPktPurchaseInAppProduct(string orderId)
    {
        // The three purchase requests are forwarded without checking or logging the send result.
        RPGMServer.Sender.SendPktPurchaseInAppProduct(this.AccessToken, orderId);
    }

    public void SendPktConsumeInAppProduct(string orderId, string productId, string purchaseToken)
    {
        RPGMServer.Sender.SendPktConsumeInAppProduct(this.AccessToken, orderId, productId, purchaseToken);
    }

    public void SendPktPaymentTransactionComplete(string transactionId, string receiptData)
    {
        RPGMServer.Sender.SendPktPaymentTransactionComplete(this.AccessToken, transactionId, receiptData);
    }
}
