/*
 * Holds one row of a rate table with three reward entries, each an item ID, a rate and a minimum
 * and maximum count. It has no behavior, and its string IDs default to the literal text "long"
 * rather than to an empty string.
 */
using LitJson;

[System.Serializable]
public class Tbl_R_Rate_Info
{
    #region Init
    public string Rate_ID = "long";
    public string Reward_Item_ID_No1 = "long";
    public int Reward_Item_Rate_No1 = 0;
    public int Reward_Item_Min_Cnt_No1 = 0;
    public int Reward_Item_Max_Cnt_No1 = 0;
    public string Reward_Item_ID_No2 = "long";
    public int Reward_Item_Rate_No2 = 0;
    public int Reward_Item_Min_Cnt_No2 = 0;
    public int Reward_Item_Max_Cnt_No2 = 0;
    public string Reward_Item_ID_No3 = "long";
    public int Reward_Item_Rate_No3 = 0;
    public int Reward_Item_Min_Cnt_No3 = 0;
    public int Reward_Item_Max_Cnt_No3 = 0;
    #endregion
}
