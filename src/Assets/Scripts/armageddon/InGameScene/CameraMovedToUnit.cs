using UnityEngine;

public class CameraMovedToUnit : MonoBehaviour {

    public TouchCamera _cam;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Asks the camera to move to this object's position, treating it as a building.
    /// </summary>
    void CameraZoomInMoved()
    {
        _cam.SetCameraMovedToUnit(CreateObjectType.Building, this.gameObject.transform.position);
    }
}
