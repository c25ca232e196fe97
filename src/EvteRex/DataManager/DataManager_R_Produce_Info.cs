/*
 * Holds one row of a produce table with up to three item slots, each an item ID, a count and a
 * rate, plus a description and a comment in twelve languages. The two getters pick the text for
 * the language currently set on the DataManager singleton, and any unmatched language value falls
 * back to the Korean field. Every field has an initializer, so a field that is never assigned
 * reads as "" or 0 rather than null.
 */
using LitJson;



/// <summary>
/// All data sits in public fields, and the two methods only read them.
/// </summary>
[System.Serializable]
public class Tbl_R_Produce_Info
{
    #region Init
    public string Produce_ID = string.Empty;
    /// <summary>
    /// The three item slots are numbered 1 to 3, and each uses the same trio of ID, count and rate.
    /// A slot left unset keeps an empty ID and a zero count and rate.
    /// </summary>
    public string Produce_Item_ID1 = string.Empty;
    public int Produce_Count1 = 0;
    public int Produce_Rate1 = 0;
    public string Produce_Item_ID2 = string.Empty;
    public int Produce_Count2 = 0;
    public int Produce_Rate2 = 0;
    public string Produce_Item_ID3 = string.Empty;
    public int Produce_Count3 = 0;
    public int Produce_Rate3 = 0;
    public string Produce_Desc_KR = string.Empty;
    public string Produce_Desc_EN = string.Empty;
    public string Produce_Desc_VN = string.Empty;
    public string Produce_Desc_JP = string.Empty;
    public string Produce_Desc_CH1 = string.Empty;
    public string Produce_Desc_CH2 = string.Empty;
    public string Produce_Desc_ES = string.Empty;
    public string Produce_Desc_FR = string.Empty;
    public string Produce_Desc_RU = string.Empty;
    public string Produce_Desc_TH = string.Empty;
    public string Produce_Desc_DE = string.Empty;
    public string Produce_Desc_PT = string.Empty;
    public string Produce_Comment_KR = string.Empty;
    public string Produce_Comment_EN = string.Empty;
    public string Produce_Comment_VN = string.Empty;
    public string Produce_Comment_JP = string.Empty;
    public string Produce_Comment_CH1 = string.Empty;
    public string Produce_Comment_CH2 = string.Empty;
    public string Produce_Comment_ES = string.Empty;
    public string Produce_Comment_FR = string.Empty;
    public string Produce_Comment_RU = string.Empty;
    public string Produce_Comment_TH = string.Empty;
    public string Produce_Comment_DE = string.Empty;
    public string Produce_Comment_PT = string.Empty;
    #endregion

    /// <summary>
    /// Compares DataManager.Instance.LanguageType against each eMultiLanguageType value in turn and
    /// returns the first matching field. The singleton is read again on each test, so the result
    /// follows the language in force when the call is made. The chosen field is returned as stored,
    /// so an empty translation gives "" with no fallback to another language.
    /// </summary>
    public string GetLangDesc()
    {
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_EN)
            return Produce_Desc_EN;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_VN)
            return Produce_Desc_VN;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_JP)
            return Produce_Desc_JP;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_CH1)
            return Produce_Desc_CH1;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_CH2)
            return Produce_Desc_CH2;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_ES)
            return Produce_Desc_ES;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_FR)
            return Produce_Desc_FR;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_RU)
            return Produce_Desc_RU;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_TH)
            return Produce_Desc_TH;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_DE)
            return Produce_Desc_DE;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_PT)
            return Produce_Desc_PT;

        // Reached for MLT_KR, which has no test of its own, and for any other value not listed
        // above, so Korean is the default text.
        return Produce_Desc_KR;
    }

    /// <summary>
    /// Does the same selection as GetLangDesc but over the Comment fields. When a language is
    /// added, both chains need a branch, or one getter will fall back to Korean while the other
    /// does not.
    /// </summary>
    public string GetLangComment()
    {
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_EN)
            return Produce_Comment_EN;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_VN)
            return Produce_Comment_VN;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_JP)
            return Produce_Comment_JP;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_CH1)
            return Produce_Comment_CH1;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_CH2)
            return Produce_Comment_CH2;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_ES)
            return Produce_Comment_ES;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_FR)
            return Produce_Comment_FR;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_RU)
            return Produce_Comment_RU;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_TH)
            return Produce_Comment_TH;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_DE)
            return Produce_Comment_DE;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_PT)
            return Produce_Comment_PT;

        return Produce_Comment_KR;
    }
}
