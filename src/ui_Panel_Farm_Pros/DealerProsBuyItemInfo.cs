/// <summary>
/// Holds one entry's name, memo, money and exp as plain public fields.
/// </summary>
public class DealerProsBuyItemInfo
{
	public string name;
	public string memo;
	public int money;
	public int exp;
}
