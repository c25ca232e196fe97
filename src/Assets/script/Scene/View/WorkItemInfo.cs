/// <summary>
/// A plain pair of an item id and a count, with no checks on either.
/// </summary>
public class WorkItemInfo
{
	public string id;
	public int count;
}
