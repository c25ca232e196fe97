/*
 * Drives one inventory grid cell, filled either as a normal item by SetSlotItem or as a gift by
 * SetGiftItem. The fill method sets isGift and which tags and buttons show, and it stores the IDs
 * that the click handlers later pass to the parent inventory panel. The cell's position and flat
 * index come from its grid column and row.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ui_inven_item : MonoBehaviour
{
	public Image	iTemIcon;
	public Text		iTemName;
	public Text		iTemCount;

	public GameObject	stNot;
	public GameObject	stBtnDelete;
	public GameObject	stDisTimeTag;
	public Text		szDisTime;

	private string	iTemID = string.Empty;
	/// <summary>
	/// Set only by SetSlotItem and passed on when a normal item is deleted.
	/// </summary>
	private string	iTemSeq = string.Empty;
	private ui_allpanel_inventory invenSC;

	/// <summary>
	/// Chooses the normal or gift path in SelectItem and DeleteItem.
	/// </summary>
	private bool isGift;
	private int GiftUse;
	private int GiftIdx;
	/// <summary>
	/// Row-major index over 3 columns; for example, column 2 in row 1 gives 5.
	/// </summary>
	private int	idx;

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
	/// <param name="_cnt"></param>
	/// <param name="_x"></param>
	/// <param name="_y"></param>
	public void SetSlotItem( string seq, string _item_id, Sprite _icon, string _name, int _cnt, int _x, int _y, ui_allpanel_inventory _parent, bool isNot )
	{
		RectTransform slotUiPos = gameObject.GetComponent<RectTransform>();
		iTemSeq = seq;
		iTemID = _item_id;
		// Cells are 327 wide and 120 tall, with rows going down; column 1 in row 2 sits at (327,
		// -240).
		slotUiPos.anchoredPosition = new Vector2((float)(_x*327), (float)(_y*-120));
		iTemIcon.sprite = _icon;
		iTemName.text = _name;
		// The count label shows only for stacks above 1, e.g. "x3".
		if( _cnt > 1 )
			iTemCount.text = "x" + _cnt.ToString();
		else
			iTemCount.text = string.Empty;

		invenSC = _parent;
		idx = _x + _y*3;

		// stNot marks a blocked slot that ignores selection and deletion.
		if( isNot) {
			if( stNot != null )
				stNot.SetActive( true );
		}
		else {
			if( stNot != null )
				stNot.SetActive( false );
		}

		// Normal items show the delete button and hide the expiry tag.
		isGift = false;
		stBtnDelete.SetActive (true);
		stDisTimeTag.SetActive (false);
	}

	/// <summary>
	/// The idx parameter becomes GiftIdx, while the field idx is still derived from the grid
	/// position.
	/// </summary>
	public void SetGiftItem( int idx, string _item_id, Sprite _icon, string _name, int _cnt, int _x, int _y, string _distime, ui_allpanel_inventory _parent, int nUseType )
	{
		RectTransform slotUiPos = gameObject.GetComponent<RectTransform>();
		GiftIdx = idx;
		iTemID = _item_id;
		slotUiPos.anchoredPosition = new Vector2((float)(_x*327), (float)(_y*-120));
		iTemIcon.sprite = _icon;
		iTemName.text = _name;
		if( _cnt > 1 )
			iTemCount.text = "x" + _cnt.ToString();
		else
			iTemCount.text = string.Empty;

		invenSC = _parent;
		idx = _x + _y*3;

		if( stNot != null )
			stNot.SetActive( false );
	
		isGift = true;
		GiftUse = nUseType;

		stBtnDelete.SetActive (false);
		stDisTimeTag.SetActive (true);

		szDisTime.text = _distime;
	}

	// 인벤의 아이템을 선택
	public void SelectItem()
	{
		// Clicks on a blocked normal slot do nothing and play no sound.
		if( !isGift ) {
			if( stNot == null || !stNot.activeSelf )
			{
				if( invenSC != null )
					invenSC.SelectItem( iTemID );

				// 버튼 사운드 지정
				SoundManager.Instance.PlaySound( FxSoundType.fx_Button );
			}
		}
		else {
			invenSC.SelectGiftItem(GiftIdx, GiftUse);

			// 버튼 사운드 지정
			SoundManager.Instance.PlaySound( FxSoundType.fx_Button );
		}
	}

	// 인벤의 아이템을 삭제
	public void DeleteItem()
	{
		if( !isGift ) {
			if( stNot == null || !stNot.activeSelf )
			{
				if( invenSC != null )
					invenSC.DeleteItem( iTemID, idx, iTemSeq, iTemName.text + iTemCount.text);
			}
		}
		else {
		}
	}

	/// <summary>
	/// Asks the parent panel for the tooltip of this item's ID.
	/// </summary>
	public void BtnToolTip()
	{
		if (invenSC != null) {
			invenSC.test_open_tooltip (iTemID);
		}
	}
}
