/// <summary>
/// The numbers of DeviceChecker.GetLanguageNo (DataManager.LanguageType).
/// </summary>
public enum LanguageType
{
	KOREAN = 1,
	JAPAN = 4,
	CHINESE = 5,
	JTAIWAN = 6
}
