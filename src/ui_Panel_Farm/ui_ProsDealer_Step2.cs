/*
 * Every frame, shows each of the four square images only while its toggle is on, and records in
 * nSquare the highest index that is on, or -1 when none is; Init turns all four off.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_Pros_Dealer_Step2 : MonoBehaviour {

	public				Toggle[]		btnSquare;
	public				GameObject[]    imgSquare;
	int nSquare = -1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		bool bCheck = false;
		for (int i = 0; i < 4; i ++)
		{
			imgSquare[i].SetActive(btnSquare[i].isOn);
			if(btnSquare[i].isOn)
			{
				nSquare = i;
				bCheck = true;
			}
		}

		if (bCheck == false)
			nSquare = -1;

	}

	public void Init()
	{
		for (int i = 0; i < 4; i ++)
		{
			btnSquare[i].isOn = false;
			imgSquare[i].SetActive(false);
		}
	}
}
