/*
 * Holds a user's progress on one trigger: a count, a maximum and a state for each of three
 * targets, plus an overall state.
 */
using LitJson;

[System.Serializable]
public class Tbl_User_Trigger_Info
{
    #region Init
    public string User_ID = string.Empty;
    public string Trigger_ID = string.Empty;
    public int Trigger_Group = 0;
    public int Slot_No = 0;

    /// <summary>
    /// Each of the three targets has its own count, maximum and state. Nothing here compares the
    /// count to the maximum or sets the states.
    /// </summary>
    public int Target1_Count = 0;
    public int Target1_Maxcount = 0;
    public int Target1_State = 0;

    public int Target2_Count = 0;
    public int Target2_Maxcount = 0;
    public int Target2_State = 0;

    public int Target3_Count = 0;
    public int Target3_Maxcount = 0;
    public int Target3_State = 0;

    public int Trigger_All_State = 0;
    #endregion
}
