/*
 * Manages selection of up to maxSelectCnt entries in a scroll list. Each child control is paired
 * by index with a loaded ProsInfo asset, and selection flags are kept per control. OnClickPros
 * toggles an entry by name and sends matching select or deselect messages to both the control and
 * targetSlot. OnEnable scrolls back to x = 0 and clears the flags and count.
 */
using UnityEngine;

public class ui_scrollProsManager : MonoBehaviour {
	
	private ProsInfo[] prosInfo;
	private ui_prosInfoControl[] infoCtrl;
	
	private bool[] selectedFlag;
	
	public int maxSelectCnt;
	private int curSelectCnt;
	
	public Transform targetSlot;
	
	void Awake()
	{
		prosInfo = Resources.LoadAll<ProsInfo>("GameData/Pros");
	
		infoCtrl = GetComponentsInChildren<ui_prosInfoControl>();
		selectedFlag = new bool[infoCtrl.Length];
		
		// A value of 0, including one never set in the inspector, becomes a limit of 3.
		if(maxSelectCnt == 0)
		{
			maxSelectCnt = 3;
		}
		
		if(targetSlot == null)
		{
			targetSlot = transform.Find("UI/Panel_Town/AllPanel_Adventure/Middle/ProsSlot");
		}
	}
		
	void OnEnable()
	{
		transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
		
		for(int i=0; i<selectedFlag.Length; i++)
		{
			selectedFlag[i] = false;
		}
		
		curSelectCnt = 0;
	}
	
	void Start()
	{
		for(int i=0; i<infoCtrl.Length; i++)
		{
			// Pairs assets and controls by position, so there must be at least as many ProsInfo
			// assets as child controls.
			infoCtrl[i].SendMessage("OnRecieveInfo", prosInfo[i]);
		}
	}
	
	public void OnClickPros(string name)
	{
		for(int i=0; i<infoCtrl.Length; i++)
		{
			if(prosInfo[i].GameName == name)
			{
				if(!selectedFlag[i])
				{
					// When the limit is reached, clicking another unselected entry does nothing.
					if(curSelectCnt < maxSelectCnt)
					{
						infoCtrl[i].SendMessage("OnSelectPros", true);
						selectedFlag[i] = true;
						curSelectCnt++;
						
						targetSlot.SendMessage("OnSelectPros", prosInfo[i]);
					}
				}
				else
				{
					infoCtrl[i].SendMessage("OnSelectPros", false);
					selectedFlag[i] = false;
					curSelectCnt--;
					
					targetSlot.SendMessage("OnDeselectPros", prosInfo[i]);
				}
				// Only the first entry with the matching name is toggled.
				break;
			}
		}
	}
}
