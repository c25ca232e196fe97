/*
 * Pairs an item ID with its icon; serializable so Unity can show it in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class ChargeItemInfo
{
	public string id;
	public Sprite icon;
}
