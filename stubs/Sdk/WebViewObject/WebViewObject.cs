// Stand-in for the unity-webview plugin component (WebViewObject): no page is shown, so no page script calls back;
// it holds the URL it is asked to load (Url: stand-in only, for the host).
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public string Url { get; private set; }

	public void Init(Action<string> cb = null, bool transparent = false, string ua = "", Action<string> err = null, bool enableWKWebView = false)
	{
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
	}

	public void SetVisibility(bool v)
	{
	}

	public void LoadURL(string url)
	{
		Url = url;
		Debug.Log("WebViewObject.LoadURL " + url);
	}

	public void EvaluateJS(string js)
	{
	}
}
