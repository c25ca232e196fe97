/*
 * Shows a buff message popup: ReadyToBuffTime activates the animated object, sets its text and
 * starts a coroutine that plays Popup after 0.3 s, then PopupBack 3.2 s later, then deactivates
 * the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EffectUI : MonoBehaviour 
{
    public Animator animBuffTime;
    public Text txtBuffDesc;

    public void ReadyToBuffTime(string msg)
    {
        animBuffTime.gameObject.SetActive(true);
        txtBuffDesc.text = msg;
        StartCoroutine("BeginBuffTime");
    }   // ReadyToBuffTime()

    IEnumerator BeginBuffTime()
    {
        yield return new WaitForSeconds(0.3f);
        animBuffTime.Play("Popup");

        yield return new WaitForSeconds(3.2f);
        animBuffTime.Play("PopupBack");

        animBuffTime.gameObject.SetActive(false);
    }   // BeginBuffTime()
}
