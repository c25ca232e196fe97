/*
 * Holds one localized string, keyed by String_ID, with a translation field for each of twelve
 * languages. GetLangString returns the translation for the language currently set on DataManager
 * and uses the Korean field for any other value.
 */
using LitJson;



[System.Serializable]        
public class Tbl_R_String_Info
{
    #region Init
    public string String_ID = "long";
    public string String_KR = string.Empty;
    public string String_EN = string.Empty;
    public string String_VN = string.Empty;
    public string String_JP = string.Empty;
    public string String_CH1 = string.Empty;
    public string String_CH2 = string.Empty;
    public string String_ES = string.Empty;
    public string String_FR = string.Empty;
    public string String_RU = string.Empty;
    public string String_TH = string.Empty;
    public string String_DE = string.Empty;
    public string String_PT = string.Empty;

    #endregion

    /// <summary>
    /// Checks the languages one after another against DataManager.Instance.LanguageType, reading it
    /// fresh on each comparison, and returns the first matching field. The field is returned
    /// unchanged, so a translation stored as "" shows as blank rather than being replaced.
    /// </summary>
    public string GetLangString()
    {
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_EN)
            return String_EN;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_VN)
            return String_VN;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_JP)
            return String_JP;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_CH1)
            return String_CH1;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_CH2)
            return String_CH2;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_ES)
            return String_ES;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_FR)
            return String_FR;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_RU)
            return String_RU;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_TH)
            return String_TH;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_DE)
            return String_DE;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_PT)
            return String_PT;

        // This is the default for MLT_KR and for any language value that has no branch above.
        return String_KR;
    }
}
