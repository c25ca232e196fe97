/*
 * Holds one sell-shop catalog row with no behavior: the item ID, price and experience as strings,
 * plus integer level, type, count bounds, count and probability.
 */
using LitJson;

[System.Serializable]
public class Tbl_R_Sell_Shop_Info
{
    #region Init
    public string Item_ID = "long";
    public string Item_Sell_Price = "long";
    public string Item_Sell_Exp = "long";
    public int Use_User_Lv = 0;
    public int Item_Type = 0;
    public int Item_Sell_Min_Count = 0;
    public int Item_Sell_Max_Count = 0;
    public int Item_Sell_Count = 0;
    public int Item_Probability = 0;
    #endregion
}
