/*
 * Keeps the player's quest state in two parts: quest definitions (missions, rewards and localized
 * text) loaded from server tables, and per-user progress counters that gameplay events advance.
 * Nearly every lookup of a mission's type or target goes through the definition table by quest ID,
 * so InitBaseInfo and InitBaseLangInfo must run before user progress is loaded or advanced.
 * InitUserInfo loads unfinished quests. InitCheckCountMission then builds a private tally of held
 * items and buildings, which count-based missions read as absolute holdings. Events reach progress
 * through PerformMission and the count setters, and finished quests are flagged for the new-quest
 * mark. QuestComplete and InstanceCompleteMission send server requests; their callbacks pay
 * rewards, add follow-up quests or force a mission done.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class QuestManager : MonoBehaviour
{
    /// <summary>
    /// Cached by the Instance getter and filled on first access.
    /// </summary>
    private static QuestManager s_Instance = null;

    /// <summary>
    /// Quests in progress, keyed by quest ID. Mission i here matches mission i of the definition
    /// with the same ID, which is how type and target are looked up.
    /// </summary>
    public Dictionary<string, UserQuestInfo> userQuestInfos = new Dictionary<string, UserQuestInfo>();
    /// <summary>
    /// Quest definitions keyed by quest ID. Nothing in this class removes entries, so a definition
    /// outlives its quest's completion.
    /// </summary>
    private Dictionary<string, BaseQuestInfo> baseQuestInfos = new Dictionary<string, BaseQuestInfo>();
    /// <summary>
    /// Read by reward slot index when a non-currency reward is paid, so it needs an entry at each
    /// such slot's index.
    /// </summary>
    public List<Vector2> rewardEffectStartPosition = new List<Vector2>();
    /// <summary>
    /// Tally of held items and buildings, used by the count-type missions. Zero entries are
    /// removed, so a missing key means a count of 0.
    /// </summary>
    private Dictionary<string, int> questInventory = new Dictionary<string, int>();

    private NewQuestMarkManager newQuestMarkManager = new NewQuestMarkManager();

	/// <summary>
	/// Values arrive from the server as integers and are cast directly in ToQuestType, so member
	/// order defines the mapping: Invalid is 0 and Harvest is 1.
	/// </summary>
	public enum MissionType
	{
        Invalid,
		Harvest,				// item(crop_code = obj_cat.crop_code)
		Produce,				// item(crop_code = obj_cat.crop_code)
        CheckStockCount,		// item warehouse
		Sell,					// item(item_code)
		Build,					// item(item_code)
		VisitFriend,			// visit my farm
		HelpFriend,              // help other
        HelpedByFriend,          // helped by other
        CallWonkiman,           // call

        CheckBuildingCount,     // 건물 보유 갯수.
        UseHome,                // 홈 사용해보기
        CheckStockCountSpecial, // 창고 보유 갯수 특수.
    };

    /// <summary>
    /// Definition of one mission: what it tracks, the target amount, the instant-complete price and
    /// its localized strings.
    /// </summary>
    private class MissionInfo
    {
        public MissionType          type;
        public string               objectItemID;
        public int                  completeCount;
        public int                  instantCompleteCost;

        public Tbl_R_String_Info   content;
        public Tbl_R_String_Info   toolTip;
    };

    public class RewardInfo
    {
        public string rewardItemID;
        public int rewardCount;
    };

    /// <summary>
    /// Definition of one quest, with up to three missions and up to three rewards as read by
    /// InitBaseInfo.
    /// </summary>
    private class BaseQuestInfo
    {
        public string                  frosID;
        public Tbl_R_String_Info       title;
        public Tbl_R_String_Info       frosDialog;
        public string                  end_date;
        public List<MissionInfo>       missions = new List<MissionInfo>();
        public List<RewardInfo>        rewards = new List<RewardInfo>();
    };

    /// <summary>
    /// Progress on one mission. completeCount must be set before PerformCount, because the setter
    /// clamps against the current completeCount.
    /// </summary>
    public class UserMissionInfo
    {
        private int performCount;
        public bool forcedComplete;     // 강제 성공처리.
        public int completeCount;

        /// <summary>
        /// Clamps to the range 0..completeCount. For example, with completeCount 5, assigning 7
        /// stores 5 and assigning -2 stores 0.
        /// </summary>
        public int PerformCount
        {
            get { return performCount; }
            set
            {
                performCount = value;
                if (performCount > completeCount)
                {
                    performCount = completeCount;   // 넘치지 않게.
                }
                if (performCount < 0)
                {
                    performCount = 0;
                }
            }
        }

        /// <summary>
        /// Complete once the counter reaches the target. A mission with completeCount 0 is
        /// therefore always complete. forcedComplete is not read here; forcing works by setting the
        /// counter to the target.
        /// </summary>
        public bool isComplete()
        {
            if (performCount < completeCount)
            {
                return false;
            }

            return true;
        }
    };
    
    public class UserQuestInfo
    {
        public int slotNumber;
        public List<UserMissionInfo> missions = new List<UserMissionInfo>();
        
        /// <summary>
        /// Complete only when every mission is complete; a quest with no missions counts as
        /// complete.
        /// </summary>
        public bool isComplete()
        {
            foreach(UserMissionInfo info in missions)
            {
                if(!info.isComplete())
                {
                    return false;
                }
            }

            return true;
        }
    };

    /// <summary>
    /// No range check: an unknown integer becomes an unnamed enum value that matches none of the
    /// type checks in this class.
    /// </summary>
    public MissionType ToQuestType(int type)
    {
        return (MissionType)type;
    }

    /// <summary>
    /// Lazily finds the scene instance. If none exists, it logs an error and returns null on every
    /// call until one is found.
    /// </summary>
    public static QuestManager Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = (QuestManager)FindObjectOfType(typeof(QuestManager));
            }

            if (s_Instance == null)
            {
                Debug.LogError("Questmanager doens't exist.");
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// The object count includes this object, so only a second or later copy destroys its own
    /// GameObject; the first copy is kept across scene loads.
    /// </summary>
    void Awake()
    {
        UnityEngine.Object[] objs = FindObjectsOfType(GetType());

        if (objs.Length > 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }

    /// <summary>
    /// Static, so the counter is shared across instances and is never lowered. InitQuestSlotNumber
    /// raises it to the highest loaded slot, so new quests come after loaded ones. For example,
    /// loaded slots 3 and 7 give the next new quest slot 8.
    /// </summary>
    private static int LastSlotNumber = 0;
    private int GetQuestSlotNumber()
    {
        ++LastSlotNumber;
        return LastSlotNumber;
    }
    private void InitQuestSlotNumber(int number)
    {
        if (LastSlotNumber < number)
        {
            LastSlotNumber = number;
        }
    }

    /// <summary>
    /// Rebuilds progress from the server's user quest records and skips records whose Quest_Check
    /// flag is nonzero. Only the last record for a given Quest_ID is kept.
    /// </summary>
    public void InitUserInfo(object json)
    {
        userQuestInfos.Clear();

        // Dictionary
        Dictionary<string, object> jsonQuest = (Dictionary<string, object>)json;

        foreach (KeyValuePair<string, object> pair in jsonQuest)
        {
            Dictionary<string, object> jsonRecord = (Dictionary<string, object>)pair.Value;

            int YN = DataManager.Instance.GetDictBool(jsonRecord, "Quest_Check"); // 완료체크.
            if (YN != 0)
            {
                continue;
            }

            UserQuestInfo info = new UserQuestInfo();
            info.slotNumber = DataManager.Instance.GetDictInt(jsonRecord, "SlotNo");
            InitQuestSlotNumber(info.slotNumber);

            string questID = DataManager.Instance.GetDictString(jsonRecord, "Quest_ID");

            // Reads mission slots 1 to 3 and stops at the first zero target, so targets 4, 0, 6
            // yield a single mission.
            for (int i = 1; i < 4; ++i)
            {
                int completeCount = DataManager.Instance.GetDictInt(jsonRecord, "Quest_Complete_Value" + i);
                if (completeCount == 0)
                {
                    break;
                }

                UserMissionInfo missionInfo = new UserMissionInfo();
                // Assigned before PerformCount so the saved progress is clamped to this target
                // rather than to 0.
                missionInfo.completeCount = completeCount;
                missionInfo.PerformCount = DataManager.Instance.GetDictInt(jsonRecord, "Quest_Perform_Value" + i);     // 이미 수행한것 업뎃.
                info.missions.Add(missionInfo);
            }

            userQuestInfos[questID] = info;
        }

        // Called after progress is rebuilt.
        newQuestMarkManager.Init();
    }
    
    // 인벤 초기화후 호출할것!
    public void InitCheckCountMission()
    {
        // Must run after the warehouse and building inventory lists in DataManager are filled,
        // since the tally is built from them.
        InitQuestInventory();
    }

    /// <summary>
    /// Collects the live progress objects, not copies, across all quests whose mission type equals
    /// the given type. Item-based types must also match objectID; other types match on type alone.
    /// A progress entry without a definition throws KeyNotFoundException.
    /// </summary>
    private List<UserMissionInfo> FindMission(MissionType type, string objectID)
    {
        List<UserMissionInfo> missions = new List<UserMissionInfo>();

        foreach (KeyValuePair<string, UserQuestInfo> pair in userQuestInfos)
        {
            for (int i = 0; i < pair.Value.missions.Count; ++i)
            {
                MissionType missionType = GetMissionType(pair.Key, i);
                if (type == missionType)
                {
                    if (type == MissionType.Harvest ||
                        type == MissionType.Produce ||
                        type == MissionType.CheckStockCount ||
                        type == MissionType.Sell ||
                        type == MissionType.Build ||
                        type == MissionType.CheckBuildingCount ||
                        type == MissionType.CheckStockCountSpecial
                    )
                    {
                        string missionObjectID = GetMissionObjectID(pair.Key, i);
                        if (objectID == missionObjectID)
                        {
                            missions.Add(pair.Value.missions[i]);
                        }
                    }
                    else
                    {
                        missions.Add(pair.Value.missions[i]);
                    }
                }
            }
        }

        return missions;
    }

    /// <summary>
    /// Returns 1 if at least one matching mission exists, otherwise 0.
    /// </summary>
    public int HaveMission(MissionType type, string objectID)
    {
        List<UserMissionInfo> missions = FindMission(type, objectID);
        if (missions.Count == 0)
        {
            return 0;
        }

        return 1;
    }

    /// <summary>
    /// Adds the amount to every Harvest, Produce or stock-count mission targeting the item,
    /// whatever event caused it. It does not set new-quest marks or the scene indicator.
    /// </summary>
    public void PerformAllItemMission(string objectID, int performCount)
    {
        foreach (KeyValuePair<string, UserQuestInfo> pair in userQuestInfos)
        {
            for (int i = 0; i < pair.Value.missions.Count; ++i)
            {
                MissionType missionType = GetMissionType(pair.Key, i);

                if (missionType == MissionType.Harvest ||
                        missionType == MissionType.Produce ||
                        missionType == MissionType.CheckStockCount ||
                        missionType == MissionType.CheckStockCountSpecial
                    )
                {
                    string missionObjectID = GetMissionObjectID(pair.Key, i);
                    if (missionObjectID == objectID)
                    {
                        pair.Value.missions[i].PerformCount += performCount;
                    }
                }
            }
        }
    }

    /// <summary>
    /// For types matched on type alone; the "0" object ID is not compared for them.
    /// </summary>
    public void PerformMission(MissionType type)
    {
        PerformMission(type, "0", 1);
    }

    /// <summary>
    /// Advances matching missions, then flags finished quests as new, then may show the scene
    /// indicator.
    /// </summary>
    public void PerformMission(MissionType type, string objectID, int performCount)
    {
        List<UserMissionInfo> missions = FindMission(type, objectID);
        if (missions.Count == 0)
        {
            return;
        }

        foreach(UserMissionInfo info in missions)
        {
            // Count-type missions are overwritten with the tally for objectID, and the
            // performCount argument is ignored for them. Forced missions keep their value so a
            // lower tally cannot undo the forcing.
            if (type == MissionType.CheckStockCount ||
                type == MissionType.CheckStockCountSpecial ||
                type == MissionType.CheckBuildingCount
                )
            {
                if (!info.forcedComplete)
                {
                    info.PerformCount = GetQuestInventoryCount(objectID);
                }
            }
            else if (!info.isComplete())
            {
                // Event missions accumulate and are clamped by the setter. For example, a Sell
                // mission at 2/5 that receives 4 ends at 5/5.
                info.PerformCount += performCount;
            }
        }

        //그냥 다해보고
        foreach (KeyValuePair<string, UserQuestInfo> pair in userQuestInfos)
        {
            if (pair.Value.isComplete())
            {
                bool bNewQuest = false;
                for (int i = 0; i < pair.Value.missions.Count; ++i)
                {
                    MissionType missionType = GetMissionType(pair.Key, i);
                    if (missionType == type)
                    {
                        if (missionType == MissionType.Harvest ||
                            missionType == MissionType.Produce ||
                            missionType == MissionType.CheckStockCount ||
                            missionType == MissionType.Sell ||
                            missionType == MissionType.Build ||
                            missionType == MissionType.CheckBuildingCount ||
                            missionType == MissionType.CheckStockCountSpecial
                        )
                        {
                            string missionObjectID = GetMissionObjectID(pair.Key, i);
                            if (missionObjectID == objectID)
                            {
                                bNewQuest = true;
                                break;
                            }
                        }
                        else
                        {
                            bNewQuest = true;
                            break;
                        }
                    }
                }

                if (bNewQuest)
                {
                    newQuestMarkManager.Mark(pair.Key);
                }
            }
        }

        //우편, 친구 처리할때 인지해줄 필요가 없으니까. 예외시키자.
        if (type != MissionType.HelpFriend && type != MissionType.VisitFriend)
        {
            // This only turns the indicator on; DeleteNewMark and DeleteAllNewMark turn it off.
            if (HasNewQuest())
            {
                SceneManager.Instance().SetShowNewQuestMark(true);
            }
        }
    }

    /// <summary>
    /// Sets the counter to the target and flags the mission, so later count refreshes in
    /// PerformMission leave it at full.
    /// </summary>
    void SetMissionForcedComplete(string questId, int missionIndex)
    {
        userQuestInfos[questId].missions[missionIndex].PerformCount = userQuestInfos[questId].missions[missionIndex].completeCount;
        userQuestInfos[questId].missions[missionIndex].forcedComplete = true;
    }

    /// <summary>
    /// Only sends the request. Local state is not changed until ResponseQuestComplete runs.
    /// </summary>
    public void QuestComplete(string questId)
    {
        Dictionary<string, object> objSubParams1 = new Dictionary<string, object>();

        objSubParams1["User_ID"] = DataManager.Instance.user_idx;
        objSubParams1["Quest_ID"] = questId;
        objSubParams1["Ver"] = (object)DataManager.Instance.nAppVersion;        

        Dictionary<string, object> objMainParams = new Dictionary<string, object>();
        objMainParams["Complete_Quest"] = objSubParams1;

        Network.Instance.requestServer(objMainParams, ResponseQuestComplete);
    }

    /// <summary>
    /// Responses without the Complete_Quest key or with an Error entry are ignored. Otherwise the
    /// steps are: consume special-stock items, pay rewards, drop the quest, add follow-ups, refresh
    /// the UI and request a level-up.
    /// </summary>
    void ResponseQuestComplete(Dictionary<string, object> jsonIn)
    {
        if (jsonIn.ContainsKey("Complete_Quest") == true)
        {
            Dictionary<string, object> jsonQuest = (Dictionary<string, object>)jsonIn["Complete_Quest"];

            if (jsonQuest.ContainsKey("Error") == false)
            {
                string questId = DataManager.Instance.GetDictString(jsonQuest, "Quest_ID");

                // Throws if the confirmed quest is not in the in-progress table.
                UserQuestInfo questInfo = userQuestInfos[questId];
                for (int i = 0; i < questInfo.missions.Count; ++i)
                {
                    MissionType type = GetMissionType(questId, i);
                    // These missions consume their target amount from the inventory instead of
                    // paying a reward for it.
                    if (type == MissionType.CheckStockCountSpecial)
                    {
                        // 보상은 안주고, 갯수만 깍고.
                        UserMissionInfo missionInfo = questInfo.missions[i];
                        string id = GetMissionObjectID(questId, i); 
                        SceneManager.Instance().DropInventoryItem(id, missionInfo.completeCount);
                    }
                }

                List<RewardInfo> rewards = GetRewardInfo(questId); 
                int currentLevel = 0;   //현재 레벨업 여부체크용.
                int futureLevel = 0;     //앞으로 레벨업할 체크용.

                for (int i = 0; i < rewards.Count; ++i)
                {
                    // This reward ID is added to the experience value, which is stored as a
                    // decimal string and parsed as a long. The level before the profile refresh is
                    // kept to compare with the value returned by SetProfileInfo.
                    if (rewards[i].rewardItemID == "100005953")
                    {
                        long exp = long.Parse(DataManager.Instance.User_Info.Exp);
                        exp += rewards[i].rewardCount;
                        DataManager.Instance.User_Info.Exp = exp.ToString();

                        currentLevel = DataManager.Instance.User_Info.Level;
                        futureLevel = ui_profile.Instance().SetProfileInfo();
                    }
                    else if (rewards[i].rewardItemID == "100005950" ||  //골드.
                        rewards[i].rewardItemID == "100005952" ||       //캐시.
                        rewards[i].rewardItemID == "100005951")             //코인.
                    {
                        // The three currency IDs are passed to SetUI_AddPay with their amounts.
                        SceneManager.Instance().SetUI_AddPay(rewards[i].rewardItemID, rewards[i].rewardCount);
                    }
                    else
                    {
                        // Any other reward shows a flying icon that starts at the position for
                        // reward slot i. Slot i counts currency rewards too, so the third reward
                        // uses entry 2.
                        GameObject prefab = Resources.Load("Effect/IconFly") as GameObject;
                        GameObject go = GameObject.Instantiate(prefab) as GameObject;
                        go.name = "EF_Fly";
                        go.transform.position = rewardEffectStartPosition[i];
                        IconFlyEffect effect = go.GetComponent<IconFlyEffect>();
                        effect.InitData(rewards[i].rewardItemID, null);
                        effect.Move();

                        // Adds to the tally and refreshes stock missions while the finished quest
                        // is still in the progress table.
                        SetInvectoryCount(rewards[i].rewardItemID, (int)rewards[i].rewardCount); // 아이템 인벤창에 추가.
                    }
                }

                RemoveQuest(questId);

                // A follow-up is added only when the key at enumeration position n is "Row"
                // followed by n. The counter advances for every key, so keys Row0 and Row1 add
                // both quests, while an extra key placed first would stop both from matching.
                Dictionary<string, object> jsonNewQuestList = (Dictionary<string, object>)jsonQuest["After_Quest"];
                int row = 0;
                foreach (KeyValuePair<string, object> pair in jsonNewQuestList)
                {
                    if (pair.Key.CompareTo("Row" + row.ToString()) == 0)
                    {
                        string newQuestId = pair.Value.ToString();
                        AddNewQuest(newQuestId);
                    }
                    row++;
                }

                SceneManager.Instance().RefreshQuestUI();
                //레벨업 처리.
                if (currentLevel < futureLevel)
                {
                    dt.RequestServer(
                        new dt_Level_UP(DataManager.Instance.user_idx, currentLevel),
                        DataManager.Instance.OnLevelUp);
                }
            }
        }
    }

    /// <summary>
    /// Returns silently when the cash held is below the price or the mission is already complete.
    /// The server receives a 1-based mission number.
    /// </summary>
    public void InstanceCompleteMission(string questId, int missionIndex)
    {
        int cash = int.Parse(DataManager.Instance.User_Info.Cash);
        if (cash < GetMissionInstantCompleteCost(questId, missionIndex))
        {
            return;
        }

        if (userQuestInfos[questId].missions[missionIndex].isComplete())
        {
            return;
        }

        Dictionary<string, object> objSubParams1 = new Dictionary<string, object>();

        objSubParams1["User_ID"] = DataManager.Instance.user_idx;
        objSubParams1["Quest_ID"] = questId;
        objSubParams1["Mission_Number"] = missionIndex + 1;
        objSubParams1["Ver"] = (object)DataManager.Instance.nAppVersion;

        Dictionary<string, object> objMainParams = new Dictionary<string, object>();
        objMainParams["TimeCoast_Mission"] = objSubParams1;

        Network.Instance.requestServer(objMainParams, ResponseInstanceCompleteMission);
    }

    /// <summary>
    /// Ignores error responses. It converts the mission number back to 0-based and replaces local
    /// cash with the server's value before forcing the mission.
    /// </summary>
    void ResponseInstanceCompleteMission(Dictionary<string, object> jsonIn)
    {
        if (jsonIn.ContainsKey("TimeCoast_Mission") == true)
        {
            Dictionary<string, object> jsonQuest = (Dictionary<string, object>)jsonIn["TimeCoast_Mission"];

            if (jsonQuest.ContainsKey("Error") == false)
            {
                string questId = DataManager.Instance.GetDictString(jsonQuest, "Quest_ID");
                int missionIndex = DataManager.Instance.GetDictInt(jsonQuest, "Mission_Number") - 1;

                DataManager.Instance.User_Info.Cash = DataManager.Instance.GetDictInt(jsonQuest, "Cash").ToString();

                SetMissionForcedComplete(questId, missionIndex);
                SceneManager.Instance().RefreshQuestDetailUI();
            }
        }
    }

    /// <summary>
    /// Builds fresh progress from the definition, so the definition must already be loaded; the
    /// slot comes from the shared counter.
    /// </summary>
    public void AddNewQuest(string questId)
    {
        UserQuestInfo info = new UserQuestInfo();
        info.slotNumber = GetQuestSlotNumber();

        int missionCount = GetMissionCount(questId);
        for (int i = 0; i < missionCount; ++i)
        {
            int completeCount = GetMissionCompleteCount(questId, i);

            UserMissionInfo missionInfo = new UserMissionInfo();
            missionInfo.completeCount = completeCount;
            missionInfo.PerformCount = 0;
            
            //입장하고 InitCheckCountMission이 호출됬는지 체크.
            if (GetMissionType(questId, i) == MissionType.CheckStockCount || 
                GetMissionType(questId, i) == MissionType.CheckStockCountSpecial ||
                GetMissionType(questId, i) == MissionType.CheckBuildingCount)
            {
                // Count-type missions start from the current tally, so items or buildings already
                // held count toward the target at once.
                string id = GetMissionObjectID(questId, i);
                missionInfo.PerformCount = GetQuestInventoryCount(id);
            }

            info.missions.Add(missionInfo);
        }

        userQuestInfos[questId] = info;

        // Every added quest is marked new and the scene indicator is turned on.
        newQuestMarkManager.Mark(questId);
        SceneManager.Instance().SetShowNewQuestMark(true);

        SceneManager.Instance().AddQuestPros(questId);
    }

    /// <summary>
    /// Removes only the progress entry and its scene entry; the definition stays.
    /// </summary>
    void RemoveQuest(string questId)
    {
        userQuestInfos.Remove(questId);
        SceneManager.Instance().RemoveQuestPros(questId);
    }

    /// <summary>
    /// Formats progress as "performed / target", for example "3 / 5".
    /// </summary>
    public string GetMissionAchivement(string questId, int missionIndex)
    {
        return userQuestInfos[questId].missions[missionIndex].PerformCount.ToString() + " / " + userQuestInfos[questId].missions[missionIndex].completeCount.ToString();
    }

    // 기본정보는 로그인시 1번만.
    public void InitBaseInfo(object json)
    {
        // Dictionary
        Dictionary<string, object> jsonQuest = (Dictionary<string, object>)json;

        // Each record becomes a definition. Mission slots 1 to 3 stop at the first zero target and
        // reward slots stop at the first zero count, mirroring InitUserInfo. A repeated Quest_ID
        // overwrites the earlier definition, and the table is not cleared first.
        foreach ( KeyValuePair<string,object> pair in jsonQuest )
        {
            Dictionary<string, object> jsonRecord = (Dictionary<string, object>)pair.Value;

            BaseQuestInfo info = new BaseQuestInfo();

            info.frosID =   DataManager.Instance.GetDictString(jsonRecord, "Quest_Fros_ID");
            info.end_date = DataManager.Instance.GetDictString(jsonRecord, "Quest_End_Date");

            for (int i = 1; i < 4; ++i)
            {
                int completeCount = DataManager.Instance.GetDictInt(jsonRecord, "Quest_Complete_Value" + i);
                if(completeCount == 0)
                {
                    break;
                }

                MissionInfo missionInfo = new MissionInfo();
                int type = DataManager.Instance.GetDictInt(jsonRecord, "Quest_Mission_Type" + i);
                missionInfo.type = QuestManager.Instance.ToQuestType(type);
                missionInfo.objectItemID = DataManager.Instance.GetDictString(jsonRecord, "Quest_Mission_ID" + i);
                missionInfo.completeCount = DataManager.Instance.GetDictInt(jsonRecord, "Quest_Complete_Value" + i);
                missionInfo.instantCompleteCost = DataManager.Instance.GetDictInt(jsonRecord, "Quest_Complete_Cost" + i);

                info.missions.Add(missionInfo);
            }

            for (int i = 1; i < 4; ++i)
            {
                int rewardCount = DataManager.Instance.GetDictInt(jsonRecord, "Quest_Reward_Count" + i);
                if (rewardCount == 0)
                {
                    break;
                }

                RewardInfo rewardInfo = new RewardInfo();
                rewardInfo.rewardItemID = DataManager.Instance.GetDictString(jsonRecord, "Quest_Reward_ID" + i);
                rewardInfo.rewardCount  = rewardCount;

                info.rewards.Add(rewardInfo);
            }

            string questId = DataManager.Instance.GetDictString(jsonRecord, "Quest_ID");

            baseQuestInfos[questId] = info;
        }
    }

    /// <summary>
    /// Attaches localized strings to definitions already loaded and ignores records for unknown
    /// quests, so it must run after InitBaseInfo. Mission text fields are numbered from 1, matching
    /// mission index + 1.
    /// </summary>
    public void InitBaseLangInfo(object json)
    {
        // Dictionary
        Dictionary<string, object> jsonQuest = (Dictionary<string, object>)json;

        foreach (KeyValuePair<string, object> pair in jsonQuest)
        {
            Dictionary<string, object> jsonRecord = (Dictionary<string, object>)pair.Value;

            string questId = DataManager.Instance.GetDictString(jsonRecord, "QuestString_Quest_ID");
            if (baseQuestInfos.ContainsKey(questId))
            {
                BaseQuestInfo info = baseQuestInfos[questId];

                info.title = InitLangString("QuestString_Title", jsonRecord);
                info.frosDialog = InitLangString("QuestString_Fros_Dial", jsonRecord);

                for (int i = 0; i < info.missions.Count; ++i)
                { 
                    int missionNo = i + 1;

                    info.missions[i].content  = InitLangString("QuestString_Mission" + missionNo, jsonRecord);
                    info.missions[i].toolTip = InitLangString("QuestString_ToolTip" + missionNo, jsonRecord);
                }
            }
        }
    }

    /// <summary>
    /// Reads one field per language by appending a suffix to the base name, for example
    /// "QuestString_Title" with "_EN" gives "QuestString_Title_EN".
    /// </summary>
    public Tbl_R_String_Info InitLangString(string name, Dictionary<string, object> jsonRecord)
    {
        Tbl_R_String_Info info = null;

        info = new Tbl_R_String_Info();

        info.String_KR = DataManager.Instance.GetDictString(jsonRecord, name + "_KR");
        info.String_EN = DataManager.Instance.GetDictString(jsonRecord, name + "_EN");
        info.String_VN = DataManager.Instance.GetDictString(jsonRecord, name + "_VN");

        info.String_JP = DataManager.Instance.GetDictString(jsonRecord, name + "_JP");
        info.String_CH1 = DataManager.Instance.GetDictString(jsonRecord, name + "_CH1");
        info.String_CH2 = DataManager.Instance.GetDictString(jsonRecord, name + "_CH2");
        info.String_ES = DataManager.Instance.GetDictString(jsonRecord, name + "_ES");
        info.String_FR = DataManager.Instance.GetDictString(jsonRecord, name + "_FR");
        info.String_RU = DataManager.Instance.GetDictString(jsonRecord, name + "_RU");
        info.String_TH = DataManager.Instance.GetDictString(jsonRecord, name + "_TH");
        info.String_DE = DataManager.Instance.GetDictString(jsonRecord, name + "_DE");
        info.String_PT = DataManager.Instance.GetDictString(jsonRecord, name + "_PT");

        return info;
    }

    /// <summary>
    /// Like the other definition getters below, this throws KeyNotFoundException for an unknown
    /// quest ID. The text getters also need InitBaseLangInfo to have set the string info.
    /// </summary>
    public string GetTitle(string questId)
    {
        return baseQuestInfos[questId].title.GetLangString();
    }

    public string GetFrosID(string questId)
    {
        return baseQuestInfos[questId].frosID;
    }

    public string GetStory(string questId)
    {
        return baseQuestInfos[questId].frosDialog.GetLangString();
    }

    public string GetEndDate(string questId)
    {
        return baseQuestInfos[questId].end_date;
    }

    public string GetMissionObjectID(string questId, int missionIndex)
    {
        return baseQuestInfos[questId].missions[missionIndex].objectItemID;
    }

    public string GetMissionContent(string questId, int missionIndex)
    {
        return baseQuestInfos[questId].missions[missionIndex].content.GetLangString();
    }

    public List<RewardInfo> GetRewardInfo(string questId)
    {
        return baseQuestInfos[questId].rewards;
    }

    public string GetMissionToolTip(string questId, int missionIndex)
    {
        return baseQuestInfos[questId].missions[missionIndex].toolTip.GetLangString();
    }

    public int GetMissionInstantCompleteCost(string questId, int missionIndex)
    {
        return baseQuestInfos[questId].missions[missionIndex].instantCompleteCost;
    }

    public int GetMissionCount(string questId)
    {
        return baseQuestInfos[questId].missions.Count;
    }

    public int GetMissionCompleteCount(string questId, int missionIndex)
    {
        return baseQuestInfos[questId].missions[missionIndex].completeCount;
    }
    
    public MissionType GetMissionType(string questId, int missionIndex)
    {
        return baseQuestInfos[questId].missions[missionIndex].type;
    }

    public string GetToolTip(string questId, int missionIndex)
    {
        return baseQuestInfos[questId].missions[missionIndex].toolTip.GetLangString();
    }

    //-----------------------------------------------------------------------
    // 재료 체크용.
    //-----------------------------------------------------------------------
    void InitQuestInventory()
    {
        // Rebuilt from scratch: warehouse items add their counts, and each building entry adds 1
        // under its Build_ID, so two copies of a building give 2.
        questInventory.Clear();

        List<Tbl_User_Inven_Warehouse_Info> list = DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info;
        foreach (Tbl_User_Inven_Warehouse_Info info in list)
        {
            SetQuestInvectoryCount(info.Item_ID, info.Item_Count);
        }

        List<Tbl_User_Inven_Build_Info> listBuildInfo = DataManager.Instance.List_Tbl_User_Inven_Build_Info;
        foreach (Tbl_User_Inven_Build_Info info in listBuildInfo)
        {
            SetQuestInvectoryCount(info.Build_ID, 1);
        }
        
        // 완료처리.
        foreach (KeyValuePair<string, UserQuestInfo> pair in userQuestInfos)
        {
            // Re-evaluates count-type missions against the rebuilt tally and flags every complete
            // quest as new.
            for (int i = 0; i < pair.Value.missions.Count; ++i)
            {
                MissionType missionType = GetMissionType(pair.Key, i);
                if (missionType == MissionType.CheckStockCount || 
                    missionType == MissionType.CheckBuildingCount ||
                    missionType == MissionType.CheckStockCountSpecial
                    )
                {
                    if (pair.Value.missions[i].PerformCount != 0)
                    {
                        // 보상받지 않은채 로그아웃한 퀘스트는, performCount를 유지해줘야 하고. 강제성공 되어야함.
                        pair.Value.missions[i].forcedComplete = true;
                    }
                    else
                    {
                        // Missions still at zero take the current holding.
                        string id = GetMissionObjectID(pair.Key, i);
                        pair.Value.missions[i].PerformCount = GetQuestInventoryCount(id);
                    }
                }
            }

            if (pair.Value.isComplete())
            {
                newQuestMarkManager.Mark(pair.Key);
            }
        }
    }

    /// <summary>
    /// Returns 0 for items absent from the tally.
    /// </summary>
    int GetQuestInventoryCount(string itemId)
    {
        if (questInventory.ContainsKey(itemId))
        {
            return questInventory[itemId];
        }

        return 0;
    }

    // 인벤매니저에서 관리하는 아이템만 -> 창고, 가방 아이템.이건 창고 퀘스트
    public void SetInvectoryCount(string itemId, int count)
    {
        // The count is a delta applied to the tally, after which both stock mission types re-read
        // the new total.
        SetQuestInvectoryCount(itemId, count);

        PerformMission(MissionType.CheckStockCount,itemId, count);
        PerformMission(MissionType.CheckStockCountSpecial, itemId, count);
    }

    // 건물이게 보유량 관리. 이건 건물 퀘스트 csv는 건물까지 퀘스트 열건으로 처리해서,, 10개가지고 있는걸, 때문에 막는다.
    public void SetBuildCount(string itemId, int count)
    {
        // Same delta handling as SetInvectoryCount, but refreshes only building-count missions.
        SetQuestInvectoryCount(itemId, count);
        PerformMission(MissionType.CheckBuildingCount, itemId, count);
    }

    /// <summary>
    /// Applies a signed delta. A negative result is logged and clamped to 0, and a zero total
    /// removes the key. For example, holding 3 and applying -5 gives -2, which is logged, set to 0
    /// and removed.
    /// </summary>
    public void SetQuestInvectoryCount(string itemId, int count)
    {
        if (questInventory.ContainsKey(itemId))
        {
            questInventory[itemId] += count;
        }
        else
        {
            questInventory[itemId] = count;
        }

        if (questInventory[itemId] < 0)
        {
            Debug.LogError("SetInvectoryCount is minus : " + itemId);
            questInventory[itemId] = 0;
        }

        if (questInventory[itemId] == 0)
        {
            questInventory.Remove(itemId);
        }   
    }

    public bool HasNewQuest()
    {
        return newQuestMarkManager.HasNewQuest();
    }

    public bool IsNewQuest(string questID)
    {
        return newQuestMarkManager.IsNewQuest(questID);
    }

    /// <summary>
    /// Hides the scene indicator only once no marked quest remains.
    /// </summary>
    public void DeleteNewMark(string questID)
    {
        newQuestMarkManager.UnMark(questID);

        if (!HasNewQuest())
        {
            SceneManager.Instance().SetShowNewQuestMark(false);
        }
    }

    public void DeleteAllNewMark()
    {
        newQuestMarkManager.UnMarkAll();
        SceneManager.Instance().SetShowNewQuestMark(false);
    }
};
