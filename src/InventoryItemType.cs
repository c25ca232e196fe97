/// <summary>
/// SceneManager.AddInventoryItem stores the value as the warehouse Item_Type (0 etc, 1 crop, 2 ip, 3 mp)
/// and counts only values under 10 against the warehouse size.
/// </summary>
public enum InventoryItemType
{
	etc = 0,
	crop = 1,
	ip = 2,
	mp = 3,

	event_crop = 11,
	event_ip = 12,
	event_mp = 13
}
