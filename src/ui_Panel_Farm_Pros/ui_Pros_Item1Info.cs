/*
 * Serializable bundle of a level threshold, two GameObjects and four Text references, with no
 * logic.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ui_Pros_Item1Info
{
	public int minLevel;
	public GameObject True;
	public GameObject False;
	public Text name;
	public Text memo;
	public Text Bay2_Money;
	public Text Bay2_Exp;
}
