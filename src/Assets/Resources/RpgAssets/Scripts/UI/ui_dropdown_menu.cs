/*
 * Drives a dropdown that picks an inventory drop mode from 0 to 4. Init and OnMenu read the saved
 * index from PlayerPrefs and check the matching item toggle. SetDropMode applies a newly chosen
 * index: it updates the title, saves the index and notifies OnAction. SetDropMode also closes the
 * menu through this object's Toggle, which Init must fetch first.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

using System;




public class ui_dropdown_menu : MonoBehaviour {
	private Toggle _toggle;
	public GameObject stMenuObj;
	public Text szDropTitle;

	public Toggle[] item;
	
	[HideInInspector]
	public Action<int> OnAction;
	public Transform transArrow;
	/// <summary>
	/// Starts at -1, so the first SetDropMode always applies, even for index 0.
	/// </summary>
	private int tempIndex = -1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Init()
	{
		if(_toggle == null)
		{
			_toggle = gameObject.GetComponent<Toggle>();
			if(_toggle.isOn == true)
			{
				_toggle.isOn = false;
			}
		}
		
		// The saved index must lie within item's bounds.
		int nDropIndex = PlayerPrefs.GetInt("ppInvenDropMode", 0);
		item[nDropIndex].isOn = true;
		
		SetDropMode(nDropIndex);
	}

	public void SetDropMode(int _idx)
	{
		// Choosing the current mode again skips the title, save and callback, but the menu still
		// closes.
		if(tempIndex != _idx)
		{
			tempIndex = _idx;
			switch ( _idx )
			{
			case 0:
				szDropTitle.text = DataManager.Instance.GetLangString("200000" + 739);
				break;
			case 1:
				szDropTitle.text = DataManager.Instance.GetLangString("200000" + 740);
				break;
			case 2:
				szDropTitle.text = DataManager.Instance.GetLangString("200000" + 741);
				break;
			case 3:
				szDropTitle.text = DataManager.Instance.GetLangString("200000" + 742);
				break;
			case 4:
				szDropTitle.text = DataManager.Instance.GetLangString("200000" + 743);
				break;
			}
			
			PlayerPrefs.SetInt("ppInvenDropMode", _idx);
			PlayerPrefs.Save();
			
			if(OnAction != null)
				OnAction(_idx);
		}
		
		if(_toggle.isOn)
		{
			_toggle.isOn = false;
		}
	}

	public void OnMenu(bool isOn)
	{
		if(isOn == true)
		{
			stMenuObj.SetActive(true);

			int nDropIndex = PlayerPrefs.GetInt("ppInvenDropMode", 0);
			item[nDropIndex].isOn = true;
			// The quaternion with z = 1 and w = 0 is a 180-degree turn about z, which flips the
			// arrow. Closing restores the identity rotation.
			transArrow.localRotation = new Quaternion(0,0,1.0f,0);
		}
		else
		{
			stMenuObj.SetActive(false);
			
			transArrow.localRotation = new Quaternion(0,0,0,1.0f);
		}
	}
}
