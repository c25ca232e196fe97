/*
 * Runs a scripted world event in one of three variants: a character walks across the world, drops
 * a gift box the player can open through a server request, or runs away while up to three monsters
 * are spawned behind it. An Init_* entry point sets the shared DataManager flag isGarsalioManEvent
 * so overlapping runs are refused, then after one second shows a call bubble and pans and zooms
 * the camera. Five seconds later it starts the chosen variant's animation. Every movement is an
 * iTween ValueTo that calls methods here by name on each update, and its oncomplete name chains
 * the next step, ending in EndEvent or StartMonsters. Exit_GarsalioMan moves the camera back and
 * clears the flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine.UI;

// 원키맨 월드출현 매니저.
public class EventGarsalioMan : MonoBehaviour 
{
	public Animator anim;
	public Button BtnDie;
	public GameObject ObjWonkiman;
	public Transform transStart;
	public Transform transGift;
	public Transform transEnd;
	public GameObject Obj_GiftBox_Loop;
	public GameObject Obj_GiftBox_Start;
	public GameObject Obj_GiftBox_End;
	public GameObject ui_stGarsalioCallBubble;
	public Camera _cam;
	public GameObject ui_stMonsterBubble;
	public GameObject ui_stGiftboxBubble;
	public Transform transStartMon1;
	public Transform transStartMon2;
	public Transform transStartMon3;
	public Transform transEndMon1;
	public Transform transEndMon2;
	public Transform transEndMon3;
	public GameObject prefab_obj_1;
	public GameObject prefab_obj_2;
	public GameObject prefab_obj_3;
	public GameObject prefab_obj_4;
	GameObject ObjMon1;
	GameObject ObjMon2;
	GameObject ObjMon3;
	public Transform transDropPos1;
	public Transform transDropPos2;
	public Transform transDropPos3;
	public Transform transDropPos4;
	public Transform transDropPos5;

	public GameObject ui_default;
	/// <summary>
	/// Icon-fly effects for up to five opened gift items, indexed by row order; OnOpenboxWonkiman
	/// fills the array and Item_EF_Fly later moves each non-null entry.
	/// </summary>
	IconFlyEffect[] flyCS = new IconFlyEffect[5];

	/// <summary>
	/// Monster spec kept by Init_Monster for EnterMonsters and StartMonsters; entries are separated
	/// by ',' and fields by ':', and only the first field of a two-field entry is parsed as an id.
	/// </summary>
	string szMonstersData = string.Empty;

	void Start()
	{
		// The bubbles start hidden so that only the variant steps turn them on.
		ui_stMonsterBubble.SetActive(false);
		ui_stGiftboxBubble.SetActive(false);
	}

	void Update()
	{
		// Pressing the End key makes the same GameManager call as TestCall, with arguments 2 and
		// an empty string.
		if (Input.GetKeyUp(KeyCode.End))
		{
			GameManager.Instance().Event_GarsalioMan_Call(2, string.Empty);
		}
	}

	public void TestCall()
	{
		GameManager.Instance().Event_GarsalioMan_Call(2, string.Empty);
	}

	/// <summary>
	/// Removes any leftover iTween component so that an earlier tween stops driving the character,
	/// then places it at transStart before the camera tween begins.
	/// </summary>
	void InitObj()
	{
		ObjWonkiman.SetActive(true);
		iTween iT = ObjWonkiman.GetComponent<iTween>();
		if (iT != null)
			Destroy(iT);
		
		ObjWonkiman.transform.position = transStart.position;

		// 카메라 이동 및 줌인.
		CameraMoveToGarsalioRoad();

		// 원키맨 말풍선 끄기
		ui_stMonsterBubble.SetActive(false);
		ui_stGiftboxBubble.SetActive(false);
	}

	public void Init_AdverTime(string value)
	{
		// Returns at once while an event is running; the flag set below is cleared only by
		// Exit_GarsalioMan, so any call made before then is dropped.
		if (DataManager.Instance.isGarsalioManEvent == true)
			return ;

		DataManager.Instance.isGarsalioManEvent = true;

		// The Invoke runs by method name after one second, so renaming the target method breaks
		// this call without a compile error.
		Invoke("SetGarsalioCallBubble_Adver", 1);
	}

	public void Init_GiftBox()
	{
		if (DataManager.Instance.isGarsalioManEvent == true)
			return ;

		DataManager.Instance.isGarsalioManEvent = true;

		Invoke("SetGarsalioCallBubble_GiftBox", 1);
	}

	public void Init_Monster(string value)
	{
		if (DataManager.Instance.isGarsalioManEvent == true)
			return ;

		// The data is stored before the delayed chain starts because EnterMonsters and
		// StartMonsters read it later.
		szMonstersData = value;
		DataManager.Instance.isGarsalioManEvent = true;

		Invoke("SetGarsalioCallBubble_Monster", 1);
	}
	/// <summary>
	/// Tweens the camera back to (0,1,-10) with orthographic size 6 over one second; the flag is
	/// cleared right away, not when the tween ends, so a new event can start while the camera is
	/// still moving.
	/// </summary>
	public void Exit_GarsalioMan()
	{
		// 카메라 위치 빠져나가기
		{
			Hashtable _hash = new Hashtable();
			_hash.Add("from", _cam.gameObject.transform.position);
			_hash.Add("to", new Vector3(0, 1, -10));
			_hash.Add("easetype", iTween.EaseType.linear);
			_hash.Add("time", 1f);
			_hash.Add("onupdate", "MovedUpdateCamera");
			iTween.ValueTo(this.gameObject, _hash);

			_hash = new Hashtable();
			_hash.Add("from", _cam.orthographicSize);
			_hash.Add("to", 6f);
			_hash.Add("easetype", iTween.EaseType.linear);
			_hash.Add("time", 1f);
			_hash.Add("onupdate", "UpdateCameraOrtho");
			iTween.ValueTo(this.gameObject, _hash);
		}

		DataManager.Instance.isGarsalioManEvent = false;
	}

	// 말풍선 설정하기
	public void SetGarsalioCallBubble_Adver()
	{
		// 공통이벤트
		SceneManager.Instance().SetEmptyUI(true);

		// The three SetGarsalioCallBubble_* methods differ only in the step they invoke after 5 s,
		// which equals the 5 s camera tween, so the character starts moving once the camera has
		// arrived.
		ui_stGarsalioCallBubble.SetActive(true);
		SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_GarsalioCall);

		InitObj();
		BtnDie.interactable = false;

		Invoke("SetGarsalioAni_Adver", 5);
	}

	public void SetGarsalioCallBubble_GiftBox()
	{
		// 공통이벤트
		SceneManager.Instance().SetEmptyUI(true);

		ui_stGarsalioCallBubble.SetActive(true);
		SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_GarsalioCall);

		InitObj();
		BtnDie.interactable = false;

		Invoke("SetGarsalioAni_GiftBox", 5);
	}

	public void SetGarsalioCallBubble_Monster()
	{
		// 공통이벤트
		SceneManager.Instance().SetEmptyUI(true);

		ui_stGarsalioCallBubble.SetActive(true);
		SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_GarsalioCall);

		InitObj();
		BtnDie.interactable = false;

		Invoke("SetGarsalioAni_Monster", 5);
	}

	public void CameraMoveToGarsalioRoad()
	{
		// The camera moves to (-3.5,2.7,-10) and its orthographic size shrinks to 4.5 over 5 s
		// with easeOutCirc; a smaller orthographic size shows less of the world, which is the
		// zoom-in.
		Hashtable _hash = new Hashtable();
		_hash.Add("from", _cam.gameObject.transform.position);
		_hash.Add("to", new Vector3(-3.5f,2.7f,-10));
		_hash.Add("easetype", iTween.EaseType.easeOutCirc);
		_hash.Add("time", 5f);
		_hash.Add("onupdate", "MovedUpdateCamera");
		iTween.ValueTo (this.gameObject, _hash);

		_hash = new Hashtable();
		_hash.Add("from", _cam.orthographicSize);
		_hash.Add("to", 4.5f);
		_hash.Add("easetype", iTween.EaseType.easeOutCirc);
		_hash.Add("time", 5f);
		_hash.Add("onupdate", "UpdateCameraOrtho");
		iTween.ValueTo (this.gameObject, _hash);
	}

	/// <summary>
	/// iTween passes the interpolated value to this method by name on every frame, so its name and
	/// its Vector3 parameter must match the onupdate entries.
	/// </summary>
	public void MovedUpdateCamera(Vector3 _val)
	{
		_cam.gameObject.transform.position = _val;
	}

	public void UpdateCameraOrtho(float _val)
	{
		_cam.orthographicSize = _val;
	}

	public void SetGarsalioAni_Adver()
	{
		ui_stGarsalioCallBubble.SetActive(false);
		// Sends OnSlide false to ui_default; EndEvent sends OnSlide true, so the two calls form a
		// pair.
		ui_default.SendMessage ("OnSlide", false);

		anim.Play("C_wonkiman_move");

		// wonkiman - 월드에 출현 시작.
		Hashtable _hash = new Hashtable();
		_hash.Add("from", transStart.position);
		_hash.Add("to", transEnd.position);
		_hash.Add("easetype", iTween.EaseType.linear);
		_hash.Add("time", 10f);
		_hash.Add("onupdate", "MovedUpdate");
		_hash.Add("oncomplete", "EndEvent");
		iTween.ValueTo (this.gameObject, _hash);
	}
		
	public void SetGarsalioAni_GiftBox()
	{
		ui_stGarsalioCallBubble.SetActive(false);
		ui_stGiftboxBubble.SetActive(true);
		ui_default.SendMessage ("OnSlide", false);

		anim.Play("C_wonkiman_move");

		// The gift variant walks to transGift in 2 s with easeOutCirc, then hands over to
		// iT_GiftAni.
		Hashtable _hash = new Hashtable();
		_hash.Add("from", transStart.position);
		_hash.Add("to", transGift.position);
		_hash.Add("easetype", iTween.EaseType.easeOutCirc);
		_hash.Add("time", 2f);
		_hash.Add("onupdate", "MovedUpdate");
		_hash.Add("oncomplete", "iT_GiftAni");
		iTween.ValueTo (this.gameObject, _hash);

		SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_GarsalioGift);
	}

	public void SetGarsalioAni_Monster()
	{
		ui_stGarsalioCallBubble.SetActive(false);
		ui_stMonsterBubble.SetActive(true);
		ui_default.SendMessage ("OnSlide", false);

		// The monster variant runs to the end in 3 s and finishes in StartMonsters; EnterMonsters
		// is invoked after 1 s, so the monsters appear while the character is still running.
		anim.Play("C_wonkiman_runaway");

		// 도망가기
		Hashtable _hash = new Hashtable();
		_hash.Add("from", transStart.position);
		_hash.Add("to", transEnd.position);
		_hash.Add("easetype", iTween.EaseType.linear);
		_hash.Add("time", 3f);
		_hash.Add("onupdate", "MovedUpdate");
		_hash.Add("oncomplete", "StartMonsters");
		iTween.ValueTo (this.gameObject, _hash);

		SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_GarsalioDisaster);
		Invoke("EnterMonsters", 1);
	}

	public void iT_GiftAni()
	{
		// Timeline after arrival: the box is thrown at 1.5 s, and SetGiftBox runs 1 s after that,
		// at 2.5 s, the same time as the exit walk from iT_GiftEnd starts.
		ObjWonkiman.transform.position = transGift.position;

		// 기프트 던지기.
		Invoke("SetThrowBox", 1.5f);

		// 퇴장 하기.
		Invoke("iT_GiftEnd", 2.5f);

		// wonkiman - 박스 던지기
		anim.Play("C_wonkiman_throwbox");
	}

	public void iT_GiftEnd()
	{
		anim.Play("C_wonkiman_move");

		// wonkiman 퇴장을 하자.
		Hashtable _hash = new Hashtable();
		// The exit walk is 2 s linear from transGift to transEnd and ends in EndEvent.
		_hash.Add("from", transGift.position);
		_hash.Add("to", transEnd.position);
		_hash.Add("easetype", iTween.EaseType.linear);
		_hash.Add("time", 2f);
		_hash.Add("onupdate", "MovedUpdate");
		_hash.Add("oncomplete", "EndEvent");
		iTween.ValueTo (this.gameObject, _hash);
	}

	/// <summary>
	/// Reactivates the character and plays the die animation; running tweens and the event flag are
	/// left as they are.
	/// </summary>
	public void BtnOnDieAni()
	{
		ObjWonkiman.SetActive(true);
		anim.Play("C_wonkiman_die");
	}

	public void MovedUpdate(Vector3 _val)
	{
		ObjWonkiman.transform.position = _val;
	}

	/// <summary>
	/// Restores the UI and notifies GameManager, but leaves isGarsalioManEvent set; only
	/// Exit_GarsalioMan clears it.
	/// </summary>
	public void EndEvent()
	{
		// 공통이벤트
		SceneManager.Instance().SetEmptyUI(false);

		GameManager.Instance().End_Event_GarsalioMan ();
		ui_stMonsterBubble.SetActive(false);
		ui_stGiftboxBubble.SetActive(false);
		ui_default.SendMessage ("OnSlide", true);
	}

	public void StartMonsters()
	{
		SoundManager.Instance.PlayBgm("Farm_Disaster");
		// The monster UI receives the same raw spec string that EnterMonsters parsed.
		SceneManager.Instance().DrawGUI(SceneUI.Town_GarsalioMan_Monster, szMonstersData);
	}

	public void SetThrowBox()
	{
		// The three gift box objects act as states with one active at a time: Start while it is
		// thrown, Loop while it waits, End once opened.
		Obj_GiftBox_Start.SetActive(true);
		Obj_GiftBox_Loop.SetActive(false);
		Obj_GiftBox_End.SetActive(false);
		ui_stGiftboxBubble.SetActive(false);

		Invoke("SetGiftBox", 1);
	}

	public void SetGiftBox()
	{
		// 유저 값에 박스 확인 증가..
		if( DataManager.Instance.User_Info.GarsalioBox == 0)
		{
			DataManager.Instance.User_Info.GarsalioBox = 1;
		}

		Obj_GiftBox_Start.SetActive(false);
		Obj_GiftBox_Loop.SetActive(true);
		Obj_GiftBox_End.SetActive(false);
	}

	public void BtnOpenBox()
	{
		// The empty UI stays on while the request is pending; OnOpenboxWonkiman turns it off at
		// its end on every path, including errors and a different user id.
		SceneManager.Instance().SetEmptyUI(true);

		// 현재 유저 아이디
		Dictionary<string, object> wParam = new Dictionary<string, object>();
		wParam.Add("User_ID", DataManager.Instance.user_idx);
		// The reply is handled by OnOpenboxWonkiman.
		dt.RequestServer ("Openbox_Wonkiman", wParam, OnOpenboxWonkiman);
	}

	public void OnOpenboxWonkiman(Dictionary<string, object> jsonIn)
	{
		print ( JsonMapper.ToJson(jsonIn) );
		string str = string.Empty;

		// Only the "Openbox_Wonkiman" key is handled, and its value is cast to a dictionary; a
		// reply with an "Error" key or another User_ID changes nothing.
		foreach (KeyValuePair<string, object> Get_pair in jsonIn ) 
		{
			if (Get_pair.Key.CompareTo("Openbox_Wonkiman") == 0)
			{
				Dictionary<string, object> pair_val = (Dictionary<string, object>)Get_pair.Value; 

				if( pair_val.ContainsKey("Error") == false)
				{
					// 유저 id
					if (pair_val["User_ID"].ToString() == DataManager.Instance.user_idx)
					{
						// 유저 상자 확인 갱신
						if (DataManager.Instance.User_Info.GarsalioBox != 0)
						{
							DataManager.Instance.User_Info.GarsalioBox = 0;
						}

						// 유저 Coin Cash Heart 갱신.

						if( pair_val.ContainsKey("Coin"))
						{
							DataManager.Instance.User_Info.Coin = pair_val["Coin"].ToString();
						}
						if( pair_val.ContainsKey("Cash"))
						{
							DataManager.Instance.User_Info.Cash = pair_val["Cash"].ToString();
						}
						if( pair_val.ContainsKey("Heart"))
						{
							DataManager.Instance.User_Info.Heart = pair_val["Heart"].ToString();
						}

						// 기프트 박스 오픈 애니메이션
						Obj_GiftBox_Start.SetActive(false);
						Obj_GiftBox_Loop.SetActive(false);
						Obj_GiftBox_End.SetActive(true);
						SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_GarsalioBoxopen);

						if( pair_val.ContainsKey("GiftItemList") )
						{
							// The slots are cleared so that Item_EF_Fly does not move effects left
							// over from an earlier opening.
							for(int i=0; i<flyCS.Length; i++)
							{
								flyCS[i] = null;
							}

							// nCount advances only when a key equals "Row"+nCount, so rows must be
							// enumerated in order: with keys Row0 and Row2, Row0 matches, then
							// Row2 is not Row1 and is skipped.
							int nCount = 0;

							// 다섯가지 
							foreach( KeyValuePair<string, object> pair in (Dictionary<string, object>)pair_val["GiftItemList"])
							{
								if( pair.Key.CompareTo("Row"+nCount) == 0)
								{
									// 5개이상은 표시하지 않음.
									if( nCount < 5)
									{
										Dictionary<string, object> pair2_val = (Dictionary<string, object>)pair.Value;
										string itemID = pair2_val["Gift_Item_Index"].ToString();
										string itemCount = pair2_val["Gift_Item_Count"].ToString();

										// Each shown item gets its own IconFly instance, placed at
										// the drop position that matches its row index and
										// initialised with the item id.
										GameObject tProjectile = Resources.Load ("Effect/IconFly") as GameObject;
										GameObject itemEffect = (GameObject)GameObject.Instantiate (tProjectile);
										itemEffect.name = "EF_Fly";

										if( nCount == 0)
										{
											itemEffect.transform.position = transDropPos1.position;
										}
										else if( nCount == 1)
										{
											itemEffect.transform.position = transDropPos2.position;
										}
										else if( nCount == 2)
										{
											itemEffect.transform.position = transDropPos3.position;
										}
										else if( nCount == 3)
										{
											itemEffect.transform.position = transDropPos4.position;
										}
										else if( nCount == 4)
										{
											itemEffect.transform.position = transDropPos5.position;
										}

										flyCS[nCount] = itemEffect.GetComponent<IconFlyEffect> ();
										flyCS[nCount].InitData(itemID, null);

										// The message lines are joined with newlines and shown as
										// a single toast after the loop.
										if( str != string.Empty)
										{
											str += "\n";
										}

										str += GetingMessage(itemID, itemCount);
									}
									nCount++;
								}		
							}

							if( str != string.Empty)
							{
								SimpleSystemUI.ShowToastNotification(str, DataManager.Instance.nToastType);
							}

							// 일정 시간 이후 플라이해준다.
							Invoke("Item_EF_Fly", 2f);
						}

					}
				}
			}
		}

		SceneManager.Instance().SetEmptyUI(false);
	}

	public void Item_EF_Fly()
	{
		// Moves every stored effect, skipping empty slots, then plays one pickup sound for the
		// whole batch.
		for(int i=0; i<flyCS.Length; i++)
		{
			if( flyCS[i] != null)
			{
				flyCS[i].Move();
			}
		}

		SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_IPget);
	}

	// 월드 몬스터 등장
	public void EnterMonsters()
	{
		// With no data, nothing is spawned and no monster tweens start.
		if( szMonstersData == string.Empty)
			return ;

		// ",", ":" 문자 기호로 몬스터 나누기
		string[] split1 = szMonstersData.Split (new char[]{','});

		// monsterID is declared outside the loop, so the last id parsed carries over into later
		// entries.
		long monsterID =0;

			// Only the first three entries are read.
			for (int j=0; j<split1.Length; j++) {
			if( j >=3)
				{
					break;
				}
				string[] split2 = split1 [j].Split (new char[]{ ':' } );
			GameObject tPref = null;

				// A two-field entry has its first field parsed with long.Parse, which throws on
				// non-numeric text; the prefab is chosen from four ranges of ten ids each.
				if (split2.Length == 2) {

					monsterID = long.Parse(split2 [0].ToString ());

					// 종류 선택
					if ((100024001 <= monsterID) && (monsterID < 100024011)) {
						tPref = prefab_obj_1;
					} else if ((100024011 <= monsterID) && (monsterID < 100024021)) {
						tPref = prefab_obj_2;
					} else if ((100024021 <= monsterID) && (monsterID < 100024031)) {
						tPref = prefab_obj_3;
					} else if ((100024031 <= monsterID) && (monsterID < 100024041)) {
						tPref = prefab_obj_4;
					} 

					// 몬스터 3 형태
					if (split1.Length >= 3) {
						if (j == 0) {
							
							ObjMon1 = (GameObject)GameObject.Instantiate (tPref);
							ObjMon1.transform.parent = this.gameObject.transform;
							ObjMon1.transform.position = transStartMon1.position;
						} else if (j == 1) {
							
							ObjMon2 = (GameObject)GameObject.Instantiate (tPref);
							ObjMon2.transform.parent = this.gameObject.transform;
							ObjMon2.transform.position = transStartMon2.position;
						} else if (j == 2) {
							
							ObjMon3 = (GameObject)GameObject.Instantiate (tPref);
							ObjMon3.transform.parent = this.gameObject.transform;
							ObjMon3.transform.position = transStartMon3.position;
						}
					}
					// 몬스터 2 형태
					else if (split1.Length == 2) {
						if (j == 0) {
							
							ObjMon1 = (GameObject)GameObject.Instantiate (tPref);
							ObjMon1.transform.parent = this.gameObject.transform;
							ObjMon1.transform.position = transStartMon1.position;

							ObjMon2 = (GameObject)GameObject.Instantiate (tPref);
							ObjMon2.transform.parent = this.gameObject.transform;
							ObjMon2.transform.position = transStartMon2.position;
						} else if (j == 1) {
							
							ObjMon3 = (GameObject)GameObject.Instantiate (tPref);
							ObjMon3.transform.parent = this.gameObject.transform;
							ObjMon3.transform.position = transStartMon3.position;
						}
					}
					// 몬스터 1 형태
					else if (split1.Length == 1) {
						
						ObjMon1 = (GameObject)GameObject.Instantiate (tPref);
						ObjMon1.transform.parent = this.gameObject.transform;
						ObjMon1.transform.position = transStartMon1.position;

						ObjMon2 = (GameObject)GameObject.Instantiate (tPref);
						ObjMon2.transform.parent = this.gameObject.transform;
						ObjMon2.transform.position = transStartMon2.position;

						ObjMon3 = (GameObject)GameObject.Instantiate (tPref);
						ObjMon3.transform.parent = this.gameObject.transform;
						ObjMon3.transform.position = transStartMon3.position;
					}

				} else if( split2.Length == 3) 
				{

					if( monsterID != 0)
					{
						// 종류 선택
						if ((100024001 <= monsterID) && (monsterID < 100024011)) {
							tPref = prefab_obj_1;
						} else if ((100024011 <= monsterID) && (monsterID < 100024021)) {
							tPref = prefab_obj_2;
						} else if ((100024021 <= monsterID) && (monsterID < 100024031)) {
							tPref = prefab_obj_3;
						} else if ((100024031 <= monsterID) && (monsterID < 100024041)) {
							tPref = prefab_obj_4;
						} 

						ObjMon3 = (GameObject)GameObject.Instantiate (tPref);
						ObjMon3.transform.parent = this.gameObject.transform;
						ObjMon3.transform.position = transStartMon3.position;
					} else
					{
						ObjMon3 = null;
					}


				}


			} // end for

		// 몬스터 이동 육성.
		Hashtable _hash = new Hashtable();
		// The first two monsters are tweened without a check, each for 3.5 s with a different
		// ease, so the loop must have set ObjMon1 and ObjMon2.
		_hash.Add("from", ObjMon1.transform.position);
		_hash.Add("to", transEndMon1.position);
		_hash.Add("easetype", iTween.EaseType.easeInSine);
		_hash.Add("time", 3.5f);
		_hash.Add("onupdate", "MovedUpdateMon1");
		_hash.Add("oncomplete", "EndEventMon1");
		iTween.ValueTo (this.gameObject, _hash);

		_hash = new Hashtable();
		_hash.Add("from", ObjMon2.transform.position);
		_hash.Add("to", transEndMon2.position);
		_hash.Add("easetype", iTween.EaseType.easeInOutSine);
		_hash.Add("time", 3.5f);
		_hash.Add("onupdate", "MovedUpdateMon2");
		_hash.Add("oncomplete", "EndEventMon2");
		iTween.ValueTo (this.gameObject, _hash);

		{
			// The third monster moves only when an id was parsed and slot 3 holds an object.
			if ((monsterID != 0 && ObjMon3 != null) )
			{
				_hash = new Hashtable();
				_hash.Add("from", ObjMon3.transform.position);
				_hash.Add("to", transEndMon3.position);
				_hash.Add("easetype", iTween.EaseType.easeInOutBounce);
				_hash.Add("time", 3.5f);
				_hash.Add("onupdate", "MovedUpdateMon3");
				_hash.Add("oncomplete", "EndEventMon3");
				iTween.ValueTo (this.gameObject, _hash);
			}
		}
	}

	public void MovedUpdateMon1(Vector3 _val)
	{
		ObjMon1.transform.position = _val;
	}
	/// <summary>
	/// Each EndEventMon* destroys its monster when its tween completes; the field keeps the
	/// destroyed reference until EnterMonsters assigns it again.
	/// </summary>
	public void EndEventMon1()
	{
		Destroy(ObjMon1);
	}

	public void MovedUpdateMon2(Vector3 _val)
	{
		ObjMon2.transform.position = _val;
	}
	public void EndEventMon2()
	{
		Destroy(ObjMon2);
	}

	public void MovedUpdateMon3(Vector3 _val)
	{
		ObjMon3.transform.position = _val;
	}
	public void EndEventMon3()
	{
		Destroy(ObjMon3);
	}

	#region [획득 연출 메시지 공통]
	/// <summary>
	/// Finds the string-table row with ID "200000597" and formats its localized text with the item
	/// name; with no such row the result is empty.
	/// </summary>
	public string GetingMessage(string itemid, string count)
	{
		System.Text.StringBuilder returnStr = new System.Text.StringBuilder();
		for(int j=0; j<DataManager.Instance.db_Tbl_R_String_Info.Length; j++)
		{
			if("200000597" == DataManager.Instance.db_Tbl_R_String_Info[j].String_ID)
			{
				string strName = string.Empty;

				// The crop, IP, material and deco tables are searched in that order, and a match
				// in a later table overwrites an earlier one; for id X found as a crop with count
				// "3", strName becomes the crop's name followed by " x3".
				for(int k=0; k<DataManager.Instance.db_Tbl_Base_Crop_Info.Length; k++)
				{
					if( itemid == DataManager.Instance.db_Tbl_Base_Crop_Info[k].Crop_ID)
					{
						strName = DataManager.Instance.db_Tbl_Base_Crop_Info[k].GetLangName();
						strName = strName + " x" +  count;	
						break;	
					}
				}

				for(int k=0; k<DataManager.Instance.db_Tbl_Base_IP_Info.Length; k++)
				{
					if( itemid == DataManager.Instance.db_Tbl_Base_IP_Info[k].IP_ID)
					{
						strName = DataManager.Instance.db_Tbl_Base_IP_Info[k].GetLangName();
						strName = strName + " x" +  count;
						break;		
					}
				}

				for(int k=0; k<DataManager.Instance.db_Tbl_Base_Material_Info.Length; k++)
				{
					if( itemid == DataManager.Instance.db_Tbl_Base_Material_Info[k].MP_ID)
					{
						strName = DataManager.Instance.db_Tbl_Base_Material_Info[k].GetLangName();
						strName = strName + " x" +  count;
						break;		
					}
				}

				for(int k=0; k<DataManager.Instance.db_Tbl_Base_Deco_Info.Length; k++)
				{
					if( itemid == DataManager.Instance.db_Tbl_Base_Deco_Info[k].Deco_ID)
					{
						strName = DataManager.Instance.db_Tbl_Base_Deco_Info[k].GetLangName();
						strName = strName + " x" +  count;
						break;		
					}
				}

				// strName is the single format argument, and it stays empty when the item id is in
				// none of the four tables.
				returnStr.AppendFormat(DataManager.Instance.db_Tbl_R_String_Info[j].GetLangString(), strName);
				break;
			}
		}

		return returnStr.ToString();
	}
	#endregion
}
