/*
 * Holds delivery tracking for one slot of a user as data only: order and delivery codes, an
 * invoice code, a process date and point, duty fields and an integer status.
 */
using LitJson;


[System.Serializable]
public class Tbl_User_Delivery_Info
{
    #region Init
    public string User_ID;
    public int    Slot_No = 0;
    public string Oder_Code;
    public string Delivery_Code;
    public string Oder_Cor_Name;
    public string Invoice_Code;
    public string Process_Date;
    public string Process_Point;
    public string Duty_No;
    public int    Delivery_Status = 0;
    public string Duty_Person;
    #endregion
}
