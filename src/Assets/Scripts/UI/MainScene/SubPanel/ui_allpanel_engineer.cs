/*
 * Serializable inspector holders for the engineer panel: a buildable entry with its image, UI
 * object, prefab and ID; a top board with its switch and item boards; and the target item's count,
 * time and cost texts, coin or cash icons and buy button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class engineer_Build {
	public Image imgBuild;
	
	public GameObject uiBuild;
	public GameObject PrefabObj;
	public string Build_ID = string.Empty;
}

[Serializable]
public class engineer_TopBoardInfo {
	public GameObject Switch;
	public TopItemBoard[] Item;
}

[Serializable]
public class engineer_TargetInfo {
	public Image ItemImage;
	
	public Text BuildCount;
	public Text BuildingTime;
	public Text BuildingMoney;
	public Image MoneyImage;
	public Sprite IconCoin;
	public Sprite IconCash;
	
	[HideInInspector]
	public string build_name;
	
	public GameObject BuyButton;
}
