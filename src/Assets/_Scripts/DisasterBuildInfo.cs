/// <summary>
/// Links a building slot number to a disaster ID; DataManager keeps a list of these links.
/// </summary>
public class DisasterBuildInfo
{
	public int build_SlotNo;
	public string disaster_id;
}
