/*
 * Confirmation shown before a real item is delivered. Init stores the inventory panel, item ID and
 * slot number, and shows the item's localized name and icon. Yes closes this box and hands the ID
 * and slot to the panel's SetDeliveryInfo; Close only hides the box.
 */
using UnityEngine;
using UnityEngine.UI;

// 실제 아이템 배송 신청 확인 -> 확인시 배송 정보 입력(ui_realitem_delivery)
public class ui_ask_Delivery : MonoBehaviour {

	public Text szItemName;
	public Image imgItem;

	ui_allpanel_inventory parent;
	string realItem_ID = string.Empty;
	string realItem_slotNo = string.Empty;

	public void Init( ui_allpanel_inventory _parent, string _id, string _slotNo )
	{
		parent = _parent;
		realItem_ID = _id;
		realItem_slotNo = _slotNo;

		szItemName.text = string.Empty;
		// Linear search by IP_ID; when nothing matches, the name stays blank while the icon is
		// still loaded.
		for( int i = 0 ; i < DataManager.Instance.db_Tbl_Base_IP_Info.Length ; i++ )
		{
			if( _id == DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_ID )
			{
				szItemName.text = DataManager.Instance.db_Tbl_Base_IP_Info[i].GetLangName();
				break;
			}
		}
		imgItem.sprite = DataManager.Instance.GetImageSprite( _id );

		SoundManager.Instance.PlaySound( FxSoundType.Farm_fx_Openbox );
	}

	public void OnDeliveryYes()
	{
		gameObject.SetActive( false );
		parent.SetDeliveryInfo( realItem_ID, realItem_slotNo );
	}

	public void OnCloseUI()
	{
		SoundManager.Instance.PlaySound( FxSoundType.fx_Button );
		gameObject.SetActive( false );
	}
}
