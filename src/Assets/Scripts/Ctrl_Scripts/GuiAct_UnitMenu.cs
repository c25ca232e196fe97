/*
 * Inspector-wired helper for a unit menu: it shows or hides the Left object and writes a given
 * name into the assigned Text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiAct_UnitMenu : MonoBehaviour {

    public GameObject Left;
    public Text _text;

    void Start () {
	
	}

    void Update () {
	
	}

    public void LeftOn() 
    {
        Left.SetActive(true);
    }   // LeftOn()

    public void LeftOff() 
    {
        Left.SetActive(false);
    }   // LeftOff()

    public void SetUIName(string name)
    {
        
        _text.text = name;
    }   // SetUIName()

}
