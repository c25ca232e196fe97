/*
 * Drives one entry in a character list: a button showing a ProsInfo's image, localized name and
 * description, with its background switched between a normal and a selected sprite. OnRecieveInfo
 * fills the entry and locks it when the user's level is below the ProsInfo's Level. OnClickPros
 * passes GameName to the parent through SendMessage.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_prosInfoControl : MonoBehaviour
{
    Button btn;
    Image imgBg;
    Image imgPros;
    Text txtName;
    Text txtDesc;
    Image imgLock;

    Sprite btnNoraml;
    Sprite btnSelect;
    ProsInfo pInfo;

    // Use this for initialization
    void Awake()
    {
        btn = transform.FindChild("Button").GetComponent<Button>();
        imgBg = transform.FindChild("Button").GetComponent<Image>();
        imgPros = transform.FindChild("Button/Image_pros").GetComponent<Image>();
        txtName = transform.FindChild("Button/Text_name").GetComponent<Text>();
        txtDesc = transform.FindChild("Button/Text_desc").GetComponent<Text>();
        imgLock = transform.FindChild("Button/Image_lock").GetComponent<Image>();
        imgLock.enabled = false;

        // Both background sprites are loaded once. OnEnable resets the background to the normal
        // sprite, so a re-shown entry loses its selected look.
        btnNoraml = Resources.Load<Sprite>("Textures/GUIs/AllPanel/BGS3ListD");
        btnSelect = Resources.Load<Sprite>("Textures/GUIs/AllPanel/BGS3ListV");
    }

    void OnEnable()
    {
        imgBg.sprite = btnNoraml;
    }

    public void OnRecieveInfo(ProsInfo info)
    {
        pInfo = info;

        imgPros.sprite = pInfo.Image; 
        txtName.text =DataManager.Instance.GetLangString( pInfo.GameName);
        txtDesc.text =DataManager.Instance.GetLangString( pInfo.Description);

        // For example, with user level 4 and a Level of 5 the lock shows and the button is
        // disabled; at user level 5 the entry is unlocked.
        if(DataManager.Instance.User_Info.Level < pInfo.Level)
        {
            imgLock.enabled = true;
            btn.interactable = false;
        }else
        {
            imgLock.enabled = false;
            btn.interactable = true;
        }
    }

    public void OnClickPros()
    {
        // The parent receives GameName, the same key used to look up the localized name.
        transform.parent.SendMessage("OnClickPros", pInfo.GameName);
    }
    public void OnSelectPros(bool isSelect)
    { 
        if(isSelect) imgBg.sprite = btnSelect;
        else imgBg.sprite = btnNoraml;
    }
}
