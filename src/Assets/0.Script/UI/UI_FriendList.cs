using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 친구 목록 (친구 / 팔로워 / 추천 / 종탑) : 판넬이 보내는 OnReset 에 DataManager 의 목록으로 줄(UI_FriendRow)을 다시 만든다
/// 친구 추가에 성공하면 판넬이 UpdateCount(User_ID) 를 보낸다 : 그 줄의 추가 버튼을 없앤다
/// </summary>
public class UI_FriendList : MonoBehaviour
{
	public enum ListType { Friend, Follower, Recommend, BellTower }

	public ListType		type;
	public GameObject	rowPrefab;

	public void OnReset()
	{
		foreach(Transform child in transform)
			Destroy(child.gameObject);

		Dictionary<string, object> list = GetList();
		if(list == null)
			return;

		foreach(var item in list)
		{
			Dictionary<string, object> element = item.Value as Dictionary<string, object>;
			if(element == null)		// 종탑 : Heartgauge
				continue;

			GameObject go = Instantiate(rowPrefab);
			go.name = element["User_ID"].ToString();
			go.transform.SetParent(transform, false);
			go.GetComponent<UI_FriendRow>().Init(element);
		}
	}

	Dictionary<string, object> GetList()
	{
		switch(type)
		{
			case ListType.Follower:		return DataManager.Instance.Dict_Follower_List;
			case ListType.Recommend:	return DataManager.Instance.Dict_Recommend_List;
			case ListType.BellTower:	return DataManager.Instance.Dict_Gauge_Info;
			default:					return DataManager.Instance.Dict_Friend_List;
		}
	}

	public void UpdateCount(string id)
	{
		Transform row = transform.FindChild(id);
		if(row != null)
			row.GetComponent<UI_FriendRow>().SetFriend();
	}
}
