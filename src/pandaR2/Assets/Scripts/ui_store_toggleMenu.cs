/*
 * When its toggle is turned on, passes its value to whichever of the store, charge-shop and
 * inventory panels are assigned, so one script can serve toggle menus on any of those panels.
 */
using UnityEngine;

public class ui_store_toggleMenu : MonoBehaviour 
{
    public int value;
    public ui_allpanel_store store;
    public ui_allpanel_chargeShop charge;
    public ui_allpanel_frosinven fros;


	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void LateUpdate()
    {
    }

    public void SelectItem(bool isToggleOn)
    {

        // Events for turning off are ignored, so in a toggle group only the newly selected toggle
        // acts.
        if (isToggleOn)
        {
            if (store != null)
            {
                store.SelectItem(value);
            }

            if(charge != null)
            {
                charge.SelectItem(value);
            }

            if (fros != null)
            {
                fros.SelectItem(value);
            }

            
        }
    }
}
