/*
 * A switch object with its material slot array, serializable for Inspector setup.
 */
using UnityEngine;

[System.Serializable]
public class Fty_TopBoardInfo
{
	public GameObject Switch;
	public Fty_TopBoardItem[] Item;
}
