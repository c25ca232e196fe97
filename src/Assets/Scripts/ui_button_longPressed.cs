/*
 * Calls OnAction(1) when pressed, then again after about one second of holding, then every 0.1
 * seconds until the pointer is released or leaves. touchBegin is reset after each call, so each
 * gap is measured from the previous call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ui_button_longPressed : MonoBehaviour , IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {

	[HideInInspector] public float touchBegin;
	
	public System.Action<int> OnAction = null;
	
	private bool isTouchDown = false;
	private bool flag12 = false;

	public void OnPointerDown(PointerEventData eventData) {
		touchBegin = Time.time;
		isTouchDown = true;
		flag12 = false;
		
		if (OnAction != null) {
			OnAction(1);
		}
	}
	
	public void OnPointerUp(PointerEventData eventData) {
		isTouchDown = false;
	}
	
	public void OnPointerExit(PointerEventData eventData) {
		isTouchDown = false;
	}

	void Update() {
		if (OnAction != null) {
			if (isTouchDown) {
				float delay = Time.time - touchBegin;

				// On the frame this branch fires, the check below also passes, because delay was
				// computed before touchBegin was reset, so OnAction runs twice in that frame.
				if (delay >= 1.0f && delay < 1.2f && !flag12) {
					flag12 = true;
					OnAction(1);
					touchBegin = Time.time;
				}

				if (delay >= 0.1f && flag12) {
					OnAction(1);
					touchBegin = Time.time;
				}
			}
		}
	}
	
}
