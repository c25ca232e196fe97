/*
 * Holds the flag, active ID, URL and start date for each of three slots numbered 0 to 2. The URLs
 * have no initializer and stay null until set, while the dates default to "".
 */
using LitJson;


[System.Serializable]
public class Tbl_User_Advertisement_Info
{
    #region Init
    public int Flag_Slot0 = 0;
    public int ActiveID_Slot0 = 0;
    public string URL_Slot0;
    public int Flag_Slot1 = 0;
    public int ActiveID_Slot1 = 0;
    public string URL_Slot1;
    public int Flag_Slot2 = 0;
    public int ActiveID_Slot2 = 0;
    public string URL_Slot2;
    public string Slot0_Start_Date = string.Empty;
    public string Slot1_Start_Date = string.Empty;
    public string Slot2_Start_Date = string.Empty;
    #endregion
}
