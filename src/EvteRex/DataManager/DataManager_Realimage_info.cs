/*
 * Holds a sequence number, an item index and an image value, all as strings.
 */
using LitJson;

[System.Serializable]
public class Tbl_Realimage_info
{
    #region Init
    public string Seq = string.Empty;
    public string Item_Indx = string.Empty;
    public string Image = string.Empty;
    #endregion
}
