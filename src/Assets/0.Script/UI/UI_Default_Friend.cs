/*
 * Builds a prev/next friend switcher for the friend farm scene. It reads Dict_Friend_List in
 * enumeration order into two parallel lists and finds callFriendID in them. It then shows the
 * neighbouring friends' character portraits on the arrows that apply. A prev or next click sets
 * callFriendID and reloads the friend farm scene 0.3 s later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UI_Default_Friend : MonoBehaviour
{
	/// <summary>
	/// Only the parents of these images are shown or hidden; a parent's activeSelf later decides
	/// whether its portrait is loaded.
	/// </summary>
	public Image					prevFriend;
	public Image					nextFriend;
	
	int								idxPrev;
	int								idxNext;
	
	/// <summary>
	/// Kept parallel: the same index holds one friend's user ID and that friend's character ID.
	/// </summary>
	List<string>					listFrinedIDList;
	List<string>					listFrinedCharIDList;
	
	void Awake()
	{
		listFrinedIDList = new List<string>();
		listFrinedCharIDList = new List<string>();
	}
	
	void Start()
	{
		Init();
	}
	
	void Init()
	{
		listFrinedIDList.Clear();
		listFrinedCharIDList.Clear();
		
		if(DataManager.Instance.Dict_Friend_List == null)
		{
			prevFriend.transform.parent.gameObject.SetActive(false);
			nextFriend.transform.parent.gameObject.SetActive(false);
			return;
		}
		
		foreach(var element in DataManager.Instance.Dict_Friend_List)
		{
			Dictionary<string, object> tmpDict = (Dictionary<string, object>)element.Value;
			
			listFrinedIDList.Add(tmpDict["User_ID"].ToString());
			listFrinedCharIDList.Add(tmpDict["Char_ID"].ToString());
		}
		
		// With zero or one friend there is no neighbour, so both arrows stay hidden.
		if(listFrinedIDList.Count <= 1)
		{
			prevFriend.transform.parent.gameObject.SetActive(false);
			nextFriend.transform.parent.gameObject.SetActive(false);
			return;
		}
		
		if(listFrinedIDList.Count >= 2)
		{
			bool isFound = false;
			
			// For example, with 4 friends and the match at index 2, idxPrev is 1 and idxNext is 3
			// and both arrows show. At index 0 only next shows (idxNext 1), and at index 3 only
			// prev shows.
			for(int i=0;i<listFrinedIDList.Count;i++)
			{
				if(listFrinedIDList[i] == DataManager.Instance.callFriendID)
				{
					if(i == 0)
					{
						isFound = true;
						prevFriend.transform.parent.gameObject.SetActive(false);
						nextFriend.transform.parent.gameObject.SetActive(true);
						
						idxNext = i + 1;
						break;
					}
					else if(i == listFrinedIDList.Count - 1)
					{
						isFound = true;
						prevFriend.transform.parent.gameObject.SetActive(true);
						nextFriend.transform.parent.gameObject.SetActive(false);
						
						idxPrev = i - 1;
						break;
					}
					else
					{
						isFound = true;
						prevFriend.transform.parent.gameObject.SetActive(true);
						nextFriend.transform.parent.gameObject.SetActive(true);
						
						idxPrev = i - 1;
						idxNext = i + 1;
						break;
					}
				}
			}
			
			// The current ID is not in the list, so both arrows are hidden and no portrait is
			// loaded.
			if(!isFound)
			{
				prevFriend.transform.parent.gameObject.SetActive(false);
				nextFriend.transform.parent.gameObject.SetActive(false);
				return;
			}
		}
		
		if(prevFriend.transform.parent.gameObject.activeSelf)
		{
			// The character ID is looked up in Dict_Base_Character_Info, and its Char_Name gives
			// the sprite path under Textures/GUIs/pros/.
			var tmpDict = (Dictionary<string, object>)DataManager.Instance.Dict_Base_Character_Info[listFrinedCharIDList[idxPrev]];
			prevFriend.sprite = Resources.Load<Sprite>("Textures/GUIs/pros/" + tmpDict["Char_Name"]);
		}
		
		if(nextFriend.transform.parent.gameObject.activeSelf)
		{
			var tmpDict = (Dictionary<string, object>)DataManager.Instance.Dict_Base_Character_Info[listFrinedCharIDList[idxNext]];
			nextFriend.sprite = Resources.Load<Sprite>("Textures/GUIs/pros/" + tmpDict["Char_Name"]);
		}
	}
	
	#region OnClickHandler
	
	public void OnClickMenu()
	{
		transform.parent.SendMessage("OnClickMenu");
	}
	
	/// <summary>
	/// idxPrev and idxNext are only set when their arrow is shown, so these handlers rely on hidden
	/// arrows not being clickable.
	/// </summary>
	public void OnClickPrev()
	{
		DataManager.Instance.callFriendID = listFrinedIDList[idxPrev];
		SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
		Invoke("DelayProcess", 0.3f);
	}
	
	public void OnClickNext()
	{
		DataManager.Instance.callFriendID = listFrinedIDList[idxNext];
		SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
		Invoke("DelayProcess", 0.3f);
	}
	
	void DelayProcess()
	{
		Application.LoadLevel("load_FriendFarm");
	}
	
	public void OnClickReturn()
	{
		string msg = DataManager.Instance.GetLangString("200000558");
		UI_Manager.Instance.MessageBox(msg, "OnMB_ReturnOk", string.Empty, this.gameObject);
	}
	
	public void OnMB_ReturnOk()
	{
		Application.LoadLevel("load_run");
	}
	
	#endregion
}
