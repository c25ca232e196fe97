/*
 * Switches every child LineRenderer, gathered once in Awake, on or off together.
 */
using UnityEngine;

public class BoundaryControl : MonoBehaviour {

	LineRenderer[] lasers;
		
	void Awake () {
		lasers = GetComponentsInChildren<LineRenderer>();
	}

	public void OnSectorBoundaryActivate (bool isActive) {
		for(int i=0;i<lasers.Length;i++){
			lasers[i].enabled = isActive;
		}
	}
}
