/*
 * One row in the decoration store. It shows the name, the memo and a comma-formatted price, and
 * its buy button passes Deco_ID up to the parent panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_store_deco_item : MonoBehaviour 
{
    public ui_store_deco parent;

    public string Deco_ID;

    public Text ItemName;
    public Text ItemMemo;
    public Text ItemCoin;

    public Button BuyButton;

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
        // Only disables the button; the item stays visible.
        BuyButton.interactable = false;
    }

    public void SetItemInfo(string _name,
        string _memo,
        string _coin)
    {
        ItemName.text = _name;
        ItemMemo.text = _memo;
        ItemCoin.text = SceneManager.Instance().GetCommaString(_coin);
    }

    public void BuyItem()
    {
        // parent must be assigned in the Inspector.
        parent.BuyItem(Deco_ID);
    }
}
