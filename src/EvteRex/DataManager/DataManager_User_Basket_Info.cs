/*
 * Holds one line of a user's basket as data only: store, product and option identifiers, a name,
 * an image index or URL, count, price, delivery type and cost, and an IsCheck int.
 */
using LitJson;

[System.Serializable]
public class Tbl_User_Basket_Info
{
    #region Init
    public int    Seq = 0;
    public int    SlotNo = 0;
    public string User_ID;
    public string Product_Name;
    public string Store_Code;
    public string Mproduct_Code;
    public string Product_Code;
    public string Option_Text;
    public int    Product_ImageIndex = 0;
    public int    Product_Count = 0;
    public int    Product_Price = 0;
    public int    Delivery_Type = 0;
    public int    Delivery_Cost = 0;
    public int    IsCheck = 0;
    public string Image_URL;
    #endregion
}
