/*
 * Survives scene loads through DontDestroyOnLoad, passes help clicks to SceneManager, and controls
 * the tutorial-exit button. Update shows that button once, and only while the tutorial is
 * unfinished. Confirming the exit popup turns off all tutorials, saves the step "Done" and clears
 * the flag. The next Update then checks again and hides the button.
 */
using UnityEngine;

public class CardBack : MonoBehaviour {
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
    

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (false == isTutorialExitButtonActiveChecked)
        {
            CheckAndSetActiveTutorialExitButton();
        }
	}
	
	void OnHelpClick()
	{
		SceneManager.Instance.OnHelpClick();
	}

    void OnTutorialExitClick()
    {
        ShowTutorialExitConfirmPopup();
    }

    void ShowTutorialExitConfirmPopup()
    {
        string msg = RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_TUTORIAL_EXIT");
        PopupManager.Instance.PushPopupDialog(msg, string.Empty, PopupData.MESSAGE_TYPE.OKCANCEL,
            this.ForceFinishTutorial, null, -3200.0f);
    }

    void ForceFinishTutorial()
    {
        TutorialManager.Instance.TurnOffAllTutorial();
        TutorialManager.Instance.SaveTutorialStep("Done", true);
        isTutorialExitButtonActiveChecked = false;
    }

    bool isTutorialExitButtonActiveChecked = false;

    public void CheckAndSetActiveTutorialExitButton()
    {
        // The path is relative to this object. When the button is missing, the flag is still set,
        // so the lookup is not repeated every frame.
        Transform tutorialExitButtonTransform = this.transform.Find("Anchor/Window/CardPopUp_MainMenu/TutorialExit");
        if (null != tutorialExitButtonTransform)
        {
            tutorialExitButtonTransform.gameObject.SetActive(!TutorialManager.Instance.IsFinishedTutorial());
        }
        isTutorialExitButtonActiveChecked = true;
    }
}
