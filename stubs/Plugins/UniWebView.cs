// Plug-in stand-in (not UniWebView): a web view that shows nothing. It keeps its settings and logs;
// a loaded URL completes on the next frame (as a real web view's load does, never inside Load) as a page that
// loaded, and show and hide finish at once.
using System;
using System.Collections;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

	public event LoadCompleteDelegate OnLoadComplete;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;
	public event ReceivedMessageDelegate OnReceivedMessage;

	public UniWebViewEdgeInsets insets;
	public bool zoomEnable;
	public string url { get; private set; }

	public void SetUseWideViewPort(bool use) { }
	public void Load(string url)
	{
		this.url = url;
		Debug.Log("UniWebView.Load " + url);
		StartCoroutine(Loaded());
	}
	IEnumerator Loaded()
	{
		yield return null;
		if (OnLoadComplete != null) OnLoadComplete(this, true, null);
	}
	public void Show(bool fade, UniWebViewTransitionEdge direction, float duration, Action finishAction) { Debug.Log("UniWebView.Show " + url); if (finishAction != null) finishAction(); }
	public void Hide(bool fade, UniWebViewTransitionEdge direction, float duration, Action finishAction) { Debug.Log("UniWebView.Hide " + url); if (finishAction != null) finishAction(); }
	public void ShowToolBar(bool animate) { }
	public void HideToolBar(bool animate) { }
}

public class UniWebViewEdgeInsets
{
	public int top, left, bottom, right;
	public UniWebViewEdgeInsets(int top, int left, int bottom, int right) { this.top = top; this.left = left; this.bottom = bottom; this.right = right; }
}

public class UniWebViewMessage
{
	public string rawMessage;
	public string path;
}

public enum UniWebViewOrientation { Portrait, LandScape }

public enum UniWebViewTransitionEdge { None }
