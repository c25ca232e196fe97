/// <summary>
/// The numbers of DataManager.LanguageType (DeviceChecker.GetLanguageNo).
/// </summary>
public enum eMultiLanguageType
{
	MLT_KR = 1,
	MLT_EN,
	MLT_VN,
	MLT_JP,
	MLT_CH1,
	MLT_CH2,
	MLT_ES,
	MLT_FR,
	MLT_RU,
	MLT_TH,
	MLT_DE,
	MLT_PT
}
