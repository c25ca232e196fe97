/*
 * Holds Inspector references to two buff objects and their text labels, with no behavior of its
 * own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_buff_check : MonoBehaviour {

    public GameObject objBuffA;
    public Text szBuffA;

    public GameObject objBuffB;
    public Text szBuffB;

	// Use this for initialization
	void Start () {
    }
	
	
}
