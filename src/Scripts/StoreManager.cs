/*
 * Holds one store's data. OnRecieveStoreCode clears its tables, asks the server for the store,
 * fills the tables through DataManager and tells CityManager to open it. Later OnClickStore calls
 * reopen the store with the data already held, without a new request.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreManager : MonoBehaviour
{
    public Transform targetManager;

    private Tbl_Store_Info tblStoreInfo;
    private List<Tbl_Mproduct_Info> listTblMproductInfo;
    private List<Tbl_Sproduct_Info>[] listTblSproductInfo;
    private List<Tbl_Option_Code> listTblOptionCode;

    private bool isLoaded;

    public string buildingName;
    public BUILDING_TYPE buildingType;

    private int positionIndex;

	public SpriteRenderer buildingRenderer;

    public List<Tbl_Mproduct_Info> ListTblMproductInfo
    {
        get { return listTblMproductInfo; }
    }

    public List<Tbl_Sproduct_Info>[] ListTblSproductInfo
    {
        get { return listTblSproductInfo; }
    }

    public List<Tbl_Option_Code> ListTblOptionCode
    {
        get { return listTblOptionCode; }
    }

    void Awake()
    {
        targetManager = GameObject.Find("CityManager").transform;

        tblStoreInfo = new Tbl_Store_Info();
        listTblMproductInfo = new List<Tbl_Mproduct_Info>();
        // Starts with one slot; MessageFinish resizes the array to one list per main product.
        listTblSproductInfo = new List<Tbl_Sproduct_Info>[1];
        listTblOptionCode = new List<Tbl_Option_Code>();

        isLoaded = false;

        OnClearList();
    }

    void OnClearList()
    {
        listTblMproductInfo.Clear();

        for (int i = 0; i < listTblSproductInfo.Length; i++)
        {
            // Slots added by Array.Resize start as null, which is why this check is needed.
            if (listTblSproductInfo[i] != null)
            {
                listTblSproductInfo[i].Clear();
            }
        }

        listTblOptionCode.Clear();

        isLoaded = false;
    }

    public void OnRecieveStoreCode(string storeCode)
    {
        OnClearList();

        Dictionary<string, object> inData = new Dictionary<string, object>();
        // The request body is {"Store": storeCode}, and the reply comes back to MessageFinish.
        inData.Add("Store", storeCode);

        Network.Instance.requestServer(inData, MessageFinish);
    }

    void MessageFinish(Dictionary<string, object> jsonIn)
    {
        foreach (KeyValuePair<string, object> pair in jsonIn)
        {
            if (pair.Key.CompareTo("Store") == 0)
            {
                Dictionary<string, object> dictStore = (Dictionary<string, object>)pair.Value;

                DataManager.Instance.GetStoreInfo(dictStore, this.tblStoreInfo);
				DataManager.Instance.GetMproductInfo(dictStore, this.listTblMproductInfo);

                // Resize keeps existing lists and adds null slots, giving one sub-product slot per
                // main product before GetSproductInfo fills them.
                System.Array.Resize(ref listTblSproductInfo, listTblMproductInfo.Count);
                
                DataManager.Instance.GetSproductInfo(dictStore, this.listTblSproductInfo);
                DataManager.Instance.GetOptionCode(dictStore, this.listTblOptionCode);
            }
        }

        // Runs even when the reply has no Store entry; the store then opens with the emptied
        // lists.
        buildingName = tblStoreInfo.GetName();
        isLoaded = true;

        targetManager.SendMessage("OnOpenStore", this);
    }

    public void OnClickStore()
    {
		targetManager.SendMessage("OnOpenStore", this);
    }
}
