using UnityEngine;
using System;
using System.Collections.Generic;

using NetworkCore;
using Protocol;
#if UNITY_ANDROID
#endif
// object 오류
#pragma warning disable 618
public partial class RPGMNetworkInterface : BaseNetworkInterface
{
    public bool OnPktOpenCardPack(int nShopId, List<CardBrief> Cards, List<JokerBrief> Jokers, int nCardPackType, int nCardPackCount)
    {
        PostReceivePacket();
        PlayerPawn.Instance.AddCardPack(nCardPackType, -1);

        OnPktBuyCardPack(nShopId, 0, 0, Cards);
        List<PlayerCard> MixCardList = new List<PlayerCard>();
        for (int i = 0; i < Jokers.Count; i++)
        {
            if (Jokers[i].nCount == 0)
            {
                continue;
            }
            PlayerPawn.Instance.AddJokerCard(Jokers[i].nType, Jokers[i].nCount);
            PlayerPawn.Instance.CreateSpecialCard(Global.GetJokerCardCode(Jokers[i].nType), Jokers[i].nType);
        }
        for (int i = 0; i < Jokers.Count; i++)
        {
            PlayerCard cardMix = CardManager.Instance.CreateNewSubMixCard(Global.GetJokerCardCode(Jokers[i].nType), Jokers[i].nType);
            if (cardMix != null)
            {
                MixCardList.Add(cardMix);
            }
        }

        if (MixCardList.Count == 1)
        {
            PopupScene.Instance.SetCardConfirmPopup(MixCardList[0], nShopId);
        }
        else if (MixCardList.Count > 1)
        {
            PopupScene.Instance.SetCardConfirmPopup(MixCardList, nShopId);
        }
        if (null != SceneManager.Instance.DeckScene)
        {
            for (int i = 0; i < Cards.Count; i++)
            {
                PlayerCard pc = PlayerPawn.Instance.GetOwnedPlayerCardByGID(Cards[i].nGid);
                if (pc != null)
                {
                    SceneManager.Instance.DeckScene.SetCardInGrid(pc, PlayerPawn.Instance.GetNormalCardCount() - 1);
                }
            }
        }
        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_DECKEDIT)
        {
            PlayerPawn.Instance.SortCardList();
        }

