/*
 * Floats a coin sprite upward while fading it, then destroys the object in _parent. Start launches
 * an iTween value tween of local y over half a second. MovedUpdate applies each value and sets the
 * alpha, and MovedFinish runs when the tween ends.
 */
using UnityEngine;
using System.Collections;

public class CoinTicker : MonoBehaviour {

	public GameObject _parent;

	SpriteRenderer _render;

	/// <summary>
	/// Rise distance in local units; the alpha formula also uses it.
	/// </summary>
	float limitY 				= 2.0f;


	
	// Use this for initialization
	void Start () 
	{
		_render 					= gameObject.GetComponent<SpriteRenderer>();
		MoveUp();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void MoveUp()
	{
		Hashtable _has 				= new Hashtable();
		_has.Add("from", 			gameObject.transform.localPosition.y);
		_has.Add("to", 				gameObject.transform.localPosition.y + limitY);
		_has.Add("easetype", 		iTween.EaseType.linear);
		_has.Add("time", 			0.5f);
		_has.Add("onupdate", 		"MovedUpdate");
		_has.Add("oncomplete", 		"MovedFinish");
		
		iTween.ValueTo(gameObject, _has);
	}

	public void MovedUpdate(float val)
	{
		Vector3 _originPos 			= gameObject.transform.localPosition;

		gameObject.transform.localPosition 	= new Vector3(_originPos.x, val, _originPos.z);
		// Alpha is limitY minus the current y, capped at 1. From a start y of 0, it stays 1 up to
		// y 1, is 0.5 at y 1.5 and 0 at y 2.
		float alpha 				= limitY - val;

		if(alpha > 1.0f) 
		{
			alpha 					= 1.0f;
		}

		_render.color 				= new Color(1.0f, 1.0f, 1.0f, alpha);
	}

	public void MovedFinish()
	{
		Destroy(_parent);
	}
}
