/*
 * Holds one script line, identified by a script ID and number, with its text in twelve languages.
 * GetLangDesc returns the text for the DataManager's current language and defaults to Korean.
 */
using LitJson;


[System.Serializable]
public class Tbl_R_Script_Info
{
    #region Init
    public string Script_ID = "long";
    public string Script_No = "long";
    /// <summary>
    /// As with the other unsuffixed text fields, GetLangDesc never returns Script_Desc.
    /// </summary>
    public string Script_Desc = string.Empty;
    public string Script_Desc_EN = string.Empty;
    public string Script_Desc_KR = string.Empty;
    public string Script_Desc_VN = string.Empty;
    public string Script_Desc_JP = string.Empty;
    public string Script_Desc_CH1 = string.Empty;
    public string Script_Desc_CH2 = string.Empty;
    public string Script_Desc_ES = string.Empty;
    public string Script_Desc_FR = string.Empty;
    public string Script_Desc_RU = string.Empty;
    public string Script_Desc_TH = string.Empty;
    public string Script_Desc_DE = string.Empty;
    public string Script_Desc_PT = string.Empty;
    #endregion

    /// <summary>
    /// Walks the languages in a fixed order, re-reading DataManager.Instance.LanguageType at each
    /// step, and returns the first matching field as stored, so a blank translation comes back as
    /// "". The order in which the fields are declared has no effect on which one is chosen.
    /// </summary>
    public string GetLangDesc()
    {
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_EN)
            return Script_Desc_EN;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_VN)
            return Script_Desc_VN;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_JP)
            return Script_Desc_JP;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_CH1)
            return Script_Desc_CH1;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_CH2)
            return Script_Desc_CH2;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_ES)
            return Script_Desc_ES;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_FR)
            return Script_Desc_FR;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_RU)
            return Script_Desc_RU;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_TH)
            return Script_Desc_TH;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_DE)
            return Script_Desc_DE;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_PT)
            return Script_Desc_PT;

        // Korean is the fallback for MLT_KR and for any value the chain does not list.
        return Script_Desc_KR;
    }
}
