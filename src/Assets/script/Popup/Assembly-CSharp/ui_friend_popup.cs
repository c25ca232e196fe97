/*
 * Runs a friend-invite popup. Init loads three message templates from the string table, clears the
 * phone field and selects type 1. SetMessageType fills the message with a template followed by the
 * user's ID. The MMS and share buttons append a join link that carries the user's ID as referee.
 * After sending, the popup closes unless the player is in a friend's town.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ui_friend_popup : MonoBehaviour 
{
	public InputField inputPhone;
	public InputField inputMessage;
	public Button	BtnKakaoLink;

	/// <summary>
	/// Last message type chosen by SetMessageType.
	/// </summary>
	private int			nMsgType;

	/// <summary>
	/// Templates loaded by Init; each stays empty if its string ID is not found.
	/// </summary>
	private string		szMessageType1 = string.Empty;
	private string		szMessageType2 = string.Empty;
	private string		szMessageType3 = string.Empty;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void Init()
	{
		// Each lookup stops at the first match and turns the literal backslash-n sequences in the
		// table text into real newlines.
		for (int i = 0; i < DataManager.Instance.db_Tbl_R_String_Info.Length; i++) 
		{
			if ("200000322" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID) 
			{
				szMessageType1 = DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString ();
				szMessageType1 = szMessageType1.Replace ("\\n", "\n");
				break;
			}
		}

		for (int i = 0; i < DataManager.Instance.db_Tbl_R_String_Info.Length; i++) 
		{
			if ("200000323" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID) 
			{
				szMessageType2 = DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString ();
				szMessageType2 = szMessageType2.Replace ("\\n", "\n");
				break;
			}
		}

		for (int i = 0; i < DataManager.Instance.db_Tbl_R_String_Info.Length; i++) 
		{
			if ("200000324" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID) 
			{
				szMessageType3 = DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString ();
				szMessageType3 = szMessageType3.Replace ("\\n", "\n");
				break;
			}
		}

		inputPhone.text = string.Empty;
		SetMessageType (1);
	}

	/// <summary>
	/// Enables the share button only if the package check succeeded, then unsubscribes so that a
	/// single result is handled.
	/// </summary>
	void OnPackageCheckResult( AN_PackageCheckResult res ) 
	{
		BtnKakaoLink.interactable = res.IsSucceeded;
		AndroidNativeUtility.instance.OnPackageCheckResult -= OnPackageCheckResult;
	}

	/// <summary>
	/// Type 2 uses the first template and type 3 the second; any other value, including the 1 that
	/// Init passes, uses the third.
	/// </summary>
	public void SetMessageType(int idx)
	{
		nMsgType = idx;

		if (2 == nMsgType)
		{
			inputMessage.text = szMessageType1 + DataManager.Instance.User_Info._id;
		}
		else if (3 == nMsgType)
		{
			inputMessage.text = szMessageType2 + DataManager.Instance.User_Info._id;
		}
		else
		{
			inputMessage.text = szMessageType3 + DataManager.Instance.User_Info._id;
		}
	}

	/// <summary>
	/// MMS 전송
	/// </summary>
	public void BtnSendMMS()
	{
		// An empty phone number shows an error instead of sending.
		if (inputPhone.text != string.Empty) 
		{ 
			string szSendMessage = inputMessage.text;
			// A blank line separates the message from the join link, which ends with the user's
			// ID.
			szSendMessage += "\n\nhttps://game.example/join.php?Referee=";
			szSendMessage += DataManager.Instance.User_Info._id;

			DataManager.Instance.SendMessage_ToMMS (inputPhone.text, szSendMessage);

			string szMessageOk = string.Empty;
			for (int i = 0; i < DataManager.Instance.db_Tbl_R_String_Info.Length; i++) 
			{
				if ("200000426" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID) 
				{
					szMessageOk = DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString ();
					break;
				}
			}
			// The toast text stays empty if its string ID is missing.
			SimpleSystemUI.ShowToastNotification (szMessageOk, DataManager.Instance.nToastType);

			// In a friend's town the popup stays open; otherwise SetCloseUI closes it.
			if (DataManager.Instance.isFriendTown) 
			{
				;
			} 
			else 
			{
				SceneManager.Instance ().SetCloseUI ();
			}
		} 
		else 
		{
			string szErrorMessage = string.Empty;
			for (int i = 0; i < DataManager.Instance.db_Tbl_R_String_Info.Length; i++) 
			{
				if ("200000326" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID) 
				{
					szErrorMessage = DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString ();
					szErrorMessage = szErrorMessage.Replace ("\\n", "\n");
					break;
				}
			}

			// The error box goes through UI_Manager in a friend's town and through SceneManager
			// elsewhere.
			if (DataManager.Instance.isFriendTown) 
			{
				UI_Manager.Instance.MessageBox (szErrorMessage, string.Empty, this.gameObject);
			} 
			else 
			{
				SceneManager.Instance ().MessageBox (szErrorMessage, string.Empty, this.gameObject);
			}
		}
	}

	/// <summary>
	/// Sends no matter what the phone field holds, using the Android share sheet with a title taken
	/// from the string table.
	/// </summary>
	public void BtnSendKakaoLink()
	{
		string szSendMessage = inputMessage.text;
		szSendMessage += "\n\nhttps://game.example/join.php?Referee=";
		szSendMessage += DataManager.Instance.User_Info._id;

		string szMessage = string.Empty;
		for (int i = 0; i < DataManager.Instance.db_Tbl_R_String_Info.Length; i++) 
		{
			if ("200000364" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID) 
			{
				szMessage = DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString ();
				szMessage = szMessage.Replace ("\\n", "\n");
				break;
			}
		}

		AndroidSocialGate.StartShareIntent (szMessage, szSendMessage);

		if (DataManager.Instance.isFriendTown) 
		{
			;
		} 
		else 
		{
			SceneManager.Instance ().SetCloseUI ();
		}
	}
}
