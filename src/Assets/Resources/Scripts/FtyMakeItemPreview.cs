/*
 * Serializable preview for one factory item: the UI Image, Text and Button references, plus its
 * id, set count, per-set coin, time and cash, total cash and fatigue.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class FtyMakeItemPreview
{
	public Image ItemImage;
	public Text ItemCoin;
	public Text ItemTimeSec;
	public Text ItemBuyCash;
	public Text ItemBuyFatigue;
	public Button ItemBtnCash;
	public Button ItemMakeBTN;

	public string item_id;
	public int CountSet;
	public int OneSetCoin;
	public int OneSetTimeSec;
	public int OneSetLakeCash;
	public int nTotalCash;
	public int Use_Fatigue;
}
