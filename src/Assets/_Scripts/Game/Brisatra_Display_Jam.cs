/*
 * Runs a five-step tap sequence on a UI panel and then shows a result image. Awake caches each
 * step's Button, the Animator on that button's parent, five pipe Animators and the result Image.
 * Init either resets the panel to step 0 or calls DontProcess for the finished look. Each click
 * locks its step and, after a one-second Invoke, unlocks the next. After the last step the sprite
 * for curID appears, and a second later the grandparent transform receives OnCompleteProcess.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Jam : MonoBehaviour
{
	/// <summary>
	/// Index n in each group belongs to the same step: its Animator, its pipe and its Button.
	/// </summary>
	Animator						animProcess_0, animProcess_1, animProcess_2, animProcess_3, animProcess_4;
	Animator						animPipe_00, animPipe_01, animPipe_02, animPipe_03, animPipe_04;
	Button							btnProcess_0, btnProcess_1, btnProcess_2, btnProcess_3, btnProcess_4;
	Image							imgResult;
	/// <summary>
	/// Key from the text before the first colon in Init, used to fetch the result sprite.
	/// </summary>
	private string 					curID;
	
	void Awake()
	{
		// The step order is ProcessType_06, 08, 05, 13, 12. The Animator is on each Button's
		// parent, and a missing path leaves null and throws on the next line.
		Transform trParent			= transform.FindChild("ProcessType_06/Button");
		animProcess_0 				= trParent.parent.GetComponent<Animator>();
		btnProcess_0 				= trParent.GetComponent<Button>();
		
		trParent					= transform.FindChild("ProcessType_08/Button");
		animProcess_1 				= trParent.parent.GetComponent<Animator>();
		btnProcess_1 				= trParent.GetComponent<Button>();
		
		trParent					= transform.FindChild("ProcessType_05/Button");
		animProcess_2 				= trParent.parent.GetComponent<Animator>();
		btnProcess_2 				= trParent.GetComponent<Button>();
		
		trParent					= transform.FindChild("ProcessType_13/Button");
		animProcess_3 				= trParent.parent.GetComponent<Animator>();
		btnProcess_3 				= trParent.GetComponent<Button>();
		
		trParent					= transform.FindChild("ProcessType_12/Button");
		animProcess_4 				= trParent.parent.GetComponent<Animator>();
		btnProcess_4 				= trParent.GetComponent<Button>();
		
		animPipe_00					= transform.FindChild("Pipe_0_Vertical").GetComponent<Animator>();
		animPipe_01					= transform.FindChild("Pipe_1_Horizontal").GetComponent<Animator>();
		animPipe_02					= transform.FindChild("Pipe_2_Vertical").GetComponent<Animator>();
		animPipe_03					= transform.FindChild("Pipe_3_Horizontal").GetComponent<Animator>();
		animPipe_04					= transform.FindChild("Pipe_4_Vertical").GetComponent<Animator>();
		
		imgResult					= transform.FindChild("Image_Result").GetComponent<Image>();
	}
	
	public void Init(string id)
	{
		// Needs at least one colon. "A:1" gives curID "A" and the flag "1"; without a colon,
		// strArray[1] throws.
		string[] strArray			= id.Split(':');
		curID						= strArray[0];
		
		//--- Check Limit
		if(strArray[1].CompareTo("1") == 0)
		{
			// hide image
			imgResult.enabled			= false;
			
			// enable button from start
			btnProcess_0.enabled		= true;
			btnProcess_1.enabled		= false;
			btnProcess_2.enabled		= false;
			btnProcess_3.enabled		= false;
			btnProcess_4.enabled		= false;
			
			// set the pipe properly
			animPipe_00.Play("Deactivate");
			animPipe_01.Play("Deactivate");
			animPipe_02.Play("Deactivate");
			animPipe_03.Play("Deactivate");
			animPipe_04.Play("Deactivate");
			
			// handling state
			animProcess_0.Play("TouchMe");
			animProcess_1.Play("Disable");
			animProcess_2.Play("Disable");
			animProcess_3.Play("Disable");
			animProcess_4.Play("Disable");
		}
		else
		{
			// Any flag other than exactly "1" skips the clicks and shows the end state.
			DontProcess();
		}
	}
	
	/// <summary>
	/// Same end state as the click chain: buttons off, pipes active, steps disabled and the result
	/// sprite shown. No OnCompleteProcess is sent.
	/// </summary>
	void DontProcess()
	{
		btnProcess_0.enabled			= false;
		btnProcess_1.enabled			= false;
		btnProcess_2.enabled			= false;
		btnProcess_3.enabled			= false;
		btnProcess_4.enabled			= false;
		
		animPipe_00.Play("Activate");
		animPipe_01.Play("Activate");
		animPipe_02.Play("Activate");
		animPipe_03.Play("Activate");
		animPipe_04.Play("Activate");
		
		animProcess_0.Play("Disable");
		animProcess_1.Play("Disable");
		animProcess_2.Play("Disable");
		animProcess_3.Play("Disable");
		animProcess_4.Play("Disable");
		
		imgResult.enabled				= true;
		imgResult.sprite 				= DataManager.Instance.GetImageSprite(curID);
	}
	
	/// <summary>
	/// no is the step index; values outside 0 to 4 match no case and do nothing.
	/// </summary>
	public void OnClickProcess(int no)
	{
		switch(no)
		{
		case 0:
			// Turning the Button off before the timer fires blocks a second click on this step.
			btnProcess_0.enabled		= false;
			animPipe_00.Play("Activate");
			animProcess_0.Play("Disable");
			// Invoke finds DisplayStep0 by its name string, so renaming it breaks the chain
			// silently. The delay lets the pipe animation play first.
			Invoke("DisplayStep0", 1.0f);
			break;
			
		case 1:
			btnProcess_1.enabled		= false;
			animPipe_01.Play("Activate");
			animProcess_1.Play("Disable");
			Invoke("DisplayStep1", 1.0f);
			break;
			
		case 2:
			btnProcess_2.enabled		= false;
			animPipe_02.Play("Activate");
			animProcess_2.Play("Disable");
			Invoke("DisplayStep2", 1.0f);
			break;
			
		case 3:
			btnProcess_3.enabled		= false;
			animProcess_3.Play("Disable");
			animPipe_03.Play("Activate");
			Invoke("DisplayStep3", 1.0f);
			break;
			
		case 4:
			btnProcess_4.enabled		= false;
			animProcess_4.Play("Disable");
			animPipe_04.Play("Activate");
			Invoke("DisplayStep4", 1.0f);
			break;
		}
	}
	
	/// <summary>
	/// Runs only from step 0's timer, so the steps unlock strictly in order.
	/// </summary>
	void DisplayStep0()
	{
		btnProcess_1.enabled		= true;
		animProcess_1.Play("TouchMe");
	}
	
	void DisplayStep1()
	{
		btnProcess_2.enabled		= true;
		animProcess_2.Play("TouchMe");
	}
	
	void DisplayStep2()
	{
		btnProcess_3.enabled		= true;
		animProcess_3.Play("TouchMe");
	}
	
	void DisplayStep3()
	{
		btnProcess_4.enabled		= true;
		animProcess_4.Play("TouchMe");
	}
	
	/// <summary>
	/// Final step. A click on step 4 at time t shows the result at t+1 s and sends completion at
	/// t+2 s.
	/// </summary>
	void DisplayStep4()
	{
		imgResult.enabled			= true;
		imgResult.sprite 			= DataManager.Instance.GetImageSprite(curID);
		Invoke("CompleteProcess", 1.0f);
	}
	
	void CompleteProcess()
	{
		// SendMessage calls OnCompleteProcess on every MonoBehaviour of the object two levels up.
		transform.parent.parent.SendMessage("OnCompleteProcess");
	}
}
