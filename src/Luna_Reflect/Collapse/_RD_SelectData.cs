/*
 * Plain data classes with no behaviour. Two serializable groups of UI references can be filled
 * from the Inspector, each with hidden runtime fields. A third record holds a clear-data entry, a
 * fly-effect component and an item id.
 */
using UnityEngine;
using System;

[System.Serializable]
public class JehaiInfo
{
    public GameObject stJehai;
    public GameObject stTagCount;
    public UnityEngine.UI.Text szCount;
    public GameObject stIconList;
    public UnityEngine.UI.Image Icon0;
    /// <summary>
    /// HideInInspector hides each build_slot from the Inspector but still serializes it; each one
    /// pairs with the icon image above it.
    /// </summary>
    [HideInInspector]
    public int build_slot0;
    public GameObject stIcon1;
    public UnityEngine.UI.Image Icon1;
    [HideInInspector]
    public int build_slot1;
    public GameObject stIcon2;
    public UnityEngine.UI.Image Icon2;
    [HideInInspector]
    public int build_slot2;
    public GameObject stIcon3;
    public UnityEngine.UI.Image Icon3;
    [HideInInspector]
    public int build_slot3;
    public GameObject stIcon4;
    public UnityEngine.UI.Image Icon4;
    [HideInInspector]
    public int build_slot4;
    public UnityEngine.UI.Button BtnUp;
    public UnityEngine.UI.Button BtnDown;
    [HideInInspector]
    public int id_idx;
};

[System.Serializable]
public class BuffIconInfo
{
    public GameObject stObj;
    public UnityEngine.UI.Image Icon;
    public GameObject stTimeTag;
    public UnityEngine.UI.Text szTime;
    /// <summary>
    /// Unity does not serialize System.DateTime, so EndTime holds a value only at runtime.
    /// </summary>
    [HideInInspector]
    public System.DateTime EndTime;
    [HideInInspector]
    public string buff_id;
};


/// <summary>
/// This class has no Serializable attribute, so Unity neither shows nor saves it in the Inspector.
/// </summary>
public class ExitProsInstanceInfo
{
    public dt_Clear_Disaster clearData;
    public IconFlyEffect flyCS;
    public string item_mpid = string.Empty;
};
