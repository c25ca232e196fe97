/*
 * Shows a logo-and-background loading screen whose two images are enabled and disabled together
 * with the component; OnActiveLoading replays the logo animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameLoading : MonoBehaviour {
	Image		background;
	Image		logo;

	Animator anim;
//-----------------------------------------------------------------
//unity function
//-----------------------------------------------------------------	
	void Awake () {
		background = transform.FindChild("background").GetComponent<Image>();
		logo = transform.FindChild("logo").GetComponent<Image>();
		
		anim = transform.FindChild("logo").GetComponent<Animator>();
		// Scales playback so that a clip ten seconds long at normal speed ends in LoadingDelay
		// seconds; with a delay of 5 the speed is 2.
		anim.speed = 10.0f / DataManager.Instance.LoadingDelay;
	}

	void OnEnable(){
		background.enabled = true;
		logo.enabled = true;
	}

	void OnDisable(){
		background.enabled = false;
		logo.enabled = false;
	}

//-----------------------------------------------------------------
//custom function
//-----------------------------------------------------------------
	public void OnActiveLoading(){
		anim.Play("logoBlowUp");
	}
}
