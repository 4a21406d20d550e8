/*
 * Shows the loading screen. A static instance is set on Awake and cleared on OnDestroy. Start
 * instantiates a background prefab and shows a random tip, and SetStatusProgress then drives the
 * prefab's LoadingBar slider when it has one.
 */
using UnityEngine;

[AddComponentMenu("RPGM/Scene/LoadingScene")]
public class LoadingScene : MonoBehaviour 
{
	private static LoadingScene mInstance = null;
	private UISlider StatusProgress;	
	public GameObject SceneRootObject;
    public UILabel LabelTip;

    /// <summary>
    /// Indexed by the loading image index; some entries repeat, and valid indices are 0 to 8.
    /// </summary>
    private string[] BGImagePath = {
        "Loading/01_Og",
        "Loading/02_Dk",
        "Loading/03_Dn",
        "Loading/04_Lc",
        "Loading/05_Dr",
        "Loading/06_Cy",
        "Loading/07_Le",
		"Loading/03_Dn",
        "Loading/05_Dr"
    };

    public static LoadingScene Instance
	{
		get { return mInstance; }
	}

	// Use this for initialization
	void Awake()
	{
		mInstance = this;
	}

	void OnDestroy()
	{
		mInstance = null;
	}

	void Start()
    {
        // Kept for every transition that does not go into battle.
        string LoadImagePath = "Loading/00_Defualt";
        if(SceneTransition.Instance.NextScene == ENextScene.NextScene_Battle)
        {
            int pvpLoadImageIndex = 0;

            // Dungeon battles use the first out value of GetPlayDungeon as the index. Other
            // battles pick 0 to 5, because the int Random.Range excludes its upper bound. The
            // index is also stored on PlayerPawn.
            if(BattleScene.LastBattleType == EBattleType.Battle_Dungeon)
            {
                int dungeonID;
                int subStageID;
                PVEManager.Instance.GetPlayDungeon(out pvpLoadImageIndex, out subStageID, out dungeonID);
            }
            else
            {
                pvpLoadImageIndex = Random.Range(0, 6);
            }

            LoadImagePath = BGImagePath[pvpLoadImageIndex];
            PlayerPawn.Instance.myPVPBackLoadIndex = pvpLoadImageIndex;
    }


        GameObject ImageObject = (GameObject)GameObject.Instantiate(Resources.Load(LoadImagePath));
		if (ImageObject != null)
		{
			ImageObject.transform.parent = this.transform;
			ImageObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			Transform LoadingBar = ImageObject.transform.Find("LoadingBar");
			if( LoadingBar != null )
			{
				StatusProgress = LoadingBar.GetComponent<UISlider>();				
			}
		}

        // 로딩화면의 텍스트는 LabelTip 이라는 이름으로 UILabel포트에 연결시킬 것
        // 텍스트를 넘겨줌
        int stTipCount = RPGMLocalization.instance.GetNumberOfString(STRING_TYPE.STRTYPE_TIP);
        // Picks tip 1 to count minus 1 and pads it to two digits, so 7 gives STR_LOADING_TIP07.
        string strID = "STR_LOADING_TIP" + Random.Range(1, stTipCount).ToString("00");
        LabelTip.text = RPGMLocalization.instance.Get(STRING_TYPE.STRTYPE_TIP, strID);
    }

	void Update ()
	{
	}

	public void SetStatusProgress(float pct)
	{	
		// Does nothing when the prefab had no LoadingBar.
		if( StatusProgress != null )
		{
			StatusProgress.sliderValue = pct;
		}
		
	}
	public void UnloadScene()
	{
		if (SceneRootObject) {
			Destroy (SceneRootObject);
		}
	}
}
