/*
 * Shows one quest in detail. Init stores the quest ID, hides the tooltip, clears its new mark and
 * calls Refresh, which fills the title, story, character image, end date, mission rows and reward
 * slots from QuestManager. The panel's fixed mission and reward slots are shown only as far as the
 * quest has entries. Buttons toggle a mission tooltip, buy a mission's completion with gems after
 * a confirmation, or return to the quest list, opening the reward box when the quest is done.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// 퀘스트 상세 (TownUI[35]) : 미션, 보상, 보석으로 즉시 완료
public class ui_allpanel_QuestDetail : MonoBehaviour
{
    public Text title;
    public Text story;
    public Image FrosImage;
    public GameObject stEndDate;
    public Text szEndDate;
    public List<ui_questDetail_missionContent> missionContents = new List<ui_questDetail_missionContent>();
    public List<ui_questDetail_reward> rewards = new List<ui_questDetail_reward>();
    public GameObject completeButton;
    public GameObject stToolTip;
    public Text szToolTip;

    private string questID = string.Empty;
    /// <summary>
    /// Last mission index chosen, shared by the tooltip toggle and the gem confirmation callback;
    /// -1 before any choice.
    /// </summary>
    private int nSelectMission = -1;

    public void Init(string _questID)
    {
        questID = _questID;
        stToolTip.SetActive(false);
        QuestManager.Instance.DeleteNewMark(questID);

        Refresh();
        SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
    }

    public void Refresh()
    {
        QuestManager qm = QuestManager.Instance;
        // The indexer throws if questID is not among the user's quests, so Init must receive a
        // listed ID.
        QuestManager.UserQuestInfo info = qm.userQuestInfos[questID];

        title.text = qm.GetTitle(questID);
        story.text = qm.GetStory(questID);
        FrosImage.sprite = DataManager.Instance.GetProsImage(qm.GetFrosID(questID));

        string endDate = qm.GetEndDate(questID);
        // Needs at least 12 characters (yyyyMMddHHmm); the text reads yyyy/MM/dd HH:mm and any
        // seconds are ignored, while a shorter value hides the date row.
        if (endDate.Length >= 12)
        {
            stEndDate.SetActive(true);
            szEndDate.text = endDate.Substring(0, 4) + "/" + endDate.Substring(4, 2) + "/" + endDate.Substring(6, 2)
                + " " + endDate.Substring(8, 2) + ":" + endDate.Substring(10, 2);
        }
        else
        {
            stEndDate.SetActive(false);
        }

        for (int i = 0; i < missionContents.Count; i++)
        {
            ui_questDetail_missionContent mc = missionContents[i];
            // Slots past the quest's mission count are hidden: a quest with two missions and four
            // slots shows slots 0 and 1.
            if (i >= info.missions.Count)
            {
                mc.gameObject.SetActive(false);
                continue;
            }

            bool isComplete = info.missions[i].isComplete();
            int cost = qm.GetMissionInstantCompleteCost(questID, i);

            mc.gameObject.SetActive(true);
            mc.content.text = qm.GetMissionContent(questID, i);
            mc.achievement.text = qm.GetMissionAchivement(questID, i);
            mc.objectImage.sprite = DataManager.Instance.GetImageSprite(qm.GetMissionObjectID(questID, i));
            mc.checkMark.SetActive(isComplete);
            mc.completeGemCount.text = cost.ToString();
            // The gem button appears only for an unfinished mission whose cost is above zero.
            mc.forceCompleteButton.SetActive(!isComplete && cost > 0);
        }

        List<QuestManager.RewardInfo> rewardInfo = qm.GetRewardInfo(questID);
        for (int i = 0; i < rewards.Count; i++)
        {
            if (i >= rewardInfo.Count)
            {
                rewards[i].gameObject.SetActive(false);
                continue;
            }

            rewards[i].gameObject.SetActive(true);
            rewards[i].image.sprite = DataManager.Instance.GetImageSprite(rewardInfo[i].rewardItemID);
            rewards[i].count.text = rewardInfo[i].rewardCount.ToString();
        }

        // Follows the whole quest's state, not any single mission.
        completeButton.SetActive(info.isComplete());
    }

    // 미션 설명
    public void OnBtnToolTip(int missionIndex)
    {
        // Pressing the same mission while its tooltip is open closes it; another mission swaps the
        // text and keeps it open.
        if (stToolTip.activeSelf && nSelectMission == missionIndex)
        {
            stToolTip.SetActive(false);
            return;
        }

        nSelectMission = missionIndex;
        szToolTip.text = QuestManager.Instance.GetToolTip(questID, missionIndex);
        stToolTip.SetActive(true);
        SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
    }

    // 보석으로 미션 즉시 완료
    public void OnBtnForceComplete(int missionIndex)
    {
        int cost = QuestManager.Instance.GetMissionInstantCompleteCost(questID, missionIndex);
        // Cash is kept as a string, so it is parsed on each press; a non-numeric value throws.
        if (cost > long.Parse(DataManager.Instance.User_Info.Cash))
        {
            SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000093"), string.Empty, null);
            return;
        }

        // Kept for OnForceCompleteYes, which the confirmation box calls without arguments.
        nSelectMission = missionIndex;
        SceneManager.Instance().MessageBox_T(QuestManager.Instance.GetTitle(questID),
            QuestManager.Instance.GetMissionContent(questID, missionIndex),
            (long)cost, OnForceCompleteYes, null);
    }

    private void OnForceCompleteYes()
    {
        QuestManager.Instance.InstanceCompleteMission(questID, nSelectMission);
    }

    // 완료된 퀘스트 : 목록으로 돌아가 보상창을 띄운다 (확인 -> Complete_Quest)
    public void OnBtnComplete()
    {
        // Returns to the list first, then shows the reward box over it.
        SceneManager.Instance().DrawGUI(SceneUI.Town_Quest);
        SceneManager.Instance().ShowQuestRewardMessageBox(questID);
    }

    public void OnBtnClose()
    {
        SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
        SceneManager.Instance().DrawGUI(SceneUI.Town_Quest);
    }
}
