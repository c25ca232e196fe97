/*
 * Holds an inspector-assigned array of transforms. Start and Update are empty.
 */
using UnityEngine;

public class CastleMovedZone : MonoBehaviour {

	public Transform[] _moveZone;
	
	void Start () 
	{
	
	}
	

	void Update () 
	{
	
	}
}
