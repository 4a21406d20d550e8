/*
 * Keeps a single persistent host that shows one web view at a time over a UI rectangle. Instance
 * reuses an existing manager in the scene or creates one, and Awake keeps it across scene loads.
 * OpenWeb replaces any open view, maps the sizer rectangle to pixel margins, and loads the page.
 * On macOS and iOS it also injects a window.Unity.call helper. Messages from the page arrive in
 * WebViewCallBackJS, which can close the view or open external pages. CloseWeb tears the view down
 * and notifies NetworkManager.
 */
using System;
using UnityEngine;

public class WebViewManager : MonoBehaviour
{
	private static WebViewManager _instance;
	/// <summary>
	/// The scene is searched only while no instance is cached, and a new GameObject is created if
	/// the search finds nothing.
	/// </summary>
	public static WebViewManager Instance
	{
		get
		{
			if(null == _instance)
			{
				_instance = GameObject.FindObjectOfType(typeof(WebViewManager)) as WebViewManager;
				if(null == _instance)
				{
					_instance = new GameObject("WebViewManager").AddComponent<WebViewManager>();
				}
			}
			return _instance;
		}
	}
	
	public static WebViewManager GetInstance()
	{
		return Instance;
	}
	
	private void Awake()
	{
		GameObject.DontDestroyOnLoad(gameObject);
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	
	WebViewObject MyWebView;
	
	public void OpenWeb(string URL, Transform webViewSizerTransform)
	{
		if(null != MyWebView)
		{
			Destroy(MyWebView.gameObject);
		}
		MyWebView = new GameObject("WebViewObject").AddComponent<WebViewObject>();
		// WebViewCallBackJS is registered as the receiver of messages sent by page script.
		MyWebView.Init(WebViewCallBackJS, false, "Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53", null, true);

		// The reference layout is a 1280x800 area centred on the origin.
		float webViewSizerLeft		= -640.0f;
		float webViewSizerRight		= 640.0f;
		float webViewSizerTop		= 400.0f;
		float webViewSizerBottom	= -400.0f;

		// The sizer's localPosition is read as its top-left corner, and its localScale as its
		// width and height.
		float webViewLeft			= webViewSizerTransform.localPosition.x;
		float webViewRight			= webViewSizerTransform.localScale.x + webViewSizerTransform.localPosition.x;
		float webViewTop			= webViewSizerTransform.localPosition.y;
		float webViewBottom			= -webViewSizerTransform.localScale.y + webViewSizerTransform.localPosition.y;

		// Example: with GameScreenHeight 1600 and a matching screen, scale is 2 and both bars are
		// 0. A sizer at x -540 with width 1080 then gives left=(−540+640)*2=200 and
		// right=(640−540)*2=200.
		float SceneScaleAtMonitor = SceneManager.GameScreenHeight / 800f;
		float Bar_Horizontal = (Screen.width - SceneManager.GameScreenWidth) * 0.5f;
		float Bar_Vertical = (Screen.height - SceneManager.GameScreenHeight) * 0.5f;

		int left	= (int)((webViewLeft - webViewSizerLeft) * SceneScaleAtMonitor + Bar_Horizontal);
		int right	= (int)((webViewSizerRight - webViewRight) * SceneScaleAtMonitor + Bar_Horizontal);
		int top		= (int)((webViewSizerTop - webViewTop) * SceneScaleAtMonitor + Bar_Vertical);
		int bottom	= (int)((webViewBottom - webViewSizerBottom) * SceneScaleAtMonitor + Bar_Vertical);
		MyWebView.SetMargins(left, top, right, bottom);

		MyWebView.SetVisibility(true);
		// Only spaces are encoded, and every other character in the URL is passed unchanged.
		MyWebView.LoadURL(URL.Replace(" ", "%20"));
		
		switch(Application.platform)
		{
		case RuntimePlatform.OSXEditor:
		case RuntimePlatform.OSXPlayer:
		case RuntimePlatform.IPhonePlayer:
			// The injected helper sends a message by briefly adding an iframe with a "unity:"
			// source, and the view routes that message to WebViewCallBackJS.
			MyWebView.EvaluateJS(@""
				+ @"window.addEventListener('load', function() {"
				+ @"   window.Unity = {"
				+ @"       call:function(msg) {"
				+ @"           var iframe = document.createElement('IFRAME');"
				+ @"           iframe.setAttribute('src', 'unity:' + msg);"
				+ @"           document.documentElement.appendChild(iframe);"
				+ @"           iframe.parentNode.removeChild(iframe);"
				+ @"           iframe = null;"
				+ @"       }"
				+ @"   }"
				+ @"}, false);");
			break;
		}
	}
	
	//close URLview
	public void CloseWeb()
	{
		// Assumes a view is open: MyWebView is used without a null check.
		MyWebView.SetVisibility(false);
		Destroy(MyWebView.gameObject);
		MyWebView = null;
		NetworkManager.Instance.OnCloseWebView();
	}
	
	private void WebViewCallBackJS(string Message)
	{
		Debug.Log(string.Format("WebViewCallBackJS - CallFromJS[{0}]", Message));
		// The checks are independent. "/open_support" opens a fixed support page externally. A
		// message starting with "/http" has its leading slashes trimmed, and the rest is opened in
		// the system browser.
		if(Message.Equals("/close"))
		{
			//close webview
			CloseWeb();
		}
		if(Message.Equals("/open_support"))
		{
			Application.OpenURL("https://support.game-help.example/");
		}
		if(Message.StartsWith("/http"))
		{
			Application.OpenURL(Message.TrimStart('/'));
		}
	}
}
