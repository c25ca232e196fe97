using UnityEngine;

/// <summary>
/// Start and Update are empty, so attaching this changes nothing.
/// </summary>
public class clook_test : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
