using UnityEngine;

public class BuildCollider2D : MonoBehaviour {

	public BuildActive _act;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Reacts only to a left-button press while a "Pointer"-tagged collider overlaps.
	/// </summary>
	void OnTriggerStay2D(Collider2D other)
	{
		if(other.tag == "Pointer" && Input.GetMouseButtonDown(0))
		{
		}
	}

}
