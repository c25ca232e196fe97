/*
 * Shows one limited-stock real-item recipe as a shop slot: name, icon, heart and cash price,
 * remaining stock, end date and a level lock. SetSlotItem fills the slot and arms a polling loop
 * in which Update starts RequestCount until OnGetRealRecipeAmount delivers the sold amount.
 * OnBtnBuy checks that amount against total sales, then asks the server for the user's real-item
 * warehouse. OnGetUserRealWarehouseInfo hands the purchase to the parent panel only if this item
 * is not already there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine.UI;
using System;

public class ui_realItem_recipe : MonoBehaviour {

	ui_allpanel_chargeShop parent;
	public Text szName;
	public GameObject stItemMemo;
	public Text szItemMemo;
	public Image ItemIcon;
	public Text ItemCash_sz;
	public Text ItemHeart_sz;
	public Text szCountTag;
	public Text szDateTag;
	public GameObject stApperRock;
	public Text szRock;
	/// <summary>
	/// Total stock from the recipe data; the remaining stock shown is this minus getRecipeCount.
	/// </summary>
	int getRecipeTotal = 0;
	/// <summary>
	/// Gate that stops Update from starting a new RequestCount every frame while one is waiting.
	/// </summary>
	bool isCountRequest = false;
	public GameObject stHeartTag;
	
	string szRecipe_ID = string.Empty;
	string strItemMemo = string.Empty;
	/// <summary>
	/// Sold amount from the server; -1 means not yet received and blocks buying.
	/// </summary>
	int getRecipeCount = -1;
	string _id = string.Empty;
	string _name = string.Empty;
	string _date = string.Empty;
	string _heart = string.Empty;
	string _cash = string.Empty;
	string _dateTimer = string.Empty;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Polls until an amount arrives. Each RequestCount clears the gate, waits 0.5 s, restores
		// it and sends a request, so an unanswered request leads to another about every half
		// second.
		if( getRecipeCount < 0 && isCountRequest )
		{	
			StartCoroutine( RequestCount() );
		}
	}
	
	public void SetSlotItem(int _index, ui_allpanel_chargeShop _parent, Base_Real_Recipe_Info _info)
	{	
		getRecipeCount = -1;
		isCountRequest = true;
		
		parent = _parent;
		_id = _info.RealRecipe_ID;
		_name = _info.RealRecipe_Name;
		_date = _info.RealRecipe_End_Date;
		_heart = _info.RealRecipe_Buy_Heart;
		_cash = _info.RealRecipe_Buy_Cash;
		_dateTimer = _info.RealRecipe_End_Timer;

		szRecipe_ID = _id;
		szName.text = _name ;
		ItemIcon.sprite = DataManager.Instance.GetImageSprite( szRecipe_ID );
		
		strItemMemo = _info.RealRecipe_Desc;
		RectTransform tag = ItemCash_sz.gameObject.transform.parent.gameObject.GetComponent<RectTransform>();
		print( tag.localPosition );
		
		// With no heart price the heart tag is hidden and the cash tag moves to x = -60; otherwise
		// it sits at -105 beside the heart tag.
		if( _heart == "0" ) 
		{
			stHeartTag.SetActive( false );
			tag.localPosition = new Vector3( -60, 0, 0 );
		}
		else
		{
			stHeartTag.SetActive( true );
			ItemHeart_sz.text = _heart;
			tag.localPosition = new Vector3( -105, 0, 0 );
		}
		ItemCash_sz.text = _cash;
		
		//count
		getRecipeTotal = int.Parse( _info.RealRecipe_Toral_Sales );
		szCountTag.text = DataManager.Instance.GetLangString( "200000694" );
		szCountTag.text += " ";
		// Shows 0 until the server amount arrives and OnGetRealRecipeAmount rewrites this text.
		szCountTag.text += "0";
		szCountTag.text += "/";
		szCountTag.text += getRecipeTotal.ToString();
	
		//date
		szDateTag.text = DataManager.Instance.GetLangString( "200000690" );
		szDateTag.text += " ";
		// Uses characters 2–3, 4–5 and 6–7. A string laid out as yyyyMMdd therefore gives
		// yy.MM.dd. The string needs at least 8 characters or Substring throws.
		szDateTag.text += _dateTimer.Substring( 2, 2 );
		szDateTag.text += ".";
		szDateTag.text += _dateTimer.Substring( 4, 2 );
		szDateTag.text += ".";
		szDateTag.text += _dateTimer.Substring( 6, 2 );
		
		//check level
		if( int.Parse( _info.RealRecipe_Apper_Level ) > DataManager.Instance.User_Info.Level )
		{
			stApperRock.SetActive( true );
			szRock.text = DataManager.Instance.GetLangString( "200000131" );
			szRock.text = szRock.text.Replace( "{0}",  _info.RealRecipe_Apper_Level );
		}
		else
		{
			stApperRock.SetActive( false );
		}
		
		//init 
		stItemMemo.SetActive( false );
		
		//set Scroll position
		float wScreen = (float) UnityEngine.Screen.width / 1280.0f;
		float hScreen = (float) UnityEngine.Screen.height / 720.0f;
		this.transform.position = new Vector3( _index*(260.0f*wScreen) + (20.0f*wScreen), 490*hScreen, 0 );
		
		Vector3 vPos = transform.localPosition;
		transform.localPosition = new Vector3( vPos.x, 0, 0);
		
		// Joins the parent's ToggleGroup, if there is one, so only one slot in the shop can be
		// toggled on.
		Toggle comp_Toggle = gameObject.GetComponent<Toggle>();
		if( comp_Toggle != null )
		{
			ToggleGroup 	ShopToggle = gameObject.transform.parent.gameObject.GetComponent<ToggleGroup>();
			if( ShopToggle != null )
			{
				comp_Toggle.group = ShopToggle;
			}
		}
	}
	
	public void BtnItemMemo()
	{
		parent.SelectItemMemo( szRecipe_ID );
	}
	
	public void SelectItemMemo( string _item_id )
	{
		// The slot whose id matches toggles its memo unless it is level-locked. Any slot with a
		// different id hides its memo.
		if( szRecipe_ID == _item_id && stApperRock.activeSelf == false )
		{
			bool isActive = !stItemMemo.activeSelf;
			stItemMemo.SetActive( isActive );
			
			
			SoundManager.Instance.PlaySound( FxSoundType.Farm_fx_MTSelec );

		}			
		else
		{
			stItemMemo.SetActive( false );
		}
		
		if( stItemMemo.activeSelf == true )
		{
			szItemMemo.text = strItemMemo;
		}
	}
	
	public void OnBtnBuy()
	{
		// No amount received yet, so stock is unknown.
		if( getRecipeCount < 0 )
		{
			SceneManager.Instance().MessageBox( DataManager.Instance.GetLangString( "200000167" ) );
			return;
		}
		
		// Sold out once the sold amount reaches total stock.
		if( getRecipeCount >= getRecipeTotal )
		{
			SceneManager.Instance().MessageBox( DataManager.Instance.GetLangString( "200000688" ) );
			return;
		}
		
		long now = long.Parse( ServerInfo.GetNow( "yyyyMMddHHmm" ) );
		long end = long.Parse( _date );
		
		if( now >= end )
		{
			SceneManager.Instance().MessageBox( DataManager.Instance.GetLangString( "200000718" ) );
		}
		
		Dictionary< string, object > p = new Dictionary<string, object>();
		p.Add( "User_ID", DataManager.Instance.user_idx );	
		dt.RequestServer( "GetUserRealWarehouseInfo", p, OnGetUserRealWarehouseInfo );
	}
	
	public void OnGetUserRealWarehouseInfo( Dictionary< string, object > jsonIn )
	{
		// Checks ownership by searching the whole serialized response for this item's id as text.
		string szbuf = LitJson.JsonMapper.ToJson( jsonIn );
		
		print( szbuf );
		if( szbuf.Contains( _id) )
		{
			SceneManager.Instance().MessageBox( DataManager.Instance.GetLangString( "200000711" ) );
			return;	
		}
	
		parent.SetBuyRealRecipe( _id, _name, _dateTimer, _heart, _cash );
	}
	
	IEnumerator RequestCount()
	{
		isCountRequest = false;
		
		yield return new WaitForSeconds( 0.5f );
		
		isCountRequest = true;
		
		
		Dictionary< string, object > p = new Dictionary<string, object>();
		p.Add( "Item_ID", szRecipe_ID );	
		dt.RequestServer ( "GetRealRecipeAmount", p, OnGetRealRecipeAmount ); 
	}
	
	public void OnGetRealRecipeAmount( Dictionary< string, object > jsonIn )
	{	
		print( LitJson.JsonMapper.ToJson( jsonIn ) );
		
		if( jsonIn.ContainsKey( "GetRealRecipeAmount" ) == true )
		{ 
			foreach( KeyValuePair <string, object> o2 in jsonIn )
			{
				// Every top-level value is cast to a dictionary. The amount is taken only from
				// entries without an Error key.
				Dictionary<string, object> o3 = (Dictionary<string, object>) o2.Value;

				if( o3.ContainsKey( "Error" ) == false )
				{
					getRecipeCount = int.Parse( o3["Amount"].ToString() );
					// Remaining stock. For example, a total of 50 and an amount of 12 displays
					// 38/50.
					int count = getRecipeTotal - getRecipeCount;
					
					szCountTag.text = DataManager.Instance.GetLangString( "200000694" );
					szCountTag.text += " ";
					szCountTag.text += count.ToString();
					szCountTag.text += "/";
					szCountTag.text += getRecipeTotal.ToString();
				}		
			}
		}		
	}
}
