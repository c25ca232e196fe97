/*
 * Fills the level-up popup from DataManager: level and max fatigue as text, then each unlock of
 * that level's table row in one slot (icon and count); spare slots are hidden and unlocks beyond
 * the last slot are not shown.
 */
using UnityEngine;
using UnityEngine.UI;

// 레벨업 팝업 (TownUI[7]): 새 레벨, 새 최대 피로도, 그 레벨에서 풀린 것들
public class ui_levelup : MonoBehaviour
{
	public Text szLevel;
	public Text szMaxFatigue;
	public GameObject[] Unlock;		// 풀린 것 한 칸: Icon(Image), Count(Text)

	void Init()
	{
		int nLevel = DataManager.Instance.User_Info.Level;
		szLevel.text = nLevel.ToString();
		szMaxFatigue.text = DataManager.Instance.GetMaxFatigue().ToString();

		Tbl_Base_LevelUp_Info info = null;
		// Every row is scanned and the last match is kept; with no match info stays null and every
		// slot is hidden.
		for (int i = 0; i < DataManager.Instance.db_Tbl_Base_LevelUp_Info.Length; ++i)
		{
			if (DataManager.Instance.db_Tbl_Base_LevelUp_Info[i].Level_Count == nLevel)
				info = DataManager.Instance.db_Tbl_Base_LevelUp_Info[i];
		}
		for (int i = 0; i < Unlock.Length; ++i)
		{
			bool isShow = info != null && i < info.Unlocks.Count;
			Unlock[i].SetActive(isShow);
			if (isShow == false)
				continue;
			Unlock[i].transform.Find("Icon").GetComponent<Image>().sprite = DataManager.Instance.GetImageSprite(info.Unlocks[i].id);
			Unlock[i].transform.Find("Count").GetComponent<Text>().text = info.Unlocks[i].count.ToString();
		}
	}

	public void SetCloseUI()
	{
		SceneManager.Instance().SetCloseUI();
	}
}
