/*
 * Collects a phone number and name for delivering a real item from the inventory, and sends the
 * delivery request. Init resets the form for a given item and slot. OnDelivery checks the input
 * and opens a confirmation box whose yes-callback, OnDelivery_Yes, sends the request.
 * OnDeliveryRealItem reports the result, refreshes the parent inventory and closes the form.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using UnityEngine.UI;

public class ui_realitem_delivery : MonoBehaviour {
	
	public Toggle terms;
	public InputField ipPhone;
	public InputField ipName;
	
	
	ui_allpanel_inventory parent;
	string realItem_ID = string.Empty;
	string realItem_slotNo = string.Empty;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void Init( ui_allpanel_inventory _parent, string _id, string _slotNo )
	{
		// Clears the form each time, so earlier input or terms consent is not carried over to
		// another item.
		terms.isOn = false;
		ipPhone.text = string.Empty;
		ipName.text = string.Empty;
		
		parent = _parent;
		realItem_ID = _id;
		realItem_slotNo = _slotNo;
		
		SoundManager.Instance.PlaySound( FxSoundType.Farm_fx_Openbox );
	}
	
	public void OnCloseUI()
	{
		SoundManager.Instance.PlaySound( FxSoundType.fx_Button );
		gameObject.SetActive( false );
	}
	
	public void OnDelivery()
	{
		// Both fields must be filled and the terms accepted before the confirmation box is shown.
		if( ipPhone.text == string.Empty || ipName.text == string.Empty )
		{
			SceneManager.Instance().MessageBox( DataManager.Instance.GetLangString( "200000708" ) );
			return;
		}
		
		if( terms.isOn == false )
		{
			SceneManager.Instance().MessageBox( DataManager.Instance.GetLangString( "200000716" ) );
			
			return;
		}
		
		// The box calls OnDelivery_Yes by name on this object when the user confirms.
		SceneManager.Instance().MessageBox( DataManager.Instance.GetLangString( "200000709" ), "OnDelivery_Yes", string.Empty, gameObject );
	}
	
	
	public void OnDrawUI_Terms()
	{
		SceneManager.Instance().MessageBox( DataManager.Instance.GetLangString( "200000715" ), "OnDrawUI_TermsYes", string.Empty, gameObject );
		
	}
	
	/// <summary>
	/// Opens the terms screen and hides this form. Returning to it needs a new Init.
	/// </summary>
	public void OnDrawUI_TermsYes()
	{
		SceneManager.Instance().DrawGUI( SceneUI.Town_OptionTerms );
		gameObject.SetActive( false );
	}
	
	public void OnDelivery_Yes()
	{
		Dictionary< string, object > p = new Dictionary<string, object>();
		p.Add( "User_ID", DataManager.Instance.user_idx );	
		p.Add( "Item_ID", realItem_ID );	
		p.Add( "SlotNo", realItem_slotNo );	
		p.Add( "HP", ipPhone.text );
		p.Add( "Name", ipName.text );
		
		dt.RequestServer ( "DeliveryRealItem", p, OnDeliveryRealItem ); 
	}
	
	public void OnDeliveryRealItem( Dictionary< string, object > jsonIn )
	{
		print( LitJson.JsonMapper.ToJson( jsonIn ) );
		
		string szbuf = LitJson.JsonMapper.ToJson( jsonIn );
		
		foreach( KeyValuePair< string, object > o2 in jsonIn)		
		{
			if( o2.Key.CompareTo( "DeliveryRealItem" ) == 0 )
			{
				Dictionary< string, object > d2 = ( Dictionary< string, object > )o2.Value;
				
				// A nonzero Error is shown as a localized string keyed by the error code. Error
				// "0" shows the server's Message if present. No Error key is treated as success.
				if( d2.ContainsKey( "Error" ) == true )
				{
					if( d2[ "Error" ].ToString() != "0" )
					{
						SceneManager.Instance().MessageBox( DataManager.Instance.GetLangString( d2[ "Error" ].ToString() ) );
						
					}
					else
					{
						/// error 0 : normal state
						if( d2.ContainsKey( "Message" ) == true )
						{
							SceneManager.Instance().MessageBox( d2[ "Message" ].ToString() );
						}						
					}
				}
				else
				{
					SoundManager.Instance.PlaySound( FxSoundType.Farm_fx_Menubar );					
					SceneManager.Instance().MessageBox( DataManager.Instance.GetLangString( "200000722" ) );
				}
			}
		}	

		// Runs for every response, including errors, so the inventory is refreshed and the form
		// closed either way.
		parent.RefreshRealWarehouseInfo( );
		gameObject.SetActive( false );
	}
}
