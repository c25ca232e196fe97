/*
 * Holds the level, slot count, and coin and cash prices for opening warehouse slots, as data only.
 */
using LitJson;

[System.Serializable]
public class Tbl_R_WH_Open_Price_Info
{
    #region Init
    public int WH_Open_Level = 0;
    public int WH_Open_Slot_Count = 0;
    public int WH_Open_Coin_Price = 0;
    public int WH_Open_Cash_Price = 0;
    #endregion
}
