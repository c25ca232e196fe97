/*
 * Plays a credits sequence as a chain of iTween value tweens: a one-second fade-in of a black
 * background and the attached audio, a sixty-second upward scroll of the text, then a one-second
 * background fade-out before the default GUI is drawn again. Each stage starts the next through
 * its oncomplete callback, which iTween finds by method name, so Init is the only entry point.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

public class CreditsAct : MonoBehaviour {
    public Image background;

    public GameObject Text;

    void Start()
    {
    }

    void Update()
    {
    }

    public void Init()
    {
        // Alpha and volume start at 0 so the first tween's updates can ramp both to 1.
        background.color = new Color(0f, 0f, 0f, 0);

        GetComponent<AudioSource>().volume = 0;
        GetComponent<AudioSource>().Play();

        Hashtable param = new Hashtable();
        param.Add("from", 0f);
        param.Add("to", 1f);
        param.Add("easetype", iTween.EaseType.linear);
        param.Add("time", 1f);
        param.Add("onupdate", "AlphaUpdate");
        param.Add("oncomplete", "MovedText");
        iTween.ValueTo(this.gameObject, param);
    }

    public void AlphaUpdate(float val)
    {
        background.color = new Color(0f, 0f, 0f, val);
        GetComponent<AudioSource>().volume = val;
    }

    public void MovedText()
    {
        Hashtable param = new Hashtable();

        // Scrolls the text's local y from -400 to 4000 over 60 seconds, about 73 units per second.
        param.Add("from", new Vector3(0, -400, 0));
        param.Add("to", new Vector3(0, 4000, 0));

        param.Add("easetype", iTween.EaseType.linear);
        param.Add("time", 60f);
        param.Add("onupdate", "MovedUpdate");
        param.Add("oncomplete", "AlphaDown");
        iTween.ValueTo(this.gameObject, param);
    }

    public void MovedUpdate(Vector3 val)
    {
        Text.transform.localPosition = val;
    }

    public void AlphaDown()
    {
        Hashtable param = new Hashtable();
        param.Add("from", 1f);
        param.Add("to", 0f);
        param.Add("easetype", iTween.EaseType.linear);
        param.Add("time", 1f);
        param.Add("onupdate", "AlphaDownUpdate");
        param.Add("oncomplete", "ExitCredits");
        iTween.ValueTo(this.gameObject, param);
    }

    /// <summary>
    /// Only the background fades here; the audio volume stays at the last value set by AlphaUpdate.
    /// </summary>
    public void AlphaDownUpdate(float val)
    {
        background.color = new Color(0f, 0f, 0f, val);
    }

    public void ExitCredits()
    {
        SceneManager.Instance().DrawDefaultGUI();
    }
}
