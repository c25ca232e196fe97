using UnityEngine;
using System.Collections;

/// <summary>
/// 
/// 명절이벤트 - 구름 이동
/// 
/// </summary>
public class CloudMoved : MonoBehaviour
{
	public Transform[] path;

	// Use this for initialization
	void Start()
	{
		Moved();
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	public void Moved()
	{
		Vector3[] _path = new Vector3[path.Length];
		for (int i =0 ; i<path.Length ; i++)
		{
			_path[i] = path[i].position;
		}
		Hashtable hashTable = new Hashtable();
		hashTable.Add("path", _path);
		hashTable.Add("easetype", iTween.EaseType.linear);
		hashTable.Add("time", 180f);
		// Calling Moved again on completion loops the cloud along the path every 180 seconds;
		// waypoint positions are re-read each lap, so moved waypoints take effect on the next lap.
		hashTable.Add("oncomplete", "Moved");
		iTween.MoveTo(this.gameObject, hashTable);
	}
}
