/*
 * Holds one trade market listing as data only: the registered item and its type, count, price and
 * state, the buyer, and the registration date.
 */
using LitJson;

[System.Serializable]
public class Tbl_User_Trade_Market_Info
{
    #region Init
    public int SlotNo;
    public string User_ID;
    public string Market_Reg_ItemID;
    public int Market_Item_Type;
    public int Market_Reg_Count;
    public int Market_Reg_Price;
    public int Market_Reg_State;
    public string Market_Buy_User;
    public string Market_Reg_Date;
    #endregion
}
