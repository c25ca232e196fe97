using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 친구 농장 로딩 씬 (load_FriendFarm) : 찾아갈 친구(callFriendID)의 농장 정보를 받아 (Move_Friend_Farm) 친구 마을(friendFarm)을 불러온다
/// </summary>
public class LoadingFriendFarm : MonoBehaviour
{
	public ui_SeasonLoading loading;

	void Start()
	{
		dt.RequestServer(new dt_Move_Friend_Farm(DataManager.Instance.user_idx, DataManager.Instance.callFriendID), OnMoveFriendFarm);
	}

	void OnMoveFriendFarm(Dictionary<string, object> jsonIn)
	{
		if(jsonIn.ContainsKey("Move_Friend_Farm"))
		{
			DataManager.Instance.Dict_Friend_Info = (Dictionary<string, object>)jsonIn["Move_Friend_Farm"];
			DataManager.Instance.isFriendTown = true;
			StartCoroutine(loading.StartLoad("friendFarm"));
		}
		else
		{
			Debug.LogError("OnMoveFriendFarm - Move_Friend_Farm is none");
			StartCoroutine(loading.StartLoad("load_run"));
		}
	}
}
