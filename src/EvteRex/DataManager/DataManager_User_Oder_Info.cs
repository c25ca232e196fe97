/*
 * Holds one order for a user. It stores sender and recipient details, store and product codes, a
 * name and image, option text and up to three option strings, pricing and status, and codes for
 * delivery, invoice and payment method. Only the ints have initializers, so unset strings are
 * null.
 */
using LitJson;

[System.Serializable]
public class Tbl_User_Oder_Info
{
    #region Init
    public string User_ID;
    public int    Seq = 0;
    public int    Slot_No = 0;
    public string Sender_Name;
    public string Sender_No;
    public string Recipient_Name;
    public string Recipient_No;
    public string Recipient_Postcode;
    public string Recipient_Address;
    public string Delivery_Start_Date;
    public string Oder_Store_Code;
    public string Oder_Mproduct_Code;
    public string Oder_Sproduct_Code;
    public string Oder_Product_Name;
    public int    Oder_Product_Image = 0;
    public string Oder_Image_Url;
    public string Oder_Option_Text;
    public string Oder_Product_Option1;
    public string Oder_Product_Option2;
    public string Oder_Product_Option3;
    /// <summary>
    /// Price, count, total price and delivery charge are stored separately, and this class does not
    /// compute the total from the others.
    /// </summary>
    public int    Oder_Product_Price = 0;
    public int    Oder_Product_Count = 0; 
    public int    Oder_Product_Tprice = 0;
    public int    Delivery_Charge = 0;
    public int    Oder_Status = 0;
    public string Oder_Code;
    public string Delivery_Code;
    public string Oder_Cor_Name;
    public string Invoice_Code;
    public string Pay_Method;
    #endregion
}
