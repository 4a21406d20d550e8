using UnityEngine;

public class SceneInstance : MonoBehaviour {
	// GameObjects
	public Camera ViewCamera;
	public DeckEditScene		DeckScene;				// 덱생성
	public DeckSelectScene		DeckSelectScene;		// 덱선택 
	public ShopScene			ShopScene;				// 상점
	public DungeonScene1		DungeonScene1;			// 던전
	public DungeonScene2		DungeonScene2;			// 던전2
	public RankingScene			RankingScene;			// 랭킹
	public QuestScene			questScene;				// 퀘스트
	public BasicBack			BasicBackScene;			// 원정대 정보, 결투, 랭킹, 계정연결등
	public ResultScene			resultScene;			// 결투 결과 화면 
	public BattleScene			battleScene;			// 결투
	public FriendScene			FriendScene;			// 친구
	public LimitedPVEScene		LimitedPVEScene;		// 보스딜

	// UIObjects
	public UILabel		GoldLabel;					// 상단 골드
	public UILabel		RuneLabel;					// 상단 젬
	public UILabel		TicketLabel;				// 상단 티켓
	public UILabel		TicketMax;					// 상단 티켓 Max

	// prefab
	public CardBackPanel CardBack;
	public CardBackPanel JokerBack;
	public CardBackPanel ReadOnlyBack;
	public GameObject CardEffectObj;
	public GameObject LoadingPopupObj;
	public GameObject ChattingSceneObj;

	public GameObject HelpSceneObj;		// 도움말
	// TopMainUI
	public GameObject MainTopUIObj;	// 채팅 버튼

	public AudioSource ThemeAudio;
	public AudioSource EffectAudio;

	public GameObject CardSellObj;
	public GameObject CardTradeObj;
	public GameObject TutorialGuiObj;
	
	private bool isShuttingDown;

	void Awake() {
		// Awake runs before any Start, so registering here lets other objects reach this scene
		// through SceneManager in their own Start.
		SceneManager.Instance.SetSceneInstance( this );

		SceneManager.Instance.SetMainUserInfo();
		SceneManager.Instance.SetLastDungeonInfo();
		SceneManager.Instance.SetLeagueInfo();
		SceneManager.Instance.SetPlayDeckImage();

		SceneManager.Instance.RefreshGameUserInfo();						// Scene 올라올때마다 갱신 체크
	}

	// Use this for initialization
	void Start () {
		// Runs only once: the additive scenes, audio and block list would otherwise be loaded
		// again on every scene load.
		if( RPGMManager.Instance.DidInitialize() == false ) {			// RPGM 객체들의 초기화 여부 확인 
			RPGMManager.Instance.SetLaunchFlag_FrontEnd();
			RPGMManager.Instance.InitRPGM();

			Application.LoadLevelAdditive( "CardBack" );
			Application.LoadLevelAdditive( "ChattingScene" );
			Application.LoadLevelAdditive( "Help" );
			StartCoroutine( SceneManager.Instance.LoadingAudioFiles() );
			ChattingBlockList.Instance.ReadFile();
		}

		if( DeckScene != null ) {											// 도감 그리드 셋팅 및 둹이 셋팅
			DeckScene.CreateCardsInGrid( 310 );									// 덱 에디트 씬에서 갱신
			// questScene must be assigned whenever DeckScene is, since only DeckScene is checked.
			questScene.CreateCardsInGrid( 100 );												//퀘스트에 사용할 카드 그리드 출력

			// Only these three battle types need the original deck restored.
			if( BattleScene.LastBattleType == EBattleType.Battle_PVP || BattleScene.LastBattleType == EBattleType.Battle_Dungeon || BattleScene.LastBattleType == EBattleType.Battle_Wanted ) {
				PlayerPawn.Instance.RevertOriginDeckAt();				// 還原成原本的卡片配置
			}
		}

		// Runs after the card grids above are built.
		if( DeckScene != null ) {
			SceneManager.Instance.ProcessReservedMenuLocation ();	
			SceneManager.Instance.RefreshMenuQuestStatus ();		
		}

		if( SceneManager.Instance.BasicBackScene != null ) {
			SceneManager.Instance.BasicBackScene.RefreshAll();
		}

		TutorialManager.Instance.UpdateTutorialAfterSceneLoading();
	}

	void OnApplicationQuit() {
		isShuttingDown = true;
	}

	void OnDestroy() {
		// OnApplicationQuit runs before OnDestroy on quit, so this flag keeps teardown from
		// calling into SceneManager then.
		if( !isShuttingDown ) {
			SceneManager.Instance.SetSceneInstance( null );
		}
	}

	void Update() {
		// Checked every frame until the loading scene can end.
		if( SceneTransition.ShouldEndLoadingScene() ) {
			SceneTransition.Instance.EndLoadingScene();
		}
	}

	// Button Delegate Method
	
	// MainMenu 의 채팅 버튼 클릭시 
	public void OnChattingClick() {
		if( SceneManager.Instance.ChattingSceneObj == null ) {
			return;
		}

		SceneManager.Instance.ChattingSceneObj.GetComponent<ChattingScene>().ActiveBigChat();
	}

	// Help
	void OnHelpClick() {
		SceneManager.Instance.OnHelpClick();
		return;
	}
	
	void OnHelpLinkClick() {
		LinkUtils.GetLobby(SceneManager.Instance.OpenWebViewCallback);
	}
}
