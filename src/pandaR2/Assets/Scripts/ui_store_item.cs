/*
 * Runs the materials store panel, which is laid out like the decoration store but reads
 * db_Tbl_Base_Material_Info and lists only rows with MP_Buy_Able equal to 1. Buying takes two
 * steps. BuyItem records the material and quantity and opens a confirmation box that names
 * MB_Yes_BuyItem as its callback on this object. MB_Yes_BuyItem then works out the total again,
 * takes the coins and adds the items to the inventory. SelectID and SelectCount carry the choice
 * between the two steps.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class store_item_category
{
    public GameObject Switch;
    public RectTransform Content;

    public ui_store_item_item[] Item;
}

public class ui_store_item : MonoBehaviour {
    public RectTransform LeftScroll;
    public store_item_category[] Category;
    /// <summary>
    /// Quantity awaiting confirmation, set by BuyItem.
    /// </summary>
    int SelectCount;
    /// <summary>
    /// Material ID awaiting confirmation. While it is empty, no row matches and confirming does
    /// nothing.
    /// </summary>
    string SelectID = string.Empty;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void Init()
    {
        SelectList(0);

        // The left list is placed at a fixed offset with a fixed height of 360.
        LeftScroll.anchoredPosition = new Vector2(2.5f, 0.0f);
        LeftScroll.sizeDelta = new Vector2(0.0f, 360.0f);
    }

    public void SelectList(int idx)
    {
        for (int i = 0; i < Category.Length; i++)
        {
            if (idx == i)
            {
                Category[i].Switch.SetActive(true);
                Category[i].Content.anchoredPosition = new Vector2(0.0f, 0.0f);

                // Category 0 is 2654 units tall and category 1 is 420. Other indexes keep their
                // previous height.
                if (idx == 0)
                {
                    Category[i].Content.sizeDelta = new Vector2(0.0f, 2654.0f);
                }
                else if(idx == 1)
                {
                    Category[i].Content.sizeDelta = new Vector2(0.0f, 420.0f);
                }
                
                for (int j = 0; j < Category[i].Item.Length; j++)
                {
                    bool done = false;

                    for(int dbidx = 0 ; dbidx < DataManager.Instance.db_Tbl_Base_Material_Info.Length ; dbidx++)
                    {
                        // A material that exists but isn't flagged buyable gets the same
                        // placeholder as a missing one.
                        if(Category[i].Item[j].Deco_ID == DataManager.Instance.db_Tbl_Base_Material_Info[dbidx].MP_ID
                            && DataManager.Instance.db_Tbl_Base_Material_Info[dbidx].MP_Buy_Able == 1)
                        {
                            Tbl_Base_Material_Info db = DataManager.Instance.db_Tbl_Base_Material_Info[dbidx];

                            Category[i].Item[j].SetItemInfo(
                                db.GetLangName(),
                                db.GetLangDesc(),
                                db.MP_Buy_Coin);

                            if(DataManager.Instance.User_Info.Level < db.MP_Apper_Level)
                            {
                                Category[i].Item[j].SetApperLevelClose(db.MP_Apper_Level);
                            }

                            // Compares coins against the price of one unit; the row handles totals
                            // for larger quantities itself.
                            long myCoin = long.Parse(DataManager.Instance.User_Info.Coin);
                            long buyCoin = long.Parse(db.MP_Buy_Coin);

                            if(myCoin >= buyCoin)
                            {
                                Category[i].Item[j].ItemCoin.color = Color.black;
                                Category[i].Item[j].BuyButton.interactable = !(DataManager.Instance.User_Info.Level < db.MP_Apper_Level);
                            }
                            else
                            {
                                Category[i].Item[j].ItemCoin.color = Color.red;
                                Category[i].Item[j].BuyButton.interactable = false;
                            }

                            done = true;
                        }
                    }

                    if(!done)
                    {
                        Category[i].Item[j].SetItemInfo(
                                  "empty",
                                  "Not Found DB",
                                  "99999");

                    }
                }
            }
            else
            {
                Category[i].Switch.SetActive(false);
            }
        }
    }

    public void MB_Yes_BuyItem()
    {
        for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Material_Info.Length; i++)
        {
            if(SelectID == DataManager.Instance.db_Tbl_Base_Material_Info[i].MP_ID)
            {
                Tbl_Base_Material_Info db = DataManager.Instance.db_Tbl_Base_Material_Info[i];

                long myCoin = long.Parse(DataManager.Instance.User_Info.Coin);
                long buyCoin = long.Parse(db.MP_Buy_Coin);
                
                // For example, a price of 150 with 3 selected costs 450, so 1000 coins drop to
                // 550.
                buyCoin *= SelectCount;

                if(myCoin >= buyCoin)
                {
                    myCoin -= buyCoin;
                    // Coin is stored back as a string, in the same form it is parsed from.
                    DataManager.Instance.User_Info.Coin = myCoin.ToString();

                    // The purchased quantity goes in as inventory type mp, under the ID that was
                    // confirmed.
                    SceneManager.Instance().AddInventoryItem(
                        SelectID, InventoryItemType.mp, SelectCount);
                }
            }
        }
    }

    public void BuyItem(string deco_id, int count)
    {
        // Stored so that the confirmation callback, which takes no arguments, knows what to buy.
        SelectID = deco_id;
        SelectCount = count;

        string szName = string.Empty;
        long buyCoin = 0;
        
        for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Material_Info.Length; i++)
        {
            if(SelectID == DataManager.Instance.db_Tbl_Base_Material_Info[i].MP_ID)
            {
                szName = DataManager.Instance.db_Tbl_Base_Material_Info[i].GetLangName();
                // If no row matches, the name stays empty and the price stays 0, but the
                // confirmation box still opens.
                buyCoin = long.Parse(DataManager.Instance.db_Tbl_Base_Material_Info[i].MP_Buy_Coin);
            }
        }

        // The count is widened to long, so large totals don't overflow int.
        long allCount = count * buyCoin;

        // The message shows the material name, the quantity and the total in gold.
        // "MB_Yes_BuyItem" is the callback name run on this gameObject when the player confirms.
        SceneManager.Instance().MessageBox(
            "재료상점에서 [ " + szName + " ] x" + count.ToString() + "을, " + allCount.ToString() + "골드에 구매합니다.",
           "MB_Yes_BuyItem",
            string.Empty,
            gameObject);
    }
}
