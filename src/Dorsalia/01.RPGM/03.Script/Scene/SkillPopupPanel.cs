using UnityEngine;

// The skill popup of a card back. One popup serves the card back that last showed it (SetObj); its buttons act on
// that CardBackPanel: level up the skill chosen there, reset the skills, close.
[AddComponentMenu("RPGM/UI/Skill Popup Panel")]
public class SkillPopupPanel : MonoBehaviour
{
    private GameObject CardBackObj = null;

    public void SetObj(GameObject obj)
    {
        CardBackObj = obj;
    }

    private CardBackPanel GetCardBackPanel()
    {
        return (CardBackObj != null) ? CardBackObj.GetComponent<CardBackPanel>() : null;
    }

    // The skill shown is chosen again (its skill button), so that the card back's pending action is its level-up.
    void OnSkillLevelUpClick()
    {
        CardBackPanel panel = GetCardBackPanel();
        if (panel == null || panel.GetSelectSkillIndex() <= 0)
            return;

        panel.SendMessage("OnSkillButton" + panel.GetSelectSkillIndex());
        panel.OnPopup_Confirm();
    }

    void OnSkillResetClick()
    {
        CardBackPanel panel = GetCardBackPanel();
        if (panel != null)
            panel.OnResetClick();
    }

    void OnCloseClick()
    {
        CardBackPanel panel = GetCardBackPanel();
        if (panel != null)
            panel.OnSkillPopupCancel();
    }
}
