/*
 * Drives the NGUI overlay of a red-versus-blue card battle. Start caches labels, portraits and a
 * 5-by-5 grid of arrow anchors, and InitUIBattleManager then fills card slots, names and the
 * background for the current battle type, so it must run after Start. Each frame, Update reads
 * BattleSimulator's status to run the intro and end timers, refresh the phase display and ease the
 * HP-share bar toward a blue share that is recomputed about once a second. The simulation calls
 * the public Play/Set/Add/Remove methods with a team and a card GID. Each one finds the matching
 * UIBattleCardSlot through GetCardSlot and does nothing when no slot matches, and results are also
 * sent to BattleRecorder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UIBattleManager : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance, filled lazily on the first read.
    /// </summary>
    private static UIBattleManager _instance;

    public BattleScene BattleScene;
    public UIPanel ScenePanel3D;
    /// <summary>
    /// Five slots per side, and every loop here indexes them 0 to 4. Red slots show the red
    /// avatar's cards after data from the local player's owned cards has been merged in.
    /// </summary>
    public UIBattleCardSlot[] UIRedCards;
    public UIBattleCardSlot[] UIBlueCards;
    
    #region Member Variables

    UISprite RedBGSprite;
    UISprite BlueBGSprite;

    UILabel MainLabel;
    UILabel RedLabel;
    UILabel BlueLabel;
    UILabel RedNickLabel;
    UILabel BlueNickLabel;

    UIPanel MainPanel;

    UIHitNumber HitNumber;

    /// <summary>
    /// Each array has 25 anchors, one per source/target pair, indexed as sourceRanking * 5 +
    /// targetRanking. Start fills them from the TargetSpriteR/B{row}{col} children of the main
    /// panel.
    /// </summary>
    private GameObject[] RedArrowSpritesObj;
    private GameObject[] BlueArrowSpritesObj;
    public GameObject[] ArrowObjects;

    /// <summary>
    /// Effect templates handed to card slots. The damage and heal groups hold children that are
    /// looked up by the names GetChildComponentName builds, and the other objects are passed whole
    /// to a slot's feed or stun effect.
    /// </summary>
    public GameObject DamageEffectGroup;
    public GameObject HealEffectGroup;
    public GameObject CharacteristicObject;
    public GameObject[] RaceSymbolObject;
    public GameObject CounterObject;
    public GameObject CounterObject2;
    public GameObject DodgeObject;
    public GameObject ExtraHitObject;
    public GameObject StunObject;
    public GameObject ImmuneObject;
    /// <summary>
    /// Indexed directly by the phase number passed to SetCastingPhaseEffect.
    /// </summary>
    public GameObject[] BluePhaseObject;
    public GameObject[] RedPhaseObject;

    #endregion

    #region Scene Management

    /// <summary>
    /// Activated by StartIntroProcess and StartEndProcess; a sequence left unassigned is skipped.
    /// </summary>
    public GameObject IntroSeq;
    public GameObject VictorySeq;
    public GameObject LoseSeq;


    #endregion

    #region BoomBar Management

    /// <summary>
    /// Seconds spent in the current timed stage. It counts to 2.5 during the intro, then
    /// StartEndProcess resets it to zero and it is reused to time the 2.5-second wait before the
    /// result scene.
    /// </summary>
    private float IntroProcessTime;

    UILabel PhaseLabel;
    UIFilledSprite PhaseProgress;

    #endregion

    #region HP Share Management

    /// <summary>
    /// The HP-share bar, which moves vertically with the displayed blue share.
    /// </summary>
    private GameObject HPShareObject;

    /// <summary>
    /// Counts down from one second, and when it drops below zero UpdateShare recomputes BlueShare.
    /// The target therefore changes about once a second while the bar eases every frame.
    /// </summary>
    private float ShareTimer;
    /// <summary>
    /// BlueShare is the target fraction of total power held by blue, from 0 to 1. CurrentBlueShare
    /// is the displayed value that BlendingShare moves toward it.
    /// </summary>
    private float BlueShare;
    private float CurrentBlueShare;

    #endregion

    /// <summary>
    /// Winner set by StartEndProcess and reset to NONE by InitUIBattleManager. While it is neither
    /// RED nor BLUE, the end timer in Update never loads the result scene.
    /// </summary>
    ETEAM_SIDE WinTeam;

    public void Start()
    {
        Debug.Log("UIBattleManager() : " + BattleScene);
        // Keeps this object alive across scene loads, so Instance keeps returning it after the
        // battle scene is left.
        DontDestroyOnLoad(gameObject);

        // Every later Find path is relative to this panel's transform, so BattleScene must be
        // assigned before Start runs.
        MainPanel = BattleScene.GetComponent<UIPanel>();

        HPShareObject = MainPanel.transform.Find("Back_Obj/HPShare").gameObject;

        MainLabel = MainPanel.transform.Find("Back_Obj/Main_Label").gameObject.GetComponent<UILabel>();
        RedLabel = MainPanel.transform.Find("Back_Obj/Sub2_Label").gameObject.GetComponent<UILabel>();
        BlueLabel = MainPanel.transform.Find("Back_Obj/Sub1_Label").gameObject.GetComponent<UILabel>();

        RedNickLabel = MainPanel.transform.Find("Back_Obj/HPShare/Acount_Red").gameObject.GetComponent<UILabel>();
        BlueNickLabel = MainPanel.transform.Find("Back_Obj/HPShare/Acount_Blue").gameObject.GetComponent<UILabel>();

        // HitNumber is created only when it is absent, but Init runs on every Start.
        if (HitNumber == null)
        {
            HitNumber = new UIHitNumber();
        }
        HitNumber.Init();

        if (RedArrowSpritesObj == null)
        {
            RedArrowSpritesObj = new GameObject[25];
        }
        if (BlueArrowSpritesObj == null)
        {
            BlueArrowSpritesObj = new GameObject[25];
        }

        // Children are named with a 1-based row and column. For example, TargetSpriteR23 is row 1,
        // col 2 and is stored at index 1*5+2 = 7. If a child is missing, Find returns null and the
        // .gameObject access throws.
        for(int row=0; row<5; ++row)
        {
            for(int col=0; col<5; ++col)
            {
                String spriteName = String.Format("TargetSpriteR{0}{1}", row + 1, col + 1);
                RedArrowSpritesObj[row*5 + col] = MainPanel.transform.Find(spriteName).gameObject;

                spriteName = String.Format("TargetSpriteB{0}{1}", row + 1, col + 1);
                BlueArrowSpritesObj[row*5 + col] = MainPanel.transform.Find(spriteName).gameObject;
            }
        }
    }

    /// <summary>
    /// Prepares the screen for a new battle and needs both avatars to exist in BattleSimulator. It
    /// fills card slots and the phase widget, writes nicknames and mode-specific titles, spawns the
    /// background, zeroes the intro timer and snaps the share bar to the current share without
    /// easing.
    /// </summary>
    public void InitUIBattleManager()
    {
        Debug.Log("UIBattleManager Init");

        InitCardSlot();
        InitPhaseSprite();

        // Nicknames are written first so the PVP branch below can append the [AI] suffix to them.
        BlueNickLabel.text = BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_BLUE).GetNickName();
        RedNickLabel.text = BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_RED).GetNickName();

        // Titles depend on the battle type; a type that matches none of these branches leaves the
        // three labels as they were.
        if (BattleScene.LastBattleType == EBattleType.Battle_Dungeon)
        {
            MainLabel.text = PVEManager.Instance.GetPlayDungeonName();
            BlueLabel.text = PVEManager.Instance.GetPlayFloorName();
            RedLabel.text = PlayerPawn.Instance.GetPlayDeck().DeckName;
        }
        else if (BattleScene.LastBattleType == EBattleType.Battle_PVP)
        {
            MainLabel.text = RPGMLocalization.instance.Get(0, Global.GetLeagueName(PlayerPawn.Instance.MyLeagueGrade, PlayerPawn.Instance.MyLeagueNumber));
            BlueLabel.text = BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_BLUE).GetDeckName();
            RedLabel.text = BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_RED).GetDeckName();

            // PVP only: shows each side's rating under its nickname by writing to the *_bot labels
            // and activating them.
            UILabel BotSelection = MainPanel.transform.Find("Back_Obj/HPShare/Acount_Blue_bot").gameObject.GetComponent<UILabel>();
            BotSelection.text = "Rating : " + BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_BLUE).GetRating();
            NGUITools.SetActiveSelf(MainPanel.transform.Find("Back_Obj/HPShare/Acount_Blue_bot").gameObject, true);

            BotSelection = MainPanel.transform.Find("Back_Obj/HPShare/Acount_Red_bot").gameObject.GetComponent<UILabel>();
            BotSelection.text = "Rating : " +  BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_RED).GetRating();
            NGUITools.SetActiveSelf(MainPanel.transform.Find("Back_Obj/HPShare/Acount_Red_bot").gameObject, true);
                        
            if (BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_BLUE).IsBot())
            {
                BlueNickLabel.text = BlueNickLabel.text + " [AI]";
            }
            if (BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_RED).IsBot())
            {
                RedNickLabel.text = RedNickLabel.text + " [AI]";
            }
        }
        else if (BattleScene.LastBattleType == EBattleType.Battle_Wanted)
        {
            MainLabel.text = PVEManager.Instance.GetPlayWantedDungeonName();
            BlueLabel.text = PVEManager.Instance.GetPlayWantedFloorName();
            RedLabel.text = PlayerPawn.Instance.GetPlayDeck().DeckName;
        }
        else if (BattleScene.LastBattleType == EBattleType.Battle_LimitedPVE)
        {
            MainLabel.text = RPGMLocalization.instance.Get(0, "STR_DUN_NAME_CHALLENGE_LIMIT");
            BlueLabel.text = PVEManager.Instance.GetLimitedPVEPlayFloorName(1);
            RedLabel.text = PlayerPawn.Instance.GetPlayDeck().DeckName;
        }
        DrawDungeonBackImage();

        IntroProcessTime = 0.0f;

        // The share is computed and copied straight into CurrentBlueShare, so the bar starts at
        // its true position. The y position runs from 380 at share 0 to 40 at share 1; at share
        // 0.5 it is 380 - 340*0.5 = 210.
        UpdateShare();
        CurrentBlueShare = BlueShare;
        Vector3 v = HPShareObject.transform.localPosition;
        v.y = 380.0f - 340.0f * CurrentBlueShare;
        HPShareObject.transform.localPosition = v;

        WinTeam = ETEAM_SIDE.ETEAMSIDE_NONE;

        if (SceneManager.Instance.BasicBackScene != null)
            SceneManager.Instance.BasicBackScene.RefreshAll();
    }

    /// <summary>
    /// Chooses a background prefab from a numeric type and adds it under ScenePanel3D. Dungeon
    /// battles take the type from the dungeon being played, PVP takes the player's stored
    /// background index, and every other battle type keeps 0 and gets the first background. Types 7
    /// and 8 reuse the prefabs of types 2 and 4, and a type outside 0 to 8 adds nothing.
    /// </summary>
    private void DrawDungeonBackImage()
    {
        int Type = 0;
        int Dungeon = 0;
        int Floor = 0;
        if (BattleScene.LastBattleType == EBattleType.Battle_Dungeon)
        {
            PVEManager.Instance.GetPlayDungeon( out Type, out Dungeon, out Floor);
        }
        else if (BattleScene.LastBattleType == EBattleType.Battle_PVP)
        {
            Type = (int)PlayerPawn.Instance.myPVPBackLoadIndex;
        }

        if (Type == 0)
            NGUITools.AddChild(ScenePanel3D.gameObject, (GameObject)Resources.Load("Loading/01_Og"));
        else if (Type == 1)
            NGUITools.AddChild(ScenePanel3D.gameObject, (GameObject)Resources.Load("Loading/02_Dk"));
        else if (Type == 2)
            NGUITools.AddChild(ScenePanel3D.gameObject, (GameObject)Resources.Load("Loading/03_Dn"));
        else if (Type == 3)
            NGUITools.AddChild(ScenePanel3D.gameObject, (GameObject)Resources.Load("Loading/04_Lc"));
        else if (Type == 4)
            NGUITools.AddChild(ScenePanel3D.gameObject, (GameObject)Resources.Load("Loading/05_Dr"));
        else if (Type == 5)
            NGUITools.AddChild(ScenePanel3D.gameObject, (GameObject)Resources.Load("Loading/06_Cy"));
        else if (Type == 6)
            NGUITools.AddChild(ScenePanel3D.gameObject, (GameObject)Resources.Load("Loading/07_Le"));
        else if (Type == 7)
            NGUITools.AddChild(ScenePanel3D.gameObject, (GameObject)Resources.Load("Loading/03_Dn"));
        else if (Type == 8)
            NGUITools.AddChild(ScenePanel3D.gameObject, (GameObject)Resources.Load("Loading/05_Dr"));
    }

    /// <summary>
    /// For each of the five positions, fills a red and a blue slot from the avatars' cards or
    /// disables the slot when the position is empty, then sets both portraits.
    /// </summary>
    private void InitCardSlot()
    {
        for (int i = 0; i < 5; ++i)
        {
            PlayerCard RedCard = BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_RED).GetPlayerCard(i);
            if (RedCard != null)
            {
                Debug.Log("InitCardSlot : [Code]" + RedCard.GetCode() + " [GID]" + RedCard.GetUniqueID().ToString());
                // The simulator's red card is overwritten with progress from the local player's
                // owned card of the same GID: experience, level, skill points, three weapon items
                // and item slots. When no owned card matches, the simulator's card is shown as it
                // is.
                PlayerCard LocalPlayerCard = PlayerPawn.Instance.GetOwnedPlayerCardByGID(RedCard.GetUniqueID());
                if (LocalPlayerCard != null)
                {
                    // The owned level is read first and set after AddExp, so the slot ends up with
                    // the owned card's level.
                    int Level = LocalPlayerCard.GetLevel();
                    RedCard.AddExp(LocalPlayerCard.GetExp());
                    RedCard.SetLevel(Level);
                    RedCard.SetSkillPoint(LocalPlayerCard.GetSkillPoint());
                    RedCard.SetLevel11Date(LocalPlayerCard.GetLevel11Date());
                    for (int j = 0; j < 3; ++j)
                    {
                        RedCard.SetWeaponItem(j, LocalPlayerCard.GetWeaponItem(j).WeaponItem, LocalPlayerCard.GetWeaponItem(j).WeaponRandomNumber);
                    }
                    RedCard.SetItemSlotNumber(LocalPlayerCard.GetItemSlotNumber());
                    RedCard.SetItemSlotExpansionCount(LocalPlayerCard.GetItemSlotExpansionCount());
                }
                UIRedCards[i].InitCardSlot(RedCard, i);
            }
            else
            {
                UIRedCards[i].SetDisable(ETEAM_SIDE.ETEAMSIDE_RED, i);
            }

            if (BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_BLUE).GetPlayerCard(i) != null)
            {
                UIBlueCards[i].InitCardSlot(BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_BLUE).GetPlayerCard(i), i);
            }
            else
            {
                UIBlueCards[i].SetDisable(ETEAM_SIDE.ETEAMSIDE_BLUE, i);
            }
        }

        SetRedDeckImage();

        // Only PVP uses the blue avatar's portrait; other battle types take the portrait from the
        // atlas of the first blue card.
        if (BattleScene.LastBattleType == EBattleType.Battle_PVP)
        {
            SetBlueDeckImage();
        }
        else
        {
            StartCoroutine(SetBlueIconImage());
        }
    }
    /// <summary>
    /// Sets the red portrait sprite to "&lt;code&gt;_Portrait", so code 12 gives "12_Portrait". A
    /// code of 0 or less leaves the sprite unchanged.
    /// </summary>
    private void SetRedDeckImage()
    {
        UISprite DeckIconSprite = MainPanel.transform.Find("Back_Obj/FaceIcon/Image_PortraitRed").gameObject.GetComponent<UISprite>();
        int AvatarCode = BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_RED).GetAvatarCode();
        if (AvatarCode > 0)
        {
            DeckIconSprite.spriteName = "" + AvatarCode + "_Portrait";
        }
    }

    /// <summary>
    /// Works like the red portrait, except that codes above 40030 switch to the card-atlas portrait
    /// from SetBlueIconImage.
    /// </summary>
    private void SetBlueDeckImage()
    {
        UISprite DeckIconSprite = MainPanel.transform.Find("Back_Obj/FaceIcon/Image_PortraitBlue").gameObject.GetComponent<UISprite>();
        int AvatarCode = BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_BLUE).GetAvatarCode();
        if (AvatarCode > 0)
        {
            if (AvatarCode > 40030)
            {
                StartCoroutine(SetBlueIconImage());
            }
            else
            {
                DeckIconSprite.spriteName = "" + AvatarCode + "_Portrait";
            }
        }
    }

    /// <summary>
    /// Coroutine that waits for the atlas of the card in UIBlueCards[0] to load, then points the
    /// portrait at that atlas's "Portrait" sprite. Nothing changes when that slot has no card data.
    /// </summary>
    private IEnumerator SetBlueIconImage()
    {
        UISprite DeckIconSprite = MainPanel.transform.Find("Back_Obj/FaceIcon/Image_PortraitBlue").gameObject.GetComponent<UISprite>();

        PlayerCard playerCard = UIBlueCards[0].GetCardData();
        if (playerCard != null)
        {
            yield return StartCoroutine(UITextureManager.Instance.LoadCardAtlas(playerCard.GetCode()));
            DeckIconSprite.atlas = UITextureManager.Instance.GetCardAtlas(playerCard.GetCode());
            DeckIconSprite.spriteName = "Portrait";
        }
    }

    /// <summary>
    /// Places a newly summoned card in its team's first free slot. Slot numbers 0 to 4 are tried in
    /// order, and for each the UI slot whose own slot index matches is found, because array order
    /// and slot index need not agree. The first matching slot with GID 0 receives the card; if the
    /// avatar doesn't know the GID, or no free slot is found, nothing changes.
    /// </summary>
    public void AddSummonCardSlot(ETEAM_SIDE inTeamSide, Int64 inGID)
    {
        PlayerCard summonCard = BattleSimulator.Instance.GetAvatar(inTeamSide).GetPlayerCardByGID(inGID);
        if (summonCard != null)
        {
            UIBattleCardSlot cardSlot = null;
            for (int slot = 0; slot < 5; ++slot)
            {
                if (inTeamSide == ETEAM_SIDE.ETEAMSIDE_BLUE)
                {
                    for (int findSlot = 0; findSlot < 5; ++findSlot)
                    {
                        if (UIBlueCards[findSlot].GetSlotIndex() == slot)
                        {
                            cardSlot = UIBlueCards[findSlot];
                            break;
                        }
                    }
                }
                else if (inTeamSide == ETEAM_SIDE.ETEAMSIDE_RED)
                {
                    for (int findSlot = 0; findSlot < 5; ++findSlot)
                    {
                        if (UIRedCards[findSlot].GetSlotIndex() == slot)
                        {
                            cardSlot = UIRedCards[findSlot];
                            break;
                        }
                    }
                }

                if (cardSlot.GetGID() == 0)
                {
                    cardSlot.InitSummonCardSlot(summonCard, slot);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Caches the phase label and progress fill. It also turns on the double-speed icon when PVP
    /// time dilation is above 1, or otherwise when the player's time-x2 expiry value is above 0.
    /// </summary>
    private void InitPhaseSprite()
    {
        GameObject PhaseObject = MainPanel.transform.Find("Back_Obj/HPShare/Phase_GameObject").gameObject;
        if (!PhaseObject)
        {
            Debug.Log("InitPhaseSprite() -> Phase_GameObject is Not Found");
            return;
        }

        PhaseLabel = PhaseObject.transform.Find("Label").gameObject.GetComponent<UILabel>();
        PhaseProgress = PhaseObject.transform.Find("FilledSprite (Battle_Skill2)").gameObject.GetComponent<UIFilledSprite>();

        if (BattleScene.LastBattleType == EBattleType.Battle_PVP && CheatManager.Settings.fPVPBattleTimeDilation > 1.0f)
        {
            NGUITools.SetActiveSelf(MainPanel.transform.Find("Back_Obj/HPShare/Phase_GameObject/Icon_Timex2_On").gameObject, true);
        }
        else if (PlayerPawn.Instance.MyTimeX2ExpiryDate > 0)
        {
            NGUITools.SetActiveSelf(MainPanel.transform.Find("Back_Obj/HPShare/Phase_GameObject/Icon_Timex2_On").gameObject, true);
        }
    }

    /// <summary>
    /// Update calls this every frame with the simulator's phase. It writes the number, clears the
    /// fill, hides the previous phase icon and shows the current one: phase 3 hides
    /// PhaseIcon/Phase_2 and shows Phase_3, while phase 1 only shows Phase_1. SetPhaseGenTimeBar
    /// overwrites the cleared fill in the same frame.
    /// </summary>
    private void SetPhase(int phase)
    {        
        PhaseLabel.text = phase.ToString();
        PhaseProgress.fillAmount = 0.0f;

        if (phase > 1)
        {
            NGUITools.SetActiveSelf(HPShareObject.transform.Find(String.Format("PhaseIcon/Phase_{0}", phase - 1)).gameObject, false);
        }

        NGUITools.SetActiveSelf(HPShareObject.transform.Find(String.Format("PhaseIcon/Phase_{0}", phase)).gameObject, true);
    }
    /// <summary>
    /// Re-enables the fill sprite if something has disabled it, then writes the phase generation
    /// time as the fill amount, which NGUI treats as 0 to 1.
    /// </summary>
    private void SetPhaseGenTimeBar(float count)
    {
        if (PhaseProgress.enabled == false) PhaseProgress.enabled = true;

        PhaseProgress.fillAmount = count;
    }

    /// <summary>
    /// Drives the screen by battle status. During game and end processing it updates the share,
    /// phase and hit numbers. During intro processing, a 2.5-second timer moves the status to game
    /// processing, raises a tutorial flag and starts the battle music. The end check is a separate
    /// if, so during end processing the share update and the end timer run in the same frame.
    /// </summary>
    public void Update()
    {
        if (BattleSimulator.Instance.GetBattleStatus() == EBATTLE_STATUS.EBTLSTATUS_GAMEPROCESS ||
            BattleSimulator.Instance.GetBattleStatus() == EBATTLE_STATUS.EBTLSTATUS_ENDPROCESS)
        {
            ShareTimer -= Time.deltaTime;
            // ShareTimer starts at 0, so the first processed frame recomputes the share at once,
            // and it is recomputed each second after that.
            if (ShareTimer < 0.0f)
            {
                UpdateShare();
                ShareTimer = 1.0f;
            }
            BlendingShare();

            SetPhase(BattleSimulator.Instance.GetGeneratedPhase());
            SetPhaseGenTimeBar(BattleSimulator.Instance.GetPhaseGenTime());

            HitNumber.Update();
        }
        else if (BattleSimulator.Instance.GetBattleStatus() == EBATTLE_STATUS.EBTLSTATUS_INTROPROCESS)
        {
            IntroProcessTime += Time.deltaTime;
            if (IntroProcessTime >= 2.5f)
            {
                BattleSimulator.Instance.SetBattleStatus(EBATTLE_STATUS.EBTLSTATUS_GAMEPROCESS);
                TutorialManager.Instance.RaiseFlag("FLAG_BATTLE_A");
                
              
                // The double-speed theme plays when the time dilation setting for this kind of
                // battle (PVP or non-PVP) is above 1.
                if (BattleScene.LastBattleType == EBattleType.Battle_PVP && CheatManager.Settings.fPVPBattleTimeDilation > 1.0f)
                    SceneManager.Instance.OnPlayBattleTheme((int)ESoundBGM.BATTLE_NORMAL_X2, 0.0f);
                else if (BattleScene.LastBattleType != EBattleType.Battle_PVP && CheatManager.Settings.fBattleTimeDilation > 1.0f)
                    SceneManager.Instance.OnPlayBattleTheme((int)ESoundBGM.BATTLE_NORMAL_X2, 0.0f);
                else
                    SceneManager.Instance.OnPlayBattleTheme((int)ESoundBGM.BATTLE_NORMAL, 0.0f);
            }
        }
        if (BattleSimulator.Instance.GetBattleStatus() == EBATTLE_STATUS.EBTLSTATUS_ENDPROCESS)
        {
            IntroProcessTime += Time.deltaTime;

            // After 2.5 seconds of end processing the result scene loads. A blue win sets END
            // before loading; a red win loads, sets IsGetReward in dungeon battles, then sets END.
            // Setting END stops this block from repeating on later frames.
            if (WinTeam == ETEAM_SIDE.ETEAMSIDE_BLUE)
            {
                if (IntroProcessTime > 2.5f)
                {
                    BattleSimulator.Instance.SetBattleStatus(EBATTLE_STATUS.EBTLSTATUS_END);
                    Application.LoadLevel("ResultScene");
                }
            }
            else if (WinTeam == ETEAM_SIDE.ETEAMSIDE_RED && IntroProcessTime > 2.5f)
            {
                Application.LoadLevel("ResultScene");

                if (BattleScene.LastBattleType == EBattleType.Battle_Dungeon)
                    PlayerPawn.Instance.IsGetReward = true;

                BattleSimulator.Instance.SetBattleStatus(EBATTLE_STATUS.EBTLSTATUS_END);
            }
        }
    }

    #region UIBattleManager Instance

    /// <summary>
    /// Returns the cached instance if there is one, otherwise the first UIBattleManager found in
    /// the loaded scenes, otherwise a new GameObject carrying a fresh component.
    /// </summary>
    public static UIBattleManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(UIBattleManager)) as UIBattleManager;
                if (_instance == null)
                {
                    _instance = new GameObject("UIBattleManager", typeof(UIBattleManager)).
                                                    GetComponent<UIBattleManager>();
                }
            }
            return _instance;
        }
    }
    #endregion

    #region HP Share Management

    /// <summary>
    /// Recomputes BlueShare from card power and records blue's share and red's complement, for
    /// example 0.6 and 0.4. When the dilation setting for the battle type is above 1, the same pair
    /// is recorded a second time in each update.
    /// </summary>
    private void UpdateShare()
    {
        UpdatePVPShare();
    
        BattleRecorder.Instance.AddBattleEvent_PPShare(ETEAM_SIDE.ETEAMSIDE_BLUE, BlueShare);
        BattleRecorder.Instance.AddBattleEvent_PPShare(ETEAM_SIDE.ETEAMSIDE_RED, 1.0f - BlueShare);

        if ((BattleScene.LastBattleType == EBattleType.Battle_PVP && CheatManager.Settings.fPVPBattleTimeDilation > 1.0f) ||
           (BattleScene.LastBattleType != EBattleType.Battle_PVP && CheatManager.Settings.fBattleTimeDilation > 1.0f))
        {
            BattleRecorder.Instance.AddBattleEvent_PPShare(ETEAM_SIDE.ETEAMSIDE_BLUE, BlueShare);
            BattleRecorder.Instance.AddBattleEvent_PPShare(ETEAM_SIDE.ETEAMSIDE_RED, 1.0f - BlueShare);
        }
    }

    /// <summary>
    /// Each frame, moves the displayed share toward the target by deltaTime times the remaining
    /// gap. At 60 fps that is about 1/60 of the gap, so going from 0.2 toward 0.8 the first step
    /// adds about 0.01. The bar is then placed with the same 380 - 340*share mapping used at init.
    /// </summary>
    private void BlendingShare()
    {
        CurrentBlueShare += (BlueShare - CurrentBlueShare) * Time.deltaTime;
        Vector3 v = HPShareObject.transform.localPosition;
        v.y = 380.0f - 340.0f * CurrentBlueShare;
        HPShareObject.transform.localPosition = v;
    }

    private void UpdateMonsterShare()
    {
        bool MonsterTeam = false;

        for (int i = 0; i < 5; ++i)
        {
            PlayerCard playerCard = BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_BLUE).GetPlayerCard(i);
            if (playerCard != null && playerCard.IsBossMonster() == true)
            {
                MonsterTeam = true;
                break;
            }
        }

        float TotalHealth = 0;
        float CurrentHealth = 0;

        for (int i = 0; i < 5; ++i)
        {
            PlayerCard playerCard = BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_BLUE).GetPlayerCard(i);
            if (playerCard == null)
                continue;

            if (MonsterTeam == true)
            {
                if (playerCard.IsBossMonster() == true)
                {
                    TotalHealth += playerCard.GetMaxHealth();
                    CurrentHealth += playerCard.GetHealth();
                }
            }
            else
            {
                TotalHealth += playerCard.GetMaxHealth();
                CurrentHealth += playerCard.GetHealth();
            }

        }
        BlueShare = CurrentHealth / TotalHealth;
    }

    /// <summary>
    /// Computes blue's fraction of the power points for the current phase; GetPowerPoint is given
    /// Phase - 1, and the special phase counts as the third. A card at health rate 0.5 or more adds
    /// its full points, and a weaker card adds pp * rate * 2. For example, red at 100 pp and full
    /// health with blue at 100 pp and rate 0.25 gives blue 50 of 150, a share of about 0.33. Empty
    /// positions add nothing to either total.
    /// </summary>
    private void UpdatePVPShare()
    {
        int Phase = BattleSimulator.Instance.GetGeneratedPhase();

        if (Phase == (int)EPHASE_TYPE.EPHASE_SPECIAL)
            Phase = (int)EPHASE_TYPE.EPHASE_THIRD;

        float TotalPoint = 0;
        float BluePoint = 0;

        for (int i = 0; i < 5; ++i)
        {
            PlayerCard redCard = BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_RED).GetPlayerCard(i);
            if (redCard != null)
            {
                float pp = redCard.GetPowerPoint(Phase - 1);
                if (redCard.GetHealthRate() >= 0.5f)
                {
                    TotalPoint += pp;
                }
                else
                {
                    TotalPoint += (pp * redCard.GetHealthRate() * 2.0f);
                }
            }
            PlayerCard blueCard = BattleSimulator.Instance.GetAvatar(ETEAM_SIDE.ETEAMSIDE_BLUE).GetPlayerCard(i);
            if (blueCard != null)
            {
                float pp = blueCard.GetPowerPoint(Phase - 1);
                if (blueCard.GetHealthRate() >= 0.5f)
                {
                    TotalPoint += pp;
                    BluePoint += pp;
                }
                else
                {
                    TotalPoint += (pp * blueCard.GetHealthRate() * 2.0f);
                    BluePoint += (pp * blueCard.GetHealthRate() * 2.0f);
                }
            }
        }

        BlueShare = BluePoint / TotalPoint;
    }

    #endregion

    /// <summary>
    /// Searches the team's five slots for the GID and returns null for an unknown GID or for any
    /// team other than RED or BLUE; callers treat null as nothing to do. A GID of 0 matches the
    /// first empty slot, since empty slots carry GID 0.
    /// </summary>
    public UIBattleCardSlot GetCardSlot(ETEAM_SIDE inTeam, Int64 inGID)
    {
        if (inTeam == ETEAM_SIDE.ETEAMSIDE_RED)
        {
            for (int i = 0; i < 5; ++i)
            {
                if (UIRedCards[i].GetGID() == inGID)
                {
                    return UIRedCards[i];
                }
            }
        }
        else if (inTeam == ETEAM_SIDE.ETEAMSIDE_BLUE)
        {
            for (int i = 0; i < 5; ++i)
            {
                if (UIBlueCards[i].GetGID() == inGID)
                {
                    return UIBlueCards[i];
                }
            }
        }

        return null;
    }

    public void SkillCastingProcess(ETEAM_SIDE inTeam, Int64 inGID, float fProcess)
    {
        UIBattleCardSlot CardSlot = GetCardSlot(inTeam, inGID);
        if (CardSlot == null)
            return;

        CardSlot.OnCastingBar(fProcess);
    }

    /// <summary>
    /// Applies a hit to a card slot: clamps the health rate to 0 to 1 and sets the HP bar. Unless
    /// the simulator is in forced-update mode, it then plays the DamageEffectGroup child named by
    /// GetChildComponentName. When that child is missing, it logs a warning and returns before
    /// showing the hit number or recording anything.
    /// </summary>
    public void PlayHit(ETEAM_SIDE inTeam, Int64 inGID, int inDamage, 
                        ESKILL_ATTRIBUTE inAttr, EANIMATION_PHASE inPhase,
                        float inHealthRate, ETEAM_SIDE byTeam, Int64 byGID)
    {
        UIBattleCardSlot CardSlot = GetCardSlot(inTeam, inGID);
        if (CardSlot == null)
            return;

        inHealthRate = Mathf.Clamp01(inHealthRate);

        CardSlot.SetHP(inHealthRate);

        if (!BattleSimulator.Instance.IsPlayUpdateForce)
        {
            Transform INeedThis = DamageEffectGroup.transform.Find(GetChildComponentName(EANIMATION_TYPE.Damage, inPhase, inAttr));
            if (INeedThis != null)
                CardSlot.OnPlayCardDamageEffect(inPhase, inAttr, INeedThis.gameObject);
            else
            {
                Debug.LogWarning("OnPlayCardDamageEffect: effect [" + GetChildComponentName(EANIMATION_TYPE.Damage, inPhase, inAttr) + "] not found.");
                return;
            }
        }

        // GLOBAL damage has no acting card, so only the number is shown and nothing is recorded.
        if (byTeam == ETEAM_SIDE.ETEAMSIDE_GLOBAL)
        {
            if (!BattleSimulator.Instance.IsPlayUpdateForce)
                HitNumber.SetHitNumber(CardSlot.GetBattleFeedObject(), inTeam, CardSlot.GetSlotIndex(), (int)EFEEDTYPE.EFDTYPE_DAMAGE, inDamage);
            
            return;
        }

        // The hit number and the recording both need the attacker's slot; an unknown attacker
        // skips both.
        UIBattleCardSlot ActorCardSlot = GetCardSlot(byTeam, byGID);
        if (ActorCardSlot == null)
            return;
        
        if (!BattleSimulator.Instance.IsPlayUpdateForce)
            HitNumber.SetHitNumber(CardSlot.GetBattleFeedObject(), inTeam, CardSlot.GetSlotIndex(), (int)EFEEDTYPE.EFDTYPE_DAMAGE, inDamage);

        // Cards whose category equals ECARDCATEGORY_MAX are left out of the recorder on either
        // side. The target's event carries the health currently held in its card data.
        if (ActorCardSlot.GetCardData().GetCategory() !=
            (int)ECardCategory.ECARDCATEGORY_MAX)
        {
            BattleRecorder.Instance.AddBattleEvent_DamageTo(ActorCardSlot.GetCardData(), inDamage, inAttr);
        }

        if (CardSlot.GetCardData().GetCategory() !=
            (int)ECardCategory.ECARDCATEGORY_MAX)
        {
            BattleRecorder.Instance.AddBattleEvent_TakeDamage(CardSlot.GetCardData(), CardSlot.GetCardData().GetHealth(), inDamage, inAttr);
        }
    }

    /// <summary>
    /// Heal counterpart of PlayHit. It sets the bar from the clamped rate and plays a heal effect
    /// only for attributes other than NONE. When the healer's slot is found, it shows a heal number
    /// and records healing done by the healer; no event is recorded for the healed card.
    /// </summary>
    public void PlayHeal(ETEAM_SIDE inTeam, Int64 inGID, int inHeal, 
                        ESKILL_ATTRIBUTE inAttr, EANIMATION_PHASE inPhase,
                        float inHealthRate, ETEAM_SIDE byTeam, Int64 byGID)
    {
        UIBattleCardSlot CardSlot = GetCardSlot(inTeam, inGID);
        if (CardSlot == null)
            return;

        if (inHealthRate > 1.0f)
            inHealthRate = 1.0f;
        
        inHealthRate = Mathf.Clamp01(inHealthRate);

        CardSlot.SetHP(inHealthRate);

        if (!BattleSimulator.Instance.IsPlayUpdateForce)
        {
            if (inAttr != ESKILL_ATTRIBUTE.ESKATTR_NONE)
            {
                CardSlot.OnPlayCardHealEffect(HealEffectGroup.transform.Find(GetChildComponentName(EANIMATION_TYPE.Heal, inPhase, inAttr)).gameObject);
            }
        }

        UIBattleCardSlot ActorCardSlot = GetCardSlot(byTeam, byGID);
        if (ActorCardSlot == null)
            return;

        if (!BattleSimulator.Instance.IsPlayUpdateForce)
            HitNumber.SetHitNumber(CardSlot.GetBattleFeedObject(), inTeam, CardSlot.GetSlotIndex(), (int)EFEEDTYPE.EFDTYPE_HEAL, inHeal);

        if (ActorCardSlot.GetCardData().GetCategory() !=
            (int)ECardCategory.ECARDCATEGORY_MAX)
        {
            BattleRecorder.Instance.AddBattleEvent_HealTo(ActorCardSlot.GetCardData(), inHeal, inAttr);
        }
    }

    public void PlayStunEffect(ETEAM_SIDE inTeam, Int64 inGID)
    {
        UIBattleCardSlot CardSlot = GetCardSlot(inTeam, inGID);
        if (CardSlot == null)
            return;

        CardSlot.SetBattleFeedStunEffect(StunObject);
    }
    public void EndStunEffect(ETEAM_SIDE inTeam, Int64 inGID)
    {
        UIBattleCardSlot CardSlot = GetCardSlot(inTeam, inGID);
        if (CardSlot == null)
            return;

        CardSlot.RemoveStunEffect();
    }

    /// <summary>
    /// Builds the name of an effect child in three parts. First comes a prefix for the type (no
    /// prefix for a type not listed). Next, for phases above the normal phase, "_" and the phase
    /// value minus 1. Last comes "_" and the attribute's Global text. A normal-phase hit with
    /// attribute NONE is just "DamageEffect", while a phase of value 2 with FIRE gives
    /// "DamageEffect_1_" followed by Global.SkillAttribute_Fire.
    /// </summary>
    private String GetChildComponentName(EANIMATION_TYPE inType, 
                                        EANIMATION_PHASE inPhase,
                                        ESKILL_ATTRIBUTE inAttr)
    {
        String ComponentName = string.Empty;

        if (inType == EANIMATION_TYPE.Damage)
        {
            ComponentName += "DamageEffect";
        }
        else if(inType == EANIMATION_TYPE.Heal)
        {
            ComponentName += "HealEffect";
        }
        else if (inType == EANIMATION_TYPE.Stun)
        {
            ComponentName += "StunEffect";
        }
        else if (inType == EANIMATION_TYPE.Evasion)
        {
            ComponentName += "EvasionEffect";
        }
        else if (inType == EANIMATION_TYPE.Trigger)
        {
            ComponentName += "TriggerEffect";
        }
        else if (inType == EANIMATION_TYPE.RaceTrait)
        {
            ComponentName += "RaceTraitEffect";
        }
        else if (inType == EANIMATION_TYPE.CardIntro)
        {
            ComponentName += "CardIntroEffect";
        }
        else if (inType == EANIMATION_TYPE.CardOutro)
        {
            ComponentName += "CardOutroEffect";
        }


        if (inPhase > EANIMATION_PHASE.eanim_00_NormalPhase)
        {
            ComponentName += "_" + ((int)inPhase - 1);
        }

        if (inAttr == ESKILL_ATTRIBUTE.ESKATTR_TRUE)
        {
            ComponentName += "_" + Global.SkillAttribute_True;
        }
        else if (inAttr == ESKILL_ATTRIBUTE.ESKATTR_FIRE)
        {
            ComponentName += "_" + Global.SkillAttribute_Fire;
        }
        else if (inAttr == ESKILL_ATTRIBUTE.ESKATTR_COLD)
        {
            ComponentName += "_" + Global.SkillAttribute_Cold;
        }
        else if (inAttr == ESKILL_ATTRIBUTE.ESKATTR_DARK)
        {
            ComponentName += "_" + Global.SkillAttribute_Dark;
        }
        else if (inAttr == ESKILL_ATTRIBUTE.ESKATTR_HOLY)
        {
            ComponentName += "_" + Global.SkillAttribute_Holy;
        }
        else if (inAttr == ESKILL_ATTRIBUTE.ESKATTR_NATURE)
        {
            ComponentName += "_" + Global.SkillAttribute_Nature;
        }
        else if (inAttr == ESKILL_ATTRIBUTE.ESKATTR_ARCANE)
        {
            ComponentName += "_" + Global.SkillAttribute_Arcane;
        }

        return ComponentName;
    }

    /// <summary>
    /// Passes the new aggro ranking to the slot; SetOnTargetArrow reads rankings from card data to
    /// choose arrow anchors.
    /// </summary>
    public void SetAggroRanking(ETEAM_SIDE inTeam, Int64 inGID, int inRanking)
    {
        UIBattleCardSlot CardSlot = GetCardSlot(inTeam, inGID);
        if (CardSlot == null)
            return;

        CardSlot.SetCardSlot(inRanking);
    }

    /// <summary>
    /// Spawns a targeting arrow under the anchor for this attacker and target. Source and target
    /// are looked up on opposite teams, and their aggro rankings index the acting side's 5x5 grid:
    /// source 2 and target 4 use anchor 2*5+4 = 14. Rankings must be 0 to 4 and skilllevel a valid
    /// ArrowObjects index. The sprite name ends in "_0&lt;level&gt;", so level 3 gives "_03", and
    /// the copy is scaled to 0.7 and activated only when its Arrow child has a UITiledSprite. Teams
    /// other than RED or BLUE do nothing.
    /// </summary>
    public void SetOnTargetArrow(ETEAM_SIDE inTeam, Int64 inSourceGID, Int64 inTargetGID, ESKILL_ATTRIBUTE skilltype, int skilllevel)
    {
        UIBattleCardSlot ActiveCardSlot = null;
        UIBattleCardSlot TargetCardSlot = null;
        int ActiveCardSlotIndex = 0;
        int TargetCardSlotIndex = 0;

        if (inTeam == ETEAM_SIDE.ETEAMSIDE_RED)
        {
            ActiveCardSlot = GetCardSlot(ETEAM_SIDE.ETEAMSIDE_RED, inSourceGID);
            TargetCardSlot = GetCardSlot(ETEAM_SIDE.ETEAMSIDE_BLUE, inTargetGID);
            if (ActiveCardSlot == null || TargetCardSlot == null)
                return;

            ActiveCardSlotIndex = ActiveCardSlot.GetCardData().GetAggroRanking();
            TargetCardSlotIndex = TargetCardSlot.GetCardData().GetAggroRanking();

            String ArrowSpriteName = String.Format(@"T_Arrow_{0}_0{1}", Global.GetSkillAttrName((ESKILL_ATTRIBUTE)skilltype), skilllevel);

            GameObject NewArrow = NGUITools.AddChild(RedArrowSpritesObj[ActiveCardSlotIndex * 5 + TargetCardSlotIndex].gameObject, ArrowObjects[skilllevel].gameObject);
            if (NewArrow)
            {
                NewArrow.transform.localScale *= 0.7f;
                GameObject Arrow = NewArrow.transform.Find("Arrow").gameObject;
                if (Arrow)
                {
                    UITiledSprite Sprite = Arrow.GetComponent<UITiledSprite>();
                    if (Sprite)
                    {
                        Sprite.spriteName = ArrowSpriteName;
                        NewArrow.SetActive(true);
                    }
                }
            }
        }
        else if (inTeam == ETEAM_SIDE.ETEAMSIDE_BLUE)
        {
            ActiveCardSlot = GetCardSlot(ETEAM_SIDE.ETEAMSIDE_BLUE, inSourceGID);
            TargetCardSlot = GetCardSlot(ETEAM_SIDE.ETEAMSIDE_RED, inTargetGID);
            if (ActiveCardSlot == null || TargetCardSlot == null)
                return;

            ActiveCardSlotIndex = ActiveCardSlot.GetCardData().GetAggroRanking();
            TargetCardSlotIndex = TargetCardSlot.GetCardData().GetAggroRanking();

            String ArrowSpriteName = String.Format(@"T_Arrow_{0}_0{1}", Global.GetSkillAttrName((ESKILL_ATTRIBUTE)skilltype), skilllevel);

            GameObject NewArrow = NGUITools.AddChild(BlueArrowSpritesObj[ActiveCardSlotIndex * 5 + TargetCardSlotIndex].gameObject, ArrowObjects[skilllevel].gameObject);
            if (NewArrow)
            {
                NewArrow.transform.localScale *= 0.7f;

                GameObject Arrow = NewArrow.transform.Find("Arrow").gameObject;
                if (Arrow)
                {
                    UITiledSprite Sprite = Arrow.GetComponent<UITiledSprite>();
                    if (Sprite)
                    {
                        Sprite.spriteName = ArrowSpriteName;
                        NewArrow.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the team's phase object on the slot, using inPhase directly as the index into
    /// BluePhaseObject or RedPhaseObject.
    /// </summary>
    public void SetCastingPhaseEffect(ETEAM_SIDE inTeam, Int64 inGID, int inPhase)
    {
        UIBattleCardSlot CardSlot = GetCardSlot(inTeam, inGID);
        if (CardSlot == null)
            return;

        if (inTeam == ETEAM_SIDE.ETEAMSIDE_BLUE)
        {
            CardSlot.SetPhaseEffect(BluePhaseObject[inPhase]);
        }
        else if (inTeam == ETEAM_SIDE.ETEAMSIDE_RED)
        {
            CardSlot.SetPhaseEffect(RedPhaseObject[inPhase]);
        }
    }

    public void RemoveCastingPhaseEffect(ETEAM_SIDE inTeam, Int64 inGID)
    {
        UIBattleCardSlot CardSlot = GetCardSlot(inTeam, inGID);
        if (CardSlot != null)
        {
            CardSlot.RemovePhaseEffect();
        }
    }


    /// <summary>
    /// Shows CounterObject or CounterObject2 according to the counter skill type; any other type
    /// shows nothing.
    /// </summary>
    public void SetCounterEffect(ETEAM_SIDE inTeam, Int64 inGID, int inType)
    {
        UIBattleCardSlot CardSlot = GetCardSlot(inTeam, inGID);
        if (CardSlot == null)
            return;

        if (inType == (int)ESKILLTYPE.EST_Counter)
        {
            CardSlot.SetBattleFeedEffect(CounterObject);
        }
        else if (inType == (int)ESKILLTYPE.EST_Counter2)
        {
            CardSlot.SetBattleFeedEffect(CounterObject2);
        }
    }

    public void SetExtraHitEffect(ETEAM_SIDE inTeam, Int64 inGID)
    {
        UIBattleCardSlot CardSlot = GetCardSlot(inTeam, inGID);
        if (CardSlot == null)
            return;

        CardSlot.SetBattleFeedEffect(ExtraHitObject);
    }
    

    /// <summary>
    /// The dodging slot is looked up on the team opposite inTeam: BLUE searches the red slots, and
    /// every other value, NONE included, searches the blue slots. A miss shows DodgeObject and an
    /// immune result shows ImmuneObject.
    /// </summary>
    public void SetDodgeEffect(ETEAM_SIDE inTeam, Int64 inGID, ESKILLDODGE_TYPE DodgeType)
    {
        UIBattleCardSlot CardSlot = null;
        if (inTeam == ETEAM_SIDE.ETEAMSIDE_BLUE)
        {
            CardSlot = GetCardSlot(ETEAM_SIDE.ETEAMSIDE_RED, inGID);
        }
        else
        {
            CardSlot = GetCardSlot(ETEAM_SIDE.ETEAMSIDE_BLUE, inGID);
        }

        if (CardSlot == null)
            return;

        if (DodgeType == ESKILLDODGE_TYPE.SDT_Miss)
        {
            CardSlot.SetBattleFeedEffect(DodgeObject);
        }
        else if (DodgeType == ESKILLDODGE_TYPE.SDT_Immune)
        {
            CardSlot.SetBattleFeedEffect(ImmuneObject);
        }
    }

    /// <summary>
    /// Only the characteristic type has a visual, its feed effect plus a sound; other types do
    /// nothing.
    /// </summary>
    public void SetCustomEffect(ETEAM_SIDE inTeam, Int64 inGID, ECUSTOMEFFECT_TYPE inType, int Value)
    {
        UIBattleCardSlot CardSlot = GetCardSlot(inTeam, inGID);
        if (CardSlot == null)
            return;

        if (inType == ECUSTOMEFFECT_TYPE.ECUSTOMEFF_CHARACTERISTIC)
        {
            CardSlot.SetBattleFeedEffect(CharacteristicObject);
            SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_CHARACTERISTIC);
        }
    }

    public void SetDead(ETEAM_SIDE inTeam, Int64 inGID)
    {
        UIBattleCardSlot CardSlot = GetCardSlot(inTeam, inGID);
        if (CardSlot == null)
            return;

        CardSlot.SetDead();
    }

    public void AddBuff(ETEAM_SIDE inTeam, Int64 inGID, ESKILL_ATTRIBUTE inAttr)
    {
        UIBattleCardSlot CardSlot = GetCardSlot(inTeam, inGID);
        if (CardSlot == null)
            return;

        CardSlot.AddBuff(inAttr);
    }
    public void RemoveBuff(ETEAM_SIDE inTeam, Int64 inGID, ESKILL_ATTRIBUTE inAttr)
    {
        UIBattleCardSlot CardSlot = GetCardSlot(inTeam, inGID);
        if (CardSlot == null)
            return;

        CardSlot.RemoveBuff(inAttr);
    }
    public void AddDeBuff(ETEAM_SIDE inTeam, Int64 inGID, ESKILL_ATTRIBUTE inAttr)
    {
        UIBattleCardSlot CardSlot = GetCardSlot(inTeam, inGID);
        if (CardSlot == null)
            return;

        CardSlot.AddDeBuff(inAttr);
    }
    public void RemoveDeBuff(ETEAM_SIDE inTeam, Int64 inGID, ESKILL_ATTRIBUTE inAttr)
    {
        UIBattleCardSlot CardSlot = GetCardSlot(inTeam, inGID);
        if (CardSlot == null)
            return;

        CardSlot.RemoveDeBuff(inAttr);
    }

    /// <summary>
    /// Resets the phase display to 1 with an empty fill and, when an intro sequence is assigned,
    /// activates it with the start sound. Update runs the 2.5-second intro timer.
    /// </summary>
    public void StartIntroProcess()
    {
        PhaseLabel.text = "1";
        PhaseProgress.fillAmount = 0.0f;

        if (IntroSeq != null)
        {
            Debug.Log("Play Intro Sequence!!");
            NGUITools.SetActiveSelf(IntroSeq, true);

            SceneManager.Instance.OnPlaySoundByType(ESOUND_TYPE.ESNDTYPE_BATTLESTART);
        }
    }

    /// <summary>
    /// Closes the read-only back view and the current help, forces the winner's five bars to full
    /// and the loser's to empty, and plays the victory or loss sequence according to bVictory. It
    /// also restarts IntroProcessTime so Update waits 2.5 seconds before the result scene. WinTeam
    /// follows inTeam alone, independently of bVictory.
    /// </summary>
    public void StartEndProcess(ETEAM_SIDE inTeam, bool bVictory)
    {
        if (SceneManager.Instance.ReadOnlyBack != null)
            SceneManager.Instance.ReadOnlyBack.OnExit();

        SceneManager.Instance.HelpSceneObj.GetComponent<HelpScene>().DisableCurrentHelpStatus();

        if (inTeam == ETEAM_SIDE.ETEAMSIDE_RED)
        {
            for(int i=0; i<5; i++)
            {
                UIRedCards[i].SetHP(1.0f);
                UIBlueCards[i].SetHP(0.0f);
            }
        }
        else if (inTeam == ETEAM_SIDE.ETEAMSIDE_BLUE)
        {
            for (int i = 0; i < 5; i++)
            {
                UIBlueCards[i].SetHP(1.0f);
                UIRedCards[i].SetHP(0.0f);
            }
        }



        if (bVictory && VictorySeq != null)
        {
            NGUITools.SetActiveSelf(VictorySeq, true);
        }
        else if (!bVictory && LoseSeq != null)
        {
            NGUITools.SetActiveSelf(LoseSeq, true);
        }

        IntroProcessTime = 0.0f;

        WinTeam = inTeam;
        SceneManager.Instance.WinnerSide = inTeam;

        // The final share is recorded as 1 for the winner and 0 for the loser; any team value
        // other than BLUE records red as the winner.
        if (WinTeam == ETEAM_SIDE.ETEAMSIDE_BLUE)
        {
            BattleRecorder.Instance.AddBattleEvent_PPShare(ETEAM_SIDE.ETEAMSIDE_BLUE, 1.0f);
            BattleRecorder.Instance.AddBattleEvent_PPShare(ETEAM_SIDE.ETEAMSIDE_RED, 0.0f);
        }
        else
        {
            BattleRecorder.Instance.AddBattleEvent_PPShare(ETEAM_SIDE.ETEAMSIDE_BLUE, 0.0f);
            BattleRecorder.Instance.AddBattleEvent_PPShare(ETEAM_SIDE.ETEAMSIDE_RED, 1.0f);
        }
        
        // Only a won wanted battle sends the battle-end packet from here.
        if (BattleScene.LastBattleType == EBattleType.Battle_Wanted && bVictory)
        {
            NetworkManager.RPGMInterface.SendPktWantedDungeonBattleEnd();
        }

    }

    public void OnCardEffect(PlayerCard attacker, CARDEFFECT_LIST type, float inDuration)
    {
    }

    /// <summary>
    /// Counts the team's slots with a nonzero GID, the same emptiness test AddSummonCardSlot uses;
    /// it returns 0 for a team other than RED or BLUE.
    /// </summary>
    public int GetAliveCardSlotCount(ETEAM_SIDE inTeam)
    {
        int AlivedSlotCount = 0;

        for (int i = 0; i < 5; ++i)
        {
            if (inTeam == ETEAM_SIDE.ETEAMSIDE_RED && UIRedCards[i].GetGID() != 0)
            {
                ++AlivedSlotCount;
            }
            if (inTeam == ETEAM_SIDE.ETEAMSIDE_BLUE && UIBlueCards[i].GetGID() != 0)
            {
                ++AlivedSlotCount;
            }
        }

        return AlivedSlotCount;
    }
}
