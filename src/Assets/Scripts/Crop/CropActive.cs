/*
 * Drives one crop field placed in the town: it turns touches into taps, long presses and drags,
 * shows the create, move and menu panels, and sends build, move, remove and harvest requests
 * through dt.RequestServer. Each reply handler updates the matching row of DataManager's build
 * list and the field's crop stage objects. GameManager's GameMode and isCropFieldSelectMoved are
 * shared with other objects and act as a lock, so only the field stored there may be dragged or
 * have its menu open. A new field runs CreateBuildingMode, BtnCreateOkay, OnBuildThing,
 * OnGetUserMiniInfo and then BuildComplete. A loaded field gets its record from one of the SetMode
 * methods, and external calls that carry a slot number then switch its growth stages.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using LitJson;
using System.Globalization;

public class CropActive : MonoBehaviour {

	/// <summary>
	/// Transform that LateUpdate moves to the pointer grid while this field is being dragged. The
	/// position sent to the server is read from this object's own transform.
	/// </summary>
	public Transform parent;
	/// <summary>
	/// Active while the field is still under construction. OnBuildThing and SetModeBuilding turn it
	/// on, and CompletionBuild turns it off. While it is on, SelectDown ignores presses and
	/// SelectObject opens the construction info instead of the crop info.
	/// </summary>
	public GameObject CreateField;
	/// <summary>
	/// Placement checker: while isCollider is true, BtnCreateOkay and BtnMoveOkay refuse to
	/// confirm. SetChangeColor turns the placement highlight on and off.
	/// </summary>
	public BuildIsoCheck Coll;
	public GameObject IsoCollider;
	public CropType _type;
	/// <summary>
	/// Long-press state. SelectDown sets it to waite in GAMING mode, Test_LongCheck or
	/// longButtonCheck set it to okay once the menu opens, and a release (Update) or a tap
	/// (SelectObject) sets it to not.
	/// </summary>
	LongButtonType CheckLongButton;
	public tk2dSprite[] spr;
	/// <summary>
	/// While the field is pressed, these are switched to GUI_Object so it draws above its
	/// neighbours. They go back to Crop_Field on release.
	/// </summary>
	public RenderSorting[] rndsort;

	// Use touch
	[HideInInspector]public bool isMouseDown = false;



	// Menu
	private GameModeInfo TempGameMode;
	public GameObject UiCanvas;
	public GameObject UiPanelCreate;
	public GameObject UiPanelMenu;
	public GameObject UiPanelMove;

	// CropProduction
	public GameObject[] Crops;
	/// <summary>
	/// Active when the crop is ripe. SelectObject treats a tap on an active effect as a harvest,
	/// and SelectDown ignores presses while it is on.
	/// </summary>
	public GameObject CropedEffect;
	
	/// <summary>
	/// This field's row from the user's build inventory. It stays null until a SetMode method or
	/// OnBuildThing fills it. Several methods read it without a null check.
	/// </summary>
	Tbl_User_Inven_Build_Info info;
	public string CropName = string.Empty;							// 빌드 이름을 입력 하는 곳...
	[HideInInspector]public int UnitIndex = -1;						// 상점 UI에서 생성시에 사용 하는 변수...
	private Vector2 vMouseDown = Vector2.zero;
	/// <summary>
	/// World position saved by BtnMenuMove before a drag starts, so BtnMoveCancel can put the field
	/// back.
	/// </summary>
	private Vector3 org_pos = Vector3.zero;
	/// <summary>
	/// Child "bottom/panel", found once in Awake. LateUpdate shows it only while no crop stage
	/// object is active.
	/// </summary>
	GameObject objPanel;
	
	/// <summary>
	/// Spray animation component, cached on first use by AniPlay or AniStop.
	/// </summary>
	ani_CropStartSpray anim_Spray;

	/// <summary>
	/// 강제적으로 ::: 0.5초 딜레이가 무조건 들어 간다
	/// 그것을 방지하기 위해서 ClearInput를 체크 한다
	/// </summary>
	private bool clearInputFlag = false;
	
	/// <summary>
	/// Stores the prefab that BuildComplete uses to spawn the next field to place. BuildComplete
	/// clears it after one use, so it must be set again for each chain.
	/// </summary>
	public void SetPrefab( GameObject val )
	{
		prefab = val;
	}
	
	/// <summary>
	/// Finds the progress panel, then calls AniStop, which creates the spray child if it is
	/// missing. This leaves the effect present but stopped from the start.
	/// </summary>
	void Awake()
	{
		if( objPanel == null )
		{
			objPanel = this.gameObject.transform.FindChild("bottom/panel").gameObject;
		}

		AniStop();
	}



	/// <summary>
	/// Creates the spray effect from Resources on first call, as a child at local (0, 0.45, 0). It
	/// is named "AniCropStartSpray" so later FindChild lookups reuse it instead of making a
	/// duplicate. The value is passed unchanged to Ani_Start; SetWorkBuilding passes 2.
	/// </summary>
	void AniPlay( float sec )
	{
		if( anim_Spray == null ) {
			if (this.gameObject.transform.FindChild ("AniCropStartSpray") == null) {
				GameObject mObj = Instantiate (Resources.Load ("Effect/AniCropStartSpray")as GameObject) as GameObject;
				mObj.name = "AniCropStartSpray";
				mObj.transform.SetParent (this.gameObject.transform);
				mObj.transform.localPosition = new Vector3 (0, 0.45f, 0);
			}
			GameObject tObj = this.gameObject.transform.FindChild ("AniCropStartSpray").gameObject;
			anim_Spray = tObj.GetComponent<ani_CropStartSpray>() ;
		}
		if (anim_Spray != null) {
			anim_Spray.Ani_Start( sec );
		}else{
			print("!!!");
		}
	}

	/// <summary>
	/// Uses the same lazy lookup and creation as AniPlay, then stops the animation.
	/// </summary>
	void AniStop()
	{
		if( anim_Spray == null ) {
			if (this.gameObject.transform.FindChild ("AniCropStartSpray") == null) {
				GameObject mObj = Instantiate (Resources.Load ("Effect/AniCropStartSpray")as GameObject) as GameObject;
				mObj.name = "AniCropStartSpray";
				mObj.transform.SetParent (this.gameObject.transform);
				mObj.transform.localPosition = new Vector3 (0, 0.45f, 0);
			}
			GameObject tObj = this.gameObject.transform.FindChild ("AniCropStartSpray").gameObject;
			anim_Spray = tObj.GetComponent<ani_CropStartSpray>() ;
		}
		if (anim_Spray != null) {
			anim_Spray.Ani_Stop( );
		}else{
			print("!!!");
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Releasing the button while a long press is pending sets the state to not, so
		// Test_LongCheck, when it fires a second later, does nothing.
		if( CheckLongButton == LongButtonType.waite ) {
			if( Input.GetMouseButtonUp(0) ) {
				CheckLongButton = LongButtonType.not;
			}
		}
	}
	void LateUpdate()
	{
		// Ends a drag on release and puts the sort type back, so the field returns to its normal
		// draw layer.
		if( isMouseDown && Input.GetMouseButtonUp(0))
		{
			isMouseDown = false;
			for( int i = 0; i < rndsort.Length; ++i )
				rndsort[i]._SortType = RenderType.Crop_Field;
		}
		if( isMouseDown )
		{
			// The field follows the pointer only in MOVED or BUILDING mode and only when it holds
			// the GameManager lock. The y value is placed 0.32 below the grid point and z is kept.
			if( GameManager.Instance().GameMode == GameModeInfo.MOVED || GameManager.Instance().GameMode == GameModeInfo.BUILDING )
			{
				//! 현재 선택된 오브젝트가 맞는지 체크 한다
				if( GameManager.Instance().isCropFieldSelectMoved == this )
				{
					Vector2 tmpPosition = PointerGridCheck.Instance().RePos;
					parent.position = new Vector3(tmpPosition.x, tmpPosition.y - 0.32f , this.gameObject.transform.position.z);
				}
			}
		}
		
		//! Progress 표시는 항상 체크 하여야 함
		if( this.gameObject.tag != this.gameObject.name && Crops[0].activeSelf == false && Crops[1].activeSelf == false && Crops[2].activeSelf == false) {
			if( objPanel.activeSelf == false )
			{
				objPanel.SetActive( true );
			}
		} else if( this.gameObject.tag != this.gameObject.name ) {
			if( Crops[0].activeSelf == true || Crops[1].activeSelf == true || Crops[2].activeSelf == true ) {
				if( objPanel.activeSelf == true )
				{
					objPanel.SetActive( false );
				}
			}
		}
	}

	/// <summary>
	/// Counts long-press checks. Starting from 0, a single increment reaches the threshold of 1, so
	/// any call made while waiting opens the menu at once.
	/// </summary>
	int nLongCheck = 0;
	/// <summary>
	/// Long-press handler. It gives up while a pinch zoom is active or while another field holds
	/// the move lock, resetting the counter each time. When it reaches the threshold, it opens the
	/// field menu in the same way as Test_LongCheck.
	/// </summary>
	public void longButtonCheck() 
	{
		if( !TouchCamera.isNull && TouchCamera.Instance.isFingerZoomAct == true )
		{
			nLongCheck = 0;
			return;
		}
		
		//! 이동 모드 중에는 체크 하지 않는다
		if (GameManager.Instance().isCropFieldSelectMoved != null && GameManager.Instance().isCropFieldSelectMoved != this) //! 이동 중인 오브젝트가 있으면 건져 뛴다
		{
			nLongCheck = 0;
			return;
		}
		if (CheckLongButton == LongButtonType.waite) {
			nLongCheck++;
			if (nLongCheck >= 1) {
				nLongCheck = 0;

				if( !TouchCamera.isNull && TouchCamera.Instance.isFingerZoomAct == true )
				{
					return;
				}
				
				CheckLongButton = LongButtonType.okay;

				// The menu opens only when nothing is growing (Build_Produce_State 0); a growing
				// field accepts the long press but shows nothing.
				if (info.Build_Produce_State == 0) {																		// 작물을 심을 수 없음...
					UiCanvas.SetActive (true);
					UiPanelCreate.SetActive (false);
					UiPanelMove.SetActive (false);
					UiPanelMenu.SetActive (true);

					GameManager.Instance()._ZoneCtrl.SetDrawActiveGrid();
					GameManager.Instance().GameMode = GameModeInfo.MENU;
					GameManager.Instance().isCropFieldSelectMoved = this;
				}
			} else if (nLongCheck < 1) {
				Invoke ("longButtonCheck", 0.5f);
			}
		} else {
			nLongCheck = 0;
			return;
		}
	}

	/// <summary>
	/// Press handler. It first refreshes info from the DataManager row with the same slot and
	/// Build_ID, so changes made elsewhere are seen. It then checks the blocking conditions in
	/// order. In GAMING mode it starts a long press; in MENU mode it closes the menu; in any other
	/// mode it starts a drag.
	/// </summary>
	void SelectDown()
	{
		if(info != null)
		{
			for(int i=0;i<DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count;i++)
			{
				if( info.SlotNo == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo && info.Build_ID == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID )
				{
					info = DataManager.Instance.List_Tbl_User_Inven_Build_Info[i];
					break;
				}
			}
		}

		if( !TouchCamera.isNull && TouchCamera.Instance.isFingerZoomAct == true )
		{
			return;
		}
		
		//! 이웃 마을이면 무시한다
		if(DataManager.Instance.isFriendTown == true) return;
		
		if (SceneManager.Instance().isLevelUpPanel())
		{
			print("isLevelUpPanel : SelectDown : Crop");
			return;
		}
		
		if( SceneManager.Instance().GetNowGUI() != SceneUI.Town_Default ) return;

		//! 이동 모드 중에는 체크 하지 않는다
		if (GameManager.Instance().isCropFieldSelectMoved != null && GameManager.Instance().isCropFieldSelectMoved != this) //! 이동 중인 오브젝트가 있으면 건져 뛴다
		{
			return;
		}
		//! 평소에는 이 오브젝트 이동 중일 때 체크 후 건져 뛴다
		if (GameManager.Instance().isObjectSelectMoved != null)
		{
			return;
		}
		//! 평소에는 이 오브젝트 이동 중일 때 체크 후 건져 뛴다
		if (GameManager.Instance().isDecoObjectSelectMoved != null)
		{
			return;
		}
		if (CreateField.activeSelf == true) {
			return;
		}
		if (CropedEffect.activeSelf == true) {
			return;
		}

		if (GameManager.Instance().GameMode == GameModeInfo.GAMING) {
			CheckLongButton = LongButtonType.waite;

			// The long press is decided one second later by Test_LongCheck. A release in between
			// makes Update reset the state, so the menu does not open.
			Invoke("Test_LongCheck",1f);

			return;
		}

		if (GameManager.Instance().GameMode == GameModeInfo.MENU) {
			BtnMenuCancel();
			return;
		}
		
		
		// Reached only in modes other than GAMING and MENU, such as MOVED or BUILDING, where a
		// press begins dragging the field.
		isMouseDown = true;
		for( int i = 0; i < rndsort.Length; ++i )
			rndsort[i]._SortType = RenderType.GUI_Object;
	}

	/// <summary>
	/// Runs one second after a press. If the button is still held (state still waite), it marks the
	/// press as handled, opens the menu panel, draws the grid, switches to MENU mode and takes the
	/// lock.
	/// </summary>
	public void Test_LongCheck()
	{
		if (CheckLongButton == LongButtonType.waite) 
		{

			CheckLongButton = LongButtonType.okay;
			
			if (info.Build_Produce_State == 0) {
				//작물을 심을 수 없음...
				UiCanvas.SetActive (true);
				UiPanelCreate.SetActive (false);
				UiPanelMove.SetActive (false);
				UiPanelMenu.SetActive (true);
				
				GameManager.Instance()._ZoneCtrl.SetDrawActiveGrid();
				GameManager.Instance().GameMode = GameModeInfo.MENU;
				GameManager.Instance().isCropFieldSelectMoved = this;
			}
		}
	}
	/// <summary>
	/// Tap handler. It debounces taps, applies the same blocking checks as SelectDown, and shows a
	/// message if the field has a disaster state. Otherwise it opens the crop info, sends a harvest
	/// request, or, while the field is under construction, opens the construction info.
	/// </summary>
	void SelectObject()
	{

		if( !TouchCamera.isNull && TouchCamera.Instance.isFingerZoomAct == true )
		{
			return;
		}
		
		// The flag is set before the remaining checks, so even a tap that is then ignored starts
		// the 0.5 second window in which further taps are dropped.
		if(clearInputFlag) return;
		clearInputFlag = true;
		Invoke("ClearWaitInputDelay",0.5f);

		//! 이웃 마을이면 무시한다
		if(DataManager.Instance.isFriendTown == true) return;
		
		//! 이동 모드 중에는 체크 하지 않는다
		if (GameManager.Instance().isCropFieldSelectMoved != null && GameManager.Instance().isCropFieldSelectMoved != this) //! 이동 중인 오브젝트가 있으면 건져 뛴다
		{
			return;
		}
		//! 평소에는 이 오브젝트 이동 중일 때 체크 후 건져 뛴다
		if (GameManager.Instance().isObjectSelectMoved != null)
		{
			return;
		}
		//! 평소에는 이 오브젝트 이동 중일 때 체크 후 건져 뛴다
		if (GameManager.Instance().isDecoObjectSelectMoved != null)
		{
			return;
		}
		
		if (SceneManager.Instance().isLevelUpPanel())
		{
			print("isLevelUpPanel : SelectObject : Crop");
			return;
		}
		
		if( SceneManager.Instance().GetNowGUI() != SceneUI.Town_Default ) return;
		
		if(info != null)
		{
			// Any disaster state other than "0" or empty replaces normal tap handling with a
			// message box. The message differs depending on whether a crop is growing.
			if( info.Build_Disaster_State != "0" && info.Build_Disaster_State != string.Empty)
			{
				string name = string.Empty;
				for( int i = 0; i < DataManager.Instance.db_Tbl_Base_Build_Info.Length; ++i )
				{
					if( info.Build_ID == DataManager.Instance.db_Tbl_Base_Build_Info[i].Build_ID )
					{
						name = DataManager.Instance.db_Tbl_Base_Build_Info[i].GetLangName();
						break;
					}
				}
				
				if( info.Build_Produce_State == 0 )
				{
					// The localized text's "{0}" is replaced with the building's display name; if
					// no table row matches, the name stays empty.
					string tempInputString = DataManager.Instance.GetLangString("200000446");															// 성공적으로 재배할 수 있습니다
					tempInputString = tempInputString.Replace("{0}", name);
					SceneManager.Instance().MessageBox(tempInputString, string.Empty, null);																				// 성공적으로 재배할 수 있습니다
				}
				else
				{
					string tempInputString = DataManager.Instance.GetLangString("200000444") +"\n\n";													// 현재 '{0}' 에서 재배한 작물이 없습니다
					tempInputString = tempInputString.Replace("{0}", name);
					
					string m = DataManager.Instance.GetLangString("200000445")+ " : ";																	// 예상 완료시간은 다음과 같습니다
					// Build_Work_Time is stored as text, parsed as a long, and cast to int before
					// being formatted as a time string.
					m += SceneManager.Instance().GetTimeString((int)long.Parse(info.Build_Work_Time));
					
					tempInputString += m;
					
					SceneManager.Instance().MessageBox(tempInputString, string.Empty, null);
				}
				return;
			}
		}

		if( CreateField.activeSelf == false ) {
			if( GameManager.Instance().GameMode == GameModeInfo.MOVED ) {
			} else if (GameManager.Instance().GameMode == GameModeInfo.GAMING) {
				// Clears any pending long press so a tap never also opens the menu.
				CheckLongButton = LongButtonType.not;
				// The crop info screen opens only when no field panel is showing and the crop is
				// not ripe.
				if( UiCanvas.activeSelf == false  && CropedEffect.activeSelf == false ) {
					GameManager.Instance().SetCropInfo( info.Build_ID, info.SlotNo, info.Build_Produce_State);
					SceneManager.Instance().DrawGUI( SceneUI.Town_CropBuild_Info );
					SoundManager.Instance.PlaySound( FxSoundType.Farm_fx_Farmselec );
				} 
				
				// A ripe field is harvested on tap. Two specific tags have fixed crop IDs, each
				// replaced by another ID when the user holds the matching buff. Any other tag uses
				// the first crop row whose required building is this Build_ID.
				if( CropedEffect.activeSelf == true ) {
					string id = string.Empty;
					
					if(this.gameObject.tag=="100002009")
					{
						id="100003008";
						for(int i=0;i<DataManager.Instance.User_Info.BuffInfos.Count;i++)
						{
							if("100005400" == DataManager.Instance.User_Info.BuffInfos[i].id )
							{
								id="100003101";
								break;
							}
						}
					}
					else if(this.gameObject.tag=="100002003")
					{
						id="100003002";
						for(int i=0;i<DataManager.Instance.User_Info.BuffInfos.Count;i++)
						{
							if("100005401" == DataManager.Instance.User_Info.BuffInfos[i].id )
							{
								id="100003102";
								break;
							}
						}
					}
					else
					{
						for( int i = 0; i < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; ++i ) {
							if( info.Build_ID == DataManager.Instance.db_Tbl_Base_Crop_Info[i].Crop_Req_Build_ID ) {
								id = DataManager.Instance.db_Tbl_Base_Crop_Info[i].Crop_ID;	
								break;
							}
						}
					}
					dt.RequestServer(new dt_Harvest_Crops(DataManager.Instance.user_idx, id, info.SlotNo), OnHarvestCrops);
				}
			}
		} else {
			//! 건설 확인 패널
			GameManager.Instance().SetFestBuildInfo( this.gameObject.tag, int.Parse(this.gameObject.name));
			SceneManager.Instance().DrawGUI( SceneUI.Town_FestBuild_Info );
			SoundManager.Instance.PlaySound( FxSoundType.Farm_fx_Farmselec );
		}
	}	


	/// <summary>
	/// Called by Invoke 0.5 seconds after an accepted tap to allow the next one.
	/// </summary>
	private void ClearWaitInputDelay()
	{
		clearInputFlag = false;
	}
	
	/// <summary>
	/// Harvest reply. Every value in the reply is treated as a per-object dictionary. Each entry
	/// without Error updates experience, level, quests and inventory. If the item fits in the
	/// inventory, it clears the crop visuals and resets this slot's production fields. The last
	/// error code seen is shown afterwards unless it is "0".
	/// </summary>
	public void OnHarvestCrops(Dictionary<string, object> jsonIn)
	{
		print(JsonMapper.ToJson(jsonIn));
		string stack = string.Empty;
		if(jsonIn.ContainsKey("Harvest_Crops"))
		{
			foreach(KeyValuePair<string, object> pair in jsonIn)
			{
				//! 개별 오브젝트 정보
				Dictionary<string, object> jsonInfo = (Dictionary<string, object>)pair.Value;
				
				if(jsonInfo.ContainsKey("Error") == false)
				{
					string Crop_ID = jsonInfo["Crop_ID"].ToString();
					int Item_Count	= int.Parse(jsonInfo["Item_Count"].ToString());
					
					//! 경험치 변경
					DataManager.Instance.User_Info.Exp = jsonInfo["Exp"].ToString();
					
					//! 레벨업 체크
					int oldLv = DataManager.Instance.User_Info.Level;
					// The old level is read before SetProfileInfo, which returns the level that
					// matches the new experience. For example, with old level 4 and returned level
					// 5, a level-up request is sent carrying 4.
					int curLv = ui_profile.Instance().SetProfileInfo();
					print(curLv + " : " + oldLv);
					if(curLv > oldLv)
					{
						dt.RequestServer(new dt_Level_UP(DataManager.Instance.user_idx, oldLv), DataManager.Instance.OnLevelUp);
					}
					
					if(jsonInfo.ContainsKey("AddExp"))
					{
						GameObject eObj = Instantiate (Resources.Load ("Effect/AddExp")as GameObject) as GameObject;
						if(eObj != null)
						{
							eObj.transform.SetParent(transform);
							eObj.transform.localPosition = new Vector3(0,0,0);
							ui_addexp _ui = eObj.GetComponent<ui_addexp>();
							_ui.Init(jsonInfo["AddExp"].ToString());
						}
					}

					QuestManager.Instance.PerformMission(QuestManager.MissionType.Harvest, Crop_ID, Item_Count);				//! 퀘스트 정보를 갱신한다 

					//! 인벤토리에 넣는다
					QuestManager.Instance.SetInvectoryCount(Crop_ID, Item_Count);
					// The visuals and record are reset only when AddInventoryItem reports success;
					// otherwise the crop stays ripe on the field.
					if( SceneManager.Instance().AddInventoryItem(Crop_ID, InventoryItemType.crop, Item_Count) )
					{
						Crops[0].SetActive(false);
						Crops[1].SetActive(false);
						Crops[2].SetActive(false);
						CropedEffect.SetActive(false);

						// Return Item
						GameObject tmpObj = Resources.Load("Effect/IconFly")as GameObject;
						GameObject m_Obj = (GameObject)Instantiate(tmpObj);
						m_Obj.name = "EF_Fly";
						m_Obj.transform.SetParent(this.gameObject.transform);
						m_Obj.transform.localPosition = new Vector3(0, 0.32f, 0);	
						IconFlyEffect m_Script = m_Obj.GetComponent<IconFlyEffect>();
						m_Script.InitData( Crop_ID, null );
						m_Script.Move();
						
						for( int i = 0 ; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count ; i++ )
						{
							// Every row with this slot is overwritten with info after its start,
							// mid and end dates, work time and production state are cleared.
							if( info.SlotNo == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo)
							{
								info.Build_Produce_State = 0;
								info.Build_Start_Date = string.Empty;
								info.Build_Mid_Date = string.Empty;
								info.Build_End_Date = string.Empty;
								info.Build_Work_Time = string.Empty;
								
								DataManager.Instance.List_Tbl_User_Inven_Build_Info[i] = info;
							}
						}
						
						
						StringBuilder sb = new StringBuilder();
						
						for( int i = 0; i < DataManager.Instance.db_Tbl_R_String_Info.Length; ++i )
						{
							if( "200000415" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID )
							{
								string name = string.Empty;
								for( int j = 0; j < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; ++j )
								{
									if( Crop_ID == DataManager.Instance.db_Tbl_Base_Crop_Info[j].Crop_ID )
									{
										name = DataManager.Instance.db_Tbl_Base_Crop_Info[j].GetLangName();
										break;
									}
								}
								// The localized message's "{0}" is filled with the harvested
								// crop's display name.
								sb.AppendFormat(DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString(), name);					// [C9d9a00]{0}[-]을(ㄴㄴ) 획득 하셨습니다
								break;
							}
						}
						
						SceneManager.Instance().ShowTextMessage( sb.ToString() );
						
						SoundManager.Instance.PlaySound( FxSoundType.Farm_fx_Cropget );
					}
				}
				else
				{
					stack = jsonInfo["Error"].ToString();
				}
			}
		}
		
		if(stack != string.Empty && stack != "0")
		{
			SceneManager.Instance ().MessageBox ( DataManager.Instance.GetLangString(stack), string.Empty, null );
		}
	}

	// Menu 
	public void SetMenuCancel() {
		Coll.SetChangeColor( false );
		UiPanelCreate.SetActive( false );
		UiPanelMove.SetActive( false );
		UiPanelMenu.SetActive( false );
		UiCanvas.SetActive( false );
		GameManager.Instance().GameMode = GameModeInfo.GAMING;
		GameManager.Instance().isCropFieldSelectMoved = null;
		GameManager.Instance()._ZoneCtrl.SetUnDrawGrid();
	}
	/// <summary>
	/// Resets the mode, lock and grid at once, but hides the panels through SetMenuCancel 0.5
	/// seconds later.
	/// </summary>
	public void BtnMenuCancel() {
		Coll.SetChangeColor( false );

		GameManager.Instance().GameMode = GameModeInfo.GAMING;
		GameManager.Instance().isCropFieldSelectMoved = null;
		GameManager.Instance()._ZoneCtrl.SetUnDrawGrid();

		SoundManager.Instance.PlaySound( FxSoundType.fx_Button );
		Invoke ("SetMenuCancel", 0.5f);
	}
	/// <summary>
	/// Starts a move: switches to MOVED mode, shows only the move panel and saves the current
	/// position in org_pos for BtnMoveCancel. The field keeps the lock it took when the menu
	/// opened, so LateUpdate will drag it.
	/// </summary>
	public void BtnMenuMove() {
		Coll.SetChangeColor( false );
		GameManager.Instance().GameMode = GameModeInfo.MOVED;
		
		//Change ui panel ( erase create panel, active move panel)
		UiCanvas.SetActive( true );
		UiPanelCreate.SetActive( false );
		UiPanelMove.SetActive( true );
		UiPanelMenu.SetActive( false );
		org_pos = this.gameObject.transform.position;
		Coll.SetChangeColor( true );
		SoundManager.Instance.PlaySound( FxSoundType.fx_Button );
	}

	/// <summary>
	/// Plants a crop paid for locally. It finds the coin price of the crop row whose required
	/// building is this tag; with several matches the last one wins. The price is compared with the
	/// user's coin string, and if it is not greater the coins are deducted and SetWorkBuilding
	/// starts growth for this slot. For example, 500 coins and a price of 120 leave 380. If no
	/// price is found nothing is planted, and the menu closes in every case.
	/// </summary>
	public void BtnMenuAdd(){
		string tag = this.gameObject.tag;
		string price = string.Empty;
		bool flag = true;
		print(tag);
		for( int i = 0; i < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; ++i )
		{
			if( tag == DataManager.Instance.db_Tbl_Base_Crop_Info[i].Crop_Req_Build_ID )
			{
				price = DataManager.Instance.db_Tbl_Base_Crop_Info[i].Crop_Buy_Coin.ToString();
			}
		}

		if( price != string.Empty )
		{
			if( long.Parse(price) > long.Parse(DataManager.Instance.User_Info.Coin))
			{
				flag = false;
				SceneManager.Instance().MessageBox("소지금이 부족하여, 작물을 재배할 수 없습니다.",
				                                   string.Empty,
				                                   this.gameObject);
			}
			if(flag)
			{
				long tempCoin = long.Parse(DataManager.Instance.User_Info.Coin);
				long tempPrice = long.Parse(price);
				
				tempCoin -= tempPrice;
				DataManager.Instance.User_Info.Coin = tempCoin.ToString();
				SetWorkBuilding( int.Parse(this.gameObject.name) );
			}
		}

		SetMenuCancel();
	}
	
	/// <summary>
	/// Closes the menu, then counts the user's buildings with this tag and asks the building
	/// controller for another one only while there are fewer than 6. For example, with 5 owned a
	/// new one is created; with 6, nothing happens.
	/// </summary>
	public void MB_Yes_BtnMenuAdd()
	{
		// Reset Ui and Mode
		UiPanelCreate.SetActive( false );
		UiPanelMove.SetActive( false );
		UiPanelMenu.SetActive( false );
		UiCanvas.SetActive( false );
		GameManager.Instance().GameMode = GameModeInfo.GAMING;
		GameManager.Instance().isCropFieldSelectMoved = null;
		GameManager.Instance()._ZoneCtrl.SetUnDrawGrid();
		
		int count = 0;
		for( int i = 0 ; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count ; i++ )
		{
			if( DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID == this.gameObject.tag )
			{
				count = count + 1;
			}
		}
		if( count < 6 )
		{
			GameManager.Instance()._BuildingCtrl.CreateBuildToTag(this.gameObject.tag);
		}
	}

	/// <summary>
	/// Asks for confirmation before removal. The "{0}" in the text is filled with the building's
	/// display name, taken from the last matching table row. The message box receives the handler
	/// name "OnMB_DeleteYes" and this object, which has the matching public method.
	/// </summary>
	public void BtnMenuDelete() {
		string name = string.Empty;
		for( int i = 0; i < DataManager.Instance.db_Tbl_Base_Build_Info.Length; ++i )
		{
			if( this.gameObject.tag == DataManager.Instance.db_Tbl_Base_Build_Info[i].Build_ID )
			{
				name = DataManager.Instance.db_Tbl_Base_Build_Info[i].GetLangName();
			}
		}
		
		string tempInputString = string.Empty;
		for( int i = 0; i < DataManager.Instance.db_Tbl_R_String_Info.Length; ++i )
		{
			if( "200000029" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID )
			{
				tempInputString = DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString();													// [C9d9a00]{0}의 재배를 중단하시겠습니까? ...
			}
		}
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat(tempInputString, name);
		
		SceneManager.Instance().MessageBox(sb.ToString(),
		                                   "OnMB_DeleteYes", 
		                                   string.Empty,
		                                   this.gameObject,
		                                   FxSoundType.Farm_fx_Farmcancel,
		                                   FxSoundType.fx_Button );
	}
	
	/// <summary>
	/// Sends the remove request for the slot number held in the object's name.
	/// </summary>
	public void OnMB_DeleteYes()
	{
		dt.RequestServer(new dt_Remove_Build(DataManager.Instance.user_idx, int.Parse(this.gameObject.name)), OnRemoveBuild);
	}
	
	/// <summary>
	/// Removal reply. For each entry without Error, it resets the mode and grid, removes the first
	/// inventory row for this slot, lowers the quest build count by one, shows a message and
	/// destroys this object. Entries with Error cause no action.
	/// </summary>
	public void OnRemoveBuild(Dictionary<string, object> jsonIn)
	{
		string stack = string.Empty;
		if(jsonIn.ContainsKey("Remove_Build"))
		{
			foreach(KeyValuePair<string, object> pair in jsonIn)
			{
				Dictionary<string, object> jsonInfo = (Dictionary<string, object>)pair.Value;
				
				if(jsonInfo.ContainsKey("Error") == false) 
				{
					//! 빌드 제거 패킷
					
					GameManager.Instance().GameMode = GameModeInfo.GAMING;
					GameManager.Instance().isCropFieldSelectMoved = null;
					GameManager.Instance()._ZoneCtrl.SetUnDrawGrid();
					
					//! 인벤토리에서도 삭제해야함
					for( int i = 0 ; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count ; i++ )
					{
						if( DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo == int.Parse(this.gameObject.name) )
						{
							QuestManager.Instance.SetBuildCount( DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID, -1 );

							DataManager.Instance.List_Tbl_User_Inven_Build_Info.RemoveAt(i);
							break;
						}
					}
										
					
					StringBuilder sb = new StringBuilder();
					for( int i = 0; i < DataManager.Instance.db_Tbl_R_String_Info.Length; ++i )
					{
						if( "200000425" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID )
						{
							for( int j = 0; j < DataManager.Instance.db_Tbl_Base_Build_Info.Length; ++j )
							{
								if( this.gameObject.tag == DataManager.Instance.db_Tbl_Base_Build_Info[j].Build_ID )
								{
									sb.AppendFormat(DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString(), DataManager.Instance.db_Tbl_Base_Build_Info[j].GetLangName());					// [C9d9a00]{0}[-]을(를) 삭제 하였습니다...
									break;
								}
							}
							break;
						}
					}
					
					SceneManager.Instance().ShowTextMessage( sb.ToString() );
					
					Destroy( this.gameObject );
					
				}
			}
		}
	}

	/// <summary>
	/// Confirms a move unless the placement overlaps something. The position is sent as "x:y:z"
	/// using invariant culture, so the decimal separator is always '.', for example "1.5:-2.25:0".
	/// When blocked, it shows localized string 200000412 instead.
	/// </summary>
	public void BtnMoveOkay() {
		if (!Coll.isCollider) {
			dt.RequestServer( new dt_Move_Build(DataManager.Instance.user_idx, int.Parse(this.gameObject.name),transform.position.x.ToString(CultureInfo.InvariantCulture)+":"+transform.position.y.ToString(CultureInfo.InvariantCulture)+":"+transform.position.z.ToString(CultureInfo.InvariantCulture)), OnMoveBuild );

		} else {
			string InputString = string.Empty;
			
			for( int i = 0 ; i < DataManager.Instance.db_Tbl_R_String_Info.Length ; i++ )
			{
				if( "200000412" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID )
				{
					InputString = DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString();
					break;
				}
			}
			SceneManager.Instance().ShowTextMessage( InputString );
		}
	}
	
	/// <summary>
	/// Move reply. On the first entry without Error, it closes the UI, copies Build_Sub_Pos_Map_ID
	/// from the reply into the row with the returned slot, and returns. Any other outcome, such as
	/// a missing key or only error entries, falls through to BtnMoveCancel, which snaps the field
	/// back.
	/// </summary>
	public void OnMoveBuild(Dictionary<string, object> jsonIn)
	{
		string stack = string.Empty;
		if(jsonIn.ContainsKey("Move_Build"))
		{
			foreach(KeyValuePair<string, object> pair in jsonIn)
			{
				Dictionary<string, object> jsonInfo = (Dictionary<string, object>)pair.Value;
				
				if(jsonInfo.ContainsKey("Error") == false) 
				{
					GameManager.Instance().GameMode = GameModeInfo.GAMING;
					GameManager.Instance().isCropFieldSelectMoved = null;
					
					//close the menu and set mode is gaming...
					UiCanvas.SetActive( false );
					UiPanelCreate.SetActive( false );
					UiPanelMove.SetActive( false );
					UiPanelMenu.SetActive( false );


					//! 인벤토리 수정
					for( int i = 0 ; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count ; i++ )
					{
						if( DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo == int.Parse( jsonInfo["SlotNo"].ToString()) )
						{
							DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_Sub_Pos_Map_ID = jsonInfo["Build_Sub_Pos_Map_ID"].ToString();
							break;
						}
					}

					GameManager.Instance()._ZoneCtrl.SetUnDrawGrid();
					
					SoundManager.Instance.PlaySound( FxSoundType.Farm_fx_MoveEnd );
					
					Coll.SetChangeColor( false );
					return;
				}
			}
			
		}
		
		BtnMoveCancel();
		
	}
	

	/// <summary>
	/// Puts the field back at org_pos, ends the move and closes all panels.
	/// </summary>
	public void BtnMoveCancel() {
		//Cancel, Move effect off
		//close the menu and set mode is gaming...
		//원래 위치로 돌아가게 함...
		this.gameObject.transform.position = org_pos;

		GameManager.Instance().GameMode = GameModeInfo.GAMING;
		GameManager.Instance().isCropFieldSelectMoved = null;

		UiCanvas.SetActive( false );
		UiPanelCreate.SetActive( false );
		UiPanelMove.SetActive( false );
		UiPanelMenu.SetActive( false );
		
		GameManager.Instance()._ZoneCtrl.SetUnDrawGrid();
		
		SoundManager.Instance.PlaySound( FxSoundType.fx_Button );
		Coll.SetChangeColor( false );


		// The highlight is turned off again 0.1 seconds later as well as right away.
		Invoke ("SetObjChangeColor_Flase", 0.1f);
	}

	public void SetObjChangeColor_Flase() {
		Coll.SetChangeColor( false );
	}
	
	// Create Build Action
	public void CreateBuildingMode() {
		UiCanvas.SetActive( true );
		UiPanelCreate.SetActive( true );
		UiPanelMove.SetActive( false );
		UiPanelMenu.SetActive( false );

		//Build Mode setting...
		GameManager.Instance().GameMode = GameModeInfo.BUILDING;
		GameManager.Instance().isCropFieldSelectMoved = this;

		//타일 활성
		GameManager.Instance()._ZoneCtrl.SetDrawActiveGrid();
		Coll.SetChangeColor( true );		//포커싱 중
	}
	
	/// <summary>
	/// Confirms placement unless the field overlaps something. It looks up the base building row by
	/// tag (last match wins) and counts how many the user already owns. A count below
	/// Build_Buy_Count gives Buy_Condition 1; otherwise it is 2. For example, with a limit of 3 and
	/// 3 owned, the value is 2. If the tag has no row, placement is cancelled and the object is
	/// destroyed.
	/// </summary>
	public void BtnCreateOkay() {
		if (!Coll.isCollider) {
			//BuildTag를 받음
			string tempBuildName = this.gameObject.tag;
			
			Tbl_Base_Build_Info tmpTbl_Base_Build_Info = null;
			
			for( int i = 0; i < DataManager.Instance.db_Tbl_Base_Build_Info.Length ; i++ )
			{
				if( tempBuildName == DataManager.Instance.db_Tbl_Base_Build_Info[i].Build_ID)
				{
					tmpTbl_Base_Build_Info = DataManager.Instance.db_Tbl_Base_Build_Info[i];
				}
			}
			
			if( tmpTbl_Base_Build_Info != null )
			{
				int NowCount = 0;
				
				for( int i = 0 ; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count ; i++ )
				{
					if( DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID == this.gameObject.tag )
					{
						NowCount += 1;
					}
				}
				
				int nBuy_Condition = 0;
				
				if( NowCount < tmpTbl_Base_Build_Info.Build_Buy_Count )
				{
					nBuy_Condition = 1;			//구입 및 퀘스트 체크 ( 구입 성공 후 퀘스트 발동 )..
				}
				else
				{
					nBuy_Condition = 2;			//구입 하지 않고 퀘스트 체크 ( 2번 구입 금지 돈도 삭감안됨 )...
				}
				
				//서버에 빌드 생성...
				
				dt_Build_Thing mPacket = new dt_Build_Thing();
				mPacket.User_ID = DataManager.Instance.user_idx;
				mPacket.Build_ID = tmpTbl_Base_Build_Info.Build_ID;
				// The main map ID is always 1; the sub map ID carries the "x:y:z" position in
				// invariant culture.
				mPacket.Build_Main_Pos_Map_ID = 1;
				mPacket.Build_Sub_Pos_Map_ID = this.transform.position.x.ToString(CultureInfo.InvariantCulture)+":"+this.transform.position.y.ToString(CultureInfo.InvariantCulture)+":"+this.gameObject.transform.position.z.ToString(CultureInfo.InvariantCulture);
				mPacket.Buy_Condition = nBuy_Condition;
				mPacket.Quest_Check = QuestManager.Instance.HaveMission(QuestManager.MissionType.Build, mPacket.Build_ID);
				
				dt.RequestServer(mPacket, OnBuildThing);
			}
			else
			{
				BtnCreateCancel();
			}
		} else {
			string InputString = string.Empty;
			
			for( int i = 0 ; i < DataManager.Instance.db_Tbl_R_String_Info.Length ; i++ )
			{
				if( "200000412" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID )
				{
					InputString = DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString();
					break;
				}
			}
			SceneManager.Instance().ShowTextMessage( InputString );
		}
	}


	
	/// <summary>
	/// Prefab for the next field in a placement chain; see SetPrefab and BuildComplete.
	/// </summary>
	private GameObject prefab;

	/// <summary>
	/// Build reply. The first entry without Error creates this field's record from the reply,
	/// renames the object to its slot number and adds the record to the inventory list. It then
	/// marks the field as under construction, updates quests and requests fresh coin and cash
	/// values before returning. If nothing succeeds, the last error message is shown and
	/// BtnCreateCancel destroys the object.
	/// </summary>
	public void OnBuildThing(Dictionary<string, object> jsonIn)
	{
		MonoBehaviour.print( JsonMapper.ToJson(jsonIn) );
		
		string stack = string.Empty;
		if(jsonIn.ContainsKey("Build_Thing"))
		{
			foreach(KeyValuePair<string, object> pair in jsonIn)
			{
				//! 개별 오브젝트 정보
				Dictionary<string, object> jsonInfo = (Dictionary<string, object>)pair.Value;
				
				if(jsonInfo.ContainsKey("Error") == false) 
				{
					info = new Tbl_User_Inven_Build_Info();
					
					info.Build_ID = this.gameObject.tag;
					info.SlotNo = int.Parse(jsonInfo["SlotNo"].ToString());
					// From here on the object's name holds the slot number, which other methods
					// parse back with int.Parse.
					this.gameObject.name = info.SlotNo.ToString();
					
					info.Build_Type = int.Parse(jsonInfo["Build_Type"].ToString());
					info.Build_Main_Pos_Map_ID = jsonInfo["Build_Main_Pos_Map_ID"].ToString();
					info.Build_Sub_Pos_Map_ID = jsonInfo["Build_Sub_Pos_Map_ID"].ToString();
					info.Build_State = int.Parse(jsonInfo["Build_State"].ToString());
					info.Build_Start_Date = jsonInfo["Build_Start_Date"].ToString();
					info.Build_End_Date = jsonInfo["Build_End_Date"].ToString();
					
					DataManager.Instance.List_Tbl_User_Inven_Build_Info.Add( info );
					
					
					//Reset Mode and off ui lisitem
					GameManager.Instance().GameMode = GameModeInfo.GAMING;
					GameManager.Instance().isCropFieldSelectMoved = null;

					Coll.SetChangeColor( false );

					CreateField.SetActive( true );
					UiPanelCreate.SetActive( false );
					UiPanelMove.SetActive( false );
					UiPanelMenu.SetActive( false );
					UiCanvas.SetActive( false );

					if(DataManager.Instance.isActivaeTutorial ==true)
					{
						ActiveTutorial.Instance.OnCreateWheatField();
					}
					SoundManager.Instance.PlaySound( FxSoundType.Farm_fx_Makefarm );

					QuestManager.Instance.PerformMission(QuestManager.MissionType.Build, info.Build_ID, 1);				//! 퀘스트 정보를 갱신한다 
					QuestManager.Instance.SetBuildCount( info.Build_ID, 1 );
					dt.RequestServer(new dt_GetUserMiniInfo(DataManager.Instance.user_idx, 1), OnGetUserMiniInfo);
					return;
				}
				else
				{
					Debug.Log("Error Code : " + jsonInfo["Error"].ToString());
					stack = DataManager.Instance.GetLangString( jsonInfo["Error"].ToString() );
					Debug.Log("Error Msg : " + stack );
				}
			}
		}
		else
		{
			MonoBehaviour.print( JsonMapper.ToJson(jsonIn) );
		}

		if( stack != string.Empty )
		{
			SceneManager.Instance().MessageBox(stack, string.Empty, null);
			SoundManager.Instance.PlaySound( FxSoundType.Farm_fx_Warningbox );
		}
		
		BtnCreateCancel();
	}

	/// <summary>
	/// Mini-info reply. It copies Coin and Cash when present, then runs BuildComplete once for each
	/// entry without Error.
	/// </summary>
	public void OnGetUserMiniInfo(Dictionary<string, object> jsonIn)
	{
		UnityEngine.MonoBehaviour.print(JsonMapper.ToJson(jsonIn));
		
		string stack = string.Empty;
		if(jsonIn.ContainsKey("GetUserMiniInfo"))
		{
			foreach(KeyValuePair<string, object> pair in jsonIn)
			{
				Dictionary<string, object> jsonInfo = (Dictionary<string, object>)pair.Value;
				
				if(jsonInfo.ContainsKey("Error") == false) 
				{
					if(jsonInfo.ContainsKey("Coin"))
					{
						DataManager.Instance.User_Info.Coin = jsonInfo["Coin"].ToString();
					}

					if(jsonInfo.ContainsKey("Cash"))
					{
						DataManager.Instance.User_Info.Cash = jsonInfo["Cash"].ToString();
					}
						
					BuildComplete();
				}
			}
		}
	}

	
	/// <summary>
	/// After a build, spawns the next field to place if the user may own more of this building. The
	/// count already includes the row just added. For example, with a limit of 3 and 2 owned, a new
	/// field is spawned at (0, -3.84, 0) under the same parent, given the same prefab and put into
	/// placement mode; with 3 owned, nothing is spawned.
	/// </summary>
	private void BuildComplete()
	{
		Tbl_Base_Build_Info build = null;
		for( int i = 0; i < DataManager.Instance.db_Tbl_Base_Build_Info.Length; ++i )
		{
			if( this.gameObject.tag == DataManager.Instance.db_Tbl_Base_Build_Info[i].Build_ID )
			{
				build = DataManager.Instance.db_Tbl_Base_Build_Info[i];
			}
		}
		
		int nowCount = 0;
		for( int i = 0 ; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count ; i++ )
		{
			if( DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID == this.gameObject.tag )
			{
				nowCount = nowCount + 1;
			}
		}
		
		//! 구입 가능 수량 체크하여 Add Create
		if( nowCount < build.Build_Buy_Count && prefab != null )
		{
			GameManager.Instance()._ZoneCtrl.SetDrawActiveGrid();
			
			GameObject obj = Instantiate(prefab) as GameObject;
			obj.name = this.gameObject.tag;
			obj.transform.parent = this.gameObject.transform.parent;
			obj.transform.position = new Vector3(0, -3.84f, 0);
			obj.GetComponent<CropActive>().prefab = this.prefab;
			obj.SendMessage("CreateBuildingMode");
		}
		
		// Cleared in both cases, so this object never spawns a second follower.
		prefab = null;
	}
	
	/// <summary>
	/// Called when construction finishes; it acts only if the slot matches this object's name. It
	/// hides the construction marker, notifies the tutorial if one is active, and shows the
	/// localized completion message with the building name.
	/// </summary>
	public void CompletionBuild(int slotno)
	{
		if(slotno == int.Parse(this.gameObject.name))
		{
			CreateField.SetActive(false);
			
			if(DataManager.Instance.isActivaeTutorial==true)
			{
				ActiveTutorial.Instance.OnCompleteBuildWheat();
			}
			
			//오픈된 건물은 알림 뛰어주기..
			
			StringBuilder sb = new StringBuilder();
			
			for( int i = 0; i < DataManager.Instance.db_Tbl_R_String_Info.Length; ++i )
			{
				if( "200000424" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID )
				{
					for( int j = 0; j < DataManager.Instance.db_Tbl_Base_Build_Info.Length; ++j )
					{
						if( this.gameObject.tag == DataManager.Instance.db_Tbl_Base_Build_Info[j].Build_ID )
						{
							sb.AppendFormat(DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString(), DataManager.Instance.db_Tbl_Base_Build_Info[j].GetLangName());					// [C9d9a00]{0}[-]을(를) 구입하였습니다...
							break;
						}
					}
					break;
				}
			}
			
			SceneManager.Instance().ShowTextMessage( sb.ToString() );
		}
	}

	/// <summary>
	/// Abandons placement: it returns to GAMING mode, releases the lock, hides the grid and
	/// destroys this object.
	/// </summary>
	public void BtnCreateCancel() {
		//Reset Mode and Destory Object
		GameManager.Instance().GameMode = GameModeInfo.GAMING;
		GameManager.Instance().isCropFieldSelectMoved = null;

		GameManager.Instance()._ZoneCtrl.SetUnDrawGrid();
		
		Destroy( this.gameObject );
	}
	
	/// <summary>
	/// Loads the record from JSON with LitJson, names the object after its slot, hides all panels
	/// and shows the construction marker. None of the SetMode methods changes the crop stage
	/// objects.
	/// </summary>
	public void SetModeBuilding( string json)
	{
		info = JsonMapper.ToObject<Tbl_User_Inven_Build_Info>( json );
		this.gameObject.name = info.SlotNo.ToString();
		
		//Change Ui Palen...
		UiPanelCreate.SetActive( false );
		UiPanelMove.SetActive( false );
		UiPanelMenu.SetActive( false );
		UiCanvas.SetActive( false );
		CreateField.SetActive( true );
	}
	
	/// <summary>
	/// Loads the record and slot name the same way as SetModeBuilding but leaves the construction
	/// marker unchanged.
	/// </summary>
	public void SetModeDefault( string json )
	{
		info = JsonMapper.ToObject<Tbl_User_Inven_Build_Info>( json );
		this.gameObject.name = info.SlotNo.ToString();
		
		//Change Ui Palen...
		UiPanelCreate.SetActive( false );
		UiPanelMove.SetActive( false );
		UiPanelMenu.SetActive( false );
		UiCanvas.SetActive( false );
	}
	
	// 생산중으로 초기화...
	public void SetModeWorking( string json) {
		
		info = JsonMapper.ToObject<Tbl_User_Inven_Build_Info>( json );
		
		this.gameObject.name = info.SlotNo.ToString();
		
		//Change Ui Palen...
		UiPanelCreate.SetActive( false );
		UiPanelMove.SetActive( false );
		UiPanelMenu.SetActive( false );
		UiCanvas.SetActive( false );
		
	}
	
	/// <summary>
	/// Starts growth for this field if the slot matches. It picks one crop row for this building
	/// and stores start, mid and end times in the record.
	/// </summary>
	public void SetWorkBuilding( int slotno )
	{
		//! 각 정보에 맞는 테이블을 갱신 해 준다
		if(info.SlotNo == slotno)
		{
			bool useLight = false;
			bool useFarm = false;
			// Checks for two buffs; each one can swap a specific crop row for an alternative row
			// in the selection below.
			for( int i = 0; i < DataManager.Instance.User_Info.BuffInfos.Count; ++i )
			{
				if( "100005400" == DataManager.Instance.User_Info.BuffInfos[i].id)
				{
					useLight = true;
				}
				
				if( "100005401" == DataManager.Instance.User_Info.BuffInfos[i].id )
				{
					useFarm = true;
				}
			}
			
			List<int> idx = new List<int>();
			for( int i = 0; i < DataManager.Instance.db_Tbl_Base_Crop_Info.Length ; ++i)
			{
				if(info.Build_ID == DataManager.Instance.db_Tbl_Base_Crop_Info[i].Crop_Req_Build_ID)
				{
					idx.Add(i);
				}
			}
			
			int tempIndex = 0;
			// Only the first matching row decides. If it is one of the two special crop IDs and
			// the related buff is held, the alternative row with the paired ID is chosen instead;
			// otherwise the first row is used.
			for( int i = 0; i < idx.Count; ++i )
			{
				int tmp = idx[i];
				if( DataManager.Instance.db_Tbl_Base_Crop_Info[tmp].Crop_ID == "100003008" )
				{
					if(useLight)
					{
						for( int j = 0; j < idx.Count; ++j )
						{
							int tmp2 = idx[j];
							if( DataManager.Instance.db_Tbl_Base_Crop_Info[tmp2].Crop_ID == "100003101" )
							{
								tempIndex = tmp2;
								break;
							}
						}
					}
					else
					{
						tempIndex = tmp;
					}
					break;
				}
				else if( DataManager.Instance.db_Tbl_Base_Crop_Info[tmp].Crop_ID == "100003002" )
				{
					if(useFarm)
					{
						for( int j = 0; j < idx.Count; ++j )
						{
							int tmp2 = idx[j];
							if( DataManager.Instance.db_Tbl_Base_Crop_Info[tmp2].Crop_ID == "100003102" )
							{
								tempIndex = tmp2;
								break;
							}
						}
					}
					else
					{
						tempIndex = tmp;
					}
					break;
				}
				else
				{
					tempIndex = tmp;
					break;
				}
			}
			
			if(idx.Count >0 )
			{
				idx.Clear();
			}
			
			info.Build_Produce_State = 1;
			
			DateTime mServer = ServerInfo.GetNow();
			// End time is now plus Crop_Req_Time seconds, and the middle time is 33.4% of that.
			// For example, 600 seconds puts the middle at 200.4 seconds. All three times are
			// written as yyyyMMddHHmmss strings.
			DateTime mEnd = mServer.AddSeconds(long.Parse(DataManager.Instance.db_Tbl_Base_Crop_Info[tempIndex].Crop_Req_Time));
			DateTime mMid = mServer.AddSeconds(long.Parse(DataManager.Instance.db_Tbl_Base_Crop_Info[tempIndex].Crop_Req_Time) * 0.334f);       //33.4%
			
			info.Build_Start_Date = mServer.ToString("yyyyMMddHHmmss");
			info.Build_End_Date = mEnd.ToString("yyyyMMddHHmmss");
			info.Build_Mid_Date = mMid.ToString("yyyyMMddHHmmss");
			
			// Shows the first growth stage and plays the spray with the value 2.
			Crops[0].SetActive(true);
			Crops[1].SetActive(false);
			Crops[2].SetActive(false);
			AniPlay(2);
			
			for( int i = 0 ; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count ; i++ )
			{
				if(info.SlotNo == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo)
				{
					// Copies the updated record back into the first inventory row with the same
					// slot.
					DataManager.Instance.List_Tbl_User_Inven_Build_Info[i] = info;
					break;
				}
			}
			

		}
	}
	
	public void CompletionWorkToInit(string buf)
	{
		
	}
	
	/// <summary>
	/// Shows the ripe stage and the harvest effect when the slot matches; it does nothing if no
	/// record is loaded yet.
	/// </summary>
	public void CompletionWork( int slotno  )
	{
		//Update data and ui state
		if(info == null) return;
		
		if( info.SlotNo == slotno )
		{
			Crops[0].SetActive(false);
			Crops[1].SetActive(false);
			Crops[2].SetActive(true);
			CropedEffect.SetActive(true);
		}
	}

	/// <summary>
	/// The WorkCrop methods set the visible stage for a matching slot: 0 hides all stages, 1 to 3
	/// show Crops[0] to Crops[2], and 4 shows Crops[2] plus the harvest effect.
	/// </summary>
	public void WorkCrop0(int slotno)
	{
		if(info == null) return;
		if(info.SlotNo == slotno)
		{
			Crops[0].SetActive(false);
			Crops[1].SetActive(false);
			Crops[2].SetActive(false);
		}
	}
	public void WorkCrop1(int slotno)
	{
		if(info == null) return;
		if(info.SlotNo == slotno)
		{
			Crops[0].SetActive(true);
			Crops[1].SetActive(false);
			Crops[2].SetActive(false);
		}
	}
	public void WorkCrop2(int slotno)
	{
		if(info == null) return;
		if(info.SlotNo == slotno)
		{
			Crops[0].SetActive(false);
			Crops[1].SetActive(true);
			Crops[2].SetActive(false);
		}
	}
	public void WorkCrop3(int slotno)
	{
		if(info == null) return;
		
		if(info.SlotNo == slotno)
		{
			Crops[0].SetActive(false);
			Crops[1].SetActive(false);
			Crops[2].SetActive(true);
		}
	}

	public void WorkCrop4(int slotno)
	{
		if(info == null) return;
		
		if(info.SlotNo == slotno)
		{
			Crops[0].SetActive(false);
			Crops[1].SetActive(false);
			Crops[2].SetActive(true);
			
			// The tutorial hook runs only when the harvest effect is newly turned on, so repeated
			// calls with stage 4 do not notify it again.
			if(CropedEffect.activeSelf == false)
			{
				CropedEffect.SetActive(true);
				if(DataManager.Instance.isActivaeTutorial == true)
				{
					ActiveTutorial.Instance.OnCompleteGrowth(gameObject);
				}
			}
		}
	}
	
	/// <summary>
	/// Spawns a hand effect from Resources as a child at local (0, 0.5, 0). A RenderSorting of type
	/// Game_Object with Uper 300 is added to the root and to direct children that have a Renderer;
	/// deeper descendants are left unchanged.
	/// </summary>
	public void SetAniEffect_m()
	{
		UnityEngine.GameObject mObj = Resources.Load<GameObject>("Effect/EF_mini_P_hand/EF_mini_P_hand001");
		if(mObj != null)
		{
			UnityEngine.GameObject sObj = UnityEngine.Object.Instantiate(mObj)as GameObject;
			sObj.transform.parent = this.gameObject.transform;
			sObj.transform.localPosition = new UnityEngine.Vector3(0,0.5f,0);
			if( sObj.GetComponent<Renderer>() != null )
			{
				RenderSorting set = sObj.AddComponent<RenderSorting>();			//! 씬마다 SortingOrder 스크립트 셋팅이 틀림....----
				set._SortType = RenderType.Game_Object;
				set.Uper = 300;
			}
			for( int i = 0 ; i < sObj.transform.childCount ; i++ )
			{
				if( sObj.transform.GetChild(i).transform.gameObject.GetComponent<Renderer>() != null )
				{
					RenderSorting set = sObj.transform.GetChild(i).transform.gameObject.AddComponent<RenderSorting>();			//! 씬마다 SortingOrder 스크립트 셋팅이 틀림....----
					set._SortType = RenderType.Game_Object;
					set.Uper = 300;
				}
			}
		}
	}
	/// <summary>
	/// Same as SetAniEffect_m, using the second hand effect prefab.
	/// </summary>
	public void SetAniEffect_w()
	{
		UnityEngine.GameObject mObj = Resources.Load<GameObject>("Effect/EF_mini_P_hand/EF_mini_P_hand002");
		if(mObj != null)
		{
			UnityEngine.GameObject sObj = UnityEngine.Object.Instantiate(mObj)as GameObject;
			sObj.transform.SetParent(this.gameObject.transform);
			sObj.transform.localPosition = new UnityEngine.Vector3(0,0.5f,0);
			if( sObj.GetComponent<Renderer>() != null )
			{
				RenderSorting set = sObj.AddComponent<RenderSorting>();			//! 씬마다 SortingOrder 스크립트 셋팅이 틀림....----
				set._SortType = RenderType.Game_Object;
				set.Uper = 300;
			}
			for( int i = 0 ; i < sObj.transform.childCount ; i++ )
			{
				if( sObj.transform.GetChild(i).transform.gameObject.GetComponent<Renderer>() != null )
				{
					RenderSorting set = sObj.transform.GetChild(i).transform.gameObject.AddComponent<RenderSorting>();			//! 씬마다 SortingOrder 스크립트 셋팅이 틀림....----
					set._SortType = RenderType.Game_Object;
					set.Uper = 300;
				}
			}
		}
	}
	
	/// <summary>
	/// For a matching slot, removes the inventory row whose slot equals this object's name and
	/// destroys the object; it does nothing while no record is loaded.
	/// </summary>
	public void ErrorDeleteObj( int nSlotNo )
	{
		if(info == null) return;
		
		if( nSlotNo == info.SlotNo )
		{
			for( int i = 0 ; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count ; i++)
			{
				if( DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo == int.Parse( this.gameObject.name ) )
				{
					DataManager.Instance.List_Tbl_User_Inven_Build_Info.RemoveAt(i);
					break;
				}
			}
			
			Destroy(this.gameObject);
		}
	}


	/// <summary>
	/// Opens the crop info screen like a tap, but without the input checks, and removes the child
	/// arrow named "Canvas_Arrow(Clone)".
	/// </summary>
	public void SelectObjectFieldTutorial()
	{
		GameManager.Instance().SetCropInfo( info.Build_ID, info.SlotNo, info.Build_Produce_State);
		SceneManager.Instance().DrawGUI( SceneUI.Town_CropBuild_Info );
		SoundManager.Instance.PlaySound( FxSoundType.Farm_fx_Farmselec );
		
		
		//튜토리얼 화살표 제거함
		GameObject _tmpArrow =  transform.FindChild("Canvas_Arrow(Clone)").gameObject;
		UnityEngine.Object.DestroyObject(_tmpArrow);
	}

	/// <summary>
	/// Harvests like SelectObject, choosing the crop ID the same way and only when the crop is
	/// ripe, without the input checks. It then removes the arrow child.
	/// </summary>
	public void SelectObjectCropTutorial()
	{
		if( CropedEffect.activeSelf == true ) {
			string id = string.Empty;
			
			if(this.gameObject.tag=="100002009")
			{
				id="100003008";
				for(int i=0;i<DataManager.Instance.User_Info.BuffInfos.Count;i++)
				{
					if("100005400" == DataManager.Instance.User_Info.BuffInfos[i].id )
					{
						id="100003101";
						break;
					}
				}
			}
			else if(this.gameObject.tag=="100002003")
			{
				id="100003002";
				for(int i=0;i<DataManager.Instance.User_Info.BuffInfos.Count;i++)
				{
					if("100005401" == DataManager.Instance.User_Info.BuffInfos[i].id )
					{
						id="100003102";
						break;
					}
				}
			}
			else
			{
				for( int i = 0; i < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; ++i ) {
					if( info.Build_ID == DataManager.Instance.db_Tbl_Base_Crop_Info[i].Crop_Req_Build_ID ) {
						id = DataManager.Instance.db_Tbl_Base_Crop_Info[i].Crop_ID;	
						break;
					}
				}
			}

			dt.RequestServer(new dt_Harvest_Crops(DataManager.Instance.user_idx, id, info.SlotNo), OnHarvestCrops);

			
			//튜토리얼 화살표 제거함
			GameObject _tmpArrow =  transform.FindChild("Canvas_Arrow(Clone)").gameObject;
			UnityEngine.Object.DestroyObject(_tmpArrow);
			
		}
	}


	/// <summary>
	/// Applies a harvest made elsewhere. The text is split on ':' and needs at least five parts:
	/// part 3 must match this object's name (slot) and part 4 its tag. Part 0 is a sequence number
	/// and part 1 is the crop ID used for the flying icon.
	/// </summary>
	public void HarvestAct(string buff)
	{
		string[] array = buff.Split(':');

		if( array.Length > 4 && array[3] == this.gameObject.name && array[4] == this.gameObject.tag )
		{
			// A record with Seq 0 adopts the first sequence it sees; after that, only messages
			// with the same sequence apply. For example, "5:A:B:7:T" on an object named "7" and
			// tagged "T" sets Seq to 5 and flies icon A, and a later message with sequence 6 is
			// ignored.
			if( info.Seq == 0 || array[0] == info.Seq.ToString() )
			{
				if( info.Seq == 0 )
				{
					info.Seq = int.Parse(array[0]);
				}
				
				// Return Item
				GameObject tmpObj = Resources.Load("Effect/IconFly")as GameObject;
				GameObject m_Obj = (GameObject)Instantiate(tmpObj);
				m_Obj.name = "EF_Fly";
				m_Obj.transform.SetParent(this.gameObject.transform);
				m_Obj.transform.localPosition = new Vector3(0, 0, 0);	
				IconFlyEffect m_Script = m_Obj.GetComponent<IconFlyEffect>();
				m_Script.InitData( array[1], null );
				m_Script.Move();
				
				Crops[0].SetActive(false);
				Crops[1].SetActive(false);
				Crops[2].SetActive(false);
				CropedEffect.SetActive(false);
				
				// Clears the production fields and writes the record back to each row with this
				// slot, as OnHarvestCrops does. No inventory count or text message is updated
				// here.
				for( int i = 0 ; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count ; i++ )
				{
					if( info.SlotNo == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo)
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
		}
	}
}
