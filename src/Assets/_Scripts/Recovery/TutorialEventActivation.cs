using UnityEngine;

// Holds a tutorial step back until what it waits for has happened: a flag the game raises
// (TutorialManager.RaiseFlag, e.g. "FLAG_END_BATTLE") and/or a button click (TutorialManager.AddClickedButton).
// An empty ID is no condition. The step's TutorialEventController asks ShouldActivate() every frame.
[AddComponentMenu("RPGM/Tutorial/TutorialEventActivation")]
public class TutorialEventActivation : MonoBehaviour
{
    public string FlagID;
    public string ButtonID;

    public bool ShouldActivate()
    {
        if (!string.IsNullOrEmpty(FlagID) && !TutorialManager.Instance.IsFlagRaised(FlagID))
        {
            return false;
        }
        if (!string.IsNullOrEmpty(ButtonID) && !TutorialManager.Instance.IsClickedButton(ButtonID))
        {
            return false;
        }
        return true;
    }

    // The step became active: what it waited for is used up.
    public void Activated()
    {
        if (!string.IsNullOrEmpty(FlagID))
        {
            TutorialManager.Instance.RemoveFlag(FlagID);
        }
        if (!string.IsNullOrEmpty(ButtonID))
        {
            TutorialManager.Instance.RemoveClickedButton(ButtonID);
        }
    }
}
