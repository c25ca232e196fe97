/*
	올스타인벤 프로스 상세 정보 슬롯
*/
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class AllInven_Count
{
	public Text szNowCount;
	public Text szMaxCount;
	public GameObject stGiftCount;
	public Text szGiftCount;

	[HideInInspector]
	public int MaxCount = 0;
	[HideInInspector]
	public int NowCount = 0;
	[HideInInspector]
	public int GiftCount = 0;
	[HideInInspector]
	public int LevCount = 0;
}

[System.Serializable]
public class AllInven_Left
{
	public Text SelectItemName;			// 슬롯 선택시 프로스 이름
	public Image SelectItemImage;		// 슬롯 선택시 프로스 이미지
	public GameObject Switch_Sell;		// 슬롯 선택해서 파는 것을 누를 시 활성화 시키는 UI그룹
	public Text SelectItemCoin;			// 선택창에 나오는 스타 갯수( 판매시 )
	public Text SelectItemCount;		// 가지고 있는 수량
	public GameObject Switch_Gift;		// 선물 UI 그룹
	public Text SelectGiftTime;			// 선물하기 유효 시간
	public GameObject Switch_Use;		// 사용 UI 그룹
	public Text SelectUseTime;			// 사용 유효 시간
	public GameObject Switch_Build;		// 건축 UI 그룹
	public Text SelectBuildTime;		// 건축 유효 시간
	public GameObject Switch_Recipe;	// 조합 UI 그룹
	public Text SelectRecipeTime;		// 조합 유효 시간
	public GameObject Switch_Real;		// 실제 아이템 UI 그룹
	public Text SelectRealPrice;		// 실제 아이템 가격

	[HideInInspector]
	public int OneCoin = 0;
	[HideInInspector]
	public int MaxCount = 0;
	[HideInInspector]
	public int NowCount = 0;
	[HideInInspector]
	public int GiftUseType = 0;
	[HideInInspector]
	public string item_id = string.Empty;
	[HideInInspector]
	public string gift_solt = string.Empty;
	[HideInInspector]
	public string real_solt = string.Empty;
	[HideInInspector]
	public string RealRecipe_End_Timer = string.Empty;
}

public class ui_allpanel_frosinven_item : MonoBehaviour {
	public Text szFrosName;			// 미니프로스 이름
	public Image imgFros;			// 미니프로스 이미지
	public Text szHasCount;			// 보유 수량
	public GameObject stDefault;	// 설정 된 Seting최근 보기 오브젝트
	public GameObject stUnSeting;	// 설정 된 Seting최근 보기 오브젝트
	public GameObject stProsMsg;	// 미니프로스 설명 창
	public Text szProsMsg;			// 미니프로스 설명 창의 텍스트

	public string miniP_id = string.Empty;			// 미니프로스 ID
	private ui_allpanel_frosinven parent;			// 올스타인벤의 부모스크립트
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	#region Button

	/// <summary>
	/// Must run before any button handler, since it sets the parent those handlers call into.
	/// </summary>
	public void SetSlotItem( string _charge_id , Sprite _icon , string _name , int _hasCount , bool isSet , int _index , ui_allpanel_frosinven _parent )
	{
		this.miniP_id = _charge_id;
		this.imgFros.sprite = _icon;
		this.szFrosName.text = _name;
		this.szHasCount.text = _hasCount.ToString();
		// Exactly one of stDefault and stUnSeting is active. stUnSeting shows when isSet is true.
		if( !isSet )
		{
			this.stDefault.SetActive( true );
			this.stUnSeting.SetActive( false );
		}
		else
		{
			this.stDefault.SetActive( false );
			this.stUnSeting.SetActive( true );
		}

		// Positions are laid out for a 1280x720 reference screen and scaled per axis. For example,
		// at 1920 wide the factor is 1.5, so slot index 2 lands at (2*260+280)*1.5 = 1200 px.
		float ScreenCenterX = Screen.width / 1280f;
		float ScreenCenterY = Screen.height / 720f;

		this.transform.position = new Vector3( _index * 260*ScreenCenterX + 280*ScreenCenterX , 490*ScreenCenterY , 0 );
		this.parent = _parent;

		this.stProsMsg.SetActive( false );
		Toggle tToggle = this.gameObject.GetComponent<Toggle>();
		if( tToggle != null )
		{
			// The slot must sit under a parent transform here, or this throws. Joining the
			// parent's ToggleGroup keeps only one slot selected at a time.
			ToggleGroup tGrp = this.gameObject.transform.parent.gameObject.GetComponent<ToggleGroup>();;
			if( tGrp != null )
			{
				tToggle.group = tGrp;
			}
		}
	}


	public void ReSetCount( int _count )
	{
		// Only the label changes. No count is stored on the slot.
		this.szHasCount.text = _count.ToString();
	}

	// 아이템 조합
	public void BtnArrange()
	{
		this.parent.SetArrange( this );
	}

	// 아이템 조합 해제
	public void BtnUnArrange()
	{	
		this.parent.UnSetArrange( this );
	}

	// 미니프로스 설명 버튼
	public void BtnProsMessage()
	{
		this.parent.SelectProsItem( this.miniP_id );
	}

	public void SelectPros( string _miniP_id )
	{
		// Clicking the same slot again closes its description, and every other slot hides its own,
		// so at most one is open.
		if( this.miniP_id == _miniP_id )
		{
			bool IsActive = !this.stProsMsg.activeSelf;
			this.stProsMsg.SetActive( IsActive );
		}
		else
		{
			this.stProsMsg.SetActive( false );
		}

		// Text is looked up only while shown, and the first matching ID wins. If no ID matches,
		// the previous text stays.
		if( this.stProsMsg.activeSelf )
		{
			for( int i = 0 ; i < DataManager.Instance.db_Tbl_Base_MiniPros_Info.Length ; i++ )
			{
				if( this.miniP_id == DataManager.Instance.db_Tbl_Base_MiniPros_Info[i].MiniPros_ID )
				{
					this.szProsMsg.text = DataManager.Instance.db_Tbl_Base_MiniPros_Info[i].GetLangDesc();
					break;
				}
			}
		}
	}



	#endregion
}

[System.Serializable]
public class User_Real_Warehouse_Info
{
	public string Seq = string.Empty;
	public string SlotNo = string.Empty;
	public string User_ID = string.Empty;
	public string Item_ID = string.Empty;
	public string Item_Type = string.Empty;
	public string Item_Count = string.Empty;
	public string Item_Hidden_Choice = string.Empty;
	public string Item_Address = string.Empty;
	public string Item_HP = string.Empty;
	public string Item_User_Name = string.Empty;
	public string Item_Delivery = string.Empty;

}
