/*
 * Draws a yellow wire box of the collider's bounds while flagged, and forwards a mouse release to
 * the parent as OnTouchBuilding.
 */
using UnityEngine;

public class BuildingCollider : MonoBehaviour {
	public bool _bIsSelected = true;

	void Awake () {

	}
	
	void OnDrawGizmos(){
		if(_bIsSelected){
			Gizmos.color = Color.yellow;
			Gizmos.DrawWireCube(transform.position, GetComponent<Collider>().bounds.size);
		}
	}
	
	void OnMouseUp(){
		transform.parent.SendMessage("OnTouchBuilding", SendMessageOptions.DontRequireReceiver);
	}
}
