/// <summary>
/// Compared with DataManager.LanguageType (1 KR, 2 EN, 3 VN, 4 JP, 5 CH1, 6 CH2, 7 ES, 8 FR, 9 RU, 10 TH, 11 DE, 12 PT);
/// Indonesian has no number there.
/// </summary>
public enum GameLanguageType
{
	ENUM_LANGUAGE__KR = 1,
	ENUM_LANGUAGE__JP = 4,
	ENUM_LANGUAGE__TH = 10,
	ENUM_LANGUAGE__ID = 13
}
