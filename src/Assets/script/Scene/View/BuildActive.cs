/*
 * Runs one placed building in the town scene. It turns taps, long presses and drags into menu,
 * move, build and harvest actions, and shows or hides its menu and effect children through
 * _switch. Each action goes to the server with dt.RequestServer, and the matching On* callback
 * updates DataManager's user building list and GameManager's shared GameMode. isWorking tracks the
 * building's phase and is set by the SetMode*, Completion* and SetStartWork entry points. info
 * holds the building's row, and its SlotNo is copied into gameObject.name, which later calls parse
 * back with int.Parse. GameManager.isObjectSelectMoved works as a lock: while another object holds
 * it, the input handlers here do nothing.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using LitJson;
using System.Globalization;

public class BuildActive : MonoBehaviour
{
	/// <summary>
	/// Picks which factory screen SelectObject opens, and whether a tap shows the crop-info screen
	/// instead.
	/// </summary>
	public 		CreateObjectType 	objType;
	/// <summary>
	/// Holds the optional menu and effect children. SwitchOffAll and SwitchAct null-check each one,
	/// but several other methods use EffectCreator and Item directly.
	/// </summary>
	public 		SwitchGameObject	_switch;
	/// <summary>
	/// The work animation. Update restarts it on any frame where the building is working and the
	/// animation has stopped.
	/// </summary>
	public		FtyWorlAni			ani;
	/// <summary>
	/// Item id and count recorded by CompletionWork. The harvest requests and the harvest message
	/// look up the produced item by witem.id.
	/// </summary>
	private		WorkItemInfo		witem = new WorkItemInfo();

	/// <summary>
	/// The building's phase. SelectDown only continues in waite, and SelectObject and the harvest
	/// callbacks branch on or reset this value.
	/// </summary>
	private BuildMode 		isWorking;
	/// <summary>
	/// The fly-icon effect created by CompletionWork or HarvestAct. It is created there without
	/// being moved, and the harvest callbacks call Move once the harvest succeeds.
	/// </summary>
	private IconFlyEffect 	flyCS;
	/// <summary>
	/// When assigned, the building uses the livestock path: CompletionWork plays "finish" instead
	/// of making a fly icon, and SetStartWork plays the feed sound and the spray effect.
	/// </summary>
	public Animator 		_aniLiveStock;

	/// <summary>
	/// Set through SetPrefab. BuildComplete uses it to spawn the next copy for chained placement,
	/// then clears it.
	/// </summary>
	private GameObject prefab;

	[HideInInspector]
	public BuildInfo Build;

	public 		BuildIsoCheck		Coll;
	public 		GameObject			IsoCollider;
	private ProducingItem 			curItem = new ProducingItem();
	/// <summary>
	/// Long-press state. SelectDown sets waite on a press in GAMING mode, Update sets not on
	/// release or SelectObject sets it on a tap, and it becomes okay once the select menu opens.
	/// </summary>
	private 	LongButtonType		CheckLongButton;

	public tk2dSprite[] spr;
	/// <summary>
	/// rndsort and the entries of ClickRenders are switched to GUI_Object sorting while the
	/// building is dragged, and back to Game_Object on release, so the dragged building draws above
	/// the scene.
	/// </summary>
	public RenderSorting rndsort;
	public RenderSorting[] ClickRenders;
	[HideInInspector]
	public bool	isMouseDown = false;
	private GameModeInfo TempGameMode;
	public string BuildName = string.Empty;
	[HideInInspector]
	public int	UnitIndex = -1;

	private Vector2 vMouseDown	= Vector2.zero;

	/// <summary>
	/// Position captured by BtnMenuMove. BtnMoveCancel restores it, and so does a failed move reply
	/// through OnMoveBuild.
	/// </summary>
	private Vector3 org_pos = Vector3.zero;

	/// <summary>
	/// set_default and set_work are the idle and working visuals. Every mode change here sets them
	/// as a pair, except SetProcessDisplay and SetModeProcessDisplay, which only switch set_default
	/// on.
	/// </summary>
	public GameObject set_default;
	public GameObject set_work;
	/// <summary>
	/// Pause sprite enabled in the WaitProcess states and disabled when CompletionWork finishes a
	/// job on the non-livestock path.
	/// </summary>
	private SpriteRenderer animPause;

	/// <summary>
	/// This building's row. SetMode* and the *ToInit methods replace it with a newly parsed object,
	/// so SelectDown first points it back at the matching list row before using it.
	/// </summary>
	private Tbl_User_Inven_Build_Info info;
	/// <summary>
	/// Call counter for longButtonCheck. It is reset to 0 on every early exit and once the menu
	/// opens.
	/// </summary>
	private int nLongCheck;

	public void SetPrefab(GameObject val)
	{
		prefab = val;
	}

	/// <summary>
	/// Each null child is skipped, so a building without some of these children still works here.
	/// </summary>
	private void SwitchOffAll()
	{
		if (_switch.EffectComplete != null) _switch.EffectComplete.SetActive(false);
		if (_switch.EffectCreator != null) _switch.EffectCreator.SetActive(false);
		if (_switch.MenuCreate != null) _switch.MenuCreate.SetActive(false);
		if (_switch.MenuSelect != null) _switch.MenuSelect.SetActive(false);
		if (_switch.MenuMove != null)	_switch.MenuMove.SetActive(false);
	}

	/// <summary>
	/// Always clears all five children first, so at most one is active after the call. Passing isOn
	/// false just leaves everything hidden.
	/// </summary>
	private void SwitchAct(SwitchType type, bool isOn)
	{
		SwitchOffAll();

		if (isOn)
		{
			switch (type)
			{
				case SwitchType.EffectComplete: 
					if (_switch.EffectComplete != null) 	_switch.EffectComplete.SetActive(true);
					break;
				case SwitchType.EffectCreator: 
					if (_switch.EffectCreator != null) 		_switch.EffectCreator.SetActive(true);
					break;
				case SwitchType.MenuCreate: 
					if (_switch.MenuCreate != null)			_switch.MenuCreate.SetActive(true);
					break;
				case SwitchType.MenuSelect: 
					if (_switch.MenuSelect != null)			_switch.MenuSelect.SetActive(true);
					break;
				case SwitchType.MenuMove: 
					if (_switch.MenuMove != null) 			_switch.MenuMove.SetActive(true);
					break;
			}
		}
	}

	/// <summary>
	/// Only the three menus count, not the two effects. SelectObject uses this so that a tap does
	/// not open a factory screen while a menu is showing.
	/// </summary>
	private bool SwitchStateMenu()
	{
		bool isState = false;

		if (_switch.MenuCreate != null && _switch.MenuCreate.activeSelf) 	isState = true;
		if (_switch.MenuSelect != null && _switch.MenuSelect.activeSelf) 	isState = true;
		if (_switch.MenuMove != null && _switch.MenuMove.activeSelf) 	isState = true;

		return isState;
	}
	
	private void Awake()
	{
		// The prefab must have a child at Set_default/Sprite_pause with a SpriteRenderer. If
		// FindChild returns null, this line throws.
		animPause = transform.FindChild("Set_default/Sprite_pause").GetComponent<SpriteRenderer>();
	}

	private void Start()
	{
		// Shows the idle visuals when the work animation is not playing. With no ani, the visuals
		// stay as authored in the prefab.
		if (ani != null && ani.isPlay == false)
		{
			set_default.SetActive(true);
			set_work.SetActive(false);
		}
	}
	
	private void Update()
	{
		// Releasing the button while a long press is pending cancels it, so a Test_LongCheck that
		// fires later does nothing.
		if (CheckLongButton == LongButtonType.waite)
		{
			if (Input.GetMouseButtonUp(0))
			{
				CheckLongButton = LongButtonType.not;
			}
		}

		// End of a drag: puts every drag-raised renderer back to normal scene sorting.
		if (isMouseDown && Input.GetMouseButtonUp(0))
		{
			isMouseDown = false;
			rndsort._SortType = RenderType.Game_Object;
			for(int i = 0; i < ClickRenders.Length; i++)
			{
				if (ClickRenders[i] != null)
				   ClickRenders[i]._SortType = RenderType.Game_Object;
			}
		}

		if (isMouseDown)
		{
			// The building follows the pointer only while it holds the lock in MOVED or BUILDING
			// mode. It snaps to PointerGridCheck's grid position and keeps its current z.
			if (GameManager.Instance().GameMode == GameModeInfo.MOVED || GameManager.Instance().GameMode == GameModeInfo.BUILDING)
			{
				if (GameManager.Instance().isObjectSelectMoved == this)
				{
					Vector2 NewPos = PointerGridCheck.Instance().RePos;
					this.gameObject.transform.position = new Vector3(NewPos.x, NewPos.y, gameObject.transform.position.z);
				}

			}
		}

		// Keeps the work animation running for as long as the building stays in the working phase.
		if ( ani != null && ani.isPlay == false && isWorking == BuildMode.working)
		{
			ani.Play();
		}
	}

	/// <summary>
	/// Gives up and resets the counter during a finger zoom, while another object holds the lock,
	/// or when no press is pending. Otherwise it counts this call. Once the count reaches 1 it
	/// opens the select menu, marks the press okay, draws the active grid, enters MENU mode and
	/// takes the lock. Below that count it calls itself again after 0.5 s.
	/// </summary>
	public void longButtonCheck()
	{
		// 손가락 줌 일때는 빌드선택 메뉴가 나오지 않도록 조정
		if (!TouchCamera.isNull && TouchCamera.Instance.isFingerZoomAct)
		{
			this.nLongCheck = 0;
			return;
		}

		if (GameManager.Instance().isObjectSelectMoved != null && GameManager.Instance().isObjectSelectMoved != this)
		{
			this.nLongCheck = 0;
			return;
		}

		if (CheckLongButton == LongButtonType.waite)
		{
			this.nLongCheck++;
			if (this.nLongCheck >= 1)
			{
				this.nLongCheck = 0;
				
				// 손가락 줌 일때는 빌드선택 메뉴가 나오지 않도록 조정
				if (!TouchCamera.isNull && TouchCamera.Instance.isFingerZoomAct)
				{
					return;
				}

				SwitchAct(SwitchType.MenuSelect, true);
				CheckLongButton = LongButtonType.okay;
				
				GameManager.Instance()._ZoneCtrl.SetDrawActiveGrid();
				GameManager.Instance().GameMode = GameModeInfo.MENU;
				GameManager.Instance().isObjectSelectMoved = this;
			}
			else 
			{
				Invoke("longButtonCheck", 0.5f);
			}
		}
		else 
		{
			this.nLongCheck = 0;
			return;
		}
			
	}

	/// <summary>
	/// Invoked 1 s after SelectDown starts a long press in GAMING mode. A press at 0 s that is
	/// released at 0.4 s leaves the state at not, so nothing happens here and the tap goes to
	/// SelectObject. If the button is still held, the select menu opens and this building takes the
	/// lock in MENU mode.
	/// </summary>
	public void Test_LongCheck()
	{
		if (CheckLongButton == LongButtonType.waite)
		{
			CheckLongButton = LongButtonType.okay;
			SwitchAct(SwitchType.MenuSelect, true);
			
			GameManager.Instance()._ZoneCtrl.SetDrawActiveGrid();
			GameManager.Instance().GameMode = GameModeInfo.MENU;
			GameManager.Instance().isObjectSelectMoved = this;
		}
	}
	
	/// <summary>
	/// Press handler. It first syncs info with the list, then returns on any of the guards below.
	/// What it does next depends on GameMode: in GAMING it starts the long-press timer, in MENU it
	/// cancels the open menu, and in any other mode it starts a drag.
	/// </summary>
	private void SelectDown()
	{
		if (info != null)
		{
			// Points info at the list row with the same SlotNo and Build_ID, so states that server
			// callbacks wrote into the list are seen here. If no row matches, info is left as it
			// was.
			for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++)
			{
				if (info.SlotNo == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo &&
				    info.Build_ID == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID)
				{
					info = DataManager.Instance.List_Tbl_User_Inven_Build_Info[i];
					break;
				}
			}
		}

		// 손가락 줌 일때는 빌드선택 메뉴가 나오지 않도록 조정
		if (!TouchCamera.isNull && TouchCamera.Instance.isFingerZoomAct)
		{
			return;
		}

		if (DataManager.Instance.isFriendTown) {
			return;
		}
		if (SceneManager.Instance().isLevelUpPanel())
		{
			return;
		}
		if (SceneManager.Instance().GetNowGUI() != SceneUI.Town_Default)
		{// 건설중지 버튼이 보이는 화면일때는 다른 팝업을 보여주지 않도록 조정
			return;
		}
		if (GameManager.Instance().isObjectSelectMoved != null && GameManager.Instance().isObjectSelectMoved != this)
		{
			return;
		}
		if (GameManager.Instance().isCropFieldSelectMoved != null)
		{
			return;
		}
		if (GameManager.Instance().isDecoObjectSelectMoved != null)
		{
			return;
		}
		// Only an idle building can be long-pressed or dragged. Any other phase, or a visible
		// construction bubble, stops here.
		if (isWorking != BuildMode.waite)
		{
			MonoBehaviour.print(isWorking);
			return;
		}
		// Reads EffectCreator without a null check, so that child must be assigned for a press to
		// get past this point.
		if (_switch.EffectCreator.activeSelf)
		{
			MonoBehaviour.print(_switch.EffectCreator.activeSelf);
			return;
		}

		if (GameManager.Instance().GameMode == GameModeInfo.GAMING)
		{
			CheckLongButton = LongButtonType.waite;
			Invoke("Test_LongCheck", 1f);
		}
		else if (GameManager.Instance().GameMode == GameModeInfo.MENU)
		{
			BtnMenuCancel();
		}
		else
		{
			// Modes other than GAMING and MENU begin a drag. Update follows the pointer while
			// isMouseDown is set, and the raised sorting keeps the building drawn above the rest
			// of the scene.
			this.isMouseDown = true;

			rndsort._SortType = RenderType.GUI_Object;
			for(int i = 0; i < ClickRenders.Length; i++)
			{
				if (ClickRenders[i] != null)
				   ClickRenders[i]._SortType = RenderType.GUI_Object;
			}
		}
	}
	
	/// <summary>
	/// Tap handler. It uses the same guards as SelectDown, then chooses its action from isWorking
	/// and from whether the construction bubble (EffectCreator) is showing.
	/// </summary>
	private void SelectObject()
	{
		// 손가락 줌 일때는 빌드선택 메뉴가 나오지 않도록 조정
		if (!TouchCamera.isNull && TouchCamera.Instance.isFingerZoomAct)
		{
			return;
		}
		if (DataManager.Instance.isFriendTown) {
			return;
		}
		if (SceneManager.Instance().isLevelUpPanel())
		{
			return;
		}
		if (SceneManager.Instance().GetNowGUI() != SceneUI.Town_Default)
		{// 건설중지 버튼이 보이는 화면일때는 다른 팝업을 보여주지 않도록 조정
			return;
		}
		if (GameManager.Instance().isObjectSelectMoved != null && GameManager.Instance().isObjectSelectMoved != this)
		{
			return;
		}
		if (GameManager.Instance().isCropFieldSelectMoved != null)
		{
			return;
		}
		if (GameManager.Instance().isDecoObjectSelectMoved != null)
		{
			return;
		}

		// A working or paused-process building opens the build info screen. It passes the tag and
		// the slot number parsed from the object name.
		if (isWorking == BuildMode.working || isWorking == BuildMode.WaitProcess)
		{
			GameManager.Instance().SetFestBuildInfo(this.gameObject.tag, int.Parse(gameObject.name));
			SceneManager.Instance().DrawGUI(SceneUI.Town_FestBuild_Info);
			return;
		}

		MonoBehaviour.print (_switch.EffectCreator.activeSelf);
		if (_switch.EffectCreator.activeSelf == false)
		{
			if (isWorking == BuildMode.waite)
			{
				if (GameManager.Instance().GameMode == GameModeInfo.MOVED)
				{
					
				}
				else if (GameManager.Instance().GameMode == GameModeInfo.GAMING)
				{
					// A tap in GAMING mode clears the pending long press, so the Test_LongCheck
					// already scheduled by SelectDown does nothing.
					this.CheckLongButton = LongButtonType.not;

					// The factory screen is picked by objType, and a type not listed opens no
					// screen. The livestock check below is a separate if: a factory type opens its
					// screen and also plays the selection sound.
					if (!SwitchStateMenu())
					{
						GameManager.Instance().SetFectoryInfo(int.Parse(gameObject.name), this.gameObject.tag);
						if (this.objType == CreateObjectType.fty_snack)
						{
							SceneManager.Instance().DrawGUI(SceneUI.Town_Fty_Snack);
						}
						else if (objType == CreateObjectType.fty_Mullberry)
						{
							SceneManager.Instance().DrawGUI(SceneUI.Town_Fty_Mullberry);
						}
						else if (objType == CreateObjectType.fty_Balloon)
						{
							SceneManager.Instance().DrawGUI(SceneUI.Town_Fty_Balloon);
						}
						else if (objType == CreateObjectType.fty_Candy)
						{
							SceneManager.Instance().DrawGUI(SceneUI.Town_Fty_Candy);
						}
						else if (objType == CreateObjectType.fty_Tteok)
						{
							SceneManager.Instance().DrawGUI(SceneUI.Town_Fty_Tteok);
						}
						else if (objType == CreateObjectType.fty_Blueberry)
						{
							SceneManager.Instance().DrawGUI(SceneUI.Town_Fty_Blueberry);
						}
						else if (objType == CreateObjectType.fty_Coffee)
						{
							SceneManager.Instance().DrawGUI(SceneUI.Town_Fty_Coffee);
						}
						else if (objType == CreateObjectType.fty_Choco)
						{
							SceneManager.Instance().DrawGUI(SceneUI.Town_Fty_Choco);
						}
						else if(objType == CreateObjectType.fty_Ginseng){
							SceneManager.Instance().DrawGUI(SceneUI.Town_Fty_Ginseng);
						}
						else if(objType == CreateObjectType.fty_Vegetable){
							SceneManager.Instance().DrawGUI(SceneUI.Town_Fty_Vegetable);
						}
						else if(objType == CreateObjectType.fty_Bread){
							SceneManager.Instance().DrawGUI(SceneUI.Town_Fty_Bread);
						}
						else if(objType == CreateObjectType.fty_100002412){
							SceneManager.Instance().DrawGUI(SceneUI.Town_Fty_100002412);
						}
						else if(objType == CreateObjectType.fty_100002413){
							SceneManager.Instance().DrawGUI(SceneUI.Town_Fty_100002413);
						}


						if (objType == CreateObjectType.livestock_100002025)
						{
							// Reads info without a null check. It relies on SelectDown having
							// synced info, so that Build_Produce_State is current.
							GameManager.Instance().SetCropInfo(info.Build_ID, info.SlotNo, info.Build_Produce_State);
							SceneManager.Instance().DrawGUI(SceneUI.Town_CropBuild_Info);								
						}
						else
						{
							SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Buildselec);
						}

					}
				}
			}
			else if (isWorking == BuildMode.EndWork)
			{
				// For a finished job, the Build_Type of the row matching the tag picks the
				// request. Type 7 sends dt_Harvest_Crops. Any other value, including 0 when no row
				// matches, goes on to the IP lookup below.
				int Build_Type = 0;
				for(int i = 0; i < DataManager.Instance.db_Tbl_Base_Build_Info.Length; i++)
				{
					if (this.gameObject.tag == DataManager.Instance.db_Tbl_Base_Build_Info[i].Build_ID)
					{
						Build_Type = DataManager.Instance.db_Tbl_Base_Build_Info[i].Build_Type;
						break;
					}
				}
				MonoBehaviour.print (Build_Type);
				if (Build_Type == 7)
				{	
					dt.RequestServer(new dt_Harvest_Crops(DataManager.Instance.user_idx, witem.id, info.SlotNo), OnHarvestCrops);
				}
				else
				{	
					int IP_Category = 0;
					for ( int i = 0; i < DataManager.Instance.db_Tbl_Base_IP_Info.Length; i++) {
						if (witem.id == DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_ID)
						{
							IP_Category = DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Category;
							break;
						}
					}
					// The category of witem.id picks the request: category 2 sends the
					// dictionary-based "Harvest_Real_IP" request, and anything else, including no
					// match, sends dt_Harvest_IP.
					if (IP_Category == 2) {
						Dictionary<string, object> Param = new Dictionary<string, object>();
						Param.Add ("User_ID", DataManager.Instance.user_idx);
						Param.Add ("IP_ID", witem.id);
						Param.Add ("SlotNo", info.SlotNo);
						dt.RequestServer ("Harvest_Real_IP", Param, OnHarvestRealIP);
					}
					else {
						dt.RequestServer (new dt_Harvest_IP (DataManager.Instance.user_idx, witem.id, info.SlotNo), OnHarvestIP);
					}
				}
			}
		}
		else if (info != null)
		{
			if (info.Build_State == -1)
			{
				info.Build_State = -2;
				MonoBehaviour.print("건설이 완료 되었으나, 유저가 확인 전이다. 풍선이 달려있다.");
				dt.RequestServer(new dt_Finish_Build(DataManager.Instance.user_idx, info.Build_ID, info.SlotNo), OnFinishBuild);
			}
			else if (info.Build_State == 1)
			{
				MonoBehaviour.print("건설 중이다. 천막이 씌어져 있다.");
				GameManager.Instance().SetFestBuildInfo(this.gameObject.tag, int.Parse(gameObject.name));
				SceneManager.Instance().DrawGUI(SceneUI.Town_FestBuild_Info);
			}
			else if (info.Build_State == -2)
			{
			}
		}
	}

	/// <summary>
	/// Handles the reply only if it has a "Harvest_Real_IP" key, then treats every top-level value
	/// as a dictionary. Each entry without Error updates Exp and level, clears the row's
	/// Build_Produce_State, hides the item icons and returns the building to waite. Entries that
	/// have Error are skipped with no message, and no inventory item is added on this path.
	/// </summary>
	public void OnHarvestRealIP (Dictionary<string, object> jsonIn)
	{
		MonoBehaviour.print (JsonMapper.ToJson (jsonIn));
		//이펙트 생성 용
		GameObject Effect;
		if (jsonIn.ContainsKey ("Harvest_Real_IP"))
		{
			foreach (KeyValuePair<string, object> pair in jsonIn)
			{
				Dictionary<string, object> obj = (Dictionary<string, object>)pair.Value;
				if (obj.ContainsKey("Error") == false)
				{
					string IP_ID = obj ["IP_ID"].ToString ();
					int SlotNo = int.Parse (obj ["SlotNo"].ToString ());
					int Exp = int.Parse (obj ["Exp"].ToString ());
					DataManager.Instance.User_Info.Exp = obj ["Exp"].ToString ();
					int oldLevel = DataManager.Instance.User_Info.Level;
					// SetProfileInfo gives the level for the new Exp. If it is higher, the
					// level-up request carries the old level: going from level 4 to 5 sends
					// dt_Level_UP(user, 4).
					int newLevel = ui_profile.Instance().SetProfileInfo ();
					if (newLevel > oldLevel) {
						dt.RequestServer (new dt_Level_UP (DataManager.Instance.user_idx, oldLevel), DataManager.Instance.OnLevelUp);
					}
					if (obj.ContainsKey ("AddExp")) {
						// Spawns the AddExp effect as a child at the building's origin and gives
						// it the AddExp value as text.
						Effect = GameObject.Instantiate (Resources.Load ("Effect/AddExp") as GameObject) as GameObject;
						if (Effect != null) {
							Effect.transform.SetParent (this.transform);
							Effect.transform.localPosition = new Vector3 (0, 0, 0);
							ui_addexp Effect_Scr = Effect.GetComponent<ui_addexp> ();
							Effect_Scr.Init (obj ["AddExp"].ToString ());
						}
					}
					if (flyCS != null)
						flyCS.Move();
					
					// Matches the row on both SlotNo and tag, so another building type that shares
					// a slot number is not touched.
					for(int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++) {
						if (SlotNo == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo
						    && gameObject.tag.ToString() == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID) {
							DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_Produce_State = 0;
							
							break;
						}
					}
					
					if (_switch.Item.Length > 0)
					{
						for (int i = 0; i < _switch.Item.Length; i++)
						{
							if (_switch.Item[i].Icon != null)
							{
								_switch.Item[i].Icon.SetActive(false);
							}
						}
					}
					
					isWorking = BuildMode.waite;
					SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_IPget);
					
					
					// Builds the message from string row "200000415", filling the IP name into
					// {0}. If that row is missing, an empty message is shown.
					StringBuilder strMSG = new StringBuilder();
					for (int i=0; i<DataManager.Instance.db_Tbl_R_String_Info.Length; i++)
					{
						if ("200000415" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID)
						{
							string Str = string.Empty;
							for (int j = 0; j < DataManager.Instance.db_Tbl_Base_IP_Info.Length; j++)
							{
								if (witem.id == DataManager.Instance.db_Tbl_Base_IP_Info[j].IP_ID)
								{
									Str = DataManager.Instance.db_Tbl_Base_IP_Info[j].GetLangName();
									break;
								}
							}
							strMSG.AppendFormat(DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString(), Str);
							break;
						}
					}
					
					QuestManager.Instance.PerformMission(QuestManager.MissionType.Harvest, IP_ID, 1);
					QuestManager.Instance.SetInvectoryCount(IP_ID, 1);
					SceneManager.Instance().ShowTextMessage(strMSG.ToString());
				}
			}
		}
	}

	/// <summary>
	/// Handles the reply to dt_Harvest_IP. Quest progress and inventory counts are recorded before
	/// AddInventoryItem runs. The building is reset to idle only if AddInventoryItem returns true.
	/// Otherwise it stays in EndWork, so a later tap sends the harvest again.
	/// </summary>
	public void OnHarvestIP(Dictionary<string, object> jsonIn)
	{
		MonoBehaviour.print (JsonMapper.ToJson (jsonIn));
		//이펙트 생성 용
		GameObject Effect;
		if (jsonIn.ContainsKey("Harvest_IP"))
		{
			foreach (KeyValuePair<string, object> pair in jsonIn)
			{
				Dictionary<string, object> obj = (Dictionary<string, object>)pair.Value;
				if (obj.ContainsKey("Error") == false)
				{
					string IP_ID = obj["IP_ID"].ToString();
					int SlotNo = int.Parse (obj ["SlotNo"].ToString ());
					int Item_Count = int.Parse(obj["Item_Count"].ToString());
					int Exp = int.Parse (obj ["Exp"].ToString ());
					DataManager.Instance.User_Info.Exp = obj ["Exp"].ToString ();
					int oldLevel = DataManager.Instance.User_Info.Level;
					int newLevel = ui_profile.Instance().SetProfileInfo ();
					print(newLevel + " : " + oldLevel);
					if (newLevel > oldLevel)
						dt.RequestServer (new dt_Level_UP (DataManager.Instance.user_idx, oldLevel), DataManager.Instance.OnLevelUp);

					if (obj.ContainsKey("AddExp"))
					{
						Effect = GameObject.Instantiate(Resources.Load("Effect/AddExp") as GameObject) as GameObject;
						if (Effect != null)
						{
							Effect.transform.SetParent(this.transform);
							Effect.transform.localPosition = new Vector3(0, 0, 0);
							ui_addexp Effect_Scr = Effect.GetComponent<ui_addexp>();
							Effect_Scr.Init(obj["AddExp"].ToString());
						}
					}

					// The mission is counted as Produce with the server's Item_Count, while
					// OnHarvestRealIP counts Harvest with 1.
					QuestManager.Instance.PerformMission(QuestManager.MissionType.Produce, IP_ID, Item_Count);
					QuestManager.Instance.SetInvectoryCount(IP_ID, Item_Count);

					if (SceneManager.Instance().AddInventoryItem(IP_ID, InventoryItemType.ip, Item_Count))
					{
						if (flyCS != null)
							flyCS.Move();
					
						for(int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++)
						{
							if (SlotNo == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo
							    && gameObject.tag.ToString() == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID)
							{
								DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_Produce_State = 0;
							
								break;
							}
						}
					
						if (_switch.Item.Length > 0)
						{
							for (int i = 0; i < _switch.Item.Length; i++)
							{
								if (_switch.Item[i].Icon != null)
								{
									_switch.Item[i].Icon.SetActive(false);
								}
							}
						}
					
						isWorking = BuildMode.waite;
						SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_IPget);
					
					
						StringBuilder strMSG = new StringBuilder();
						for (int i=0; i<DataManager.Instance.db_Tbl_R_String_Info.Length; i++)
						{
							if ("200000415" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID)
							{
								string Str = string.Empty;
								for (int j = 0; j < DataManager.Instance.db_Tbl_Base_IP_Info.Length; j++)
								{
									if (witem.id == DataManager.Instance.db_Tbl_Base_IP_Info[j].IP_ID)
									{
										Str = DataManager.Instance.db_Tbl_Base_IP_Info[j].GetLangName();
										break;
									}
								}
								strMSG.AppendFormat(DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString(), Str);
								break;
							}
						}
						SceneManager.Instance().ShowTextMessage(strMSG.ToString());
						// During the tutorial, the harvest step is reported only after the item
						// has been added.
						if (DataManager.Instance.isActivaeTutorial)
						{
							ActiveTutorial.Instance.OnClickFactoryGetIp();
						}
					}
					
				}
				else
				{
					// An Error of "0" shows nothing. Any other code is looked up as a language
					// string and shown in a message box.
					if (obj["Error"].ToString() != "0")
					{
						SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString(obj["Error"].ToString()));
					}
				}
			}
		}
	}

	/// <summary>
	/// Handles the crop harvest reply. A successful entry adds the crop to the inventory, resets
	/// the building to idle with the "idle" animation, and flies the crop icon. Error codes are
	/// gathered during the loop, and only the last one is shown afterward.
	/// </summary>
	public void OnHarvestCrops(Dictionary<string, object> jsonIn)
	{
		MonoBehaviour.print (JsonMapper.ToJson (jsonIn));
		string Error = string.Empty;
		//이펙트 생성 용
		GameObject Effect;
		if (jsonIn.ContainsKey("Harvest_Crops"))
		{
			foreach (KeyValuePair<string, object> pair in jsonIn)
			{
				Dictionary<string, object> obj = (Dictionary<string, object>)pair.Value;
				if (obj.ContainsKey("Error") == false)
				{
					string IP_ID = obj["Crop_ID"].ToString();
					int Item_Count = int.Parse(obj["Item_Count"].ToString());
					
					DataManager.Instance.User_Info.Exp = obj ["Exp"].ToString ();
					int oldLevel = DataManager.Instance.User_Info.Level;
					int newLevel = ui_profile.Instance().SetProfileInfo ();
					print(newLevel + " : " + oldLevel);
					if (newLevel > oldLevel)
						dt.RequestServer (new dt_Level_UP (DataManager.Instance.user_idx, oldLevel), DataManager.Instance.OnLevelUp);

					if (obj.ContainsKey("AddExp"))
					{
						Effect = GameObject.Instantiate(Resources.Load("Effect/AddExp") as GameObject) as GameObject;
						if (Effect != null)
						{
							Effect.transform.SetParent(this.transform);
							Effect.transform.localPosition = new Vector3(0, 0, 0);
							ui_addexp Effect_Scr = Effect.GetComponent<ui_addexp>();
							Effect_Scr.Init(obj["AddExp"].ToString());
						}
					}

					QuestManager.Instance.PerformMission(QuestManager.MissionType.Harvest, IP_ID, Item_Count);
					QuestManager.Instance.SetInvectoryCount(IP_ID, Item_Count);

					if (SceneManager.Instance().AddInventoryItem(IP_ID, InventoryItemType.crop, Item_Count))
					{
						isWorking = BuildMode.waite;
						SwitchOffAll();
						set_default.SetActive(true);
						set_work.SetActive(false);
						if (_aniLiveStock != null)
						{
							_aniLiveStock.Play("idle");
						}
					
						// This fly icon is created and moved at once, 0.32 units above the
						// building, and is not kept in flyCS.
						GameObject prefab = Resources.Load("Effect/IconFly") as GameObject;
						GameObject go = GameObject.Instantiate(prefab) as GameObject;
						go.name = "EF_Fly";
						go.transform.SetParent(this.gameObject.transform);
						go.transform.localPosition = new Vector3(0, 0.32f, 0);
					
						IconFlyEffect cs = go.GetComponent<IconFlyEffect>();
						cs.InitData(IP_ID, null);
						cs.Move();
					
						// Matches on SlotNo only, with no break, and clears the production state
						// and all dates. Every matching row is replaced by info itself, so the
						// list and this field point to the same object afterward.
						for(int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++)
						{
							if (info.SlotNo == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo)
							{
								info.Build_Produce_State = 0;
								info.Build_Start_Date = string.Empty;
								info.Build_Mid_Date = string.Empty;
								info.Build_End_Date = string.Empty;
								info.Build_Work_Time = string.Empty;
								DataManager.Instance.List_Tbl_User_Inven_Build_Info[i] = info;
							}
						}
						
						StringBuilder strMSG = new StringBuilder();
						for (int i=0; i<DataManager.Instance.db_Tbl_R_String_Info.Length; i++)
						{
							if ("200000415" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID)
							{
								string Str = string.Empty;
								for (int j = 0; j < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; j++)
								{
									if (IP_ID == DataManager.Instance.db_Tbl_Base_Crop_Info[j].Crop_ID)
									{
										Str = DataManager.Instance.db_Tbl_Base_Crop_Info[j].GetLangName();
										break;
									}
								}
								strMSG.AppendFormat(DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString(), Str);
								break;
							}
						}
						SceneManager.Instance().ShowTextMessage(strMSG.ToString());
						SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Cropget);
					}
				}
				else
				{
					Error = obj["Error"].ToString();
				}
			}
		}
		// An Error of "0" counts as no error and shows no message box.
		if (Error != string.Empty && Error != "0")
		{
			SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString(Error));
		}
	}

	/// <summary>
	/// Hides all menus and effects, the completion effect included.
	/// </summary>
	public void EndFlyEffect()
	{
		SwitchOffAll();
	}

	/// <summary>
	/// Runs 0.5 s after BtnMenuCancel. The lock and the mode were already released at that point;
	/// only the visuals are cleared here.
	/// </summary>
	public void SetMenuCancel()
	{
		Coll.SetChangeColor(false);
		SwitchOffAll();
	}

	/// <summary>
	/// Returns to GAMING and releases the lock right away, but keeps the menu visible for 0.5 s
	/// before SetMenuCancel hides it.
	/// </summary>
	public void BtnMenuCancel()
	{
		Coll.SetChangeColor(false);
		GameManager.Instance().GameMode = GameModeInfo.GAMING;
		GameManager.Instance().isObjectSelectMoved = null;
		GameManager.Instance()._ZoneCtrl.SetUnDrawGrid();
		Invoke ("SetMenuCancel", 0.5f);
	}

	/// <summary>
	/// Records org_pos before any drag, so a cancel or a failed server move can restore it. The
	/// lock stays with this building in MOVED mode, and the next press on it starts the drag in
	/// SelectDown.
	/// </summary>
	public void BtnMenuMove()
	{
		GameManager.Instance().GameMode = GameModeInfo.MOVED;
		GameManager.Instance().isObjectSelectMoved = this;
		SwitchAct(SwitchType.MenuMove, true);
		org_pos = gameObject.transform.position;
		Coll.SetChangeColor(true);
	}
	

	/// <summary>
	/// The name lookup has no break, so the last row with this tag wins, and the same goes for the
	/// "200000029" template. The message box names OnMB_DeleteYes and this gameObject as the
	/// confirm target, with the cancel and button sounds.
	/// </summary>
	public void BtnMenuDelete ()
	{
		string objName = string.Empty;
		for (int i=0; i<DataManager.Instance.db_Tbl_Base_Build_Info.Length; i++) {
			if (this.gameObject.tag == DataManager.Instance.db_Tbl_Base_Build_Info[i].Build_ID) {
				objName = DataManager.Instance.db_Tbl_Base_Build_Info[i].GetLangName();
			}
		}
		
		string Msg = string.Empty;
		for (int i=0; i<DataManager.Instance.db_Tbl_R_String_Info.Length; i++)
		{
			if ("200000029" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID)
			{
				Msg = DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString();
			}
		}
		
		StringBuilder sMSG = new StringBuilder();
		sMSG.AppendFormat(Msg, objName);
		SceneManager.Instance ().MessageBox (sMSG.ToString (), "OnMB_DeleteYes", string.Empty, this.gameObject, FxSoundType.Farm_fx_Buildcancel, FxSoundType.fx_Button);
	}

	void OnMB_DeleteYes()
	{
		// The slot number is parsed from the object name, which OnBuildThing or the SetMode*
		// methods set.
		dt.RequestServer(new dt_Remove_Build(DataManager.Instance.user_idx, int.Parse(gameObject.name)), OnRemoveBuild);
	}

	/// <summary>
	/// On a successful entry, releases the lock and hides the grid. It removes the first list row
	/// with this slot and lowers the quest build count by one, shows message "200000425" with the
	/// building name, and then destroys this object.
	/// </summary>
	public void OnRemoveBuild(Dictionary<string, object> jsonIn)
	{
		string Error = string.Empty;
		if (jsonIn.ContainsKey("Remove_Build"))
		{
			foreach (KeyValuePair<string, object> pair in jsonIn)
			{
				Dictionary<string, object> obj = (Dictionary<string, object>)pair.Value;
				if (obj.ContainsKey("Error") == false)
				{
					GameManager.Instance().GameMode = GameModeInfo.GAMING;
					GameManager.Instance().isObjectSelectMoved = null;
					GameManager.Instance()._ZoneCtrl.SetUnDrawGrid();

					for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++)
					{
						if (DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo == int.Parse(gameObject.name))
						{
							QuestManager.Instance.SetBuildCount(DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID, -1);
							DataManager.Instance.List_Tbl_User_Inven_Build_Info.RemoveAt(i);
							break;
						}
					}
					
					StringBuilder strMSG = new StringBuilder();
					for (int i=0; i<DataManager.Instance.db_Tbl_R_String_Info.Length; i++)
					{
						if ("200000425" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID)
						{
							for (int j = 0; j < DataManager.Instance.db_Tbl_Base_Build_Info.Length; j++) {
								if (this.gameObject.tag == DataManager.Instance.db_Tbl_Base_Build_Info[j].Build_ID) {
									strMSG.AppendFormat(DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString(), DataManager.Instance.db_Tbl_Base_Build_Info[j].GetLangName());
									break;
								}
							}
							break;
						}
					}
					SceneManager.Instance().ShowTextMessage(strMSG.ToString());
					
					GameObject.Destroy(this.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Confirms a move only when BuildIsoCheck reports no overlap, and sends the position as
	/// "x:y:z". If there is an overlap, it shows string "200000412" and stays in move mode, so the
	/// player can drag again.
	/// </summary>
	public void BtnMoveOkay()
	{
		if (Coll.isCollider == false)
		{
			StringBuilder EndPos = new StringBuilder();
			EndPos.AppendFormat("{0}:{1}:{2}", this.transform.position.x, this.transform.position.y, this.transform.position.z);
			dt.RequestServer(new dt_Move_Build(DataManager.Instance.user_idx, int.Parse(gameObject.name), EndPos.ToString()), OnMoveBuild);
		}
		else
		{
			string strMSG = string.Empty;
			for (int i=0; i<DataManager.Instance.db_Tbl_R_String_Info.Length; i++)
			{
				if ("200000412" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID)
				{
					strMSG = DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString();
					break;
				}
			}
			SceneManager.Instance().ShowTextMessage(strMSG);
		}
	}

	/// <summary>
	/// The first entry without Error updates the stored map position of the row with the returned
	/// SlotNo, releases the lock and returns. If the key is missing or every entry carries Error,
	/// the code falls through to BtnMoveCancel, which puts the building back at org_pos.
	/// </summary>
	public void OnMoveBuild(Dictionary<string, object> jsonIn)
	{
		string Error = string.Empty;
		if (jsonIn.ContainsKey("Move_Build"))
		{
			foreach (KeyValuePair<string, object> pair in jsonIn)
			{
				Dictionary<string, object> obj = (Dictionary<string, object>)pair.Value;
				if (obj.ContainsKey("Error") == false)
				{
					GameManager.Instance().GameMode = GameModeInfo.GAMING;
					GameManager.Instance().isObjectSelectMoved = null;
					
					SwitchOffAll();
					
					for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++)
					{
						if (DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo == int.Parse(obj["SlotNo"].ToString()))
						{
							DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_Sub_Pos_Map_ID = obj["Build_Sub_Pos_Map_ID"].ToString();
							break;
						}
					}
					
					GameManager.Instance()._ZoneCtrl.SetUnDrawGrid();
					
					SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_MoveEnd);
					
					Coll.SetChangeColor(false);

					return;
				}
			}
		}
		BtnMoveCancel();
	}

	/// <summary>
	/// Puts the building back at the spot recorded by BtnMenuMove, hides menus, and releases the
	/// lock and the grid. The collider color is reset 0.1 s later.
	/// </summary>
	public void BtnMoveCancel()
	{
		gameObject.transform.position = org_pos;
		GameManager.Instance().GameMode = GameModeInfo.GAMING;
		GameManager.Instance().isObjectSelectMoved = null;
		SwitchOffAll();
		GameManager.Instance()._ZoneCtrl.SetUnDrawGrid();
		Invoke("SetObjChangeColor_Flase", 0.1f);
	}


	public void SetObjChangeColor_Flase()
	{
		Coll.SetChangeColor(false);
	}
	
	/// <summary>
	/// Entry point for a building that has not been placed yet; BuildComplete calls it through
	/// SendMessage. It shows the create menu, enters BUILDING mode and takes the lock, so
	/// SelectDown starts drags and Update moves the building with the pointer.
	/// </summary>
	public void CreateBuildingMode()
	{
		SwitchAct(SwitchType.MenuCreate, true);
		GameManager.Instance().GameMode = GameModeInfo.BUILDING;
		GameManager.Instance().isObjectSelectMoved = this;
	
		GameManager.Instance()._ZoneCtrl.SetDrawActiveGrid();
		Coll.SetChangeColor(true);
	}
	
	/// <summary>
	/// If the building overlaps, it shows string "200000412" and stays in build mode. If the tag
	/// matches no base row, BtnCreateCancel destroys the object. Otherwise it sends dt_Build_Thing
	/// with the current position.
	/// </summary>
	public void BtnCreateOkay()
	{
		if (Coll.isCollider == false)
		{
			string BuildID = gameObject.tag;
			Tbl_Base_Build_Info tempCS = null;
			for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Build_Info.Length; i++)
			{
				if (BuildID == DataManager.Instance.db_Tbl_Base_Build_Info[i].Build_ID)
				{
					tempCS = DataManager.Instance.db_Tbl_Base_Build_Info[i];
					break;
				}
			}
			
			if (tempCS != null)
			{
				int	buildCount = 0;
				for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++)
				{
					if (BuildID == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID)
					{
						buildCount++;
					}
				}
				
				int nBuy_Condition = 0;
				// The buy condition depends on how many of this building the user already owns.
				// With Build_Buy_Count 3, owning 2 sends 1 and owning 3 sends 2.
				if (buildCount < tempCS.Build_Buy_Count)
				{
					nBuy_Condition = 1;
				}
				else
				{
					nBuy_Condition = 2;
				}
				
				dt_Build_Thing clientData = new dt_Build_Thing();
				clientData.User_ID					= DataManager.Instance.user_idx;
				clientData.Build_ID					= tempCS.Build_ID;
				clientData.Build_Main_Pos_Map_ID	= 1;
				// InvariantCulture keeps '.' as the decimal separator in "x:y:z" whatever the
				// device locale is.
				clientData.Build_Sub_Pos_Map_ID		= string.Format("{0}:{1}:{2}", 
				                                                            this.transform.position.x.ToString(CultureInfo.InvariantCulture), 
				                                                            this.transform.position.y.ToString(CultureInfo.InvariantCulture), 
				                                                            this.transform.position.z.ToString(CultureInfo.InvariantCulture));
				clientData.Buy_Condition			= nBuy_Condition;
				
				// Tells the server whether a Build mission for this ID is currently active.
				clientData.Quest_Check = QuestManager.Instance.HaveMission(QuestManager.MissionType.Build, clientData.Build_ID);
				dt.RequestServer(clientData, OnBuildThing);

			}
			else
			{
				BtnCreateCancel();
			}
		}
		else
		{
			string strMSG = string.Empty;
			for (int i=0; i<DataManager.Instance.db_Tbl_R_String_Info.Length; i++)
			{
				if ("200000412" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID)
				{
					strMSG = DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString();
					break;
				}
			}
			SceneManager.Instance().ShowTextMessage(strMSG);
		}
	}
	
	/// <summary>
	/// On success, info's state is first set to 2, then replaced by the list row matching the
	/// returned Build_ID and SlotNo, which takes the server's Build_State. The bubble plays
	/// "fty_createOkay", and the construction bubble is hidden 0.6 s later by UnSet_EffectCreator.
	/// </summary>
	public void OnFinishBuild(Dictionary<string, object> jsonIn)
	{
		MonoBehaviour.print (JsonMapper.ToJson (jsonIn));
		string Error = string.Empty;
		if (jsonIn.ContainsKey("Finish_Build"))
		{
			foreach (KeyValuePair<string, object> pair in jsonIn)
			{
				Dictionary<string, object> obj = (Dictionary<string, object>)pair.Value;
				if (obj.ContainsKey("Error") == false)
				{
					info.Build_State = 2;
					for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++)
					{
						if (obj["Build_ID"].ToString() == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID
						    && int.Parse(obj["SlotNo"].ToString()) == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo)
						{
							DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_State = int.Parse(obj["Build_State"].ToString());
							info = DataManager.Instance.List_Tbl_User_Inven_Build_Info[i];
							break;
						}
					}
					
					
					Animator ani = _switch.EffectCreator.transform.FindChild("bubble").gameObject.GetComponent<Animator>();
					SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Buildfinish);
					ani.Play("fty_createOkay");
					if (DataManager.Instance.isActivaeTutorial)
					{
						// During the tutorial, a child named Canvas_Arrow(Clone) must exist, or
						// this line throws.
						DestroyObject(transform.FindChild("Canvas_Arrow(Clone)").gameObject);
						ActiveTutorial.Instance.OnCompletionBuildSnack();
					}
					Invoke("UnSet_EffectCreator", 0.6f);
				}
				else
				{
					// Puts the state back to -1, so the next tap in SelectObject sends the finish
					// request again. Error "0" shows the server's Message, if present, and other
					// codes are shown as language strings.
					info.Build_State = -1;
					if (obj["Error"].ToString() == "0")
					{
						if (obj.ContainsKey("Message"))
						{
							Debug.LogError(obj["Message"].ToString());
							SceneManager.Instance().MessageBox(obj["Message"].ToString());
						}
					}
					else
					{
						SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString(obj["Error"].ToString()));
					}
				}
			}
		}
	}

	public void UnSet_EffectCreator()
	{
		_switch.EffectCreator.SetActive(false);
	}
	
	/// <summary>
	/// Builds a new info row from the first successful entry and renames the object to its SlotNo.
	/// The later int.Parse(gameObject.name) calls depend on this rename. The row is added to the
	/// list, the lock is released, and the construction bubble is shown. If the key is missing or
	/// no entry succeeds, any translated error is shown, and BtnCreateCancel then destroys the
	/// unplaced object.
	/// </summary>
	public void OnBuildThing(Dictionary<string, object> jsonIn)
	{
		string Error = string.Empty;
		if (jsonIn.ContainsKey("Build_Thing"))
		{
			foreach (KeyValuePair<string, object> pair in jsonIn)
			{
				Dictionary<string, object> obj = (Dictionary<string, object>)pair.Value;
				if (obj.ContainsKey("Error") == false)
				{
					info 						= new Tbl_User_Inven_Build_Info();
					info.Build_ID 				= gameObject.tag;
					info.SlotNo 				= int.Parse(obj ["SlotNo"].ToString ());
					gameObject.name 			= info.SlotNo.ToString ();
					info.Build_Type 			= int.Parse(obj["Build_Type"].ToString());
					info.Build_Main_Pos_Map_ID 	= obj["Build_Main_Pos_Map_ID"].ToString();
					info.Build_Sub_Pos_Map_ID 	= obj["Build_Sub_Pos_Map_ID"].ToString();
					info.Build_State			= int.Parse(obj["Build_State"].ToString());
					info.Build_Start_Date 		= obj["Build_Start_Date"].ToString();
					info.Build_End_Date 		= obj["Build_End_Date"].ToString();
					
					DataManager.Instance.List_Tbl_User_Inven_Build_Info.Add(info);
					GameManager.Instance().GameMode = GameModeInfo.GAMING;
					GameManager.Instance().isObjectSelectMoved = null;
					
					SwitchAct(SwitchType.EffectCreator, true);
					Coll.SetChangeColor(false);
					
					if (DataManager.Instance.isActivaeTutorial)
					{
						ActiveTutorial.Instance.OnCreateSnackField();
					}
					
					QuestManager.Instance.PerformMission(QuestManager.MissionType.Build, info.Build_ID, 1);
					QuestManager.Instance.SetBuildCount(info.Build_ID, 1);
					
					SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_WMgetin);

					// 현금,코인 확인하여 배치하도록 조정
					dt.RequestServer(new dt_GetUserMiniInfo(DataManager.Instance.user_idx, 1), OnGetUserMiniInfo_money);
					
					
					return;
				}
				else
				{
					print("Error Code : " + obj["Error"].ToString());
					Error = DataManager.Instance.GetLangString(obj["Error"].ToString());
					print("Error Msg : " + Error);
				}
			}
		}
		
		if (Error != string.Empty)
		{
			SceneManager.Instance().MessageBox(Error);
			SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Warningbox);
		}
		BtnCreateCancel();
	}
	
	/// <summary>
	/// Stores the Coin and Cash values that are present, then calls BuildComplete for each
	/// successful entry.
	/// </summary>
	public void OnGetUserMiniInfo_money(Dictionary<string, object> jsonIn)
	{
		print (JsonMapper.ToJson (jsonIn));
		string Error = string.Empty;
		if (jsonIn.ContainsKey("GetUserMiniInfo"))
		{
			foreach (KeyValuePair<string, object> pair in jsonIn)
			{
				Dictionary<string, object> obj = (Dictionary<string, object>)pair.Value;
				if (obj.ContainsKey("Error") == false)
				{
					if (obj.ContainsKey("Coin"))
					{
						DataManager.Instance.User_Info.Coin = obj["Coin"].ToString();
					}
					if (obj.ContainsKey("Cash"))
					{
						DataManager.Instance.User_Info.Cash = obj["Cash"].ToString();
					}
					
					BuildComplete();
				}
			}
		}
	}

	/// <summary>
	/// Offers the next copy after a purchase. The count includes the row just added, so with
	/// Build_Buy_Count 3 and 2 owned, a new copy is spawned at (0, -3.84) under the same parent and
	/// put into build mode; with 3 owned, none is. prefab is then cleared, so this instance never
	/// spawns twice.
	/// </summary>
	private void BuildComplete()
	{
		Tbl_Base_Build_Info tempCS = null;
		for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Build_Info.Length; i++) {
			if (this.gameObject.tag == DataManager.Instance.db_Tbl_Base_Build_Info[i].Build_ID) {
				tempCS = DataManager.Instance.db_Tbl_Base_Build_Info[i];
			}
		}
		
		int	buildCount = 0;
		for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++) {
			if (DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID == this.gameObject.tag) {
				buildCount++;
			}
		}
		if (buildCount < tempCS.Build_Buy_Count) {
			if (prefab != null) {
				GameManager.Instance()._ZoneCtrl.SetDrawActiveGrid();
				GameObject obj = GameObject.Instantiate (prefab) as GameObject;
				obj.name = this.gameObject.tag;
				obj.transform.parent = this.gameObject.transform.parent;
				obj.transform.position = new Vector3 (0, -3.84f, 0);
				// The copy gets the same prefab, so placing it can offer yet another copy.
				obj.GetComponent<BuildActive> ().prefab = prefab;
				obj.SendMessage ("CreateBuildingMode");
			}
		}
		prefab = null;
	}

	/// <summary>
	/// Sets the building up from a row whose construction has finished but has not yet been
	/// confirmed: idle visuals, with the construction bubble playing its ready clip.
	/// </summary>
	private void CompletionBuildToInit(string json)
	{
		info = JsonMapper.ToObject<Tbl_User_Inven_Build_Info>(json);
		gameObject.name = info.SlotNo.ToString();
		isWorking = BuildMode.waite;
		SwitchAct(SwitchType.EffectCreator, true);
		set_default.SetActive(true);
		set_work.SetActive(false);
		
		Animator ani = _switch.EffectCreator.transform.FindChild("bubble").gameObject.GetComponent<Animator>();
		// Tag "100002409" uses its own ready clip. Every other tag uses "fty_createReady".
		if (gameObject.tag.ToString() != "100002409")
		{
			ani.Play ("fty_createReady");
		}
		else
		{
			ani.Play ("fty_createReadyGinseng");
		}
		
	}
	
	/// <summary>
	/// Runs for a matching slot only. It marks construction done but not yet confirmed (-1), so the
	/// next tap in SelectObject sends the finish request, and switches the bubble to its ready
	/// clip.
	/// </summary>
	private void CompletionBuild(int no)
	{
		if (info != null && info.SlotNo == no)
		{
			if (DataManager.Instance.isActivaeTutorial)  ActiveTutorial.Instance.OnCompleteBuildSnack();
			info.Build_State = -1;
			Animator ani = _switch.EffectCreator.transform.FindChild("bubble").gameObject.GetComponent<Animator>();
			if (gameObject.tag.ToString() != "100002409")
			{
				ani.Play ("fty_createReady");
			}
			else
			{
				ani.Play ("fty_createReadyGinseng");
			}
			
		}
	}


	/// <summary>
	/// For the first row with info's slot still at -1, sets the state to 2, hides the bubble,
	/// pushes the user data and shows message "200000424". Rows at any other state are left alone,
	/// and info must not be null.
	/// </summary>
	public void CompletionBuild()
	{
		for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++) {
			if (info.SlotNo == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo && 
			    DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_State == -1) {
				DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_State = 2;

				SwitchAct (SwitchType.EffectCreator, false);
				NetworkManager.Instance ().UpdateUserData ();
				StringBuilder strMSG = new StringBuilder ();
				for (int j=0; j<DataManager.Instance.db_Tbl_R_String_Info.Length; j++) {
					if ("200000424" == DataManager.Instance.db_Tbl_R_String_Info [j].String_ID) {
						for (int k = 0; k < DataManager.Instance.db_Tbl_Base_Build_Info.Length; k++) {
							if (this.gameObject.tag == DataManager.Instance.db_Tbl_Base_Build_Info [k].Build_ID) {
								strMSG.AppendFormat (DataManager.Instance.db_Tbl_R_String_Info [j].GetLangString (), DataManager.Instance.db_Tbl_Base_Build_Info [k].GetLangName ());
								break;
							}
						}
						break;
					}
				}
				SceneManager.Instance ().ShowTextMessage (strMSG.ToString ());
				break;
			}
		}
	}
	
	/// <summary>
	/// buf is the row's JSON, optionally followed by '|' and a work-result string. When that second
	/// part is present, it is passed on to CompletionWork after the building is reset to idle.
	/// </summary>
	private void CompletionWorkToInit(string buf)
	{
		string[] BufTok = buf.Split ('|');
		
		info = JsonMapper.ToObject<Tbl_User_Inven_Build_Info>(BufTok[0]);
		gameObject.name = info.SlotNo.ToString();
		isWorking = BuildMode.waite;
		
		SwitchOffAll();
		
		set_default.SetActive(true);
		set_work.SetActive(false);
		if (BufTok.Length >= 2)
		{
			CompletionWork(BufTok[1]);
		}
	}
	
	/// <summary>
	/// data is "slot:itemId:count". With "5:X:2" and info.SlotNo 5, the job ends: isWorking becomes
	/// EndWork and the completion effect shows. On the non-livestock path, witem becomes X and 2,
	/// and a fly icon is prepared under EffectComplete but not moved until a harvest succeeds. The
	/// livestock path plays "finish" and leaves witem unchanged.
	/// </summary>
	private void CompletionWork(string data)
	{
		if (info != null)
		{
			string[] Work = data.Split (':');
			
			if (info.SlotNo == int.Parse(Work[0]))
			{
				MonoBehaviour.print (data);
				if (ani != null) { 
					ani.Stop();
				}
				isWorking = BuildMode.EndWork;
				SwitchAct(SwitchType.EffectComplete, true);
				
				if (_aniLiveStock != null)
				{
					_aniLiveStock.Play("finish");
				}
				else
				{
					witem = new WorkItemInfo();
					witem.id = Work[1];
					// int.Parse throws if the count field is missing or not numeric.
					witem.count = int.Parse(Work[2]);
					set_default.SetActive(true);
					set_work.SetActive(false);
					animPause.enabled = false;

					GameObject prefab = Resources.Load("Effect/IconFly") as GameObject;
					GameObject go = GameObject.Instantiate(prefab) as GameObject;
					go.name = "EF_Fly";
					go.transform.SetParent(_switch.EffectComplete.transform);
					go.transform.localPosition = new Vector3(0, 0, 0);

					flyCS = go.GetComponent<IconFlyEffect>();
					flyCS.InitData(witem.id, gameObject);
				}

				if (DataManager.Instance.isActivaeTutorial)
				{
					ActiveTutorial.Instance.OnCreateIpOkay();
				}
			}
		}
	}
	
	/// <summary>
	/// Runs for a matching slot only: switches to the working visuals and animation. A livestock
	/// building also plays the feed sound, the "action" clip and a 2 s spray.
	/// </summary>
	public void SetStartWork(int no)
	{
		if (info != null && info.SlotNo == no)
		{
			print("SetStartWork");
			isWorking = BuildMode.working;
			set_default.SetActive(false);
			set_work.SetActive(true);
			
			if (ani != null) 
				ani.Play ();
			if (_aniLiveStock != null) {
				SoundManager.Instance.PlaySound (FxSoundType.Farm_fx_Feed);
				_aniLiveStock.Play ("action");
				AniPlay (2f);
			}
		}
	}
	
	/// <summary>
	/// Releases the lock and the grid, then destroys the unplaced building.
	/// </summary>
	public void BtnCreateCancel()
	{
		GameManager.Instance().GameMode = GameModeInfo.GAMING;
		GameManager.Instance().isObjectSelectMoved = null;
		GameManager.Instance()._ZoneCtrl.SetUnDrawGrid();
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Sets the building up from JSON as under construction: idle visuals with the construction
	/// bubble showing. The bubble makes SelectObject take the construction-state branch.
	/// </summary>
	public void SetModeBuilding(string json)
	{
		info = JsonMapper.ToObject<Tbl_User_Inven_Build_Info>(json);
		gameObject.name = info.SlotNo.ToString();
		isWorking = BuildMode.waite;
		SwitchAct(SwitchType.EffectCreator, true);
		set_default.SetActive(true);
		set_work.SetActive(false);
	}
	
	/// <summary>
	/// Sets the building up from JSON as idle, with all effects hidden and the livestock animation
	/// reset to "idle".
	/// </summary>
	public void SetModeDefault(string json)
	{
		info = JsonMapper.ToObject<Tbl_User_Inven_Build_Info>(json);
		gameObject.name = info.SlotNo.ToString();
		isWorking = BuildMode.waite;
		SwitchOffAll();
		set_default.SetActive(true);
		set_work.SetActive(false);
		if (_aniLiveStock != null) {
			_aniLiveStock.Play("idle");
		}
	}
	
	/// <summary>
	/// Sets the building up from JSON as working. isWorking is set here, so Update keeps the work
	/// animation running.
	/// </summary>
	public void SetModeWorking(string json)
	{
		info = JsonMapper.ToObject<Tbl_User_Inven_Build_Info>(json);
		gameObject.name = info.SlotNo.ToString();
		SwitchOffAll();
		isWorking = BuildMode.working;
		set_default.SetActive(false);
		set_work.SetActive(true);
		if (ani != null) 
			ani.Play ();
		if (_aniLiveStock != null) {
			_aniLiveStock.Play ("action");
		}
	}
	
	/// <summary>
	/// Runs only when nSlotNo matches this building. It removes the first list row whose slot
	/// equals the parsed object name, then destroys the object.
	/// </summary>
	public void ErrorDeleteObj(int nSlotNo)
	{
		if (info != null && info.SlotNo == nSlotNo)
		{
			for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++)
			{
				if (DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo == int.Parse(gameObject.name))
				{
					DataManager.Instance.List_Tbl_User_Inven_Build_Info.RemoveAt(i);
					break;
				}
			}
			Destroy(this.gameObject);
		}
	}

	public void 	OpenProcessUI()
	{
		OpenProcess();
	}

	/// <summary>
	/// Sets the build info before opening the process screen, which is drawn 0.25 s later.
	/// </summary>
	private void OpenProcess()
	{
		GameManager.Instance().SetFestBuildInfo(gameObject.tag, int.Parse(gameObject.name));
		Invoke("DelayOpenProducingUI", 0.25f);
	}


	private void DelayOpenProducingUI()
	{
		SceneManager.Instance().DrawGUI(SceneUI.Town_Producing_Process);
	}
	
	/// <summary>
	/// Runs for a matching slot only: shows the paused-process look with the pause sprite. set_work
	/// is left as it was.
	/// </summary>
	public void SetProcessDisplay(int no)
	{
		if (info != null && info.SlotNo == no)
		{
			isWorking = BuildMode.WaitProcess;
			set_default.SetActive(true);
			animPause.enabled = true;
			if (ani != null) 
				ani.Play ();
		}
	}
	
	/// <summary>
	/// Sets the building up from JSON in the paused-process state. SelectObject then opens the
	/// build info screen on a tap.
	/// </summary>
	public void SetModeProcessDisplay(string json)
	{
		info = JsonMapper.ToObject<Tbl_User_Inven_Build_Info>(json);
		gameObject.name = info.SlotNo.ToString();
		SwitchOffAll();
		isWorking = BuildMode.WaitProcess;
		set_default.SetActive(true);
		animPause.enabled = true;
		if (ani != null) 
			ani.Play ();
	}

		public void OnTutorialSnackMenu()
		{
			if (DataManager.Instance.isActivaeTutorial)
			{
				// Requires the tutorial arrow child to exist. It is removed before the tutorial
				// advances.
				DestroyObject(transform.FindChild("Canvas_Arrow(Clone)").gameObject);
				ActiveTutorial.Instance.OnSnackFactoryMenu();
			}
		}

	/// <summary>
	/// Sends the finish request the same way a tap does at state -1, but without the input guards.
	/// info must not be null.
	/// </summary>
	public void OnTitorialCreateOkay()
	{
		if (info.Build_State == -1)
		{
			info.Build_State = -2;
			MonoBehaviour.print("건설이 완료 되었으나, 유저가 확인 전이다. 풍선이 달려있다.");
			dt.RequestServer(new dt_Finish_Build(DataManager.Instance.user_idx, info.Build_ID, info.SlotNo), OnFinishBuild);
		}
	}

	public void OnTitorialGetIp()
	{
		DestroyObject(transform.FindChild("Canvas_Arrow(Clone)").gameObject);
		// Harvests with the item recorded by CompletionWork, skipping the category check that
		// SelectObject makes.
		dt.RequestServer(new dt_Harvest_IP(DataManager.Instance.user_idx, witem.id, info.SlotNo), OnHarvestIP);
	}

	ani_CropStartSpray anim_Spray = null;
	/// <summary>
	/// Creates the spray child once and names it, so FindChild finds it on later calls, then caches
	/// its component. It starts the spray for sec seconds and schedules Ani_Destroy after the same
	/// delay.
	/// </summary>
	void AniPlay(float sec)
	{


		if (anim_Spray == null)
		{
			if (this.gameObject.transform.FindChild("AniLiveStockSpray") == null) {
				GameObject Effect = GameObject.Instantiate(Resources.Load("Effect/AniLiveStockSpray") as GameObject) as GameObject;	
				Effect.name = "AniLiveStockSpray";
				Effect.transform.SetParent (this.gameObject.transform);
				Effect.transform.localPosition = new Vector3(0f, 0.45f, 0f);
			}
			GameObject effect = this.gameObject.transform.FindChild("AniLiveStockSpray").gameObject;
			anim_Spray = effect.GetComponent<ani_CropStartSpray>();
		}		
		if (anim_Spray != null)
		{
			anim_Spray.Ani_Start(sec);
		}
		else {
			MonoBehaviour.print("!!!");
		}
		
		Invoke ("Ani_Destroy", sec);
	}
	
	void Ani_Destroy()
	{
		if (anim_Spray != null) {
			anim_Spray.Ani_Destroy ();
		}
	}

	/// <summary>
	/// buff is colon-separated. words[0] is the Seq, words[1] the item id, words[3] the slot
	/// (compared with the object name) and words[4] the tag; words[2] is not read. The update
	/// applies only to the building matching both slot and tag, and a stored Seq of 0 takes the
	/// incoming Seq.
	/// </summary>
	public void HarvestAct(string buff)
	{
		string[] words = buff.Split(new char[]{':'});
		
		if (words.Length > 0 && words[3] == gameObject.name && words[4] == gameObject.tag)
		{
			if (info.Seq == 0 || words[0] == info.Seq.ToString())
			{
				if (info.Seq == 0)
				{
					info.Seq = int.Parse(words[0]);
				}
				
				int Build_Type = 0;
				for(int i = 0; i < DataManager.Instance.db_Tbl_Base_Build_Info.Length; i++)
				{
					if (this.gameObject.tag == DataManager.Instance.db_Tbl_Base_Build_Info[i].Build_ID)
					{
						Build_Type = DataManager.Instance.db_Tbl_Base_Build_Info[i].Build_Type;
						break;
					}
				}
				
				// Type 7 resets a crop building the same way OnHarvestCrops does, without the
				// inventory, quest or message steps. Other types clear Build_Produce_State on the
				// row matching Seq and tag, hide the item icons, and fly the icon, creating one
				// under EffectComplete when flyCS is unset.
				if (Build_Type == 7)
				{
					isWorking = BuildMode.waite;
					SwitchOffAll();
					set_default.SetActive(true);
					set_work.SetActive(false);
					if (_aniLiveStock != null)
					{
						_aniLiveStock.Play("idle");
					}
					
					GameObject prefab = Resources.Load("Effect/IconFly") as GameObject;
					GameObject go = GameObject.Instantiate(prefab) as GameObject;
					go.name = "EF_Fly";
					go.transform.SetParent(this.gameObject.transform);
					go.transform.localPosition = new Vector3(0, 0.32f, 0);
					
					IconFlyEffect cs = go.GetComponent<IconFlyEffect>();
					cs.InitData(words[1].ToString(), null);
					cs.Move();
					
					for(int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++)
					{
						if (info.SlotNo == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo)
						{
							info.Build_Produce_State = 0;
							info.Build_Start_Date = string.Empty;
							info.Build_Mid_Date = string.Empty;
							info.Build_End_Date = string.Empty;
							info.Build_Work_Time = string.Empty;
							DataManager.Instance.List_Tbl_User_Inven_Build_Info[i] = info;
						}
					}
				}
				else
				{
					for(int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++)
					{
						if (words[0] == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Seq.ToString()
						    && gameObject.tag.ToString() == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID)
						{
							DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_Produce_State = 0;
							break;
						}
					}
					
					if (_switch.Item.Length > 0)
					{
						for (int i = 0; i < _switch.Item.Length; i++)
						{
							if (_switch.Item[i].Icon != null)
							{
								_switch.Item[i].Icon.SetActive(false);
							}
						}
					}
					
					isWorking = BuildMode.waite;
					
					if (flyCS != null)
						flyCS.Move();
					else
					{
						GameObject prefab = Resources.Load("Effect/IconFly") as GameObject;
						GameObject go = GameObject.Instantiate(prefab) as GameObject;
						go.name = "EF_Fly";
						go.transform.SetParent(_switch.EffectComplete.transform);
						go.transform.localPosition = new Vector3(0, 0, 0);
						
						flyCS = go.GetComponent<IconFlyEffect>();
						flyCS.InitData(words[1], gameObject);
						flyCS.Move();
					}
				}
			}
		}
	}
}
