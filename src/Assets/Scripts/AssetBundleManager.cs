using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LitJson;

// What the game takes from the CDN before it starts (IntroScene): the server status config, the asset bundle
// version file, and the bundles that file lists, kept in a cache under the persistent data folder.
public class AssetBundleManager : MonoBehaviour
{
	public const string SERVER_STATUS_FILE = "ServerStatus.json";
	public const string VERSION_FILE = "AssetBundleVersion.json";

	private static AssetBundleManager _instance = null;

	private ServerStatusFile mServerStatusConfig = null;
	private AssetBundleVersion mAssetBundleVersion = null;
	private Dictionary<string, AssetBundleInfo.File> mLoadedFiles = new Dictionary<string, AssetBundleInfo.File>();
	private int mCurrentCacheCount = 0;
	private bool mLoadComplete = false;

	public static AssetBundleManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(AssetBundleManager)) as AssetBundleManager;
				if (_instance == null)
				{
					_instance = new GameObject("AssetBundleManager").AddComponent<AssetBundleManager>();
				}
			}
			return _instance;
		}
	}

	public static AssetBundleManager GetInstance()
	{
		return Instance;
	}

	// The CDN base: environment variable RPGM_CDN, else the stand-in server on this machine
	// (it takes the place of AppConstants.Urls.CDN, whose hosts do not exist).
	public static string CDN
	{
		get
		{
			string url = Environment.GetEnvironmentVariable("RPGM_CDN");
			if (string.IsNullOrEmpty(url))
				url = "http://127.0.0.1:4579/cdn/";
			return url.EndsWith("/") ? url : url + "/";
		}
	}

	public ServerStatusFile ServerStatusConfig
	{
		get { return mServerStatusConfig; }
	}

	public AssetBundleVersion AssetBundleVersion
	{
		get { return mAssetBundleVersion; }
	}

	public int TotalBundleCount
	{
		get { return (mAssetBundleVersion != null) ? mAssetBundleVersion.Bundles.Count : 0; }
	}

	public int CurrentCacheCount
	{
		get { return mCurrentCacheCount; }
	}

	public bool IsLoadComplete
	{
		get { return mLoadComplete; }
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void OnApplicationQuit()
	{
		_instance = null;
	}

	public bool IsUseAssetBundle()
	{
		return AppConstants.UseAssetBundle;
	}

	// null when the text is not JSON of that shape.
	private static T FromJson<T>(string text) where T : class
	{
		try
		{
			return JsonMapper.ToObject<T>(text);
		}
		catch (Exception)
		{
			return null;
		}
	}

	// ServerStatusConfig: null when the file is not there or not JSON of its shape.
	public IEnumerator DownloadServerStatusConfig()
	{
		mServerStatusConfig = null;

		WWW www = new WWW(CDN + SERVER_STATUS_FILE);
		yield return www;

		if (www.error != null)
		{
			Debug.LogError("[CDN] " + www.url + " : " + www.error);
			yield break;
		}
		mServerStatusConfig = FromJson<ServerStatusFile>(www.text);
	}

	// AssetBundleVersion: null when the file is not there or not JSON of its shape.
	public IEnumerator DownloadAssetVersionFile()
	{
		mAssetBundleVersion = null;

		WWW www = new WWW(CDN + VERSION_FILE);
		yield return www;

		if (www.error != null)
		{
			Debug.LogError("[CDN] " + www.url + " : " + www.error);
			yield break;
		}
		mAssetBundleVersion = FromJson<AssetBundleVersion>(www.text);
	}

	// Brings every listed bundle into the cache; IsLoadComplete once all are there.
	public IEnumerator DownloadAndCacheAssetBundles()
	{
		mCurrentCacheCount = 0;
		mLoadComplete = false;

		foreach (AssetBundleInfo info in mAssetBundleVersion.Bundles)
		{
			yield return StartCoroutine(Download(info));

			if (File.Exists(GetCachePath(info)) == false)
				yield break;

			mCurrentCacheCount++;
		}
		mLoadComplete = true;
	}

	// Hands the bundle to onLoaded, from the cache (downloaded first if a listed bundle is not there yet).
	// The engine stand-in reads no bundle data: the bundle is a blank one, whose Load gives placeholders;
	// a bundle the version file does not list is handed over the same way.
	public IEnumerator LoadAssetBundle(string name, Action<AssetBundleInfo.File> onLoaded)
	{
		AssetBundleInfo.File file;
		if (mLoadedFiles.TryGetValue(name, out file) == false)
		{
			AssetBundleInfo info = (mAssetBundleVersion != null) ? mAssetBundleVersion.Find(name) : null;
			if (info != null)
			{
				yield return StartCoroutine(Download(info));

				if (File.Exists(GetCachePath(info)) == false)
					yield break;
			}

			AssetBundle bundle = new AssetBundle();
			bundle.name = name;
			file = new AssetBundleInfo.File(name, bundle);
			mLoadedFiles[name] = file;
		}
		onLoaded(file);
	}

	// A bundle loaded by LoadAssetBundle and not unloaded since, else null.
	public AssetBundle GetAssetBundle(string name)
	{
		AssetBundleInfo.File file;
		return mLoadedFiles.TryGetValue(name, out file) ? file.GetAssetBundle() : null;
	}

	public void RemoveLoadedFile(string name)
	{
		mLoadedFiles.Remove(name);
	}

	private string GetCachePath(AssetBundleInfo info)
	{
		return Application.persistentDataPath + "/AssetBundles/" + info.Name + "." + info.Version;
	}

	private IEnumerator Download(AssetBundleInfo info)
	{
		string path = GetCachePath(info);
		if (File.Exists(path))
			yield break;

		WWW www = new WWW(CDN + info.Name);
		yield return www;

		if (www.error != null)
		{
			Debug.LogError("[CDN] " + www.url + " : " + www.error);
			yield break;
		}
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllBytes(path, www.bytes);
	}
}
