using UnityEngine;

/// <summary>
/// 
/// 명절이벤트 - 구름 공전
/// 
/// </summary>
public class CloudRot : MonoBehaviour
{
	// Use this for initialization
	void Start() {
	}
	
	// Update is called once per frame
	void Update() {
		// Scaled by deltaTime, so the spin is frame-rate independent: -1 degree per second about
		// Y, 3 about Z.
		transform.Rotate (new Vector3(0f, -1f, 3f) * Time.deltaTime);
	}
}
