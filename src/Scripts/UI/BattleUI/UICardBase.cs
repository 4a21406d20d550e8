/*
 * Wraps one card GameObject in the battle or card UI, holding the card's data, its on-screen slot
 * and its current skill cast. SetCardObject must run first, then GetBattleUIObject or GetUIObject,
 * because both look up child components under CardObject and SetCard needs CharacterSprite.
 * SetCard stores the data, loads the card atlas in a coroutine and reapplies the current slot.
 * SetCardSlot turns a slot index into an x position, which is either applied at once or only
 * flagged for later, depending on BattleSimulator. StartSkillCast and EndSkillCast show or hide
 * the skill label and track the phase.
 */
using UnityEngine;

public class UICardBase : MonoBehaviour {

    protected GameObject CardObject;
    protected UILabel CastingSkillLabel = null;
    protected UISprite CharacterSprite = null;
    protected PlayerCard CardData;
    protected int CastingSkillPhase;
    protected UILabel DebugLabel;

    protected int SlotIndex;
    protected float MoveX;

    protected bool bNeedUpdateX;

    void Update() {
    }

    public void SetCardObject(GameObject card) {
        this.CardObject = card;
    }

    public void GetBattleUIObject(bool enabled) {
        GameObject _obj = this.CardObject.transform.Find("CastingSkillBox").gameObject.transform.Find("Label_SkillName").gameObject;
        if (_obj != null) {
            this.CastingSkillLabel = _obj.GetComponent<UILabel>();
            this.CastingSkillLabel.enabled = enabled;
        }
        _obj = this.CardObject.transform.Find("CardBase/Image").gameObject;
        if (_obj != null) {
            this.CharacterSprite = _obj.GetComponent<UISprite>();
            this.CharacterSprite.enabled = enabled;
        }

        // The debug label is optional, so a missing child leaves DebugLabel null and SetDebugData
        // does nothing.
        Transform tr = this.CardObject.transform.Find("Label_Debug");
        if(tr != null) {
            DebugLabel = tr.GetComponent<UILabel>();
        }
    }

    public void GetUIObject(bool enabled) {
        GameObject _obj = this.CardObject.transform.Find("CardBase/Image").gameObject;
        if (_obj != null) {
            this.CharacterSprite = _obj.GetComponent<UISprite>();
            this.CharacterSprite.enabled = enabled;
        }
    }

    public void SetCard(PlayerCard card) {
        if (card == null)
            return;
        this.CardData = card;
        // The skill label stays hidden until StartSkillCast, so a reused view shows no label from
        // an earlier cast.
        if (this.CastingSkillLabel)
            this.CastingSkillLabel.enabled = false;

        // The sprite is enabled only when the callback receives the loaded atlas, so the image
        // stays hidden until then.
        StartCoroutine(UITextureManager.Instance.LoadAndGetCardAtlas(card.GetCode(), delegate(UIAtlas CardAtlas) {
            this.CharacterSprite.atlas = CardAtlas;
            this.CharacterSprite.enabled = true;
        }));

        // This reapplies the stored slot. Because the index does not change, no move is flagged in
        // normal play, but a forced update snaps the position.
        SetCardSlot(SlotIndex);
    }

    //캐릭터 위치 바꾸기
    public void SetCardSlot(int inSlotIndex) {
        // Slots are 219 units apart, starting at 117. For example, slot 0 gives 117 and slot 2
        // gives 117 + 438 = 555.
        MoveX = 117 + 219 * inSlotIndex;

        if (BattleSimulator.Instance.IsPlayUpdateForce == false) {
            // In normal play the position is not moved here; bNeedUpdateX is only set when the
            // slot actually changes.
            if(SlotIndex != inSlotIndex) {
                bNeedUpdateX = true;
            }
        } else {
            transform.localPosition = new Vector3(MoveX, transform.localPosition.y, transform.localPosition.z);
        }

        // SlotIndex is stored last, so the comparison above sees the previous slot.
        SlotIndex = inSlotIndex;
    }

    public void StartSkillCast(string inSkillName, int inPhase) {
        CastingSkillLabel.text = inSkillName;
        CastingSkillLabel.enabled = true;
        CastingSkillPhase = inPhase;
    }

    public void SetDebugData(string debugData) {
        if(DebugLabel != null) {
            DebugLabel.text = debugData;
        }
            
    }

    public void EndSkillCast() {
        CastingSkillLabel.text = string.Empty;
        CastingSkillLabel.enabled = false;
        // A phase of -1 means no skill is being cast.
        CastingSkillPhase = -1;
        CastingSkillLabel.enabled = false;
    }

    public PlayerCard GetCardData() {
        return CardData;
    }

    public void SetCardData(PlayerCard card) {
        this.CardData = card;
    }

    public int GetCastingSkillPhase() {
        return CastingSkillPhase;
    }
}
