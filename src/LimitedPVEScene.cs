/*
 * Drives the limited PvE challenge lobby as a Unity component. Enabling it sets help and scene
 * state, asks the server for the best floor, blanks the ranking labels, refreshes the job icons
 * and labels the start button. Starting either resumes a run when ModeGid is non-zero, or checks
 * the rune price and requests a new mode. Card packs arrive through ShowCardPack, which fills one
 * slot button per card; revealing all eight slots swaps the confirm button for one that opens the
 * next pack or, when CardPackCount is zero, the deck editor. Ranking labels are filled by the
 * Add*Data methods and paged through the static rank indices.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LimitedPVEScene : MonoBehaviour
{
    /// <summary>
    /// Popup that holds the Button_Card1 to Button_Card8 slots, the blinders and the confirm and
    /// one-more buttons; spawned effect instances are parented to it.
    /// </summary>
    public GameObject GetItemPackPopupObj;
    /// <summary>
    /// Prefab whose Card_Eff{n} children are cloned for revealed cards, n being the value stored in
    /// the slot's VariableStorage.
    /// </summary>
    public GameObject CardRarityEffectPrefab;
    public GameObject DeckObj;
    public GameObject BlurObj;
    public bool ClickRanking = false;
    public UILabel RuneLabel;
    public UISprite RuneSprite;
    public GameObject IconObjectWarrior;
    public GameObject IconObjectThief;
    public GameObject IconObjectHunter;
    public GameObject IconObjectWizard;
    public GameObject IconObjectWarlock;
    public GameObject IconObjectPriest;
    public GameObject IconObjectPaladin;
    public GameObject IconObjectShaman;

    /// <summary>
    /// Set by OnApplicationQuit so that OnDisable skips the theme call while the application is
    /// quitting.
    /// </summary>
    bool isShuttingDown = false;
    /// <summary>
    /// One flag per card slot, indexed by slot number minus one; set once a slot's effect and sound
    /// have run, and reset for every new pack.
    /// </summary>
    bool[] bPlayedCardPackSounds = new bool[8];

    public enum LimitedPVEModeType {
        eLimitedPVE_ModeType_None,
    }

    /// <summary>
    /// Static, so these values are shared by every instance and survive the scene object being
    /// disabled; IsContinue reads ModeGid and OpenNextCardPack reads CardPackCount.
    /// </summary>
    public static long ModeGid = 0;
    public static int StageProcess = 0;
    public static int CardPackCount = 0;
    public static int Floor = 0;
    public static int FailCount = 0;

    /// <summary>
    /// First and last rank of the current ranking page; OnClickRanking resets them to 1 and 11, and
    /// the page buttons move RankStartIndex by 10.
    /// </summary>
    public static int RankStartIndex = 1;
    public static int RankEndIndex = 11;

    /// <summary>
    /// Unique IDs of the current pack's cards in slot order: entry i belongs to Button_Card{i+1}
    /// and is read by the OnCardPackClick handlers.
    /// </summary>
    private List<long> GetItemListGID = new List<long>();
    /// <summary>
    /// Effect objects spawned by CardPackEffect; DeleteCardRarityEffect destroys them before the
    /// next pack is opened.
    /// </summary>
    private List<GameObject> CardRarityEffectList = new List<GameObject>();
    /// <summary>
    /// Per-slot reveal flags; CheckAllCardClick swaps the buttons only once all eight are true.
    /// </summary>
    private bool[] bCheckedOpenCard = new bool[8];

    /// <summary>
    /// Job codes that UpdateCardJobFilterState casts to ECARD_JOB; the icon of each listed job is
    /// switched on.
    /// </summary>
    public static List<int> passedJobCodes = new List<int>();

    public bool IsContinue {
        get {
            // Any non-zero ModeGid counts as a run to continue. This changes both the button label
            // and what OnStartLimitedPVEMode sends.
            if(ModeGid != 0)
                return true;

            return false;
        }
    }

    // Use this for initialization
    void Awake () {
    }
	
    void Start () {
    }

    void OnApplicationQuit()
    {
        isShuttingDown = true;
    }

    // Update is called once per frame
    void Update () {
    }

    void OnEnable() {
        SceneManager.Instance.SetCurrentHelpStatus(EHELP_STATUS.EHSTATUS_HELP_LIMITEDPVE);
        PlayerPawn.Instance.SetCurrentScene(ESCENE_STATUS.ESS_LIMITEDPVE);

        // Blanked here, so no stale rank text is shown until AddMyRankData writes it again.
        UILabel splashLabel = this.gameObject.transform.Find("Mode_Ranking/Label_Left").gameObject.GetComponent<UILabel>();
        splashLabel.text = string.Empty;

        NetworkManager.RPGMInterface.SendPktLimitedPvERequestBestFloor();

        // Ranking rows are blanked and job icons rebuilt from passedJobCodes every time the scene
        // is enabled.
        ClearPlayerRankData();
        UpdateCardJobFilterState();

        SetupContinueButton();
    }
    
    void OnDisable() {
        // A disable during quit is part of teardown, so the main theme is not restarted.
        if (isShuttingDown == false) {
            SceneManager.Instance.OnPlayMainThemeStatic();
        }
    }

    public void SetupContinueButton() {
        // Continue shows only localized text and hides the rune icon. A new run shows the computed
        // price before the start text, e.g. "  80  " followed by that text.
        if (IsContinue == true) {
            RuneLabel.text = RPGMLocalization.instance.Get(0, "STR_LimitedChallengeMode_Text_Continue");
            RuneSprite.gameObject.SetActive(false);
        } else {
            RuneLabel.text = string.Format("  {0}  {1}", GetChallengeModeRune(), RPGMLocalization.instance.Get(0, "STR_LimitedChallengeMode_Text_Start"));
            RuneSprite.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Price of shop item 60 after its percentage discount, truncated to int. Rune 100 with
    /// discount 20 gives 100 * 80 * 0.01 = 80; rune 99 with discount 15 gives 84.15, returned as
    /// 84. Returns -1 when the shop has no item 60.
    /// </summary>
    static int GetChallengeModeRune() {
        DataShopItem data = DataShopItem.GetByID(60);
        if(data == null)
            return -1;

        return (int)(data.GetRune() * (100 - data.GetDiscount()) * 0.01);
    }

    void OnStartLimitedPVEMode() {
        // Resuming needs no rune check. Battle data is cleared and the LimitedPVE mode is set
        // before the card list is requested.
        if(IsContinue == true) {
            BattleSimulator.Instance.ClearData();
            SceneManager.Instance.SetGameModeType(EGameMode_Type.GameMode_LimitedPVE);
            NetworkManager.RPGMInterface.SendPktLimitedPvERequestCardList();
        } else {
            int needRune = GetChallengeModeRune();
            // A missing shop entry (-1) aborts silently and also skips the menu push at the end.
            if(needRune < 0)
                return;

            // With too little rune, a recharge popup is shown whose click opens the rune shop. The
            // method then returns before the open request and the menu push.
            if(needRune > PlayerPawn.Instance.MyRune)
            {
                Debug.Log("OnStartLimitedPVEMode Need more Rune : " + PlayerPawn.Instance.MyRune);
                
                PopupManager.Instance.PushPopupDialogLocalized(
                    "STR_POPUP_MSG_RECHARGE_RUNE",                       
                    "STR_POPUP_TITL_ALERT",
                    6, 
                    new PopupData.DelegateClick(PopupScene.Instance.ShowBuyPopupRune), 
                    null);
                
                return;
            }
            
            NetworkManager.RPGMInterface.SendPktLimitedPvEOpenMode();            
            NGUITools.SetActiveSelf(this.gameObject.transform.Find("Popup").gameObject.transform.Find("popup700").gameObject, false);            
        }

        // Reached by the continue path and by a successful new start; both early returns skip it.
        SceneManager.Instance.PushMenuLocation(EMainMenuLocation.MainMenu_ChallengeModeLobby, EMainMenuLocation.MainMenu_Deck);
    }

    void OnBuyRune() {
        PopupScene.Instance.ShowBuyPopupRune();
    }
    
    void OpenNextCardPack() {
        // Effects from the previous pack are destroyed first, whichever branch follows.
        DeleteCardRarityEffect();
        
        // If packs remain, the next one is requested from the server; if none are left, the method
        // moves straight to the deck editor.
        if(0 < LimitedPVEScene.CardPackCount)
        {
            NetworkManager.RPGMInterface.SendPktLimitedPveCardPackOpen();                               
        }
        else
        {
            ShowDeckEditScene();
        }
    }

    //미니 카드팩 셋팅
    public void ShowCardPack(List<PlayerCard> CardList) {

        //순서 보장을 위해 코루틴
        StartCoroutine(SetCardPackConfirmPopup(CardList));
    }

    IEnumerator SetCardPackConfirmPopup(List<PlayerCard> cardlist) {
        // Per-pack state is reset before any slot is filled, so flags from the previous pack can
        // neither trigger the button swap nor block sounds.
        GetItemListGID.Clear();
        for(int n = 0;n < 8; n++) {
            bCheckedOpenCard[n] = false;
            bPlayedCardPackSounds[n] = false;
        }

        UILabel label = this.GetItemPackPopupObj.transform.Find("Button_OneMore/Label1").gameObject.GetComponent<UILabel>();
        // The one-more button text is fixed here from CardPackCount. Zero or less means its next
        // click leads to the deck editor, matching OpenNextCardPack.
        if(CardPackCount <= 0) {
            label.text = RPGMLocalization.instance.Get(0, "STR_LimitedChallengeMode_Button_MoveDeckEditor");
        } else {
            label.text = RPGMLocalization.instance.Get(0, "STR_LimitedChallengeMode_Button_NextCardPack");
        }

        // The loop yields once per card, so slots fill in order and the popup is activated only
        // after every card's atlas has loaded.
        for(int i = 0; i < cardlist.Count; i++) {
            GameObject card_back = GetItemPackPopupObj.transform.Find(string.Format("Button_Card{0}", i + 1)).gameObject;
            UISprite sprite = card_back.transform.Find("Sprite_Item").gameObject.GetComponent<UISprite>();

            // Effect number stored on the slot: rarity 0 or 1 gives 1, and a higher rarity r gives
            // r + 1. So rarity 2 gives 3 and rarity 4 gives 5.
            int rarityEffectNum = 1;
            if(1 < cardlist[i].GetRarity())
                rarityEffectNum = cardlist[i].GetRarity() + 1;

            GetItemPackPopupObj.transform.Find(System.String.Format("Button_Card{0}", i + 1)).GetComponent<VariableStorage>().IntType = rarityEffectNum;
            GetItemListGID.Add(cardlist[i].GetUniqueID());
            card_back.transform.Find("CardBase").gameObject.SetActive(true);
            SceneManager.SetAttributeIconOnCard(cardlist[i], card_back, true);

            //해당 카드의 아틀라스 로딩을 위해 코루틴 사용
            yield return StartCoroutine(UITextureManager.Instance.LoadCardAtlas(cardlist[i].GetCode()));

            // Assigned only after LoadCardAtlas has finished, so the atlas is loaded when it is
            // fetched.
            sprite.atlas = UITextureManager.Instance.GetCardAtlas(cardlist[i].GetCode());
        }

        Debug.Log("SetCardPackConfirmPopup : " + cardlist.Count);
        GetItemPackPopupObj.SetActive(true);
    }

    //카드팩 연출
    void CardPackEffect(int inIndex) {
        // Takes a 1-based slot number and does nothing without the effect prefab. The stored
        // effect number picks the blinder: below 3 (rarity 0 or 1) turns on 00_LowGrade, otherwise
        // 01_HighGrade; slot 2, for example, uses 00_Blinder/02.
        if(null != CardRarityEffectPrefab) {
            GameObject card_back = GetItemPackPopupObj.transform.Find(System.String.Format("Button_Card{0}", inIndex)).gameObject;
            int rarity = card_back.GetComponent<VariableStorage>().IntType;    //rarity == EffectIndex
            Debug.Log("card [" + inIndex + "] rarity : " + rarity );
            if (card_back != null) {
                if (rarity < 3) {
                    GetItemPackPopupObj.transform.Find(System.String.Format("00_Blinder/0{0}/00_LowGrade", inIndex)).gameObject.SetActive(true);
                }

                else {
                    GetItemPackPopupObj.transform.Find(System.String.Format("00_Blinder/0{0}/01_HighGrade", inIndex)).gameObject.SetActive(true);
                }

                // An effect instance is added on every call. Positioning, tracking and the sound
                // happen only on a slot's first call, because the played flag is set at the end of
                // that block.
                GameObject effpobj = NGUITools.AddChild(GetItemPackPopupObj, CardRarityEffectPrefab.transform.Find(string.Format("Card_Eff{0}", card_back.GetComponent<VariableStorage>().IntType)).gameObject);
                if (null != effpobj && false == bPlayedCardPackSounds[inIndex - 1]) {
                    effpobj.transform.localPosition = card_back.transform.localPosition;
                    effpobj.transform.localScale = new Vector3(0.51f, 0.51f, 1.0f);
                    effpobj.SetActive(true);

                    CardRarityEffectList.Add(effpobj);

                    // Shifts the stored number down by one to pick the sound: 1 becomes 0 and
                    // plays CARD_GET_1, 3 becomes 2 and plays CARD_GET_2, and 5 becomes 4 and
                    // plays CARD_GET_4.
                    rarity--;   //카드팩 이펙트 인덱스 값으로 변환 1 ~ 4

                    if (rarity <= 1)
                        SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CARD_GET_1);
                    else if (rarity == 2)
                        SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CARD_GET_2);
                    else if (rarity == 3)
                        SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CARD_GET_3);
                    else if (rarity == 4)
                        SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CARD_GET_4);

                    bPlayedCardPackSounds[inIndex - 1] = true;
                }
            }
        }
    }
    
    private void DeleteCardRarityEffect() {
        for (int i = 0; i < CardRarityEffectList.Count; i++ ) {
            NGUITools.Destroy(CardRarityEffectList[i]);
        }
    }

    private void StartFirstFloor() {
        StartCoroutine(SceneManager.Instance.ShowLimitedPVEFloor());
    }

    /// <summary>
    /// Click handlers for slots 1 to 8 show the slot's effect and pass the card's unique ID to
    /// SceneManager. They do not mark the slot as revealed.
    /// </summary>
    void OnCardPackClick1() {
        CardPackEffect(1);
        SceneManager.Instance.OnCardClick(GetItemListGID[0], true, false);
    }

    void OnCardPackClick2() {
        CardPackEffect(2);
        SceneManager.Instance.OnCardClick(GetItemListGID[1], true, false);
    }

    void OnCardPackClick3() {
        CardPackEffect(3);
        SceneManager.Instance.OnCardClick(GetItemListGID[2], true, false);
    }

    void OnCardPackClick4() {
        CardPackEffect(4);
        SceneManager.Instance.OnCardClick(GetItemListGID[3], true, false);
    }

    void OnCardPackClick5() {
        CardPackEffect(5);
        SceneManager.Instance.OnCardClick(GetItemListGID[4], true, false);
    }

    void OnCardPackClick6() {
        CardPackEffect(6);
        SceneManager.Instance.OnCardClick(GetItemListGID[5], true, false);
    }

    void OnCardPackClick7() {
        CardPackEffect(7);
        SceneManager.Instance.OnCardClick(GetItemListGID[6], true, false);
    }

    void OnCardPackClick8() {
        CardPackEffect(8);
        SceneManager.Instance.OnCardClick(GetItemListGID[7], true, false);
    }

    /// <summary>
    /// Effect handlers for slots 1 to 8 show the effect, mark the slot as revealed and check
    /// whether the whole pack is done. Calling one twice leaves the flag unchanged.
    /// </summary>
    void OnCardPackEffect1() {
        CardPackEffect(1);
        bCheckedOpenCard[0] = true;
        CheckAllCardClick();
    }

    void OnCardPackEffect2() {
        CardPackEffect(2);
        bCheckedOpenCard[1] = true;
        CheckAllCardClick();
    }

    void OnCardPackEffect3() {
        CardPackEffect(3);
        bCheckedOpenCard[2] = true;
        CheckAllCardClick();
    }

    void OnCardPackEffect4() {
        CardPackEffect(4);
        bCheckedOpenCard[3] = true;
        CheckAllCardClick();
    }

    void OnCardPackEffect5() {
        CardPackEffect(5);
        bCheckedOpenCard[4] = true;
        CheckAllCardClick();
    }

    void OnCardPackEffect6() {
        CardPackEffect(6);
        bCheckedOpenCard[5] = true;
        CheckAllCardClick();
    }

    void OnCardPackEffect7() {
        CardPackEffect(7);
        bCheckedOpenCard[6] = true;
        CheckAllCardClick();
    }

    void OnCardPackEffect8() {
        CardPackEffect(8);
        bCheckedOpenCard[7] = true;
        CheckAllCardClick();
    }

    void CheckAllCardClick() {
        // Returns at the first unrevealed slot, so the swap happens only once all eight slots are
        // marked; later calls just repeat it.
        for(int n = 0; n < 8; n++) {
            if(bCheckedOpenCard[n] == false)
                return;
        }

        NGUITools.SetActiveSelf(this.GetItemPackPopupObj.transform.Find("Button_Confirm").gameObject, false);
        NGUITools.SetActiveSelf(this.GetItemPackPopupObj.transform.Find("Button_OneMore").gameObject, true);
    }

    public void ShowDeckEditScene() {
        // Stage value 2 is set before the switch. The popup and this scene object are hidden, then
        // the deck and blur objects are shown when assigned.
        LimitedPVEScene.StageProcess = 2;
        
        NGUITools.SetActiveSelf(this.gameObject.transform.Find("Popup/Challenge_GetItemPackPopup").gameObject, false);
        NGUITools.SetActiveSelf(this.gameObject, false);

        if(null != DeckObj) {
            NGUITools.SetActiveSelf(DeckObj, true);
         }

        if(null != BlurObj) {
            NGUITools.SetActiveSelf(BlurObj, true);
         }
     }
    
    void OnClickRanking() {
        // Resets paging to the first page and blanks all labels before the rank request, which is
        // handed OpenWebViewCallback.
        ClickRanking = true;

        RankStartIndex = 1;
        RankEndIndex = 11;
        
        ClearPlayerRankData();
        
        LinkUtils.GetRank( new System.Action<string>( SceneManager.Instance.OpenWebViewCallback) );
    }

    void ClearPlayerRankData() {
        // Blanks the row AddMyRankData writes (1_x) and the row AddMyBestRankData writes (3_x),
        // then the ten list rows.
        UILabel rank1_1 = this.gameObject.transform.Find("Popup/Ranking/Label/1_1").gameObject.GetComponent<UILabel>();
        rank1_1.text = string.Empty;

        UILabel ID1_2 = this.gameObject.transform.Find("Popup/Ranking/Label/1_2").gameObject.GetComponent<UILabel>();
        ID1_2.text = string.Empty;

        UILabel Floor1_3 = this.gameObject.transform.Find("Popup/Ranking/Label/1_3").gameObject.GetComponent<UILabel>();
        Floor1_3.text = string.Empty;

        UILabel rank3_1 = this.gameObject.transform.Find("Popup/Ranking/Label/3_1").gameObject.GetComponent<UILabel>();
        rank3_1.text = string.Empty;

        UILabel ID3_2 = this.gameObject.transform.Find("Popup/Ranking/Label/3_2").gameObject.GetComponent<UILabel>();
        ID3_2.text = string.Empty;

        UILabel Floor3_3 = this.gameObject.transform.Find("Popup/Ranking/Label/3_3").gameObject.GetComponent<UILabel>();
        Floor3_3.text = string.Empty;
        
        ClearRankData();        
    }

    void ClearRankData() {
        // Covers rows rank1 to rank10, matching AddRankData's inPosition values 0 to 9.
        for(int i = 0; i < 10; i++) {
            string path = "Popup/Ranking/rank" + (i + 1) + "/Label_1";
            UILabel rank = this.gameObject.transform.Find(path).gameObject.GetComponent<UILabel>();
            rank.text = string.Empty;
            
            path = "Popup/Ranking/rank" + (i + 1) + "/Label_2";
            UILabel playerID = this.gameObject.transform.Find(path).gameObject.GetComponent<UILabel>();
            playerID.text = string.Empty;
            
            path = "Popup/Ranking/rank" + (i + 1) + "/Label_3";
            UILabel floor = this.gameObject.transform.Find(path).gameObject.GetComponent<UILabel>();
            floor.text = string.Empty;
        }
    }

    public void AddMyRankData(int inRank, int inFloor) {
        UILabel rank = this.gameObject.transform.Find("Popup/Ranking/Label/1_1").gameObject.GetComponent<UILabel>();        
        // A rank or floor of zero or less shows the no-play text instead of a number.
        if(0 < inRank) {
            rank.text = string.Format( RPGMLocalization.instance.Get(0, "STR_LimitedChallengeMode_Text_Rank"), inRank );
        } else {
            rank.text = RPGMLocalization.instance.Get(0, "STR_LimitedChallengeMode_Text_Rank_NoPlay");
        }

        UILabel ID = this.gameObject.transform.Find("Popup/Ranking/Label/1_2").gameObject.GetComponent<UILabel>();
        ID.text = PlayerPawn.Instance.MyNickName;
        
        UILabel floor = this.gameObject.transform.Find("Popup/Ranking/Label/1_3").gameObject.GetComponent<UILabel>();
        if(0 < inFloor) {
            floor.text = string.Format( RPGMLocalization.instance.Get(0, "STR_LimitedChallengeMode_Text_Floor"), inFloor );
        } else {
            floor.text = RPGMLocalization.instance.Get(0, "STR_LimitedChallengeMode_Text_Floor_NoPlay");
        }

        // The lobby's summary label follows the same rank rule; OnEnable blanks it until this
        // method runs.
        UILabel splashLabel = this.gameObject.transform.Find("Mode_Ranking/Label_Left").gameObject.GetComponent<UILabel>();
        if(0 < inRank) {
            splashLabel.text = string.Format(RPGMLocalization.instance.Get(0, "STR_LimitedChallengeMode_Text_MyRank"), inRank);
        } else {
            splashLabel.text = RPGMLocalization.instance.Get(0, "STR_LimitedChallengeMode_Text_MyRank_NoPlay");
        }
    }
    
    public void AddMyBestRankData(int inRank, int inFloor) {        
        UILabel rank = this.gameObject.transform.Find("Popup/Ranking/Label/3_1").gameObject.GetComponent<UILabel>();
        if(0 < inRank) {
            rank.text = string.Format( RPGMLocalization.instance.Get(0, "STR_LimitedChallengeMode_Text_Rank"), inRank );
        } else {
            rank.text = RPGMLocalization.instance.Get(0, "STR_LimitedChallengeMode_Text_Rank_NoPlay");
        }

        UILabel ID = this.gameObject.transform.Find("Popup/Ranking/Label/3_2").gameObject.GetComponent<UILabel>();
        ID.text = PlayerPawn.Instance.MyNickName;
        
        UILabel floor = this.gameObject.transform.Find("Popup/Ranking/Label/3_3").gameObject.GetComponent<UILabel>();
        if(0 < inFloor) {
            floor.text = string.Format( RPGMLocalization.instance.Get(0, "STR_LimitedChallengeMode_Text_Floor"), inFloor );
        } else {
            floor.text = RPGMLocalization.instance.Get(0, "STR_LimitedChallengeMode_Text_Floor_NoPlay");
        }
    }
    
    public void AddRankData(int inPosition, int inRank, String inName, int inFloor) {        
        // inPosition is 0-based: position 0 writes row rank1 and position 9 writes rank10. Unlike
        // the own-rank methods, rank and floor are always formatted, with no no-play case.
        string path = "Popup/Ranking/rank" + (inPosition + 1) + "/Label_1";
        UILabel rank = this.gameObject.transform.Find(path).gameObject.GetComponent<UILabel>();
        rank.text = string.Format( RPGMLocalization.instance.Get(0, "STR_LimitedChallengeMode_Text_Rank"), inRank );
        
        path = "Popup/Ranking/rank" + (inPosition + 1) + "/Label_2";
        UILabel playerID = this.gameObject.transform.Find(path).gameObject.GetComponent<UILabel>();
        playerID.text = inName;
        
        path = "Popup/Ranking/rank" + (inPosition + 1) + "/Label_3";
        UILabel floor = this.gameObject.transform.Find(path).gameObject.GetComponent<UILabel>();
        floor.text = string.Format( RPGMLocalization.instance.Get(0, "STR_LimitedChallengeMode_Text_Floor"), inFloor );
    }
    
    public void ShowRankList() {
        NGUITools.SetActiveSelf(this.gameObject.transform.Find("Popup/Ranking").gameObject, true);
    }

    void OnClickRankPre() {
        // Stays on the first page. Otherwise the list is blanked and the start moves back one
        // page, e.g. from 11 to 1; RankEndIndex is left unchanged.
        if(RankStartIndex <= 1) {
            return;
        }

        ClearRankData();
        RankStartIndex -= 10;
    }

    void OnClickRankNext() {
        // Moves on only when RankEndIndex ends in 1 (11, 21, ...), so 15, for example, stops here.
        // The start index then advances by 10.
        if((RankEndIndex % 10) != 1) {
            return;
        }

        ClearRankData();
        RankStartIndex += 10;
    }
    
    GameObject GetCardJobIconObject(ECARD_JOB jobCode)
    {
        // Maps the eight jobs to their icon fields; any other code gives null.
        switch(jobCode)
        {
        case ECARD_JOB.ECJ_WARRIOR:
            return IconObjectWarrior;
        case ECARD_JOB.ECJ_THIEF:
            return IconObjectThief;
        case ECARD_JOB.ECJ_HUNTER:
            return IconObjectHunter;
        case ECARD_JOB.ECJ_WIZARD:
            return IconObjectWizard;
        case ECARD_JOB.ECJ_WARLOCK:
            return IconObjectWarlock;
        case ECARD_JOB.ECJ_PRIEST:
            return IconObjectPriest;
        case ECARD_JOB.ECJ_PALADIN:
            return IconObjectPaladin;
        case ECARD_JOB.ECJ_SHAMAN:
            return IconObjectShaman;
        }
        
        return null;
    }
    
    void TurnOnOffIcon(ECARD_JOB jobCode, bool onOff)
    {
        GameObject iconObj = GetCardJobIconObject(jobCode);
        // Jobs without an icon are skipped silently.
        if(null == iconObj)
        {
            return;
        }
        
        UILabel title = iconObj.transform.Find("Label_title").GetComponent<UILabel>();
        UISprite spriteOn = iconObj.transform.Find("Sprite_On").GetComponent<UISprite>();
        UISprite spriteOff = iconObj.transform.Find("Sprite_Off").GetComponent<UISprite>();
                
        // Uses one label colour for on and another for off; exactly one of the two sprites stays
        // active.
        title.color = (onOff == true) ? new Color(0.78f, 0.612f, 0.31f) : new Color(0.596f, 0.612f, 0.522f);
        spriteOn.gameObject.SetActive(onOff);
        spriteOff.gameObject.SetActive(!onOff);
    }
    
    public void UpdateCardJobFilterState()
    {           
        // All icons are turned off first, so only jobs listed in passedJobCodes end up on. A
        // repeated code just switches the same icon on again.
        TurnOnOffIcon(ECARD_JOB.ECJ_WARRIOR, false);     
        TurnOnOffIcon(ECARD_JOB.ECJ_THIEF, false);        
        TurnOnOffIcon(ECARD_JOB.ECJ_HUNTER, false);
        TurnOnOffIcon(ECARD_JOB.ECJ_WIZARD, false);
        TurnOnOffIcon(ECARD_JOB.ECJ_WARLOCK, false);
        TurnOnOffIcon(ECARD_JOB.ECJ_PRIEST, false);
        TurnOnOffIcon(ECARD_JOB.ECJ_PALADIN, false);
        TurnOnOffIcon(ECARD_JOB.ECJ_SHAMAN, false);
        
        for(int i = 0; i < passedJobCodes.Count; i++)
        {
            TurnOnOffIcon((ECARD_JOB)passedJobCodes[i], true);
        }
    }
}
