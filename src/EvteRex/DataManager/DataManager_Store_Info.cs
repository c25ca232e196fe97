/*
 * Holds one store row. It has a code, a name and a short text in twelve languages, main and sub
 * categories, a status, integer image fields and one integer license field per language. GetName
 * and GetSimpleText each switch on DataManager's current language and default to Korean. Neither
 * getter reads the license fields.
 */
using LitJson;

[System.Serializable]
public class Tbl_Store_Info
{
    #region Init
    /// <summary>
    /// No field here has an initializer. Unassigned strings are therefore null and unassigned ints
    /// are 0, so a getter can return null for a language whose text was never set.
    /// </summary>
    public string Store_Code;
    public string Store_Name_KR;
    public string Store_Name_EN;
    public string Store_Name_VN;
    public string Store_Name_JP;
    public string Store_Name_CH1;
    public string Store_Name_CH2;
    public string Store_Name_ES;
    public string Store_Name_FR;
    public string Store_Name_RU;
    public string Store_Name_TH;
    public string Store_Name_DE;
    public string Store_Name_PT;

    public int Store_Main_Category;
    public int Store_Sub_Category;
    public string Store_Simple_Text_KR;
    public string Store_Simple_Text_EN;
    public string Store_Simple_Text_VN;
    public string Store_Simple_Text_JP;
    public string Store_Simple_Text_CH1;
    public string Store_Simple_Text_CH2;
    public string Store_Simple_Text_ES;
    public string Store_Simple_Text_FR;
    public string Store_Simple_Text_RU;
    public string Store_Simple_Text_TH;
    public string Store_Simple_Text_DE;
    public string Store_Simple_Text_PT;

    /// <summary>
    /// The thumbnail and the four image fields are ints, not strings.
    /// </summary>
    public int Store_Status;
    public int Store_Thum_Image;
    public int Store_Image1;
    public int Store_Image2;
    public int Store_Image3;
    public int Store_Image4;

    /// <summary>
    /// There is one integer per language, parallel to the name and text suffixes, and nothing in
    /// this class selects among them.
    /// </summary>
    public int Store_License_KR;
    public int Store_License_EN;
    public int Store_License_VN;
    public int Store_License_JP;
    public int Store_License_CH1;
    public int Store_License_CH2;
    public int Store_License_ES;
    public int Store_License_FR;
    public int Store_License_RU;
    public int Store_License_TH;
    public int Store_License_DE;
    public int Store_License_PT;
    #endregion
    /// <summary>
    /// Reads LanguageType once and returns the name field with the matching suffix; MLT_KR has its
    /// own case.
    /// </summary>
    public string GetName()
    {
        switch (DataManager.Instance.LanguageType)
        {
            case (int)eMultiLanguageType.MLT_KR:
                return Store_Name_KR;
            case (int)eMultiLanguageType.MLT_EN:
                return Store_Name_EN;
            case (int)eMultiLanguageType.MLT_VN:
                return Store_Name_VN;
            case (int)eMultiLanguageType.MLT_JP:
                return Store_Name_JP;
            case (int)eMultiLanguageType.MLT_CH1:
                return Store_Name_CH1;
            case (int)eMultiLanguageType.MLT_CH2:
                return Store_Name_CH2;
            case (int)eMultiLanguageType.MLT_ES:
                return Store_Name_ES;
            case (int)eMultiLanguageType.MLT_FR:
                return Store_Name_FR;
            case (int)eMultiLanguageType.MLT_RU:
                return Store_Name_RU;
            case (int)eMultiLanguageType.MLT_TH:
                return Store_Name_TH;
            case (int)eMultiLanguageType.MLT_DE:
                return Store_Name_DE;
            case (int)eMultiLanguageType.MLT_PT:
                return Store_Name_PT;
            // Values that are not in the list fall back to Korean.
            default:
                return Store_Name_KR;
        }
    }
    /// <summary>
    /// Mirrors GetName case for case over the Simple_Text fields. A language added to one switch
    /// also needs adding to the other.
    /// </summary>
    public string GetSimpleText()
    {
        switch (DataManager.Instance.LanguageType)
        {
            case (int)eMultiLanguageType.MLT_KR:
                return Store_Simple_Text_KR;
            case (int)eMultiLanguageType.MLT_EN:
                return Store_Simple_Text_EN;
            case (int)eMultiLanguageType.MLT_VN:
                return Store_Simple_Text_VN;
            case (int)eMultiLanguageType.MLT_JP:
                return Store_Simple_Text_JP;
            case (int)eMultiLanguageType.MLT_CH1:
                return Store_Simple_Text_CH1;
            case (int)eMultiLanguageType.MLT_CH2:
                return Store_Simple_Text_CH2;
            case (int)eMultiLanguageType.MLT_ES:
                return Store_Simple_Text_ES;
            case (int)eMultiLanguageType.MLT_FR:
                return Store_Simple_Text_FR;
            case (int)eMultiLanguageType.MLT_RU:
                return Store_Simple_Text_RU;
            case (int)eMultiLanguageType.MLT_TH:
                return Store_Simple_Text_TH;
            case (int)eMultiLanguageType.MLT_DE:
                return Store_Simple_Text_DE;
            case (int)eMultiLanguageType.MLT_PT:
                return Store_Simple_Text_PT;
            // Uses the same Korean fallback as GetName.
            default:
                return Store_Simple_Text_KR;
        }
    }
}
