/*
 * Holds one advertising slot for a user: the slot number, state and ID, start and end dates as
 * strings, and three MiniPros values that default to -1.
 */
using LitJson;

[System.Serializable]
public class Tbl_User_Adv_Info
{
    #region Init
    public string User_ID = "long";
    public int    SlotNo = 0; 
    public int    Adv_State = 0;
    public string Adv_ID = "long";
    public string Build_Start_Date = string.Empty;
    public string Build_End_Date = string.Empty;
    public int    MiniPros1 =-1;
    public int    MiniPros2 =-1;
    public int    MiniPros3 =-1;
    #endregion
}
