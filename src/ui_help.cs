/*
 * Gathers each Base_Help_Info entry's Help_Text through QuestManager's InitLangString and
 * GetLangString, then shows them all in szHelp, one per line.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// 도움말 (TownUI[30]): Base_Help_Info 의 도움말들
public class ui_help : MonoBehaviour
{
	public Text szHelp;

	void Init()
	{
		List<string> helps = new List<string>();
		foreach (KeyValuePair<string, object> item in DataManager.Instance.Dict_Base_Help_Info)
			helps.Add(QuestManager.Instance.InitLangString("Help_Text", (Dictionary<string, object>)item.Value).GetLangString());
		szHelp.text = string.Join("\n", helps.ToArray());
	}
}
