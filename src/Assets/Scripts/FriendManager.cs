using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 친구 마을 (friendFarm) : 로딩 씬이 받은 친구 정보(Dict_Friend_Info)의 건물과 장식을 놓는다
/// 친구 마을을 떠나면 (씬이 바뀌면) 내 마을 모드로 돌아간다
/// </summary>
public class FriendManager : MonoBehaviour
{
	public CtrlBuilding _BuildingCtrl;

	void Start()
	{
		foreach(object row in GetRows("User_Inven_Build_Info"))
			_BuildingCtrl.LoadBuildInit(JsonMapper.ToObject<Tbl_User_Inven_Build_Info>(JsonMapper.ToJson(row)));

		foreach(object row in GetRows("User_Inven_Deco_Info"))
			_BuildingCtrl.LoadDecoInit(JsonMapper.ToObject<Tbl_User_Inven_Deco_Info>(JsonMapper.ToJson(row)));
	}

	IEnumerable<object> GetRows(string key)
	{
		object rows;
		if(!DataManager.Instance.Dict_Friend_Info.TryGetValue(key, out rows))
			return new object[0];
		return ((Dictionary<string, object>)rows).Values;
	}

	void OnDestroy()
	{
		DataManager.Instance.isFriendTown = false;
	}
}
