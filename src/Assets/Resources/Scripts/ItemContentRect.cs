/*
 * Per-tab record holding a number, tab, last selected item id and scroll content.
 */
using UnityEngine;

public class ItemContentRect
{
	public int no;
	public int Tab;
	public string szLastSelectItemID;
	public RectTransform ContentRect;
}
