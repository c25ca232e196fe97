/*
 * Runs the splash without any OBB check: the image stays opaque for 2 seconds, fades to
 * transparent over 1 second through iTween, and 5 seconds later the "networkCheck" scene loads,
 * about 8 seconds in all.
 */
using UnityEngine;
using System.Collections;

public class introToNotObb : MonoBehaviour {
	public UnityEngine.UI.Image imgProgress;
	
	void Start ()
	{
        imgProgress.color = new Color(1f, 1f, 1f, 1);
		Invoke("ChangeSplesh", 2f);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void ChangeSplesh() {
		// iTween finds SplashColor and LoadingStart by name on this GameObject.
		Hashtable hash = new Hashtable();
		hash.Add("from", imgProgress.color);
		hash.Add("to", new Color(1f, 1f, 1f, 0f));
		hash.Add("easetype", iTween.EaseType.linear);
		hash.Add("time", 1f);
		hash.Add("onupdate", "SplashColor");
		hash.Add("oncomplete", "LoadingStart");

		iTween.ValueTo(gameObject, hash);
	}

	public void SplashColor(Color _val)
	{
		imgProgress.color = _val;
	}

	public void LoadingStart()
	{
		Invoke("SetNextScene", 5f);
	}
	
	private void SetNextScene()
	{
		Application.LoadLevel ("networkCheck");
	}
}
