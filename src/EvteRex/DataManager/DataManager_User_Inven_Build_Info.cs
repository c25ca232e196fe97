/*
 * Holds one building in a user's inventory: its slot, build ID, main and sub map positions, type
 * and state, production state, ID and counts, and timing and process fields. Every string starts
 * as "" and every int as 0.
 */
using LitJson;

[System.Serializable]
public class Tbl_User_Inven_Build_Info
{
    #region Init
    public int Seq = 0;
    public int SlotNo = 0;
    public string Build_ID = string.Empty;
    public string Build_Main_Pos_Map_ID = string.Empty;
    public string Build_Sub_Pos_Map_ID = string.Empty;
    public int Build_Type = 0;
    public int Build_State = 0;
    public int Build_Produce_State = 0;
    public string Build_Produce_ID = string.Empty;
    public int Build_Produce_Count = 0;
    public int Build_Produce_Max_Count = 0;
    /// <summary>
    /// The start, mid and end dates are kept as strings, and nothing here parses them.
    /// </summary>
    public string Build_Start_Date = string.Empty;
    public string Build_Mid_Date = string.Empty;
    public string Build_End_Date = string.Empty;
    public string Build_Disaster_State = string.Empty;
    public string Build_Work_Time = string.Empty;
    public string Process_Step = string.Empty;
    public string Process_Date = string.Empty;
    #endregion
}
