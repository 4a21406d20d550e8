using UnityEngine;
using System.Collections;

public enum ENextScene
{
	NextScene_MainMenu,
	NextScene_Battle,
}

public enum ERPGMUnityScene
{
	RPGM_Unknown,
	RPGM_MainMenu,
	RPGM_Battle,
	RPGM_Result,
}

// Goes to the next scene through the loading scene: the loading scene replaces the current scene, the next
// scene is loaded beside it, and the loading scene goes away when the next scene is up (its Update asks
// ShouldEndLoadingScene and calls EndLoadingScene).
public class SceneTransition : MonoBehaviour
{
	public const string LOADING_SCENE = "LoadingScene";
	private static readonly string[] NEXT_SCENE_NAMES = { "MainScene", "Battle(ko)" };	// by ENextScene

	private static SceneTransition _instance = null;

	private ENextScene mNextScene = ENextScene.NextScene_MainMenu;
	private bool mNextSceneLoaded = false;

	public static SceneTransition Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(SceneTransition)) as SceneTransition;
				if (_instance == null)
				{
					_instance = new GameObject("SceneTransition").AddComponent<SceneTransition>();
				}
			}
			return _instance;
		}
	}

	public static SceneTransition GetInstance()
	{
		return Instance;
	}

	public ENextScene NextScene
	{
		get { return mNextScene; }
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void OnApplicationQuit()
	{
		_instance = null;
	}

	public void GotoNextScene(ENextScene nextScene)
	{
		mNextScene = nextScene;
		mNextSceneLoaded = false;
		StartCoroutine(LoadNextScene());
	}

	private IEnumerator LoadNextScene()
	{
		Application.LoadLevel(LOADING_SCENE);
		yield return null;

		while (LoadingScene.Instance == null)
			yield return null;

		LoadingScene.Instance.SetStatusProgress(0.0f);
		yield return null;

		Application.LoadLevelAdditive(NEXT_SCENE_NAMES[(int)mNextScene]);
		LoadingScene.Instance.SetStatusProgress(0.5f);
		mNextSceneLoaded = true;
	}

	// True once the next scene has been loaded beside the loading scene, until EndLoadingScene.
	public static bool ShouldEndLoadingScene()
	{
		return _instance != null && _instance.mNextSceneLoaded;
	}

	public void EndLoadingScene()
	{
		mNextSceneLoaded = false;
		if (LoadingScene.Instance != null)
		{
			LoadingScene.Instance.SetStatusProgress(1.0f);
			LoadingScene.Instance.UnloadScene();
		}
	}
}
