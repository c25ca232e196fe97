/*
 * Builds the scrolling quest list. Init records the reward box's icon positions in QuestManager
 * and then calls Refresh, which rebuilds one ui_questContent row per user quest in slot order.
 * Closing clears the new marks and returns to the bottom menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// 퀘스트 목록 (TownUI[34])
public class ui_allpanel_Quest : MonoBehaviour
{
    public GameObject PrefabUI;             // ui_questContent
    public RectTransform ContentRect;

    private List<GameObject> uis = new List<GameObject>();

    public void Init()
    {
        // 보상 아이콘은 보상창(TownUI[36])의 보상 위치에서 날아간다.
        QuestRewardMessageBox rewardBox = SceneManager.Instance().TownUI[36].GetComponent<QuestRewardMessageBox>();
        // Cleared first so reopening does not add old positions again; one entry per reward image,
        // in array order.
        QuestManager.Instance.rewardEffectStartPosition.Clear();
        for (int i = 0; i < rewardBox.rewardImage.Length; i++)
        {
            QuestManager.Instance.rewardEffectStartPosition.Add(rewardBox.rewardImage[i].transform.position);
        }

        Refresh();
        SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
    }

    public void Refresh()
    {
        for (int i = 0; i < uis.Count; i++)
        {
            Destroy(uis[i]);
        }
        uis.Clear();

        // Copied into a list because the dictionary has no order; sorting by slotNumber fixes the
        // row order.
        List<KeyValuePair<string, QuestManager.UserQuestInfo>> quests = new List<KeyValuePair<string, QuestManager.UserQuestInfo>>(QuestManager.Instance.userQuestInfos);
        quests.Sort((a, b) => a.Value.slotNumber.CompareTo(b.Value.slotNumber));

        // Rows stack downward by the prefab's height: with 120 and three quests they sit at 0,
        // -120 and -240, and the content becomes 360 tall.
        float rowHeight = PrefabUI.GetComponent<RectTransform>().sizeDelta.y;
        for (int i = 0; i < quests.Count; i++)
        {
            GameObject obj = Instantiate(PrefabUI) as GameObject;
            obj.SetActive(true);
            obj.transform.SetParent(ContentRect);
            obj.name = quests[i].Key;
            // Reset after parenting, since SetParent keeps the world scale and can leave a
            // different local scale.
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -i * rowHeight);

            obj.GetComponent<ui_questContent>().Init(quests[i].Key);
            uis.Add(obj);
        }

        // Scrolls back to the top on every rebuild.
        ContentRect.anchoredPosition = new Vector2(0, 0);
        ContentRect.sizeDelta = new Vector2(0, quests.Count * rowHeight);
    }

    // 닫기 : 본 퀘스트의 새 표시를 지운다.
    public void OnBtnClose()
    {
        QuestManager.Instance.DeleteAllNewMark();
        SceneManager.Instance().CloseUIWithBottomMenu();
    }
}
