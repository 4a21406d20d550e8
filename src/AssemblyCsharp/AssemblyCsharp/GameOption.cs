/*
 * Runs an option panel for sound, chat, frame rate, language and account binding. Each time the
 * panel is enabled, OnOptionClick reads the stored options from PlayerPawn.Instance and switches
 * on the matching child objects. Click handlers write the player's choices back to
 * PlayerPawn.Instance. SaveOptionData then sends the config to the server, starts or stops theme
 * music, and writes config.txt through SaveConfigFile. A language change goes through a
 * confirmation popup that saves and quits, and the bind and logout handlers hide the panel before
 * handing off to the popup or social sign-out code.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class GameOption : MonoBehaviour {

    /// <summary>
    /// These values are compared with PlayerPawn.Instance.MyAccountBindType and passed to
    /// ProceedToAccountBindProcess to pick the service.
    /// </summary>
    private const int BIND_TYPE_GOOGLE = 2;
    private const int BIND_TYPE_FACEBOOK = 3;

    private UILabel LogOutButtonLabel;
    private static Action<bool> TurnOnButtonAfterLogOut;

    /// <summary>
    /// Static, so the static save methods can read it. It stays null until OnOptionClick or
    /// OnClickLanguage sets it, and SaveConfigFile falls back to AppConstants.Language while it is
    /// empty.
    /// </summary>
    public static string OPT_Language = null;

	// Use this for initialization
	void Start () {
        // Transform.Find returns null when the path is absent, so a renamed child makes this line
        // throw.
        LogOutButtonLabel = this.gameObject.transform.Find("LogOut_Button/Label").GetComponent<UILabel>();
        LogOutButtonLabel.text = RPGMLocalization.instance.Get(0, "STR_BUTTON_OPTION_LOGOUT");
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	/// <summary>
	/// Runs every time the panel is shown, so the controls are rebuilt from the current PlayerPawn
	/// values on each opening.
	/// </summary>
	void OnEnable()
	{
		OnOptionClick ();
	}

	/// <summary>
	/// The sound handlers only change the in-memory flag; nothing is stored until SaveOptionData or
	/// SaveConfigFile runs.
	/// </summary>
	void MainThemeOn()
	{
		PlayerPawn.Instance.OPT_MainTheme = true;
	}

	void MainThemeOff()
	{
		PlayerPawn.Instance.OPT_MainTheme = false;
	}


	void EffectAudioOn()
	{
		PlayerPawn.Instance.OPT_EffectAudio = true;
	}

	void EffectAudioOff()
	{
		PlayerPawn.Instance.OPT_EffectAudio = false;
	}

	void ChattingOption(GameObject obj)
	{
		// The chosen value comes from the VariableStorage on the clicked object. A value of -1 or
		// above 3 leaves the option unchanged.
		if (-1 == obj.GetComponent<VariableStorage>().IntType || 3 < obj.GetComponent<VariableStorage>().IntType)
		{
			return;
		}

		PlayerPawn.Instance.OPT_Chatting = (EINVITE_OPTION)obj.GetComponent<VariableStorage>().IntType;

		Debug.Log("ChattingOption() : " + PlayerPawn.Instance.OPT_Chatting);
	}

	void Frame(GameObject obj)
	{
		if (-1 == obj.GetComponent<VariableStorage>().IntType || 3 < obj.GetComponent<VariableStorage>().IntType)
		{
			return;
		}

		PlayerPawn.Instance.OPT_Frame = (EFRAME_OPTION)obj.GetComponent<VariableStorage>().IntType;
        // IntType indexes this table: 0 gives 30 fps and 1 gives 20 fps.
        int[] arInt = { 30, 20 };

        // Unity ignores targetFrameRate while vSync is on, so vSync is switched off first.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = (int)arInt[obj.GetComponent<VariableStorage>().IntType];
        UnityEngine.Debug.Log("ChattingOption() : " + PlayerPawn.Instance.OPT_Frame);
    }

    void OnClickLanguage(GameObject obj)
    {
        string strKey = obj.GetComponent<VariableStorage>().StringType;
        // A control with no string key is ignored.
        if (string.IsNullOrEmpty(strKey)) return;

        // A different language needs confirmation. On OK the lambda stores the captured key,
        // writes config.txt with it and quits; on Cancel OPT_Language stays as it was.
        if (AppConstants.Language != strKey)
        {
            PopupManager.Instance.PushPopupDialog(
                RPGMLocalization.instance.Get(0, "STR_POPUP_MSG_CHANGE_GAME_LANGUAGE"), 
                Global.GetPopupTitle("STR_POPUP_TITL_ALERT"), 
                PopupData.ButtonFlag.BF_OK_CANCEL, 
                () => { OPT_Language = strKey; SaveConfigFileAndApplicationQuit(); }, null, -250);
        }
        else
        {
            // Choosing the language already in use just records it, with no popup and no quit.
            OPT_Language = strKey;
        }
    }

    void OnLoginFacebookClick()
    {
        // The panel is hidden before the account bind process takes over.
        this.gameObject.SetActive(false);
        PopupScene.Instance.ProceedToAccountBindProcess(BIND_TYPE_FACEBOOK, false);
    }

    void OnLoginGoogleClick()
    {
        this.gameObject.SetActive(false);
        PopupScene.Instance.ProceedToAccountBindProcess(BIND_TYPE_GOOGLE, false);
    }

    void OnLogOutClick()
    {
        // OnLogOut is the OK callback, so logout happens only after confirmation; the panel stays
        // hidden either way.
        this.gameObject.SetActive(false);
        PopupManager.Instance.PushPopupDialog(
            RPGMLocalization.instance.Get(0, "STR_TEXT_OPTION_LOGOUT"), 
            string.Empty , 
            PopupData.ButtonFlag.BF_OK_CANCEL,
            OnLogOut, null, -250);
    }

    /// <summary>
    /// The arguments are ignored; it only resets the logout label and hides the panel.
    /// </summary>
    public void OnLogin(int Response, string Cn, string Token)
    {
        LogOutButtonLabel.text = RPGMLocalization.instance.Get(0, "STR_BUTTON_OPTION_LOGOUT");
        NGUITools.SetActiveSelf(this.gameObject, false);
    }

    public void OnLogOut()
    {
        SocialUtils.SignOutAsync(NetworkManager.Instance, (succeed) =>
        {
            // On success the auth server's connection guid is removed and then fetched again.
            // After that, the main user info is refreshed and the auth server is reconnected.
            if (succeed)    // 진짜 로그아웃에만 처리.
            {
                ConnectionGuid.Remove(AppConstants.Urls.Auth);
                ConnectionGuid.Get(AppConstants.Urls.Auth);
                SceneManager.Instance.SetMainUserInfo();

                NetworkManager.Instance.ReconnectAuthServer();
            }
        });
    }

    public void InvalidLogIn()
    {
        Application.Quit();
    }

	void OnOptionClick()
	{
        // The coupon button is hidden on the iPhone player and shown on every other platform.
        if (RuntimePlatform.IPhonePlayer == Application.platform)
        {
            this.gameObject.transform.Find("Coupon_Button").gameObject.SetActive(false);   
        }
        else
        {
            this.gameObject.transform.Find("Coupon_Button").gameObject.SetActive(true);   
        }
        
        // For each setting, only the child matching the current value is activated here.
        if (PlayerPawn.Instance.OPT_MainTheme == true)
        {
            this.gameObject.transform.Find("sound/BGM/contorl/on").gameObject.SetActive(true);   
        }
        else
        {
            this.gameObject.transform.Find("sound/BGM/contorl/off").gameObject.SetActive(true);   
        }
        

		if (PlayerPawn.Instance.OPT_EffectAudio== true)
		{
			this.gameObject.transform.Find("sound/Effect/contorl/on").gameObject.SetActive(true);	
		}
		else
		{
			this.gameObject.transform.Find("sound/Effect/contorl/off").gameObject.SetActive(true);	
		}

		// Chat has three states mapped to the on, off and none children; any other value activates
		// none of them.
		if (EINVITE_OPTION.EIOPTION_CHANNEL == PlayerPawn.Instance.OPT_Chatting)
		{
			this.gameObject.transform.Find("social/Chat/contorl/on").gameObject.SetActive(true);	
		}
		else if (EINVITE_OPTION.EIOPTION_FRIEND == PlayerPawn.Instance.OPT_Chatting)
		{
			this.gameObject.transform.Find("social/Chat/contorl/off").gameObject.SetActive(true);	
		}
		else if (EINVITE_OPTION.EIOPTION_OFF == PlayerPawn.Instance.OPT_Chatting)
		{
			this.gameObject.transform.Find("social/Chat/contorl/none").gameObject.SetActive(true);	
		}

		if (EFRAME_OPTION.EFOPTION_30 == PlayerPawn.Instance.OPT_Frame)
		{
			this.gameObject.transform.Find("social/Frame/contorl/30").gameObject.SetActive(true);
		}
		else if (EFRAME_OPTION.EFOPTION_20 == PlayerPawn.Instance.OPT_Frame)
		{
			this.gameObject.transform.Find("social/Frame/contorl/20").gameObject.SetActive(true);
		}

        // On first display the language falls back to AppConstants.Language. Only en, ko and fr
        // have child objects to highlight.
        if (string.IsNullOrEmpty(OPT_Language)) OPT_Language = AppConstants.Language;
        if (OPT_Language == "en")
        {
            this.gameObject.transform.Find("social/Language/contorl/en").gameObject.SetActive(true);
        }
        else if (OPT_Language == "ko")
        {
            this.gameObject.transform.Find("social/Language/contorl/ko").gameObject.SetActive(true);
        }
        else if (OPT_Language == "fr")
        {
            this.gameObject.transform.Find("social/Language/contorl/fr").gameObject.SetActive(true);
        }

        // 구글플러스나 페북으로 로그인 한거라면 로그아웃 버튼 보여주고,
        // 로그인 버튼은 없어져버려
        if(PlayerPawn.Instance.MyAccountBindType == BIND_TYPE_FACEBOOK ||
            PlayerPawn.Instance.MyAccountBindType == BIND_TYPE_GOOGLE)
        {
            transform.Find("LoginFacebook_Button").gameObject.SetActive(false);
            transform.Find("LoginGoogle_Button").gameObject.SetActive(false);
            transform.Find("LogOut_Button").gameObject.SetActive(true);

            // The logout button's sprite shows which service the account is bound to.
            UISprite sprBtn = transform.Find("LogOut_Button/Sprite").GetComponent<UISprite>();
            if(null != sprBtn)
            {
                if(PlayerPawn.Instance.MyAccountBindType == BIND_TYPE_FACEBOOK)
                {
                    sprBtn.spriteName = "Facebook";
                }
                else if(PlayerPawn.Instance.MyAccountBindType == BIND_TYPE_GOOGLE)
                {
                    sprBtn.spriteName = "Googleplus";
                }
            }

        }
        else
        {
            transform.Find("LoginFacebook_Button").gameObject.SetActive(true);
            transform.Find("LoginGoogle_Button").gameObject.SetActive(true);
            transform.Find("LogOut_Button").gameObject.SetActive(false);
        }

        UILabel VersionLabel =  this.gameObject.transform.Find("Obj_Label/Label_version2").gameObject.GetComponent<UILabel>();
		VersionLabel.text = "1.1.0";
	}

    /// <summary>
    /// The file is written before quitting so the new settings are on disk when the app exits.
    /// </summary>
    public static void SaveConfigFileAndApplicationQuit()
    {
        SaveConfigFile();
        Application.Quit();
    }

	public static void SaveConfigFile()
	{
		// Each line is a key, a tab, then the value or values. Booleans are written as True or
		// False, and Frame as its integer enum value.
		StreamWriter sw = FileUtility.GetFileStreamWriter("config.txt");

		string content = string.Format("{0}\t{1}", "MainTheme", PlayerPawn.Instance.OPT_MainTheme );
		sw.WriteLine(content);

		// Today's month and day are recorded, so March 5 gives "Notice\t3\t5".
		content = string.Format("{0}\t{1}\t{2}", "Notice", DateTime.Today.Month.ToString(), DateTime.Today.Day.ToString());
		sw.WriteLine(content);

		content = string.Format("{0}\t{1}", "Frame", (int)PlayerPawn.Instance.OPT_Frame);
		sw.WriteLine(content);


        content = string.Format("{0}\t{1}", "Purchase", PlayerPawn.bFirstPurchase);
        sw.WriteLine(content);
		content = string.Format("{0}\t{1}", "DungeonNotice4", PlayerPawn.bDungeonNotice4);
		sw.WriteLine(content);
		content = string.Format("{0}\t{1}", "ShopNotice3", PlayerPawn.bShopNotice3);
		sw.WriteLine(content);
		content = string.Format("{0}\t{1}", "DeckNotice3", PlayerPawn.bDeckNotice3);
		sw.WriteLine(content);
        content = string.Format("{0}\t{1}", "ChatChannel", PlayerPawn.ChatChannel);
        sw.WriteLine(content);
        content = string.Format("{0}\t{1}", "RewardItemTrashNotice", PlayerPawn.bRewardItemTrashNotice);
        sw.WriteLine(content);

        content = string.Format("{0}\t{1}", "Language", string.IsNullOrEmpty(OPT_Language) ? AppConstants.Language : OPT_Language);
        sw.WriteLine(content);

        // Close flushes the writer's buffer; without it the last lines may not reach the file.
        sw.Close();
	}

	void SaveOptionData()
	{
		// The server update is sent first, then music is started or stopped, then the local file
		// is written.
		NetworkManager.RPGMInterface.SendUpdateConfig ();

		// With the theme on, the main theme plays; with it off, the battle theme is stopped.
		if (true == PlayerPawn.Instance.OPT_MainTheme)
		{
			SceneManager.Instance.OnPlayMainThemeStatic ();
		}
		else
		{
			SceneManager.Instance.OnStopBattleTheme();
		}

		SaveConfigFile ();
	}

	void OnClickCoupon()
	{
		// Hands off to the popup scene's coupon popup.
		PopupScene.Instance.OpenCouponPopup ();
	}

	void OnClickNotice()
	{
        // The lobby link is fetched and handed to the scene manager's web view callback.
        LinkUtils.GetLobby(SceneManager.Instance.OpenWebViewCallback);
	}
}
