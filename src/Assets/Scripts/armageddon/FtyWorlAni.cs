/*
 * Drives an idle effect for a sprite. With an Animator assigned it only switches between the
 * "action" and "default" states; otherwise an iTween loop stretches the sprite's X scale between
 * 1.0 and 1.1. ScaleX and ScaleX_Ban restart each other through their oncomplete callbacks, so the
 * loop runs until its iTween component is destroyed.
 */
using UnityEngine;
using System.Collections;

public class FtyWorlAni : MonoBehaviour {
    public tk2dSprite spr;
    public Animator anim;
    [HideInInspector]
    public bool isPlay = false;
    // Use this for initialization
    void Awake () 
    {
    }
	
	// Update is called once per frame
	void Update () {
	}

    public void Play()
    {
        if (anim != null)
        {
            anim.Play("action");
        }
        else
        {
            StopToStart();
        }
        isPlay = true;
    }

    /// <summary>
    /// iTween calls ScaleUpdate by name each frame with the eased value, then calls ScaleX_Ban,
    /// which eases back and calls this again.
    /// </summary>
    public void ScaleX()
    {
        Hashtable hash = new Hashtable();
        hash.Add("from", 1.0f);
        hash.Add("to", 1.1f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("time", 1.0f);
        hash.Add("onupdate", "ScaleUpdate");
        hash.Add("oncomplete", "ScaleX_Ban");

        iTween.ValueTo(gameObject, hash);
    }

    public void ScaleX_Ban()
    {
        Hashtable hash = new Hashtable();
        hash.Add("from", 1.1f);
        hash.Add("to", 1.0f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("time", 1.0f);
        hash.Add("onupdate", "ScaleUpdate");
        hash.Add("oncomplete", "ScaleX");

        iTween.ValueTo(gameObject, hash);
    }

    public void ScaleUpdate(float val)
    {
        if (spr != null)
        {
            spr.scale = new Vector3(val, 1.0f, 1.0f);
        }
    }

    public void StopToStart()
    {
        if (anim != null)
        {
            anim.Play("action");
        }
        else
        {
            // Destroying the current tween first keeps a second loop from running alongside the
            // old one.
            iTween iTw = gameObject.GetComponent<iTween>();
            if (iTw != null)
            {
                Destroy(iTw);
                iTw = null;
            }
            if (spr != null)
            {
                spr.scale = new Vector3(1.0f, 1.0f, 1.0f);
            }
            // Random.Range with ints excludes the upper bound, so num is 5 to 19 and the delay is
            // 0.5 to 1.9 seconds.
            int num = Random.Range(5, 20);

            Invoke("ScaleX", num * 0.1f);
        }
    }

    public void Stop()
    {
        if (anim != null)
        {
            anim.Play("default");
        }
        else
        {
            Stop_iTween();
        }

        isPlay = false;
    }

    public void Stop_iTween()
    {
        iTween iTw = gameObject.GetComponent<iTween>();
        if (iTw != null)
        {
            Destroy(iTw);
        }

        if (spr != null)
        {
            spr.scale = new Vector3(1.0f, 1.0f, 1.0f);
        }
    }
}
