/*
 * Runs one decoration object on the farm through placement, a long-press menu, moving and removal.
 * It keeps GameManager's shared GameMode and its selected-decoration field in step with the
 * object's own menus. In play mode, a press waits one second for a long press that opens the
 * select menu. In move or building mode, a press makes LateUpdate drag the object along the
 * pointer grid until release. Each confirm button sends a server request, and its callback either
 * updates DataManager's deco inventory list and returns to play mode or falls back to the matching
 * cancel path. Once placed, the object's name holds its slot number and its tag holds the base
 * deco ID.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using LitJson;
using System.Globalization;
/// <summary>
/// Base gameobject.
/// 농장 >> 설치오브젝트 >> 데코아이템
/// </summary>
public class Deco_Obj : MonoBehaviour
{
	/// <summary>
	/// Long-press state: set to waite by a press in play mode, set back to not by a release or tap,
	/// and set to okay once the select menu opens.
	/// </summary>
	private LongButtonType CheckLongButton;
	public SwitchGameObject _switch;
	public BuildIsoCheck Coll;
    /// <summary>
    /// Counter for longButtonCheck. Every exit path resets it to zero, so it is zero each time the
    /// method starts.
    /// </summary>
    private int nLongCheck;
	public RenderSorting rndsort;
	[HideInInspector]
	public bool isMouseDown;
	/// <summary>
	/// Inventory record built only when placement succeeds here. CompletionBuild and ErrorDeleteObj
	/// act only when their slot number matches its SlotNo, so an object not placed in this session
	/// ignores them.
	/// </summary>
	private Tbl_User_Inven_Deco_Info info;
    /// <summary>
    /// Set when the select menu opens, so SelectObject ignores the tap that ends the same long
    /// press instead of closing the menu at once.
    /// </summary>
    bool isMenuFirst;
    /// <summary>
    /// Sort type saved when a drag starts and restored on release.
    /// </summary>
    RenderType tempRenderType;

	/// <summary>
	/// Position captured when a move starts; BtnMoveCancel snaps the object back to it.
	/// </summary>
	Vector3 org_pos = Vector3.zero;
	// Use this for initialization
	void Start ()
	{


	}
	// Update is called once per frame
	void Update ()
	{
		// Releasing before Test_LongCheck fires clears the waiting state, so the delayed call
		// finds no waite and does nothing.
		if (CheckLongButton == LongButtonType.waite) 
		{
			if (Input.GetMouseButtonUp (0)) 
			{
				CheckLongButton = LongButtonType.not;	
			}
		}

	}
	//Object 고유조작
	void LateUpdate ()
	{
		// The release check runs before the follow step, so on the release frame the object stops
		// following and its saved sort type comes back.
		if (isMouseDown) 
		{
			if (Input.GetMouseButtonUp (0)) 
			{
				isMouseDown = false;
				if(rndsort != null)
				rndsort._SortType = tempRenderType;
			}
		}
		if (isMouseDown) {
			if (GameManager.Instance().GameMode == GameModeInfo.MOVED || GameManager.Instance().GameMode == GameModeInfo.BUILDING ) {
				// Only the decoration registered as the current selection follows the pointer;
				// others pressed in these modes stay put.
				if (GameManager.Instance().isDecoObjectSelectMoved  == this) {
					Vector2 pointPos = PointerGridCheck.Instance ().RePos;
					// Only x and y follow the grid position; z is kept as it was.
					transform.position = new Vector3 (pointPos.x, pointPos.y, transform.position.z);	
				}
			}
		}

	}

	//오브젝트 셋팅

	#region SwitchObject

	void SwitchOffAll ()
	{
		// Every switch child is optional, and null entries are skipped.
		if (_switch.EffectComplete != null) {
			_switch.EffectComplete.SetActive (false);	
		}
		if (_switch.EffectCreator != null) {
			_switch.EffectCreator.SetActive (false);	
		}
		if (_switch.MenuCreate != null) {
			_switch.MenuCreate.SetActive (false);	
		}
		if (_switch.MenuSelect != null) {
			_switch.MenuSelect.SetActive (false);	
		}
		if (_switch.MenuMove != null) {
			_switch.MenuMove.SetActive (false);	
		}
	}
	void SwitchAct (SwitchType type, bool isOn)
	{
		// Everything is hidden first so that at most one effect or menu is active; calling with
		// isOn false just hides them all.
		SwitchOffAll ();
		if (isOn) {
			switch (type) {
			case SwitchType.EffectComplete:
				if (_switch.EffectComplete != null) {
					_switch.EffectComplete.SetActive (true);	
				}
				break;
			case SwitchType.EffectCreator:
				if (_switch.EffectCreator != null) {
					_switch.EffectCreator.SetActive (true);	
				}
				break;
			case SwitchType.MenuCreate:
				if (_switch.MenuCreate != null) {
					_switch.MenuCreate.SetActive (true);	
				}
				break;
			case SwitchType.MenuSelect:
				if (_switch.MenuSelect != null) {
					_switch.MenuSelect.SetActive (true);	
				}
				break;
			case SwitchType.MenuMove:
				if (_switch.MenuMove != null) {
					_switch.MenuMove.SetActive (true);	
				}
				break;
			}
		}

	}

	//메뉴활성화 검사
	bool SwitchStateMenu ()
	{
		// True if any of the three menus is active; the two effect objects are not counted.
		bool result = false;
		if (_switch.MenuCreate != null && _switch.MenuCreate.activeSelf) {
			result = true;	
		}
		if (_switch.MenuSelect != null && _switch.MenuSelect.activeSelf) {
			result = true;	
		}
		if (_switch.MenuMove != null && _switch.MenuMove.activeSelf) {
			result = true;	
		}
		return result;
	}

	#endregion

	//오브젝트 조작
	#region ButtonWork

	public void SelectDown ()
	{
		// Presses are ignored during a pinch zoom, in a friend's town, while the level-up panel
		// shows, or outside the default town UI.
		if (!TouchCamera.isNull && TouchCamera.Instance.isFingerZoomAct) return;
		//출력확인
        if (DataManager.Instance.isFriendTown) return;
        if (SceneManager.Instance().isLevelUpPanel()) return;
        if (SceneManager.Instance().GetNowGUI()
            != SceneUI.Town_Default)
        {
            return;
        }

        // A press is blocked while a different decoration, a building or a crop field is already
        // selected.
        if (GameManager.Instance().isDecoObjectSelectMoved != null &&
            GameManager.Instance().isDecoObjectSelectMoved != this ) return;
        if (GameManager.Instance().isObjectSelectMoved != null) return;
        if (GameManager.Instance().isCropFieldSelectMoved != null) return;
		if (GameManager.Instance().GameMode == GameModeInfo.GAMING) {
			CheckLongButton = LongButtonType.waite;
			// After one second Test_LongCheck checks whether the press is still waiting; if so, it
			// counts as a long press.
			Invoke ("Test_LongCheck", 1);
		} else 
		{
			// Outside play mode a press starts a drag, and sorting switches to GUI_Object while
			// dragging.
			isMouseDown = true;
			tempRenderType = rndsort._SortType;
			rndsort._SortType = RenderType.GUI_Object;
		}
	}
    public void Test_LongCheck()
    {
        if (CheckLongButton == LongButtonType.waite)
        {
            CheckLongButton = LongButtonType.okay;

            // Opens the select menu, draws the grid, enters MENU mode and claims the selection so
            // other objects' presses are blocked.
            SwitchAct(SwitchType.MenuSelect, true);
            GameManager.Instance()._ZoneCtrl.SetDrawActiveGrid();
            GameManager.Instance().GameMode = GameModeInfo.MENU;
            GameManager.Instance().isDecoObjectSelectMoved = this;
            isMenuFirst = true;
        }
    }
	public void SelectObject ()
	{
		if (!TouchCamera.isNull && TouchCamera.Instance.isFingerZoomAct) return;
		//출력확인
        if (DataManager.Instance.isFriendTown) return;
        if (SceneManager.Instance().isLevelUpPanel()) return;
        if (SceneManager.Instance().GetNowGUI()
            != SceneUI.Town_Default)
        {
            return;
        }

		if (GameManager.Instance().GameMode == GameModeInfo.GAMING)
		{

			// A tap in play mode cancels any pending long press.
			CheckLongButton = LongButtonType.not;
        }
        else if (GameManager.Instance().GameMode == GameModeInfo.MENU)
        {

            // 메뉴 활성화 되있으면, 메뉴 끄는 리스폰되는 터치 무시
            if (_switch.MenuSelect != null && _switch.MenuSelect.activeSelf && isMenuFirst)
            {
                isMenuFirst = false;
                return;
            }

            // A later tap while the select menu is open closes it through BtnMenuCancel.
            if (_switch.MenuSelect != null && _switch.MenuSelect.activeSelf && !isMenuFirst)
            {
                BtnMenuCancel();
            }
        }

	}
	/// <summary>
	/// Second long-press path, with the same effect as Test_LongCheck. The counter is zero on
	/// entry, so a single call that finds waite reaches the threshold of 1 and opens the menu.
	/// </summary>
	public void longButtonCheck ()
	{
		if (!TouchCamera.isNull && TouchCamera.Instance.isFingerZoomAct) {
			nLongCheck = 0; return;
		}

		if (GameManager.Instance().isDecoObjectSelectMoved != null &&
		   	 	GameManager.Instance().isDecoObjectSelectMoved != this ) {
			nLongCheck = 0; return;	
		}

		if (CheckLongButton == LongButtonType.waite) {
            nLongCheck++;

            if (nLongCheck >= 1)
            {
                nLongCheck = 0;
				if (!TouchCamera.isNull && TouchCamera.Instance.isFingerZoomAct) return;
				SwitchAct (SwitchType.MenuSelect, true);
				CheckLongButton = LongButtonType.okay;
				GameManager.Instance()._ZoneCtrl.SetDrawActiveGrid ();
				GameManager.Instance().GameMode = GameModeInfo.MENU;
				GameManager.Instance().isDecoObjectSelectMoved = this;
                isMenuFirst = true;
			} 
			else if (nLongCheck < 1)
            {
                Invoke("longButtonCheck", 0.5f);
            }

		} else 
		{
            nLongCheck = 0;
		}
	}

	/// <summary>
	/// Entry point for a newly spawned decoration: it shows the create menu and enters BUILDING
	/// mode, so a press drags the object. It also registers the object as the selection and
	/// switches Coll's color display on.
	/// </summary>
	public void CreateBuildingMode ()
	{
		SwitchAct (SwitchType.MenuCreate, true);
		GameManager.Instance().GameMode = GameModeInfo.BUILDING;
		GameManager.Instance().isDecoObjectSelectMoved = this;
		GameManager.Instance()._ZoneCtrl.SetDrawActiveGrid ();
		Coll.SetChangeColor (true);
	}

	/// <summary>
	/// Placement proceeds only when Coll reports no overlap. Otherwise a toast from the string
	/// table appears and the object stays in building mode.
	/// </summary>
	public void BtnCreateOkay ()
	{
		if (Coll.isCollider == false) {
			// The tag is matched against Deco_ID in the base table. If nothing matches, the object
			// is cancelled and destroyed.
			string BaseCode = this.gameObject.tag;

			Tbl_Base_Deco_Info TDI = null;
			for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Deco_Info.Length; i++) {
				if (BaseCode == DataManager.Instance.db_Tbl_Base_Deco_Info [i].Deco_ID) {
					TDI = DataManager.Instance.db_Tbl_Base_Deco_Info [i];
					break;	
				}
			}
			if (TDI != null) {
				// Gift path: taken when the object's name equals the pending gift ID and a gift
				// slot is set. The server consumes the gift instead of charging hearts.
				if (GameManager.Instance ().Gift_Deco_ID == this.gameObject.name && GameManager.Instance ().Gift_SlotNo != string.Empty) {
					//선물로 받은 오브젝트인 경우 디비추가 구형
					Dictionary<string, object> op = new Dictionary<string, object> ();
					op.Add ("User_ID", DataManager.Instance.user_idx);
					op.Add ("Item_ID", GameManager.Instance ().Gift_Deco_ID);
					op.Add ("SlotNo", GameManager.Instance ().Gift_SlotNo);
					// Position is sent as "x:y:z" using the invariant culture, so the decimal
					// separator is always a dot. For example, (1.5, -2, 0) becomes "1.5:-2:0".
					op.Add ("Sub_Pos_Map_ID", transform.position.x.ToString (CultureInfo.InvariantCulture) + ":" + transform.position.y.ToString (CultureInfo.InvariantCulture) + ":" + transform.position.z.ToString (CultureInfo.InvariantCulture));
					op.Add ("Quest_Check", QuestManager.Instance.HaveMission (QuestManager.MissionType.Build, GameManager.Instance ().Gift_Deco_ID).ToString ());
					//퀘스트 수행중인 건설은 동기화
					dt.RequestServer ("UsePresentDecoItem", op, OnUsePresentDecoItem);


				} else {
					// Heart balance and price are stored as strings and parsed to longs for
					// comparison. For example, owning 10 hearts against a price of 12 shows the
					// message and cancels.
					long OwnHeart = long.Parse (DataManager.Instance.User_Info.Heart);
					long Deco_Buy_Heart = long.Parse (TDI.Deco_Buy_Heart);
					if (OwnHeart >= Deco_Buy_Heart) {					
						Dictionary<string, object> op = new Dictionary<string, object> ();
						op.Add ("User_ID", DataManager.Instance.user_idx);
						op.Add ("Deco_ID", TDI.Deco_ID);
						op.Add ("Buy_Condition", 3);
						op.Add ("Sub_Pos_Map_ID", transform.position.x.ToString (CultureInfo.InvariantCulture) + ":" + transform.position.y.ToString (CultureInfo.InvariantCulture) + ":" + transform.position.z.ToString (CultureInfo.InvariantCulture));
						op.Add ("Quest_Check", QuestManager.Instance.HaveMission (QuestManager.MissionType.Build, TDI.Deco_ID).ToString ());
						//퀘스트 수행중인 건설은 동기화
						dt.RequestServer ("Deco_Thing", op, OnDecoThing);
					} else {
						SceneManager.Instance().MessageBox (/*하트가 부족합니다*/DataManager.Instance.GetLangString("200000588"), string.Empty, null);
						BtnCreateCancel ();
					}
				}
			}
			else {
				BtnCreateCancel ();
			}
		} else {
			string Text = string.Empty;
			for (int i = 0; i < DataManager.Instance.db_Tbl_R_String_Info.Length; i++) {
				if ("200000412" == DataManager.Instance.db_Tbl_R_String_Info [i].String_ID) {
					Text = DataManager.Instance.db_Tbl_R_String_Info [i].GetLangString ();
					break;
				}
			}

			SimpleSystemUI.ShowToastNotification (Text, DataManager.Instance.nToastType);
		}
	}

	/// <summary>
	/// Expects a Deco_Thing key and casts every value to a dictionary. The first entry without
	/// Error copies the balances, adds an inventory record, clears the placement UI and returns. If
	/// no entry succeeds, the last error message (if any) is shown, and BtnCreateCancel destroys
	/// the unplaced object.
	/// </summary>
	public void OnDecoThing (Dictionary<string, object> jsonIn)
	{
		Debug.Log (JsonMapper.ToJson (jsonIn));
		string ErrorMsg = string.Empty;
		if (jsonIn.ContainsKey ("Deco_Thing")) {
			foreach (KeyValuePair<string, object> item in jsonIn) {
				Dictionary<string, object> Temp = (Dictionary<string, object>)item.Value;
				if (!Temp.ContainsKey ("Error")) {
					DataManager.Instance.User_Info.Coin = Temp ["Coin"].ToString ();
					DataManager.Instance.User_Info.Cash = Temp ["Cash"].ToString ();
					DataManager.Instance.User_Info.Heart = Temp ["Heart"].ToString ();

					//데이타 갱신
					info = new Tbl_User_Inven_Deco_Info ();
					info.Item_ID = this.gameObject.tag;
					// The server's SlotNo becomes the object's name, which the move and remove
					// requests later parse back into an int.
					info.SlotNo = int.Parse (Temp ["SlotNo"].ToString ());
					//정보 갱신
					info.State = 2;
					info.Main_Pos_Map_ID = 1;
					info.Sub_Pos_Map_ID = transform.position.x.ToString (CultureInfo.InvariantCulture) + ":" + transform.position.y.ToString (CultureInfo.InvariantCulture) + ":" + transform.position.z.ToString (CultureInfo.InvariantCulture);
					// Install time is formatted as yyyyMMddHHmmss from ServerInfo's clock.
					info.Install_Date = ServerInfo.GetNow ().ToString ("yyyyMMddHHmmss");
					info.Destroy_Date = "0";
					DataManager.Instance.List_Tbl_User_Inven_Deco_Info.Add (info);

					this.gameObject.name = info.SlotNo.ToString ();

					//클리어
					Coll.SetChangeColor (false);
					SwitchOffAll ();
					GameManager.Instance().GameMode = GameModeInfo.GAMING;
					GameManager.Instance().isDecoObjectSelectMoved = null;
					SoundManager.Instance.PlaySound (FxSoundType.Farm_fx_WMgetin);
					// Each placement adds one to quest progress and the build count; OnRemoveDeco
					// subtracts one from the build count.
					QuestManager.Instance.PerformMission (QuestManager.MissionType.Build, info.Item_ID, 1);
					QuestManager.Instance.SetBuildCount (info.Item_ID, 1);
					return;
				} else {
					Debug.Log ("Error Code : " + Temp ["Error"].ToString ());
					ErrorMsg = DataManager.Instance.GetLangString (Temp ["Error"].ToString ());
					Debug.Log ("Error Msg : " + ErrorMsg);
				}
			}
		}
		if (ErrorMsg != string.Empty) {
			SceneManager.Instance().MessageBox (ErrorMsg, string.Empty, null);
			SoundManager.Instance.PlaySound (FxSoundType.Farm_fx_Warningbox);
		}
		BtnCreateCancel ();
	}
	/// <summary>
	/// Same flow as OnDecoThing for a gifted decoration, but coin, cash and heart balances are left
	/// unchanged.
	/// </summary>
	public void OnUsePresentDecoItem (Dictionary<string, object> jsonIn)
	{
		Debug.Log (JsonMapper.ToJson (jsonIn));
		string ErrorMsg = string.Empty;
		if (jsonIn.ContainsKey ("UsePresentDecoItem")) {
			foreach (KeyValuePair<string, object> item in jsonIn) {
				Dictionary<string, object> Temp = (Dictionary<string, object>)item.Value;
				if (!Temp.ContainsKey ("Error")) {

					//데이타 갱신
					info = new Tbl_User_Inven_Deco_Info ();
					info.Item_ID = this.gameObject.tag;
					info.SlotNo = int.Parse (Temp ["SlotNo"].ToString ());
					//정보 갱신
					info.State = 2;
					info.Main_Pos_Map_ID = 1;
					info.Sub_Pos_Map_ID = transform.position.x.ToString (CultureInfo.InvariantCulture) + ":" + transform.position.y.ToString (CultureInfo.InvariantCulture) + ":" + transform.position.z.ToString (CultureInfo.InvariantCulture);
					info.Install_Date = ServerInfo.GetNow ().ToString ("yyyyMMddHHmmss");
					info.Destroy_Date = "0";
					DataManager.Instance.List_Tbl_User_Inven_Deco_Info.Add (info);

					this.gameObject.name = info.SlotNo.ToString ();

					//클리어
					Coll.SetChangeColor (false);
					SwitchOffAll ();
					GameManager.Instance().GameMode = GameModeInfo.GAMING;
					GameManager.Instance().isDecoObjectSelectMoved = null;
					SoundManager.Instance.PlaySound (FxSoundType.fx_Button);
					QuestManager.Instance.PerformMission (QuestManager.MissionType.Build, info.Item_ID, 1);
					QuestManager.Instance.SetBuildCount (info.Item_ID, 1);
					return;


				} 
				else {
					
					ErrorMsg = DataManager.Instance.GetLangString (Temp ["Error"].ToString ());
					
				}
			}
		}
		if (ErrorMsg != string.Empty) {
			SceneManager.Instance().MessageBox (ErrorMsg, string.Empty, null);
			SoundManager.Instance.PlaySound (FxSoundType.Farm_fx_Warningbox);
		}
		BtnCreateCancel ();
	}

	/// <summary>
	/// An unplaced object has no inventory record, so cancelling destroys it instead of only hiding
	/// the menu.
	/// </summary>
	public void BtnCreateCancel ()
	{
		GameManager.Instance().GameMode = GameModeInfo.GAMING;
		GameManager.Instance().isDecoObjectSelectMoved = null;

		GameManager.Instance()._ZoneCtrl.SetUnDrawGrid ();
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Starts a move from the select menu. The move is registered as the selection so LateUpdate
	/// drags this object, and the start position is saved for cancel.
	/// </summary>
	public void BtnMenuMove ()
	{
		GameManager.Instance().GameMode = GameModeInfo.MOVED;
		GameManager.Instance().isDecoObjectSelectMoved = this;
		SwitchAct (SwitchType.MenuMove, true);
		org_pos = this.gameObject.transform.position;
		Coll.SetChangeColor (true);
	}

	/// <summary>
	/// Builds the delete confirmation by formatting the string-table text with the deco name.
	/// Neither loop breaks, so the last match wins; if no name matches, the placeholder is filled
	/// with an empty string.
	/// </summary>
	public void BtnMenuDelete ()
	{


		
		string craftName = string.Empty;
		string craftCode = this.gameObject.tag;
		for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Deco_Info.Length; i++) {
			if (craftCode == DataManager.Instance.db_Tbl_Base_Deco_Info [i].Deco_ID) {
				craftName = DataManager.Instance.db_Tbl_Base_Deco_Info [i].GetLangName ();	
			}
		}
		
		string RString = string.Empty;
		for (int i = 0; i < DataManager.Instance.db_Tbl_R_String_Info.Length; i++) {
			if ("200000029" == DataManager.Instance.db_Tbl_R_String_Info [i].String_ID) {
				RString = DataManager.Instance.db_Tbl_R_String_Info [i].GetLangString ();
			}
		}
		StringBuilder SB = new StringBuilder ();
		SB.AppendFormat (RString, craftName);
		
		// The text, the handler name OnMB_DeleteYes and this object are passed to the message box.
		SceneManager.Instance().MessageBox (SB.ToString (), "OnMB_DeleteYes", string.Empty, this.gameObject);
	}

	public void BtnMenuCancel ()
	{
		GameManager.Instance().GameMode = GameModeInfo.GAMING;
		GameManager.Instance().isDecoObjectSelectMoved = null;

		Coll.SetChangeColor (false);
		SwitchOffAll ();
		GameManager.Instance()._ZoneCtrl.SetUnDrawGrid ();

	}
	/// <summary>
	/// Moving is confirmed only without overlap; the slot number is parsed from the object's name,
	/// which OnDecoThing or OnUsePresentDecoItem set.
	/// </summary>
	public void BtnMoveOkay ()
	{
		if (Coll.isCollider == false) {

			Dictionary<string, object> op = new Dictionary<string, object> ();
			op.Add ("User_ID", DataManager.Instance.user_idx);
			op.Add ("SlotNo", int.Parse (this.gameObject.name));

			op.Add ("Sub_Pos_Map_ID", transform.position.x.ToString (CultureInfo.InvariantCulture) + ":" + transform.position.y.ToString (CultureInfo.InvariantCulture) + ":" + transform.position.z.ToString (CultureInfo.InvariantCulture));
			dt.RequestServer ("Move_Deco", op, OnMoveDeco);
		} else {
			string Text = string.Empty;
			for (int i = 0; i < DataManager.Instance.db_Tbl_R_String_Info.Length; i++) {
				if ("200000412" == DataManager.Instance.db_Tbl_R_String_Info [i].String_ID) {
					Text = DataManager.Instance.db_Tbl_R_String_Info [i].GetLangString ();
					break;
				}
			}
			SimpleSystemUI.ShowToastNotification (Text, DataManager.Instance.nToastType);
		}
	}
	
	/// <summary>
	/// On the first entry without Error, the matching inventory slot takes the server's
	/// Sub_Pos_Map_ID (only if that key is present), and the UI returns to play mode. A missing key
	/// or only error entries end in BtnMoveCancel, which puts the object back; no error message is
	/// shown here.
	/// </summary>
	public void OnMoveDeco (Dictionary<string, object> jsonIn)
	{
		Debug.Log (JsonMapper.ToJson (jsonIn));
		string ErrorMsg = string.Empty;
		if (jsonIn.ContainsKey ("Move_Deco")) {
			foreach (KeyValuePair<string, object> item in jsonIn) {
				Dictionary<string, object> Temp = (Dictionary<string, object>)item.Value;
				if (!Temp.ContainsKey ("Error")) {
					GameManager.Instance().GameMode = GameModeInfo.GAMING;
					GameManager.Instance().isDecoObjectSelectMoved = null;
					SwitchOffAll ();
					//개체 찾아서 데이타 변경
					for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Deco_Info.Count; i++) {
						if (DataManager.Instance.List_Tbl_User_Inven_Deco_Info [i].SlotNo == int.Parse (Temp ["SlotNo"].ToString ())) {
							if (Temp.ContainsKey ("Sub_Pos_Map_ID"))
							DataManager.Instance.List_Tbl_User_Inven_Deco_Info [i].Sub_Pos_Map_ID = Temp ["Sub_Pos_Map_ID"].ToString ();
							break;
						}
					}
					GameManager.Instance()._ZoneCtrl.SetUnDrawGrid ();

					SoundManager.Instance.PlaySound (FxSoundType.Farm_fx_MoveEnd);
					Coll.SetChangeColor (false);
					return;
				}
			}
		}

		BtnMoveCancel ();	
	}
	
	public void BtnMoveCancel ()
	{
			this.gameObject.transform.position = org_pos;
		GameManager.Instance().GameMode = GameModeInfo.GAMING;
		GameManager.Instance().isDecoObjectSelectMoved = null;
		SwitchOffAll ();
		GameManager.Instance()._ZoneCtrl.SetUnDrawGrid ();
		// The color reset waits 0.1 seconds through Invoke.
		Invoke("SetObjChangeColor_Flase", 0.1f);
	}
	public void SetObjChangeColor_Flase(){
		Coll.SetChangeColor (false);
	}


	//작업완료 메시지 받음
	void CompletionBuild (int no)
	{
		if (info != null && info.SlotNo == no) {
			NetworkManager.Instance ().UpdateUserData ();
		}
	}

	public void OnMB_DeleteYes ()
	{
		Dictionary<string, object> op = new Dictionary<string, object> ();
		op.Add ("User_ID", DataManager.Instance.user_idx);
		op.Add ("SlotNo", int.Parse (this.gameObject.name));
		// The remove request is keyed by the slot number held in the object's name.
		dt.RequestServer ("Remove_Deco", op, OnRemoveDeco);
	}
	/// <summary>
	/// On success, clears the selection and grid, removes the matching inventory record, lowers the
	/// build count by one, shows a toast naming the deco and destroys the object. On error or a
	/// missing key nothing happens, and the mode is left as it was.
	/// </summary>
	public void OnRemoveDeco (Dictionary<string, object> jsonIn)
	{
		Debug.Log (JsonMapper.ToJson (jsonIn));
		string ErrorMsg = string.Empty;
		if (jsonIn.ContainsKey ("Remove_Deco")) {
			foreach (KeyValuePair<string, object> item in jsonIn) {
				Dictionary<string, object> Temp = (Dictionary<string, object>)item.Value;
				if (!Temp.ContainsKey ("Error")) {
					//클리어

					GameManager.Instance().GameMode = GameModeInfo.GAMING;
					GameManager.Instance().isDecoObjectSelectMoved = null;

					GameManager.Instance()._ZoneCtrl.SetUnDrawGrid ();
					//데이타 삭제
					for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Deco_Info.Count; i++) {
						if (DataManager.Instance.List_Tbl_User_Inven_Deco_Info [i].SlotNo == int.Parse (this.gameObject.name)) {

							QuestManager.Instance.SetBuildCount (DataManager.Instance.List_Tbl_User_Inven_Deco_Info [i].Item_ID, -1);
							DataManager.Instance.List_Tbl_User_Inven_Deco_Info.RemoveAt (i);
							break;
						}
					}


					StringBuilder SB = new StringBuilder ();
					for (int i = 0; i < DataManager.Instance.db_Tbl_R_String_Info.Length; i++) {
						if ("200000425" == DataManager.Instance.db_Tbl_R_String_Info [i].String_ID) {
							for (int j = 0; j < DataManager.Instance.db_Tbl_Base_Deco_Info.Length; j++) {
								if (this.gameObject.tag == DataManager.Instance.db_Tbl_Base_Deco_Info [j].Deco_ID) {
									SB.AppendFormat (DataManager.Instance.db_Tbl_R_String_Info [i].GetLangString (), DataManager.Instance.db_Tbl_Base_Deco_Info [j].GetLangName ());	
									break;
								}
							}
							break;
						}
					}
					SimpleSystemUI.ShowToastNotification (SB.ToString (), DataManager.Instance.nToastType);	

					Destroy (this.gameObject);
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// Acts only when nSlotNo matches the record placed here; the list entry is then found by the
	/// object's name, which holds that same slot.
	/// </summary>
	public void ErrorDeleteObj (int nSlotNo)
	{
		if (info != null && info.SlotNo == nSlotNo) {
			for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Deco_Info.Count; i++) {
				if (DataManager.Instance.List_Tbl_User_Inven_Deco_Info [i].SlotNo == int.Parse (this.gameObject.name)) {
					DataManager.Instance.List_Tbl_User_Inven_Deco_Info.RemoveAt (i);
					break;
				}
			}
			Destroy (this.gameObject);
		}
	}	
}
