/*
 * Drives the deck selection screen. It builds a scrollable grid of deck cards from the player's
 * owned decks and tracks which card the grid has centered. The centered card's deck id becomes
 * PlayerPawn's current deck. Each enable arms a short countdown, and Update uses it to rebuild the
 * list once; after that Update checks the centered card every frame. Scrolling moves the draggable
 * panel by a fixed width per deck index, either at once or over a short tween. A rename goes from
 * a popup through the network interface, and SaveDeckName applies the accepted name to the deck
 * data and its visible card.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeckSelectScene : MonoBehaviour {

    /// <summary>
    /// These paths are resolved with Transform.Find relative to this object, so they must match the
    /// scene hierarchy exactly.
    /// </summary>
    const string GO_NAME_DECK_LIST_GRID = "DeckList/UIGrid";          // 덱 리스트 그리드
    const string GO_NAME_DECK_PREFAB = "CardDeck_GameObject";         // 덱 프리팹

    const string GO_NAME_POPUP_DECK_NAME = "Obj_Popup/Name/Label_DeckName/Label_ItemName"; // 덱 이름 프리팹에서 덱 이름
    const string GO_NAME_POPUP_BTN_CONFIRM = "Obj_Popup/Name/Button_Confirm";

    const string GO_NAME_MATCH_LIST_GRID = @"DeckPick/Battle History/UIGrid";          // 전투기록 리스트 그리드
    const string GO_NAME_MATCH_WIN_PREFAB = @"DeckPick/Box_GameObject/Win_GameObject"; // 승리 프리팹
    const string GO_NAME_MATCH_LOSE_PREFAB = @"DeckPick/Box_GameObject/Lose_GameObject"; // 패배 프리팹

    GameObject DeckListGrid = null;     // 덱 리스트 그리드
    GameObject DeckPrefab = null;       // 덱 프리팹
    UICenterOnChild GridCenter = null;  // 그리드 가운데
    /// <summary>
    /// Update compares the grid's centered object against this and reacts only when the centered
    /// card changes.
    /// </summary>
    GameObject GridCenterDeck = null;   // 그리드 가운데의 덱
    /// <summary>
    /// OnEnable sets this to MaxInitDelayTime, and Update rebuilds the deck list once when it
    /// crosses zero, so the rebuild happens once per enable.
    /// </summary>
    float CurInitDelayTime = 0f;
    float MaxInitDelayTime = 0.3f;

    bool bNeedAutoScroll = false;
    /// <summary>
    /// Only DontSaveDeckId clears this; after that SaveDeckId does nothing for the rest of this
    /// component's life.
    /// </summary>
    bool bNeedToSaveDeckid = true;
    /// <summary>
    /// This is -1 until a deck is centered or opened, and SaveDeckId copies it into PlayerPawn.
    /// </summary>
    int LastDeckId = -1;

    /// <summary>
    /// OnApplicationQuit sets this so that OnDisable skips saving and destroying cards during
    /// shutdown.
    /// </summary>
    bool isShuttingDown = false;

    /////////////////////////////////

    void Awake()
    {
        StartCoroutine(InitScene());
    }

    IEnumerator InitScene()
    {
        Debug.Log("DeckSelectScene Awake : " + gameObject);

        // The lookups run before the coroutine's first yield, so these fields are filled by the
        // time Awake returns and Update can use GridCenter.
        DeckListGrid = gameObject.transform.Find(GO_NAME_DECK_LIST_GRID).gameObject;
        DeckPrefab = gameObject.transform.Find(GO_NAME_DECK_PREFAB).gameObject;
        GridCenter = DeckListGrid.GetComponent<UICenterOnChild>();

        GridCenterDeck = null;

        yield return new WaitForSeconds(0.2f);
    }

	// Use this for initialization
	void Start()
    {
    }
	
	// Update is called once per frame
	void Update()
    {
        if (CurInitDelayTime > 0)
        {
            CurInitDelayTime -= Time.deltaTime;
            if (CurInitDelayTime <= 0)
            {
                OpenDeckList();
            }
        }


        // On a change, the new card is highlighted and the old one unhighlighted;
        // OnTweenDeckButton ignores a null old card on the first pass.
        if (GridCenter.centeredObject != null && GridCenterDeck != GridCenter.centeredObject)
        {
            OnTweenDeckButton(GridCenter.centeredObject, true);
            OnTweenDeckButton(GridCenterDeck, false);
            GridCenterDeck = GridCenter.centeredObject;

            // SetDeckPrefabInfo stores the deck id in param slot 0 of each card.
            int deckId = GridCenterDeck.GetComponent<UICommonParam>().GetIntParam(0);
            LastDeckId = deckId;
            SaveDeckId();

            PlayerPawn.Instance.CurrentDeckId = deckId;
            PlayerPawn.Instance.SaveDeckOriginAt();
            transform.Find("DeckPick/Deck Name").GetComponent<UILabel>().text = PlayerPawn.Instance.GetDeckOfDeckId(deckId).DeckName;
        }
    }

    void OnEnable()
    {
        PlayerPawn.Instance.SetCurrentScene(ESCENE_STATUS.ESS_DECKSELECT);
        CurInitDelayTime = MaxInitDelayTime;
    }
    
    void OnApplicationQuit()
    {
        isShuttingDown = true;
    }
    
    void OnDisable()
    {
        // Saving and clearing are skipped while the application is quitting.
        if (!isShuttingDown)
        {
            SaveDeckId();
            RemoveAllDeck();
        }
    }


    /////////////////////////////////

    // 덱 리스트 보여주기
    void OpenDeckList()
    {
        RemoveAllDeck();

        PlayerPawn.Instance.OpenOwnedDeckList();

        // An auto-scroll is needed only when PlayerPawn's current deck differs from the one this
        // screen last showed.
        if (PlayerPawn.Instance.CurrentDeckId == LastDeckId)
        {
            bNeedAutoScroll = false;
        }
        else
        {
            bNeedAutoScroll = true;
        }

        // 자동 스크롤
        if (bNeedAutoScroll == true)
        {
            bNeedAutoScroll = false;

            float NowIndex = PlayerPawn.Instance.GetPlayDeckIndex();

            float LastIndex = PlayerPawn.Instance.IndexOfDeck(LastDeckId);
            if (LastIndex == -1)    // 실패하면 중앙으로 보냄
            {
                // When the last deck is not found, a fixed fallback offset replaces its index.
                LastIndex = -1.5609756f;
            }

            // The offset is counted in deck positions. For example, a current deck at index 1 and
            // a last deck at index 3 give 2, which DoAutoScroll turns into 820 units.
            float fIndex = -(NowIndex - LastIndex);

            StartCoroutine(DoAutoScroll(fIndex, 0f, 0f));
        }

        // The current deck becomes the baseline for the next OpenDeckList comparison.
        LastDeckId = PlayerPawn.Instance.CurrentDeckId;
    }

    public void InsertDeck(stPlayerDeck inDeck)
    {
        // The shared template is filled in and then cloned, so each clone keeps its own deck's
        // values while the template is left holding the last deck's.
        SetDeckPrefabInfo(inDeck);

        GameObject go = NGUITools.AddChild(DeckListGrid.gameObject, DeckPrefab);

        // SaveDeckName finds this card by its name, which is the template name plus the deck id.
        go.name = DeckPrefab.name + inDeck.DeckId.ToString();
    }

    void SetDeckPrefabInfo(stPlayerDeck inDeck)
    {
        // 리더
        // 리더 아바타
        UISprite avatarImage = DeckPrefab.transform.Find("AvatarImage").gameObject.transform.Find("AvatarImage").gameObject.GetComponent<UISprite>();
        avatarImage.spriteName = inDeck.GetAvatarCode().ToString();

        // 종족 심벌
        inDeck.RefreshRaceSymbol();

        if (inDeck.bRaceSymbolOn == true)
            NGUITools.SetActiveSelf(DeckPrefab.transform.Find("TribeEff").gameObject, true);
        else
            NGUITools.SetActiveSelf(DeckPrefab.transform.Find("TribeEff").gameObject, false);


        // 덱 클레스 아이콘
        for (int i = 0; i < 5; i++)
        {
            UISprite jobIcon = DeckPrefab.transform.Find("JobIcon").gameObject.transform.Find("JobIcon" + (i + 1)).gameObject.GetComponent<UISprite>();
            // An empty slot hides its icon, so a sprite left on the shared template by a previous
            // deck does not show through.
            if (inDeck.SlotCards[i] == null)
            {
                jobIcon.enabled = false;
            }
            else
            {
                jobIcon.spriteName = GetJobIconName(inDeck.SlotCards[i]);
                jobIcon.enabled = true;
            }
        }

        // 덱 이름
        DeckPrefab.transform.Find("DeckName").GetComponent<UILabel>().text = inDeck.DeckName;

        // 덱 승, 패, 승률
        UILabel winLabel = DeckPrefab.transform.Find("WinRating/Win").GetComponent<UILabel>();
        winLabel.text = inDeck.Wins.ToString() + RPGMLocalization.instance.Get(0, "STR_DECK_WIN");
        UILabel loseLabel = DeckPrefab.transform.Find("WinRating/Lose").GetComponent<UILabel>();
        loseLabel.text = inDeck.Loses.ToString() + RPGMLocalization.instance.Get(0, "STR_DECK_LOSE");
        UILabel rateLabel = DeckPrefab.transform.Find("WinRating/Rate").GetComponent<UILabel>();
        int winR = 0;
        if (inDeck.Wins > 0 || inDeck.Loses > 0)
            winR = inDeck.Wins * 100 / (inDeck.Wins + inDeck.Loses);
        rateLabel.text = winR.ToString() + "%";

        int deckId = inDeck.DeckId;
        DeckPrefab.GetComponent<UICommonParam>().SetIntParam(0, deckId);
    }

    // 직업 유닛의 아이콘 스프라이트 이름을 얻어옴
    string GetJobIconName(PlayerCard inCard)
    {
        string spriteName = string.Empty;

        DataCardJob DataCJ = DatabaseManager.Instance.GetDataCardJobByUID(inCard.GetJobGroup());
        if (DataCJ == null)
        {
            return spriteName;
        }

        spriteName = DataCJ.GetJobIconName();
        // Rarity is appended plus one, so rarity 0 selects the sprite ending in 1. Missing job
        // data returns an empty name instead.
        spriteName += (inCard.GetRarity() + 1).ToString();

        return spriteName;
    }

    // 버튼 이펙트 실행
    void OnTweenDeckButton(GameObject inObject, bool binEnable)
    {
        if (inObject == null)
        {
            return;
        }

        Transform obj;

        obj = inObject.transform.Find("Center");
        // The Center child receives OnClick with the on/off flag, and the selection overlay is
        // toggled to match.
        obj.gameObject.SendMessage("OnClick", binEnable);
        obj = inObject.transform.Find("Seclect_CardDeck");
        NGUITools.SetActiveSelf(obj.gameObject, binEnable);
    }

    public void RemoveAllDeck()
    {
        if (DeckListGrid.transform.childCount == 0)
        {
            return;
        }

        for (int i = 0; i < DeckListGrid.transform.childCount; i++)
        {
            Transform child = DeckListGrid.transform.GetChild(i);
            if (child == null)
            {
                continue;
            }

            GameObject childGO = child.gameObject;
            if (childGO == null)
            {
                continue;
            }

            NGUITools.Destroy(childGO);
            // Stepping i back keeps the loop on the same index. This relies on the destroyed child
            // leaving the grid at once, so the next child moves down into that index.
            i--;
        }

        RepostionDeckList();
    }

    public void RepostionDeckList()
    {
        DeckListGrid.GetComponent<UIGrid>().repositionNow = true;
        DeckListGrid.GetComponent<UIGrid>().Reposition();
        // Recentering happens only when no auto-scroll is flagged.
        if (bNeedAutoScroll == false)
            GridCenter.Recenter();
    }

    public void DontSaveDeckId()
    {
        bNeedToSaveDeckid = false;
    }

    public void SaveDeckId()
    {
        if (bNeedToSaveDeckid == false)
        {
            Debug.Log("Skip SaveDeckId");
            return;
        }

        // The last centered deck is pushed into PlayerPawn, and the play deck image is refreshed.
        PlayerPawn.Instance.CurrentDeckId = LastDeckId;
        SceneManager.Instance.SetPlayDeckImage();
    }

    /// <summary>
    /// DeckList 자동스크롤
    /// moveAmount만큼 waitT 초 대기후 tweenT 초동안 이동
    /// </summary>
    IEnumerator DoAutoScroll(float moveAmount, float waitT, float tweenT)
    {
        if (waitT > 0)
            yield return new WaitForSeconds(waitT);

        SpringPanel spring = transform.Find("DeckList").GetComponent<SpringPanel>();
        if (spring != null)
        {
            // The spring is turned off during the move so it cannot pull the panel back, and it is
            // turned on again afterward.
            spring.enabled = false;

        }

        float fDir = 1.0f;
        // Each index step is 410 units. The sign sets fDir, and the loop walks down the absolute
        // distance.
        float deltaX = 410 * moveAmount;

        if (deltaX < 0) fDir = -1.0f;

        deltaX = Mathf.Abs(deltaX);
        float current = deltaX;

        if (tweenT > 0)
        {
            while (current > 0f)
            {
                yield return new WaitForEndOfFrame();
                // Each frame moves deltaX * deltaTime / tweenT, so the whole distance takes about
                // tweenT seconds; the last step can overshoot slightly.
                float t = deltaX * Time.deltaTime / tweenT;
                current -= t;
                Vector3 delta = new Vector3(t * fDir, 0f, 0f);
                transform.Find("DeckList").GetComponent<UIDraggablePanel>().MoveRelative(delta);
            }
        }
        else
        {
            Vector3 delta = new Vector3(deltaX * fDir, 0f, 0f);
            transform.Find("DeckList").GetComponent<UIDraggablePanel>().MoveRelative(delta);
        }

        if (spring != null)
        {
            spring.enabled = true;
        }

        // After the move, the grid snaps to whichever card is now nearest the center.
        transform.Find(GO_NAME_DECK_LIST_GRID).GetComponent<UICenterOnChild>().Recenter();
    }

    // 덱 클릭
    void OnClickDeckList(GameObject go)
    {
        int deckId = go.GetComponent<UICommonParam>().GetIntParam(0);
        if (deckId != LastDeckId)
        {
            // The offset is the old index minus the new one. For example, going from 1 to 3 gives
            // -2, which is 820 units in negative x. LastDeckId is updated later by Update, once
            // the grid centers the new card.
            int index = PlayerPawn.Instance.IndexOfDeck(LastDeckId) - PlayerPawn.Instance.IndexOfDeck(deckId);
            StartCoroutine(DoAutoScroll(index, 0f, 0.25f));

            PlayerPawn.Instance.CurrentDeckId = deckId;
            PlayerPawn.Instance.SaveDeckOriginAt();
        }
    }

    string RemoveSpecialChar(string inString, string specialChar)
    {
        string outString = inString;

        for (; ; )
        {
            int index = outString.IndexOf(specialChar);
            if (index >= 0)
            {
                outString = outString.Remove(index, 1);
            }
            else
            {
                break;
            }
        }

        return outString;
    }

    void OnClickEditDeckName(GameObject go)
    {
        int deckID = NGUITools.FindInParents<UICommonParam>(go).GetIntParam(0);


        stPlayerDeck DeckOfDeckId = PlayerPawn.Instance.GetDeckOfDeckId(deckID);

        string deckName = DeckOfDeckId.DeckName;

        

        transform.Find(GO_NAME_POPUP_DECK_NAME).GetComponent<UILabel>().text = deckName;
        // The deck id travels in the confirm button's param slot 0, where
        // OnClickConfirmChangeDeckName reads it back.
        transform.Find(GO_NAME_POPUP_BTN_CONFIRM).GetComponent<UICommonParam>().SetIntParam(0, deckID);
    }

    void OnClickConfirmChangeDeckName(GameObject go)
    {
        int deckID = go.GetComponent<UICommonParam>().GetIntParam(0);
        string deckName = transform.Find(GO_NAME_POPUP_DECK_NAME).GetComponent<UILabel>().text;

        Debug.Log("### param " + deckID + ", deckname=" + deckName);

        // The name is run through the chat string filter before it is sent.
        deckName = DatabaseManager.Instance.FilterChattingString(deckName);

        NetworkManager.RPGMInterface.SendSavePlayerDeckName(deckID, deckName);
    }

    // 서버 전송 무사통과시 액션
    public void SaveDeckName(int deckID, string deckName)
    {
        stPlayerDeck DeckOfDeckId = PlayerPawn.Instance.GetDeckOfDeckId(deckID);

        DeckOfDeckId.DeckName = deckName;

        // The card is found by the name InsertDeck gave it, so the label updates without
        // rebuilding the list.
        transform.Find(GO_NAME_DECK_LIST_GRID + "/" + DeckPrefab.name + deckID.ToString() + "/DeckName").GetComponent<UILabel>().text = deckName;
    }

    void OnClickGotoDeckEdit(GameObject go)
    {
        int deckID = NGUITools.FindInParents<UICommonParam>(go).GetIntParam(0);
        // Only the current deck id is set here.
        PlayerPawn.Instance.CurrentDeckId = deckID;
        Debug.Log("Select CurrentDeckId=" + deckID);
    }
}
