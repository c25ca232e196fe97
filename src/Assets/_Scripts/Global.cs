public static class Global
{
	// DataManager.LanguageType (Korean, 1, is the default)
	public enum LANGUAGE_TYPE
	{
		EN = 2,
		VI,
		JA,
		CH1,
		CH2,
	}

	// MAPLayer "Type"
	public enum ELEMENT_TYPE
	{
		IMAGE,
		TEXT,
	}

	// MAPLayer "AlignX"
	public enum ALIGN_X
	{
		LEFT,
		CENTER,
		RIGHT,
	}

	// MAPLayer "AlignY"
	public enum ALIGN_Y
	{
		TOP,
		CENTER,
		BOTTOM,
	}
}
