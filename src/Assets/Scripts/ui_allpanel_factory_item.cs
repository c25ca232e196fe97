/*
 * Fills one factory list slot and reports clicks on it back to its panel. SetSlotItem stores the
 * id and sprite, and sizes imageRc when it is set. It then finds the base info rows with that id
 * to set the name and to lock the toggle when the row's appear level is above the user's level.
 * SelectItem plays a sound and sends the stored id to the parent set in SetSlotItem, so
 * SetSlotItem must run first.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ftyItemRock
{
    public GameObject Switch; // 자물쇠
    public Toggle Button; // 버튼
    public Text TextLev; // 레벨정보
}

[Serializable]
public class ftyItemDefault
{
    public Text ItemName; // 아이템이름
    public Image ItemImage; // 아이템이미지
    [HideInInspector] public string id; // 아이템 식별을위해 셋팅시킨다.
}

public class ui_allpanel_factory_item : MonoBehaviour
{

    public ftyItemRock rock;
    public ftyItemDefault item;
    public RectTransform imageRc;
    private ui_allpanel_factory parent;

    // Use this for initialization
    void Start ()
    {
    }
    // Update is called once per frame
    void Update ()
    {

    }

    public void SetSlotItem(string _item_id, int _index, ui_allpanel_factory _parent)
    {
        item.id = _item_id;
        item.ItemImage.sprite = DataManager.Instance.GetImageSprite(_item_id);
        
        if (imageRc != null)
        {
            float nX = (float)item.ItemImage.sprite.texture.width;
            float nY = (float)item.ItemImage.sprite.texture.height;
            // The size comes from the whole source texture in pixels, not from the sprite's rect.
            imageRc.sizeDelta = new Vector2(nX, nY);
        }
        
        // There is no break, so the last matching row wins; with no match, the name and lock state
        // keep their old values.
        for (int i = 0; i < DataManager.Instance.db_Tbl_Base_IP_Info.Length; ++i)
        {
            if (_item_id == DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_ID)
            {
                item.ItemName.text = DataManager.Instance.db_Tbl_Base_IP_Info[i].GetLangName();

                if (DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Apper_Level > DataManager.Instance.User_Info.Level)
                {
                    rock.Switch.SetActive(true);
                    rock.Button.interactable = false;

                    StringBuilder sbTemp = new StringBuilder();
                    // The language string is used as a format, with the required level as argument
                    // {0}.
                    sbTemp.AppendFormat(DataManager.Instance.GetLangString("200000132"), DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Apper_Level);
                    rock.TextLev.text = sbTemp.ToString();
                }
                else
                {
                    rock.Switch.SetActive(false);
                    rock.Button.interactable = true;
                }
            }
        }

        parent = _parent;

        // This needs a transform parent; a shared ToggleGroup makes the slot toggles mutually
        // exclusive.
        ToggleGroup toggleGroup = this.gameObject.transform.parent.gameObject.GetComponent<ToggleGroup>();
        if (toggleGroup != null) {
            rock.Button.group = toggleGroup;
        }
    }

    public void SelectItem()
    {
        SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_MTSelec);
        parent.SelectItem(item.id);
    }

    public void toggleOn(string _id)
    {
        // This only switches the toggle on; a non-matching id leaves it unchanged.
        if(item.id == _id){
            rock.Button.isOn = true;
        }
    }
}
