/// <summary>
/// Holds two public strings, one for a result item and one for its raw items.
/// </summary>
public class ProducingItem
{
	public string result_Item_info;
	public string raw_Items_info;
}
