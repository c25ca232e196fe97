/*
 * Handles taps on town buildings. Depending on ShopType, SelectObject opens the item store, the
 * deco store or the castle inventory, and the castle also reports the UseHome mission. A castle
 * also swaps among three sprites by player level every frame. SelectDown starts a hold timer, and
 * LongButtonError then shows a toast every three seconds until releasing the mouse clears
 * isSelectDown.
 */
using UnityEngine;

public class BuildShop : MonoBehaviour {

	public CreateObjectType ShopType;
	[HideInInspector]
	public int UnitIndex = -1;

	bool isSelectDown = false;

	//Castle
	public GameObject lev0Spr;
	public GameObject lev5Spr;
	public GameObject lev10Spr;


	// Use this for initialization
	void Start () {
	
	}

	public void TestBtnClick()
	{
		print ("!");
	}

	// Update is called once per frame
	void Update () {
		
		if(ShopType == CreateObjectType.Castle)
		{
			// Levels 0–14 show lev0Spr, 15–29 show lev5Spr, and 30 or more show lev10Spr. For
			// example, level 20 shows lev5Spr.
			if(DataManager.Instance.User_Info.Level >= 0 && DataManager.Instance.User_Info.Level < 15)
			{
				// SetActive is called only when the visible set differs from the target.
				if(lev0Spr.activeSelf == false || lev5Spr.activeSelf == true || lev10Spr.activeSelf == true)
				{
					lev0Spr.SetActive(true);
					lev5Spr.SetActive(false);
					lev10Spr.SetActive(false);
				}
			}

			else if(DataManager.Instance.User_Info.Level >= 15 && DataManager.Instance.User_Info.Level < 30)
			{
				if(lev0Spr.activeSelf == true || lev5Spr.activeSelf == false || lev10Spr.activeSelf == true)
				{
					lev0Spr.SetActive(false);
					lev5Spr.SetActive(true);
					lev10Spr.SetActive(false);
				}
			}

			else if(DataManager.Instance.User_Info.Level >= 30)
			{
				if(lev0Spr.activeSelf == true || lev5Spr.activeSelf == true || lev10Spr.activeSelf == false)
				{
					lev0Spr.SetActive(false);
					lev5Spr.SetActive(false);
					lev10Spr.SetActive(true);
				}
			}
		}

		// Releasing the left button ends the hold, so a pending LongButtonError neither shows a
		// toast nor reschedules.
		if(isSelectDown)
		{
			if(Input.GetMouseButtonUp(0))
			{
				isSelectDown = false;
			}
		}
	}

	public void SelectObject()
	{
		if(DataManager.Instance.isFriendTown) return;
		// Taps are ignored while the level-up panel is shown, outside the default town UI, or
		// while any object, crop field or decoration is being moved.
		if(SceneManager.Instance().isLevelUpPanel()) return;
		if(SceneManager.Instance().GetNowGUI() != SceneUI.Town_Default) return;

		if(GameManager.Instance().isObjectSelectMoved != null)	return;
		if(GameManager.Instance().isCropFieldSelectMoved != null) return;
		if(GameManager.Instance().isDecoObjectSelectMoved != null) return;
		
		if(ShopType == CreateObjectType.ShopItem)
		{
			SceneManager.Instance().DrawGUI(SceneUI.Town_Store_Item);
		}
		
		else if(ShopType == CreateObjectType.ShopDeco)
		{
			SceneManager.Instance().DrawGUI(SceneUI.Town_Store_Deco);			
		}

		else if(ShopType == CreateObjectType.Castle)
		{
			SceneManager.Instance().DrawGUI(SceneUI.Town_Castle_Inven);	
			
			QuestManager.Instance.PerformMission(QuestManager.MissionType.UseHome);

		}
	}

	public void SelectDown()
	{
		if(DataManager.Instance.isFriendTown) return;
		if(SceneManager.Instance().isLevelUpPanel()) return;

		// The guard keeps repeated presses from stacking extra timers.
		if(isSelectDown == false)
		{
			isSelectDown = true;
			Invoke ("LongButtonError", 1.0f);
		}
	}

	public void LongButtonError()
	{
		if(isSelectDown == true)
		{
			string strToast = string.Empty;

			// Linear search of the string table. If no ID matches, the toast text stays empty.
			for(int ii = 0;ii < DataManager.Instance.db_Tbl_R_String_Info.Length;ii++)
			{			
				if("200000418" == DataManager.Instance.db_Tbl_R_String_Info[ii].String_ID)
				{	
					strToast = DataManager.Instance.db_Tbl_R_String_Info[ii].GetLangString();
					break;
				}
			}
			SimpleSystemUI.ShowToastNotification(strToast,DataManager.Instance.nToastType);
			// Keeps repeating while the hold continues.
			Invoke("LongButtonError", 3.0f);
		}
	}

	public void OnTutorialArrowDestroy()
	{	
		if(DataManager.Instance.isActivaeTutorial)
		{
			GameObject gFarmingSystemPopup = base.transform.FindChild("Canvas_Arrow(Clone)").gameObject;
			DestroyObject(gFarmingSystemPopup);	
		}
	}
}
