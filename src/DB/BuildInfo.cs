using UnityEngine;

/// <summary>
/// Holds a build table row and a scratch string. It has no behaviour.
/// </summary>
public class BuildInfo : MonoBehaviour {

	public DataManager			db;
	[HideInInspector]
	public Tbl_Base_Build_Info	Base;
	[HideInInspector]
	public string				szTemp = string.Empty;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
}
