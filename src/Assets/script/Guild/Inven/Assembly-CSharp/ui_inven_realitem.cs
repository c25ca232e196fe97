/*
 * Drives one slot for a physical item. An empty end date shows a delivery tag, and any other end
 * date is shown as a formatted expiry time. SetSlotItem stores the type, index, ID and slot number
 * that SelectItem and OnBtnDelivery later send to the parent inventory panel.
 */
using System.Xml.Serialization;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// 인벤 실제 아이템
public class ui_inven_realitem : MonoBehaviour
{
	/// <summary>
	/// Item type and index passed back to the parent when the slot is selected.
	/// </summary>
	private int		iTemType;
	private int		iTemIndex;

	public Image	iTemIcon;
	public Text		iTemName;
	public Text		iTemCount;
	public GameObject	stDisTimeTag;
	public Text		szDisTime;
	public GameObject	stDeliveryTag;

	public GameObject	stNot;

	private string	iTemID = string.Empty;
	/// <summary>
	/// Slot number sent with the ID when delivery info is requested.
	/// </summary>
	private string	iTemSlotNo = string.Empty;
	private ui_allpanel_inventory invenSC;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// 슬롯에 부품 데이터를 등록한다.
	/// </summary>
	/// <param name="_icon"></param>
	/// <param name="_name"></param>
	/// <param name="_x"></param>
	/// <param name="_y"></param>
	public void SetSlotItem( string _name, Sprite _icon, string _endDate, string _count, int _type, int _idx, int _x, int _y, ui_allpanel_inventory _parent, bool _isNot, string _id, string _slotNo )
	{
		iTemName.text = _name;
		iTemIcon.sprite = _icon;

		// An empty end date means the item awaits delivery, so the delivery tag shows instead of
		// the expiry time.
		if (_endDate == string.Empty) 
		{
			stDeliveryTag.SetActive (true);
			stDisTimeTag.SetActive (false);
		} 
		else 
		{
			stDeliveryTag.SetActive (false);
			stDisTimeTag.SetActive (true);

			// Reads a 14-character yyyyMMddHHmmss string and shows it as yyyy/MM/dd HH:mm:ss; a
			// shorter string makes Substring throw.
			szDisTime.text = _endDate.Substring (0, 4);
			szDisTime.text += "/";
			szDisTime.text += _endDate.Substring (4, 2);
			szDisTime.text += "/";
			szDisTime.text += _endDate.Substring (6, 2);
			szDisTime.text += " ";
			szDisTime.text += _endDate.Substring (8, 2);
			szDisTime.text += ":";
			szDisTime.text += _endDate.Substring (10, 2);
			szDisTime.text += ":";
			szDisTime.text += _endDate.Substring (12, 2);
		}

		// _count must be numeric; a value of 1 or less shows no count label.
		if (int.Parse (_count) > 1)
			iTemCount.text = "x" + _count;
		else
			iTemCount.text = string.Empty;

		RectTransform slotUiPos = gameObject.GetComponent<RectTransform>();
		slotUiPos.anchoredPosition = new Vector2((float)(_x*327), (float)(_y*-120));

		invenSC = _parent;
		stNot.SetActive( _isNot );

		iTemType = _type;
		iTemIndex = _idx;
		iTemID = _id;
		iTemSlotNo = _slotNo;
	}

	// 인벤의 아이템을 선택
	public void SelectItem()
	{
		// Sends the stored index, type, name and icon to the parent panel.
		invenSC.SelectRealItem( iTemIndex, iTemType, iTemName.text, iTemIcon.sprite );

		// 버튼 사운드 지정
		SoundManager.Instance.PlaySound( FxSoundType.fx_Button );

	}

	public void OnBtnDelivery() 
	{
		// Asks the parent panel for delivery info on this item's ID and slot.
		invenSC.OnAskDeliveryInfo (iTemID, iTemSlotNo);
	}
}
