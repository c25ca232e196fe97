/// <summary>
/// Language numbers: KR is 1 and each later name counts up one.
/// </summary>
public static class Config
{
	// DataManager.LanguageType (DeviceChecker.GetLanguageNo)
	public enum Language
	{
		KR = 1,
		EN,
		VN,
		JP,
		CH1,
		CH2,
		ES,
		FR,
		RU,
		TH,
		DE,
		PT,
	}
}
