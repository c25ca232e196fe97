/*
 * Letterboxes or pillarboxes the camera so its viewport keeps the target aspect ratio, centred on
 * screen. The adjustment waits one frame, then sets isInitialized.
 */
using UnityEngine;
using System.Collections;

public class ResizeCamera : MonoBehaviour {

	public Camera myCamera;
	public float targetWidth = 1280.0f;
	public float targetHeight = 720.0f;
	
	public bool isInitialized {get; protected set;}
	
	
	void Awake()
	{
		isInitialized = false;
		if (myCamera == null) { myCamera = GetComponent<Camera>(); }
	}
	
	
	void Start()
	{
		StartCoroutine(InitCamera());
	}
	
    
	/// <summary>
	/// With 1280x720 (1.778) on a 4:3 screen (1.333), scaleheight is 0.75, giving height 0.75 and y
	/// 0.125. A 2:1 screen gives scaleheight 1.125, width 0.889 and x 0.056.
	/// </summary>
	IEnumerator InitCamera()
	{
		yield return 0;
		
		if (myCamera != null)
		{
			float targetaspect	= targetWidth / targetHeight;
	        float windowaspect	= (float)Screen.width / (float)Screen.height;
	        float scaleheight	= windowaspect / targetaspect;
			
	        if (scaleheight < 1.0f)
	        {
	            Rect rect	= myCamera.rect;
				
	            rect.width	= 1.0f;
	            rect.height	= scaleheight;
	            rect.x		= 0;
	            rect.y		= (1.0f - scaleheight) / 2.0f;
				
	            myCamera.rect	= rect;
	        }
	        else
	        {
				float scalewidth	= 1.0f / scaleheight;
				
	            Rect rect	= myCamera.rect;
				
	            rect.width	= scalewidth;
	            rect.height	= 1.0f;
	            rect.x		= (1.0f - scalewidth) / 2.0f;
	            rect.y		= 0;
				
	            myCamera.rect = rect;
	        }
		}
		
		isInitialized = true;
	}
	
	
	public Rect rect
	{
		get { return myCamera.rect; }
		set { myCamera.rect = value; }
	}
}
