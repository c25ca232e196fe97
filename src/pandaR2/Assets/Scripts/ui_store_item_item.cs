/*
 * One row in the materials store with a quantity picker. The player may hold at most 99 of any
 * item, so each action first adds up the matching warehouse stacks into MaxCount and limits the
 * selection to 99 minus that total. The plus, minus and reset actions each recompute the total
 * price and turn the price red and the button off when the player can't afford it. BuyItem passes
 * the chosen quantity to the parent panel, but only when it is above zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_store_item_item : MonoBehaviour 
{
    public ui_store_item parent;

    public string Deco_ID;

    public Text ItemName;
    public Text ItemMemo;
    public Text ItemCoin;

    public Text ItemCount;
    
    public Button BuyButton;

    public GameObject isClose;
    public Text szClosed;

    /// <summary>
    /// Holds the summed warehouse count for Deco_ID, not a limit. It is recomputed before each use.
    /// </summary>
    private int MaxCount;

    /// <summary>
    /// Price of one unit, parsed in SetItemInfo and used for every total.
    /// </summary>
    private long defaultCoin;

    /// <summary>
    /// 0 means nothing more can be bought because the player already holds 99 or more.
    /// </summary>
    private int nSelectCount = 1;
 
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void SetApperLevelClose(int lev)
    {
        BuyButton.interactable = false;
        isClose.SetActive(true);
        // Shows the level at which the item unlocks.
        szClosed.text = "거주지 레벨 " + lev.ToString() + "에 개방됩니다.";
    }

    public void SetItemInfo(string _name,
        string _memo,
        string _coin)
    {
        ItemName.text = _name;
        ItemMemo.text = _memo;
        isClose.SetActive(false);

        MaxCount = 0;

        for (var i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Count; i++)
        {
            if (Deco_ID == DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[i].Item_ID)
            {
                // The same item can sit in several warehouse entries, so their counts are added
                // together.
                MaxCount += DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[i].Item_Count;
            }
        }

        // At 99 or more held, the count drops to 0 and the button turns off.
        if (MaxCount < 99)
        {
            nSelectCount = 1;
        }
        else
        {
            nSelectCount = 0;
            BuyButton.interactable = false;
        }

        // _coin must be numeric; the "99999" placeholder parses.
        defaultCoin = long.Parse(_coin);
        ItemCount.text = nSelectCount.ToString();
        ItemCoin.text = SceneManager.Instance().GetCommaString((nSelectCount * defaultCoin).ToString());
    }

    public void BuyItem()
    {
        // A zero quantity never reaches the parent.
        if (nSelectCount > 0)
        {
            parent.BuyItem(Deco_ID, nSelectCount);
        }
    }
    
    public void BtnCountPlus()
    {
        MaxCount = 0;

        for (var i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Count; i++)
        {
            if (Deco_ID == DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[i].Item_ID)
            {
                MaxCount += DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[i].Item_Count;
            }
        }

        // Keeps held plus selected at 99 or below. With 95 held, the count can reach 4, and one
        // more press shows the warning.
        if (nSelectCount < 99 - MaxCount)
        {
            nSelectCount++;

            ItemCount.text = nSelectCount.ToString();

            long AllCoin = nSelectCount * defaultCoin;
            ItemCoin.text = SceneManager.Instance().GetCommaString(AllCoin.ToString());

            if (AllCoin > long.Parse(DataManager.Instance.User_Info.Coin))
            {
                ItemCoin.color = Color.red;
                BuyButton.interactable = false;
            }
            else
            {
                ItemCoin.color = Color.black;
                BuyButton.interactable = true;
            }
        }
        else
        {
            if (MaxCount != 0)
            {
                // The message names MB_No as its callback on this object, and MB_No resets the
                // selection.
                SceneManager.Instance().MessageBox(
                "해당 상품이 창고에 " + MaxCount.ToString() + "개가 보관중입니다. 동일 아이템은 99개를 초과하여 가질 수 없습니다.",
                 string.Empty,
                "MB_No",
                  gameObject);
            }
            else
            {
                SceneManager.Instance().MessageBox(
                    "동일 아이템은 99개를 초과하여 가질 수 없습니다.",
                     string.Empty,
                    "MB_No",
                      gameObject);
            }
        }
    }

    public void MB_No()
    {
        // Resets the selection the same way SetItemInfo does, then sets the affordability colour
        // and button state again.
        MaxCount = 0;

        for (var i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Count; i++)
        {
            if (Deco_ID == DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[i].Item_ID)
            {
                MaxCount += DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[i].Item_Count;
            }
        }

        if (MaxCount < 99)
        {
            nSelectCount = 1;
        }
        else
        {
            nSelectCount = 0;
            BuyButton.interactable = false;
        }

        ItemCount.text = nSelectCount.ToString();

        long AllCoin = nSelectCount * defaultCoin;
        ItemCoin.text = SceneManager.Instance().GetCommaString(AllCoin.ToString());

        if (AllCoin > long.Parse(DataManager.Instance.User_Info.Coin))
        {
            ItemCoin.color = Color.red;
            BuyButton.interactable = false;
        }
        else
        {
            ItemCoin.color = Color.black;
            BuyButton.interactable = true;
        }
    }

    public void BtnCountMinus()
    {
        // Going below 1 wraps around to the largest allowed count. At 0 the count stays 0.
        if (nSelectCount > 0)
        {
            nSelectCount--;

            if (nSelectCount <= 0)
            {
                MaxCount = 0;

                for (var i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Count; i++)
                {
                    if (Deco_ID == DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[i].Item_ID)
                    {
                        MaxCount += DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[i].Item_Count;
                    }
                }


                // For example, with 20 held, pressing minus at 1 jumps to 79.
                nSelectCount = 99 - MaxCount;
            }
        }

        ItemCount.text = nSelectCount.ToString();

        long AllCoin = nSelectCount * defaultCoin;
        ItemCoin.text = SceneManager.Instance().GetCommaString(AllCoin.ToString());

        // Checks the new total against current coins after the count changes.
        if (AllCoin > long.Parse(DataManager.Instance.User_Info.Coin))
        {
            ItemCoin.color = Color.red;
            BuyButton.interactable = false;
        }
        else
        {
            ItemCoin.color = Color.black;
            BuyButton.interactable = true;
        }

    }
}
