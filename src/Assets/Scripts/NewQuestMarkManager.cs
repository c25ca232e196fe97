/*
 * Tracks which quest IDs are flagged as new and stores them in PlayerPrefs as a JSON array. Init
 * must run first to load the list, and each change is written right away.
 */
using UnityEngine;
using System.Collections.Generic;

using MiniJSON;

public class NewQuestMarkManager {

	List<string> newQuests = new List<string>();



	public NewQuestMarkManager(){}



	public void Init()
	{
		newQuests.Clear();

		// Rebuilds the list when either key is missing or the stored owner ID differs from the
		// current user. In that case it marks every quest in QuestManager as new and saves it
		// under the new owner; otherwise it restores the saved list.
		if(!PlayerPrefs.HasKey("NewQuestMarkUserID") || !PlayerPrefs.HasKey("newQuestList")
		   || PlayerPrefs.GetString("NewQuestMarkUserID") != DataManager.Instance.User_Info.ID) // 계정이 바꼈을시 퀘스트정보를 다시 저장한다
		{
			PlayerPrefs.SetString("NewQuestMarkUserID", DataManager.Instance.User_Info.ID);
			foreach(KeyValuePair<string, QuestManager.UserQuestInfo> pair in QuestManager.Instance.userQuestInfos)
			{
				newQuests.Add(pair.Key.ToString());
			}
			Save();
		}
		else
		{
			string strBoardList = PlayerPrefs.GetString("newQuestList");
			List<object> list = Json.Deserialize(strBoardList) as List<object>;
			string strInfo = string.Empty;


			for(int i =0; i < list.Count ; i++)
			{
				strInfo = list[i] as string;
				newQuests.Add(strInfo);
			}
		}
	}


	public bool IsNewQuest(string questID)
	{
		if(newQuests.Contains(questID)) { return true; }
		return false;
	}

	



	/// <summary>
	/// Duplicate IDs are ignored, so each ID appears once, and Save runs only when the list
	/// changes.
	/// </summary>
	public void Mark(string questID)
	{
		if(newQuests.Contains(questID)) { return; }
		newQuests.Add(questID);
		Save();
	}

	public void UnMark(string questID)
	{
		if(newQuests.Remove(questID)) { Save(); }
	}

	public void UnMarkAll()
	{
		newQuests.Clear();
		Save();
	}

	public bool HasNewQuest()
	{
		if(newQuests.Count == 0) { return false; }
		return true;
	}
	
	
	
	void Save()
	{
		string data = Json.Serialize(this.newQuests);
		PlayerPrefs.SetString("newQuestList", data);
		PlayerPrefs.Save();
	}
}
