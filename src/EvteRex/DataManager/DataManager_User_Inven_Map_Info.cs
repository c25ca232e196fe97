/*
 * Holds one map slot of a user as data only: the map ID, an integer state and an open date.
 */
using LitJson;

[System.Serializable]
public class Tbl_User_Inven_Map_Info
{
    #region Init
    public int SlotNo = 0;
    public string User_ID = "long";
    public string Map_ID = "long";
    public int Map_State = 0;
    public string Map_OpenDate = string.Empty;
    #endregion
}
