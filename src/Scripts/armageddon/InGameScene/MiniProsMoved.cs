using UnityEngine;

public class MiniProsMoved : MonoBehaviour {

    public GameObject Switch;
    public MeshRenderer Render;

    public bool isCreator = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Runs every frame: creators show while Switch is active, others only while it is
        // inactive.
        if(isCreator)
        {
            Render.enabled = Switch.activeSelf;
        } else {
            Render.enabled = !Switch.activeSelf;
        }
	}
}
