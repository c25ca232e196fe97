/*
 * Holds one sub-product row: names in twelve languages, up to three option group codes each paired
 * with an option value, and a price, status and count. GetName returns the name for DataManager's
 * current language.
 */
using LitJson;

[System.Serializable]
public class Tbl_Sproduct_Info
{
    #region Init
    /// <summary>
    /// These fields have no initializers, so any string that is never assigned is null rather than
    /// "", and a caller of GetName may receive null.
    /// </summary>
    public string Sproduct_Code;
    public string Sproduct_Att_Code;
    public string Sproduct_Name_KR;
    public string Sproduct_Name_EN;
    public string Sproduct_Name_VN;
    public string Sproduct_Name_JP;
    public string Sproduct_Name_CH1;
    public string Sproduct_Name_CH2;
    public string Sproduct_Name_ES;
    public string Sproduct_Name_FR;
    public string Sproduct_Name_RU;
    public string Sproduct_Name_TH;
    public string Sproduct_Name_DE;
    public string Sproduct_Name_PT;
	/// <summary>
	/// Option_Group_CodeN pairs with Sproduct_OptionN, for N from 1 to 3.
	/// </summary>
	public string Option_Group_Code1;
	public int Sproduct_Option1;
    public string Option_Group_Code2;
	public int Sproduct_Option2;
    public string Option_Group_Code3;
	public int Sproduct_Option3;
	public int Sproduct_Price;
	public int Sproduct_Status;
    public int Sproduct_Count;
	#endregion

    /// <summary>
    /// Switches on DataManager.Instance.LanguageType, read once per call, and has an explicit case
    /// for MLT_KR.
    /// </summary>
    public string GetName()
    {
        switch (DataManager.Instance.LanguageType)
        {
            case (int)eMultiLanguageType.MLT_KR :
                return Sproduct_Name_KR;
            case (int)eMultiLanguageType.MLT_EN:
                return Sproduct_Name_EN;
            case (int)eMultiLanguageType.MLT_VN:
                return Sproduct_Name_VN;
            case (int)eMultiLanguageType.MLT_JP:
                return Sproduct_Name_JP;
            case (int)eMultiLanguageType.MLT_CH1:
                return Sproduct_Name_CH1;
            case (int)eMultiLanguageType.MLT_CH2:
                return Sproduct_Name_CH2;
            case (int)eMultiLanguageType.MLT_ES:
                return Sproduct_Name_ES;
            case (int)eMultiLanguageType.MLT_FR:
                return Sproduct_Name_FR;
            case (int)eMultiLanguageType.MLT_RU:
                return Sproduct_Name_RU;
            case (int)eMultiLanguageType.MLT_TH:
                return Sproduct_Name_TH;
            case (int)eMultiLanguageType.MLT_DE:
                return Sproduct_Name_DE;
            case (int)eMultiLanguageType.MLT_PT:
                return Sproduct_Name_PT;
            // Any value outside the listed enum members also returns the Korean name.
            default:
                return Sproduct_Name_KR;
        }
    }
}
