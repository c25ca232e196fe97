/*
 * Fills one quest row from QuestManager: the title, a portrait, mission icons with check marks, a
 * complete mark and a new mark. Init first hides every mark and mission slot, so a reused row
 * shows nothing left from an earlier quest. OnQuestDetail opens the reward box for a completed
 * quest and the detail view otherwise. It relies on the questComplete flag that Init sets through
 * IsQuestComplete.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ui_questContent : MonoBehaviour
{
    public Text title;
    public Image FrosImage;
    public GameObject completeMark;
    public GameObject newMark;
    public List<ui_QuestContent_missionContent> missionContents = new List<ui_QuestContent_missionContent>();
    private string questID;
    private bool questComplete;

    public void Init(string questID)
    {
        this.questID = questID;
        completeMark.SetActive(false);
        newMark.SetActive(false);
        foreach (ui_QuestContent_missionContent mc in missionContents)
        {
            mc.gameObject.SetActive(false);
            mc.checkMark.SetActive(false);
        }

        title.text = QuestManager.Instance.GetTitle(questID);
        string frosID = QuestManager.Instance.GetFrosID(questID);
        FrosImage.sprite = DataManager.Instance.GetProsImage(frosID.ToString());

        // Each mission takes one slot, so the quest must not have more missions than
        // missionContents has entries.
        for (int i = 0; i < QuestManager.Instance.userQuestInfos[questID].missions.Count; i++)
        {
            missionContents[i].gameObject.SetActive(true);

            string objectid = QuestManager.Instance.GetMissionObjectID(questID, i);
            missionContents[i].missionImage.sprite = DataManager.Instance.GetImageSprite(objectid);

            if(QuestManager.Instance.userQuestInfos[questID].missions[i].isComplete())
            {
                missionContents[i].checkMark.SetActive(true);
            }
        }
        if(IsQuestComplete())
        {
            completeMark.SetActive(true);
        }
        if(QuestManager.Instance.IsNewQuest(questID))
        {
            newMark.SetActive(true);
        }
    }

    /// <summary>
    /// Returns false at the first unfinished mission and caches the result in questComplete. A
    /// quest with no missions counts as complete.
    /// </summary>
    bool IsQuestComplete()
    {
        for(int i=0; i<QuestManager.Instance.userQuestInfos[questID].missions.Count; i++)
        {
            if(!QuestManager.Instance.userQuestInfos[questID].missions[i].isComplete())
            {
                this.questComplete = false;
                return false;
            }
        }
        this.questComplete = true;
        return true;

    }

    /// <summary>
    /// questComplete is set only by Init, so this reflects the mission state at the last Init call.
    /// </summary>
    public void OnQuestDetail()
    {
        if(questComplete)
        {
            SceneManager.Instance().ShowQuestRewardMessageBox(questID);
        }
        else
        {
            SceneManager.Instance().DrawGUI(SceneUI.Town_Quest_Detail, questID);
        }
    }
}
