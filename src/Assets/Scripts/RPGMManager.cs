using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;

// The game's own start-up, once per run (the main menu's SceneInstance calls it): the data tables, the shop's lists read
// from them and the player's clear records sized by them, the card list in the combat system, the battle event observer
// that RPGMStaticEventWrapper forwards to, and the network (NetworkManager signs in on its Start when the game was
// launched from the front end).
public class RPGMManager : MonoBehaviour
{
	public const string CARD_LIST_FILE = "CardList.bytes";

	private static RPGMManager _instance = null;

	private bool mInitialized = false;
	private bool mLaunchedFrontEnd = false;
	private RPGMEventObserver mCurrentObserver = null;
	private string mCardListHashCode = null;

	public static RPGMManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(RPGMManager)) as RPGMManager;
				if (_instance == null)
				{
					_instance = new GameObject("RPGMManager").AddComponent<RPGMManager>();
				}
			}
			return _instance;
		}
	}

	public RPGMEventObserver currentObserver
	{
		get { return mCurrentObserver; }
	}

	// MD5 of the card list file in hex (32 characters): the game server is told which card list the client has.
	public string CardListHashCode
	{
		get
		{
			if (mCardListHashCode == null)
			{
				string path = FileUtility.GetStreamFilePath() + CARD_LIST_FILE;
				if (File.Exists(path) == false)
					return string.Empty;

				byte[] hash = MD5.Create().ComputeHash(File.ReadAllBytes(path));
				mCardListHashCode = BitConverter.ToString(hash).Replace("-", string.Empty);
			}
			return mCardListHashCode;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void OnApplicationQuit()
	{
		_instance = null;
	}

	public bool DidInitialize()
	{
		return mInitialized;
	}

	// The game was started from its front end (the intro), not by opening a later scene on its own.
	public void SetLaunchFlag_FrontEnd()
	{
		mLaunchedFrontEnd = true;
	}

	public bool WasLaunchedFrontEnd()
	{
		return mLaunchedFrontEnd;
	}

	public void InitRPGM()
	{
		if (mInitialized)
			return;

		string path = FileUtility.GetStreamFilePath();
		DatabaseHelper.LoadDatabase(path + "XmlData");
		DatabaseManager.GetInstance();
		ShopManager.Instance.LoadShopDataFromFile();
		PlayerPawn.Instance.GetSavedData().Init();

		RPGMCombatSystem.LoadXMLData(path);
		mCurrentObserver = new RPGMEventObserver();
		RPGMCombatSystem.SetEventObserver(mCurrentObserver);

		mInitialized = true;

		NetworkManager.GetInstance();		// after the intro has set the server addresses it reads
	}
}
