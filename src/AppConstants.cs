/*
 * Holds fixed build settings for a Unity client and builds the URLs it requests. Language comes
 * from a validated override or from the device language. The Urls helpers join a base address, the
 * current Language and a path. Auth and WebFront keep the first non-empty value assigned to them.
 * The CDN base follows BuildTargetIOS, which returns false, so the Android address is used.
 */
using UnityEngine;


public static class AppConstants
{
	public	const	string	BundleIdentifier	= "com.syvinia.rpgm";			
	public	const	string	BundleVersionName	= "1.1.0";
	public	const	int		BundleVersionCode	= 21;
	public	const	string	PushAappCode		= "YOUR_PUSH_APP_CODE";
	public	const	string	GcmProjectNumber	= "YOUR_GCM_PROJECT_NUMBER";

	/// <summary>
	/// Uses the override when one is set; otherwise Korean maps to "ko", French to "fr", and every
	/// other system language to "en".
	/// </summary>
	public static string Language {
		 get {
			if (null != varLanguage) {
			 	return varLanguage;
			}

			switch (Application.systemLanguage) {
			case SystemLanguage.Korean:
				return "ko";

			case SystemLanguage.French:
				return "fr";
			}
			return "en";
		}

		// Values other than "ko", "en" and "fr" are ignored, so an unsupported code leaves the
		// earlier choice in effect.
		set {
			if (value == "ko" || value == "en" || value == "fr") {
				varLanguage = value;
			}
		}
	}
	
	/// <summary>
	/// null means no override, so the getter falls back to the system language.
	/// </summary>
	private static string varLanguage = null;
	
	public static bool BuildTargetIOS
	{
		get { return false; }
	}

	public static bool BuildTargetAndroid
	{
		get { return true; }
	}

	// Use AssetBundle
	public static bool UseAssetBundle
	{
		get { return true; }
	}

	public static string StoreType
	{
		get { return BuildTargetIOS? "apple" : "google"; }
	}

	// URL
	public static class Urls
	{
		public	const	string	CDN_iOS				= "http://rpgm.ios.cloud.syvizo.example/";
		public	const	string	CDN_Android			= "http://rpgm.android.cloud.syvizo.example/";

		public static string CDN
		{
			get { return BuildTargetIOS? CDN_iOS : CDN_Android; }
		}

		/// <summary>
		/// Null or empty gives the bare CDN base; "/img/a.png" becomes CDN_Android + "img/a.png",
		/// because the base already ends in a slash.
		/// </summary>
		public static string CDNGet(string location)
		{
			if (string.IsNullOrEmpty(location) == true) {
				location = string.Empty;
			}

			if (location.StartsWith("/") == true) {
				location = location.TrimStart(new char[]{'/'});
			}

			return CDN + location;
		}
		
		// AccessPoint Manager Server
		private static string		_Auth				= string.Empty;

		public static string Auth {
			get { return _Auth; }
			
			// Assignments count only while _Auth is empty, so the first non-empty value stays
			// fixed.
			set {
				if (string.IsNullOrEmpty(_Auth) == true) {
					_Auth = value;
				}
			}
		}

		// Web Front
		private static string		_WebFront				= string.Empty;

		public static string WebFront {
			get { return _WebFront; }
			
			set {
				 if (string.IsNullOrEmpty(_WebFront) == true) {
					 _WebFront = value;
				 }
			}
		}

		/// <summary>
		/// Forces a single leading slash, so "shop" with Language "en" gives WebFront + "en/shop",
		/// and null gives WebFront + "en/".
		/// </summary>
		public static string WebFrontGet(string location)
		{
			if (string.IsNullOrEmpty(location) == true) {
				location = "/";
			}

			if (location.StartsWith("/") == false) {
				location = "/" + location;
			}

			return WebFront + AppConstants.Language + location;
		}

		/// <summary>
		/// Trims slashes at both ends, so "/event/" with "en" gives WebFront +
		/// "goto/RPGM/event/en".
		/// </summary>
		public static string WebFrontGoto(string location)
		{
			if (string.IsNullOrEmpty(location) == true) {
				location = string.Empty;
			}

			location = location.Trim(new char[]{'/'});

			return string.Format("{0}goto/RPGM/{1}/{2}", WebFront, location, AppConstants.Language);
		}
	}
}
