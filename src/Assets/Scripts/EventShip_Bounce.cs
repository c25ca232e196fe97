/*
 * Makes the object bob forever in local y, between its starting height and 0.1 above it.
 * iTweenBounceUp and iTweenBounceDown chain each other through iTween's oncomplete, and each
 * half-cycle gets its own random duration.
 */
using UnityEngine;
using System.Collections;

public class EventShip_Bounce : MonoBehaviour
{
	float localY = 0;
	float localY_Up = 0;
	// Use this for initialization
	void Start ()
	{
		localY = this.gameObject.transform.localPosition.y;
		localY_Up = localY + 0.1f;

		iTweenBounceUp ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	#region iTween

	public void iTweenBounceUp ()
	{
		// An integer from 50 to 299, divided by 100, gives a duration of 0.5 to 2.99 seconds.
		int num = (int)Random.Range (50, 300);
		float num1 = num / 100.0f;
		Hashtable op = new Hashtable ();
		op.Add ("from", localY);
		op.Add ("to", localY_Up);
		op.Add ("easetype", iTween.EaseType.linear);
		op.Add ("time", num1);
		op.Add ("onupdate", "iTweenBounceUpdate");
		op.Add ("oncomplete", "iTweenBounceDown");

		iTween.ValueTo (gameObject, op);
	}


	public void iTweenBounceDown ()
	{
		int num = (int)Random.Range (50, 300);
		float num1 = num / 100.0f;
		Hashtable op = new Hashtable ();
		op.Add ("from", localY_Up);
		op.Add ("to", localY);
		op.Add ("easetype", iTween.EaseType.linear);
		op.Add ("time", num1);
		op.Add ("onupdate", "iTweenBounceUpdate");
		op.Add ("oncomplete", "iTweenBounceUp");
		iTween.ValueTo (gameObject, op);
	}


	public void iTweenBounceUpdate (float val)
	{
		Vector3 _pos = this.gameObject.transform.localPosition;
		// Only local y changes; x and z are kept.
		this.gameObject.transform.localPosition = new Vector3 (_pos.x, val, _pos.z);
  	}
	#endregion		

}
