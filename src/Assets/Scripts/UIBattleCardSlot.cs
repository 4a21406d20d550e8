/*
 * Drives one card slot on the battle screen. It finds its child UI objects by name under a
 * team-specific root, then shows HP by sliding a damage overlay up or down. It also fills two
 * casting bars, keeps grids of buff and debuff icons, and spawns damage, heal, stun and phase
 * effects as child objects. InitCardSlot or SetDisable must run first, because InitSlotObject
 * caches the objects and bars that the other methods use. Setters only record targets; Update
 * eases the slot's x toward MoveX and the overlay's y toward MoveY each frame until the gap is
 * under 0.05.
 */
using UnityEngine;

public class UIBattleCardSlot : UICardBase 
{
    /// <summary>
    /// Unique ID of the card in this slot; set to 0 by SetDisable and when a card of category 91
    /// dies.
    /// </summary>
    private long GID;

    private UISprite[] PhaseSprite;

    private UISlider CastingProgressBar;
    private UISlider CastingBackProgressBar;
    private UISprite BGSprite;

    // card buff part
    private struct stBuffSet
    {
        public int BuffIndex;
        public UISprite BuffSprite;
    };

    private stBuffSet[] BuffSet;
    private stBuffSet[] DeBuffSet;

    /// <summary>
    /// Target local y for DamageObject, written by SetHP and reached gradually in Update.
    /// </summary>
    private float MoveY;
    /// <summary>
    /// DamageObject's local y as captured in InitSlotObject; SetHP offsets every target from this
    /// value.
    /// </summary>
    private float fOriginY;
    /// <summary>
    /// Full travel distance of the overlay; SetHP scales the offset by it, so hp 1.0 gives offset 0
    /// and hp 0 gives 256.
    /// </summary>
    private float fCardSizeY;
    /// <summary>
    /// Set by SetHP and cleared by Update once the overlay reaches MoveY.
    /// </summary>
    private bool bNeedUpdateY;

    private ETEAM_SIDE TeamSide;

    // 나중에 스킬 수치가 사라질때 사용할 공격 속성(시전바 색)
    private ESKILL_ATTRIBUTE AttackSkillType;

    GameObject AggroObject;
    GameObject ShakeObject;
    GameObject DamageObject;
    GameObject SlotObject;
    GameObject DamageEffectGroup;
    GameObject HealEffectGroup;
    GameObject CastingSkillBox;
    GameObject BattleFeedObject;
    GameObject StunEffect;
    GameObject PhaseObject;
    GameObject LastPhaseObject;

    GameObject BuffSlot;
    UIGrid BuffGrid;
    GameObject BuffPrefab;
    GameObject DeBuffSlot;
    UIGrid DeBuffGrid;
    GameObject DeBuffPrefab;

	// Use this for initialization
    void Awake() 
    {
        CastingSkillPhase = -1;
	}

    public long GetGID()
    {
        return GID;
    }

    void Start()
    {
        // Assigned in Start rather than as a field initializer, so SetHP sees 256 only after Start
        // has run.
        fCardSizeY = 256f;
    }
    
