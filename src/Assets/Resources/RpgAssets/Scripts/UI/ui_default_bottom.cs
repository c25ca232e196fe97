/*
 * Drives a row of main buttons and their speech bubbles. ButtonDown lifts the pressed button and
 * records which one it is. Update puts every button back when the mouse is released. While no
 * button is held, Update also rescales the stored button positions whenever the screen size
 * changes. SelectMainButton opens the matching screen, and both it and ButtonClick reroll every
 * bubble's text. All of these actions share btnIndex, isButtonDown and orgPos.
 */
using UnityEngine;

public class ui_default_bottom : MonoBehaviour {
	
	public RectTransform[] btnTrans;
	private Vector3[] orgPos;
	private float orgWidth;
	private float orgHeight;
	/// <summary>
	/// Holds the index of the pressed button, or -1 when none is pressed. ButtonDown only accepts a
	/// press while this is -1.
	/// </summary>
	private int btnIndex = -1;
	
	public ui_default_ProsesText[] bubbleText;

	
	/// <summary>
	/// Set by ButtonDown and cleared on mouse release. Resize handling is skipped while it is set,
	/// so a raised button is not rescaled.
	/// </summary>
	private bool isButtonDown = false;
	public Transform targetAdv;
	
	
	void Awake()
	{
		// If no target is assigned in the Inspector, the code falls back to a child named
		// "BtnAdven".
		if(targetAdv == null)
		{
			 targetAdv = transform.FindChild ("BtnAdven");
		}
		
	}
	
	void Start () {

		orgWidth = Screen.width;
		orgHeight = Screen.height;	
		orgPos = new Vector3[btnTrans.Length];
		for (int i = 0; i < btnTrans.Length; i++) 
		{
			// These positions are the rest positions that mouse release and resizing work from, so
			// Start must run before any press.
			orgPos [i] = btnTrans [i].position;
		}

		for (int i = 0; i < bubbleText.Length; i++)
		{
			bubbleText[i].SetRandomScript ();
		}

	}
	
	/// <summary>
	/// Runs 0.1 seconds after release through Invoke, so a new ButtonDown is refused until then.
	/// </summary>
	void CheckBtnIndex()
	{
		if (isButtonDown == false && btnIndex != -1) 
		{
			btnIndex = -1;
		}
	}
	
	void Update () {
		
		if (isButtonDown && Input.GetMouseButtonUp (0)) {
			for (int i = 0; i < btnTrans.Length; i++) {
				// Every button is restored, not just btnIndex, because every orgPos entry is a
				// rest position.
				if (btnTrans [i].position != orgPos [i]) {
					btnTrans [i].position = orgPos [i];
				}
			}
			isButtonDown = false;
			Invoke ("CheckBtnIndex", 0.1f);
		}

		if (!isButtonDown)
		{
			if( orgWidth != Screen.width || orgHeight != Screen.height)
			{
				for( int i = 0 ; i < btnTrans.Length ; ++i )
				{
					// Each axis is scaled by the ratio of new to old screen size. For example, x =
					// 100 at width 800 becomes 200 at width 1600. The result is then stored as the
					// new rest position.
					btnTrans[i].position = new Vector3( orgPos[i].x * Screen.width /orgWidth , orgPos[i].y *  Screen.height/orgHeight, orgPos[i].z );
					orgPos[i] = btnTrans[i].position;
					
				}
				
				orgWidth = Screen.width;
				orgHeight = Screen.height;
				
			}
		}
	}

	public void ButtonDown( string idx )
	{
		// Presses are ignored while GameManager has an object, crop field or deco object selected
		// for moving.
		if (GameManager.Instance().isObjectSelectMoved == null && GameManager.Instance().isCropFieldSelectMoved == null 
		    && GameManager.Instance().isDecoObjectSelectMoved == null)
		{
		if (btnIndex == -1)
		{
			// The index arrives as a string from the UI event and must parse to a valid btnTrans
			// index.
			btnIndex = int.Parse(idx);
			orgPos[btnIndex] = btnTrans[btnIndex].position;
			// Raises the pressed button by 20 units. Update undoes this on mouse release.
			btnTrans[btnIndex].position = new Vector3( btnTrans[btnIndex].position.x, btnTrans[btnIndex].position.y +  20, btnTrans[btnIndex].position.z );
			isButtonDown = true;
		}
		}
		
		
	}
	

	public void ButtonDown()
	{
		print ("prams null");
	}

	public void ButtonClick()
	{
		if (GameManager.Instance().isObjectSelectMoved == null && GameManager.Instance().isCropFieldSelectMoved == null 
		    && GameManager.Instance().isDecoObjectSelectMoved == null)
		{
		
		for (int i = 0; i < bubbleText.Length; i++)
		{
			bubbleText[i].SetRandomScript ();
		}
		}
	}


    /// <summary>
    /// Case 0 sends OnClickProsUI to targetAdv without requiring a receiver. Cases 1 to 4 draw the
    /// matching town panel. Any other index draws nothing, but the bubbles are still rerolled
    /// below.
    /// </summary>
    public void SelectMainButton(int idx)
	{
		switch (idx)
		{
			case 0://adventure
            {
                //targetAdv SendMessage
                targetAdv.SendMessage("OnClickProsUI", SendMessageOptions.DontRequireReceiver);
            }
            break;

            

            case 1://engineer
                {
                    SceneManager.Instance().DrawGUI(SceneUI.Town_Pros_Engineer);
                }
                break;
            case 2://farmmer
                {
                    SceneManager.Instance().DrawGUI(SceneUI.Town_Pros_Farmer);
                }
                break;
            case 3://dealer
                {
                    SceneManager.Instance().DrawGUI(SceneUI.Town_Pros_Dealer);
                }
                break;
            case 4://transporter
                {
                    SceneManager.Instance().DrawGUI(SceneUI.Town_Pros_Transporter);
                }
                break;

                
		}

        for (int i = 0; i < bubbleText.Length; i++)
        {
            bubbleText[i].SetRandomScript();
        }
	}
}
