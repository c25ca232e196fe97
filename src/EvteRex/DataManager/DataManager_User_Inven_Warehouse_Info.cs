/*
 * Holds one warehouse slot: a string slot number, user and item IDs, and integer type, count, item
 * state and warehouse state.
 */
using LitJson;

[System.Serializable]
public class Tbl_User_Inven_Warehouse_Info
{
    #region Init
    public string SlotNo = string.Empty;
    public string User_ID = string.Empty;
    public string Item_ID = string.Empty;
    public int    Item_Type = 0;
    public int Item_Count = 0;
    public int Item_State = 0;
    public int WareHouse_State = 0;
    #endregion
}
