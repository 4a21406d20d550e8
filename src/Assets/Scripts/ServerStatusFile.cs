using UnityEngine;
using System.Collections.Generic;

// The CDN's server status config (AssetBundleManager.ServerStatusConfig), read from JSON by these field names:
// { "IsValid": true, "Status": true, "StatusMessage": "... [ {0} ]", "AdminPass": "", "AuthURL": "...", "WebFrontURL": "...",
//   "AppVersions": { "1.1.0": "InService" } }
// Status false = locked for maintenance (StatusMessage is shown); AppVersions = the state of each application
// version (AppConstants.BundleVersionName): "InService" or "UpdateNeeded".
public class ServerStatusFile
{
	public enum AppVersionStatus
	{
		InService,
		NotFound,
		UpdateNeeded,
	}

	public bool IsValid;
	public bool Status;
	public string StatusMessage = string.Empty;
	public string AdminPass = string.Empty;
	public string AuthURL = string.Empty;
	public string WebFrontURL = string.Empty;
	public Dictionary<string, string> AppVersions = new Dictionary<string, string>();

	public AppVersionStatus CheckAppVersion()
	{
		string state;
		if (AppVersions == null || AppVersions.TryGetValue(AppConstants.BundleVersionName, out state) == false)
			return AppVersionStatus.NotFound;

		if (state == AppVersionStatus.InService.ToString())
			return AppVersionStatus.InService;
		if (state == AppVersionStatus.UpdateNeeded.ToString())
			return AppVersionStatus.UpdateNeeded;
		return AppVersionStatus.NotFound;
	}
}
