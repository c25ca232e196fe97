/*
 * Drives one charge-shop slot. It lays out the slot's icon, name and price, toggles a description
 * panel, and runs an in-app purchase through a chain of callbacks. A tap asks the server for a
 * payload, and the payment plugin is then called with it. The receipt is sent back for server
 * confirmation, then consumed, and finally the user's coin, cash and heart values are refreshed
 * before the parent shop is re-initialised. The payload and receipt fields carry state between
 * those callbacks. DataManager's purchase-processing flag is cleared on server errors, cancelled,
 * failed or mismatched payments, and after confirmation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using LitJson;

public class ui_niap_item : MonoBehaviour {
	public Sprite pay_won;
	public Image ItemIcon;
	public Text ItemName;
	public Text ItemMoney_sz;
	public Image ItemMoney_icon;
	public GameObject stItemMemo;
	public Text szItemMemo;
	public Button btnConfirm;

	/// <summary>
	/// Shop panel that owns this slot; its niapPurchase list blocks new purchases, and it is
	/// re-initialised after balances refresh.
	/// </summary>
	private ui_allpanel_chargeShop parent;
	private string szCharge_ID = string.Empty;
	/// <summary>
	/// Set from the server reply before payment starts; OnPaymentSuccess rejects any receipt whose
	/// developer payload differs from this value.
	/// </summary>
	private string szCharge_PayLoad = string.Empty;
	/// <summary>
	/// Receipt JSON and signature are kept from OnPaymentSuccess until OnConfirmPayLoad passes them
	/// to requestConsume.
	/// </summary>
	private string tempOriginalPurchase = string.Empty;
	private string tempSignature = string.Empty;

	void Start () {
		this.btnConfirm.interactable = true;
	}

	// Update is called once per frame
	void Update () {
	}

	public void SetSlotItem(string _charge_id, Sprite _icon, string _name, string _mnyValue, int _index, ui_allpanel_chargeShop _parent)
	{
		this.ItemMoney_icon.sprite = pay_won;
		this.szCharge_ID = _charge_id;
		this.ItemIcon.sprite = _icon;
		this.ItemName.text = _name;
		this.ItemMoney_sz.text = _mnyValue;
		this.parent = _parent;
		this.stItemMemo.SetActive(false);
		// screen width size
		float scaleX = (float)Screen.width / 1280f;
		float scaleY = (float)Screen.height / 720f;

		this.transform.position = new Vector3( _index* (260f* scaleX) + (20f* scaleX), 490f* scaleY, 0f);
		Vector3 local_pos = transform.localPosition;
		// Only the x from the resulting local position is kept; y and z are zeroed, so the
		// 490-scaled y set above does not survive.
		this.transform.localPosition = new Vector3(local_pos.x, 0, 0);
		Toggle toggle = this.gameObject.GetComponent<Toggle>();
		if(toggle!=null){
			// Joining the parent's ToggleGroup makes selecting this slot switch off the other
			// toggles in that group.
			ToggleGroup tg = this.gameObject.transform.parent.gameObject.GetComponent<ToggleGroup>();
			if(tg!=null){ toggle.group = tg; }
			}
	}

	/// <summary>
	/// item select
	/// </summary>
	public void AddButton(){
		// Returns early while the parent still holds purchases, so no new payload is requested.
		if(parent.niapPurchase.Count>0){ return; }
		//ISSUE 해결 : 500ms 이내에 GetPayLoad 두번 보내는 경우 방지
		// 모든 아이템 Touch를 못하게...
		this.transform.parent.BroadcastMessage("OnWaitInputDelay");

		// The broadcast runs before this check, so even a tap rejected here locks every sibling's
		// confirm button for two seconds.
		if(DataManager.IsPurchaseProcessing()==true){ return; }
		dt.RequestServer( new dt_GetPayLoad(DataManager.Instance.user_idx, szCharge_ID), OnGetPayLoad );
	}

	/// <summary>
	/// 2 second time delay for select item
	/// </summary>
	public void OnWaitInputDelay(){
		// 모든 아이템 Touch를 못하게...
		this.btnConfirm.interactable = false;
		// Invoke looks the method up by its string name, so renaming ClearWaitInputDelay silently
		// stops the button from re-enabling.
		this.Invoke("ClearWaitInputDelay", 2f);
	}

	private void ClearWaitInputDelay(){
		this.btnConfirm.interactable = true;
	}

	/// <summary>
	/// 아이템 내용 보기
	/// </summary>
	public void BtnItemMemo()
	{
		this.parent.SelectItemMemo(this.szCharge_ID);
		
	}

	public void SelectItemMemo(string _item_id)
	{
		if(this.szCharge_ID == _item_id)
		{
			// The matching slot flips its memo and plays a sound; a non-matching slot always
			// closes its memo.
			bool next_state = !this.stItemMemo.activeSelf;
			this.stItemMemo.SetActive(next_state);
			SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_MTSelec);
		}else{
			this.stItemMemo.SetActive(false);
		}

		if(this.stItemMemo.activeSelf == true)
		{
			// 아이템 구매 내용을 출력한다.
			for( int i = 0 ; i < DataManager.Instance.db_Tbl_Charge_Shop_Info.Length ; i ++) 
			{
				if(this.szCharge_ID == DataManager.Instance.db_Tbl_Charge_Shop_Info[i].Charge_ID) {
					this.szItemMemo.text = DataManager.Instance.db_Tbl_Charge_Shop_Info[i].GetLangDesc();
					break;
				}
			}
		}
	}

	// json:{ "GetPayLoad" : { "Error":"", "Message", "", "User_ID":"",  "Idx"="",  "PayLoad":"" } }
	public void OnGetPayLoad(Dictionary<string, object> jsonIn){
		string return_massage = string.Empty;
		if(jsonIn.ContainsKey("GetPayLoad")){ // 문자 정상적으로 받았다면.
			// Each top-level value is cast to a dictionary; a value of any other type throws
			// InvalidCastException here.
			foreach(KeyValuePair <string, object> pair in jsonIn)
			{ Dictionary<string, object> nMemo = (Dictionary<string, object>)pair.Value;

				if(!nMemo.ContainsKey("Error")){
					this.szCharge_PayLoad = nMemo["Payload"].ToString();
					string szItemID = nMemo["Item_ID"].ToString();
					int item_count = 100;
					NIAPNativeExtension.Instance.requestPayment(szItemID , item_count, this.szCharge_PayLoad,this.OnPaymentSuccess, this.OnPaymentCanceled, this.OnPaymentFailure);
				}else{
					DataManager.SetPurchaseProcessing(false);
					// A non-"0" Error is used as the language key. With Error "0", the Message is
					// used instead, so Error "0" plus Message "X" shows GetLangString("X"). If
					// neither applies, no box appears.
					if(nMemo["Error"].ToString()!="0"){ 
						return_massage = DataManager.Instance.GetLangString(nMemo["Error"].ToString() ); }
					else if(nMemo.ContainsKey("Message")){
						return_massage = DataManager.Instance.GetLangString(nMemo["Message"].ToString() ); }
					
					if(return_massage!=string.Empty){
						SceneManager.Instance().MessageBox(return_massage);
					}
				}// if(!nMemo.ContainsKey("Error"))
			}// foreach()
		}// if(memo)
	}//OnGetPayLoad()


	void showMessage(string msg) {
		Debug.Log(msg);
	}

	private void OnPaymentSuccess(NIAPPurchase result) {
		this.showMessage("OnPaymentSuccess -> ConfirmPayLoad");
		// 영수증 정보가 제대로 전달되었는지 체크
		if(result != null && result.getDeveloperPayload() == this.szCharge_PayLoad
		   && result.getOriginalPurchaseAsJsonText() != null
		   && result.getSignature() != null )
		{
			this.tempOriginalPurchase = result.getOriginalPurchaseAsJsonText();
			this.tempSignature = result.getSignature();
			
			// Fields go under the "ConfirmPayLoad" key, which is the key OnConfirmPayLoad checks
			// for in the reply.
			Dictionary<string, object> nUserInfo = new Dictionary<string, object>();
			nUserInfo.Add("User_ID", DataManager.Instance.user_idx);
			nUserInfo.Add("Signature", result.getSignature());
			nUserInfo.Add("DeviceUniqueId", SystemInfo.deviceUniqueIdentifier);
			nUserInfo.Add("Phone_Type", "5");
			nUserInfo.Add("Token", result.getPurchaseToken());
			nUserInfo.Add("Item_ID", result.getProductCode());
			nUserInfo.Add("Payload", result.getDeveloperPayload());
			nUserInfo.Add("PackageName", result.getPackageName());
			nUserInfo.Add("Originaljson", result.getOriginalPurchaseAsJsonText());
			Dictionary<string, object> n_memo = new Dictionary<string, object>();
			n_memo.Add("ConfirmPayLoad", nUserInfo);
			Network.Instance.requestServer_ (n_memo, OnConfirmPayLoad);
			this.showMessage("Send ConfirmPayLoad");
		}else{
			DataManager.SetPurchaseProcessing(false);
			string return_massage = DataManager.Instance.GetLangString("200000173");
			SceneManager.Instance().MessageBox(return_massage);
		}
	}

	private void OnConsumeSuccess(NIAPResult niapResult) {
		this.showMessage("requestConsume niapResult : " + niapResult.ToString());

		// 소비 성공 메시지 출력
	}
	
	private void OnConsumeFailure(NIAPResultError error) {
		SystemMessage.Create(error.getCode(), "requestConsume error : " + error.getMessage());
		// 소비 실패 메시지 출력
	}

	private void OnPaymentCanceled(NIAPResult result) {
		DataManager.SetPurchaseProcessing(false);
		string return_massage = DataManager.Instance.GetLangString("200000173");
		SceneManager.Instance().MessageBox(return_massage);
		
		// 취소 메시지 출력 혹은 상품 지급 취소에 따른 데이터 처리
	}
	
	private void OnPaymentFailure(NIAPResultError error) {
		DataManager.SetPurchaseProcessing(false);
		string return_massage = string.Empty;
		// Error codes "2011" and "11" get their own message string; every other code gets the
		// generic one.
		if(error.getCode() == "2011" || error.getCode() == "11"){
			return_massage = DataManager.Instance.GetLangString("200000730");
		}else{
			return_massage = DataManager.Instance.GetLangString("200000173");
		}
		if(return_massage!=string.Empty){
			SceneManager.Instance().MessageBox(return_massage);
		}

		// 결제 실패 메시지 출력
	}

	public void OnConfirmPayLoad(Dictionary<string, object> jsonIn)
	{
		this.showMessage(JsonMapper.ToJson(jsonIn));
		Debug.Log(JsonMapper.ToJson(jsonIn));
		string return_massage = string.Empty;
		if(jsonIn.ContainsKey("ConfirmPayLoad")){ // 문자 정상적으로 받았다면.
			foreach(KeyValuePair <string, object> pair in jsonIn)
			{ Dictionary<string, object> nMemo = (Dictionary<string, object>)pair.Value;
				// A success message with a coin sound is shown for each entry containing "Return".
				if(nMemo.ContainsKey("Return")){
					return_massage = DataManager.Instance.GetLangString("200000180");
					SceneManager.Instance().MessageBox(return_massage, string.Empty, null, FxSoundType.fx_coin);
				}
			}

			// 해당 영수증을 소비 시킨다.
			NIAPNativeExtension.Instance.requestConsume(this.tempOriginalPurchase, this.tempSignature,this.OnConsumeSuccess, this.OnConsumeFailure);

			// The receipt is consumed and the flag cleared whenever the reply has the
			// ConfirmPayLoad key, whether or not "Return" was present, and without waiting for the
			// consume callbacks.
			DataManager.SetPurchaseProcessing(false);
			// 구매자의 정보를 다시 받는다.
			Dictionary<string, object> nTempUserInfo = new Dictionary<string, object>();
			// A follow-up GetUserMiniInfo request fetches the updated balances and is handled by
			// OnGetUserMiniInfo.
			nTempUserInfo.Add("User_ID", DataManager.Instance.user_idx);
			nTempUserInfo.Add("Option", "1");
			Dictionary<string, object> n_Temp = new Dictionary<string, object>();
			n_Temp.Add("GetUserMiniInfo", nTempUserInfo);
			Network.Instance.requestServer_ (n_Temp, OnGetUserMiniInfo );
			this.showMessage("Send GetUserMiniInfo");
		}
	}

	/// <summary>
	/// 구매자의 정보를 받는다.
	/// </summary>
	/// <param name="jsonIn">Json in.</param>
	public void OnGetUserMiniInfo(Dictionary<string, object> jsonIn)
	{
		if(jsonIn.ContainsKey("GetUserMiniInfo")){ // 문자 정상적으로 받았다면.
			foreach(KeyValuePair <string, object> pair in jsonIn)
			{ Dictionary<string, object> nMemo = (Dictionary<string, object>)pair.Value;
				
				if(nMemo.ContainsKey("Error") == false){
					// Only the balances present in the reply are overwritten, and they are stored
					// as strings.
					if(nMemo.ContainsKey("Coin")   == true)  { DataManager.Instance.User_Info.Coin   = nMemo["Coin"].ToString();
					}
					if(nMemo.ContainsKey("Cash")   == true)  { DataManager.Instance.User_Info.Cash   = nMemo["Cash"].ToString();
					}
					if(nMemo.ContainsKey("Heart")  == true)  { DataManager.Instance.User_Info.Heart  = nMemo["Heart"].ToString();
					}
				}
			}// foreach()
		}// if(memo)
		// Runs even when the reply lacks the GetUserMiniInfo key, so the shop re-initialises
		// whatever the result.
		this.parent.Init(2);
	}
}
