/*
 * Drives the card-pack popups: a use-item preview, a single-card result and an eight-slot pack
 * result. OnUseCardPack records the shop index in ItemIndex, and OnBuyItem and OnItemDescOpen
 * later read it back. The two SetCardPackConfirmPopup coroutines fill the result popups, loading
 * atlases as they go, and record the card IDs that the click handlers use. Each pack slot has its
 * own OnCardPackEffectN and OnCardPackClickN handler. Per-slot flag arrays let a slot's reveal
 * sound play only once and show a counter after all eight slots are opened.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardPackPopup : MonoBehaviour
{
    /// <summary>
    /// Unique IDs of the cards shown in the pack popup, in slot order, so entry 0 belongs to
    /// Button_Card1.
    /// </summary>
    private List<long> GetItemListGID = new List<long>();

    // Item Use Popup
    public GameObject UseItemPopupObj;

    // Item confirm popup
    public GameObject GetItemPopupObj;
    public GameObject GetItemPackPopupObj;
    /// <summary>
    /// One flag per slot Button_Card1..8, set once that slot's reveal sound has been handled so it
    /// is not played again.
    /// </summary>
    private bool[] bPlayedCardPackSounds = new bool[8];
    /// <summary>
    /// One flag per slot, set when that slot's effect handler runs; CheckAllCardClick needs all
    /// eight set.
    /// </summary>
    private bool[] bCheckedOpenCard = new bool[8];

    public GameObject CardRarityEffectPrefab;
    /// <summary>
    /// Effect instances spawned by CardPackEffect, kept so DelectCardRarityEffect can destroy them.
    /// </summary>
    List<GameObject> CardRarityEffectList = new List<GameObject>();

    /// <summary>
    /// Shop index of the item the popup is showing; -1 until a popup is filled.
    /// </summary>
    private int ItemIndex = -1;
    /// <summary>
    /// Unique ID of the card in the single-card popup; OnCardClick acts only while this is above 0.
    /// </summary>
    private long GetItemGID = -1;
    
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Reset both IDs so OnCardClick does nothing before a popup has been filled.
    /// </summary>
    void Awake()
    {
        GetItemGID = -1;
        ItemIndex = -1;
    }

    /// <summary>
    /// Fills the use-item popup from the shop data for shopIndex and shows it, together with this
    /// object.
    /// </summary>
    public void OnUseCardPack(int shopIndex)
    {
        stShop_ItemData tItemData = ShopManager.Instance.GetCardDataByShopId(shopIndex);
        UISprite ImageSprite = UseItemPopupObj.transform.Find("Sprite_Item").gameObject.GetComponent<UISprite>();
        ImageSprite.atlas = UITextureManager.Instance.GetShopItemAtlas(tItemData.SpriteName);
        ImageSprite.spriteName = tItemData.SpriteName;
        ImageSprite.MakePixelPerfect();

        UseItemPopupObj.transform.Find("Label_ItemName").GetComponent<UILabel>().text = tItemData.Name;
        UseItemPopupObj.transform.Find("Label_ItemInfo").GetComponent<UILabel>().text = tItemData.ItemInfo;
        UseItemPopupObj.SetActive(true);
        this.transform.gameObject.SetActive(true);

        // The description button appears only when the item has a WebViewID, which OnItemDescOpen
        // needs to build its page address.
        UseItemPopupObj.transform.Find("Button_Desc").gameObject.SetActive(!string.IsNullOrEmpty(tItemData.WebViewID));

        // Kept for OnBuyItem and OnItemDescOpen, which take no argument and act on this index.
        ItemIndex = shopIndex;
    }

    /// <summary>
    /// In the shop scene the purchase goes to the shop scene, and in deck edit it sends an
    /// open-pack packet. Any other scene does nothing.
    /// </summary>
    public void OnBuyItem()
    {
        // Buy from shop
        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_SHOP && null != SceneManager.Instance.ShopScene)
        {
            SceneManager.Instance.ShopScene.OnBuyItem();
        }
        else if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_DECKEDIT)
        {
            // With no special cards left for this index, the "one more" buttons in both result
            // popups are hidden and the popup closes without sending anything.
            if (PlayerPawn.Instance.GetSpecialCardNum(ItemIndex) < 1)
            {
                //스페셜카드에 카드100짜리가 한장도 없을경우.
                GetItemPopupObj.transform.Find("00_ControllTower/00_OneMore01").gameObject.SetActive(false);
                GetItemPackPopupObj.transform.Find("ControllTower/02_OneMore").gameObject.SetActive(false);
                PopupScene.Instance.OnCloseCardPackPopup();
                return;
            };

            PlayerCard tPlayerCard = PlayerPawn.Instance.GetOwnedPlayerCardByGID(ItemIndex);

            if (tPlayerCard != null)
            {
                stShop_ItemData tItemData = ShopManager.Instance.GetCardDataByShopId(ItemIndex);

                // Items whose Type equals 7777 skip the CanBuyNewCard check; every other type
                // needs it before the packet is sent.
                if (tItemData.Type == 7777)
                {
                    NetworkManager.RPGMInterface.SendPktOpenCardPack(tItemData.Id);
                    PopupScene.Instance.OnCloseCardPackPopup();
                }else
                {
                    if (PlayerPawn.Instance.CanBuyNewCard())
                    {
                        NetworkManager.RPGMInterface.SendPktOpenCardPack(tItemData.Id);
                        PopupScene.Instance.OnCloseCardPackPopup();
                    }
                    else
                    {
                        // Error 
                        PopupScene.Instance.OnCloseCardPackPopup();
                        // When no new card can be taken, the popup closes first and the inventory
                        // check then offers its callbacks.
                        VerifyInvenSize();
                    }   
                }
            }
        }
    }

    /// <summary>
    /// Opens the product detail web view for the item at ItemIndex. It stops when the shop data has
    /// a negative Id or no WebViewID.
    /// </summary>
    public void OnItemDescOpen()
    {
        stShop_ItemData tItemData = ShopManager.Instance.GetCardDataByShopId(ItemIndex);

        if (tItemData.Id < 0 || string.IsNullOrEmpty(tItemData.WebViewID))
        {
            return;
        }

        // The page address is a fixed product-detail path with the WebViewID appended.
        string webUrl = AppConstants.Urls.WebFrontGet("RPGM/products/detail/" + tItemData.WebViewID);
        SceneManager.Instance.OpenWebViewCallback(webUrl);
    }

    /// <summary>
    /// Coroutine, so it must be started with StartCoroutine; it yields while a card atlas loads. It
    /// fills the single-card popup but does not activate it.
    /// </summary>
    public IEnumerator SetCardPackConfirmPopup(PlayerCard card, int shopIndex)
    {
        // Open in shop scene
        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_SHOP && null != SceneManager.Instance.ShopScene)
        {
        }

        stShop_ItemData tItemData = ShopManager.Instance.GetCardDataByShopId(shopIndex);
        UISprite ImageSprite = GetItemPopupObj.transform.Find("Sprite_Item").gameObject.GetComponent<UISprite>();           

        // Maps card rarity to a back-sprite number: rarity 0 or 1 gives 1, otherwise rarity + 1,
        // so rarity 2 gives Sprite_Card1Back3 and rarity 4 gives Sprite_Card1Back5.
        int rarityEffectNum = 1;
        if (card.GetRarity() > 1)
        {
            rarityEffectNum = card.GetRarity() + 1;
        }

        GetItemPopupObj.transform.Find(string.Format("Sprite_Card1Back{0}", rarityEffectNum)).gameObject.SetActive(true);

        // For Type 7777 the image comes from the shop atlas named by the card code. If that atlas
        // is missing, the dummy card atlas is loaded and used instead.
        if (tItemData.Type == 7777)
        {
            UIAtlas atlas = UITextureManager.Instance.GetShopItemAtlas(card.GetCode());

            if (atlas != null)
            {
                ImageSprite.atlas = atlas;
                ImageSprite.spriteName = card.GetCode();
            }
            else
            {
                yield return StartCoroutine(UITextureManager.Instance.LoadCardAtlas(Global.DummyCardAtlas));
                ImageSprite.atlas = UITextureManager.Instance.GetCardAtlas(Global.DummyCardAtlas);
            }
            
            // The card frame is hidden for this type and shown, with attribute icons, for the
            // other types.
            GetItemPopupObj.transform.Find("CardBase").gameObject.SetActive(false);
        }else
        {
            SceneManager.SetAttributeIconOnCard(card, GetItemPopupObj, true);
            GetItemPopupObj.transform.Find("CardBase").gameObject.SetActive(true);
            // The card's own atlas must finish loading before GetCardAtlas can return it.
            yield return StartCoroutine(UITextureManager.Instance.LoadCardAtlas(card.GetCode()));
            ImageSprite.atlas = UITextureManager.Instance.GetCardAtlas(card.GetCode());
        }

        GetItemPopupObj.transform.Find("Button_Close/Label1").GetComponent<UILabel>().text = RPGMLocalization.instance.Get(0, "STR_TEXT_BUTTON_CLOSE");  // 확인

        ItemIndex = shopIndex;
        // Enables OnCardClick for this card until OnCardConfirmClick resets it.
        GetItemGID = card.GetUniqueID();

        Debug.Log("SetCardConfirmPopup");

        
    }

    /// <summary>
    /// Coroutine that fills the eight-slot pack popup from cardlist and then shows it. Slots past
    /// cardlist.Count are hidden and get no ID, so a list of 5 fills slots 1-5 and hides 6-8. Cards
    /// beyond eight are ignored.
    /// </summary>
    public IEnumerator SetCardPackConfirmPopup(List<PlayerCard> cardlist, int shopIndex)
    {
        // Clearing the IDs and both flag arrays starts each pack from a fresh state, so sounds and
        // the open counter do not carry over from the previous pack.
        GetItemListGID.Clear();

        for (int i = 0; i < 8; ++i)
        {
            bCheckedOpenCard[i] = false;
            bPlayedCardPackSounds[i] = false;
        }

        stShop_ItemData tItemData = ShopManager.Instance.GetCardDataByShopId(shopIndex);
        for (int i = 0; i < 8; i++)
        {
            GameObject obj = GetItemPackPopupObj.transform.Find(string.Format("Button_Card{0}", i + 1)).gameObject;
            UISprite ImageSprite = obj.transform.Find("Sprite_Item").gameObject.GetComponent<UISprite>();

            // 일단 카드를 꺼준다
            if (cardlist.Count > i)
            {
                obj.SetActive(true);
            }else
            {
                obj.SetActive(false);
                continue;
            }

            // 카드 커버 이펙트 변수 설정
            int rarityEffectNum = 1;
            if (cardlist[i].GetRarity() > 1)
            {
                rarityEffectNum = cardlist[i].GetRarity() + 1;
            }

            // The rarity effect number is stored on the slot button; CardPackEffect and
            // OnAllOpenCardPack read it back from there.
            GetItemPackPopupObj.transform.Find(string.Format("Button_Card{0}", i + 1)).GetComponent<VariableStorage>().IntType = rarityEffectNum;

            // IDs are added only for shown slots, so list index i always matches slot i + 1.
            GetItemListGID.Add(cardlist[i].GetUniqueID());

            if (tItemData.Type == 7777)
            {
                obj.transform.Find("CardBase").gameObject.SetActive(false);
                UIAtlas atlas = UITextureManager.Instance.GetShopItemAtlas(cardlist[i].GetCode());

                if (atlas != null)
                {
                    ImageSprite.atlas = atlas;
                    ImageSprite.spriteName = cardlist[i].GetCode();
                }
                else
                {
                    // Each slot waits for its atlas load before the loop moves to the next slot,
                    // so slots are filled one after another.
                    yield return StartCoroutine(UITextureManager.Instance.LoadCardAtlas(Global.DummyCardAtlas));
                    ImageSprite.atlas = UITextureManager.Instance.GetCardAtlas(Global.DummyCardAtlas);
                }
            }else
            {
                obj.transform.Find("CardBase").gameObject.SetActive(true);
                SceneManager.SetAttributeIconOnCard(cardlist[i], obj, true);

                yield return StartCoroutine(UITextureManager.Instance.LoadCardAtlas(cardlist[i].GetCode()));
                ImageSprite.atlas = UITextureManager.Instance.GetCardAtlas(cardlist[i].GetCode());
            }            
        }

        GetItemPackPopupObj.transform.Find("Button_Close/Label1").GetComponent<UILabel>().text = RPGMLocalization.instance.Get(0, "STR_TEXT_BUTTON_CLOSE");  // 확인

        ItemIndex = shopIndex;
        GetItemPackPopupObj.SetActive(true);
    }

    /// <summary>
    /// Plays one sound for the highest rarity among slots whose sound has not played yet, then
    /// marks all eight slots. Later single-slot reveals stay silent after that.
    /// </summary>
    private void OnAllOpenCardPack()
    {
        if (CardRarityEffectPrefab == null)
        {
            return;
        }

        // Play Sound
        int maxRarity = 0;

        for (int i = 0; i < 8; ++i)
        {
            if (bPlayedCardPackSounds[i] == true)
            { // 이미 사운드를 실행했을 경우.
                continue;
            }

            GameObject obj = GetItemPackPopupObj.transform.Find(string.Format("Button_Card{0}", i + 1)).gameObject;
            // Undoes the +1 mapping: stored 1 gives 0, 3 gives 2 and 5 gives 4. A card of rarity 3
            // (stored 4) therefore selects GET_3.
            int rarity = obj.GetComponent<VariableStorage>().IntType - 1;

            if (rarity > maxRarity)
            {
                maxRarity = rarity;
            }

            bPlayedCardPackSounds[i] = true;
        }

        // A maximum of 0 or 1 plays GET_1, and 2 to 4 pick GET_2 to GET_4. A value above 4 matches
        // no branch, so no sound plays.
        if (maxRarity <= 1)
        {
            SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CARD_GET_1);
        }
        else if (maxRarity == 2)
        {
            SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CARD_GET_2);
        }
        else if (maxRarity == 3)
        {
            SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CARD_GET_3);
        }
        else if (maxRarity == 4)
        {
            SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CARD_GET_4);
        }
    }
    /// <summary>
    /// Each OnCardPackEffectN reveals slot N, marks flag N-1 as opened and checks whether all slots
    /// are now open.
    /// </summary>
    private void OnCardPackEffect1()
    {
        Debug.Log("12123 OnCardPackEffect1 : " + this);
        CardPackEffect(1);
        bCheckedOpenCard[0] = true;
        CheckAllCardClick();
    }

    private void OnCardPackEffect2()
    {
        CardPackEffect(2);
        bCheckedOpenCard[1] = true;
        CheckAllCardClick();
    }

    private void OnCardPackEffect3()
    {
        CardPackEffect(3);
        bCheckedOpenCard[2] = true;
        CheckAllCardClick();
    }

    private void OnCardPackEffect4()
    {
        CardPackEffect(4);
        bCheckedOpenCard[3] = true;
        CheckAllCardClick();
    }

    private void OnCardPackEffect5()
    {
        CardPackEffect(5);
        bCheckedOpenCard[4] = true;
        CheckAllCardClick();
    }

    private void OnCardPackEffect6()
    {
        CardPackEffect(6);
        bCheckedOpenCard[5] = true;
        CheckAllCardClick();
    }

    private void OnCardPackEffect7()
    {
        CardPackEffect(7);
        bCheckedOpenCard[6] = true;
        CheckAllCardClick();
    }

    private void OnCardPackEffect8()
    {
        CardPackEffect(8);
        bCheckedOpenCard[7] = true;
        CheckAllCardClick();
    }

    /// <summary>
    /// Returns at the first unopened slot. Only when all eight flags are set does it activate the
    /// 08 entry of the open counter.
    /// </summary>
    private void CheckAllCardClick()
    {
        for (int i = 0; i < 8; ++i)
        {
            if (bCheckedOpenCard[i] == false)
            { // 아직 눌리지 않은 카드가 있음.
                return;
            }
        }

        NGUITools.SetActiveSelf(GetItemPackPopupObj.transform.Find("ControllTower/00_OpenCounter/Active/08").gameObject, true);
    }

    /// <summary>
    /// Reveals slot index (1 to 8). It shows the low- or high-grade blinder, spawns the matching
    /// rarity effect over the button and plays its sound if that slot has none yet. Nothing happens
    /// without an effect prefab.
    /// </summary>
    private void CardPackEffect(int index)
    {
        if (CardRarityEffectPrefab != null)
        {
            GameObject buttonObj = GetItemPackPopupObj.transform.Find(string.Format("Button_Card{0}", index)).gameObject;
            int rarity = buttonObj.GetComponent<VariableStorage>().IntType;

            if (buttonObj != null)
            {
                // 앞뒤 보여줄 카드
                if (rarity < 3)
                {
                    GetItemPackPopupObj.transform.Find(string.Format("00_Blinder/0{0}/00_LowGrade", index)).gameObject.SetActive(true);
                }else
                {
                    GetItemPackPopupObj.transform.Find(string.Format("00_Blinder/0{0}/01_HighGrade", index)).gameObject.SetActive(true);
                }

                // 이펙트 생성
                GameObject eff = NGUITools.AddChild(GetItemPackPopupObj, CardRarityEffectPrefab.transform.Find(string.Format("Card_Eff{0}", buttonObj.GetComponent<VariableStorage>().IntType)).gameObject);
                if (eff != null)
                {
                    // Placed at the button's local position and scaled to 0.51 in x and y.
                    eff.transform.localPosition = buttonObj.transform.localPosition;
                    eff.transform.localScale = new Vector3(0.51f, 0.51f, 1);
                    eff.SetActive(true);
                    CardRarityEffectList.Add(eff);

                    if (bPlayedCardPackSounds[index - 1] == false)
                    {
                        // Same mapping as OnAllOpenCardPack: stored value minus one selects GET_1
                        // to GET_4.
                        rarity--;
                        {
                            if (rarity <= 1)
                            {
                                SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CARD_GET_1);
                            }
                            else if (rarity == 2)
                            {
                                SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CARD_GET_2);
                            }
                            else if (rarity == 3)
                            {
                                SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CARD_GET_3);
                            }
                            else if (rarity == 4)
                            {
                                SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CARD_GET_4);
                            }
                        }

                        // Marking the slot keeps OnAllOpenCardPack from counting it again.
                        bPlayedCardPackSounds[index - 1] = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Destroys every effect recorded in CardRarityEffectList.
    /// </summary>
    private void DelectCardRarityEffect()
    {
        for (int i = 0; i < CardRarityEffectList.Count; i++)
        {
            NGUITools.Destroy(CardRarityEffectList[i]);
        }
    }

    /// <summary>
    /// Opens the card detail for the single-card result. It needs both a card ID and a shop index
    /// above 0.
    /// </summary>
    private void OnCardClick()
    {
        if (GetItemGID > 0 && ItemIndex > 0)
        {
            SceneManager.Instance.OnCardClick(GetItemGID, true, false);
        }
    }

    /// <summary>
    /// Each OnCardPackClickN shows entry N-1 of GetItemListGID. This requires the last pack to have
    /// filled at least N slots; otherwise the index is out of range.
    /// </summary>
    private void OnCardPackClick1()
    {
        SceneManager.Instance.OnCardClick(GetItemListGID[0], true, false);
    }
    
    private void OnCardPackClick2()
    {
        SceneManager.Instance.OnCardClick(GetItemListGID[1], true, false);
    }

    private void OnCardPackClick3()
    {
        SceneManager.Instance.OnCardClick(GetItemListGID[2], true, false);
    }

    private void OnCardPackClick4()
    {
        SceneManager.Instance.OnCardClick(GetItemListGID[3], true, false);
    }

    private void OnCardPackClick5()
    {
        SceneManager.Instance.OnCardClick(GetItemListGID[4], true, false);
    }

    private void OnCardPackClick6()
    {
        SceneManager.Instance.OnCardClick(GetItemListGID[5], true, false);
    }

    private void OnCardPackClick7()
    {
        SceneManager.Instance.OnCardClick(GetItemListGID[6], true, false);
    }

    private void OnCardPackClick8()
    {
        SceneManager.Instance.OnCardClick(GetItemListGID[7], true, false);
    }

    /// <summary>
    /// Each OnOpenSinglePack handler plays one fixed sound: 1 plays GET_1, 3 plays GET_2, 4 plays
    /// GET_3 and 5 plays GET_4.
    /// </summary>
    private void OnOpenSinglePack1() //1성
    {
        SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CARD_GET_1);
    }

    private void OnOpenSinglePack3() //3성
    {
        SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CARD_GET_2);
    }

    private void OnOpenSinglePack4() //4성
    {
        SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CARD_GET_3);
    }

    private void OnOpenSinglePack5()//5성
    {
        SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CARD_GET_4);
    }

    void VerifyInvenSize()
    {
        // Passes ItemIndex and three callbacks to the shared check: the expansion request first,
        // then OnCardConfirmClick for the other two.
        Global.VerifyInvenSize(ItemIndex, OnAcceptToBuyExpansion, OnCardConfirmClick, OnCardConfirmClick, null);
    }

    /// <summary>
    /// Sends the inventory extension request.
    /// </summary>
    void OnAcceptToBuyExpansion()
    {
        NetworkManager.RPGMInterface.SendExtendInventory();
        Debug.Log("OnAcceptToBuyExpansion");
    }

    /// <summary>
    /// Hides all three popups and clears GetItemGID, which disables OnCardClick until the next
    /// single-card result.
    /// </summary>
    public void OnCardConfirmClick()
    {
        GetItemGID = -1;
        GetItemPopupObj.SetActive(false);
        GetItemPackPopupObj.SetActive(false);
        UseItemPopupObj.SetActive(false);
    }
}
