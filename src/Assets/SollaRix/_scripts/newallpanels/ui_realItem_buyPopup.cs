/*
 * Popup for buying one item with gems or hearts. Init fills in the name, icon, date and both
 * prices and keeps the prices as numbers. Each buy button checks the user's balance, then sends
 * dt_Item_Buy, and OnItemBuy applies the returned balances and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// 실제 상품 레시피 구매 팝업 (보석 또는 하트)
public class ui_realItem_buyPopup : MonoBehaviour {

	public Text szName;
	public Image ItemIcon;
	public Text szDate;
	public Text ItemCash_sz;
	public Text ItemHeart_sz;
	public GameObject stHeartBuy;		// 하트 구매 버튼 그룹

	string _id = string.Empty;
	long nCash = 0;
	long nHeart = 0;

	public void Init( string id, string name, string date, string heart, string cash )
	{
		_id = id;
		// Both prices must be numeric strings, or long.Parse throws before any text is set.
		nCash = long.Parse( cash );
		nHeart = long.Parse( heart );

		szName.text = name;
		ItemIcon.sprite = DataManager.Instance.GetImageSprite( id );

		szDate.text = DataManager.Instance.GetLangString( "200000690" );
		szDate.text += " ";
		// Takes characters 2 to 7 of the date, so a yyyyMMdd value shows as yy.MM.dd; the date
		// must have at least 8 characters.
		szDate.text += date.Substring( 2, 2 );
		szDate.text += ".";
		szDate.text += date.Substring( 4, 2 );
		szDate.text += ".";
		szDate.text += date.Substring( 6, 2 );

		ItemCash_sz.text = cash;
		ItemHeart_sz.text = heart;
		// Heart buying is hidden only when the price text is exactly "0"; "00" would still show
		// it.
		stHeartBuy.SetActive( heart != "0" );

		SoundManager.Instance.PlaySound( FxSoundType.Farm_fx_Openbox );
	}

	public void OnBtnBuyCash()
	{
		if( nCash > long.Parse( DataManager.Instance.User_Info.Cash ) )
		{
			SceneManager.Instance().MessageBox( DataManager.Instance.GetLangString( "200000093" ), string.Empty, null );
			return;
		}
		// Same request as the heart path except for the last argument, 2 here and 3 there.
		dt.RequestServer( new dt_Item_Buy( DataManager.Instance.user_idx, _id, 1, 2 ), OnItemBuy );
	}

	public void OnBtnBuyHeart()
	{
		if( nHeart > long.Parse( DataManager.Instance.User_Info.Heart ) )
		{
			SceneManager.Instance().MessageBox( DataManager.Instance.GetLangString( "200000588" ), string.Empty, null );
			return;
		}
		dt.RequestServer( new dt_Item_Buy( DataManager.Instance.user_idx, _id, 1, 3 ), OnItemBuy );
	}

	public void OnItemBuy( Dictionary<string, object> jsonIn )
	{
		print( LitJson.JsonMapper.ToJson( jsonIn ) );

		// Without an Item_Buy node nothing happens and the popup stays open.
		if( jsonIn.ContainsKey( "Item_Buy" ) == false )
			return;

		Dictionary<string, object> node = (Dictionary<string, object>)jsonIn["Item_Buy"];
		if( node.ContainsKey( "Error" ) )
		{
			SceneManager.Instance().MessageBox( DataManager.Instance.GetLangString( node["Error"].ToString() ), string.Empty, null );
			return;
		}

		// Only the balances present in the reply are overwritten; the others keep their values.
		if( node.ContainsKey( "Coin" ) )
			DataManager.Instance.User_Info.Coin = node["Coin"].ToString();
		if( node.ContainsKey( "Cash" ) )
			DataManager.Instance.User_Info.Cash = node["Cash"].ToString();
		if( node.ContainsKey( "Heart" ) )
			DataManager.Instance.User_Info.Heart = node["Heart"].ToString();

		SoundManager.Instance.PlaySound( FxSoundType.Farm_fx_gemuse );
		gameObject.SetActive( false );
	}

	public void OnCloseUI()
	{
		SoundManager.Instance.PlaySound( FxSoundType.fx_Button );
		gameObject.SetActive( false );
	}
}
