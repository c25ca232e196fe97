/*
 * Holds one gift box item. Unlike the other inventory rows, its Seq and SlotNo are strings, and
 * its present start and end times are strings too.
 */
using LitJson;

[System.Serializable]
public class User_Inven_GiftBox_Info
{
    #region Init
    public string Seq = string.Empty;
    public string SlotNo = string.Empty;
    public string Item_ID = string.Empty;
    public int    Item_Type = 0;
    public int Item_Count = 0;
    public int Item_Use_Type = 0;
    public int Item_Use_Time = 0;
    public string Item_Present_StartTime = string.Empty;
    public string Item_Present_EndTime = string.Empty;
    #endregion
}
