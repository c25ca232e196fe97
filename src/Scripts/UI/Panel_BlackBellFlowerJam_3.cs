/*
 * Runs a single-pass cooking sequence stored in stage. ProcessStage switches on it, the
 * mixed-oligo click sets 2, the saucepan click sets 4, and timed cases store the next value before
 * calling ProcessStage again through Invoke. The oligo click sets the slider to 0.5 and shows the
 * steam object; 1.2 s later the liquid appears, the oligo hides and the saucepan unlocks. One
 * saucepan click runs the fire for 3 s, then the steam for about 3 s while the slider gains 0.5.
 * After that the steam hides and the stamp appears. OnDisable restores the oligo's Awake position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Panel_BlackBellFlowerJam_3 : MonoBehaviour
{

	private Animator		mixOligoAnimator;
	private Button			mixOligoBtn;
	private Vector3			vMixOligoOriPos;

	private Animator		saucepanAnimator;
	private Button			saucepanBtn;
	//	SteamContainer
	private Animator		blackLiquefyAnimator;
	private Animator		fireAnimator;
	private Animator		steamAnimator;
	//	Slider
	private Slider			slider;

	//	Stamp
	private GameObject		stampObject;

	public int				stage = 0;

	// Use this for initialization
	void Awake() 
	{
		//	get control of the mixed oligo
		mixOligoAnimator = this.transform.FindChild ("Container_bg/Image_MixOligo").GetComponent<Animator> ();
		mixOligoBtn = this.transform.FindChild ("Container_bg/Image_MixOligo").GetComponent<Button> ();
		vMixOligoOriPos = this.transform.FindChild ("Container_bg/Image_MixOligo").transform.localPosition;

		//	get control of the saucepan
		saucepanAnimator = this.transform.FindChild ("Container_bg/Image_Saucepan").GetComponent<Animator> ();
		saucepanBtn = this.transform.FindChild ("Container_bg/Image_Saucepan").GetComponent<Button> ();

		//	steam container control
		fireAnimator = this.transform.FindChild ("Container_bg/Image_Fire").GetComponent<Animator> ();
		blackLiquefyAnimator = this.transform.FindChild ("Container_bg/Image_BlackLiquefy").GetComponent<Animator> ();
		steamAnimator = this.transform.FindChild ("Container_bg/Image_Steam").GetComponent<Animator> ();
		// The steam object starts hidden; stages 2 and 5 turn it on and stage 6 turns it off
		// again.
		steamAnimator.gameObject.SetActive( false );

		//	get control of the slider
		slider = this.transform.FindChild ("Slider").GetComponent<Slider> ();

		//	get control of the stamp
		stampObject = this.transform.FindChild ("Container_bg/Image_Stamp").gameObject;
		stampObject.SetActive (false);

		//	Set listners
		UnityAction callBellFlower = () => { OnClickMeBellFlower(); };
		mixOligoBtn.onClick.AddListener (callBellFlower);

		UnityAction callSteamer = () => { OnClickMeSteamer(); };
		saucepanBtn.onClick.AddListener (callSteamer);
	}

	void Start()
	{

	}

	void OnEnable()
	{
		this.mixOligoAnimator.GetCurrentAnimatorClipInfo(0).Initialize();
		this.saucepanAnimator.GetCurrentAnimatorClipInfo (0).Initialize ();

		// Stage 3 deactivates the mixed oligo, so each enable reactivates it before playing Init.
		mixOligoAnimator.gameObject.SetActive (true);
		mixOligoAnimator.Play ("Init");
		saucepanAnimator.Play ("Init");

		mixOligoBtn.interactable = false;
		saucepanBtn.interactable = false;

		stage = 1;
		ProcessStage ();
	}

	void OnDisable()
	{
		this.transform.FindChild ("Container_bg/Image_MixOligo").transform.localPosition = vMixOligoOriPos;
	}

	void ProcessStage()
	{
		switch (stage) 
		{
		case 1:
			stampObject.SetActive (false);

			//	Initialize of mixed oligo.
			mixOligoAnimator.Play ("ClickMe");
			mixOligoBtn.interactable = true;
			break;
		case 2:
			steamAnimator.gameObject.SetActive( true );

			slider.value = 0.5f;
			mixOligoAnimator.Play ("FallingDown");
			mixOligoBtn.interactable = false;

			stage = 3;
			Invoke ("ProcessStage", 1.2f);

			break;
		case 3:
			blackLiquefyAnimator.Play("Appear");
			mixOligoAnimator.gameObject.SetActive (false);
			saucepanAnimator.Play("ClickMe");
			saucepanBtn.interactable = true;

			break;
		// Only one saucepan click is needed: this case schedules case 5 after 3 s without checking
		// the slider, and the button stays locked from here on.
		case 4:
			saucepanAnimator.Play ("Init");
			saucepanBtn.interactable = false;
			fireAnimator.Play ("Active");

			stage = 5;
			Invoke ("ProcessStage", 3.0f);
			
			break;
		case 5:
			fireAnimator.Play ("Init");
			saucepanAnimator.Play ("Init");

			steamAnimator.gameObject.SetActive ( true );
			steamAnimator.Play ("Active");
			// Trace: 0.5 from stage 2 plus 0.5 here gives 1.0; the slider is never tested, so the
			// stamp follows whatever its value.
			slider.value += 0.5f;

			stage = 6;
			Invoke ("ProcessStage", 3.034f);

			break;
		case 6:
			//	setting stamp
			steamAnimator.Play ("Init");

			steamAnimator.gameObject.SetActive( false );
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
	/// ProcessStage never calls this. It plays a deactivate clip for stage 0 or 1, then alternates
	/// stage between 0 and 1, wrapping any value above 1 to 0.
	/// </summary>
	void NextStep()
	{
		if (0 == stage) {
			mixOligoAnimator.Play ("DeactiveWaterDrop");
		}
		else if (1 == stage) {
			saucepanAnimator.Play ("DeactiveBasket");
		}
        
		stage++;
		if (1 < stage) {
			stage = 0;
		}
	}
}
