/*
 * Shows a credits window with two scrollable content panels. The Chinese panel is used for
 * language CH1 or CH2 and the other panel for all other languages, and the scrollbar handle fades
 * according to how much content fits the view.
 */
using UnityEngine;

using UnityEngine.UI;					// UGUI 사용

public class ui_credits : MonoBehaviour {

	public RectTransform rtContents;
	public RectTransform rtContents_China;

	public ScrollRect _RollRect;

	public Scrollbar _scrollbar;
	public Image _scrollImage;
	public float TimeTotal = 10;
	
	// Use this for initialization
	void Start () {
		CheckComponents ();
	}
	
	// Update is called once per frame
	void Update () {
		// Handle alpha is 1 minus the bar size, e.g. size 0.3 gives 0.7. Above 0.95, when the
		// content nearly fits, the handle is fully transparent.
		if (_scrollbar != null && _scrollImage != null) {
			if( _scrollbar.size > 0.95f) {
				_scrollImage.color = new Color(1,1,1,0);
			}
			else{
				_scrollImage.color = new Color(1,1,1,1 - _scrollbar.size);
			}
		}
	}

	/// <summary>
	/// 컴포넌트 체크..
	/// </summary>
	void CheckComponents()
	{
		// References not set in the inspector are found by child path, so each path must exist
		// under this object for the GetComponent call to reach a component.
		if (rtContents == null) {
			rtContents = this.gameObject.transform.FindChild( "RollRect/Contents" ).gameObject.GetComponent<RectTransform>();
		}

		if (rtContents_China == null) {
			rtContents_China = this.gameObject.transform.FindChild( "RollRect/Contents_China" ).gameObject.GetComponent<RectTransform>();
		}

		if (_RollRect == null) {
			_RollRect = this.gameObject.transform.FindChild( "RollRect" ).gameObject.GetComponent<ScrollRect>();
		}
		
		if (_scrollbar == null) {
			_scrollbar = this.gameObject.transform.FindChild( "Scrollbar" ).gameObject.GetComponent<Scrollbar>();
		}
		
		if (_scrollImage == null) {
			_scrollImage = this.gameObject.transform.FindChild( "Scrollbar/Sliding Area/Handle" ).gameObject.GetComponent<Image>();
		}
	}

	/// <summary>
	/// 초기화.. 
	/// </summary>
	public void Init()
	{
		CheckComponents ();

		if (DataManager.Instance.LanguageType == (int)Config.Language.CH1 || DataManager.Instance.LanguageType == (int)Config.Language.CH2) {

			rtContents.gameObject.SetActive(false);
			rtContents_China.gameObject.SetActive(true);

			// The ScrollRect's content is switched along with the visible panel, so scrolling
			// moves the panel that is shown.
			_RollRect.content = rtContents_China;
		} else {

			rtContents.gameObject.SetActive(true);
			rtContents_China.gameObject.SetActive(false);

			_RollRect.content = rtContents;
		}
	}

	/// <summary>
	/// 이동 재생!..
	/// 사용하지 않음!! 스크롤 이동 처리로 수정.
	/// </summary>
	/// <param name="_val">Value.</param>
	public void MovedUpdate( float _val )		// 이동 처리!..
	{
		// Changes only the y of rtContents' world position, keeping x and z, and never touches the
		// Chinese panel.
		rtContents.position = new Vector3 (rtContents.position.x, _val, rtContents.position.z );
	}

	/// <summary>
	/// 언어 크레딧! >> 2016.11.11 다른 언어는 추가하지 않음..
	/// </summary>
	public void ExidCredits()
	{
		Init ();
    }

	/// <summary> 창닫기.. </summary>
	public void SetCloseUI()
	{
		// Without a SceneManager instance the window simply deactivates itself; otherwise closing
		// goes through SceneManager.
		if (SceneManager.IsNull ()) {
			this.gameObject.SetActive (false);
		} else {
			SceneManager.Instance ().SetCloseUI ();
		}
	}
}
