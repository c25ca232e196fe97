/*
 * Holds one production slot of a user: building and map IDs, the type and ID of the item being
 * produced, start and end dates as strings, and integer production and disaster states.
 */
using LitJson;

[System.Serializable]
public class Tbl_User_Produce_Info 
{
    #region Init
    public string UserID = "long";
    public int SlotNo = 0;
    public string Build_ID = "long";
    public string Build_Main_Map_ID = "long";
    public string Build_Sub_Map_ID = "long";
    public int Produce_Item_Type = 0;
    public string Produce_Item_ID = "long";
    public string Produce_Item_Start_Date = string.Empty;
    public string Produce_Item_End_Date = string.Empty;
    public int Produce_State = 0;
    public int Produce_Disaster_State = 0;
    #endregion
}