    // Update is called once per frame
	void Update () 
    {
        if(bNeedUpdateX)
        {
            // Velocity restarts at zero every frame, so each step moves part of the remaining gap
            // with smoothing time 0.05 and carries no speed from the last frame.
            float vel = 0.0f;
            float newPosX = Mathf.SmoothDamp(transform.localPosition.x, MoveX, ref vel, 0.05f);

            // Snaps to the target once within 0.05 units and clears the flag so later frames skip
            // this block.
            if(Mathf.Abs(newPosX - transform.localPosition.x) < 0.05f)
            {
                newPosX = MoveX;
                bNeedUpdateX = false;
            }

            transform.localPosition = new Vector3(
                    newPosX,
                    transform.localPosition.y,
                    transform.localPosition.z);
        }

        if(bNeedUpdateY)
        {
            float vel = 0.0f;
            // Same easing as the x axis but with smoothing time 0.1, so HP changes glide more
            // slowly than slot moves.
            float newPosY = Mathf.SmoothDamp(DamageObject.transform.localPosition.y, MoveY, ref vel, 0.1f);

            if(Mathf.Abs(newPosY - DamageObject.transform.localPosition.y) < 0.05f)
            {
                newPosY = MoveY;
                bNeedUpdateY = false;
            }

            DamageObject.transform.localPosition = new Vector3(
                DamageObject.transform.localPosition.x,
                newPosY,
                DamageObject.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Prepares an empty slot for a side: GID 0, objects cached for that side, and the overlay sent
    /// to its zero-HP position.
    /// </summary>
    public void SetDisable( ETEAM_SIDE inSide, int inSlotIndex )
    {
        GID = 0;
        TeamSide = inSide;

        InitSlotObject();

        SetHP( 0.0f );

        SlotIndex = inSlotIndex;
    }

    // 슬롯에 공통적으로 사용되는 UIObject 초기화
    private void InitSlotObject()
    {
        string path = string.Empty;

        // The root is chosen by side: Blue_Aggro for blue and Red_Aggro for any other value. The
        // chain below it is Aggro, Shake, Damage, Slot.
        if(TeamSide == ETEAM_SIDE.ETEAMSIDE_BLUE)
            path += "Blue_Aggro";
        else
            path += "Red_Aggro";
                    
        AggroObject = transform.Find(path).gameObject;
        ShakeObject = AggroObject.transform.Find("Shake").gameObject;

        // The heal group sits under Shake but outside Damage, so heal effects do not follow the HP
        // overlay's vertical offset; damage effects under Slot do.
        HealEffectGroup = ShakeObject.transform.Find("CardEffectGroup").gameObject;

        DamageObject = ShakeObject.transform.Find("Damage").gameObject;
        SlotObject = DamageObject.transform.Find("Slot").gameObject;

        DamageEffectGroup = SlotObject.transform.Find("CardEffectGroup").gameObject;

        BattleFeedObject = AggroObject.transform.Find("Position_BattleFeed").gameObject;

        // Must be read before any SetHP call, since every MoveY is fOriginY plus or minus a scaled
        // offset.
        fOriginY = DamageObject.transform.localPosition.y;

        // Needs SlotObject, because the buff and debuff objects are looked up beneath it.
        InitBuffSprite();

        SetCardObject( SlotObject );

        GetBattleUIObject( false );

        CastingSkillBox = SlotObject.transform.Find("CastingSkillBox").gameObject;

        if(CastingSkillBox)
        {
            string ProgressBarFramePath = "PhaseTimeProgressBar_Front";
            GameObject AvataLevelObject = CastingSkillBox.transform.Find( ProgressBarFramePath ).gameObject;
            if( AvataLevelObject != null )
            {
                CastingProgressBar = AvataLevelObject.GetComponent<UISlider>();
            }

            ProgressBarFramePath = "PhaseTimeProgressBar_Back";
            AvataLevelObject = CastingSkillBox.transform.Find( ProgressBarFramePath ).gameObject;
            if( AvataLevelObject != null )
            {
                CastingBackProgressBar = AvataLevelObject.GetComponent<UISlider>();
            }    

            PhaseObject = CastingSkillBox.transform.Find("Position_PhaseIcon").gameObject;
        }
    }

    public void ClearCastingBar()
    {
        CastingProgressBar.sliderValue = 0;
        CastingBackProgressBar.sliderValue = 0;
    }

    /// <summary>
    /// count is clamped to 0..1 and inverted, so count 0.25 gives a front value of 0.75.
    /// </summary>
    public void OnCastingBar(float count)
    { 
        if(!CastingProgressBar.enabled)
            CastingProgressBar.enabled = true;

        if(!CastingBackProgressBar.enabled)
            CastingBackProgressBar.enabled = true;

        CastingProgressBar.sliderValue = 1.0f - Mathf.Clamp01(count);        
        // The back bar rises with the front bar and otherwise holds its highest value. Example:
        // back 0.5 and front 0.75 give back 0.75; then a front of 0.2 leaves back at 0.75. Once
        // back has reached 1.0, the next call drops it straight to the front value.
        if(CastingBackProgressBar.sliderValue <= CastingProgressBar.sliderValue)
            CastingBackProgressBar.sliderValue = CastingProgressBar.sliderValue;
        else if(CastingBackProgressBar.sliderValue >= 1.0f)
            CastingBackProgressBar.sliderValue = CastingProgressBar.sliderValue;
    }

    /// <summary>
    /// Builds five sprites named PhaseSprite1 to PhaseSprite5 under Phase_GameObject, each starting
    /// hidden.
    /// </summary>
    private void InitPhaseSprite()
    {
        PhaseSprite = new UISprite[5];

        GameObject PhaseGameObject = SlotObject.transform.Find("Phase_GameObject").gameObject;

        if( !PhaseGameObject )
        {
            Debug.Log("InitPhaseSprite() -> Phase_GameObject is Not Found");
            return;
        }

        for( int i = 0; i < 5; ++i )
        {
            string path = string.Format("PhaseSprite{0}", i+1);
            GameObject AvataLevelObject = PhaseGameObject.transform.Find( path ).gameObject;
            PhaseSprite[i] = AvataLevelObject.GetComponent<UISprite>();

            PhaseSprite[i].enabled = false;
        }
    }

    private void InitBuffSprite()
    {
        // BuffSprite1 and DeBuffSprite1 act as templates that AddBuff and AddDeBuff clone into the
        // Table grids.
        BuffSlot = SlotObject.transform.Find("BuffDebuff").gameObject.transform.Find("BuffSlot").gameObject;
        BuffGrid = BuffSlot.transform.Find("Table").gameObject.GetComponent<UIGrid>();
        BuffPrefab = SlotObject.transform.Find("BuffDebuff").gameObject.transform.Find("BuffSprite1").gameObject;

        DeBuffSlot = SlotObject.transform.Find("BuffDebuff").gameObject.transform.Find("DeBuffSlot").gameObject;
        DeBuffGrid = DeBuffSlot.transform.Find("Table").gameObject.GetComponent<UIGrid>();
        DeBuffPrefab = SlotObject.transform.Find("BuffDebuff").gameObject.transform.Find("DeBuffSprite1").gameObject;

        // Both slots start with their animation played in reverse, so the icon areas begin in
        // their hidden pose.
        ActiveBuffSlot(false);
        ActiveDeBuffSlot(false);
    }

    /// <summary>
    /// Plays the slot's Animation forward to show it and in reverse to hide it. It does nothing if
    /// the slot has no Animation component.
    /// </summary>
    public void ActiveBuffSlot(bool bEnable)
    {
        Animation anim = BuffSlot.GetComponent<UnityEngine.Animation>();

        if(anim == null)
            return;

        if(bEnable)
            ActiveAnimation.Play(anim, AnimationOrTween.Direction.Forward);
        else
            ActiveAnimation.Play(anim, AnimationOrTween.Direction.Reverse);
    }

    public void ActiveDeBuffSlot(bool bEnable)
    {
        Animation anim = DeBuffSlot.GetComponent<UnityEngine.Animation>();

        if(anim == null)
            return;

        if(bEnable)
            ActiveAnimation.Play(anim, AnimationOrTween.Direction.Forward);
        else
            ActiveAnimation.Play(anim, AnimationOrTween.Direction.Reverse);
    }

    public void AddBuff(ESKILL_ATTRIBUTE inAttr)
    {
        // The sprite name is set on the template before cloning, so the clone carries this
        // attribute's name. RemoveBuff later turns that name back into the attribute to find the
        // icon.
        UISprite BuffSprite = BuffPrefab.GetComponent<UISprite>();
        BuffSprite.spriteName = Global.GetSkillAttrName(inAttr);
        NGUITools.AddChild(BuffGrid.gameObject, BuffPrefab);

        BuffGrid.repositionNow = true;
        BuffGrid.Reposition();

        // Only the first icon plays the show animation; later additions just join the grid.
        if(BuffGrid.transform.childCount == 1)
            ActiveBuffSlot(true);
    }

    public void RemoveBuff(ESKILL_ATTRIBUTE inAttr)
    {
        // Removes at most one icon whose name maps back to inAttr, so two buffs of the same
        // attribute need two calls.
        for(int i = 0; i < BuffGrid.transform.childCount; ++i)
        {
            Transform child = BuffGrid.transform.GetChild(i);

            if(child == null)
            {
                continue;
            }

            UISprite sprite = child.gameObject.GetComponent<UISprite>();

            if(Global.GetSkillAttr(sprite.spriteName) == inAttr)
            {
                NGUITools.Destroy(child.gameObject);
                break;
            }
        }

        BuffGrid.repositionNow = true;
        BuffGrid.Reposition();

        // Plays the hide animation once the grid is empty.
        if(BuffGrid.transform.childCount == 0)
            ActiveBuffSlot(false);
    }

    /// <summary>
    /// Clears every icon left in the buff grid and hides the slot, so a reused slot starts with no
    /// buffs.
    /// </summary>
    private void RemoveAllBuff()
    {
        for(int i = 0; i < BuffGrid.transform.childCount; ++i)
        {
            Transform child = BuffGrid.transform.GetChild(i);

            if(child == null)
            {
                continue;
            }
            
            NGUITools.Destroy(child.gameObject);
        }

        ActiveBuffSlot(false);
    }

    /// <summary>
    /// Works like AddBuff, but also plays the show animation on every call before it adds the icon.
    /// </summary>
    public void AddDeBuff(ESKILL_ATTRIBUTE inAttr)
    {
        //buff slot enable
        ActiveDeBuffSlot(true);

        UISprite DeBuffSprite = DeBuffPrefab.GetComponent<UISprite>();
        DeBuffSprite.spriteName = Global.GetSkillAttrName(inAttr);
        
        NGUITools.AddChild(DeBuffGrid.gameObject, DeBuffPrefab);

        DeBuffGrid.repositionNow = true;
        DeBuffGrid.Reposition();

        if(DeBuffGrid.transform.childCount == 1)
            ActiveDeBuffSlot(true);
    }

    /// <summary>
    /// Removes at most one matching debuff icon and hides the slot once none remain.
    /// </summary>
    public void RemoveDeBuff(ESKILL_ATTRIBUTE inAttr)
    {
        for(int i = 0; i < DeBuffGrid.transform.childCount; ++i)
        {
            Transform child = DeBuffGrid.transform.GetChild(i);

            if(child == null)
            {
                continue;
            }

            UISprite sprite = child.gameObject.GetComponent<UISprite>();

            if(Global.GetSkillAttr(sprite.spriteName) == inAttr)
            {
                NGUITools.Destroy(child.gameObject);
                break;
            }
        }

        DeBuffGrid.repositionNow = true;
        DeBuffGrid.Reposition();

        if(DeBuffGrid.transform.childCount == 0)
            ActiveDeBuffSlot(false);
    }

    private void RemoveAllDeBuff()
    {
        for(int i = 0; i < DeBuffGrid.transform.childCount; ++i)
        {
            Transform child = DeBuffGrid.transform.GetChild(i);

            if(child == null)
            {
                continue;
            }
            
            NGUITools.Destroy(child.gameObject);
        }

        ActiveDeBuffSlot(false);
    }

    public void OnTest()
    {
        Debug.Log("UIBattleCardSlot test");
    }

    /// <summary>
    /// Unlike InitCardSlot, it neither sets SlotIndex nor calls InitSlotObject. It relies on
    /// objects cached by an earlier set-up of this slot, and it clears old buff and debuff icons.
    /// </summary>
    public void InitSummonCardSlot( PlayerCard inCard, int inSlot)
    {
        if( inCard == null)
            return;

        GID = inCard.GetUniqueID();
        TeamSide = (ETEAM_SIDE)inCard.GetTeamSide();

        //슬롯에 초기 hp 1.0f세팅
        SetHP( 1.0f );

        SetCard( inCard );

        RemoveAllBuff();
        RemoveAllDeBuff();

        SceneManager.SetLevelGradeOnCard( inCard.GetRarity(), inCard.GetLevel(), SlotObject, true );

        SceneManager.SetAttributeIconOnCard( inCard, SlotObject, true );

        return;
    }

    /// <summary>
    /// SlotIndex and InitSlotObject come before SetHP, because SetHP needs TeamSide and the
    /// captured fOriginY.
    /// </summary>
    public void InitCardSlot( PlayerCard inCard, int inSlot)
    {
        if( inCard == null)
            return;

        GID = inCard.GetUniqueID();
        TeamSide = (ETEAM_SIDE)inCard.GetTeamSide();
        SlotIndex = inSlot;

        InitSlotObject();

        //슬롯에 초기 hp 1.0f세팅
        SetHP( 1.0f );

        SetCard( inCard );
        
        SceneManager.SetLevelGradeOnCard( inCard.GetRarity(), inCard.GetLevel(), SlotObject, true );

        SceneManager.SetAttributeIconOnCard( inCard, SlotObject, true );

        return;
    }

    // 슬롯 인덱스 반환
    public int GetSlotIndex()
    {
        return SlotIndex;
    }

    public void SetSlotIndex( int index )
    {
        SlotIndex = index;
    }

    /// <summary>
    /// Offset is fCardSizeY times (1 - hp), moving one way for blue and the other for red. Example:
    /// hp 0.5 gives fOriginY + 128 for blue and fOriginY - 128 for red. For any other side MoveY
    /// keeps its old value, but the flag is still set.
    /// </summary>
    public void SetHP(float hp)
    {
        if(TeamSide == ETEAM_SIDE.ETEAMSIDE_BLUE)
        {
            MoveY = fOriginY + (fCardSizeY - (fCardSizeY*hp));
        }
        else if(TeamSide == ETEAM_SIDE.ETEAMSIDE_RED)
        {
            MoveY = fOriginY - (fCardSizeY - (fCardSizeY*hp));
        }
        bNeedUpdateY = true;
    }

    /// <summary>
    /// Sends the overlay to zero HP, hides the back bar's foreground and turns off both effect
    /// groups.
    /// </summary>
    public void SetDead()
    {
        SetHP( 0.0f );

        Transform child = CastingSkillBox.transform.Find( "PhaseTimeProgressBar_Back/Foreground" );
        child.gameObject.SetActive( false );

        NGUITools.SetActiveSelf(DamageEffectGroup, false);
        NGUITools.SetActiveSelf(HealEffectGroup, false);

        // For category 91 cards only, the slot is also emptied. It is then handed the number of
        // live slots on its side, as counted by UIBattleManager.
        if( CardData.GetCategory() == 91 )
        {
            GID = 0;
            SetHP( 0.0f );

            CardData = null;

            int slotCount = UIBattleManager.Instance.GetAliveCardSlotCount( TeamSide );

            SetCardSlot( slotCount );
        }
    }

    public void SetPhase(int phase)
    {
    }

    /// <summary>
    /// Starts PlayLatent on every color, scale and translate script under the sprite, including
    /// nested children.
    /// </summary>
    private void OnBuffAnim( UISprite inSprite )
    {
        Script_Color[] colorList = inSprite.GetComponentsInChildren<Script_Color>();

        for(int i = 0; i < colorList.Length; ++i)
            colorList[i].PlayLatent();    

        Script_Scale[] scaleList = inSprite.GetComponentsInChildren<Script_Scale>();

        for(int i = 0; i < scaleList.Length; ++i)
            scaleList[i].PlayLatent();    

        Script_Translate[] translateList = inSprite.GetComponentsInChildren<Script_Translate>();

        for(int i = 0; i < translateList.Length; ++i)
            translateList[i].PlayLatent();    
    }

    /// <summary>
    /// Clones the effect under DamageEffectGroup so it moves with the overlay. It then plays at
    /// most one shake: the first Damage-type Script_TranslateSet under ShakeObject whose phase
    /// matches inPhase.
    /// </summary>
    public void OnPlayCardDamageEffect( EANIMATION_PHASE inPhase, ESKILL_ATTRIBUTE inAttr, GameObject inDamageEffect )
    {
        //이펙트 재생
        GameObject obj = NGUITools.AddChild( DamageEffectGroup, inDamageEffect );
        NGUITools.SetActiveSelf( obj, true );

        PlayEffectAnimation( obj );
        
        //흔들림 재생        
        Script_TranslateSet[] TransSetList = ShakeObject.GetComponentsInChildren<Script_TranslateSet>();

        for( int i = 0; i < TransSetList.Length; ++i )
        {
            if( TransSetList[i].mAnimationType != EANIMATION_TYPE.Damage )
                continue;

            if( TransSetList[i].mPhase != inPhase )
                continue;

            TransSetList[i].PlayLatent( EANIMATION_TYPE.Damage, inPhase, inAttr );

            break;
        }
    }


    /// <summary>
    /// Clones the heal effect under HealEffectGroup and starts its animations the same way as
    /// damage effects.
    /// </summary>
    public void OnPlayCardHealEffect( GameObject inHealEffect )
    {
        //이펙트 재생
        GameObject obj = NGUITools.AddChild( HealEffectGroup, inHealEffect );
        NGUITools.SetActiveSelf( obj, true );
        
        PlayEffectAnimation( obj );
    }

    /// <summary>
    /// Starts PlayLatent on every color, scale, translate and delayed-target script anywhere under
    /// the object.
    /// </summary>
    private void PlayEffectAnimation( GameObject inObject )
    {
        Script_Color[] colorList = inObject.GetComponentsInChildren<Script_Color>();

        for(int i = 0; i < colorList.Length; ++i)
            colorList[i].PlayLatent();    

        Script_Scale[] scaleList = inObject.GetComponentsInChildren<Script_Scale>();

        for(int i = 0; i < scaleList.Length; ++i)
            scaleList[i].PlayLatent();    

        Script_Translate[] translateList = inObject.GetComponentsInChildren<Script_Translate>();

        for(int i = 0; i < translateList.Length; ++i)
            translateList[i].PlayLatent();    

        Script_DelayAnimTarget[] DelayAniTargetList = inObject.GetComponentsInChildren<Script_DelayAnimTarget>();

        for(int i = 0; i < DelayAniTargetList.Length; ++i)
            DelayAniTargetList[i].PlayLatent();    
    }

    public GameObject GetBattleFeedObject()
    {
        return BattleFeedObject;
    }

    public void SetBattleFeedEffect( GameObject inEffect )
    {
        GameObject obj = NGUITools.AddChild(BattleFeedObject, inEffect);
        NGUITools.SetActiveSelf( obj, true);
    }

    /// <summary>
    /// Before a new stun is added, the previous one's CastingDone children are turned off.
    /// StunEffect then points at the newest clone.
    /// </summary>
    public void SetBattleFeedStunEffect(GameObject inEffect)
    {
        if(StunEffect != null)
        {
            NGUITools.SetActiveSelf(StunEffect.transform.Find( "StunEffect" ).gameObject.transform.Find("CastingDone").gameObject, false);
            NGUITools.SetActiveSelf(StunEffect.transform.Find( "StunEffect_Loop" ).gameObject.transform.Find("CastingDone").gameObject, false);
        }

        StunEffect = NGUITools.AddChild(BattleFeedObject, inEffect);
        NGUITools.SetActiveSelf(StunEffect, true);
    }
    
    public void RemoveStunEffect()
    {
        // Turns on CastingDone under both stun parts of every child named Stun(Clone), which
        // matches clones of a prefab named Stun. Each such child must have both parts.
        for(int i = 0; i < BattleFeedObject.transform.childCount; ++i)
        {
            Transform child = BattleFeedObject.transform.GetChild(i);

            if(child != null)
            {
                if(child.gameObject.name == "Stun(Clone)")
                {
                    NGUITools.SetActiveSelf(child.gameObject.transform.Find("StunEffect").gameObject.transform.Find("CastingDone").gameObject, true);
                    NGUITools.SetActiveSelf(child.gameObject.transform.Find("StunEffect_Loop").gameObject.transform.Find("CastingDone").gameObject, true);
                }
            }            
        }
    }

    public void RemovePhaseEffect()
    {
        // Turns on CastingDone under every phase icon, so each child of PhaseObject must contain
        // one.
        for(int i = 0; i < PhaseObject.transform.childCount; ++i)
        {
            Transform child = PhaseObject.transform.GetChild(i);
            NGUITools.SetActiveSelf(child.Find( "CastingDone" ).gameObject, true);
        }
    }

    public void SetPhaseEffect(GameObject inPhaseObject)
    {
        // Keeps a reference to the most recent phase icon; earlier ones remain children of
        // PhaseObject.
        LastPhaseObject = NGUITools.AddChild(PhaseObject, inPhaseObject);
        NGUITools.SetActiveSelf(LastPhaseObject, true);
    }

    void OnClick()
    {
        Debug.Log("OnMouseDown");
    }

    public void OnCastingSkillClick()
    {
        // Finds the BattleScene component on the object tagged BattleMainPanel and passes this
        // slot to its skill popup handler.
        BattleScene script = (BattleScene)GameObject.FindWithTag( "BattleMainPanel" ).gameObject.GetComponent ("BattleScene");

        if(null == script )
        {
            Debug.Log("OnCastingSkillClick() -> Not Found BattleScene");
            return;
        }

        script.OnSkillPopupClick( this );
    }

    public void OnCardClick()
    {
        // Forwards the click only when the slot holds a card.
        if(CardData != null)
            SceneManager.Instance.OnCardClick(CardData, true, false);
    }
}
