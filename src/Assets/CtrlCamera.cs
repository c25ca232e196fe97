/*
 * Forwards camera moves to a TouchCamera and shows or hides two zoom-in GUI panels.
 */
using UnityEngine;

public class CtrlCamera : MonoBehaviour
{
	public TouchCamera _cam;
	public GameObject _ZoomInGui;
	public GameObject _ZoomInProsGui;
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void SetOnZoomInGUI()
	{
		_ZoomInGui.SetActive( true );
	}
	public void SetOnZoomInProsGUI()
	{
		_ZoomInProsGui.SetActive( true );
	}

	public void SetOffZoomInGUI()
	{
		// Hides both panels, whereas each show method turns on only its own panel.
		_ZoomInGui.SetActive( false );
		_ZoomInProsGui.SetActive( false );
	}

	public void SetCameraMovedToUnit( CreateObjectType type,Vector3 _UnitPos )
	{
		_cam.SetCameraMovedToUnit( type,_UnitPos );
	}

	/// <summary>
	/// This overload moves no camera and only redraws the default town UI, while the Vector3
	/// overload delegates to the camera.
	/// </summary>
	public void SetCameraMovedToBack()
	{
		SceneManager.Instance().DrawGUI( SceneUI.Town_Default );
	}

	public void SetCameraMovedToBack( Vector3 transTos )
	{
		_cam.SetCameraMovedToBack( transTos );
	}

	public void MovedCenterPosition()
	{
		_cam.MovedCenterPosition();
	}
}
