/*
 * Shows the back of a card in an NGUI popup: stats as stacked progress bars, derived combat
 * values, skill level pips, experience, power-point grades and a time-limited level-11 item.
 * OnEnabled is the entry point. For normal and sub cards it resets the panel's popup state and
 * calls SetCardSlot, which stores the card in CardData and fans out to Set* methods that each read
 * CardData and write to child objects found by hierarchy path. Skill, reset, experience-boost and
 * level-11 buttons record a pending action in CurrentPopupType and push a dialog whose confirm
 * callback, OnPopup_Confirm, turns that action into a network request. Results return through
 * ProcessReceivedCardSkillLevelUp and ProcessReceivedCardSkillReset, which replace CardData and
 * redraw, while OnExpUpgrade runs a coroutine that animates the experience bar from the last shown
 * value to the current one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardBackPanel : UICardBase
{
    public GameObject CardBackObj = null;

    /// <summary>
    /// Set to this component in Awake, so with several panels in a scene it refers to whichever one
    /// awoke last.
    /// </summary>
    public static CardBackPanel		Instance = null;
    
    public GameObject				ProgressObj;
    public UILabel					LevelLabel = null;
    public UISlider					ExpProgressBar = null;
    public UIButton					StatusButton = null;
    public UISprite					StatusBGSprite = null;
    public GameObject				StatusObj = null;

    public GameObject				SkillInfoObj = null;
    public GameObject[]				SkillButtonObj = null;
    public UILabel					SkillPointLabel = null;

    public GameObject				ResetButtonObj = null;

    public GameObject				SkillPopupObj = null;

    public GameObject				SkillGroup = null;
    public GameObject				StatusGroup = null;
    public GameObject				FocusBG = null;

    public GameObject				UpGradeGroupObj = null;

    public GameObject				CardEffectObj = null;

    /// <summary>
    /// True only after OnStatusClick. OnExit, OnEnabled and SetSkillIcon set it back to false, and
    /// it is passed to SetStatusUI to swap between the status group and the skill popup.
    /// </summary>
    bool							bStatusEnabled = false;
    /// <summary>
    /// Skill slot (0–6) of the last skill button pressed. OnPopup_Confirm sends it with a skill
    /// level-up request, and ProcessLocalCardSkillLevelUp raises that slot.
    /// </summary>
    int								SelectSkillIndex = 0;
    /// <summary>
    /// Pending action that the next dialog confirm carries out. Button handlers set it before
    /// pushing a dialog and OnPopup_Confirm reads it. It is reset to EPPTYPE_NONE on cancel, on
    /// enable, and when SetSkillPopup finds the panel hidden.
    /// </summary>
    EPOPUP_TYPE						CurrentPopupType = EPOPUP_TYPE.EPPTYPE_NONE;

    public UISprite                 FrontCharacterSprite;
    public ECARDBACK_TYPE           CardBackType = ECARDBACK_TYPE.ECBTYPE_CARD;

    /// <summary>
    /// Looked up again under BaseCardObj each time a card is shown. Its atlas is replaced
    /// asynchronously once the card's atlas has loaded.
    /// </summary>
    UISprite						BackCharacterSprite;

    public GameObject				JokerCardObj;

	/// <summary>
	/// Indexed by phase 0–4 in SetPPGrade. Each entry needs a "ProgressBar_BaseCon" slider and a
	/// "RankLabel" child that holds the six rank objects.
	/// </summary>
	public GameObject[]				PowerPointObject;

    public GameObject				BuyItemPopupObj;
    public GameObject				ItemSlotObj;

    public GameObject				ExpUpThumb;
    public GameObject				ExpUpEffect;
    /// <summary>
    /// Experience value last written to the bar by SetExp. OnExpUpgradeWorker uses it as the
    /// starting point of its animation.
    /// </summary>
    int								SavedExpValue;

    /// <summary>
    /// Handle of the running experience animation, or null when none is running. OnExit uses it to
    /// stop the coroutine early, and OnStopExpUpgradeWorker clears it.
    /// </summary>
    IEnumerator						ExpUpCouroutineHandle = null;

    /// <summary>
    /// Resets selection and popup state and registers the static Instance before any Start method
    /// runs.
    /// </summary>
    void Awake()
    {
        bStatusEnabled = false;
        SelectSkillIndex = 0;
        CurrentPopupType = EPOPUP_TYPE.EPPTYPE_NONE;
        Instance = this;
    }
    void Start () 
    {
    }
    void Update()
    {
    }

    void Init()
    {
        GetUIObject(true);
        SetStatusUI(false);
    }

    /// <summary>
    /// The reset button is shown only for the player's own card type. Sub and joker cards hide it,
    /// so their skills cannot be reset from this panel.
    /// </summary>
    void CardBackUIState()
    {
        if (CardBackType == ECARDBACK_TYPE.ECBTYPE_CARD)
            ResetButtonObj.SetActive(true);
        else
            ResetButtonObj.SetActive(false);
    }

    /// <summary>
    /// Hides the panel and clears its transient state. For normal cards, the sibling "combination"
    /// object under CardBackObj's parent is hidden if it is active. A running experience animation
    /// is stopped and its thumb and effect objects are turned off.
    /// </summary>
    public void OnExit()
    {
        bStatusEnabled = false;
        SceneManager.Instance.OnCardBackDisable();
        if(SkillPopupObj != null)
            SkillPopupObj.SetActive(false);

        CardBackObj.SetActive(false);

        // 카드 상세 팝업 창에서는 조합식 버튼이 필요 없습니다.
        if (CardBackType == ECARDBACK_TYPE.ECBTYPE_CARD && CardBackObj.transform.parent.transform.Find("combination").gameObject.activeSelf == true )
            CardBackObj.transform.parent.transform.Find("combination").gameObject.SetActive(false);

        // Stopping the coroutine skips the cleanup at its end, which would leave ExpUpThumb and
        // ExpUpEffect active and the handle set, so the cleanup is called here directly.
        if(null != ExpUpCouroutineHandle)
        {
            StopCoroutine(ExpUpCouroutineHandle);
            OnStopExpUpgradeWorker();
        }
    }

    /// <summary>
    /// Fills the panel for a card. The top-menu combination button is hidden in limited PVE and for
    /// joker cards, shown in normal mode, and left unchanged in any other mode. Joker cards get
    /// only the shop-atlas front sprite and their names. Normal and sub cards reset popup state and
    /// run the full refresh through SetCardSlot and RefreshCardPowerPoint. Any other CardBackType
    /// gets only the shared setup above.
    /// </summary>
    public void OnEnabled(PlayerCard card)
    {
		Debug.Log("OnEnabled");

        SceneManager.Instance.SetCardBackDepth();

        SceneManager.Instance.SetCurrentHelpStatus( EHELP_STATUS.EHSTATUS_HELP_CARD );
        SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CARD_POPUP);

		// Closes any level-11 purchase popup left open from the previous card before the new card
		// is drawn.
		OnBuyItemPopupClosed();

        CardBackObj.SetActive(true);

		if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_LimitedPVE || CardBackType == ECARDBACK_TYPE.ECBTYPE_JOKERCARD) //레이드, 조커카드는 상단 메뉴바 비활성화
		{
			NGUITools.SetActiveSelf(CardBackObj.transform.Find("00_TopMenu/01_Combination").gameObject, false);
		}
		else if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_Normal)
		{
			NGUITools.SetActiveSelf(CardBackObj.transform.Find("00_TopMenu/01_Combination").gameObject, true);
		}

        if (CardBackType == ECARDBACK_TYPE.ECBTYPE_JOKERCARD)
        {
            // Joker art comes from the shop item atlas chosen by the card code, and the same code
            // is used as the sprite name.
            FrontCharacterSprite.atlas = UITextureManager.Instance.GetShopItemAtlas(card.GetCode());
            FrontCharacterSprite.spriteName = card.GetCode();

            GameObject BaseCardObj = gameObject.transform.Find("BaseCardObj").gameObject;
            if (BaseCardObj != null)
            {
                BaseCardObj.SetActive(false);
            }
            if (JokerCardObj != null)
            {
                JokerCardObj.SetActive(true);
            }
            SetJokerCardName(card);
        }
        else if (CardBackType == ECARDBACK_TYPE.ECBTYPE_CARD || CardBackType == ECARDBACK_TYPE.ECBTYPE_SUBCARD)
        {
            // The skill popup is given this panel's GameObject before anything fills it.
            SkillPopupPanel skillPopupPanel = SkillPopupObj.GetComponent<SkillPopupPanel>();
            skillPopupPanel.SetObj(this.gameObject);

            if (CardBackObj.activeSelf)
            {
                if (CardBackType == ECARDBACK_TYPE.ECBTYPE_SUBCARD)
                {
                    GameObject BaseCardObj = gameObject.transform.Find("BaseCardObj").gameObject;
                    if (BaseCardObj != null)
                    {
                        BaseCardObj.SetActive(true);
                    }
                    if (JokerCardObj != null)
                    {
                        JokerCardObj.SetActive(false);
                    }
                }

                // Popup state is reset here because the same panel instance is reused for
                // successive cards, and a stale pending action would otherwise reach
                // OnPopup_Confirm.
                CardBackUIState();
                bStatusEnabled = false;
                SelectSkillIndex = 0;
                CurrentPopupType = EPOPUP_TYPE.EPPTYPE_NONE;

                SetCardObject(gameObject.transform.Find("Sprite_FrontCharacter").gameObject);

                GetUIObject(true);
                SetStatusUI(false);
                // SetCardSlot stores the card in CardData. SetCardName, which runs after it, reads
                // that stored card.
                SetCardSlot( card );

                SetCardName();

                // Power points are recomputed on the card itself before the grades are drawn.
                RefreshCardPowerPoint(card);
            }
        }
    }

    /// <summary>
    /// Starts the experience animation and keeps its handle so OnExit can stop it. A second call
    /// while one is running overwrites the stored handle, so only the latest coroutine can be
    /// stopped through it.
    /// </summary>
    public void OnExpUpgrade(PlayerCard card)
    {
        ExpUpCouroutineHandle = OnExpUpgradeWorker(card);
        StartCoroutine(ExpUpCouroutineHandle);
    }

    /// <summary>
    /// Animates the experience bar over 1.5 seconds, from the last value shown to the card's
    /// current experience, with the thumb and effect objects visible meanwhile.
    /// </summary>
    IEnumerator OnExpUpgradeWorker(PlayerCard card)
    {
        if(null != ExpUpThumb)
        {
            ExpUpThumb.SetActive(true);
        }

        if(null != ExpUpEffect)
        {
            ExpUpEffect.SetActive(true);
        }

        float elapsedTime = 0f;
        // Read before OnEnabled is called, because OnEnabled reaches SetExp through SetCardSlot
        // and overwrites SavedExpValue with the new experience.
        int expFrom = SavedExpValue;
        int expTo = card.GetExp();

        // The full refresh draws the bar at the new value. The next call rewinds it to the old
        // value so the animation starts from there.
        OnEnabled(card);

        SetExp(expFrom);
        
        // Waits one frame before each step, so the rewound value is visible for one frame. On the
        // last pass elapsedTime is at or past 1.5, and because the ratio is clamped to 1 the bar
        // lands exactly on expTo.
        do {
            yield return null;

            elapsedTime += Time.deltaTime;

            // Linear interpolation truncated to int. Example: from 200 to 500, at 0.75 s the ratio
            // is 0.5, giving 350; at 1.5 s or later the result is 500.
            int expSet = (int)Mathf.Lerp((float)expFrom, (float)expTo, Mathf.Clamp01(elapsedTime / 1.5f));
            SetExp(expSet);

        } while(elapsedTime < 1.5f);

        OnStopExpUpgradeWorker();
    }

    /// <summary>
    /// Shared cleanup, called both at the natural end of the animation and from OnExit.
    /// </summary>
    void OnStopExpUpgradeWorker()
    {
        if(null != ExpUpThumb)
        {
            ExpUpThumb.SetActive(false);
        }

        if(null != ExpUpEffect)
        {
            ExpUpEffect.SetActive(false);
        }

        ExpUpCouroutineHandle = null;
    }

    // Card Parameters.
    public void SetCardSlot(PlayerCard card)
    {
        // A null card leaves the previous card's display unchanged.
        if ( card == null ) return;

        // Every step after this reads CardData, so it must be assigned first.
        CardData = card;

        // 덱에 있으면 아바타 보너스 받음.
        stPlayerDeck playerDeck = PlayerPawn.Instance.GetPlayDeck();
        // Avatar stats are folded into the card only when the card is in the current play deck and
        // the deck's avatar code resolves to avatar data. Otherwise the card's stats are left as
        // they are.
        if ( playerDeck != null )
        {
            if ( playerDeck.FindPlayerCard( CardData.GetUniqueID() ) )
            {
                Int32 nAvtr = playerDeck.GetAvatarCode();
                AvatarData avtrData = new AvatarData();
                if ( RPGMCombatSystem.FindAvatarData( nAvtr, avtrData ) )
                {
                    CardData.BuildStatwithAvatar( nAvtr );
                }
            }
        }

        // Each Set* call redraws one section from CardData. SetSkill ends by calling SetSkillIcon,
        // which checks skill button 0, fills its popup and switches off the status view.
        SetCard(card);
        SetStat();
        SetSkill();
        SetStatus();
        SetLevel();
        SetExp();
        SetAttribute();
        SetItem();

        // The boost indicator is drawn first from the card passed in. It is then redrawn from the
        // player's owned copy with the same unique ID when one exists, so the owned copy's value
        // wins.
        SetExpBoost(card.IsExpBoost());
        SetExItem();
        SetExItemTime();

        PlayerCard myCard = PlayerPawn.Instance.GetOwnedPlayerCardByGID(card.GetUniqueID());
        if( myCard != null )
        {
            SetExpBoost(myCard.IsExpBoost());
        }

        // The sprite is found on every call. Its atlas is set in a callback after
        // LoadAndGetCardAtlas finishes, so until then the sprite keeps whatever atlas it had.
        BackCharacterSprite = gameObject.transform.Find("BaseCardObj/CharacterSprite").gameObject.GetComponent<UISprite>();
        if(BackCharacterSprite != null)
        {
            StartCoroutine(UITextureManager.Instance.LoadAndGetCardAtlas(card.GetCode(), (UIAtlas CardAtlas) =>
            {
                BackCharacterSprite.atlas = CardAtlas;
            }));
        }

        // Hidden last because SetSkillIcon, reached through SetSkill, calls SetStatusUI(false),
        // and that activates the skill popup.
        if (SkillPopupObj)
        {
            SkillPopupObj.SetActive(false);
        }
    }

    // Card Stat.
    /// <summary>
    /// スキルステ表記修正
    /// </summary>
    public void SetStat()
    {
        // Fills six stat labels and five stacked progress bars per stat. Each layer adds one more
        // source to the previous total: base, then status upgrades, items, the deck avatar bonus,
        // and finally the buff bar taken from the card's total value. Every bar value is the stat
        // divided by 100 and capped at 1.
        GameObject StatusObj;

		#region 자바 에이전 부분
		// Avatar bonus for the deck layer. All six values start at zero, so a card outside the
		// deck, or a deck-edit card with no matching avatar, adds nothing.
		CardStatBase decStatBase;
		decStatBase.AddStr	= 0;
		decStatBase.AddDex	= 0;
		decStatBase.AddAgi	= 0;
		decStatBase.AddInt	= 0;
		decStatBase.AddWis	= 0;
		decStatBase.AddCon	= 0;

		// 덱에 들어 갈 아바타로 선택되었으면 덱으로 받는 스텟을 set 하도록 한다.
		if ( PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_DECKEDIT )
		{
			// In deck edit the bonus is read live from the avatar data. An avatar race type of 0
			// applies to every race; otherwise Global.IsDeckCaseRace decides. A card not in the
			// deck has its stats rebuilt with avatar code -1.
			stPlayerDeck playerDeck = PlayerPawn.Instance.GetPlayDeck();
			if ( playerDeck != null )
			{
				if ( playerDeck.FindPlayerCard( CardData.GetUniqueID() ) )
				{
					AvatarData aData = new AvatarData();
					if ( RPGMCombatSystem.FindAvatarData( playerDeck.GetAvatarCode(), aData ) )
					{
						if ( (aData.RaceType == 0) || Global.IsDeckCaseRace( aData.RaceType, CardData.GetRace() ) )
						{
							decStatBase.AddStr	= aData.Str;
							decStatBase.AddDex	= aData.Dex;
							decStatBase.AddAgi	= aData.Agi;
							decStatBase.AddInt	= aData.Int;
							decStatBase.AddWis	= aData.Wis;
							decStatBase.AddCon	= aData.Con;
						}
					}
				}
				else
					CardData.BuildStatwithAvatar(-1); //다른 상황일때 초기화
			}
		}
		else	// 상세 팝업에서는 카드에 봐둔 정보를 사용한다.
		{
			// Outside deck edit, the avatar values stored on the card itself are used.
			decStatBase.AddStr	= CardData.GetAvatarStr();
			decStatBase.AddDex	= CardData.GetAvatarDex();
			decStatBase.AddAgi	= CardData.GetAvatarAgi();
			decStatBase.AddInt	= CardData.GetAvatarInt();
			decStatBase.AddWis	= CardData.GetAvatarWis();
			decStatBase.AddCon	= CardData.GetAvatarCon();
		}
		#endregion

		// Total stats as the card reports them. Only the amount by which they exceed the base
		// values appears in the labels.
		CardStatBase totalStatBase;
		totalStatBase.AddStr	= CardData.GetStrenth();
		totalStatBase.AddDex	= CardData.GetDexterity();
		totalStatBase.AddAgi	= CardData.GetAgility();
		totalStatBase.AddInt	= CardData.GetIntelligence();
		totalStatBase.AddWis	= CardData.GetWisdom();
		totalStatBase.AddCon	= CardData.GetConstitution();

		// Buff.
		StatusObj = ProgressObj.transform.Find("ProgressBar_BuffStr/Label").gameObject;
		// The label shows the base value, preceded by the bonus wrapped in NGUI color markup.
		// Example: total Str 58 and base 50 give "(+8)50" inside the color tags; a total equal to
		// or below the base shows just "50".
		if ( totalStatBase.AddStr - CardData.GetBaseStr() > 0 )
		{
			StatusObj.GetComponent<UILabel>().text = string.Format("[C79644](+{0})[-]{1}", totalStatBase.AddStr - CardData.GetBaseStr(), CardData.GetBaseStr());
		}
		else
			StatusObj.GetComponent<UILabel>().text = string.Format("{0}", CardData.GetBaseStr());

		StatusObj = ProgressObj.transform.Find("ProgressBar_BuffDex/Label").gameObject;
		if ( totalStatBase.AddDex - CardData.GetBaseDex() > 0 )
		{
			StatusObj.GetComponent<UILabel>().text = string.Format("[C79644](+{0})[-]{1}", totalStatBase.AddDex - CardData.GetBaseDex(), CardData.GetBaseDex());
		}
		else
			StatusObj.GetComponent<UILabel>().text = string.Format("{0}", CardData.GetBaseDex());

		StatusObj = ProgressObj.transform.Find("ProgressBar_BuffAgi/Label").gameObject;
		if ( totalStatBase.AddAgi - CardData.GetBaseAgi() > 0 )
		{
			StatusObj.GetComponent<UILabel>().text = string.Format("[C79644](+{0})[-]{1}", totalStatBase.AddAgi - CardData.GetBaseAgi(), CardData.GetBaseAgi());
		}
		else
			StatusObj.GetComponent<UILabel>().text = string.Format("{0}", CardData.GetBaseAgi());

		StatusObj = ProgressObj.transform.Find("ProgressBar_BuffInt/Label").gameObject;
		if ( totalStatBase.AddInt - CardData.GetBaseInt() > 0 )
		{
			StatusObj.GetComponent<UILabel>().text = string.Format("[C79644](+{0})[-]{1}", totalStatBase.AddInt - CardData.GetBaseInt(), CardData.GetBaseInt());
		}
		else
			StatusObj.GetComponent<UILabel>().text = string.Format("{0}", CardData.GetBaseInt());

		StatusObj = ProgressObj.transform.Find("ProgressBar_BuffWis/Label").gameObject;
		if ( totalStatBase.AddWis - CardData.GetBaseWis() > 0 )
		{
			StatusObj.GetComponent<UILabel>().text = string.Format("[C79644](+{0})[-]{1}", totalStatBase.AddWis - CardData.GetBaseWis(), CardData.GetBaseWis());
		}
		else
			StatusObj.GetComponent<UILabel>().text = string.Format("{0}", CardData.GetBaseWis());

		StatusObj = ProgressObj.transform.Find("ProgressBar_BuffCon/Label").gameObject;
		if ( totalStatBase.AddCon - CardData.GetBaseCon() > 0 )
		{
			StatusObj.GetComponent<UILabel>().text = string.Format("[C79644](+{0})[-]{1}", totalStatBase.AddCon- CardData.GetBaseCon(), CardData.GetBaseCon());
		}
		else
			StatusObj.GetComponent<UILabel>().text = string.Format("{0}", CardData.GetBaseCon());

		// Running totals kept as floats. Each later layer adds to them, which is what makes the
		// bars stack.
		float fBaseStr = CardData.GetBaseStr();
		float fBaseDex = CardData.GetBaseDex();
		float fBaseAgi = CardData.GetBaseAgi();
		float fBaseInt = CardData.GetBaseInt();
		float fBaseWis = CardData.GetBaseWis();
		float fBaseCon = CardData.GetBaseCon();

		// ProgressBar 
		// 1. base
		ProgressObj.transform.Find("ProgressBar_BaseStr").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)(fBaseStr * 0.01));
		ProgressObj.transform.Find("ProgressBar_BaseDex").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)(fBaseDex * 0.01));
		ProgressObj.transform.Find("ProgressBar_BaseAgi").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)(fBaseAgi * 0.01));
		ProgressObj.transform.Find("ProgressBar_BaseInt").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)(fBaseInt * 0.01));
		ProgressObj.transform.Find("ProgressBar_BaseWis").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)(fBaseWis * 0.01));
		ProgressObj.transform.Find("ProgressBar_BaseCon").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)(fBaseCon * 0.01));

		// 2. Status 업그레이드 수치
		ProgressObj.transform.Find("ProgressBar_AddStr").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)((fBaseStr + CardData.GetAddStr()) * 0.01));
		// Upgrade layer: base plus status upgrade points, drawn behind the later layers.
		ProgressObj.transform.Find("ProgressBar_AddDex").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)((fBaseDex + CardData.GetAddDex()) * 0.01));
		ProgressObj.transform.Find("ProgressBar_AddAgi").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)((fBaseAgi + CardData.GetAddAgi()) * 0.01));
		ProgressObj.transform.Find("ProgressBar_AddInt").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)((fBaseInt + CardData.GetAddInt()) * 0.01));
		ProgressObj.transform.Find("ProgressBar_AddWis").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)((fBaseWis + CardData.GetAddWis()) * 0.01));
		ProgressObj.transform.Find("ProgressBar_AddCon").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)((fBaseCon + CardData.GetAddCon()) * 0.01));

		// Row Data 에 +를 더해 저장
		fBaseStr += CardData.GetAddStr();
		// From here the running totals include upgrades, so the item layer is drawn on top of
		// them.
		fBaseDex += CardData.GetAddDex();
		fBaseAgi += CardData.GetAddAgi();
		fBaseInt += CardData.GetAddInt();
		fBaseWis += CardData.GetAddWis();
		fBaseCon += CardData.GetAddCon();

		// 3. Item 수치
		ProgressObj.transform.Find("ProgressBar_ItemStr").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)((fBaseStr + CardData.GetItemBrief().Str) * 0.01));
		// Item layer: base plus upgrades plus the item bonus from GetItemBrief.
		ProgressObj.transform.Find("ProgressBar_ItemDex").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)((fBaseDex + CardData.GetItemBrief().Dex) * 0.01));
		ProgressObj.transform.Find("ProgressBar_ItemAgi").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)((fBaseAgi + CardData.GetItemBrief().Agi) * 0.01));
		ProgressObj.transform.Find("ProgressBar_ItemInt").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)((fBaseInt + CardData.GetItemBrief().Int) * 0.01));
		ProgressObj.transform.Find("ProgressBar_ItemWis").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)((fBaseWis + CardData.GetItemBrief().Wis) * 0.01));
		ProgressObj.transform.Find("ProgressBar_ItemCon").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)((fBaseCon + CardData.GetItemBrief().Con) * 0.01));

		// 아이템 Stat 정보 더하기
		fBaseStr += CardData.GetItemBrief().Str;
		// The totals now include items. The deck layer adds the avatar bonus collected at the top
		// of the method.
		fBaseDex += CardData.GetItemBrief().Dex;
		fBaseAgi += CardData.GetItemBrief().Agi;
		fBaseInt += CardData.GetItemBrief().Int;
		fBaseWis += CardData.GetItemBrief().Wis;
		fBaseCon += CardData.GetItemBrief().Con;
		
		// 4. 덱 에이전트 효과
		ProgressObj.transform.Find("ProgressBar_DeckStr").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)((fBaseStr + decStatBase.AddStr) * 0.01));
		ProgressObj.transform.Find("ProgressBar_DeckDex").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)((fBaseDex + decStatBase.AddDex) * 0.01));
		ProgressObj.transform.Find("ProgressBar_DeckAgi").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)((fBaseAgi + decStatBase.AddAgi) * 0.01));
		ProgressObj.transform.Find("ProgressBar_DeckInt").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)((fBaseInt + decStatBase.AddInt) * 0.01));
		ProgressObj.transform.Find("ProgressBar_DeckWis").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)((fBaseWis + decStatBase.AddWis) * 0.01));
		ProgressObj.transform.Find("ProgressBar_DeckCon").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)((fBaseCon + decStatBase.AddCon) * 0.01));

		// 5. Buff ProgressBar 
		ProgressObj.transform.Find("ProgressBar_BuffStr").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)(CardData.GetStrenth() * 0.01));
		// The buff layer uses the card's total stats directly, not the running totals.
		ProgressObj.transform.Find("ProgressBar_BuffDex").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)(CardData.GetDexterity() * 0.01));
		ProgressObj.transform.Find("ProgressBar_BuffAgi").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)(CardData.GetAgility() * 0.01));
		ProgressObj.transform.Find("ProgressBar_BuffInt").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)(CardData.GetIntelligence() * 0.01));
		ProgressObj.transform.Find("ProgressBar_BuffWis").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)(CardData.GetWisdom() * 0.01));
		ProgressObj.transform.Find("ProgressBar_BuffCon").gameObject.GetComponent<UISlider>().sliderValue = CheckStatProgress((float)(CardData.GetConstitution() * 0.01));
    }

    /// <summary>
    /// Caps only the upper end; a negative value passes through unchanged.
    /// </summary>
    private float CheckStatProgress(float point)
    {
        if (point > 1.0f) return 1.0f;
        return point;
    }

    public void SetLevel()
    {
        SetLevel(CardData.GetLevel());
    }
    /// <summary>
    /// Draws level and rarity onto both the front sprite and the base card object, and writes the
    /// level label; for example, level 7 gives "7Lv".
    /// </summary>
    void SetLevel(int level)
    {
        GameObject cardObjFront = gameObject.transform.Find("Sprite_FrontCharacter").gameObject;

        if (cardObjFront != null)
        {
            SceneManager.SetLevelGradeOnCard(CardData.GetRarity(), level, cardObjFront, true);
        }

        
        GameObject cardObjBack = gameObject.transform.Find("BaseCardObj").gameObject;

        if (cardObjBack != null)
        {
            SceneManager.SetLevelGradeOnCard(CardData.GetRarity(), level, cardObjBack, true);
        }

        LevelLabel.text = string.Format("{0}Lv", level);
    }
    /// <summary>
    /// Attribute icons are drawn from CardData on both the front and the back card objects.
    /// </summary>
    void SetAttribute()
    {
        GameObject cardObjFront = gameObject.transform.Find("Sprite_FrontCharacter").gameObject;

        if (cardObjFront != null)
        {
            SceneManager.SetAttributeIconOnCard(CardData, cardObjFront, true);
        }
        
        GameObject cardObjBack = gameObject.transform.Find("BaseCardObj").gameObject;

        if (cardObjBack != null)
        {
            SceneManager.SetAttributeIconOnCard(CardData, cardObjBack, true);
        }
    }

    /// <summary>
    /// The slot is cleared before the equipment is set again, so items from a previously shown card
    /// do not remain.
    /// </summary>
    void SetItem()
    {
        ItemSlotObj.GetComponent<ItemSlot>().ReleaseToWeaponItem();
        ItemSlotObj.GetComponent<ItemSlot>().SetEquipItem();
    }

    public void SetExp()
    {
        SetExp(CardData.GetExp());
    }
    /// <summary>
    /// Fills the bar as exp divided by the next-level requirement, clamped to 0–1, and shows
    /// "value/required". When the requirement is 0 it returns at once, leaving the bar, the label
    /// and SavedExpValue as they were.
    /// </summary>
    void SetExp(int exp)
    {
        if(CardData.GetNextLevelExp() == 0)
        {
            return;
        }

        // Example: exp 150 of 300 gives 0.5; exp 450 of 300 gives 1.
        ExpProgressBar.sliderValue = Mathf.Clamp01((float)exp / (float)CardData.GetNextLevelExp());

        SavedExpValue = exp;

        GameObject obj = ExpProgressBar.transform.Find("Label").gameObject;
        if (obj)
        {
            int value = exp;
            // The lower bound is the value itself, so this only caps the number at the
            // requirement: 450 of 300 shows "300/300", while 150 shows "150/300".
            value = Mathf.Clamp(value, value, CardData.GetNextLevelExp());

            obj.GetComponent<UILabel>().text = string.Format("{0}/{1}", value, CardData.GetNextLevelExp());
        }
    }

    /// <summary>
    /// Draws level pips for skill slots 1–6; slot 0 is not drawn here. Slots without skill data are
    /// logged and skipped. A pip uses the attribute sprite when the skill level exceeds its index
    /// and the "None" sprite otherwise, so level 2 lights the first two of three pips.
    /// </summary>
    public void SetSkill()
    {
        for(int i = 1; i < 7; i++)
        {
            SkillData skData = CardData.GetSkillData(i);
			if (skData == null )
			{
				Debug.Log("[SetSkill][SkillManager]" + CardData.GetCode() + " : " + i);
				continue;
			}

            // 초기화
            int nMax = 0;

            // Normal Skill Level Setting.
            if (i == 5 && CardData.GetRandomSkillIndex() > -1) //랜덤스킬
            {
                // For a random skill, all four random phase groups are hidden first. Then only the
                // group chosen by the card's requested mana is shown; for example, a value of 3
                // shows "RandomSkill/Phase03".
                for (int j = 0; j < 4; ++j)
                {
                    string randomSkillPath = string.Format("SkillIcon/RandomSkill/Phase0{0}", j + 1);
                    GameObject hideobj = SkillInfoObj.transform.Find(randomSkillPath).gameObject;
                    hideobj.SetActive(false);
                } 
                nMax = 3;
                string path = string.Format("SkillIcon/RandomSkill/Phase0{0}", CardData.GetRequestMana(i));
                int skLevel = CardData.GetSkillLevel(i);
                GameObject obj = SkillInfoObj.transform.Find(path).gameObject;

                for (int index = 0; index < nMax; index++)
                {
                    GameObject levelObj = obj.transform.Find( string.Format("0{0}", (index + 1) ) ).gameObject;
                    UISprite levelSprite = levelObj.gameObject.GetComponent<UISprite>();
             
                    if (skLevel > index)
                        levelSprite.spriteName = GetSkillSpriteName( skData, true );
                    else
                        levelSprite.spriteName = GetSkillSpriteName (skData, false );

                    levelSprite.MakePixelPerfect();

                    levelObj.SetActive(true);
                }

                obj.SetActive(true);
            }
            else //일반 스킬
            {
                // Slots 1–5 map to "Skill/Phase0N" with three pips. Slot 6 uses "Skill/Phase05"
                // with a single pip, so it shares that group with slot 5 when the card has no
                // random skill.
                nMax = 3;
                string path = string.Format("SkillIcon/Skill/Phase0{0}", (i ));
                if (i == 6) // 전조현상
                {
                    nMax = 1;
                    path  = "SkillIcon/Skill/Phase05";
                }
                   
                int skLevel = CardData.GetSkillLevel(i);
                GameObject obj = SkillInfoObj.transform.Find(path).gameObject;

                for (int index = 0; index < nMax; index++)
                {
                    GameObject levelObj = obj.transform.Find( string.Format("0{0}", (index + 1) ) ).gameObject;
                    UISprite levelSprite = levelObj.gameObject.GetComponent<UISprite>();
             
                    if (skLevel > index)
                        levelSprite.spriteName = GetSkillSpriteName( skData, true );
                    else
                        levelSprite.spriteName = GetSkillSpriteName (skData, false );

                    levelSprite.MakePixelPerfect();
                }
            }
        }
        // The localized text is a format string; its first argument receives the card's remaining
        // skill points.
        SkillPointLabel.text = string.Format(RPGMLocalization.instance.Get(9,"STR_CardInformation_Points"), CardData.GetSkillPoint());

        // Besides drawing icons, SetSkillIcon selects skill button 0, opens its popup and switches
        // back from the status view.
        SetSkillIcon();
    }
    /// <summary>
    /// Redraws only the skill-point label, using the same format as SetSkill.
    /// </summary>
    public void RefreshSkillPoint()
    {
        SkillPointLabel.text = string.Format(RPGMLocalization.instance.Get(9,"STR_CardInformation_Points"), CardData.GetSkillPoint());
    }

    /// <summary>
    /// The skill popup and the status group are shown in turn: enabling status hides the popup, and
    /// disabling status shows it.
    /// </summary>
    void SetStatusUI(bool enabled)
    {
        if (SkillPopupObj != null)
            SkillPopupObj.SetActive(!enabled);

        StatusGroup.SetActive(enabled);
    }
    /// <summary>
    /// スキルステ表記 修正
    /// </summary>
    public void SetStatus()
    {
        // Writes the localized captions first, then the card's derived values and its six
        // resistances.
        StatusObj.transform.Find("Obj_Status/Obj_Label/Label_Attack").GetComponent<UILabel>().text = RPGMLocalization.instance.Get(0, "STR_ITEM_ABILITY_ATK");//공격력
        StatusObj.transform.Find("Obj_Status/Obj_Label/Label_MagicAttack").GetComponent<UILabel>().text = RPGMLocalization.instance.Get(0, "STR_ITEM_ABILITY_MPOW");
        StatusObj.transform.Find("Obj_Status/Obj_Label/Label_Defense").GetComponent<UILabel>().text = RPGMLocalization.instance.Get(0, "STR_ITEM_ABILITY_DEF");
        StatusObj.transform.Find("Obj_Status/Obj_Label/Label_Hp").GetComponent<UILabel>().text = RPGMLocalization.instance.Get(0, "STR_ITEM_ABILITY_HP");
        StatusObj.transform.Find("Obj_Status/Obj_Label/Label_CDReduce").GetComponent<UILabel>().text = RPGMLocalization.instance.Get(0, "STR_ITEM_ABILITY_CS");
        StatusObj.transform.Find("Obj_Status/Obj_Label/Label_ASReduce").GetComponent<UILabel>().text = RPGMLocalization.instance.Get(0, "STR_ITEM_ABILITY_AS");
        StatusObj.transform.Find("Obj_Status/Obj_Label/Label_AttackRating").GetComponent<UILabel>().text = RPGMLocalization.instance.Get(0, "STR_ITEM_ABILITY_AR");
        StatusObj.transform.Find("Obj_Status/Obj_Label/Label_Dodge").GetComponent<UILabel>().text = RPGMLocalization.instance.Get(0, "STR_ITEM_ABILITY_DODGE");
        StatusObj.transform.Find("Obj_Status/Obj_Label/Label_Mentality").GetComponent<UILabel>().text = RPGMLocalization.instance.Get(0, "STR_ITEM_ABILITY_MENTALITY");

        StatusObj.transform.Find("Obj_Status/Obj_Number/Label_Attack").GetComponent<UILabel>().text = string.Format("{0}", CardData.GetAtkPower());
        StatusObj.transform.Find("Obj_Status/Obj_Number/Label_MagicAttack").GetComponent<UILabel>().text = string.Format("{0}", CardData.GetMagicAtkPower());

        // Values of 5 or more are shown as the immune text. Below that, the fraction is shown as a
        // percentage truncated to two decimals; for example, 0.12345 becomes 1234 × 0.01 = 12.34%.
        if (CardData.GetDefence() >= 5f)
            StatusObj.transform.Find("Obj_Status/Obj_Number/Label_Defense").GetComponent<UILabel>().text = RPGMLocalization.instance.Get(0, "STR_TEXT_IMMUNE");
        else
            StatusObj.transform.Find("Obj_Status/Obj_Number/Label_Defense").GetComponent<UILabel>().text = string.Format("{0}%", (int)(CardData.GetDefence() * 10000) * 0.01);

        StatusObj.transform.Find("Obj_Status/Obj_Number/Label_Hp").GetComponent<UILabel>().text = string.Format("{0}", CardData.GetMaxHealth());
        // Cooldown and attack-speed rates are scaled by 100 only, so they are displayed as already
        // being percentages: 12.345 shows as 12.34%.
        StatusObj.transform.Find("Obj_Status/Obj_Number/Label_CDReduce").GetComponent<UILabel>().text = string.Format("{0}%", (int)(CardData.GetCDRate() * 100) * 0.01);
        StatusObj.transform.Find("Obj_Status/Obj_Number/Label_ASReduce").GetComponent<UILabel>().text = string.Format("{0}%", (int)(CardData.GetASRate() * 100) * 0.01);
        StatusObj.transform.Find("Obj_Status/Obj_Number/Label_AttackRating").GetComponent<UILabel>().text = string.Format("{0}%", (int)(CardData.GetAccuracyRating() * 10000) * 0.01);
        StatusObj.transform.Find("Obj_Status/Obj_Number/Label_Dodge").GetComponent<UILabel>().text = string.Format("{0}%", (int)(CardData.GetDodgeRating() * 10000) * 0.01);
        // Hit recovery is cast to int with no scaling, so 37.9 shows as 37%.
        StatusObj.transform.Find("Obj_Status/Obj_Number/Label_Mentality").GetComponent<UILabel>().text = string.Format("{0}%", (int)CardData.GetHitRecoveryRate());

        // Each resistance follows the defence rule: 5 or more shows the immune text; otherwise the
        // fraction is shown as a percentage truncated to two decimals.
        if (CardData.GetMagicResist((int)ESKILL_ATTRIBUTE.ACS_Water) >= 5f)
            StatusObj.transform.Find("Obj_Resist/Obj_Number/Label_Cold").GetComponent<UILabel>().text = RPGMLocalization.instance.Get(0, "STR_TEXT_IMMUNE");
        else
            StatusObj.transform.Find("Obj_Resist/Obj_Number/Label_Cold").GetComponent<UILabel>().text = string.Format("{0}%", (int)(CardData.GetMagicResist((int)ESKILL_ATTRIBUTE.ACS_Water) * 10000) * 0.01);
        if (CardData.GetMagicResist((int)ESKILL_ATTRIBUTE.ACS_Fire) >= 5f)
            StatusObj.transform.Find("Obj_Resist/Obj_Number/Label_Fire").GetComponent<UILabel>().text = RPGMLocalization.instance.Get(0, "STR_TEXT_IMMUNE");
        else
            StatusObj.transform.Find("Obj_Resist/Obj_Number/Label_Fire").GetComponent<UILabel>().text = string.Format("{0}%", (int)(CardData.GetMagicResist((int)ESKILL_ATTRIBUTE.ACS_Fire) * 10000) * 0.01);
        if (CardData.GetMagicResist((int)ESKILL_ATTRIBUTE.ACS_Holy) >= 5f)
            StatusObj.transform.Find("Obj_Resist/Obj_Number/Label_Holy").GetComponent<UILabel>().text = RPGMLocalization.instance.Get(0, "STR_TEXT_IMMUNE");
        else
            StatusObj.transform.Find("Obj_Resist/Obj_Number/Label_Holy").GetComponent<UILabel>().text = string.Format("{0}%", (int)(CardData.GetMagicResist((int)ESKILL_ATTRIBUTE.ACS_Holy) * 10000) * 0.01);
        if (CardData.GetMagicResist((int)ESKILL_ATTRIBUTE.ACS_Dark) >= 5f)
            StatusObj.transform.Find("Obj_Resist/Obj_Number/Label_Dark").GetComponent<UILabel>().text = RPGMLocalization.instance.Get(0, "STR_TEXT_IMMUNE");
        else
            StatusObj.transform.Find("Obj_Resist/Obj_Number/Label_Dark").GetComponent<UILabel>().text = string.Format("{0}%", (int)(CardData.GetMagicResist((int)ESKILL_ATTRIBUTE.ACS_Dark) * 10000) * 0.01);
        if (CardData.GetMagicResist((int)ESKILL_ATTRIBUTE.ACS_Nature) >= 5f)
            StatusObj.transform.Find("Obj_Resist/Obj_Number/Label_Nature").GetComponent<UILabel>().text = RPGMLocalization.instance.Get(0, "STR_TEXT_IMMUNE");
        else
            StatusObj.transform.Find("Obj_Resist/Obj_Number/Label_Nature").GetComponent<UILabel>().text = string.Format("{0}%", (int)(CardData.GetMagicResist((int)ESKILL_ATTRIBUTE.ACS_Nature) * 10000) * 0.01);
        if (CardData.GetMagicResist((int)ESKILL_ATTRIBUTE.ACS_Arcane) >= 5f)
            StatusObj.transform.Find("Obj_Resist/Obj_Number/Label_Arcane").GetComponent<UILabel>().text = RPGMLocalization.instance.Get(0, "STR_TEXT_IMMUNE");
        else
            StatusObj.transform.Find("Obj_Resist/Obj_Number/Label_Arcane").GetComponent<UILabel>().text = string.Format("{0}%", (int)(CardData.GetMagicResist((int)ESKILL_ATTRIBUTE.ACS_Arcane) * 10000) * 0.01);

        // Chracteristic.
        string raceAbilityCode = string.Format("STR_{0}", CardData.GetRaceAbilSkillCode());
        // Category 3 of the localization table is queried with "STR_" plus the race ability code.
        string raceAbilityText = RPGMLocalization.instance.Get(3, raceAbilityCode);

        // A result equal to the bare prefix "STR_" is replaced with an empty label.
        if (raceAbilityText == "STR_")
            raceAbilityText = string.Empty;

        StatusObj.transform.Find("Charcteristic/Label_charcteristic").GetComponent<UILabel>().text = raceAbilityText;
    }

    /// <summary>
    /// Fills the skill popup for one slot of the current card. When the panel is hidden, it only
    /// clears the pending popup action. A slot without skill data leaves the popup as it is.
    /// </summary>
    public void SetSkillPopup(int index)
    {
        if (!CardBackObj.activeSelf)
        {
            CurrentPopupType = EPOPUP_TYPE.EPPTYPE_NONE;
            return;
        }

        SkillData skData = GetCardData().GetSkillData(index);

		if ( skData != null )
		{
			InternalSetSkillPopup(CardData, skData);
		}
    }
    /// <summary>
    /// Variant that also works while the panel is hidden: in that case it stores the given card in
    /// CardData without the rest of the refresh. An index of -1 returns right after that step.
    /// </summary>
    public void SetSkillPopup(PlayerCard card, int index)
    {
        if (!CardBackObj.activeSelf)
        {
            Start();
            CardData = card;
        }

        if (index == -1)
            return;

        SkillData skData = card.GetSkillData(index);

		if ( skData != null )
		{
			InternalSetSkillPopup(card, skData);
		}
    }

    /// <summary>
    /// The skill's slot is found by matching its code against the card's seven skill codes. That
    /// slot decides the displayed level, the pip rules and the upgrade-complete marker.
    /// </summary>
    public void InternalSetSkillPopup(PlayerCard card, SkillData skData)
    {
        GameObject tempObj = null;

        UISprite sprite;
        UILabel label;

        // 카드 보유 스킬 보유 확인
        int skillSlot = GetSkillSlot(card, skData.Brief.Code);
        int skLevel = card.GetSkillLevel(skillSlot);

        if (skData == null)
        {
            Debug.Log("SetSkillPopup() -> Not Found Skill : " + card.GetCode());
            return;
        }

        // Skill Icon
        tempObj = SkillPopupObj.transform.Find("SkillIcon/SkillIcon").gameObject;

        // The attribute sprite is used when the card has a skill code in that slot; otherwise the
        // sprite name is cleared.
        if (tempObj)
        {
            sprite = tempObj.GetComponent<UISprite>();

            string code = card.GetSkillCode(skillSlot);

            if (code != null)
            {
                sprite.spriteName = GetSkillSpriteName( skData, true );
            }
            else
                sprite.spriteName = null;

            sprite.MakePixelPerfect();
        }
        // Skill Level
        tempObj = SkillPopupObj.transform.Find("SkillIcon/Level").gameObject;

        if (tempObj)
        {
            // Three pips, lit up to the skill level. Slots 0 and 6 have a single level, so their
            // unlit pips after the first are hidden; for example, slot 6 at level 0 shows one
            // "Off" pip. Every pip is re-activated on each call because a previous skill may have
            // hidden it.
            for (int i = 0; i < 3; i++)
            {
                GameObject levelObj = tempObj.transform.Find(string.Format("0{0}", (i + 1))).gameObject;

                levelObj.SetActive(true);
                if (skLevel > i)
                {
                    levelObj.GetComponent<UISprite>().spriteName = "SkillPoint_On";
                }
                else
                {
                    levelObj.GetComponent<UISprite>().spriteName = "SkillPoint_Off";
                    
                    // 기본공격과 전조현상은 한 단계의 레벨만 가진다.
                    if( skillSlot == 0 || skillSlot == 6 )
                    {
                        if( i != 0 )
                            levelObj.SetActive(false);
                    }
                }

                levelObj.GetComponent<UISprite>().MakePixelPerfect();
            }
        }

        // Skill Name.
        tempObj = SkillPopupObj.transform.Find("Label_SkillName").gameObject;

        if (tempObj)
        {
            label = tempObj.GetComponent<UILabel>();

            if (label != null)
            {
                // The name is looked up in category 2. An empty result falls back to the
                // basic-skill name. The label reads: level caption, level, a space, then the name.
                string nameCode = string.Format("STR_{0}", skData.Brief.Code);
                string name = string.Empty;

                if (RPGMLocalization.instance.Get(2, nameCode) == string.Empty)
                    name = RPGMLocalization.instance.Get(0, "STR_NAME_BASIC_SKILL");
                else
                    name = RPGMLocalization.instance.Get(2, nameCode);

                label.text = string.Format("{0}{1} {2}", RPGMLocalization.instance.Get(0, "STR_NAME_SKILL_LEVEL"), skLevel, name);
            }
        }
        // Skill Info.
        tempObj = SkillPopupObj.transform.Find("Label_SkillInfo").gameObject;

        if (tempObj)
        {
            // Cleared before appending, so text from an earlier skill does not remain.
            label = tempObj.GetComponent<UILabel>();
            label.text = string.Empty;

            if (label != null)
            {
                label.text += MakeSkillDescription(card, skData, skLevel);
            }
        }

        // Upgrade-complete marker: never shown for slot 0, decided by Global.CheckSkillLevel for
        // the player's own cards, hidden for sub cards, and left unchanged for any other card
        // type.
        GameObject obj = SkillPopupObj.transform.Find("UpgradeCompleteObj").gameObject;

        if (skillSlot == 0)
        {
            //All Card Default Skill
            obj.SetActive(false);
        }
        else if (CardBackType == ECARDBACK_TYPE.ECBTYPE_CARD)
        {
            obj.SetActive(Global.CheckSkillLevel(card, skillSlot));
        }
        else if (CardBackType == ECARDBACK_TYPE.ECBTYPE_SUBCARD)
        {
            obj.SetActive(false);
        }
    }

    public void SetResetPopup()
    {
    }

    /// <summary>
    /// Builds the icon sprite name from the skill's balance type and attribute names:
    /// "&lt;balance&gt;_&lt;attr&gt;" when lit, "&lt;balance&gt;_None" when unlit.
    /// </summary>
    string GetSkillSpriteName(SkillData skData, bool state)
    {
        string name = string.Empty;

        if (state)
            name = string.Format("{0}_{1}", 
                                 Global.GetBalanceTypeName((ESKILL_BALANCETYPE)skData.Brief.AggressiveType), 
                                 Global.GetSkillAttrName((ESKILL_ATTRIBUTE)skData.Brief.Attr));
        else
            name = string.Format("{0}_None", 
                                 Global.GetBalanceTypeName((ESKILL_BALANCETYPE)skData.Brief.AggressiveType));

        return name;
    }

    /// <summary>
    /// Looks up the player's owned copy of the shown card by unique ID.
    /// </summary>
    PlayerCard GetMyCardData()
    {
        PlayerCard card;
        card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(CardData.GetUniqueID());
        return card;
    }

    /// <summary>
    /// Switches the panel to the status view, which hides the skill popup.
    /// </summary>
    public void OnStatusClick()
    {
        bStatusEnabled = true;
        SetStatusUI(bStatusEnabled);
    }

    /// <summary>
    /// Opens slot 0's skill popup, except in limited PVE, where the click does nothing.
    /// </summary>
    public void OnCombinationPopup()
    {
		if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_LimitedPVE) //레이드는 조합식 팝업 비활성화
		{
			return;
		}

        SetSkillPopup(0);
    }

    /// <summary>
    /// Sets the skill help context and shows the popup without changing which skill it holds.
    /// </summary>
    public void OnSkillPopup()
    {
        SceneManager.Instance.SetCurrentHelpStatus(EHELP_STATUS.EHSTATUS_HELP_SKILL);
        SkillPopupObj.SetActive(true);
    }
    public void OnStatPopup()
    {
        SceneManager.Instance.SetCurrentHelpStatus( EHELP_STATUS.EHSTATUS_HELP_STATUS );
        SetSkillPopup(0);
    }

    /// <summary>
    /// Joker cards have no skill buttons, so the method returns at once for them. For random slot
    /// 5, the button is moved vertically to the height of the button whose number equals the card's
    /// requested mana. Then button 0 is checked, its popup is filled, and the status view is turned
    /// off.
    /// </summary>
    public void SetSkillIcon()
    {
        if (CardBackType == ECARDBACK_TYPE.ECBTYPE_JOKERCARD)
            return;

        Debug.Log(CardBackType);

        GameObject skillButtons = gameObject.transform.Find("BaseCardObj/SkillGroup").gameObject;

        for (int i = 0; i < 7; i++)
        {
            SkillData skData = CardData.GetSkillData(i);

            if (skData == null)
                continue;

            GameObject skillButton = skillButtons.transform.Find(string.Format("SkillButton{0}", (i))).gameObject;

            if (i == 5)
            {
                if (CardData.GetRandomSkillIndex() > -1)
                {
                    GameObject randomLabel = skillButtons.transform.Find(string.Format("SkillButton{0}", (CardData.GetRequestMana(i)))).gameObject;

                    // Only y is copied; x and z stay. For example, requested mana 3 moves
                    // SkillButton5 to SkillButton3's height.
                    skillButton.transform.localPosition = new Vector3(skillButton.transform.localPosition.x,
                                                                      randomLabel.transform.localPosition.y,
                                                                      skillButton.transform.localPosition.z);

                }
            }
        }

        GameObject button = skillButtons.transform.Find("SkillButton0").gameObject;
        button.GetComponent<UICheckbox>().isChecked = true;

        SetSkillPopup(0);

        bStatusEnabled = false;
        SetStatusUI(bStatusEnabled);
    }

    /// <summary>
    /// Decides whether a skill slot can be raised on the owned copy. The answer is always false for
    /// slot 0, when there is no owned copy, or when no skill points remain. Slot 6 can only go from
    /// 0 to 1; the other slots go up to 3.
    /// </summary>
    bool CheckDoLevelUP(int index)
    {
        if (index == 0) 
            return false;

        PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(CardData.GetUniqueID());

        if (card != null)
        {
            if (card.GetSkillPoint() == 0)
                return false;
            if( index == 6 )
				return card.GetSkillLevel(index) > 0 ? false : true;
			return card.GetSkillLevel(index) > 2 ? false : true;
        }
        return false;
    }

    /// <summary>
    /// Maps a button index to a level-up action; for example, index 3 gives EPPTYPE_SKILLUP3. Index
    /// 0 gives the value one below EPPTYPE_SKILLUP1, so only indices 1–6 reach the level-up case in
    /// OnPopup_Confirm. The popup is filled before the action and slot are recorded.
    /// </summary>
    void ProcessSkillButtonClick(int index)
    {
        EPOPUP_TYPE popup = EPOPUP_TYPE.EPPTYPE_SKILLUP1 + index - 1;

        UnityEngine.Debug.Log(CardBackType);

        SetSkillPopup(index);
        CurrentPopupType = popup;
        SelectSkillIndex = index;

		UnityEngine.Debug.Log("CurrentPopupType=" + CurrentPopupType.ToString());
    }

	public void OnSkillButton0()
	{
		ProcessSkillButtonClick(0);
	}

    /// <summary>
    /// When the popup is closed, the top menu's skill tab is sent an OnClick message before the
    /// popup is shown, so the tab state matches the popup.
    /// </summary>
    void ActiveSkillPopup()
	{
		if (!SkillPopupObj.activeSelf)
		{
			CardBackObj.transform.Find("00_TopMenu/02_SKill").gameObject.SendMessage("OnClick");
			SkillPopupObj.SetActive(true);
		}
	}

	/// <summary>
	/// Buttons 1–6 also open the popup; button 0 only refreshes its contents.
	/// </summary>
	public void OnSkillButton1()
	{
		ProcessSkillButtonClick(1);
		ActiveSkillPopup();
	}

	public void OnSkillButton2()
	{
		ProcessSkillButtonClick(2);
		ActiveSkillPopup();
	}

	public void OnSkillButton3()
	{
		ProcessSkillButtonClick(3);
		ActiveSkillPopup();
	}

	public void OnSkillButton4()
	{
		ProcessSkillButtonClick(4);
		ActiveSkillPopup();
	}

	public void OnSkillButton5()
	{
		ProcessSkillButtonClick(5);
		ActiveSkillPopup();
	}

	public void OnSkillButton6()
	{
		ProcessSkillButtonClick(6);
		ActiveSkillPopup();
	}

    /// <summary>
    /// Dialog cancel callback; discards the pending action.
    /// </summary>
    void OnPopup_Cancel()
    {
        CurrentPopupType = EPOPUP_TYPE.EPPTYPE_NONE;
    }

    /// <summary>
    /// Confirm callback for the dialogs this panel pushes. Nothing happens during battle or for sub
    /// and joker cards, since these actions need the server. The pending action chooses the
    /// request: skill reset, level-up of SelectSkillIndex, experience boost purchase, limited PVE
    /// reset, or opening the rune shop when runes were short.
    /// </summary>
    public void OnPopup_Confirm()
    {
        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_BATTLE)
            return;

		if ( CardBackType != ECARDBACK_TYPE.ECBTYPE_CARD )	//스킬 초기화 & 스킬 강화 시 서버 연동이 필요하여 카드 타입 체크
			return;

        switch (CurrentPopupType)
        {
            case EPOPUP_TYPE.EPPTYPE_RESET:
				{
                    NetworkManager.RPGMInterface.SendCardSkillReset(CardData.GetUniqueID());
				}
                break;
        
            case EPOPUP_TYPE.EPPTYPE_SKILLUP1:
            case EPOPUP_TYPE.EPPTYPE_SKILLUP2:
            case EPOPUP_TYPE.EPPTYPE_SKILLUP3:
            case EPOPUP_TYPE.EPPTYPE_SKILLUP4:
            case EPOPUP_TYPE.EPPTYPE_SKILLUP5:
            case EPOPUP_TYPE.EPPTYPE_SKILLUP6:
				{
                    NetworkManager.RPGMInterface.SendCardSkillLevelUp(CardData.GetUniqueID(), SelectSkillIndex);
				}
                break;

			case EPOPUP_TYPE.EPPTYPE_EXP2X_NOTENOUGHRUNE:
				{
					PopupScene.Instance.ShowBuyPopupRune();
				}
				break;

			case EPOPUP_TYPE.EPPTYPE_EXP2X:
			{
				NetworkManager.RPGMInterface.SendPktBuyCardExpBoost(CardData.GetUniqueID());
			}
			break;

			case EPOPUP_TYPE.EPPTYPE_LIMITEDPVE_RESET:
				{
					NetworkManager.RPGMInterface.SendLimitedPVECardSkillReset(CardData.GetUniqueID());
				}
				break;
        }
    }

    public void OnSkillPopupCancel()
    {
        SkillPopupObj.SetActive(false);
    }

    /// <summary>
    /// Chooses how a skill reset is offered. In limited PVE a free reset dialog is pushed. A
    /// level-11 card whose level-11 date is set gets a free reset unless it still has 11 skill
    /// points. Otherwise the reset costs gold, or a recharge prompt appears when the player cannot
    /// afford it.
    /// </summary>
    public void OnResetClick()
    {
        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_BATTLE)
            return;
        if (CardBackType != ECARDBACK_TYPE.ECBTYPE_CARD)
            return;
        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_BATTLE)
            return;

		if (SceneManager.Instance.GetGameModeType() == EGameMode_Type.GameMode_LimitedPVE) //레이드 인......!
		{
			CurrentPopupType = EPOPUP_TYPE.EPPTYPE_LIMITEDPVE_RESET;

			string confirmMsg = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_RESET_SKILL_FREE");
			string confirmTitle = RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_ALERT");

			PopupManager.Instance.PushPopupDialog(confirmMsg, confirmTitle, (int)EPOPUP_CONTROL_TYPE.EPCTYPE_OKCANCEL, OnPopup_Confirm, OnSkillResetCancle);
		}
        else if (CardData.GetLevel() == 11 && CardData.GetLevel11Date() > 0)
        {
            // 11레벨 사용중일때는 스킬 초기화비가 무료이다.
            // 11레벨 무료인때 스킬포인트 11일때 초기화 방지.
            if (CardData.GetSkillPoint() == 11)
                return;

            CurrentPopupType = EPOPUP_TYPE.EPPTYPE_RESET;

            string confirmMsg = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_RESET_SKILL_FREE");
            string confirmTitle = RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_ALERT");

            PopupManager.Instance.PushPopupDialog(confirmMsg, confirmTitle, (int)EPOPUP_CONTROL_TYPE.EPCTYPE_OKCANCEL, OnPopup_Confirm, OnSkillResetCancle);
        }
        else
        {
            // No spent skill points means there is nothing to reset.
            if (CardData.GetLevel() - CardData.GetSkillPoint() == 0)
                return;

            // The price is 8 gold per spent point beyond the first. Example: level 8 with 3
            // unspent points gives (8 − 3 − 1) × 8 = 32.
            long price = (CardData.GetLevel() - CardData.GetSkillPoint() - 1) * 8;

            // When gold is short, a single-button dialog leads to the gold shop and no cancel
            // callback is given.
            if (PlayerPawn.Instance.MyGold < price)
            {
                string confirmMsg = string.Format(RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_RESET_GOLDRECHARGE"), price);
                string confirmTitle = RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_ALERT");
                
				PopupManager.Instance.PushPopupDialog(confirmMsg, confirmTitle, (int)EPOPUP_CONTROL_TYPE.EPCTYPE_OK, OnClickBuyGold, null);
			}
            else
            {
                string confirmMsg = string.Format(RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_RESET_SKILL"), price);
                string confirmTitle = RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_RESET_SKILL");

                PopupManager.Instance.PushPopupDialog(confirmMsg, confirmTitle, (int)EPOPUP_CONTROL_TYPE.EPCTYPE_OKCANCEL, OnPopup_Confirm, OnSkillResetCancle);
            }
            // Set in both branches, including the gold-shortage one, whose OK opens the gold shop
            // instead of calling OnPopup_Confirm.
            CurrentPopupType = EPOPUP_TYPE.EPPTYPE_RESET;
        }
    }

    /// <summary>
    /// Cancel callback for reset dialogs. It restores the pending action to the level-up implied by
    /// the highlighted skill phase, taking the first active one of PhaseBGSprite01–05. Positions
    /// 1–4 give SKILLUP1–4 and position 5 gives SKILLUP6. When none is active, the result is
    /// SKILLUP5 if the random phase highlight is on, otherwise RESET.
    /// </summary>
    void OnSkillResetCancle()
    {
        int index = -1;

        for (int i = 0; i < 5; i++)
        {
            if(SkillInfoObj.transform.Find(string.Format("PhaseSelected/PhaseBGSprite0{0}", (i + 1))).gameObject.activeSelf)
            {
                index = i;
                break;
            }
        }

        if (index == -1)
        {
            if(SkillGroup.transform.Find("SkillButton5/PhaseBGSpriteR").gameObject.activeSelf)
                CurrentPopupType = EPOPUP_TYPE.EPPTYPE_SKILLUP5;
            else
                CurrentPopupType = EPOPUP_TYPE.EPPTYPE_RESET;
            
        }
        else if (index == 4)
        {
            CurrentPopupType = EPOPUP_TYPE.EPPTYPE_SKILLUP6;
        }
        else
        {
            // Example: index 2, from PhaseBGSprite03, gives EPPTYPE_SKILLUP3.
            CurrentPopupType = (EPOPUP_TYPE)(EPOPUP_TYPE.EPPTYPE_SKILLUP1 + index);
        }
    }

	/// <summary>
	/// OK callback of the gold-shortage dialog.
	/// </summary>
	void OnClickBuyGold()
	{
		PopupScene.Instance.ShowBuyPopupGold();
	}

    /// <summary>
    /// Offers the experience boost only for the player's own card that is not already boosted, is
    /// below level 10, and only outside battle.
    /// </summary>
    public void OnExp2xClick()
    {
		if ( this.CardData.IsExpBoost() )
			return;

        if (CardData.GetLevel() >= 10 && !this.CardData.IsExpBoost())
            return;

        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_BATTLE)
            return;
        if (CardBackType != ECARDBACK_TYPE.ECBTYPE_CARD)
            return;

        // The rune price grows by a factor of 1.5 per rarity step and is rounded: rarity 0 costs
        // 3, and rarity 2 costs round(6.75) = 7.
        int price = Mathf.RoundToInt(3f * Mathf.Pow( 1.5f, CardData.GetRarity()));

        // When runes are short, the dialog shows the missing amount, and confirming it opens the
        // rune shop through EPPTYPE_EXP2X_NOTENOUGHRUNE.
        if (price > PlayerPawn.Instance.MyRune)
        {
            CurrentPopupType = EPOPUP_TYPE.EPPTYPE_EXP2X_NOTENOUGHRUNE;
			string confirmMsg = string.Format(RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_RECHARGE_RUNE_DATA"), price - PlayerPawn.Instance.MyRune);       
			PopupManager.Instance.PushPopupDialogLocalized(confirmMsg, "STR_POPUP_TITL_BUY", (int)EPOPUP_CONTROL_TYPE.EPCTYPE_OKCANCEL, OnPopup_Confirm, OnPopup_Cancel);
        }
        else
        {
            string confirmMsg = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_BUY_EXP2X");

            string formatMsg = string.Format(confirmMsg, price);
            string confirmTitle = RPGMLocalization.instance.Get(0, "STR_POPUP_TITL_BUY");

            CurrentPopupType = EPOPUP_TYPE.EPPTYPE_EXP2X;
            PopupManager.Instance.PushPopupDialog(formatMsg, confirmTitle, (int)EPOPUP_CONTROL_TYPE.EPCTYPE_OKCANCEL, OnPopup_Confirm, OnPopup_Cancel);
        }
    }

    /// <summary>
    /// Takes the localized description from category 3 for the skill code, with its placeholders
    /// filled by CardDescParser for the given card and level.
    /// </summary>
    public string MakeSkillDescription(PlayerCard card, SkillData skData, int SkillLv)
    {
        CardDescParser descParser = new CardDescParser(card);

        string name = string.Format("STR_{0}", skData.Brief.Code);
        string desc = descParser.GetParsedString(RPGMLocalization.instance.Get(3, name), SkillLv);

        return string.Format("{0}", desc);
    }

    /// <summary>
    /// Applies a level-up to the owned copy only: the slot's level rises by one and one skill point
    /// is spent. The owned copy then becomes CardData, the pips are redrawn and the popup closes.
    /// Nothing changes when CardData is null or no owned copy is found.
    /// </summary>
    void ProcessLocalCardSkillLevelUp()
    {
        if (CardData != null)
        {
            PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID(CardData.GetUniqueID());

            if (card != null)
            {
                // 카드 스킬 강화.
                card.SetSkillLevel(SelectSkillIndex, card.GetSkillLevel(SelectSkillIndex) + 1);
                card.SetSkillPoint(card.GetSkillPoint() - 1);
                CardData = card;
                SetSkill();
                SkillPopupObj.SetActive(false);
            }
            else
                UnityEngine.Debug.Log("OnSkillLevelPopup_Confirm() : Can not find the card " + CardData.GetUniqueID());
        }
        else
            UnityEngine.Debug.Log("OnSkillLevelPopup_Confirm() : Can not find the card");
    }

    /// <summary>
    /// Turns on the level-up icon effect under SkillInfoObj. Slot 5 uses the Random frame numbered
    /// by requested mana, slot 6 uses Normal frame 5, and the other slots use their own index. For
    /// example, slot 6 at level 1 gives "Icon_Eff/Normal/Icon_Eff(5_1)". A missing path is logged
    /// as an error.
    /// </summary>
    void PlaySkillLevelUpEffect(int skillIndex, int skillLevel)
    {
        int index;
        string framePath;

        if (skillIndex == 5)
        {
            framePath = "Random";
            index = CardData.GetRequestMana(skillIndex);
        }
        else if (skillIndex == 6)
        {
            framePath = "Normal";
            index = 5;
        }
        else
        {
            framePath = "Normal";
            index = skillIndex;
        }

        string effectPath = string.Format("Icon_Eff/{0}/Icon_Eff({1}_{2})", framePath, index, skillLevel);

        Transform effectObj = SkillInfoObj.transform.Find(effectPath);
        if (effectObj != null)
        {
            effectObj.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError(effectPath + " Not found!");
        }
    }

    /// <summary>
    /// Handles a level-up result. The received card replaces CardData before anything is drawn;
    /// then the pips, the effect, the popup and the power points are refreshed. result becomes
    /// false once no skill points remain and is passed to the deck edit or result scene, which
    /// update only the upgraded card.
    /// </summary>
    public void ProcessReceivedCardSkillLevelUp(PlayerCard mycard, int skillIndex)
    {
        // 진행 방법에 따라 정보가 다를 수 있으니 가장 위쪽에 둔다 
        CardData = mycard;
        SetSkill();

        PlaySkillLevelUpEffect(skillIndex, mycard.GetSkillLevel(skillIndex));

        // 강화 후 갱신된 skillData로 다시 팝업 set
        SkillData skData = GetCardData().GetSkillData(skillIndex);
        if (skData != null)
        {
            InternalSetSkillPopup(CardData, skData);
        }

        bool result = true;

        if (CardData.GetSkillPoint() == 0)
        {
            result = false;
        }

		RefreshCardPowerPoint(mycard);

        // 진행상태에 따라 마지막으로 쌓인 부분만 갱신 하도록 알려준다 	
        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_DECKEDIT && SceneManager.Instance.DeckScene)
        {
            SceneManager.Instance.DeckScene.RefreshSkillPoint(CardData, result);            
        }
        // 리절트 출력중이면 결과화면에 강화요청한 항목만 UI갱신 하도록 알려준다
        else if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_RESULT
            && SceneManager.Instance.resultScene)
        {
            SceneManager.Instance.resultScene.UpgradeSlot(mycard.GetUniqueID());
            SceneManager.Instance.resultScene.RefreshSkillPoint(CardData, result);
        }
    }

    /// <summary>
    /// Handles a reset result. The received card becomes CardData, the pips are redrawn, the popup
    /// closes and the power points are refreshed. In deck edit, the party power point is also
    /// recomputed.
    /// </summary>
    public void ProcessReceivedCardSkillReset(PlayerCard mycard)
    {
        // 진행 방법에 따라 정보가 다를 수 있으니 가장 위쪽에 둔다 
        CardData = mycard;
        SetSkill();

        if (SkillPopupObj != null)
            SkillPopupObj.SetActive(false);

        RefreshCardPowerPoint(mycard);

        // 덱 편집 중이면 파티 파워 포인트를 갱신 하도록 알려준다 
        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_DECKEDIT)
        {
            SceneManager.Instance.DeckScene.RefreshPartyPowerPoint();
        }
    }

    /// <summary>
    /// Turns on the card effect for a stat step, a random skill or an upgrade. For stat steps it
    /// also shows the stat's icon unless the stat is EST_NONE; those object names are built from
    /// the enums' numeric values. For any type other than ECETYPE_NONE, the object tagged
    /// "UpGradeGroup" is also told to play its effect.
    /// </summary>
    public void PlayCardEffect(ESTAT_ATTRIBUTE stat, ECARDEFFECT_TYPE type)
    {
        GameObject statObject = CardEffectObj.transform.Find("Icon_Stat").gameObject;

        switch (type)
        {
            case ECARDEFFECT_TYPE.ECETYPE_STAT1:
            case ECARDEFFECT_TYPE.ECETYPE_STAT2:
            case ECARDEFFECT_TYPE.ECETYPE_STAT3:
            case ECARDEFFECT_TYPE.ECETYPE_STAT4:
            case ECARDEFFECT_TYPE.ECETYPE_STAT5:
                CardEffectObj.gameObject.transform.Find(string.Format("Card_Stat{0}", (int)type)).gameObject.SetActive(true);

                if (stat != ESTAT_ATTRIBUTE.EST_NONE)
                    statObject.transform.Find(string.Format("Icon_{0}", (int)stat)).gameObject.SetActive(true);
                break;
            case ECARDEFFECT_TYPE.ECETYPE_RSKILL:
                CardEffectObj.gameObject.transform.Find("Card_RSkill").gameObject.SetActive(true);
                break;
            case ECARDEFFECT_TYPE.ECETYPE_UPGRADE:
                CardEffectObj.gameObject.transform.Find("Card_Upgrade").gameObject.SetActive(true);
                break;
        }

        if (type != ECARDEFFECT_TYPE.ECETYPE_NONE)
        {
            RPGMUpGradeItem upGradeItem = GameObject.FindWithTag("UpGradeGroup").GetComponent("RPGMUpGradeItem") as RPGMUpGradeItem;

            if (upGradeItem)
            {
                upGradeItem.OnUpgradeEffect(type);
            }
        }
    }

    // Skill Index를 찾는다.
    int GetSkillSlot(PlayerCard card, string skillcode)
    {
        // Returns the first slot, from 0 to 6, whose skill code compares equal to the given code,
        // or -1 when none does.
        for (int i = 0; i < 7; i++)
        {
            if (string.Compare(card.GetSkillCode(i), skillcode) == 0)
                return i;
        }

        return -1;
    }

    /// <summary>
    /// Writes two localized lines from category 1, keyed by the card code with the suffixes "_01"
    /// and "_03".
    /// </summary>
    void SetCardName()
    {
        // 등급 + 시리즈.
        UILabel label = CardBackObj.transform.Find("Label_RaceGrade").gameObject.GetComponent<UILabel>();
        label.text = RPGMLocalization.instance.Get(1, string.Format("STR_{0}_01", CardData.GetCode()));

        // 이름 + 직업.
        label = CardBackObj.transform.Find("Name/Label_JobTag").gameObject.GetComponent<UILabel>();
        label.text = RPGMLocalization.instance.Get(1, string.Format("STR_{0}_03", CardData.GetCode()));
    }

    /// <summary>
    /// Same as SetCardName but takes the card directly, because joker cards are drawn without being
    /// stored in CardData.
    /// </summary>
    void SetJokerCardName(PlayerCard card)
    {
        // 등급 + 시리즈.
        UILabel label = CardBackObj.transform.Find("Label_RaceGrade").gameObject.GetComponent<UILabel>();
        label.text = RPGMLocalization.instance.Get(1, string.Format("STR_{0}_01", card.GetCode()));

        // 이름 + 직업.
        label = CardBackObj.transform.Find("Name/Label_JobTag").gameObject.GetComponent<UILabel>();
        label.text = RPGMLocalization.instance.Get(1, string.Format("STR_{0}_03", card.GetCode()));
    }


    /// <summary>
    /// True when the shown card is in the play deck and the deck's avatar applies to its race,
    /// using the same race rule as SetStat.
    /// </summary>
    bool IsAvaterBuff()
    {
        // 덱에 있으면 아바타 버프 받음.
        stPlayerDeck playerDeck = PlayerPawn.Instance.GetPlayDeck();
        if (playerDeck.FindPlayerCard(this.CardData.GetUniqueID()))
        {
            AvatarData aData = new AvatarData();
            if (RPGMCombatSystem.FindAvatarData(playerDeck.GetAvatarCode(), aData))
            {
                if ((aData.RaceType == 0) || Global.IsDeckCaseRace(aData.RaceType, CardData.GetRace()))
                {
                    return true;
                }
            }
        }
        return false;
    }

	/// <summary>
	/// Recomputes the card's power points, then draws five phases, each against its own grade
	/// table.
	/// </summary>
	void RefreshCardPowerPoint(PlayerCard inCard ) 
	{
	    // power point
        inCard.RefreshCardPP();
                
		SetPPGrade( inCard.GetPowerPoint(0), 0, DeckEditScene.PPGRADETABLE_1 );
		SetPPGrade( inCard.GetPowerPoint(1), 1, DeckEditScene.PPGRADETABLE_2 );
		SetPPGrade( inCard.GetPowerPoint(2), 2, DeckEditScene.PPGRADETABLE_3 );		
		SetPPGrade( inCard.GetPowerPoint(3), 3, DeckEditScene.PPGRADETABLE_4 );		
		SetPPGrade( inCard.GetPowerPoint(4), 4, DeckEditScene.PPGRADETABLE_5 );				                
	}

	/// <summary>
	/// Fills the phase's bar as pp divided by the table's first threshold, full at or above it, and
	/// shows one rank label. Thresholds are tested from index 0 to 4 and the first one met wins.
	/// Example with a table starting 100, 80: pp 85 fills 0.85 and shows RankA.
	/// </summary>
	void SetPPGrade( float inPP, int inPhase, float[] inTable ) 
	{
		UISlider	prog	= PowerPointObject[inPhase].transform.Find("ProgressBar_BaseCon").gameObject.GetComponent<UISlider>();
		float prog_val		= 0.0f;
		if(inPP >= inTable[0])
		{
			prog_val	= 1.0f;
		}												
		else
		{
			prog_val 	= inPP / inTable[0];												
		}
		prog_val				= Mathf.Clamp01( prog_val );													
		prog.sliderValue		= prog_val;

		GameObject ppRank;
		// All six rank labels are hidden before the chosen one is shown, so a rank from a previous
		// card does not stay visible.
		NGUITools.SetActiveSelf(PowerPointObject[inPhase].transform.Find("RankLabel").gameObject.transform.Find("05_RankS").gameObject, false);
		NGUITools.SetActiveSelf(PowerPointObject[inPhase].transform.Find("RankLabel").gameObject.transform.Find("04_RankA").gameObject, false);
		NGUITools.SetActiveSelf(PowerPointObject[inPhase].transform.Find("RankLabel").gameObject.transform.Find("03_RankB").gameObject, false);
		NGUITools.SetActiveSelf(PowerPointObject[inPhase].transform.Find("RankLabel").gameObject.transform.Find("02_RankC").gameObject, false);
		NGUITools.SetActiveSelf(PowerPointObject[inPhase].transform.Find("RankLabel").gameObject.transform.Find("01_RankD").gameObject, false);
		NGUITools.SetActiveSelf(PowerPointObject[inPhase].transform.Find("RankLabel").gameObject.transform.Find("00_RankF").gameObject, false);
		
		string rank_trans	= string.Empty;
		if( inPP >= inTable[0] )
		{
			rank_trans = "05_RankS";
		}
		else if( inPP >= inTable[1] )
		{
			rank_trans = "04_RankA";
		}
		else if( inPP >= inTable[2] )
		{
			rank_trans = "03_RankB";
		}
		else if( inPP >= inTable[3] )
		{
			rank_trans = "02_RankC";
		}
		else if( inPP >= inTable[4] )
		{
			rank_trans = "01_RankD";
		}
		else 
		{
			rank_trans = "00_RankF";
		}		
	
		ppRank = PowerPointObject[inPhase].transform.Find("RankLabel").gameObject.transform.Find(rank_trans).gameObject;		
		NGUITools.SetActiveSelf(ppRank, true);
	}

    /// <summary>
    /// Swaps the on and off versions of the boost button. Nothing changes while CardBackObj is
    /// inactive.
    /// </summary>
    public void SetExpBoost(bool bOn)
    {
        if (CardBackObj.activeSelf)
        {
            if (bOn)
            {
				NGUITools.SetActiveSelf(CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Exp2xButton/Button_On").gameObject, true);
				NGUITools.SetActiveSelf(CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Exp2xButton/Button_Off").gameObject, false);
            }
            else
            {
				NGUITools.SetActiveSelf(CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Exp2xButton/Button_On").gameObject, false);
				NGUITools.SetActiveSelf(CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Exp2xButton/Button_Off").gameObject, true);
            }
        }
    }

    /// <summary>
    /// Same on/off swap for the level-11 button, also skipped while CardBackObj is inactive.
    /// </summary>
    public void SetLevel11(bool bOn)
    {
        if (CardBackObj.activeSelf)
        {
            if (bOn)
            {
				NGUITools.SetActiveSelf(CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Level11Button/Button_On").gameObject, true);
				NGUITools.SetActiveSelf(CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Level11Button/Button_Off").gameObject, false);
            }
            else
            {
				NGUITools.SetActiveSelf(CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Level11Button/Button_On").gameObject, false);
				NGUITools.SetActiveSelf(CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Level11Button/Button_Off").gameObject, true);
            }
        }
    }

    void OnFrontCharacterClick()
    {
        SceneManager.Instance.SetCurrentHelpStatus(EHELP_STATUS.EHSTATUS_HELP_CARD);
    }

    /// <summary>
    /// Buys level-11 use for the player's own card, at level 10 or above and outside battle. The
    /// first price option of the shop item decides the cost. If runes are short, a dialog offers
    /// the rune shop; otherwise a purchase request is sent and the item popup closes.
    /// </summary>
    public void OnLevel11Click()
    {
        if (CardData.GetLevel() < 10)
            return;
        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_BATTLE)
            return;
        if (CardBackType != ECARDBACK_TYPE.ECBTYPE_CARD)
            return;

        stShop_ItemData data = ShopManager.Instance.GetItemDataByShopId((int)EShopListId.ESHP_Level11Use_id);

        // 요금이 부족함.
        if (data.ItemValue[0].Rune > PlayerPawn.Instance.MyRune)
        {
            CurrentPopupType = EPOPUP_TYPE.EPPTYPE_EXP2X_NOTENOUGHRUNE;
			string confirmMsg = string.Format(RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_RECHARGE_RUNE_DATA"), data.ItemValue[0].Rune - PlayerPawn.Instance.MyRune);
            PopupManager.Instance.PushPopupDialogLocalized(confirmMsg, "STR_POPUP_TITL_BUY", (int)EPOPUP_CONTROL_TYPE.EPCTYPE_OKCANCEL, OnPopup_Confirm, OnPopup_Cancel);
            return;
        }

        // 11레벨 사용 패킷 전송.
        NetworkManager.RPGMInterface.SendPktBuyCardLevel11(CardData.GetUniqueID(), data.Id);

        OnBuyItemPopupClosed();
    }

    /// <summary>
    /// Shows the level-11 item's purchase popup with its name, its info and the first option's day
    /// count; the 7-day and 30-day buttons are hidden.
    /// </summary>
    public void OnBuyItemPopup()
    {
        if (CardData.GetLevel() < 10)
            return;
        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_BATTLE)
            return;
        if (CardBackType != ECARDBACK_TYPE.ECBTYPE_CARD)
            return;

        if (BuyItemPopupObj)
        {
            stShop_ItemData data = ShopManager.Instance.GetItemDataByShopId((int)EShopListId.ESHP_Level11Use_id);
            
            // NAME.
            BuyItemPopupObj.transform.Find("Label_ItemName").gameObject.GetComponent<UILabel>().text = data.Name;

            // INFO.
            BuyItemPopupObj.transform.Find("Label_ItemInfo").gameObject.GetComponent<UILabel>().text = data.ItemInfo;

            // Day CheckBox.
            GameObject o3 = BuyItemPopupObj.transform.Find("Obj_DayGroup/Button_3Day").gameObject;
            GameObject o7 = BuyItemPopupObj.transform.Find("Obj_DayGroup/Button_7Day").gameObject;
            GameObject o30 = BuyItemPopupObj.transform.Find("Obj_DayGroup/Button_30Day").gameObject;

            o3.transform.Find("Label").gameObject.GetComponent<UILabel>().text = string.Format(RPGMLocalization.instance.Get(0, "STR_SHOP_ITEM_QUANTITY_DAY"), data.ItemValue[0].Day);
            o7.gameObject.SetActive(false);
            o30.gameObject.SetActive(false);

            BuyItemPopupObj.SetActive(true);
        }
    }

    public void OnBuyItemPopupClosed()
    {
        if (BuyItemPopupObj)
        {
            BuyItemPopupObj.SetActive(false);
        }
    }

    void On3DayCheckBoxClick()
    {
        SelectDayCheckBox(0);
    }

    void On7DayCheckBoxClick()
    {
        SelectDayCheckBox(1);
    }

    void On30DayCheckBoxClick()
    {
        SelectDayCheckBox(2);
    }

    /// <summary>
    /// Rewrites the info text, using ItemInfo as a format string filled with the chosen option's
    /// days and rune price. Indices 0, 1 and 2 belong to the 3-, 7- and 30-day buttons and must
    /// exist in ItemValue.
    /// </summary>
    void SelectDayCheckBox(int index)
    {
        stShop_ItemData data = ShopManager.Instance.GetItemDataByShopId((int)EShopListId.ESHP_Level11Use_id);

        // INFO.
        BuyItemPopupObj.transform.Find("Label_ItemInfo").gameObject.GetComponent<UILabel>().text = string.Format( 
                                                                            data.ItemInfo, data.ItemValue[index].Day, data.ItemValue[index].Rune);
    }

    /// <summary>
    /// Chooses whether the boost button or the level-11 button is visible, based on the time left
    /// on the level-11 item. The remaining time is the stored date minus the synced server tick and
    /// the local update time; a value below zero means the item has expired.
    /// </summary>
    public void SetExItem()
    {
        float expiryDate = CardData.GetLevel11Date() - PlayerPawn.Instance.ServerDateTickTime - PlayerPawn.Instance.SystemUpdateTime;

        if (expiryDate < 0)
        {
            //레벨 예외처리
            if (CardData.GetLevel() == 10)
            {
                // An expired level-10 card shows the level-11 button in its off state instead of
                // the boost button.
                CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Exp2xButton").gameObject.SetActive(false);
                CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Level11Button").gameObject.SetActive(true);
                CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Level11Button/Button_On").gameObject.SetActive(false);
                CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Level11Button/Button_Off").gameObject.SetActive(true);
                CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Level11_PopUp").gameObject.SetActive(false);
            }
            else
            {
                CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Exp2xButton").gameObject.SetActive(true);
                CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Level11Button").gameObject.SetActive(false);
                CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Level11_PopUp").gameObject.SetActive(false);
            }
        }
        else
        {
            // While the item is active, the level-11 button shows as on, and the remaining-time
            // popup is shown outside battle.
            CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Exp2xButton").gameObject.SetActive(false);
            CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Level11Button").gameObject.SetActive(true);
            CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Level11Button/Button_On").gameObject.SetActive(true);
            CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Level11Button/Button_Off").gameObject.SetActive(false);

            if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_BATTLE)
                CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Level11_PopUp").gameObject.SetActive(false);
            else
                CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Level11_PopUp").gameObject.SetActive(true);

            // 11레벨 아이템 사용 했지만, 만약의 경우 지웠을때 말고 예외처리.
            if(CardData.GetLevel() < 11)
            {
                // Below level 11, the boost button comes back even though the item is still
                // active.
                CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Exp2xButton").gameObject.SetActive(true);
                CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Level11Button").gameObject.SetActive(false);
                CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Level11_PopUp").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Writes the remaining time of the level-11 item, or requests a server refresh once it has
    /// expired. The label is cleared first, so every early return leaves it empty. A date of 0 ends
    /// the method before any time check.
    /// </summary>
    public void SetExItemTime()
    {
        UILabel tempLabel = CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Level11_PopUp/Label_item2").GetComponent<UILabel>();
        tempLabel.text = string.Empty;

        if (CardData.GetLevel() < 10)
            return;
        if (PlayerPawn.Instance.GetCurrentScene() == ESCENE_STATUS.ESS_BATTLE)
            return;
        if (CardBackType != ECARDBACK_TYPE.ECBTYPE_CARD)
            return;

        // llStayingDay 예외처리 무료 스킬 초기화를 위해 먼저 처리
        if (CardData.GetLevel11Date() == 0)
            return;

        // 아이템 불가능할때.
        if (CardData.GetLevel11Date() > PlayerPawn.Instance.ServerDateTickTime + PlayerPawn.Instance.SystemUpdateTime)
        {
            // 서버에서는 CDateTime의 Tick으로, 클라는 서버시간을 기준으로 동기화된 시간 + 시간을 체크하기 때문에
            // 약간의 오차가 있을수 있다. 
            float expiryDate = CardData.GetLevel11Date() - PlayerPawn.Instance.ServerDateTickTime - PlayerPawn.Instance.SystemUpdateTime;

            CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Level11_PopUp").gameObject.SetActive(true);

            // The largest nonzero unit is shown, plus one; for example, a day count of 2 from
            // Global.GetExpiryDay shows 3. When days and hours are both 0, the method falls
            // through to minutes.
            int day = Global.GetExpiryDay(expiryDate);
            if (day > 0)
            {
                tempLabel.text = string.Format(RPGMLocalization.instance.Get(0, "STR_SHOP_ITEM_EXPIRY_DAY"), (day + 1));				//11레벨쿠폰 사용중 팝업
                return;
            }

            day = Global.GetExpiryHour(expiryDate);
            if (day > 0)
            {
				tempLabel.text = string.Format(RPGMLocalization.instance.Get(0, "STR_SHOP_ITEM_EXPIRY_HOUR"), (day + 1));				//11레벨쿠폰 사용중 팝업
                return;
            }

            day = Global.GetExpiryMinute(expiryDate);

			tempLabel.text = string.Format(RPGMLocalization.instance.Get(0, "STR_SHOP_ITEM_EXPIRY_MINUTE"), (day + 1));			//11레벨쿠폰 사용중 팝업
        }
        else // 아이템 기간이 만료되었을때.
        {
            // Once expired, the popup is hidden and the server is asked to refresh the level-11
            // state for this card's unique ID only.
            CardBackObj.transform.Find("CardBack/CardPopup/CardBackPanel/BaseCardObj/Level11_PopUp").gameObject.SetActive(false);

            // 승룡결정석 11레벨 아이템이 만료되었으면 해당 카드의 승룡 결정석 기간을 풀어준다. 
            List<long> outCardlist = new List<long>();

            // 이미 카드 목록이 있는 상태라고 가정하고 enable, disable만 체크한다.
            outCardlist.Add(CardData.GetUniqueID());
            NetworkManager.RPGMInterface.SendPktRefreshEnableCardLevel11(outCardlist);
        }
    }

    /// <summary>
    /// Returns the slot of the last skill button pressed.
    /// </summary>
    public int GetSelectSkillIndex()
    {
        return SelectSkillIndex;
    }
}
