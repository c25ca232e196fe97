using UnityEngine.UI;

/// <summary>
/// One material slot of a Fty_TopBoardInfo board (ui_allpanel_factory).
/// </summary>
[System.Serializable]
public class Fty_TopBoardItem
{
	public Text ItemName;
	public Image ItemImage;
	public Text ItemCount;
}
