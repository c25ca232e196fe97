/// <summary>
/// Factory item id with its appearance level and category number.
/// </summary>
public class FtyMakeItemInfo
{
	public string item_id;
	public int Apper_Lev;
	public int Category;
}
