/*
 * Runs a five-step process chain in which each step's button must be clicked in order, while pipe
 * and step animators show progress. Init splits an "id:flag" string and keeps the first field as
 * curID. If the flag is "1" it resets the chain; otherwise DontProcess jumps straight to the
 * finished view. Each OnClickProcess call locks its own step, and 1 s later, through Invoke, the
 * matching DisplayStep method unlocks the next. The last step shows the result sprite from
 * DataManager and, 1 s after that, sends OnCompleteProcess to the grandparent transform.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UI_GarsalioPouch : MonoBehaviour
{
	// Step animators
	Animator animProcess_0;
	Animator animProcess_1;
	Animator animProcess_2;
	Animator animProcess_3;
	Animator animProcess_4;
	
	Animator animPipe_00;
	Animator animPipe_01;
	Animator animPipe_02;
	Animator animPipe_03;
	Animator animPipe_04;

	// Cover Buttons
	Button btnProcess_0;
	Button btnProcess_1;
	Button btnProcess_2;
	Button btnProcess_3;
	Button btnProcess_4;

	// Display produced item
	Image imgResult;

	// Item ID
	private string curID;

	void Awake()
	{
		// Initialize step animators
		Transform trHighlight;
		// Step order follows these lookups, not the numbers in the object names: steps 0 to 4 use
		// ProcessType_06, _03, _07, _04 and _08. Each step's animator sits on the parent of its
		// Button child.
		trHighlight = this.transform.FindChild("ProcessType_06/Button");
		animProcess_0 = trHighlight.parent.GetComponent<Animator> ();
		btnProcess_0 = trHighlight.GetComponent<Button>();
		
		trHighlight = this.transform.FindChild("ProcessType_03/Button");
		animProcess_1 = trHighlight.parent.GetComponent<Animator> ();
		btnProcess_1 = trHighlight.GetComponent<Button>();

		trHighlight = this.transform.FindChild("ProcessType_07/Button");
		animProcess_2 = trHighlight.parent.GetComponent<Animator> ();
		btnProcess_2 = trHighlight.GetComponent<Button>();

		trHighlight = this.transform.FindChild("ProcessType_04/Button");
		animProcess_3 = trHighlight.parent.GetComponent<Animator> ();
		btnProcess_3 = trHighlight.GetComponent<Button>();

		trHighlight = this.transform.FindChild("ProcessType_08/Button");
		animProcess_4 = trHighlight.parent.GetComponent<Animator> ();
		btnProcess_4 = trHighlight.GetComponent<Button>();
		
		animPipe_00 = this.transform.FindChild ("Pipe_0_Vertical").GetComponent<Animator>();
		animPipe_01 = this.transform.FindChild ("Pipe_1_Horizontal").GetComponent<Animator>();
		animPipe_02 = this.transform.FindChild ("Pipe_2_Vertical").GetComponent<Animator>();
		animPipe_03 = this.transform.FindChild ("Pipe_3_Horizontal").GetComponent<Animator>();
		animPipe_04 = this.transform.FindChild ("Pipe_4_Vertical").GetComponent<Animator>();

		imgResult = this.transform.FindChild ("Image_Result").GetComponent<Image> ();
	}

	public void Init( string id )
	{
		// Example: "X:1" gives curID "X" and a fresh chain, while "X:0" shows the result at once.
		// An id with no colon leaves one element, so strID[1] throws IndexOutOfRangeException; any
		// fields after the second are ignored.
		string[] strID = id.Split (':');
		curID = strID [0];
		if (0 == strID [1].CompareTo ("1")) {						//	Test display status of the item
		
			//	Initialize step sequence
			imgResult.enabled = false;
			btnProcess_0.enabled = true;
			btnProcess_1.enabled = false;
			btnProcess_2.enabled = false;
			btnProcess_3.enabled = false;
			btnProcess_4.enabled = false;

			//	Initialize animator
			animPipe_00.Play("Deactivate");
			animPipe_01.Play("Deactivate");
			animPipe_02.Play("Deactivate");
			animPipe_03.Play("Deactivate");
			animPipe_04.Play("Deactivate");
			
			animProcess_0.Play("TouchMe");
			animProcess_1.Play("Disable");
			animProcess_2.Play("Disable");
			animProcess_3.Play("Disable");
			animProcess_4.Play("Disable");

		} else {
			DontProcess();
		}
	}

	/// <summary>
	/// Shows the chain as already finished: every button is off, every pipe is active and the
	/// result sprite comes from curID, which Init sets before calling this.
	/// </summary>
	private void DontProcess()
	{
		//	Lock all buttons
		
		btnProcess_0.enabled = false;
		btnProcess_1.enabled = false;
		btnProcess_2.enabled = false;
		btnProcess_3.enabled = false;
		btnProcess_4.enabled = false;

		animPipe_00.Play ("Activate");
		animPipe_01.Play ("Activate");
		animPipe_02.Play ("Activate");
		animPipe_03.Play ("Activate");
		animPipe_04.Play ("Activate");

		animProcess_0.Play("Disable");
		animProcess_1.Play("Disable");
		animProcess_2.Play("Disable");
		animProcess_3.Play("Disable");
		animProcess_4.Play("Disable");

		imgResult.enabled = true;
		imgResult.sprite = DataManager.Instance.GetImageSprite( curID );

	}

	/// <summary>
	/// Only the clicked step's own button is locked here; the next button is enabled by the delayed
	/// DisplayStep call, so after Init the steps open one at a time. Values outside 0 to 4 do
	/// nothing.
	/// </summary>
	public void OnClickProcess( int no )
	{
		switch (no) {
		case 0:
			btnProcess_0.enabled = false;
			animPipe_00.Play("Activate");
			animProcess_0.Play("Disable");
			Invoke("DisplayStep0", 1.0f);
			break;
		case 1:
			btnProcess_1.enabled = false;
			animPipe_01.Play("Activate");
			animProcess_1.Play("Disable");
			Invoke("DisplayStep1", 1.0f);
			break;
		case 2:
			btnProcess_2.enabled = false;
			animPipe_02.Play("Activate");
			animProcess_2.Play("Disable");
			Invoke ("DisplayStep2", 1.0f);
			break;
		case 3:
			btnProcess_3.enabled = false;
			animProcess_3.Play("Disable");
			animPipe_03.Play("Activate");
			Invoke("DisplayStep3", 1.0f);
			break;
		case 4:
			btnProcess_4.enabled = false;
			animProcess_4.Play("Disable");
			animPipe_04.Play("Activate");
			Invoke("DisplayStep4", 1.0f);
			break;
		}
	}

	private void DisplayStep0() 
	{
		btnProcess_1.enabled = true;
		animProcess_1.Play ("TouchMe");
	}

	private void DisplayStep1() 
	{
		btnProcess_2.enabled = true;
		animProcess_2.Play ("TouchMe");
	}

	private void DisplayStep2() 
	{
		btnProcess_3.enabled = true;
		animProcess_3.Play ("TouchMe");
	}

	private void DisplayStep3() 
	{
		btnProcess_4.enabled = true;
		animProcess_4.Play ("TouchMe");
	}

	private void DisplayStep4() 
	{
		imgResult.enabled = true;
		imgResult.sprite = DataManager.Instance.GetImageSprite( curID );

		Invoke ("CompleteProcess", 1.0f);
	}

	/// <summary>
	/// Uses SendMessage with its default options, so Unity reports an error if nothing on the
	/// grandparent object handles OnCompleteProcess; this panel must sit at least two levels below
	/// that object.
	/// </summary>
	private void CompleteProcess()
	{
		// Pass to upper layer
		transform.parent.parent.SendMessage ("OnCompleteProcess");
	}

}
