/// <summary>
/// Pairs an id string with an unsigned 16-bit count.
/// </summary>
public class LevelUpUnlocks
{
	public string id;
	public ushort count;

	public LevelUpUnlocks(string id, ushort count)
	{
		this.id = id;
		this.count = count;
	}
}
