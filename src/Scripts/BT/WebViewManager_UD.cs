/*
 * A single manager, found by name or created on demand, opens a UniWebView inset by the public
 * edge values. CreateWebView loads the URL and sets _waitLoading until a successful load shows the
 * view and its toolbar. A close request only hides the view. A message whose path is "close"
 * destroys the component and clears the stored reference.
 */
using UnityEngine;

public class WebViewManager : MonoBehaviour {
	// Singleton.
	private static WebViewManager _instance;
	public static WebViewManager Instance{
		get{
			// An existing scene object named "WebViewManager" is reused before a new one is
			// created.
			if( _instance == null ){
				GameObject found = GameObject.Find( "WebViewManager" );
				if( found != null ){
					_instance = found.GetComponent<WebViewManager>();
				}
			}
			if( _instance == null ){
				GameObject manger = new GameObject("WebViewManager");
				_instance = GameObject.Find( "WebViewManager" ).AddComponent<WebViewManager>();
			}
			return _instance;
		}
	}

	private UniWebView _webView;
	/// <summary>
	/// Toggle to indicate whether the web view should display with fade effect.
	/// </summary>
	public bool fade { get; set; }
	/// <summary>
	/// Edge of transition for the web view when displayed or hide by UniWebView's default transition effect.
	/// </summary>
	public int transitionEdge { get; set; }
	private bool _webViewReady;
	public bool _waitLoading;

	public int topValue;
	public int leftValue;
	public int bottomValue;
	public int rightValue;

	private string strURL;

	/// <summary>
	/// Create a web view with specific url.
	/// </summary>
	/// <param name="url">Url</param>
	public void CreateWebView(string url){
		strURL = url;

		_webView = CreateWebView();
		_webView.Load(strURL);
		_waitLoading = true;
	}
	
	/// <summary>
	/// The "WebView" object is reused if present, but each call adds a further UniWebView component
	/// to it.
	/// </summary>
	private UniWebView CreateWebView(){
		GameObject webObject = GameObject.Find("WebView");
		if( webObject == null ){
			webObject = new GameObject( "WebView" );
		}
		UniWebView webView = webObject.AddComponent<UniWebView>();
		// Insets are taken from the public fields at creation time, in top, left, bottom, right
		// order.
		webView.insets = new UniWebViewEdgeInsets(topValue, leftValue, bottomValue, rightValue);
		
		webView.zoomEnable = true; 
		webView.SetUseWideViewPort(true);
		webView.OnLoadComplete += OnLoadComplete;
		webView.OnWebViewShouldClose += OnWebViewShouldClose;
		webView.OnReceivedMessage += OnReceivedMessage;
		return webView;
	}
	
	private void OnLoadComplete(UniWebView webView, bool success, string errorMessage) {
		if (success) {
			// transitionEdge is stored as an int and cast to the enum here; the transition lasts
			// 0.4 seconds.
			webView.Show(fade, (UniWebViewTransitionEdge)transitionEdge, 0.4f, delegate() {
				Debug.Log("Show Finished.");     
			});

			_webView.ShowToolBar( true );
			// _waitLoading is cleared only on success; after a failed load it stays true.
			_waitLoading = false;
		}else{
			Debug.Log("Something wrong in webview loading: " + errorMessage);
		}     
	}

	private bool OnWebViewShouldClose(UniWebView webView) {
		webView.Hide(fade, (UniWebViewTransitionEdge)transitionEdge, 0.4f, delegate() { 
			Debug.Log("Hide Finished.");       
		});
		webView.HideToolBar( true );
		// The view is hidden here and false is returned, so it stays alive for reuse.
		return false;
	}

	private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) {
		Debug.Log( "UniWebViewInUnity : " + message.rawMessage );

		if( message.path == "close" ){
			// Clearing _webView lets the next CreateWebView start from a fresh component.
			Destroy(webView);
			_webView = null;
		}
	}

	private UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView,
	                                                       UniWebViewOrientation orientation) {
		// Both orientations get the same 5-unit insets on every side.
		if (orientation == UniWebViewOrientation.Portrait) {
			return new UniWebViewEdgeInsets(5, 5, 5, 5);
		} else {
			return new UniWebViewEdgeInsets(5, 5, 5, 5);
		}
	}
}
