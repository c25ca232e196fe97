/*
 * Holds a time, a price and a description, all as strings, with no behavior.
 */
using LitJson;


[System.Serializable]
public class Tbl_R_TimeCoast_Info
{
    #region Init
    public string Time = "long";
    public string Price = "long";
    public string Description = string.Empty;
    #endregion
}
