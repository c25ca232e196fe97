/*
 * Holds the coin and cash price for opening one numbered slot of a given building, as data only.
 */
using LitJson;

[System.Serializable]    
public class Tbl_R_Slot_Open_Price_Info
{
    #region Init
    public string Build_ID = "long";
    public int Slot_No = 0;
    public int Slot_Open_Coin_Price = 0;
    public int Slot_Open_Cash_Price = 0;
    #endregion
}
