/*
 * Every frame, the attached RawImage is hidden while its rectangle lies wholly outside the main
 * camera's viewport, and shown again otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoHide : MonoBehaviour {

	RawImage	rawImg;
	RectTransform	rectTrans;
	Vector3			stPos;
	Vector3[]		corners;
	
	void Start()
	{
		rawImg		= this.transform.GetComponent<RawImage>();
		rectTrans	= this.transform.GetComponent<RectTransform>();
		corners		= new Vector3[4];
	}

	void Update()
	{
		rectTrans.GetWorldCorners( corners );

		// Corner 1 is top-left: if it lies right of or below the view, the whole rectangle does
		// too.
		stPos = Camera.main.WorldToViewportPoint( corners[1] );
		if( stPos.x > 1.0f ){
			rawImg.enabled = false;
			return;
		}
		if( stPos.y < 0.0f ){
			rawImg.enabled = false;
			return;
		}
		stPos = Camera.main.WorldToViewportPoint( corners[3] );
		if( stPos.x < 0.0f ){
			rawImg.enabled = false;
			return;
		}
		if( stPos.y > 1.0f ){
			rawImg.enabled = false;
			return;
		}
		rawImg.enabled = true;
	}
}
