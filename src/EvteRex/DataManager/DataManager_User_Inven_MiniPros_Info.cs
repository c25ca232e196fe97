/*
 * Holds a user's count of one MiniPros item, with its use start time and residual time both kept
 * as strings.
 */
using LitJson;

[System.Serializable]
public class Tbl_User_Inven_MiniPros_Info
{
    #region Init
    public int SlotNo = 0;
    public string User_ID = string.Empty;
    public string MiniPros_ID = string.Empty;
    public int MiniPros_Have_Count = 0;
    public string MiniPros_Use_Start_Time = string.Empty;
    public string MiniPros_Use_Residual_Time = string.Empty;
    #endregion
}
