/*
 * Cleans up a coupon code typed by the user and sends it to the server with the user ID. On
 * success it passes five item ID and count pairs to the reward box and hides this input window; on
 * failure it shows a message box.
 */
using UnityEngine;

using UnityEngine.UI;				// UGUI
using System.Collections.Generic;	// 딕셔너리, 리스트

using System.Text.RegularExpressions;	// 정규표현식 - 특문제한

public class ui_coupon_input : MonoBehaviour {

	public ui_option_popup _parentCS;

	public InputField ipCoupon;

	public ui_coupon_reword _rewordBoxCS;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// 창열기, 초기화.. 
	/// </summary>
	public void Init()
	{
		ipCoupon.text = string.Empty;
	}

	/// <summary>
	/// 쿠폰 검사..
	/// </summary>
	public void OnOkay()
	{
		// Spaces and hyphens are removed, the text is upper-cased, and then anything outside A–Z
		// and 0–9 is dropped, e.g. "ab12-cd34 ef56-gh78" becomes "AB12CD34EF56GH78".
		ipCoupon.text = ipCoupon.text.Replace (" ", string.Empty);
		ipCoupon.text = ipCoupon.text.Replace ("-", string.Empty);
		ipCoupon.text = ipCoupon.text.ToUpper ();

		ipCoupon.text = Regex.Replace( ipCoupon.text, "[^A-Z0-9]", string.Empty );

		// Exactly 16 characters are required after cleanup. Any other length clears the field and
		// sends nothing.
		if (ipCoupon.text.Length != 16) {

			ipCoupon.text = string.Empty;

			// 쿠폰 번호가 올바르지 않습니다
			SceneManager.Instance().MessageBox( DataManager.Instance.GetLangString( "200000726" ) );	
			return;
		}
		
		Dictionary<string,object> YYY = new Dictionary<string, object>();			
		YYY.Add("User_ID", DataManager.Instance.user_idx);			
		YYY.Add("Coupon_Num", ipCoupon.text.ToString());
		dt.RequestServer("Use_Coupon", YYY, OnUseCoupon);		
	}

	/// <summary>
	/// 취소
	/// </summary>
	public void OnCancle()
	{
		_parentCS.Init();
	}

	public void OnUseCoupon(Dictionary<string,object> jsonIn)
	{
		Debug.Log (LitJson.JsonMapper.ToJson (jsonIn));
		string	result = string.Empty;			// 동작 결과..			
		// The field is cleared on every reply, whether it succeeds or fails.
		ipCoupon.text = string.Empty;
		
		if (jsonIn.ContainsKey ("Use_Coupon")) {
			foreach (KeyValuePair<string, object> res in jsonIn) {	
				Dictionary<string, object> dic = (Dictionary<string, object>)res.Value;
			
				if (!dic.ContainsKey ("Error")) {		
					_rewordBoxCS.gameObject.SetActive (true);
					// The reward box gets all five pairs as strings and hides any slot whose ID is
					// empty or "0".
					_rewordBoxCS.Init (dic ["Item_ID1"].ToString (), dic ["Item_Count1"].ToString (),
					                  dic ["Item_ID2"].ToString (), dic ["Item_Count2"].ToString (),
					                  dic ["Item_ID3"].ToString (), dic ["Item_Count3"].ToString (),
					                  dic ["Item_ID4"].ToString (), dic ["Item_Count4"].ToString (),
					                  dic ["Item_ID5"].ToString (), dic ["Item_Count5"].ToString ());
					
					// 입력 창 감춤
					gameObject.SetActive(false);				
				} else {									
					string strData = dic ["Error"].ToString ();		
					if (strData != "0") {
						// 쿠폰 번호가 올바르지 않습니다.
						SceneManager.Instance ().MessageBox (DataManager.Instance.GetLangString (strData));
					} else {
						if (dic.ContainsKey ("Message")) {
							SceneManager.Instance ().MessageBox (dic ["Message"].ToString ());
						}
					}
				}										
				// Only the first top-level entry is examined. The fallback message below appears
				// only when the reply has no Use_Coupon key.
				return;
			}
		}

		// 쿠폰 번호가 올바르지 않습니다
		SceneManager.Instance().MessageBox( DataManager.Instance.GetLangString( "200000728" ) );
	}

}
