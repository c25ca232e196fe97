/*
 * Walks a panel through a click-and-timer sequence kept in stage. ProcessStage switches on it, the
 * oligo click sets 2 and each blender click sets 4, and timed cases store the next value before
 * calling ProcessStage again through Invoke. OnEnable resets the clips, locks both buttons and
 * starts stage 1, which unlocks only the oligo. The oligo stays active throughout: it plays
 * Deactive once the blender takes over and Complete while the blender resets. OnDisable restores
 * the oligo's Awake position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Panel_BlackBellFlowerJam_2 : MonoBehaviour
{

	private Animator		oligoAnimator;
	private Button			oligoBtn;
	private Vector3			vOligoOriPos;

	private Animator		blenderAnimator;
	private Button			blenderBtn;
	//	Slider
	private Slider			slider;

	//	Stamp
	private GameObject		stampObject;

	public int				stage = 0;

	// Use this for initialization
	void Awake() 
	{
		//	get control of the oligo
		oligoAnimator = this.transform.FindChild ("Container_bg/Image_Oligo").GetComponent<Animator> ();
		oligoBtn = this.transform.FindChild ("Container_bg/Image_Oligo").GetComponent<Button> ();
		vOligoOriPos = this.transform.FindChild ("Container_bg/Image_Oligo").transform.localPosition;

		//	get control of the blender
		blenderAnimator = this.transform.FindChild ("Container_bg/Image_Blender").GetComponent<Animator> ();
		blenderBtn = this.transform.FindChild ("Container_bg/Image_Blender").GetComponent<Button> ();

		//	get control of the slider
		slider = this.transform.FindChild ("Slider").GetComponent<Slider> ();
        
		//	get control of the stamp
		stampObject = this.transform.FindChild ("Container_bg/Image_Stamp").gameObject;
		stampObject.SetActive (false);

		//	Set listners
		UnityAction callBellFlower = () => { OnClickMeBellFlower(); };
		// The oligo button calls OnClickMeBellFlower and the blender button calls
		// OnClickMeSteamer.
		oligoBtn.onClick.AddListener (callBellFlower);

		UnityAction callSteamer = () => { OnClickMeSteamer(); };
		blenderBtn.onClick.AddListener (callSteamer);
	}

	void Start()
	{

	}

	void OnEnable()
	{
		oligoAnimator.Play ("Init");
		blenderAnimator.Play ("Init");

		oligoBtn.interactable = false;
		blenderBtn.interactable = false;

		stage = 1;
		ProcessStage ();
	}

	void OnDisable()
	{
		this.transform.FindChild ("Container_bg/Image_Oligo").transform.localPosition = vOligoOriPos;
	}

	void ProcessStage()
	{
		switch (stage) 
		{
		case 1:
			stampObject.SetActive (false);

			//	Initialize of oligo.
			oligoAnimator.Play ("ClickMe");
			oligoBtn.interactable = true;

			break;
		case 2:
			slider.value = 0.4f;
			
			oligoAnimator.Play ("FallingDown");
			oligoBtn.interactable = false;
			
			stage = 3;
			// Stage becomes 3 before the delayed call, so after 1 s case 3 hands control to the
			// blender.
			Invoke ("ProcessStage", 1.0f);
			
			break;
		case 3:
			oligoAnimator.Play ("Deactive");
			blenderAnimator.Play ("ClickMe");
			blenderBtn.interactable = true;
			
			break;
		case 4:
			slider.value += 0.2f;
			
			blenderAnimator.Play ("Active");
			blenderBtn.interactable = false;
			
			// Trace: 0.4 plus three blender clicks gives 0.6, 0.8 and 1.0; only the click that
			// makes it 1.0 moves on to stage 5, and every other click returns to case 3.
			if (1.0f != slider.value) {
				stage = 3;	
			} else {
				stage = 5;
			}
			Invoke ("ProcessStage", 0.7f);
			
			break;
		case 5:
			blenderAnimator.Play ("Init");
			oligoAnimator.Play ("Complete");

			stage = 6;
			Invoke ("ProcessStage", 2.3f);
			
			break;
		case 6:
			//	setting stamp
			stampObject.SetActive (true);
			break;
		default:
			break;
		}
	}

	public void OnClickMeBellFlower()
	{
		Debug.LogError( "OnClick OnClickMeBellFlower()" );
		stage = 2;
		ProcessStage ();
	}
	
	public void OnClickMeSteamer()
	{
		Debug.LogError( "OnClick OnClickMeSteamer()");
		stage = 4;
		ProcessStage ();
	}

	/// <summary>
	/// ProcessStage never calls this. It plays a deactivate clip only for stage 0 or 1, then
	/// alternates stage between 0 and 1, wrapping any value above 1 to 0.
	/// </summary>
	void NextStep()
	{
		if (0 == stage) {
			oligoAnimator.Play ("DeactiveWaterDrop");
		}
		else if (1 == stage) {
			blenderAnimator.Play ("DeactiveBasket");
		}
        
		stage++;
		if (1 < stage) {
			stage = 0;
		}
	}
}