        return true;
    }

    public void SendPktBuyItem(int shopId, string orderId = "")
    {
        if (RPGMServer.Sender.SendPktBuyItem(AccessToken, shopId, orderId))
        {
            PostSendPacket(true);

            SceneManager.Instance.OnLoadingPopup();

            if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_SHOP
                && null != SceneManager.Instance.ShopScene)
            {
                SceneManager.Instance.ShopScene.SetBuyButtonEnable(false);
            }
        }
    }
    public bool OnPktBuyItem(int nShopId, int nRune)
    {
        PostReceivePacket();
        SceneManager.Instance.OffLoadingPopup();
        NetLog(string.Format("OnPktBuyItem nShopId:{0} rune:{1}", nShopId, nRune));

        bool needOwnedSpecialCardUpdate = false;
        bool needToRefreshGameUserInfo = false;
        HandleBuyItemInternal(nShopId, ref needOwnedSpecialCardUpdate, ref needToRefreshGameUserInfo);
        
        DataShopItem data = DataShopItem.GetByID(nShopId);
        uint Type = data.GetItemType();
        int Value = data.GetValue();
        if(Type == 1002u || Type == 1003u){
            if(PopupScene.Instance != null){
                PopupScene.Instance.SetTickPopup(nShopId, Value);
            }
        }
        
        if (nRune != 0)
        {
            PlayerPawn.Instance.AddRune(-nRune);
            needToRefreshGameUserInfo = true;
        }
        
        if (needOwnedSpecialCardUpdate)
        {
            PlayerPawn.Instance.UpdateOwnedSpecialCard();
        }
        
        if (needToRefreshGameUserInfo)
        {
            SceneManager.Instance.RefreshGameUserInfo();
        }

        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_SHOP
            && null != SceneManager.Instance.ShopScene)
        {
            SceneManager.Instance.ShopScene.SetBuyButtonEnable(true);
        }
        
        stShop_ItemData shopData = ShopManager.Instance.GetItemDataByShopId(nShopId);
        int itemType = shopData.Type;
        if (itemType != 8000 &&  itemType != 9000)
        {
            SendPktGetShopBuyBriefs();
        }
        return true;
    }

    static void HandleBuyItemInternal(int nShopId, ref bool needToUpdateOwnedSpecialCard, ref bool needToRefreshGameUserInfo)
    {
        DataShopItem data = DataShopItem.GetByID(nShopId);
        uint itemType = data.GetItemType();
        int value = data.GetValue();
        if (itemType == 2001u)
        {
            PlayerPawn.Instance.MyTimeX2ExpiryDate += value * 86400 - 1;
            if (SceneManager.Instance.BasicBackScene != null)
            {
                SceneManager.Instance.BasicBackScene.UpdateTimeX2(PlayerPawn.Instance.MyTimeX2ExpiryDate);
            }
        }
        else if (itemType == 2002u)
        {
            PlayerPawn.Instance.MyGoldX2ExpiryDate += value * 86400 - 1;
            if (SceneManager.Instance.BasicBackScene != null)
            {
                SceneManager.Instance.BasicBackScene.UpdateGoldX2(PlayerPawn.Instance.MyGoldX2ExpiryDate);
            }
        }
        else if (itemType == 2003u)
        {
            PlayerPawn.Instance.MyExpX2ExpiryDate += value * 86400 - 1;
            if (SceneManager.Instance.BasicBackScene != null)
            {
                SceneManager.Instance.BasicBackScene.UpdateExpX2(PlayerPawn.Instance.MyExpX2ExpiryDate);
            }
        }
        else if (itemType == 2004u)
        {
            PlayerPawn.Instance.MyTimeX2ExpiryDate += value * 86400 - 1;
            PlayerPawn.Instance.MyGoldX2ExpiryDate += value * 86400 - 1;
            PlayerPawn.Instance.MyExpX2ExpiryDate += value * 86400 - 1;
            if (SceneManager.Instance.BasicBackScene != null)
            {
                SceneManager.Instance.BasicBackScene.UpdateTimeX2(PlayerPawn.Instance.MyTimeX2ExpiryDate);
                SceneManager.Instance.BasicBackScene.UpdateGoldX2(PlayerPawn.Instance.MyGoldX2ExpiryDate);
                SceneManager.Instance.BasicBackScene.UpdateExpX2(PlayerPawn.Instance.MyExpX2ExpiryDate);
            }
        }
        else if (itemType == 9000u)
        {
            PlayerPawn.Instance.AddRune(value);
            if (!PlayerPawn.bFirstPurchase)
            {
                PlayerPawn.bFirstPurchase = true;
                GameOption.SaveConfigFile();
            }
            needToRefreshGameUserInfo = true;
        }
        else if (itemType == 8000u)
        {
            PlayerPawn.Instance.AddGold(value);
            needToRefreshGameUserInfo = true;
        }
        else if (itemType == 1002u || itemType == 1003u)
        {
            if (itemType == 1002u)
            {
                PlayerPawn.Instance.MyNormalTicketCount += value;
            }
            else if (itemType == 1003u)
            {
                PlayerPawn.Instance.MyPremiumTicketCount += value;
            }
            needToUpdateOwnedSpecialCard = true;
            needToRefreshGameUserInfo = true;
        }
    }

    void OnPktError_BuyItem(short nErrorCode)
    {
        ClearNetworkNotice();
        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_SHOP
            && null != SceneManager.Instance.ShopScene)
        {
            SceneManager.Instance.ShopScene.SetBuyButtonEnable(true);
            string msg = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_BUY_FAIL");
            PopupManager.Instance.PushPopupDialog(msg, Global.GetPopupTitle("STR_POPUP_TITL_ERROR"), 2);
        }
        else
        {
            NetLogError("상점이 아닌데 구입 오류가 발생.");
        }
    }

    public void SendPktBuyDeckCase(int shopId)
    {
        if (RPGMServer.Sender.SendPktBuyDeckCase(AccessToken, (int)shopId))
        {
            PostSendPacket(true);

            NetLog("SendPktBuyDeckCase : [ShopID]" + shopId);
            SceneManager.Instance.OnLoadingPopup();
        }
    }

    public bool OnPktBuyDeckCase(CardDeckBrief CardDeck, int nRune)
    {
        PostReceivePacket();
        SceneManager.Instance.OffLoadingPopup();
        NetLog(string.Format("OnPktBuyDeckCase id:{0} type:{1} rune:{2}", CardDeck.nDeckId, CardDeck.nDeckType, nRune));
        PlayerPawn.Instance.AddRune(-nRune);

        SceneManager.Instance.RefreshGameUserInfo();

        HandleBuyDeckCaseInternal(CardDeck.nDeckId, CardDeck.nDeckType, CardDeck.nDisposition, CardDeck.szDeckName);
        
        SendPktGetShopBuyBriefs();

        return true;
    }
    void HandleBuyDeckCaseInternal(int deckId, int shopId, int disposition, string deckName)
    {
        if (string.IsNullOrEmpty(deckName))
        {
            deckName = "DECK" + deckId.ToString();
        }

        PlayerPawn.Instance.AddPlayerDeck(deckId, shopId, disposition, deckName);
        SceneManager.Instance.ShopScene.SetItemList();
    }
    public void SendPktBuyPackage(int shopId, string orderId)
    {
        if (RPGMServer.Sender.SendPktBuyPackage(AccessToken, shopId, orderId))
        {
            PostSendPacket(true);
            SceneManager.Instance.OnLoadingPopup();

            if (null != SceneManager.Instance.ShopScene)
            {
                SceneManager.Instance.ShopScene.SetBuyButtonEnable(false);
            }
        }
    }
    public bool OnPktBuyPackage(int nShopId, List<PackageBrief> Briefs)
    {
        PostReceivePacket();
        SceneManager.Instance.OffLoadingPopup();
        NetLog(string.Format("OnPktBuyPackage nShopId:{0}", nShopId));
        return HandleBuyPackageInternal(nShopId, 0, Briefs);
    }
    bool HandleBuyPackageInternal(int nShopId, int nRune, List<PackageBrief> Briefs)
    {
        SceneManager.Instance.RefreshGameUserInfo();
        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_SHOP
            && null != SceneManager.Instance.ShopScene)
        {
            SceneManager.Instance.ShopScene.SetBuyButtonEnable(true);
        }

        bool needOwnedSpecialCardUpdate = false;
        bool needToRefreshGameUserInfo = false;
        for (int i = 0; i < Briefs.Count; ++i)
        {
            PackageBrief Brief = Briefs[i];
            if (Brief.nType == 7000 || Brief.nType == 7777)
            {
                PlayerPawn.Instance.AddCardPack(Brief.nShopId, Brief.nValue);
                needOwnedSpecialCardUpdate = true;
            }
            else if (Brief.nType == 6000)
            {
                stShop_ItemData shopData = ShopManager.Instance.GetItemDataByShopId(Brief.nShopId);
                HandleBuyDeckCaseInternal((int)Brief.nData, Brief.nShopId, shopData.ItemValue[0].Day, "Deck");
            }
            else
            {
                HandleBuyItemInternal(Brief.nShopId, ref needOwnedSpecialCardUpdate, ref needToRefreshGameUserInfo);
            }
        }
        
        if (nRune != 0)
        {
            PlayerPawn.Instance.AddRune(-nRune);
            needToRefreshGameUserInfo = true;
        }

        if (needOwnedSpecialCardUpdate)
        {
            PlayerPawn.Instance.UpdateOwnedSpecialCard();
        }
        if (needToRefreshGameUserInfo)
        {
            SceneManager.Instance.RefreshGameUserInfo();
        }

        stShop_ItemData ShopItemData = ShopManager.Instance.GetItemDataByShopId(nShopId);
        PopupScene.Instance.ShowBuyPackageResultPopup(ShopItemData.ItemInfoResult, nShopId);
        SendPktGetShopBuyBriefs();
        
        return true;
    }
    public void SendPktBuyPackageRune(int shopId)
    {
        if (RPGMServer.Sender.SendPktBuyPackageRune(AccessToken, shopId))
        {
            PostSendPacket(true);
            SceneManager.Instance.OnLoadingPopup();

            if (null != SceneManager.Instance.ShopScene)
            {
                SceneManager.Instance.ShopScene.SetBuyButtonEnable(false);
            }
        }
    }
    public bool OnPktBuyPackageRune(int nShopId, int nRune, List<PackageBrief> Briefs)
    {
        PostReceivePacket();
        SceneManager.Instance.OffLoadingPopup();
        NetLog(string.Format("OnPktBuyPackageRune nShopId:{0}", nShopId));
        return HandleBuyPackageInternal(nShopId, nRune, Briefs);
    }

    void OnPktError_BuyPackage(short nErrorCode)
    {
        ClearNetworkNotice();
        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_SHOP
            && null != SceneManager.Instance.ShopScene)
        {
            SceneManager.Instance.ShopScene.SetBuyButtonEnable(true);
            string msg = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_BUY_FAIL");
            PopupManager.Instance.PushPopupDialog(msg, Global.GetPopupTitle("STR_POPUP_TITL_ERROR"), 2);
        }
        else
        {
            NetLogError("상점이 아닌데 구입 오류가 발생.");
        }
    }

    public void SendPktGetShopBuyBriefs()
    {
        if (RPGMServer.Sender.SendPktGetShopBuyBriefs(AccessToken))
        {
            PostSendPacket(true);
            SceneManager.Instance.OnLoadingPopup();
        }
    }

    public bool OnPktGetShopBuyBriefs(List<ShopBuyBrief> itemBriefs, List<ShopBuyBrief> cardBriefs)
    {
        PostReceivePacket();

        // global reset
        PlayerPawn.Instance.ResetPurchaseCount();

        // item
        for (int i = 0; i < itemBriefs.Count; i++)
        {
            ShopBuyBrief brief = itemBriefs[i];
            PlayerPawn.Instance.SetItemPurchaseCount(brief.nShopId, brief.nCount);
        }

        // card
        for (int i = 0; i < cardBriefs.Count; i++)
        {
            ShopBuyBrief brief = cardBriefs[i];
            PlayerPawn.Instance.SetCardPurchaseCount(brief.nShopId, brief.nCount);
        }

        // refresh recommended
        PlayerPawn.Instance.UpdateRecommendedItem();

        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_SHOP &&  null != SceneManager.Instance.ShopScene)
        {
            SceneManager.Instance.ShopScene.SetItemList();
            SceneManager.Instance.ShopScene.CheckAndUpdateSelectedItemToRecommended();
        }
        
        SceneManager.Instance.OffLoadingPopup();
        NetLog("OnPktBuyPackage");
        return true;
    }
    
    
    public void SendExtendInventory()
    {
        NetLog("SendExtendInventory()");
        RPGMServer.Sender.SendPktExtendInventory(AccessToken);
    }

    public bool OnPktExtendInventory(int nRune, int nInventoryMax)
    {
        NetLog(string.Format("OnPktExtendInventory rune:{0}, inven max:{1}", nRune, nInventoryMax));
        PlayerPawn.Instance.AddRune(-nRune);
        PlayerPawn.Instance.SetInventoryMax(nInventoryMax);

        SceneManager.Instance.RefreshGameUserInfo();
        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_DECKEDIT && null != SceneManager.Instance.DeckScene)
        {
            SceneManager.Instance.DeckScene.RefreshSellCardButton();
        }
        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_SHOP && null != SceneManager.Instance.ShopScene)
        {
            SceneManager.Instance.ShopScene.GetComponent<ShopScene>().OnBuyItem();
        }

        return true;
    }

    void OnPktError_ExtendInventory(short nErrorCode)
    {
        string msg = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_EXTEND_FAIL");
        PopupManager.Instance.PushPopupDialog(msg, Global.GetPopupTitle("STR_POPUP_TITL_ERROR"), 2);
    }
    
    public void SendSellCard()
    {
        List<long> sellCardList = PlayerPawn.Instance.GetSellCardList();
        if (sellCardList.Count == 0) return;
        RPGMServer.Sender.SendPktSellCard(AccessToken, sellCardList);
    }
    public bool OnPktSellCard(int nGold, List<long> CardIds)
    {
        NetLog(string.Format("OnPktSellCard gold:{0} cards:{1}", nGold, CardIds.Count));

        string str0 = string.Format(RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_CARD_SELL_SUCCESS"), nGold);
        string str1 = RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_ALERT");

        PopupManager.Instance.PushPopupDialog(str0, str1, 2);

        for (int i = 0; i < CardIds.Count; i++)
        {
            Global.DeleteItem(DeckEditScene.EDeckEditorItemType.Card, CardIds[i]);
            PlayerPawn.Instance.RemoveCardonDeck(CardIds[i]);
        }

        Global.OnSaveDeck();

        PlayerPawn.Instance.AddGold(nGold);

        SceneManager.Instance.DeckScene.RefreshGridItem();
        SceneManager.Instance.RefreshGameUserInfo();
        SceneManager.Instance.DeckScene.RefreshSellCardButton();

        return true;
    }

    public void SendPktBuyCardExpBoost(long inGID)
    {
        if (RPGMServer.Sender.SendPktBuyCardExpBoost(AccessToken, inGID))
        {
            PostSendPacket(true);
        }
    }
    public bool OnPktBuyCardExpBoost(int nRune, long nCardId)
    {
        PostReceivePacket();
        NetLog(string.Format("OnPktBuyCardExpBoost rune:{0} cardid:{1}", nRune, nCardId));
        PlayerPawn.Instance.AddRune(-nRune);
        SceneManager.Instance.RefreshGameUserInfo();
        
        PlayerCard pc = PlayerPawn.Instance.GetOwnedPlayerCardByGID(nCardId);
        if (pc != null)
        {
            pc.SetExpBoost(true);
        }
        if (SceneManager.Instance.CardBack != null)
        {
            SceneManager.Instance.CardBack.SetExpBoost(true);
            SceneManager.Instance.CardBack.SetLevel11(false);
        }
        return true;
    }


    public void SendPktCardUpgrade(long nGid, List<long> CardList)
    {
        int nJoker = 0;
        int nJokerCount = 0;
        for (int i = 0; i < CardList.Count; ++i)
        {
            long CardId = CardList[i];
            if (Global.GetJokerCardCode(CardId) != string.Empty)
            {
                nJoker = (int)CardId;
                ++nJokerCount;
                CardList.RemoveAt(i);
                break;
            }
        }
        if (RPGMServer.Sender.SendPktCardUpgrade(AccessToken, nGid, nJoker, nJokerCount, CardList))
        {
            PostSendPacket(true);
            NetLog("SendPktCardUpgrade()");
            SceneManager.Instance.OnLoadingPopup();
        }
    }
    public bool OnPktCardUpgrade(CardBrief Created, int nJokerType, int nJokerCount, List<long> DeleteCards)
    {
        PostReceivePacket();
        SceneManager.Instance.OffLoadingPopup();
        NetLog(string.Format("OnPktCardUpgrade target:{0}, card count:{1}", Created.nGid, DeleteCards.Count));

        PlayerCard pcTemp = PlayerPawn.Instance.GetOwnedPlayerCardByGID(Created.nGid);
        if (pcTemp != null)
        {
			NativeCardBrief newCard = new NativeCardBrief();
            newCard.CardCode = Created.szCode;
            newCard.UniqueID = Created.nGid;
            newCard.SkillLevel_1 = Created.nNormalSkillLevel[0];
            newCard.SkillLevel_2 = Created.nNormalSkillLevel[1];
            newCard.SkillLevel_3 = Created.nNormalSkillLevel[2];
            newCard.SkillLevel_4 = Created.nNormalSkillLevel[3];
            newCard.RandomSkill = Created.nRandomSkillIndex;
            newCard.RandomSkill_Level = Created.nRandomSkillLevel;

            CardData originData = new CardData();
            if (!RPGMCombatSystem.FindCardData(Created.szCode, originData))
            {
                NetLogError("FAILED FINDCARDDATA " + Created.szCode);
                return false;
            }

            PlayerCard pc = new PlayerCard(newCard, originData);
            pc.Build(null);
            pc.SetLevel(Created.nLevel);
            pc.SetExp(Created.nExp);
            pc.SetSkillPoint(Created.nSkillPoint);
            pc.SetAddStr(Created.nStr);
            pc.SetAddDex(Created.nDex);
            pc.SetAddAgi(Created.nAgi);
            pc.SetAddInt(Created.nInt);
            pc.SetAddWis(Created.nWis);
            pc.SetAddCon(Created.nCon);

            pc.SetLevel11Date(Created.nLevel11Date);

            for (int i = 0; i < Created.nItemId.Count; i++)
            {
                pc.SetWeaponItem(i, Created.nItemId[i], Created.nItemParameter[i]);
            }

            pc.UseWeaponItem(Created.nItemId[Created.nItemSlotNumber]);
            pc.SetItemSlotNumber(Created.nItemSlotNumber);
            pc.SetItemSlotExpansionCount(Created.nItemSlotExpansionCount);
            if (pc.GetRarity() <= 1)
            {
                SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CARD_GET_1);
            }
            else if (pc.GetRarity() == 2)
            {
                SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CARD_GET_2);
            }
            else if (pc.GetRarity() == 3)
            {
                SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CARD_GET_3);
            }
            else if (pc.GetRarity() == 4)
            {
                SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CARD_GET_4);
            }

            if (PlayerPawn.Instance.RemoveOwnedCard(pcTemp.GetUniqueID()))
            {
                PlayerPawn.Instance.AddOwnedCard(pc);
            }
            else
            {
                return true;
            }
            Global.UpdataItem(DeckEditScene.EDeckEditorItemType.Card, Created.nGid);

            for (int i = 0; i < DeleteCards.Count; ++i)
            {
                Global.DeleteItem(DeckEditScene.EDeckEditorItemType.Card, DeleteCards[i]);
                PlayerPawn.Instance.DeleteCardofDeck(DeleteCards[i]);
            }

            PlayerPawn.Instance.UpdateCardofDeckByGID(pc);



            CardBackPanel cpbTemp = (GameObject.FindWithTag("CardBackPanel").GetComponent("CardBackPanel") as CardBackPanel);
            if (cpbTemp)
            {
                cpbTemp.PlayCardEffect(ESTAT_ATTRIBUTE.ESTATTR_NONE, ECARDEFFECT_TYPE.ECETYPE_UPGRADE);
                cpbTemp.OnEnabled(PlayerPawn.Instance.GetOwnedPlayerCardByGID(Created.nGid));
            }


            if (nJokerType > 0)
            {
                PlayerPawn.Instance.AddJokerCard(nJokerType, -nJokerCount);
            }
            if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_DECKEDIT)
            {
                PlayerPawn.Instance.SortCardList();
            }
            Global.OnSaveDeck();
        } // if (PlayerPawn.Instance.GetOwnedPlayerCardByGID(Created.nGid) != null)

        return true;
    }



    public void SendPktRSkillChange(long nGid, long nVictim, int nJokerType)
    {
        if (RPGMServer.Sender.SendPktRSkillChange(AccessToken, nGid, nVictim, nJokerType))
        {
            PostSendPacket(true);
            NetLog("SendPktRSkillChange()");
            SceneManager.Instance.OnLoadingPopup();
        }
    }
    public bool OnPktRSkillChange(CardBrief Updated, long nVictim, int nJokerType)
    {
        PostReceivePacket();
        SceneManager.Instance.OffLoadingPopup();

        PlayerCard pcTemp = PlayerPawn.Instance.GetOwnedPlayerCardByGID(Updated.nGid);
        if (pcTemp != null)
        {
            pcTemp.SetSkillPoint(Updated.nSkillPoint);
            pcTemp.SetRandomSkillIndex(Updated.nRandomSkillIndex);
            pcTemp.SetSkillLevel(5, 0);  // 어차피 0임.. 혹시몰라 입력
            pcTemp.SetSkillLevel(1, 0);
            pcTemp.SetSkillLevel(2, 0);
            pcTemp.SetSkillLevel(3, 0);
            pcTemp.SetSkillLevel(4, 0);
            pcTemp.SetSkillLevel(6, 0);

            SceneManager.Instance.OnPlaySoundAttr((ESKILL_ATTRIBUTE)pcTemp.GetRandomSkillAttr(), false);

            CardBackPanel cpbTemp = (GameObject.FindWithTag("CardBackPanel").GetComponent("CardBackPanel") as CardBackPanel);
            if (cpbTemp)
            {
                cpbTemp.PlayCardEffect(ESTAT_ATTRIBUTE.ESTATTR_NONE, ECARDEFFECT_TYPE.ECETYPE_RSKILL);
                cpbTemp.OnEnabled(pcTemp);
            }
        }

        if (nJokerType > 0)
        {
            PlayerPawn.Instance.AddJokerCard(nJokerType, -1);
        }

        if (Global.GetJokerCardCode(nVictim) != string.Empty)
        {
            PlayerPawn.Instance.AddJokerCard((int)nVictim, -1);
        }
        else
        {
            Global.DeleteItem(DeckEditScene.EDeckEditorItemType.Card, nVictim);
        }

        Global.UpdataItem(DeckEditScene.EDeckEditorItemType.Card, Updated.nGid);
        Global.OnSaveDeck();
        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_DECKEDIT)
        {
            PlayerPawn.Instance.SortCardList();
        }

        return true;
    }

    public void SendPktStatUp(long nGid, long nVictim, int nJokerType)
    {
        NetLog("SendPktStatUp nJokerType : " + nJokerType);
        if (RPGMServer.Sender.SendPktStatUp(AccessToken, nGid, nVictim, nJokerType))
        {
            PostSendPacket(true);
            SceneManager.Instance.OnLoadingPopup();
        }
    }
    public bool OnPktStatUp(CardBrief Updated, long nVictim, int nJokerType, int nStat, int nPlus)
    {
        PostReceivePacket();
        NetLog("OnPktStatUp() : [Plus]" + nPlus);
        SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CARD_STATUP);
        SceneManager.Instance.OffLoadingPopup();

        PlayerCard pcTemp = PlayerPawn.Instance.GetOwnedPlayerCardByGID(Updated.nGid);
        if (pcTemp != null)
        {
            pcTemp.SetAddStr(Updated.nStr);
            pcTemp.SetAddDex(Updated.nDex);
            pcTemp.SetAddAgi(Updated.nAgi);
            pcTemp.SetAddInt(Updated.nInt);
            pcTemp.SetAddWis(Updated.nWis);
            pcTemp.SetAddCon(Updated.nCon);

            CardBackPanel cpbTemp = (GameObject.FindWithTag("CardBackPanel").GetComponent("CardBackPanel") as CardBackPanel);
            if (cpbTemp)
            {
                cpbTemp.PlayCardEffect((ESTAT_ATTRIBUTE)nStat, (ECARDEFFECT_TYPE)nPlus);
                cpbTemp.OnEnabled(pcTemp);
            }
        }

        if (nJokerType > 0)
        {
            PlayerPawn.Instance.AddJokerCard(nJokerType, -1);
        }

        if (Global.GetJokerCardCode(nVictim) != string.Empty)
        {
            PlayerPawn.Instance.AddJokerCard((int)nVictim, -1);
        }
        else
        {
            Global.DeleteItem(DeckEditScene.EDeckEditorItemType.Card, nVictim);
        }

        Global.OnSaveDeck();
        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_DECKEDIT)
        {
            PlayerPawn.Instance.SortCardList();
        }

        return true;
    }
    void OnPktError_StatUp(short nErrorCode)
    {
        SceneManager.Instance.OffLoadingPopup();
    }

    public void SendPktCardExpUp(long nGid, List<long> victimCards, List<int> victimJokers)
    {
        if (RPGMServer.Sender.SendPktCardExpUp(AccessToken, nGid, victimCards, victimJokers))
        {
            PostSendPacket(true);

            NetLog("SendPktCardExpUp()");
            SceneManager.Instance.OnLoadingPopup();
        }
    }
    public bool OnPktCardExpUp(CardBrief Updated, int nExp, List<long> Cards, List<int> Jokers)
    {
        PostReceivePacket();
        SceneManager.Instance.OffLoadingPopup();
        NetLog(string.Format("OnPktCardExpUp updated:{0}, exp:{1}", Updated.nGid, nExp));

        PlayerCard pcTemp = PlayerPawn.Instance.GetOwnedPlayerCardByGID(Updated.nGid);
        if (pcTemp != null)
        {
            pcTemp.SetLevel(Updated.nLevel);
            pcTemp.SetExp(Updated.nExp);
            pcTemp.SetSkillPoint(Updated.nSkillPoint);
        }

        for (int i = 0; i < Cards.Count; ++i)
        {
            PlayerPawn.Instance.RemoveOwnedCard(Cards[i]);
        }
        
        for (int i = 0; i < Jokers.Count; ++i)
        {
            PlayerPawn.Instance.AddJokerCard(Jokers[i], -1);
        }

        if (null != SceneManager.Instance.DeckScene)
        {
            SceneManager.Instance.DeckScene.UpdateCardOfGidInDeck(Updated.nGid);
            for (int i = 0; i < Cards.Count; ++i)
            {
                SceneManager.Instance.DeckScene.ClearCardOfGidInDeck(Cards[i]);
            }
        }
        Global.OnSaveDeck();

        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_DECKEDIT)
        {
            PlayerPawn.Instance.SortCardList();
        }

        // update UI
        SceneManager.Instance.OnCardClick(Updated.nGid, false, true);
        RPGMUpGradeItem UpGradeItem = (GameObject.FindWithTag("UpGradeGroup").GetComponent("RPGMUpGradeItem") as RPGMUpGradeItem);
        UpGradeItem.OnExpClick();
        return true;
    }

    public void SendPktRequestGameUserLeague()
    {
        if (RPGMServer.Sender.SendPktRequestGameUserLeague(AccessToken))
        {
            SceneManager.Instance.OnLoadingPopup();
            PostSendPacket(true);
            NetLog("SendPktRequestGameUserLeague = true");
        }
        else
        {
            NetLog("SendPktRequestGameUserLeague = false");
            PostProcessRequestRankingScene();
        }
    }

    public bool OnPktInitLeagueUser(int nRating, long nMatchId, int nLeagueType)
    {
        PlayerPawn.Instance.MyRating = nRating;
        PlayerPawn.Instance.MyLeagueNumber = 0;
        PlayerPawn.Instance.MyLeagueGrade = (int)(LEAGUE_GRADE)nLeagueType;
        SceneManager.Instance.SetLeagueInfo();
        return true;
    }
}
#pragma warning restore 618
