/*
 * Shows the picture for a given item ID. It checks every row of the real-image table, splits each
 * row's comma-separated Item_Indx list, and loads "Real/" plus that row's Image when the ID
 * appears in it. If nothing matches, the panel closes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_tempRealItemsInfo : MonoBehaviour 
{
    public Image BackImage;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}


    public void Init(string id)
    {
        // Cleared first so that the null check after the loop reflects only this call.
        BackImage.sprite = null;
        Debug.Log(id);
        RectTransform preRect = BackImage.gameObject.GetComponent<RectTransform>();

        for (int i = 0; i < DataManager.Instance.db_Tbl_Realimage_info.Length; i++)
        {
            Debug.Log(DataManager.Instance.db_Tbl_Realimage_info[i].Item_Indx);
            string[] szItemIndxs = DataManager.Instance.db_Tbl_Realimage_info[i].Item_Indx.Split(',');

            for (int j = 0; j < szItemIndxs.Length; j++)
            {
                if (id == szItemIndxs[j].ToString())
                {
                    BackImage.sprite = DataManager.Instance.GetImageToUri("Real/" + DataManager.Instance.db_Tbl_Realimage_info[i].Image);
                    // This break only leaves the inner loop, so a later row that also lists the ID
                    // replaces the sprite.
                    break;
                }
            }
        }

        if (BackImage.sprite == null)
        {
            // Closing also plays the button sound.
            OnCloseUI();
        }
    }

    public void OnCloseUI()
    {
        SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
        this.gameObject.SetActive(false);
    }

}
