/*
 * Builds request bodies for the game server and passes each one to Network.Instance.requestServer,
 * along with a callback that receives the reply as a dictionary. The dt class has three entry
 * points. The first takes a payload object and derives the request key from its type name. The
 * second takes an explicit key and a value. The third sends a key with no body. Payload objects
 * are flattened by reflecting over their public instance fields, so each dt_ class below defines
 * its request body only through its field names and values. Most payload constructors stamp the
 * app version from DataManager when one exists, and a few ask QuestManager whether the action
 * counts toward a mission.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Reflection;
using LitJson;

/// <summary>
/// Each RequestServer overload builds a fresh one-entry dictionary. Its single key names the
/// request and its value is the body. The overload then passes that dictionary and the callback to
/// Network.Instance.requestServer.
/// </summary>
public static class dt
{
    private static Dictionary<string, int> xy;

    /// <summary>
    /// Picks the request from the runtime type of _value, so a caller selects the server request by
    /// choosing which dt_ class to construct. _value must not be null, because GetType is called on
    /// it before anything else.
    /// </summary>
    public static void RequestServer(object _value, System.Action<Dictionary<string, object>> OnExecute)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();

        // Type.ToString gives the full type name. The payload classes here sit in no namespace, so
        // this is the bare class name, such as dt_Harvest_Crops.
        string key = _value.GetType().ToString();

        // Both address lookups go to one server request. Their bodies differ only in whether they
        // carry a Dong field or a Road field.
        switch (key)
        {
            case "dt_AddressNumber_Dong":
            case "dt_AddressNumber_Road":
                {
                    key = "dt_AddressNumber";
                }
                break;
        }

        // Removes the first three characters to form the request key. For example,
        // dt_Harvest_Crops becomes Harvest_Crops, and the remapped dt_AddressNumber becomes
        // AddressNumber. df_Login loses its three-character prefix the same way and also yields
        // Login. The value is the field dictionary built by ToDictionary.
        param.Add(key.Substring(3, (key.Length - 3)), ToDictionary(_value));

        // Logs the key after the address remap but before the prefix is removed, so the log shows
        // dt_AddressNumber rather than the key that is sent.
        Debug.Log("RequestServer : " + key);

        Network.Instance.requestServer(
            param
            , OnExecute
            );

    }

    /// <summary>
    /// Sends _value under a key the caller chooses, and picks the body form from the value's
    /// runtime type. _value must not be null. Value types such as int or bool are sent as their
    /// ToString text, so an int 5 goes out as "5".
    /// </summary>
    public static void RequestServer(string _key, object _value, System.Action<Dictionary<string, object>> OnExecute)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();

        if (_value.GetType().IsValueType == true)
        {
            param.Add(_key, _value.ToString());
        }
        else if (_value.GetType() == typeof(Dictionary<string, object>))
        {
            // Only an exact Dictionary<string, object> takes this branch; a subclass falls through
            // to ToDictionary. Ver is added to the caller's own dictionary in place.
            // Dictionary.Add throws if the key already exists, so while a DataManager instance
            // exists, the dictionary passed in must not already hold a Ver key.
            if (!DataManager.isNull)
            {
                (_value as Dictionary<string, object>).Add("Ver", DataManager.Instance.nAppVersion);
            }
            // The dictionary, now including Ver when one was added, is nested as the value itself
            // rather than as a copy.
            param.Add(_key, _value);
        }
        else
        {
            // Any other reference type, strings included, is flattened field by field in the same
            // way as the typed payloads.
            param.Add(_key, ToDictionary(_value));
        }

        // Serializes the outgoing dictionary only to build the log line. The object handed to
        // Network below is the dictionary itself, not this JSON text.
        Debug.Log("RequestServer : " + JsonMapper.ToJson(param));

        Network.Instance.requestServer(
            param
            , OnExecute
            );

    }

    /// <summary>
    /// Sends a request that needs no body. The key maps to an empty string, so RequestServer("X",
    /// cb) sends a single entry X with value "".
    /// </summary>
    public static void RequestServer(string _key, System.Action<Dictionary<string, object>> OnExecute)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();

        param.Add(_key, string.Empty);

        Debug.Log("RequestServer : " + JsonMapper.ToJson(param));

        Network.Instance.requestServer(
            param
            , OnExecute
            );
    }

    /// <summary>
    /// Flattens an object into field-name-to-value pairs using only public instance fields, so
    /// properties, private fields and static members are left out. Values keep their own types: an
    /// int field such as SlotNo goes in as a boxed int, and a string field goes in as a string.
    /// </summary>
    private static Dictionary<string, object> ToDictionary(object _value)
    {
        Dictionary<string, object> values = new Dictionary<string, object>();

        Type tempType = _value.GetType();

        FieldInfo[] memberInfos = tempType.GetFields(BindingFlags.Instance | BindingFlags.Public);

        foreach (FieldInfo member in memberInfos)
        {
            // Ver is an ordinary public field, so it goes into the body like any other. A payload
            // built with a parameterless constructor therefore sends Ver as 0.
            values.Add(member.Name, member.GetValue(_value));
        }

        return values;
    }


}

/// <summary>
/// Body of the Login request. ID, password and device id come from the caller. Ver is filled only
/// when a DataManager instance exists; otherwise it stays 0.
/// </summary>
public class dt_Login
{
    public int Ver;
    public string ID = string.Empty;
    public string Pass = string.Empty;
    public string DeviceUniqueId = string.Empty;

    public dt_Login(string id, string pass, string DeviceUniqueId)
    {
        this.ID = id;
        this.Pass = pass;
        this.DeviceUniqueId = DeviceUniqueId;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    /// <summary>
    /// Leaves Ver at 0 and DeviceUniqueId at its empty initializer. Reassigning ID and Pass repeats
    /// what their initializers already set.
    /// </summary>
    public dt_Login()
    {
        this.ID = string.Empty;
        this.Pass = string.Empty;
    }
}
/// <summary>
/// Has no Ver field. Through the one-argument RequestServer its name reduces to the key Login, the
/// same key dt_Login produces, so the two bodies differ only in their fields.
/// </summary>
public class df_Login
{
    public string Facebook = string.Empty;

    /// <summary>
    /// Sets only Facebook. Unlike the dt_ constructors, it never reads DataManager.
    /// </summary>
    public df_Login(string facebook)
    {
        this.Facebook = facebook;
    }

    public df_Login()
    {
        this.Facebook = string.Empty;
    }
}

/// <summary>
/// Sent under the key Refresh_FBFriendList. The whole friend list travels as one string field,
/// List, in whatever form the caller built it.
/// </summary>
public class dt_Refresh_FBFriendList
{
    public int Ver;
    public string User_ID = string.Empty;
    public string List = string.Empty;

    public dt_Refresh_FBFriendList(string user_id, string list)
    {
        this.User_ID = user_id;
        this.List = list;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Refresh_FBFriendList()
    {
        this.User_ID = string.Empty;
        this.List = string.Empty;
    }
}

/// <summary>
/// Sent under GetUser_NicName. Game_no is a string here, while dt_Check_NickName and dt_CheckUpTime
/// carry an int Game_no.
/// </summary>
public class dt_GetUser_NicName
{
    public int Ver;
    public string User_ID = string.Empty;
    public string Game_no = string.Empty;

    public dt_GetUser_NicName(string user_id, string game_no)
    {
        this.User_ID = user_id;
        this.Game_no = game_no;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_GetUser_NicName()
    {
        this.User_ID = string.Empty;
        this.Game_no = string.Empty;
    }
}

/// <summary>
/// Sent under Change_NicName. The new nickname and the game number are copied unchecked from the
/// arguments.
/// </summary>
public class dt_Change_NicName
{
    public int Ver;
    public string User_ID = string.Empty;
    public string NickName = string.Empty;
    public string Game_no = string.Empty;

    public dt_Change_NicName(string user_id, string nickname, string game_no)
    {
        this.User_ID = user_id;
        this.NickName = nickname;
        this.Game_no = game_no;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Change_NicName()
    {
        this.User_ID = string.Empty;
        this.NickName = string.Empty;
        this.Game_no = string.Empty;
    }
}

/// <summary>
/// dt_Check_Clause and dt_Agree_Clause have identical fields. Only the request key taken from each
/// class name, Check_Clause or Agree_Clause, tells the two requests apart.
/// </summary>
public class dt_Check_Clause
{
    public int Ver;
    public string User_ID = string.Empty;
    public string Game_no = string.Empty;

    public dt_Check_Clause(string user_id, string game_no)
    {
        this.User_ID = user_id;
        this.Game_no = game_no;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Check_Clause()
    {
        this.User_ID = string.Empty;
        this.Game_no = string.Empty;
    }
}

/// <summary>
/// Sent under Agree_Clause, with the same user id and game number fields as dt_Check_Clause.
/// </summary>
public class dt_Agree_Clause
{
    public int Ver;
    public string User_ID = string.Empty;
    public string Game_no = string.Empty;

    public dt_Agree_Clause(string user_id, string game_no)
    {
        this.User_ID = user_id;
        this.Game_no = game_no;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Agree_Clause()
    {
        this.User_ID = string.Empty;
        this.Game_no = string.Empty;
    }
}

/// <summary>
/// Sent under GetUserInfo. The user id is the only field the caller supplies; Ver is the only other
/// field.
/// </summary>
public class dt_GetUserInfo
{
    public int Ver;
    public string User_ID = string.Empty;

    public dt_GetUserInfo(string user_id)
    {
        this.User_ID = user_id;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_GetUserInfo()
    {
        this.User_ID = string.Empty;
    }
}

/// <summary>
/// Sent under Timer_Disaster with only the user id and Ver.
/// </summary>
public class dt_Timer_Disaster
{
    public int Ver;
    public string User_ID = string.Empty;

    public dt_Timer_Disaster(string user_id)
    {
        this.User_ID = user_id;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Timer_Disaster()
    {
        this.User_ID = string.Empty;
    }
}

/// <summary>
/// Sent under UpdateProcess_Display. The constructor does not check Process_Display_YN; it is
/// copied exactly as given.
/// </summary>
public class dt_UpdateProcess_Display
{
    public int Ver;
    public string User_ID = string.Empty;
    public string Process_Display_YN = string.Empty;

    public dt_UpdateProcess_Display(string user_id, string Display_YN)
    {
        this.User_ID = user_id;
        this.Process_Display_YN = Display_YN;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_UpdateProcess_Display()
    {
        this.User_ID = string.Empty;
        this.Process_Display_YN = string.Empty;
    }
}

/// <summary>
/// Step has an initializer but both constructors also assign it, so its value always comes from the
/// constructor that ran.
/// </summary>
public class dt_UpdateFactory_Process
{
    public int Step = 0;
    public int Ver;
    public string User_ID = string.Empty;
    public string IP_ID = string.Empty;

    public dt_UpdateFactory_Process(string user_id, string ip_id, int step)
    {
        this.User_ID = user_id;
        this.IP_ID = ip_id;
        this.Step = step;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_UpdateFactory_Process()
    {
        this.User_ID = string.Empty;
        this.IP_ID = string.Empty;
        this.Step = 0;
    }
}

/// <summary>
/// Sign-up body for the Join request. The birth date is split across three strings. Every field,
/// including the referee and email, is copied from the arguments without checks.
/// </summary>
public class dt_Join
{
    public int Ver;
    public string ID = string.Empty;
    public string Pass = string.Empty;
    public string Referee = string.Empty;
    public string NickName = string.Empty;
    public string EMail = string.Empty;
    public string BirthYear = string.Empty;
    public string BirthMonth = string.Empty;
    public string BirthDay = string.Empty;
    public string DeviceUniqueId = string.Empty;

    public dt_Join(string id, string pass, string referee, string nick, string eMail, string birthYear, string birthMonth, string birthDay, string DeviceUniqueId)
    {
        this.ID = id;
        this.Pass = pass;
        this.Referee = referee;
        this.NickName = nick;
        this.EMail = eMail;
        this.BirthYear = birthYear;
        this.BirthMonth = birthMonth;
        this.BirthDay = birthDay;
        this.DeviceUniqueId = DeviceUniqueId;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    /// <summary>
    /// Leaves DeviceUniqueId at its empty initializer and Ver at 0.
    /// </summary>
    public dt_Join()
    {
        this.ID = string.Empty;
        this.Pass = string.Empty;
        this.Referee = string.Empty;
        this.NickName = string.Empty;
        this.EMail = string.Empty;
        this.BirthYear = string.Empty;
        this.BirthMonth = string.Empty;
        this.BirthDay = string.Empty;
    }
}

/// <summary>
/// Sent under Join_AddInfo to attach a nickname to an existing user id.
/// </summary>
public class dt_Join_AddInfo
{
    public int Ver;
    public string User_ID = string.Empty;
    public string NickName = string.Empty;

    public dt_Join_AddInfo(string user_id, string nick)
    {
        this.User_ID = user_id;
        this.NickName = nick;

        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Join_AddInfo()
    {
        this.User_ID = string.Empty;
        this.NickName = string.Empty;
    }
}

/// <summary>
/// Sent under Check_NickName. Game_no is an int, so it enters the body as a number rather than
/// text.
/// </summary>
public class dt_Check_NickName
{
    public int Ver;
    public string NickName = string.Empty;
    /// <summary>
    /// The initializer value 1 never survives construction. Field initializers run before the
    /// constructor body, so the parameterized constructor overwrites it with gameNo and the
    /// parameterless one with 0.
    /// </summary>
    public int Game_no = 1;


    public dt_Check_NickName(string nick, int gameNo)
    {
        this.NickName = nick;
        this.Game_no = gameNo;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Check_NickName()
    {
        this.NickName = string.Empty;
        this.Game_no = 0;
    }
}

/// <summary>
/// Sent under GetPayLoad with the user id and the item id.
/// </summary>
public class dt_GetPayLoad
{
    public int Ver;
    public string User_ID = string.Empty;
    public string Item_ID = string.Empty;

    public dt_GetPayLoad(string user_id, string item_id)
    {
        this.User_ID = user_id;
        this.Item_ID = item_id;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_GetPayLoad()
    {
        this.User_ID = string.Empty;
        this.Item_ID = string.Empty;
    }
}

/// <summary>
/// Sent under Clear_Disaster. SlotNo is an int, while MiniPros_ID is a string id.
/// </summary>
public class dt_Clear_Disaster
{
    public int SlotNo;
    public int Ver;
    public string User_ID = string.Empty;
    public string MiniPros_ID = string.Empty;

    public dt_Clear_Disaster(string user_id, int slotNo, string miniPros_id)
    {
        this.User_ID = user_id;
        this.SlotNo = slotNo;
        this.MiniPros_ID = miniPros_id;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Clear_Disaster()
    {
        this.User_ID = string.Empty;
        this.SlotNo = 0;
        this.MiniPros_ID = string.Empty;
    }
}

/// <summary>
/// dt_Set_MiniPros, dt_Use_MiniPross and dt_Cancel_MiniPros share the same two fields, and only
/// their class names select the request. This one is sent under Set_MiniPros.
/// </summary>
public class dt_Set_MiniPros
{
    public int Ver;
    public string User_ID = string.Empty;
    public string MiniPros_ID = string.Empty;

    public dt_Set_MiniPros(string user_id, string miniPros_id)
    {
        this.User_ID = user_id;
        this.MiniPros_ID = miniPros_id;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Set_MiniPros()
    {
        this.User_ID = string.Empty;
        this.MiniPros_ID = string.Empty;
    }
}

/// <summary>
/// The class name gives the key Use_MiniPross, with the double s, so renaming the class would
/// change the request sent.
/// </summary>
public class dt_Use_MiniPross
{
    public int Ver;
    public string User_ID = string.Empty;
    public string MiniPros_ID = string.Empty;

    public dt_Use_MiniPross(string user_id, string miniPros_id)
    {
        this.User_ID = user_id;
        this.MiniPros_ID = miniPros_id;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Use_MiniPross()
    {
        this.User_ID = string.Empty;
        this.MiniPros_ID = string.Empty;
    }
}

/// <summary>
/// Sent under Cancel_MiniPros.
/// </summary>
public class dt_Cancel_MiniPros
{
    public int Ver;
    public string User_ID = string.Empty;
    public string MiniPros_ID = string.Empty;

    public dt_Cancel_MiniPros(string user_id, string miniPros_id)
    {
        this.User_ID = user_id;
        this.MiniPros_ID = miniPros_id;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Cancel_MiniPros()
    {
        this.User_ID = string.Empty;
        this.MiniPros_ID = string.Empty;
    }
}

/// <summary>
/// Lookup by Dong and a number. RequestServer remaps this class to the key AddressNumber instead of
/// AddressNumber_Dong.
/// </summary>
public class dt_AddressNumber_Dong
{
    public int No;
    public int Ver;
    public string Dong = string.Empty;

    public dt_AddressNumber_Dong(string dong, int no)
    {
        this.Dong = dong;
        this.No = no;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_AddressNumber_Dong()
    {
        this.Dong = string.Empty;
        this.No = 0;
    }
}

/// <summary>
/// Road counterpart of dt_AddressNumber_Dong, also remapped to AddressNumber. The server sees a
/// Road field where the other class sends Dong.
/// </summary>
public class dt_AddressNumber_Road
{
    public int No;
    public int Ver;
    public string Road = string.Empty;

    public dt_AddressNumber_Road(string road, int no)
    {
        this.Road = road;
        this.No = no;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_AddressNumber_Road()
    {
        this.Road = string.Empty;
        this.No = 0;
    }
}

/// <summary>
/// Sent under Build_Thing. Quest_Check is computed once, at construction, by asking QuestManager
/// about a Build mission for build_id. Creating the payload therefore needs a QuestManager
/// instance, and the value reflects quest state at construction rather than at send time.
/// </summary>
public class dt_Build_Thing
{
    public int Buy_Condition;
    public int Build_Main_Pos_Map_ID;
    public int Quest_Check;
    public int Ver;
    public string User_ID = string.Empty;
    public string Build_ID = string.Empty;
    public string Build_Sub_Pos_Map_ID = string.Empty;

    public dt_Build_Thing(string user_id, string build_id, int buy_condition, int map_idx, string build_pos)
    {
        this.User_ID = user_id;
        this.Build_ID = build_id;
        this.Buy_Condition = buy_condition;
        this.Build_Main_Pos_Map_ID = map_idx;
        this.Build_Sub_Pos_Map_ID = build_pos;
        this.Quest_Check = QuestManager.Instance.HaveMission(QuestManager.MissionType.Build, build_id);
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    /// <summary>
    /// Leaves Quest_Check and Ver at 0 without consulting QuestManager.
    /// </summary>
    public dt_Build_Thing()
    {
        this.User_ID = string.Empty;
        this.Build_ID = string.Empty;
        this.Buy_Condition = 0;
        this.Build_Main_Pos_Map_ID = 0;
        this.Build_Sub_Pos_Map_ID = string.Empty;
    }
}

/// <summary>
/// Buy_Condition and SlotNo are strings here, so they enter the body as strings. In dt_Produce_IP,
/// fields with the same names are ints.
/// </summary>
public class dt_Produce_Crops
{
    public int Use_Fatigue;
    public int Ver;
    public string User_ID = string.Empty;
    public string Crop_ID = string.Empty;
    public string Buy_Condition = string.Empty;
    public string SlotNo = string.Empty;

    public dt_Produce_Crops(string user_id, string crop_id, string buy_condition, string slotNo, int Use_Fatigue)
    {
        this.User_ID = user_id;
        this.Crop_ID = crop_id;
        this.Buy_Condition = buy_condition;
        this.SlotNo = slotNo;
        this.Use_Fatigue = Use_Fatigue;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Produce_Crops()
    {
        this.User_ID = string.Empty;
        this.Crop_ID = string.Empty;
        this.Buy_Condition = string.Empty;
        this.SlotNo = string.Empty;
        this.Use_Fatigue = 0;
    }
}

/// <summary>
/// Sent under Produce_IP. It carries an item count and the fatigue to spend along with the slot and
/// condition.
/// </summary>
public class dt_Produce_IP
{
    public int Buy_Condition;
    public int SlotNo;
    public int Item_Count;
    public int Use_Fatigue;
    public int Ver;
    public string User_ID = string.Empty;
    public string IP_ID = string.Empty;

    public dt_Produce_IP(string user_id, string ip_id, int buy_condition, int slotNo, int count, int Use_Fatigue)
    {
        this.User_ID = user_id;
        this.IP_ID = ip_id;
        this.Buy_Condition = buy_condition;
        this.SlotNo = slotNo;
        this.Item_Count = count;
        this.Use_Fatigue = Use_Fatigue;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Produce_IP()
    {
        this.User_ID = string.Empty;
        this.IP_ID = string.Empty;
        this.Buy_Condition = 0;
        this.SlotNo = 0;
        this.Item_Count = 0;
        this.Use_Fatigue = 0;
    }
}

/// <summary>
/// Quest_Check records QuestManager's Harvest mission result for crop_id. The value is fixed when
/// the payload is built.
/// </summary>
public class dt_Harvest_Crops
{
    public int SlotNo;
    public int Quest_Check;
    public int Ver;
    public string User_ID = string.Empty;
    public string Crop_ID = string.Empty;

    public dt_Harvest_Crops(string user_id, string crop_id, int slotNo)
    {
        this.User_ID = user_id;
        this.Crop_ID = crop_id;
        this.SlotNo = slotNo;
        this.Quest_Check = QuestManager.Instance.HaveMission(QuestManager.MissionType.Harvest, crop_id);
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Harvest_Crops()
    {
        this.User_ID = string.Empty;
        this.Crop_ID = string.Empty;
        this.SlotNo = 0;
    }
}

/// <summary>
/// Collecting from an IP slot checks the Produce mission type rather than Harvest, keyed by ip_id.
/// </summary>
public class dt_Harvest_IP
{
    public int SlotNo;
    public int Quest_Check;
    public int Ver;
    public string User_ID = string.Empty;
    public string IP_ID = string.Empty;

    public dt_Harvest_IP(string user_id, string ip_id, int slotNo)
    {
        this.User_ID = user_id;
        this.IP_ID = ip_id;
        this.SlotNo = slotNo;
        this.Quest_Check = QuestManager.Instance.HaveMission(QuestManager.MissionType.Produce, ip_id);
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Harvest_IP()
    {
        this.User_ID = string.Empty;
        this.IP_ID = string.Empty;
        this.SlotNo = 0;
    }
}

/// <summary>
/// Sent under Remove_Build, identifying the building only by user and slot number.
/// </summary>
public class dt_Remove_Build
{
    public int SlotNo;
    public int Ver;
    public string User_ID = string.Empty;

    public dt_Remove_Build(string user_id, int slotNo)
    {
        this.User_ID = user_id;
        this.SlotNo = slotNo;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Remove_Build()
    {
        this.User_ID = string.Empty;
        this.SlotNo = 0;
    }
}

/// <summary>
/// Has the same fields as dt_Remove_Build but is sent under TimeCoast_Build, so only the class name
/// separates the two requests.
/// </summary>
public class dt_TimeCoast_Build
{
    public int SlotNo;
    public int Ver;
    public string User_ID = string.Empty;

    public dt_TimeCoast_Build(string user_id, int slotNo)
    {
        this.User_ID = user_id;
        this.SlotNo = slotNo;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_TimeCoast_Build()
    {
        this.User_ID = string.Empty;
        this.SlotNo = 0;
    }
}

/// <summary>
/// Sent under Finish_Build with both the slot number and the building id.
/// </summary>
public class dt_Finish_Build
{
    public int SlotNo;
    public int Ver;
    public string User_ID = string.Empty;
    public string Build_ID = string.Empty;

    public dt_Finish_Build(string user_id, string build_id, int slotNo)
    {
        this.User_ID = user_id;
        this.Build_ID = build_id;
        this.SlotNo = slotNo;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Finish_Build()
    {
        this.User_ID = string.Empty;
        this.Build_ID = string.Empty;
        this.SlotNo = 0;
    }
}

/// <summary>
/// Sent under Move_Build. The new position is the string Build_Sub_Pos_Map_ID, the same field
/// dt_Build_Thing uses for placement.
/// </summary>
public class dt_Move_Build
{
    public int SlotNo;
    public int Ver;
    public string User_ID = string.Empty;
    public string Build_Sub_Pos_Map_ID = string.Empty;

    public dt_Move_Build(string user_id, int slotNo, string pos)
    {
        this.User_ID = user_id;
        this.SlotNo = slotNo;
        this.Build_Sub_Pos_Map_ID = pos;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Move_Build()
    {
        this.User_ID = string.Empty;
        this.SlotNo = 0;
        this.Build_Sub_Pos_Map_ID = string.Empty;
    }
}


/// <summary>
/// Sent under Level_UP with the level passed in. The constructor performs no range check.
/// </summary>
public class dt_Level_UP
{
    public int Level;
    public int Ver;
    public string User_ID = string.Empty;

    public dt_Level_UP(string user_id, int lev)
    {
        this.User_ID = user_id;
        this.Level = lev;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Level_UP()
    {
        this.User_ID = string.Empty;
        this.Level = 0;
    }
}

/// <summary>
/// Sent under Item_Remove. Seq is a string that identifies which entry of the item is meant.
/// </summary>
public class dt_Item_Remove
{
    public int Ver;
    public string User_ID = string.Empty;
    public string Item_ID = string.Empty;
    public string Seq = string.Empty;

    public dt_Item_Remove(string user_id, string item_id, string seq)
    {
        this.User_ID = user_id;
        this.Item_ID = item_id;
        this.Seq = seq;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Item_Remove()
    {
        this.User_ID = string.Empty;
        this.Item_ID = string.Empty;
        this.Seq = string.Empty;
    }
}

/// <summary>
/// Sent under Item_Sell. Quest_Check comes from QuestManager's Sell mission result for item_id,
/// captured at construction.
/// </summary>
public class dt_Item_Sell
{
    public int Item_Count;
    public int Sell_Condition;
    public int Quest_Check;
    public int Ver;
    public string User_ID = string.Empty;
    public string Item_ID = string.Empty;

    public dt_Item_Sell(string user_id, string item_id, int item_count, int condition)
    {
        this.User_ID = user_id;
        this.Item_ID = item_id;
        this.Item_Count = item_count;
        this.Sell_Condition = condition;
        this.Quest_Check = QuestManager.Instance.HaveMission(QuestManager.MissionType.Sell, item_id);
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Item_Sell()
    {
        this.User_ID = string.Empty;
        this.Item_ID = string.Empty;
        this.Item_Count = 0;
        this.Sell_Condition = 0;
    }
}

/// <summary>
/// Sent under ConfirmPayLoad. Every field is a string copied unchanged. OriginalJson travels as
/// text inside the body rather than as nested fields.
/// </summary>
public class dt_ConfirmPayLoad
{
    public int Ver;
    public string User_ID = string.Empty;
    public string Signature = string.Empty;
    public string DeviceUniqueId = string.Empty;
    public string Phone_Type = string.Empty;
    public string Token = string.Empty;
    public string Item_ID = string.Empty;
    public string Payload = string.Empty;
    public string PackageName = string.Empty;
    public string OriginalJson = string.Empty;

    public dt_ConfirmPayLoad(string user_id, string signature, string deviceUniqueId, string phone_type, string token,
                                    string item_id, string payload, string packagename, string originaljson)
    {
        this.User_ID = user_id;
        this.Signature = signature;
        this.DeviceUniqueId = deviceUniqueId;
        this.Phone_Type = phone_type;
        this.Token = token;
        this.Item_ID = item_id;
        this.Payload = payload;
        this.PackageName = packagename;
        this.OriginalJson = originaljson;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_ConfirmPayLoad()
    {
        this.User_ID = string.Empty;
        this.Signature = string.Empty;
        this.DeviceUniqueId = string.Empty;
        this.Phone_Type = string.Empty;
        this.Token = string.Empty;
        this.Item_ID = string.Empty;
        this.Payload = string.Empty;
        this.PackageName = string.Empty;
        this.OriginalJson = string.Empty;
    }
}

/// <summary>
/// Sent under GetUserMiniInfo. Option is an int passed through as given.
/// </summary>
public class dt_GetUserMiniInfo
{
    public int Option;
    public int Ver;
    public string User_ID = string.Empty;

    public dt_GetUserMiniInfo(string user_id, int option)
    {
        this.User_ID = user_id;
        this.Option = option;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_GetUserMiniInfo()
    {
        this.User_ID = string.Empty;
        this.Option = 0;
    }
}

/// <summary>
/// Sent under Item_Buy for a single item id with a count and a buy condition.
/// </summary>
public class dt_Item_Buy
{
    public int Item_Count;
    public int Buy_Condition;
    public int Ver;
    public string User_ID = string.Empty;
    public string Item_ID = string.Empty;

    public dt_Item_Buy(string user_id, string item_id, int item_cnt, int buy_condition)
    {
        this.User_ID = user_id;
        this.Item_ID = item_id;
        this.Item_Count = item_cnt;
        this.Buy_Condition = buy_condition;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Item_Buy()
    {
        this.User_ID = string.Empty;
        this.Item_ID = string.Empty;
        this.Item_Count = 0;
        this.Buy_Condition = 0;
    }
}

/// <summary>
/// Sent under Items_Buy with three fixed item slots. Unused slots hold item id "0" with count 0, so
/// the body always has all six item fields.
/// </summary>
public class dt_Items_Buy
{
    public int Item_Count_1;
    public int Item_Count_2;
    public int Item_Count_3;
    public int Ver;
    public string User_ID = string.Empty;
    public string Item_ID_1 = string.Empty;
    public string Item_ID_2 = string.Empty;
    public string Item_ID_3 = string.Empty;

    /// <summary>
    /// Single-item form. Slots 2 and 3 are filled with "0" and 0.
    /// </summary>
    public dt_Items_Buy(string user_id, string item_id1, int item_cnt1)
    {
        this.User_ID = user_id;
        this.Item_ID_1 = item_id1;
        this.Item_Count_1 = item_cnt1;
        this.Item_ID_2 = "0";
        this.Item_Count_2 = 0;
        this.Item_ID_3 = "0";
        this.Item_Count_3 = 0;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    /// <summary>
    /// Two-item form. Slot 3 is filled with "0" and 0.
    /// </summary>
    public dt_Items_Buy(string user_id, string item_id1, int item_cnt1, string item_id2, int item_cnt2)
    {
        this.User_ID = user_id;
        this.Item_ID_1 = item_id1;
        this.Item_Count_1 = item_cnt1;
        this.Item_ID_2 = item_id2;
        this.Item_Count_2 = item_cnt2;
        this.Item_ID_3 = "0";
        this.Item_Count_3 = 0;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    /// <summary>
    /// Three-item form that fills every slot from the arguments.
    /// </summary>
    public dt_Items_Buy(string user_id, string item_id1, int item_cnt1, string item_id2, int item_cnt2, string item_id3, int item_cnt3)
    {
        this.User_ID = user_id;
        this.Item_ID_1 = item_id1;
        this.Item_Count_1 = item_cnt1;
        this.Item_ID_2 = item_id2;
        this.Item_Count_2 = item_cnt2;
        this.Item_ID_3 = item_id3;
        this.Item_Count_3 = item_cnt3;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    /// <summary>
    /// Fills every slot with "0" and 0 and leaves Ver at 0.
    /// </summary>
    public dt_Items_Buy()
    {
        this.User_ID = string.Empty;
        this.Item_ID_1 = "0";
        this.Item_Count_1 = 0;
        this.Item_ID_2 = "0";
        this.Item_Count_2 = 0;
        this.Item_ID_3 = "0";
        this.Item_Count_3 = 0;
    }
}

/// <summary>
/// Sent under Lift_Slot_Build with the slot number and a maximum count, both copied unchecked.
/// </summary>
public class dt_Lift_Slot_Build
{
    public int SlotNo;
    public int Max_Count;
    public int Ver;
    public string User_ID = string.Empty;
    public string Build_ID = string.Empty;

    public dt_Lift_Slot_Build(string user_id, string build_id, int slotno, int maxcount)
    {
        this.User_ID = user_id;
        this.Build_ID = build_id;
        this.SlotNo = slotno;
        this.Max_Count = maxcount;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Lift_Slot_Build()
    {
        this.User_ID = string.Empty;
        this.Build_ID = string.Empty;
        this.SlotNo = 0;
        this.Max_Count = 0;
    }
}

/// <summary>
/// Sent under Charge_Gold, naming the charge by its string id.
/// </summary>
public class dt_Charge_Gold
{
    public int Ver;
    public string User_ID = string.Empty;
    public string Charge_ID = string.Empty;

    public dt_Charge_Gold(string user_id, string charge_id)
    {
        this.User_ID = user_id;
        this.Charge_ID = charge_id;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Charge_Gold()
    {
        this.User_ID = string.Empty;
        this.Charge_ID = string.Empty;
    }
}

/// <summary>
/// Sent under GetUserWarehouseInfo. Quest_Check asks QuestManager about a UseHome mission with the
/// id "0", since no item is involved.
/// </summary>
public class dt_GetUserWarehouseInfo
{
    public int Quest_Check;
    public int Ver;
    public string User_ID = string.Empty;

    public dt_GetUserWarehouseInfo(string user_id)
    {
        this.User_ID = user_id;
        this.Quest_Check = QuestManager.Instance.HaveMission(QuestManager.MissionType.UseHome, "0");
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_GetUserWarehouseInfo()
    {
        this.User_ID = string.Empty;
    }
}

/// <summary>
/// Sent under CheckUpTime. It is keyed by device id rather than user id, and its int Game_no is set
/// from the constructor.
/// </summary>
public class dt_CheckUpTime
{
    public int Game_no;
    public int Ver;
    public string DeviceUniqueId = string.Empty;

    public dt_CheckUpTime(string id, int game_no)
    {
        this.DeviceUniqueId = id;
        this.Game_no = game_no;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_CheckUpTime()
    {
        this.DeviceUniqueId = string.Empty;
        this.Game_no = 0;
    }
}

/// <summary>
/// Sent under Get_OpenLevel_WH with only the user id and Ver.
/// </summary>
public class dt_Get_OpenLevel_WH
{
    public int Ver;
    public string User_ID = string.Empty;

    public dt_Get_OpenLevel_WH(string user_id)
    {
        this.User_ID = user_id;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Get_OpenLevel_WH()
    {
        this.User_ID = string.Empty;
    }
}

/// <summary>
/// Sent under TimeCoast_SellShop. Cash is a string, and the parameterless constructor sets it to
/// "0" rather than leaving it empty.
/// </summary>
public class dt_TimeCoast_SellShop
{
    public int Ver;
    public string User_ID = string.Empty;
    public string Cash = string.Empty;

    public dt_TimeCoast_SellShop(string user_id, string cash)
    {
        this.User_ID = user_id;
        this.Cash = cash;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_TimeCoast_SellShop()
    {
        this.User_ID = string.Empty;
        this.Cash = "0";
    }
}

/// <summary>
/// Sent under Move_Friend_Farm, pairing the user's id with the friend's id.
/// </summary>
public class dt_Move_Friend_Farm
{
    public int Ver;
    public string User_ID = string.Empty;
    public string Friend_ID = string.Empty;

    public dt_Move_Friend_Farm(string user_id, string friend_id)
    {
        this.User_ID = user_id;
        this.Friend_ID = friend_id;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Move_Friend_Farm()
    {
        this.User_ID = string.Empty;
        this.Friend_ID = string.Empty;
    }
}

/// <summary>
/// Sent under Item_Buy_Bacchus. It is like dt_Item_Buy but has no count field, so the body carries
/// only the item id and the buy condition.
/// </summary>
public class dt_Item_Buy_Bacchus
{
    public int Buy_Condition;
    public int Ver;
    public string User_ID = string.Empty;
    public string Item_ID = string.Empty;

    public dt_Item_Buy_Bacchus(string user_id, string item_id, int buy_condition)
    {
        this.User_ID = user_id;
        this.Item_ID = item_id;
        this.Buy_Condition = buy_condition;
        if (!DataManager.isNull) { this.Ver = DataManager.Instance.nAppVersion; }
    }

    public dt_Item_Buy_Bacchus()
    {
        this.User_ID = string.Empty;
        this.Item_ID = string.Empty;
        this.Buy_Condition = 0;
    }
}
