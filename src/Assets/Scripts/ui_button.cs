/*
 * The pointer-down and click handlers have empty bodies; the only behavior is Start storing
 * btnText's world position in orgPos, which requires btnText to be assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ui_buttion : MonoBehaviour, IPointerClickHandler, IPointerDownHandler {

	Vector3 orgPos = Vector3.zero;

	public Text btnText;
	public Text[] btnTextSub;
	Vector3[] subPos;
	public int DnPixel = 4;

	// Use this for initialization
	void Start () {
		orgPos = btnText.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnPointerDown(PointerEventData eventData)
	{			
	}

	public void OnPointerClick(PointerEventData eventData)
	{
	}

    
    
}
