/*
 * Shows one of three event character models with an optional speech balloon, and forwards clicks
 * to the social commerce UI. Awake finds the UI and balloon by scene path and the three models by
 * child name, then hides the models. Init shows the model matching an id, and OnActiveBalloon
 * fills the balloon text.
 */
using UnityEngine;

public class EventProsManager : MonoBehaviour {
	
	public GameObject SocialCommerceUI;
	public GameObject BalloonText;
	public GameObject eventPros_0, eventPros_1, eventPros_2;

    /////////////////////////////////////
    // Awake 

	void Awake() 
	{
		SocialCommerceUI				= GameObject.Find("SceneManager/UI/Panel_Event/SocialCommerceUI");
		BalloonText						= GameObject.Find("EventPros/Canvas/Image_Balloon");

		eventPros_0						= transform.FindChild("C_businessman_M").gameObject;
		eventPros_1						= transform.FindChild("C_albagirl_W").gameObject;
		eventPros_2						= transform.FindChild("C_tradespeople_W").gameObject;
		
		eventPros_0.SetActive(false);
		eventPros_1.SetActive(false);
		eventPros_2.SetActive(false);
    }

	public void Init(string id)
	{
		eventPros_0.SetActive(false);
		eventPros_1.SetActive(false);
		eventPros_2.SetActive(false);
		
		// An id other than these three leaves every model hidden.
		switch(id)
		{
			case "100008601" : eventPros_0.SetActive(true); break;
			case "100008602" : eventPros_1.SetActive(true); break;
			case "100008603" : eventPros_2.SetActive(true); break;
		}
		
		BalloonText.SetActive(false);
	}

	public void OnClickEventPros()
	{
		// Forwarded through SendMessage to components on the found UI object.
		SocialCommerceUI.SendMessage("OnClickEventPros");
	}

	public void OnActiveBalloon(string speech)
	{
		BalloonText.SetActive(true);
		// The text goes into the first Text component found on the balloon or its children.
		BalloonText.GetComponentInChildren<UnityEngine.UI.Text>().text = speech;
	}
}
