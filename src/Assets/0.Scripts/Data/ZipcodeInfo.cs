/// <summary>
/// Pairs a zipcode string with its address text, both public fields.
/// </summary>
public class ZipcodeInfo
{
	public string zipcode;
	public string address;
}
