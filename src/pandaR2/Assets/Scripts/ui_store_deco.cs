/*
 * Fills the decoration store panel. SelectList shows one category and hides the rest, then looks
 * up each item's Deco_ID in the decoration table to fill in its name, description and price. Each
 * item's buy button is disabled when the player's level is below the item's unlock level or when
 * they don't have enough coins. BuyItem checks coins again for the chosen ID before handing
 * placement to the building controller.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable so that categories can be filled in from the Inspector.
/// </summary>
[System.Serializable]
public class store_deco_category
{
    /// <summary>
    /// Only the selected category's Switch object stays active.
    /// </summary>
    public GameObject Switch;
    public RectTransform Content;

    /// <summary>
    /// Each entry's Deco_ID must match a Deco_ID in db_Tbl_Base_Deco_Info, or the entry shows
    /// placeholder text.
    /// </summary>
    public ui_store_deco_item[] Item;
}

public class ui_store_deco : MonoBehaviour 
{
    public RectTransform LeftScroll;
    public store_deco_category[] Category;
    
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
        // Category 0 is shown first each time the panel opens.
        SelectList(0);

        // 694/2 is integer division and gives exactly 347, so the left list sits half its 694-unit
        // height down from its anchor.
        LeftScroll.anchoredPosition = new Vector2(0.0f, -(694/2));
        LeftScroll.sizeDelta = new Vector2(0.0f, (694));
    }

    public void SelectList(int idx)
    {
        for (int i = 0; i < Category.Length; i++)
        {
            if (idx == i)
            {
                Category[i].Switch.SetActive(true);
                Category[i].Content.anchoredPosition = new Vector2(0.0f, 0.0f);

                // Content heights are fixed per category: 0 and 3 get 420 (60 × 7), 1 gets 820,
                // and 2 gets 1240. Any other index keeps its previous height.
                if (idx == 0)
                {
                    Category[i].Content.sizeDelta = new Vector2(0.0f, 60.0f * 7.0f);
                }
                else if (idx == 1)
                {
                    Category[i].Content.sizeDelta = new Vector2(0.0f, 820.0f);
                }
                else if (idx == 2)
                {
                    Category[i].Content.sizeDelta = new Vector2(0.0f, 1240.0f);
                }
                else if (idx == 3)
                {
                    Category[i].Content.sizeDelta = new Vector2(0.0f, 60.0f * 7.0f);
                }

                for (int j = 0; j < Category[i].Item.Length; j++)
                {
                    // Marks whether any table row matched. The inner loop doesn't stop at a match,
                    // so if two rows share an ID the last one wins.
                    bool done = false;

                    for (int dbidx = 0; dbidx < DataManager.Instance.db_Tbl_Base_Deco_Info.Length; dbidx++)
                    {
                        if (Category[i].Item[j].Deco_ID == DataManager.Instance.db_Tbl_Base_Deco_Info[dbidx].Deco_ID)
                        {
                            Tbl_Base_Deco_Info db = DataManager.Instance.db_Tbl_Base_Deco_Info[dbidx];

                            Category[i].Item[j].SetItemInfo(
                                db.GetLangName(),
                                db.GetLangDesc(),
                                db.Deco_Buy_Coin);

                            if (DataManager.Instance.User_Info.Level < db.Deco_Apper_Level)
                            {
                                Category[i].Item[j].SetApperLevelClose(db.Deco_Apper_Level);
                            }

                            // Coins and prices are stored as strings, and long.Parse throws if
                            // either isn't numeric.
                            long myCoin = long.Parse(DataManager.Instance.User_Info.Coin);
                            long buyCoin = long.Parse(db.Deco_Buy_Coin);

                            if (myCoin >= buyCoin)
                            {
                                Category[i].Item[j].ItemCoin.color = Color.black;
                                // Having enough coins is not enough on its own: at level 3 with an
                                // unlock level of 5 the button stays off.
                                Category[i].Item[j].BuyButton.interactable = !(DataManager.Instance.User_Info.Level < db.Deco_Apper_Level);
                            }
                            else
                            {
                                Category[i].Item[j].ItemCoin.color = Color.red;
                                Category[i].Item[j].BuyButton.interactable = false;
                            }

                            done = true;
                        }
                    }

                    // An item with no matching row shows "empty" and a price of 99999, and its
                    // button state is left unchanged.
                    if (!done)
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

    /// <summary>
    /// Checks only that the player can afford it; this method doesn't change Coin itself.
    /// </summary>
    public void BuyItem(string deco_id)
    {
        for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Deco_Info.Length; i++)
        {
            if (deco_id == DataManager.Instance.db_Tbl_Base_Deco_Info[i].Deco_ID)
            {
                Tbl_Base_Deco_Info db = DataManager.Instance.db_Tbl_Base_Deco_Info[i];

                long myCoin = long.Parse(DataManager.Instance.User_Info.Coin);
                long buyCoin = long.Parse(db.Deco_Buy_Coin);

                if (myCoin >= buyCoin)
                {
                    // Goes back to the default GUI before the building controller creates the
                    // decoration.
                    SceneManager.Instance().DrawDefaultGUI();
                    GameManager.Instance()._BuildingCtrl.CreateDeco(deco_id);
                }
            }
        }
    }
}
