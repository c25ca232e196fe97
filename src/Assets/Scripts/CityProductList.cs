using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 도시 상품 목록 (UI/Panel_City/ProductUI/ProductSelect/ScrollRect/ScrollContents) : CityMain.OnOpenStore 가 연 점포의 상품을 한 줄씩 보여 준다
/// </summary>
public class CityProductList : MonoBehaviour
{
	public Text szStoreName;
	public GameObject itemPrefab;	// 상품 한 줄 (Text)

	public void OnRecieveStoreInfo( StoreManager store )
	{
		foreach ( Transform child in transform )
			Destroy( child.gameObject );

		szStoreName.text = store.buildingName;
		foreach ( Tbl_Mproduct_Info product in store.ListTblMproductInfo )
		{
			GameObject item = (GameObject)Instantiate( itemPrefab );
			item.name = product.Mproduct_Code;
			item.transform.SetParent( transform );
			item.GetComponent<Text>().text = product.GetName() + " " + product.Mproduct_Base_Price.ToString( "#,##0" );
		}
	}
}
