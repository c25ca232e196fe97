/// <summary>
/// DataManager.LanguageType numbers (an int, compared without a cast).
/// </summary>
public static class LanguageCode
{
	public const int KR = 1;
	public const int JP = 4;
}
