/// <summary>
/// Free or paid call; Free is zero and the default.
/// </summary>
public enum CallWonkimanType
{
	Free,
	Pay
}
