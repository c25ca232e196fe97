/*
 * Holds a Toggle reference and its ToggleType for the inspector, with no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_option_togle : MonoBehaviour {
    public Toggle toggle;
    public ToggleType type;
}
