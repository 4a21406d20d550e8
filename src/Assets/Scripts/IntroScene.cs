/*
 * Runs the intro scene's startup. Awake reads the user's config file and sets up managers, and
 * Update keeps the download progress bar and label current. ProcessDownloadAndCheck runs
 * ProcessDownload, which moves through the stages in a fixed order: server status config, version
 * file, localization bundle, app version and lock checks, bundle download, then the auth server
 * check. ProcessDownloadStep holds the stage reached, so a stage that stops early leaves its own
 * failure code there. ProcessDownloadAndCheck maps that code to an update popup, a quit popup, or
 * Complete, and Complete lets OnClick open the main menu.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Linq;

public class IntroScene : MonoBehaviour
{
    /// <summary>
    /// Stages are grouped by hundreds, and unnumbered members count up from their group base, so
    /// ServerStatusConfig_NotFound is 101 and CheckCdnServerStatus_Locked is 403; these numbers are
    /// the codes shown in error popups.
    /// </summary>
    private enum DownloadStep
    {
        None = 0,

        //Complete
        Complete = 1,

        //ServerStatusConfig
        ServerStatusConfig = 100,
        ServerStatusConfig_NotFound,
        ServerStatusConfig_Invalid,

        //AssetBundleVersion
        AssetBundleVersion = 200,
        AssetBundleVersion_NotFound,
        AssetBundleVersion_Invalid,

        //Localization
        GetLocalization = 300,

        //CheckCdnServerStatus
        CheckCdnServerStatus = 400,
        CheckCdnServerStatus_VersionNotFound,
        CheckCdnServerStatus_UpdateNeeded,
        CheckCdnServerStatus_Locked,

        //DownloadAssetBundles
        DownloadAssetBundles = 500,
        DownloadAssetBundles_Fail,

        //CheckAuthServerStatus
        CheckAuthServerStatus = 600,
        CheckAuthServerStatus_Invalid,

        //CheckDeviceStatus
        CheckDeviceStatus = 700,
        CheckDeviceStatus_Invalid,

        End = 1000,
    }

    // 타임아웃처리를 위해 컨트롤타워 제어
    private Script_ObjectActiveSet mControlTower;

    private UISlider DownloadProgressObj;
    private UILabel LoadningLabel;

    /// <summary>
    /// Highest cache count already written to the loading label; it only grows, so the label is
    /// reformatted only when a new bundle finishes.
    /// </summary>
    private int LastCacheCount = 0;

    public GameObject LogoObject;
    public GameObject DialogObj;
    public GameObject CompleteObj;
    public GameObject LoginButtonSet;
    public GameObject GradeMark;

    // 추가
    public AudioSource MainAudio;
    public AudioClip ACFenreTo;
    public AudioClip ACAlviria;

    /// <summary>
    /// Set once the main menu transition starts, so repeated clicks cannot start a second
    /// transition.
    /// </summary>
    private bool bLoadingMainMenu = false;

    // Authentication server checking using web-service.
    private DownloadStep ProcessDownloadStep = DownloadStep.None;
    /// <summary>
    /// Written only by CheckAuthServerStatus; it stays false on network or parse failure because
    /// ProcessDownload resets it before that coroutine runs.
    /// </summary>
    private bool AuthServerStatus = false;

    /// <summary>
    /// Defaults to true and can be turned off by the MainTheme config entry; both sound methods
    /// check it.
    /// </summary>
    private bool IsMainAudio = true;

    /// <summary>
    /// Each text has a {0} slot for the numeric stage code; for example a missing server config
    /// shows "[ 101 ]".
    /// </summary>
    private readonly Dictionary<string, string> DicGenericErrorMessage = new Dictionary<string, string>()
    {
        { "en", @"Connection is unstable.
Please check your mobile or wifi
network status and try again.
[ {0} ]" },
    { "fr", @"Connection is unstable.
Please check your mobile or wifi
network status and try again.
[ {0} ]" },
    { "ko", @"인터넷 연결이 불안정합니다.
모바일 혹은 와이파이 네트워크의 상태를
확인하신 후 다시 시도해 주세요.
[ {0} ]" },
};

    public string GenericErrorMessage
    {
        // AppConstants.Language must be en, fr or ko here, or the dictionary indexer throws
        // KeyNotFoundException.
        get { return DicGenericErrorMessage[AppConstants.Language]; }
    }

    // ----------------------------------------------- Unity Message.

    private void Awake()
    {
        // Default frame rate, set before LoadConfigFile so a Frame config entry can override it.
        Application.targetFrameRate = 30;

        // 타임아웃처리를 위해 컨트롤타워 제어
        mControlTower = transform.parent.Find("00_ControllTower").GetComponent<Script_ObjectActiveSet>();

        // 진행바와 로딩 텍스트 컨트롤.

        DownloadProgressObj = LogoObject.transform.Find("DownLoad").GetComponent<UISlider>();
        // Awake expects LogoObject to have DownLoad and DownLoad/Label_Loading children, and its
        // parent to have the control tower child; a missing one throws on GetComponent.
        LoadningLabel = LogoObject.transform.Find("DownLoad/Label_Loading").GetComponent<UILabel>();

        // Instance.
        AssetBundleManager.GetInstance();
        // The GetInstance calls here only make sure the singletons exist before later code uses
        // their Instance properties.
        SceneManager.GetInstance();
        SceneTransition.GetInstance();

        // Add PushNotificator at MainCamera.
        Camera.main.gameObject.AddComponent<PushNotificator>();

        // 사용자 설정 - 로드
        LoadConfigFile();

        // Reset so OnClick cannot go to the main menu until a download run ends in Complete.
        ProcessDownloadStep = DownloadStep.None;
    }

    private void Start()
    {
    }

    private void OnEnable()
    {
    }

    private void OnApplicationQuit()
    {
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// Runs every frame while the intro is active; the progress bar only shows when bundles are in
    /// use and the total is known.
    /// </summary>
    private void Update()
    {
        // 인트로 씬이 진행중일때는 UI 조작때문에 컨트롤타워 켜주기
        if (!mControlTower.enabled)
            mControlTower.enabled = true;

        // Check download progress.
        if (AssetBundleManager.Instance.IsUseAssetBundle() && AssetBundleManager.Instance.TotalBundleCount > 0)
        {
            // Cast to float before dividing so the result is fractional; 30 of 120 bundles gives
            // 0.25, and the label shows 25.
            var progress = (float)AssetBundleManager.Instance.CurrentCacheCount / AssetBundleManager.Instance.TotalBundleCount;
            DownloadProgressObj.sliderValue = progress;

            // 진행중일때만 카운터가 변경되었을시에 로그 변경.
            if (LastCacheCount < AssetBundleManager.Instance.CurrentCacheCount && AssetBundleManager.Instance.IsLoadComplete == false)
            {
                // Recording the count first means the string is built once per finished bundle,
                // not once per frame.
                LastCacheCount = AssetBundleManager.Instance.CurrentCacheCount;
                var LogDownloading = string.Format(RPGMLocalization.instance.Get(0, "STR_DOWNLOAD_ASSET_MESSAGE"), (int)(progress * 100));
                LoadningLabel.text = LogDownloading;
            }
        }
    }

    private void OnClick()
    {
        // Only a finished run sets Complete, and the flag blocks a second transition.
        if (ProcessDownloadStep == DownloadStep.Complete && bLoadingMainMenu == false)
        {
            // GoToMainMenu.
            SceneTransition.Instance.GotoNextScene(ENextScene.NextScene_MainMenu);
            bLoadingMainMenu = true;
        }
    }

    // ----------------------------------------------- Private Function.

    private void StartDownLoad()
    {
        StartCoroutine(ProcessDownloadAndCheck());
    }

    /// <summary>
    /// Entry point for a download run: it clears the stage, waits for ProcessDownload, then acts on
    /// the stage it left behind.
    /// </summary>
    public IEnumerator ProcessDownloadAndCheck()
    {
        ProcessDownloadStep = DownloadStep.None;

        yield return StartCoroutine(ProcessDownload());

        // End means every stage passed and becomes Complete. Any other value is the stage that
        // stopped the run.
        switch(ProcessDownloadStep)
        {
            case DownloadStep.End:
                ProcessDownloadStep = DownloadStep.Complete;
                break;

            // A missing or outdated app version sends the user to the store instead of quitting.
            case DownloadStep.CheckCdnServerStatus_VersionNotFound:
            case DownloadStep.CheckCdnServerStatus_UpdateNeeded:
                PopupAndApplicationUpdate();
                break;

            case DownloadStep.CheckCdnServerStatus_Locked:
            case DownloadStep.CheckAuthServerStatus:
            case DownloadStep.CheckAuthServerStatus_Invalid:
                // Show maintenance message.
                var message = string.Format(AssetBundleManager.Instance.ServerStatusConfig.StatusMessage, ProcessDownloadStep.GetHashCode());
                PopupAndApplicationQuit(message);
                break;

            // All other failures, such as a missing config (101) or a failed bundle download
            // (501), show the generic network message and quit.
            default:
                var msg = string.Format(GenericErrorMessage, ProcessDownloadStep.GetHashCode());
                PopupAndApplicationQuit(msg);
                break;
        }
    }

    /// <summary>
    /// Each stage sets ProcessDownloadStep before it starts, and each failure overwrites it with a
    /// more specific code before yield break. The server config comes first because it supplies the
    /// auth and web front URLs used later.
    /// </summary>
    public IEnumerator ProcessDownload()
    {
        // Instance.
        var Manager = AssetBundleManager.GetInstance();

        // CDN is not availabled.
        if (Manager.IsUseAssetBundle() == false)
        {
            // Without asset bundles there is nothing to fetch or check, so the run ends at once as
            // a success.
            ProcessDownloadStep = DownloadStep.End;
            LoadningLabel.text = string.Format(RPGMLocalization.instance.Get(0, "STR_DOWNLOAD_ASSET_COMPLETE"), 0);
            if (CompleteObj != null)
            {
                CompleteObj.SetActive(true);
            }
            yield break;
        }

        //----------------------------------------------------------

        // Download ServerStatus config file from CDN server.
        ProcessDownloadStep = DownloadStep.ServerStatusConfig;
        // The manager leaves ServerStatusConfig null when the file is missing or cannot be parsed,
        // which is checked next.
        yield return StartCoroutine(Manager.DownloadServerStatusConfig());

        if (Manager.ServerStatusConfig == null)
        {
            ProcessDownloadStep = DownloadStep.ServerStatusConfig_NotFound;
            Debug.LogError("[CDN] ServerStatusConfig is not found or syntax error.");
            yield break;
        }
        else if (Manager.ServerStatusConfig.IsValid == false)
        {
            ProcessDownloadStep = DownloadStep.ServerStatusConfig_Invalid;
            Debug.LogError("[CDN] ServerStatusConfig is Invalid.");
            yield break;
        }

        // Change auth url from cl.
        AppConstants.Urls.Auth = Manager.ServerStatusConfig.AuthURL;
        // Both URLs must be non-empty; the auth URL is used later for the status/check request.
        if (string.IsNullOrEmpty(AppConstants.Urls.Auth))
        {
            ProcessDownloadStep = DownloadStep.ServerStatusConfig_Invalid;
                Debug.LogError("[CDN] ServerStatusConfig.auth.url is empty.");
            yield break;
        }

        AppConstants.Urls.WebFront = Manager.ServerStatusConfig.WebFrontURL;
        if (string.IsNullOrEmpty(AppConstants.Urls.WebFront))
        {
            ProcessDownloadStep = DownloadStep.ServerStatusConfig_Invalid;
            Debug.LogError("[CDN] ServerStatusConfig.webfront.url is empty.");
            yield break;
        }
        else
            AnalyticsEventHelper.AppLaunched();

        //----------------------------------------------------------

        // Download version file from CDN server.
        ProcessDownloadStep = DownloadStep.AssetBundleVersion;
        // Same null and IsValid pattern as the server config, with codes 201 and 202.
        yield return StartCoroutine(Manager.DownloadAssetVersionFile());

        if (Manager.AssetBundleVersion == null)
        {
            ProcessDownloadStep = DownloadStep.AssetBundleVersion_NotFound;
            Debug.LogError("[CDN] AssetBundleVersion is not found.");
            yield break;
        }
        else if (Manager.AssetBundleVersion.IsValid == false)
        {
            ProcessDownloadStep = DownloadStep.AssetBundleVersion_Invalid;
            Debug.LogError("[CDN] AssetBundleVersion is Invalid.");
            yield break;
        }

        //----------------------------------------------------------

        // Get localization first.
        ProcessDownloadStep = DownloadStep.GetLocalization;

        // Localization loads before the version and lock checks so the update popup, progress
        // label and complete label can read localized strings.
        yield return StartCoroutine(Manager.LoadAssetBundle("StrLoc", (file) =>
        {
            RPGMLocalization.GetInstance();

            // Unload(false) frees the bundle but keeps the assets already loaded from it, so the
            // localization created in the callback stays usable.
            file.Unload(false);
        }));

        //----------------------------------------------------------
        
        // Check CDN server status.
        ProcessDownloadStep = DownloadStep.CheckCdnServerStatus;

        // Only NotFound and UpdateNeeded stop here; any other status that is not InService goes on
        // to the server lock check.
        var VersionStatus = Manager.ServerStatusConfig.CheckAppVersion();
        if (VersionStatus != ServerStatusFile.AppVersionStatus.InService)
        {
            if (VersionStatus == ServerStatusFile.AppVersionStatus.NotFound)
            {
                ProcessDownloadStep = DownloadStep.CheckCdnServerStatus_VersionNotFound;
                Debug.LogError(string.Format("Version status config is not founded."));
                yield break;
            }
            else if (VersionStatus == ServerStatusFile.AppVersionStatus.UpdateNeeded)
            {
                ProcessDownloadStep = DownloadStep.CheckCdnServerStatus_UpdateNeeded;
                Debug.LogWarning(string.Format("Application update needed."));
                yield break;
            }
        }

        // A locked server blocks the run unless IsAdministrator accepts the local token file, and
        // then the run goes on.
        if (Manager.ServerStatusConfig.Status == false)
        {
            if (IsAdministrator(Manager.ServerStatusConfig.AdminPass))
            {
                Debug.LogWarning(string.Format("Administrator password is accepted."));
            }
            else
            {
                ProcessDownloadStep = DownloadStep.CheckCdnServerStatus_Locked;
                yield break;
            }
        }

        //----------------------------------------------------------

        // Download and cache file, (NOT include localization & version file)
        ProcessDownloadStep = DownloadStep.DownloadAssetBundles;
        // Bundles are counted in CurrentCacheCount while this runs, which Update shows as
        // progress.
        yield return StartCoroutine(Manager.DownloadAndCacheAssetBundles());

        if (Manager.IsLoadComplete == false)
        {
            ProcessDownloadStep = DownloadStep.DownloadAssetBundles_Fail;
            Debug.LogError(string.Format("Download error [{0}/{1}]", Manager.CurrentCacheCount, Manager.TotalBundleCount));
            yield break;
        }

        //----------------------------------------------------------

        // Check AuthServer Status
        ProcessDownloadStep = DownloadStep.CheckAuthServerStatus;
        
        // Cleared before the check so a failed request reads as a closed auth server.
        AuthServerStatus = false;
        yield return StartCoroutine(CheckAuthServerStatus());
        
        if (AuthServerStatus)
            LoadningLabel.text = string.Format(RPGMLocalization.instance.Get(0, "STR_DOWNLOAD_ASSET_COMPLETE"), 0);
        else
        {
            // An admin token lets the run go on past a failed auth check, in the same way as for
            // the lock check.
            if (IsAdministrator(Manager.ServerStatusConfig.AdminPass))
            {
                Debug.LogWarning(string.Format("Administrator password is accepted."));
            }
            else
            {
                ProcessDownloadStep = DownloadStep.CheckAuthServerStatus_Invalid;
                yield break;
            }
        }

        // Show complete background.
        if (CompleteObj != null)
        {
            // Reached only when every check passed; the step becomes End just after.
            CompleteObj.SetActive(true);
        }

        ProcessDownloadStep = DownloadStep.End;
    }

    /// <summary>
    /// Posts the connection guid to the auth server's status/check endpoint and sets
    /// AuthServerStatus only when the JSON field result is 0.
    /// </summary>
    private IEnumerator CheckAuthServerStatus()
    {
        // A null guid becomes an empty string, so the form field is always sent.
        var guid = ConnectionGuid.Get(AppConstants.Urls.Auth);
        if (guid == null)
        {
            guid = string.Empty;
        }

        var form = new WWWForm();
        form.AddField("guid", guid);

        var www = new WWW(AppConstants.Urls.Auth + "status/check", form.data);
        yield return www;

        if (www.error != null)
        {
            yield break;
        }

        try
        {
            var result = JsonMapper.ToObject(www.text);
            // A missing or non-integer result field throws, and the empty catch leaves
            // AuthServerStatus false.
            AuthServerStatus = (0 == (int)result["result"]);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Posts the device identifier to status/device; on result 0 it reports the returned count to
    /// analytics, and any error or exception ends it quietly.
    /// </summary>
    private IEnumerator CheckDeviceStatus()
    {
        var form = new WWWForm();
        form.AddField("device", SystemInfo.deviceUniqueIdentifier);

        var www = new WWW(AppConstants.Urls.Auth + "status/device", form.data);
        yield return www;

        if (www.error != null)
        {
            yield break;
        }

        try
        {
            var result = JsonMapper.ToObject(www.text);
            if ((int)result["result"] != 0)
            {
                yield break;
            }

            AnalyticsEventHelper.DeviceRegistered((int)result["count"]);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// True only when the config's admin pass is non-empty, the token file exists, and its
    /// decrypted text matches that pass exactly.
    /// </summary>
    private bool IsAdministrator(string AdminPass)
    {
        if (string.IsNullOrEmpty(AdminPass))
        {
            return false;
        }

        var path = Application.persistentDataPath + "/cdntoken.dat";
        if (File.Exists(path) == false)
        {
            return false;
        }

        var encoded = File.ReadAllBytes(path);
        // The file is decrypted with a fixed key, and the resulting text is compared with the pass
        // from the server config.
        var pass = CryptoHelper.DecryptToString("<cdn-token-key>", encoded);

        return (pass == AdminPass);
    }

    // ----------------------------------------------- for Recreate
    public void PopupAndApplicationQuit(string message)
    {
        // The OK and close delegates both point to ClickApplicationQuit, so any way of closing the
        // popup quits the app.
        PopupManager.Instance.PushPopupDialog(message, string.Empty, PopupData.PopupType.PD_OK, new PopupData.DelegateClick(ClickApplicationQuit), new PopupData.DelegateClick(ClickApplicationQuit), -250f);
    }

    void ClickApplicationQuit()
    {
        DialogObj.gameObject.SetActive(false);
        Application.Quit();
    }

    public void PopupAndApplicationUpdate()
    {
        string strUpdateBtn = RPGMLocalization.instance.Get(0, "STR_UPDATE_APP_FORCE");
        // The localized text is the popup message; clicking OK opens the store page, and no close
        // handler is given.
        PopupManager.Instance.PushPopupDialog(strUpdateBtn, string.Empty, PopupData.PopupType.PD_OK, new PopupData.DelegateClick(PopupManager.Instance.OnGotoMarketPage), null, -250f);
    }
    // ----------------------------------------------- for Recreate

    private void LoadConfigFile()
    {
        // Reset first so a missing config file leaves the theme music on.
        IsMainAudio = true;

        // A null reader means there is no config file, and all defaults stay as set.
        var reader = FileUtility.GetFileStreamReaderUserData("config.txt");
        if (null == reader)
        {
            return;
        }

        while (!reader.EndOfStream)
        {
            var readdata = reader.ReadLine();
            if (string.IsNullOrEmpty(readdata)) // 공백줄.
                continue;

            // Lines are tab-separated key and values, and empty entries are dropped, so
            // "Notice\t3\t15" sets the month delay to 3 and the day delay to 15.
            var splitStr = readdata.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);

            if ("MainTheme" == splitStr[0])
            {
                IsMainAudio = Convert.ToBoolean(splitStr[1]);
            }
            else if (splitStr[0] == "Notice")
            {
                SceneManager.NoticeDelayMonth = Convert.ToInt32(splitStr[1]);
                SceneManager.NoticeDelayDay = Convert.ToInt32(splitStr[2]);
            }
            else if (splitStr[0] == "Frame")
            {
                var Option = Convert.ToInt32(splitStr[1]);
                // Only 0 or 1 are accepted: 0 gives 30 fps and 1 gives 20 fps. Other values leave
                // the frame rate at its default.
                if (Option >= 0 && Option < 2)
                {
                    int[] FrameTable = new int[] { 30, 20 };

                    // vSync is turned off because Unity ignores targetFrameRate while vSync is on.
                    QualitySettings.vSyncCount = 0;
                    Application.targetFrameRate = FrameTable[Option];
                    PlayerPawn.Instance.OPT_Frame = (EFRAME_OPTION)Option;
                }
            }
            else if (splitStr[0] == "Purchase")
            {
                PlayerPawn.bFirstPurchase = Convert.ToBoolean(splitStr[1]);
            }
            else if (splitStr[0] == "DungeonNotice4")
            {
                PlayerPawn.bDungeonNotice4 = Convert.ToBoolean(splitStr[1]);
            }
            else if (splitStr[0] == "ShopNotice3")
            {
                PlayerPawn.bShopNotice3 = Convert.ToBoolean(splitStr[1]);
            }
            else if (splitStr[0] == "DeckNotice3")
            {
                PlayerPawn.bDeckNotice3 = Convert.ToBoolean(splitStr[1]);
            }
			else if (splitStr[0] == "ChatChannel")
			{
				PlayerPawn.ChatChannel = splitStr[1];
			}
			else if (splitStr[0] == "RewardItemTrashNotice")
			{
				PlayerPawn.bRewardItemTrashNotice = Convert.ToBoolean(splitStr[1]);
            }
            else if (splitStr[0] == "Language")
            {
                // This sets the key that GenericErrorMessage uses, so it affects the error popup
                // language.
                AppConstants.Language = splitStr[1];
            }
		}

        reader.Close();
    }

    private void PlayBrariTiaSound()
    {
        if (IsMainAudio == false)
        {
            return;
        }

        // The clip is stopped before swapping so the new one starts from the beginning; the
        // Alviria method below works the same way.
        MainAudio.Stop();
        MainAudio.clip = ACFenreTo;
        MainAudio.Play();
    }

    private void PlayAlviriaSound()
    {
        if (IsMainAudio == false)
        {
            return;
        }

        MainAudio.Stop();
        MainAudio.clip = ACAlviria;
        MainAudio.Play();
    }

    /// <summary>
    /// Shows or hides the login set and its Join and LogIn children together, and changes the label
    /// between the manual login prompt and the download complete text.
    /// </summary>
    public void SetActiveLoginBtnSet(bool bActive)
    {
        LoginButtonSet.SetActive(bActive);
        LoginButtonSet.transform.Find("Join").gameObject.SetActive(bActive);
        LoginButtonSet.transform.Find("LogIn").gameObject.SetActive(bActive);

        if (bActive == true)
        {            
            LoadningLabel.text = string.Format(RPGMLocalization.instance.Get(0, "STR_MSG_MANUALLOGIN_OR_REGISTER"), 0);
        }
        else
        {
            LoadningLabel.text = string.Format(RPGMLocalization.instance.Get(0, "STR_DOWNLOAD_ASSET_COMPLETE"), 0);
        }        
    }

    private void OnSignUpClick()
    {
    }

    private void OnLoginClick()
    {
    }

    /// <summary>
    /// Uses NGUITools to turn on only the grade mark object itself.
    /// </summary>
    private void ShowGradeMark()
    {
        NGUITools.SetActiveSelf(GradeMark, true);
    }
}
