/*
 * Holds one placed decoration as data only: its slot, item ID and state, an integer main and a
 * string sub map position, and install and destroy dates as strings.
 */
using LitJson;

[System.Serializable]
public class Tbl_User_Inven_Deco_Info
{
    #region Init
    public int Seq = 0;
    public int SlotNo = 0;
    public string Item_ID = string.Empty;
    public int State = 0;
    public int Main_Pos_Map_ID = 0;
    public string Sub_Pos_Map_ID = string.Empty;
    public string Install_Date = string.Empty;
    public string Destroy_Date = string.Empty;
    #endregion
}
