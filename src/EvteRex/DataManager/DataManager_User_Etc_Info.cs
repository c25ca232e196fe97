/*
 * Holds four integer counters for a user, all starting at 0.
 */
using LitJson;


[System.Serializable]
public class Tbl_User_Etc_Info
{
    #region Init
    public int Adv_Count = 0; 
    public int Adv_Ready = 0;
    public int CurrentTransport = 0;
    public int RemainUploadPoint = 0;
    #endregion
}
