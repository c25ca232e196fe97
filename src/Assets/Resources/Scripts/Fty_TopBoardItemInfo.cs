/// <summary>
/// One required material: id, type, needed count, owned count and cash price.
/// </summary>
public class Fty_TopBoardItemInfo
{
	public string Req_Material_ID;
	public int Req_Material_Type;
	public int Req_Material_Count;
	public int Has_InvenItem_Count;
	public int ItemBuyCash;
}
