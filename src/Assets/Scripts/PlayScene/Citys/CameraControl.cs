/*
 * Moves an orthographic camera to a highlight point. OnHighlightPoint copies the target position
 * and size and starts HighlightProcess, which records the start pose and raises the static
 * changeActiveFlag for duration seconds. Meanwhile LateUpdate eases position and orthographicSize
 * toward the target with SmoothStep. BuildingControl reads the shared static flag to ignore
 * building touches while the camera moves.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HighlightPoint{
	public Vector3 targetPoint;
	public float zoom;
	public float size;
}

public class CameraControl : MonoBehaviour {
	Camera _camera;

	// Highlight Option---------------------------------------------------------------
	HighlightPoint highlightPoint;
	float duration;
	// Highlight Option---------------------------------------------------------------

	// Default Option---------------------------------------------------------------
	Vector3 defaultPosition;
	float defaultZoom;
	float defaultSize;
	//------------------------------------------------------------------------------
	
	Vector3 oldPosition;
	public static bool changeActiveFlag;
	float changingTime;

	float oldSize;
	float oldZoom;

	void Awake () {
		_camera = this.GetComponent<Camera>();

		defaultPosition = transform.localPosition;
		defaultZoom = 1.0f;
		defaultSize = 5.0f;

		duration = CityManager.duration;

		highlightPoint = new HighlightPoint();
		highlightPoint.targetPoint = defaultPosition;
		highlightPoint.zoom = defaultZoom;
		highlightPoint.size = defaultSize;
		
		changeActiveFlag = false;
		
		changingTime = 0.0f;
	}

	void Start () {
		
	}
	
	void LateUpdate () {
		if(changeActiveFlag){
			changingTime += Time.deltaTime/duration;
			
			// SmoothStep eases in and out and clamps t; at t = 0.5 it gives the midpoint of the
			// old and target values.
			transform.localPosition = new Vector3(Mathf.SmoothStep(oldPosition.x,highlightPoint.targetPoint.x,changingTime),
			                                     Mathf.SmoothStep(oldPosition.y,highlightPoint.targetPoint.y,changingTime),
			                                     Mathf.SmoothStep(oldPosition.z,highlightPoint.targetPoint.z,changingTime));

			_camera.orthographicSize = Mathf.SmoothStep(oldSize,highlightPoint.size,changingTime);
		}
	}
	
	// Call from building
	public void OnHighlightPoint(HighlightPoint hp){
		// StartCoroutine runs HighlightProcess up to its first yield at once, so the flag is
		// already set and a second request in the same frame is ignored.
		if(!changeActiveFlag){
			highlightPoint.targetPoint = hp.targetPoint;
			highlightPoint.size = hp.size;

			StartCoroutine("HighlightProcess");
		}
	}
	
	// Interpolation Process
	IEnumerator HighlightProcess(){
		changeActiveFlag = true;
		changingTime = 0.0f;
		
		oldPosition = transform.localPosition;
		oldSize = _camera.orthographicSize;
		
		yield return new WaitForSeconds(duration);
		
		changeActiveFlag = false;
	}
}
