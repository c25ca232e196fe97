/*
 * Holds one trigger row: up to three targets, each with a type and a value, a group number, and a
 * comment in twelve languages. GetLangComment returns the comment for DataManager's current
 * language and falls back to Korean.
 */
using LitJson;

[System.Serializable]
public class Tbl_R_Trigger_Info
{
    #region Init
    public string Trigger_ID = string.Empty;
    /// <summary>
    /// Targets 1 to 3 pair by number with Trigger_Type1..3 and Trigger_Value1..3 below. An unused
    /// target keeps "" and zeros.
    /// </summary>
    public string Trigger_Target1 = string.Empty;
    public string Trigger_Target2 = string.Empty;
    public string Trigger_Target3 = string.Empty;
    public string Trigger_Comment_KR = string.Empty;
    public string Trigger_Comment_EN = string.Empty;
    public string Trigger_Comment_VN = string.Empty;
    public string Trigger_Comment_JP = string.Empty;
    public string Trigger_Comment_CH1 = string.Empty;
    public string Trigger_Comment_CH2 = string.Empty;
    public string Trigger_Comment_ES = string.Empty;
    public string Trigger_Comment_FR = string.Empty;
    public string Trigger_Comment_RU = string.Empty;
    public string Trigger_Comment_TH = string.Empty;
    public string Trigger_Comment_DE = string.Empty;
    public string Trigger_Comment_PT = string.Empty;
    public int Trigger_Group = 0;
    public int Trigger_Type1 = 0;
    public int Trigger_Value1 = 0;
    public int Trigger_Type2 = 0;
    public int Trigger_Value2 = 0;
    public int Trigger_Type3 = 0;
    public int Trigger_Value3 = 0;
    #endregion

    /// <summary>
    /// Compares DataManager.Instance.LanguageType with each language in the listed order, reading
    /// it again at each step. It returns the first matching comment field exactly as stored, so an
    /// empty translation gives "".
    /// </summary>
    public string GetLangComment()
    {
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_EN)
            return Trigger_Comment_EN;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_VN)
            return Trigger_Comment_VN;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_JP)
            return Trigger_Comment_JP;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_CH1)
            return Trigger_Comment_CH1;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_CH2)
            return Trigger_Comment_CH2;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_ES)
            return Trigger_Comment_ES;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_FR)
            return Trigger_Comment_FR;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_RU)
            return Trigger_Comment_RU;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_TH)
            return Trigger_Comment_TH;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_DE)
            return Trigger_Comment_DE;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_PT)
            return Trigger_Comment_PT;

        // MLT_KR and any value not tested above end here.
        return Trigger_Comment_KR;
    }
}
