/*
 * Every frame trims the linked InputField and removes any character other than ASCII letters,
 * digits and Hangul syllables.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class StringCheck : MonoBehaviour {

    public InputField tempNick;

    void Update () 
    {
        string str = tempNick.text.Trim();
        str = Regex.Replace(str, "[^a-zA-Z0-9가-힣]", "");
        tempNick.text = str;
    }   // Update()
}
