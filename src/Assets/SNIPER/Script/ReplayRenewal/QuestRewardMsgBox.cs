/*
 * Shows up to three quest reward slots, each with an item sprite and count, and on OK hides itself
 * and reports the quest complete to QuestManager; Close only hides it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class QuestRewardMessageBox : MonoBehaviour {

	public GameObject[] reward;
	public Text[] rewardCount;
	public Image[] rewardImage;
	string questID;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void Init(string _questID)
	{
		questID = _questID;
		for (int i = 0; i < 3; i ++) {
			reward[i].SetActive(false);
		}
		
		
		List<QuestManager.RewardInfo> rewardInfo = QuestManager.Instance.GetRewardInfo(questID);
		for (int i = 0; i < rewardInfo.Count ; i ++ ) {

			// A zero-count entry leaves its slot hidden, but entry i still maps to slot i, so the
			// slot arrays need as many elements as there are entries.
			if(rewardInfo[i].rewardCount == 0)
				continue;

			reward[i].SetActive(true);
			string itemID = rewardInfo[i].rewardItemID;

			rewardImage[i].sprite = DataManager.Instance.GetImageSprite(itemID);
			rewardCount[i].text = rewardInfo[i].rewardCount.ToString();
		}
	}

	public void OnBtnOk()
	{
		this.gameObject.SetActive(false);
		QuestManager.Instance.QuestComplete(questID);
	}
	public void OnBtnClose()
	{
		this.gameObject.SetActive(false);
	}
}
