/*
 * Holds a user's delivery addresses as data only: a base entry, a most recent entry and three
 * listed entries. Each entry has a recipient, a number, an address type, a country, a postcode and
 * the address text.
 */
using LitJson;


[System.Serializable]
public class Tbl_User_Address_Info
{
    #region Init
    public string User_ID;
    public string Base_Recipient;
    public string Base_No;
    public int Base_Add_Type;
    /// <summary>
    /// Every country field starts at -1 rather than 0, so an entry whose country was never set can
    /// be told apart from one set to 0.
    /// </summary>
    public int Base_Country = -1; 
    public string Base_Postcode;
    public string Base_Address;
    public string Lately_Recipient;
    public string Lately_No;
    public int Lately_Add_Type;
    public int Lately_Country = -1;
    public string Lately_Postcode;
    public string Lately_Address;
    public string List1_Recipient;
    public string List1_No;
    public int List1_Add_Type;
    public int List1_Country = -1;
    public string List1_Postcode;
    public string List1_Address;
    public string List2_Recipient;
    public string List2_No;
    public int List2_Add_Type;
    public int List2_Country = -1;
    public string List2_Postcode;
    public string List2_Address;
    public string List3_Recipient;
    public string List3_No;
    public int List3_Add_Type;
    public int List3_Country = -1;
    public string List3_Postcode;
    public string List3_Address;
    #endregion
}
