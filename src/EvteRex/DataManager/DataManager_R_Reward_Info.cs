/*
 * Holds one reward row: the item and building IDs that form the condition, the reward item ID,
 * type, count and time, and the condition text in twelve languages. GetLangDesc picks the text for
 * the DataManager's current language and falls back to the Korean field.
 */
using LitJson;

[System.Serializable]
public class Tbl_R_Reward_Info
{
    #region Init
    public string Reward_Cond_Item_ID = "long";
    public string Reward_Cond_Build_ID = "long";
    public string Reward_Item_ID = "long";
    /// <summary>
    /// GetLangDesc never reads this unsuffixed field; it returns only the language-suffixed fields
    /// below.
    /// </summary>
    public string Reward_Cond_Desc = string.Empty;
    public string Reward_Cond_Desc_KR = string.Empty;
    public string Reward_Cond_Desc_EN = string.Empty;
    public string Reward_Cond_Desc_VN = string.Empty;
    public string Reward_Cond_Desc_JP = string.Empty;
    public string Reward_Cond_Desc_CH1 = string.Empty;
    public string Reward_Cond_Desc_CH2 = string.Empty;
    public string Reward_Cond_Desc_ES = string.Empty;
    public string Reward_Cond_Desc_FR = string.Empty;
    public string Reward_Cond_Desc_RU = string.Empty;
    public string Reward_Cond_Desc_TH = string.Empty;
    public string Reward_Cond_Desc_DE = string.Empty;
    public string Reward_Cond_Desc_PT = string.Empty;
    public int Reward_Item_Type = 0;
    public int Reward_Item_Count = 0;
    public int Reward_Item_Time = 0;
    #endregion

    /// <summary>
    /// Tests LanguageType against each language in the listed order and returns the first match.
    /// The singleton is read on every test, so the answer reflects the language at call time, and
    /// an empty translation comes back as "".
    /// </summary>
    public string GetLangDesc()
    {
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_EN)
            return Reward_Cond_Desc_EN;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_VN)
            return Reward_Cond_Desc_VN;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_JP)
            return Reward_Cond_Desc_JP;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_CH1)
            return Reward_Cond_Desc_CH1;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_CH2)
            return Reward_Cond_Desc_CH2;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_ES)
            return Reward_Cond_Desc_ES;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_FR)
            return Reward_Cond_Desc_FR;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_RU)
            return Reward_Cond_Desc_RU;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_TH)
            return Reward_Cond_Desc_TH;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_DE)
            return Reward_Cond_Desc_DE;
        if (DataManager.Instance.LanguageType == (int)eMultiLanguageType.MLT_PT)
            return Reward_Cond_Desc_PT;

        // Any language value not matched above, MLT_KR included, lands here.
        return Reward_Cond_Desc_KR;
    }
}
