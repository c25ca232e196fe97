/*
 * Plays a one-shot pop effect: the object grows from 0.2 to 2.0 scale in 0.14 s, shrinks to 1.0 in
 * 0.06 s, then destroys itself. iTween drives each stage through ValueTo, calling ScaleUpdate by
 * name on every tick and the next stage by name on completion, so Play, PlayOut and DestroyOBJ
 * always run in that order.
 */
using UnityEngine;
using System.Collections;

public class ui_garsalio_mob_effect : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
        // Starts tiny so the object barely shows before Play runs.
        this.gameObject.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void Play()
    {
        this.gameObject.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);

        Hashtable args = new Hashtable();
        args.Add("from", this.gameObject.transform.localScale);
        args.Add("to",  new Vector3(2.0f, 2.0f, 2.0f));
        args.Add("easetype",  iTween.EaseType.linear);
        args.Add("time", 0.14f);
        // iTween calls these callbacks by name, so renaming ScaleUpdate or PlayOut silently breaks
        // the chain.
        args.Add("onupdate", "ScaleUpdate");
        args.Add("oncomplete", "PlayOut");
            
        iTween.ValueTo(this.gameObject, args);
    }

    public void ScaleUpdate(Vector3 _val)
    {
        this.gameObject.transform.localScale = _val;
    }

    public void PlayOut()
    {
        // Snaps to exactly 2.0 first, because the grow stage's last tick may stop just short of
        // it.
        this.gameObject.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);

        Hashtable args = new Hashtable();
        args.Add("from", this.gameObject.transform.localScale);
        args.Add("to", new Vector3(1.0f, 1.0f, 1.0f));
        args.Add("easetype", iTween.EaseType.linear);
        args.Add("time", 0.06f);
        args.Add("onupdate", "ScaleUpdate");
        args.Add("oncomplete", "DestroyOBJ");

        iTween.ValueTo(this.gameObject, args);
    }

    public void DestroyOBJ()
    {
        // Removes the object, so Play can't be called on it again.
        Destroy(this.gameObject);
    }

}
