/*
 * Animates an effect object in one of two ways, chosen by isScale. One is a uniform scale pulse
 * between 0.9 and 0.8, driven by two iTween tweens that start each other on completion. The other
 * is a steady spin about Z in Update.
 */
using UnityEngine;
using System.Collections;

public class CropedEffectRot : MonoBehaviour {

    public bool isBan;
    public bool isScale;
	// Use this for initialization
	void Start () {
	    if(isScale)
        {
            ScaleEffect();
        }
	}

    // Update is called once per frame
    void Update () {

        if(!isScale)
        {
            // Spins at 80 degrees per second, and isBan flips the axis so the spin reverses.
            transform.Rotate(new Vector3(0, 0, (isBan) ? -1 : 1), 80.0f * Time.deltaTime);
        }
	}

    public void ScaleEffect()
    {
        Hashtable hash = new Hashtable();
        hash.Add("from", 0.9f);
        hash.Add("to", 0.8f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("time", 1.0f);
        hash.Add("onupdate", "ScaleEffectUpdate");
        hash.Add("oncomplete", "ScaleEffectBan");

        iTween.ValueTo(gameObject, hash);
    }

    public void ScaleEffectBan()
    {
        Hashtable hash = new Hashtable();
        hash.Add("from", 0.8f);
        hash.Add("to", 0.9f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("time", 1.0f);
        hash.Add("onupdate", "ScaleEffectUpdate");
        hash.Add("oncomplete", "ScaleEffect");

        iTween.ValueTo(gameObject, hash);
    }

    /// <summary>
    /// iTween calls this by name each frame with the eased value.
    /// </summary>
    public void ScaleEffectUpdate(float f)
    {
        transform.localScale = new Vector3(f, f, f);
    }
}
