/*
 * Runs a three-tab friend panel for the friend list, followers and recommendations. A tab press
 * swaps the tab sprites, shows one container and sends a server request. That request's callback
 * replaces the matching dictionary on DataManager and broadcasts OnReset into the container.
 * Favorite, add, delete and nickname-search actions each send a request keyed by the operation
 * name and check the reply for the same key. Message boxes go through UI_Manager when isFriendTown
 * is set, and through SceneManager otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UI_AllPanel_Friend : MonoBehaviour
{
	private Animator			anim;
	/// <summary>
	/// Animator of the FriendMsgBox child; Init resets it to DefaultGroupUI so the invite box
	/// starts closed each time the panel opens.
	/// </summary>
	private Animator			animInvite;
	private Button				btnFriend;
	private Button				btnFollower;
	private Button				btnAdd;
	private Image				imgFriend;
	private Image				imgFollower;
	private Image				imgAdd;
	private GameObject			containerFriend;
	private GameObject			containerFollower;
	private GameObject			containerRecommend;
	private Transform			scrollFollower;
	private Transform			scrollRecommend;
	/// <summary>
	/// sprPressed marks the current tab and sprRelease the other two; OnClickTabButton and Init set
	/// all three images together so exactly one looks pressed.
	/// </summary>
	private Sprite				sprPressed;
	private Sprite				sprRelease;
	public GameObject			inviteFriendButton;
	/// <summary>
	/// Compared as an int with the tab index in OnClickTabButton, so the State values 0, 1 and 2
	/// must match the indices the tab buttons pass.
	/// </summary>
	public State				curState;
	
	/// <summary>
	/// Row of the last add-friend click, kept until ResultAddFriend runs, because the server reply
	/// does not carry the row itself.
	/// </summary>
	Dictionary<string, object>	tmpElement;
	
	public enum State
	{
		FriendList = 0,
		Follower,
		Recommend
	}
	
	/// <summary>
	/// Every path below must match the prefab hierarchy; a renamed child makes FindChild return
	/// null and the chained GetComponent or gameObject call throw.
	/// </summary>
	void Awake()
	{
		anim				= transform.GetComponent<Animator>();
		animInvite			= transform.FindChild("FriendMsgBox").GetComponent<Animator>();
		btnFriend			= transform.FindChild("Panel_tab/Button_friendList").GetComponent<Button>();
		btnFollower			= transform.FindChild("Panel_tab/Button_followerList").GetComponent<Button>();
		btnAdd				= transform.FindChild("Panel_tab/Button_addFriend").GetComponent<Button>();
		imgFriend			= transform.FindChild("Panel_tab/Button_friendList").GetComponent<Image>();
		imgFollower			= transform.FindChild("Panel_tab/Button_followerList").GetComponent<Image>();
		imgAdd				= transform.FindChild("Panel_tab/Button_addFriend").GetComponent<Image>();
		containerFriend		= transform.FindChild("Container_FriendList").gameObject;
		containerFollower	= transform.FindChild("Container_Follower").gameObject;
		containerRecommend	= transform.FindChild("Container_Recommend").gameObject;
		scrollFollower		= transform.FindChild("Container_Follower/Container_Scroll/Group_Scroll");
		scrollRecommend		= transform.FindChild("Container_Recommend/Container_Scroll/Group_Scroll");
		sprPressed			= Resources.Load<Sprite>("Textures/GUIs/AllPanel/tap_selected");
		sprRelease			= Resources.Load<Sprite>("Textures/GUIs/AllPanel/tab_none");
	}
	
	/// <summary>
	/// Opening is gated: with the bell tower initialised outside the friend town, only a
	/// confirmation box appears and the panel does not open. Otherwise it resets to the friend tab
	/// and always re-requests the friend list.
	/// </summary>
	public void Init()
	{
		if(DataManager.Instance.isBellTowerInit && !DataManager.Instance.isFriendTown)
		{
			string msg = DataManager.Instance.GetLangString("200000528");
			// The yes and no callbacks are named by string, so they must stay in step with the
			// OnMB_InitYes and OnMB_InitNo method names.
			SceneManager.Instance().MessageBox(msg, "OnMB_InitYes", "OnMB_InitNo", gameObject);
		}
		else
		{
			curState = State.FriendList;
			imgFriend.sprite = sprPressed;
			imgFollower.sprite = sprRelease;
			imgAdd.sprite = sprRelease;
			ChangeState(curState);
			btnFriend.Select();
			animInvite.Play("DefaultGroupUI");
			anim.Play("Popup");
		}
	}
	
	/// <summary>
	/// Both answers close the UI; only yes first resets the bell tower position.
	/// </summary>
	public void OnMB_InitYes()
	{
		GameManager.Instance().InitBellTowerPos();
		SceneManager.Instance().SetCloseUI();
	}
	
	public void OnMB_InitNo()
	{
		SceneManager.Instance().SetCloseUI();
	}
	
	/// <summary>
	/// Pressing the tab already shown does nothing and sends no request. Any index other than 0 to
	/// 2 acts like 0, for example idx 5 while on Follower switches to the friend list.
	/// </summary>
	public void OnClickTabButton(int idx)
	{
		if(idx == (int)curState)
			return;
		
		switch(idx)
		{
			case 0:
				curState = State.FriendList;
				imgFriend.sprite = sprPressed;
				imgFollower.sprite = sprRelease;
				imgAdd.sprite = sprRelease;
				break;
			case 1:
				curState = State.Follower;
				imgFriend.sprite = sprRelease;
				imgFollower.sprite = sprPressed;
				imgAdd.sprite = sprRelease;
				break;
			case 2:
				curState = State.Recommend;
				imgFriend.sprite = sprRelease;
				imgFollower.sprite = sprRelease;
				imgAdd.sprite = sprPressed;
				break;
			default:
				curState = State.FriendList;
				imgFriend.sprite = sprPressed;
				imgFollower.sprite = sprRelease;
				imgAdd.sprite = sprRelease;
				break;
		}
		
		// All tabs stay disabled until the Invoke below calls ClearWaitInputDelay 0.3 s later, so
		// no second switch or request can start sooner.
		PauseButton(true);
		ChangeState(curState);
		Invoke("ClearWaitInputDelay", 0.3f);
		
		SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
	}
	
	/// <summary>
	/// Shows exactly one container and sends that tab's request; the container's rows refresh only
	/// when the result handler broadcasts OnReset.
	/// </summary>
	void ChangeState(State state)
	{
		switch(state)
		{
			case State.FriendList:
				containerFriend.SetActive(true);
				containerFollower.SetActive(false);
				containerRecommend.SetActive(false);
				RequestFriendList();
				break;
			case State.Follower:
				containerFriend.SetActive(false);
				containerFollower.SetActive(true);
				containerRecommend.SetActive(false);
				RequestFollowerList();
				break;
			case State.Recommend:
				containerFriend.SetActive(false);
				containerFollower.SetActive(false);
				containerRecommend.SetActive(true);
				RequestRecommendList();
				break;
		}
	}
	
	void PauseButton(bool isTrue)
	{
		if(isTrue)
		{
			btnFriend.interactable = false;
			btnFollower.interactable = false;
			btnAdd.interactable = false;
		}
		else
		{
			btnFriend.interactable = true;
			btnFollower.interactable = true;
			btnAdd.interactable = true;
		}
	}
	
	void ClearWaitInputDelay()
	{
		PauseButton(false);
	}
	
	/// <summary>
	/// Outside the friend town the UI is closed through SceneManager. Inside it, the parent object
	/// must have an OnClosePanelFriend receiver for the SendMessage.
	/// </summary>
	public void OnClickCloseButton()
	{
		anim.Play("PopupBack");
		if(!DataManager.Instance.isFriendTown)
		{
			SceneManager.Instance().SetCloseUI();
		}
		else
		{
			transform.parent.SendMessage("OnClosePanelFriend");
		}
	}
	
	/// <summary>
	/// The box only asks for confirmation. callFriendID is set right away, so it already holds this
	/// friend when OnMB_MoveOk loads the friend farm scene, where UI_Default_Friend reads it.
	/// </summary>
	public void OnClickMovingFriendFarm(Dictionary<string, object> element)
	{
		string msg = DataManager.Instance.GetLangString("200000557");
		
		if(DataManager.Instance.isFriendTown)
		{
			UI_Manager.Instance.MessageBox(msg, "OnMB_MoveOk", string.Empty, this.gameObject);
		}
		else
		{
			SceneManager.Instance().MessageBox(msg, "OnMB_MoveOk", string.Empty, this.gameObject);
		}
		DataManager.Instance.callFriendID = element["User_ID"].ToString();
	}
	
	public void OnMB_MoveOk()
	{
		Application.LoadLevel("load_FriendFarm");
	}
	
	#region OnClickHandle
	
	/// <summary>
	/// Each click handler expects the row to hold a User_ID entry; without it the dictionary
	/// indexer throws.
	/// </summary>
	public void OnClickAddFavoriteFriend(Dictionary<string, object> element)
	{
		RequestAddFavorite(element["User_ID"].ToString());
	}
	
	public void OnClickDelFavoriteFriend(Dictionary<string, object> element)
	{
		RequestDelFavorite(element["User_ID"].ToString());
	}
	
	public void OnClickAddFriend(Dictionary<string, object> element)
	{
		// Stored before the request so ResultAddFriend can add this row to the local friend list
		// on success.
		tmpElement = element;
		RequestAddFriend(tmpElement["User_ID"].ToString());
	}
	
	public void OnClickDeleteFriend(string id)
	{
		RequestDelFriend(id);
	}
	
	#endregion
	
	#region Invite
	
	public void OnClickInviteButton()
	{
		if(DataManager.Instance.LanguageType == 1)
		{
			animInvite.Play("Popup");
			animInvite.SendMessage("Init");
			SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
		}
		else
		{
			if(GameManager.isNull)
			{
				UI_Manager.Instance.MessageBox(DataManager.Instance.GetLangString("200000066"), string.Empty, this.gameObject);
			}
			else
			{
				SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000066"));
			}
		}
	}
	
	public void OnCloseInvite()
	{
		animInvite.Play("PopupBack");
		SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
	}
	
	#endregion
	
	#region Search
	
	public void OnClickSearchButton(string nick)
	{
		RequestSearchFrined(nick);
	}
	
	#endregion
	
	#region REQUEST_FRIEND_LIST
	
	/// <summary>
	/// Request shape is { "Get_Friend_List": { "User_ID": user_idx } }; every request below uses
	/// the same two-level form with its own key and fields.
	/// </summary>
	public void RequestFriendList()
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("User_ID", DataManager.Instance.user_idx);
		
		Dictionary<string, object> request = new Dictionary<string, object>();
		request.Add("Get_Friend_List", data);
		
		Network.Instance.requestServer(request, (result) => { ResultFriendList(result); });
	}
	
	/// <summary>
	/// The old dictionary is cleared before it is replaced, so any holder of the old reference sees
	/// it empty. A reply without the key only logs, and the cached list stays as it was.
	/// </summary>
	public void ResultFriendList(Dictionary<string, object> jsonIn)
	{
		if(jsonIn.ContainsKey("Get_Friend_List"))
		{
			if(DataManager.Instance.Dict_Friend_List != null)
			{
				DataManager.Instance.Dict_Friend_List.Clear();
			}
			DataManager.Instance.Dict_Friend_List = (Dictionary<string, object>)jsonIn["Get_Friend_List"];
			containerFriend.BroadcastMessage("OnReset");
		}
		else
		{
			Debug.LogError("ResultFriendList - Get_Friend_List is none");
		}
	}
	
	#endregion
	
	#region REQUEST_FOLLOWER_LIST
	
	public void RequestFollowerList()
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("User_ID", DataManager.Instance.user_idx);
		
		Dictionary<string, object> request = new Dictionary<string, object>();
		request.Add("Get_Follower_List", data);
		
		Network.Instance.requestServer(request, (result) => { ResultFollowerList(result); });
	}
	
	/// <summary>
	/// The count and the list are checked separately, so either can be missing without the other
	/// being skipped; a non-numeric FollowerCount makes int.Parse throw.
	/// </summary>
	public void ResultFollowerList(Dictionary<string, object> jsonIn)
	{
		if(jsonIn.ContainsKey("FollowerCount"))
		{
			DataManager.Instance.FollowerTotalCount = int.Parse(jsonIn["FollowerCount"].ToString());
		}
		else
		{
			Debug.LogError("ResultFollowerList - FollowerCount is none");
		}
		
		if(jsonIn.ContainsKey("Get_Follower_List"))
		{
			if(DataManager.Instance.Dict_Follower_List != null)
			{
				DataManager.Instance.Dict_Follower_List.Clear();
			}
			DataManager.Instance.Dict_Follower_List = (Dictionary<string, object>)jsonIn["Get_Follower_List"];
			containerFollower.BroadcastMessage("OnReset");
		}
		else
		{
			Debug.LogError("ResultFollowerList - Get_Follower_List is none");
		}
	}
	
	#endregion
	
	#region REQUEST_RECOMMEND_LIST
	
	public void RequestRecommendList()
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("User_ID", DataManager.Instance.user_idx);
		
		Dictionary<string, object> request = new Dictionary<string, object>();
		request.Add("Get_Friend_RandomSearch", data);
		
		Network.Instance.requestServer(request, (result) => { ResultRecommendList(result); });
	}
	
	/// <summary>
	/// Same replace-and-broadcast pattern as the friend list, for the random recommendations.
	/// </summary>
	public void ResultRecommendList(Dictionary<string, object> jsonIn)
	{
		if(jsonIn.ContainsKey("Get_Friend_RandomSearch"))
		{
			if(DataManager.Instance.Dict_Recommend_List != null)
			{
				DataManager.Instance.Dict_Recommend_List.Clear();
			}
			DataManager.Instance.Dict_Recommend_List = (Dictionary<string, object>)jsonIn["Get_Friend_RandomSearch"];
			containerRecommend.BroadcastMessage("OnReset");
		}
		else
		{
			Debug.LogError("ResultRecommendList - Get_Friend_RandomSearch is none");
		}
	}
	
	#endregion
	
	#region REQUEST_ADD_HOTLIST
	
	public void RequestAddFavorite(string friend_id)
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("User_ID", DataManager.Instance.user_idx);
		data.Add("Friend_ID", friend_id);
		
		Dictionary<string, object> request = new Dictionary<string, object>();
		request.Add("Add_Friend_Hotlist", data);
		
		Network.Instance.requestServer(request, (result) => { ResultAddFavorite(result); });
	}
	
	/// <summary>
	/// Only logs the outcome; nothing in the panel or DataManager changes here.
	/// </summary>
	public void ResultAddFavorite(Dictionary<string, object> jsonIn)
	{
		if(jsonIn.ContainsKey("Add_Friend_Hotlist"))
		{
			Debug.Log("ResultAddFavorite - Success!!");
		}
		else
		{
			Debug.LogError("ResultAddFavorite - Add_Friend_Hotlist is none");
		}
	}
	
	#endregion
	
	#region REQUEST_DEL_HOTLIST
	
	public void RequestDelFavorite(string friend_id)
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("User_ID", DataManager.Instance.user_idx);
		data.Add("Friend_ID", friend_id);
		
		Dictionary<string, object> request = new Dictionary<string, object>();
		request.Add("Delete_Friend_Hotlist", data);
		
		Network.Instance.requestServer(request, (result) => { ResultDelFavorite(result); });
	}
	
	/// <summary>
	/// Only logs the outcome; the panel is left as it is.
	/// </summary>
	public void ResultDelFavorite(Dictionary<string, object> jsonIn)
	{
		if(jsonIn.ContainsKey("Delete_Friend_Hotlist"))
		{
			Debug.Log("ResultDelFavorite - Success!!");
		}
		else
		{
			Debug.LogError("ResultDelFavorite - Delete_Friend_Hotlist is none");
		}
	}
	
	#endregion
	
	#region REQUEST_ADD_FRIEND
	
	public void RequestAddFriend(string friend_id)
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("User_ID", DataManager.Instance.user_idx);
		data.Add("Friend_ID", friend_id);
		
		Dictionary<string, object> request = new Dictionary<string, object>();
		request.Add("Add_Friend", data);
		
		Network.Instance.requestServer(request, (result) => { ResultAddFriend(result); });
	}
	
	/// <summary>
	/// An Error value is used as a language key for the message shown. On success tmpElement is
	/// appended to the cached friend list, which must already be loaded.
	/// </summary>
	public void ResultAddFriend(Dictionary<string, object> jsonIn)
	{
		if(jsonIn.ContainsKey("Add_Friend"))
		{
			Dictionary<string, object> tmpData = (Dictionary<string, object>)jsonIn["Add_Friend"];
			
			if(tmpData.ContainsKey("Error"))
			{
				string msg = DataManager.Instance.GetLangString(tmpData["Error"].ToString());
				if(DataManager.Instance.isFriendTown)
				{
					UI_Manager.Instance.MessageBox(msg, string.Empty, this.gameObject);
				}
				else
				{
					SceneManager.Instance().MessageBox(msg, string.Empty, this.gameObject);
				}
				Debug.Log("ResultAddFriend - Error!!");
			}
			else
			{
				// The key is built from the current count, for example 3 entries give "RowAdd3";
				// Dictionary.Add throws if that key is already present.
				string str = "RowAdd" + DataManager.Instance.Dict_Friend_List.Count.ToString();
				DataManager.Instance.Dict_Friend_List.Add(str, tmpElement);
				// Only the visible follower or recommend scroll group gets the new friend's ID; on
				// the friend tab neither is told.
				if(containerFollower.activeSelf)
				{
					scrollFollower.SendMessage("UpdateCount", tmpElement["User_ID"].ToString());
				}
				else if(containerRecommend.activeSelf)
				{
					scrollRecommend.SendMessage("UpdateCount", tmpElement["User_ID"].ToString());
				}
				Debug.Log("ResultAddFriend - Success!!");
			}
		}
		else
		{
			Debug.LogError("ResultAddFriend - Add_Friend is none");
		}
	}
	
	#endregion
	
	#region REQUEST_DEL_FRIEND
	
	public void RequestDelFriend(string friend_id)
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("User_ID", DataManager.Instance.user_idx);
		data.Add("Friend_ID", friend_id);
		
		Dictionary<string, object> request = new Dictionary<string, object>();
		request.Add("Delete_Friend", data);
		
		Network.Instance.requestServer(request, (result) => { ResultDelFriend(result); });
	}
	
	/// <summary>
	/// Only logs; the cached friend list is not changed here.
	/// </summary>
	public void ResultDelFriend(Dictionary<string, object> jsonIn)
	{
		if(jsonIn.ContainsKey("Delete_Friend"))
		{
			Debug.Log("ResultDelFriend - Success!!");
		}
		else
		{
			Debug.LogError("ResultDelFriend - Delete_Friend is none");
		}
	}
	
	#endregion
	
	#region REQUEST_SEARCH_FRIEND
	
	public void RequestSearchFrined(string nick)
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("User_ID", DataManager.Instance.user_idx);
		data.Add("NickName", nick);
		
		Dictionary<string, object> request = new Dictionary<string, object>();
		request.Add("Get_Friend_Search", data);
		
		Network.Instance.requestServer(request, (result) => { ResultSearchFrined(result); });
	}
	
	/// <summary>
	/// Search hits replace Dict_Recommend_List, so the recommend container then shows the search
	/// results instead of the random list. Errors are handled as in ResultAddFriend.
	/// </summary>
	public void ResultSearchFrined(Dictionary<string, object> jsonIn)
	{
		if(jsonIn.ContainsKey("Get_Friend_Search"))
		{
			Dictionary<string, object> tmpData = (Dictionary<string, object>)jsonIn["Get_Friend_Search"];
			if(tmpData.ContainsKey("Error"))
			{
				string msg = DataManager.Instance.GetLangString(tmpData["Error"].ToString());
				if(DataManager.Instance.isFriendTown)
				{
					UI_Manager.Instance.MessageBox(msg, string.Empty, this.gameObject);
				}
				else
				{
					SceneManager.Instance().MessageBox(msg, string.Empty, this.gameObject);
				}
				Debug.Log("ResultSearchFrined - Error!!");
			}
			else
			{
				if(DataManager.Instance.Dict_Recommend_List != null)
				{
					DataManager.Instance.Dict_Recommend_List.Clear();
				}
				DataManager.Instance.Dict_Recommend_List = tmpData;
				containerRecommend.BroadcastMessage("OnReset");
				Debug.Log("ResultSearchFrined - Success!!");
			}
		}
		else
		{
			Debug.LogError("ResultSearchFrined - Get_Friend_Search is none");
		}
	}
	
	#endregion
}
