/// <summary>
/// Compared with DataManager.LanguageType (1 KR, 2 EN, 4 JP, 5 CH1, 7 ES ...); US English has no number there.
/// </summary>
public enum LANGUAGE
{
	KOREAN = 1,
	ENGLISH = 2,
	JAPANESE = 4,
	CHINESE = 5,
	SPENISH = 7,
	ENGLISH_US = 13
}
