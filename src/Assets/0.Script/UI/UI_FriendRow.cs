/*
 * One row of a friend list: Init keeps the friend's dictionary and fills name, level, face and the
 * favorite buttons, and each click handler sends that dictionary, or the User_ID string for
 * delete, up the hierarchy with SendMessageUpwards to whichever parent handles it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 친구 목록의 한 줄 (UI_FriendList 가 만든다) : 얼굴, 닉네임, 레벨
/// 버튼은 목록을 가진 판넬 (UI_AllPanel_Friend / UI_AllPanel_BellTower) 에 알린다
/// </summary>
public class UI_FriendRow : MonoBehaviour
{
	public Image		imgFace;
	public Text			txtName;
	public Text			txtLevel;
	public GameObject	btnAdd;				// 친구 추가 (팔로워, 추천)
	public GameObject	btnFavorite;		// 즐겨찾기 추가 (친구)
	public GameObject	btnUnfavorite;		// 즐겨찾기 해제 (친구)

	Dictionary<string, object>	element;

	public void Init(Dictionary<string, object> _element)
	{
		element = _element;
		txtName.text = element["NickName"].ToString();
		txtLevel.text = "Lv." + element["Level"].ToString();

		// The face comes from the friend's Char_ID looked up in the base character info, whose
		// Char_Name names the sprite under Textures/GUIs/pros.
		var tmpDict = (Dictionary<string, object>)DataManager.Instance.Dict_Base_Character_Info[element["Char_ID"].ToString()];
		imgFace.sprite = Resources.Load<Sprite>("Textures/GUIs/pros/" + tmpDict["Char_Name"]);

		// A missing Hotlist key counts as not a favorite; only the string "1" turns it on.
		SetFavorite(element.ContainsKey("Hotlist") && element["Hotlist"].ToString() == "1");
	}

	void SetFavorite(bool isOn)
	{
		btnFavorite.SetActive(!isOn);
		btnUnfavorite.SetActive(isOn);
	}

	public void SetFriend()
	{
		btnAdd.SetActive(false);
	}

	public void OnClickVisit()			{ SendMessageUpwards("OnClickMovingFriendFarm", element); }
	public void OnClickAdd()			{ SendMessageUpwards("OnClickAddFriend", element); }
	/// <summary>
	/// The buttons swap right after the message is sent, without waiting for any answer.
	/// </summary>
	public void OnClickFavorite()		{ SendMessageUpwards("OnClickAddFavoriteFriend", element); SetFavorite(true); }
	public void OnClickUnfavorite()		{ SendMessageUpwards("OnClickDelFavoriteFriend", element); SetFavorite(false); }

	public void OnClickDelete()
	{
		// Delete sends only the id string, then removes this row itself.
		SendMessageUpwards("OnClickDeleteFriend", element["User_ID"].ToString());
		Destroy(gameObject);
	}
}
