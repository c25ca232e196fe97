/*
 * A popup for choosing the profile character from a group of toggles. Init plays the open
 * animation and turns on the toggle whose name, after "Toggle_", equals the current Char_ID.
 * OnSelectPros records a choice, and OnClickConfirm sends it to the server as a SetCharacter
 * request. When the reply contains SetCharacter, the choice is stored in User_Info, the profile is
 * redrawn and the popup closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ui_profile_edit : MonoBehaviour {

    private Animator anim;
    private string selectedProsID;
    Toggle[] tglPros;
    
    // Use this for initialization
    void Awake () {
        anim = transform.GetComponent<Animator>();
        
        // Collects every Toggle under Group. Each toggle's object name holds a character ID after
        // the "Toggle_" prefix.
        tglPros = transform.FindChild("Group").GetComponentsInChildren<Toggle>();
    }
    
    public void Init()
    {
        anim.Play("Popup");

        // An empty Char_ID leaves every toggle unchanged.
        if (DataManager.Instance.User_Info.Char_ID != string.Empty) {
            for (int i = 0; i < tglPros.Length; ++i) {
                string __tglProsID = tglPros[i].name.Replace("Toggle_", string.Empty);
                if (DataManager.Instance.User_Info.Char_ID == __tglProsID) {
                    tglPros[i].Select();
                    tglPros[i].isOn = true;
                    break;
                }
            }
        }
    }
    
    public void OnClickConfirm()
    {
        RequestSetCharacter(selectedProsID);
    }
    
    public void OnClickCancel()
    {
        anim.Play("PopupBack");
        SceneManager.Instance().SetCloseUI();
    }
    
    public void OnSelectPros(string pros_id)
    {
        // Held until confirm, and read again when the server reply arrives.
        selectedProsID = pros_id;
    }
    
    
    //프로필 캐릭터 변경 요청
    public void RequestSetCharacter(string char_id)
    {
        Dictionary<string, object> jsonOut = new Dictionary<string, object>();
        jsonOut.Add("User_ID", DataManager.Instance.user_idx);
        jsonOut.Add("Char_ID", char_id);
        // Game_no is sent as the string "1".
        int gameNo = 1;
        jsonOut.Add("Game_no", gameNo.ToString());
        
        Dictionary<string, object> json = new Dictionary<string, object>();
        json.Add("SetCharacter", jsonOut);
        
        Network.Instance.requestServer(json, ResultSetCharacter);
    }
    
    
    //서버로부터 프로필 캐릭터 변경 완료의 응답
    public void ResultSetCharacter(Dictionary<string, object> jsonIn)
    {
        if (jsonIn.ContainsKey("SetCharacter"))
        {
            Debug.Log("ResultSetCharacter - Success!!");
            // Stores selectedProsID as it stands when the reply arrives, not the char_id that was
            // sent.
            DataManager.Instance.User_Info.Char_ID = selectedProsID;
            ui_profile.Instance().SetProfileInfo();
            OnClickCancel();
        }
        else
        {
            Debug.LogError("ResultSetCharacter - SetCharacter is none");
        }
    }
}
