/*
 * Plays an entry animation for an adventure confirmation popup and fills its title, description
 * and button texts from language strings. Confirm switches the scene GUI to Town_Pros_Adventure;
 * close plays PopupBack and returns to Town_Default 0.7 seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ui_popup_adventure : MonoBehaviour {
    private Animator anim;
    private Text txtTitle;
    private Text txtDesc;
    private Text txtConfirm;
    private Text txtCancel;

    void Awake() {
        anim = GetComponent<Animator>();
        // The child paths below must exist, or the Text lookups fail before SetTextLanguage runs.
        anim.Play("DefaultGroupUI");

        txtTitle = transform.FindChild("Image_bg/Image_title/Text").GetComponent<Text>();
        txtDesc = transform.FindChild("Image_bg/Image_description/Text").GetComponent<Text>();
        txtConfirm = transform.FindChild("Image_bg/Button_confirm/Text").GetComponent<Text>();
        txtCancel = transform.FindChild("Image_bg/Button_cancel/Text").GetComponent<Text>();

        SetTextLanguage();
    }

    void SetTextLanguage() {
        txtTitle.text = DataManager.Instance.GetLangString("200000182");
        txtDesc.text = DataManager.Instance.GetLangString("200000183");
        txtConfirm.text = DataManager.Instance.GetLangString("200000006");
        txtCancel.text = DataManager.Instance.GetLangString("200000007");
    }

    void OnEnable() {
        OnPopup();
    }

    public void OnPopup() {
        anim.Play("Popup");
    }

    public void OnClosePopup() {
        anim.Play("PopupBack");

        // The 0.7-second wait in ClosePopup gives the PopupBack animation time to play before the
        // GUI is switched.
        StartCoroutine("ClosePopup");
    }

    IEnumerator ClosePopup() {
        yield return new WaitForSeconds(0.7f);

        SceneManager.Instance().DrawGUI(SceneUI.Town_Default);
    }

    public void OnClickConfirm() {
        SceneManager.Instance().DrawGUI(SceneUI.Town_Pros_Adventure);
    }

}
