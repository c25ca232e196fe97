/*
 * Fills a friend profile popup from DataManager's friend data. Awake caches the name text and two
 * level-digit images; Start then writes the nickname, the level as two digit sprites, and a face
 * sprite loaded by the friend's character name.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ui_FriendProfile : MonoBehaviour {
	public Sprite[]		Num;
	public Image		imgFace;
	
	Text				txtFriendName;
	Image[]				imgLevel;

	void Awake(){
		txtFriendName =  transform.FindChild("FriendName").GetComponent<Text>();
		imgLevel = new Image[2];
		imgLevel[0] = transform.FindChild("Level/Num1").GetComponent<Image>();
		imgLevel[1] = transform.FindChild("Level/Num2").GetComponent<Image>();
	}

	//팝업창이 enable될때 호출(awake보다는 늦다)
	void Start () {
		txtFriendName.text 		= DataManager.Instance.Dict_Friend_Info["NickName"].ToString();
		int Level = System.Int32.Parse(DataManager.Instance.Dict_Friend_Info["Level"].ToString());
		// The tens digit goes first and the ones digit second, so Level must be 0 to 99 and Num
		// must hold ten sprites; for Level 37 this picks Num[3] and Num[7].
		imgLevel[0].sprite 		= Num[Level/10];
		imgLevel[1].sprite 		= Num[Level%10];

		Dictionary<string, object> Dict = (Dictionary<string, object>)DataManager.Instance.Dict_Base_Character_Info[DataManager.Instance.Dict_Friend_Info["Char_ID"].ToString()];
		imgFace.sprite = Resources.Load<Sprite>( "Textures/GUIs/pros/" + Dict["Char_Name"]);

	}
}
