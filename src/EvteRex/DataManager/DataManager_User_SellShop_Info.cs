/*
 * Tbl_User_SellShop_Info holds one sell-shop slot of a user, with its refresh dates as strings.
 * Temp_User_SellShop groups a date, a level, a list of catalog rows and a parallel list of ints.
 */
using System.Collections.Generic;
using LitJson;

[System.Serializable]
public class Tbl_User_SellShop_Info
{
    #region Init
    public int SlotNo;
    public string User_ID;
    public string Item_ID;
    public int Item_Sell_Count;
    public int User_Lv;
    public int Slot_Status;
    public string Refresh_Start_Date;
    public string Refresh_End_Date;
    #endregion
}

/// <summary>
/// Both lists start empty, and nothing here keeps list and listIndex the same length.
/// </summary>
public class Temp_User_SellShop
{
    public string date;
    public int level;
    public List<Tbl_R_Sell_Shop_Info> list = new List<Tbl_R_Sell_Shop_Info>();
    public List<int> listIndex = new List<int>();
}
