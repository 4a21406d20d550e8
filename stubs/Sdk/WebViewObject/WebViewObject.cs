// Stand-in for the unity-webview plugin component (WebViewObject): no page is shown; it holds the URL it is asked
// to load and whether it is visible (Url, Visible: stand-in only, for the host), and CallFromJS (stand-in only)
// delivers a message as the page's script would.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	private Action<string> mCallback;

	public string Url { get; private set; }
	public bool Visible { get; private set; }

	public void Init(Action<string> cb = null, bool transparent = false, string ua = "", Action<string> err = null, bool enableWKWebView = false)
	{
		mCallback = cb;
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
	}

	public void SetVisibility(bool v)
	{
		Visible = v;
	}

	public void LoadURL(string url)
	{
		Url = url;
		Debug.Log("WebViewObject.LoadURL " + url);
	}

	public void EvaluateJS(string js)
	{
	}

	public void CallFromJS(string message)
	{
		if (mCallback != null)
			mCallback(message);
	}
}
