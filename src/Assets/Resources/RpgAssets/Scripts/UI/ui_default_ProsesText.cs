/*
 * Shows one randomly chosen localized line for this component's Script_ID. It gathers the language
 * text of every matching row in DataManager's script table, then writes one of them into szScript.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_default_ProsesText : MonoBehaviour {

    public string Script_ID;
	public Text szScript;

	void Start()
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetRandomScript()
    {
        if (DataManager.Instance.db_Tbl_R_Script_Info != null)
        {

            System.Collections.Generic.List<string> arrScriptKey = new System.Collections.Generic.List<string>();

            for (int i = 0; i < DataManager.Instance.db_Tbl_R_Script_Info.Length; i++)
            {
                if (Script_ID == DataManager.Instance.db_Tbl_R_Script_Info[i].Script_ID)
                {
                    arrScriptKey.Add(DataManager.Instance.db_Tbl_R_Script_Info[i].GetLangDesc());

                }
            }
            // If the table is null or no row matches, the text keeps what it already showed.
            if (arrScriptKey.Count > 0)
            {
                // The integer Random.Range excludes its upper bound, so with three matches nValue
                // is 0, 1 or 2.
                int nValue = Random.Range(0, arrScriptKey.Count);
                szScript.text = arrScriptKey[nValue];

            }
            
        }           
        
    }
}
