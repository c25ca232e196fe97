/*
 * Switches between two item lists; Init opens the second list and sends it Init.
 */
using UnityEngine;

public class ui_Pros_Dealer : MonoBehaviour
{
	public			GameObject		Item1;
	public			GameObject		Item2;

	public					ui_Pros_Item1Info[]			list1;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void Init()
	{
		SelectItem2List();
	}

	public void SelectItem1List()
	{
		Item1.SetActive(true);
		Item2.SetActive(false);
	}

	public void SelectItem2List()
	{
		Item1.SetActive(false);
		Item2.SetActive(true);
		Item2.SendMessage("Init");
	}

	public void ResetItem(int i)
	{
		if( i >= 0 && i < list1.Length)
		{
			// The level must be strictly greater than minLevel, so an equal level leaves the entry
			// unchanged. Texts are filled only for entries with minLevel 0, from a new
			// DealerProsBuyItemInfo.
			if( GameManager.Instance().user.lev > list1[i].minLevel )
			{
				list1[i].True.SetActive(true);
				list1[i].False.SetActive(false);
				
				DealerProsBuyItemInfo pData = new DealerProsBuyItemInfo();
				
				if( list1[i].minLevel == 0 )
				{
					list1[i].name.text = pData.name;
					list1[i].memo.text = pData.memo;
					list1[i].Bay2_Money.text = pData.money.ToString();
					list1[i].Bay2_Exp.text = pData.exp.ToString();
				}
			}
		}
	}
}
