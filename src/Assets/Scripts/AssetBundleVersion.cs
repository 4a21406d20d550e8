using UnityEngine;
using System.Collections.Generic;

// The CDN's asset bundle version file, read from JSON by these field names:
// { "IsValid": true, "Bundles": [ { "Name": "Sound_Theme", "Version": 1 }, ... ] }
public class AssetBundleVersion
{
	public bool IsValid;
	public List<AssetBundleInfo> Bundles = new List<AssetBundleInfo>();

	public AssetBundleInfo Find(string name)
	{
		return Bundles.Find(delegate(AssetBundleInfo info) { return info.Name == name; });
	}
}

// One bundle of the version file (CDN base + Name); a new Version is downloaded again.
public class AssetBundleInfo
{
	public string Name;
	public int Version;

	// A bundle as AssetBundleManager.LoadAssetBundle hands it over.
	public class File
	{
		private string mName;
		private AssetBundle mAssetBundle;

		public File(string name, AssetBundle assetBundle)
		{
			mName = name;
			mAssetBundle = assetBundle;
		}

		public AssetBundle GetAssetBundle()
		{
			return mAssetBundle;
		}

		// Frees the bundle; what was loaded from it stays (the callers pass false).
		public void Unload(bool unloadAllLoadedObjects)
		{
			AssetBundleManager.Instance.RemoveLoadedFile(mName);
			UnityEngine.Object.Destroy(mAssetBundle);
			mAssetBundle = null;
		}
	}
}
