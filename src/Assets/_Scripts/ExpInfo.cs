/// <summary>
/// One level row: lev with its experience span from min up to, but not including, max, as GetLevel
/// compares.
/// </summary>
public class ExpInfo
{
	public int lev;
	public int min;
	public int max;
}
