/*
 * Drives a building picker. SetVal steps nIndex through the build array on swipes, and
 * SetBuildInfo fills the right label with the selected building's name, build time and prices. It
 * chooses between a gold price, a cash price or no price from how many of that building the user
 * already owns, and fills the left labels with the IP entries that need that building. AddBuilding
 * asks for confirmation through SceneManager's message box, whose OnMB_Yes callback switches the
 * view and calls CreateObject to spawn the selected prefab in building mode. Init must run first
 * so each uiBuild learns its index.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System.Collections.Generic;
using System;

/// <summary>
/// Right-label widgets for building a new copy: the button, its caption, the build time, and one
/// price row each for gold and cash, at most one of which SetBuildInfo shows.
/// </summary>
[System.Serializable]
public class engineer_New_Build
{
	public		Button	btnNewBuild;
	public		Text	btnTextNewBuild;
	public		Text	TextCreatedTime;
	public		GameObject	OnGold;
	public		Text	TextCreatedBuyGold;
	public		GameObject	OnCash;
	public		Text	TextCreatedBuyCash;
}

[System.Serializable]
public class engineer_LabelRight_Info
{
	public		engineer_New_Build	newBuild;
	public		Image	ImgBuildInfo;
	public		Text	TextBuildInfo;
}

/// <summary>
/// One left-label slot for an IP entry; SetBuildInfo hides both its image and name tag when no IP
/// fills it.
/// </summary>
[System.Serializable]
public class engineer_LabelLeft_Info
{
	public		GameObject	isImageObj;
	public		Image		img;
	public		GameObject	isNameTag;
	public		Text		nameInfo;
}

[System.Serializable]
public class engineer_MessageBox_Info
{
	public		GameObject UIPanel;
	public		Text	Title;
	public		Text    buyGold;
}

public class engineer_SelectItem_Info
{
	public string Build_ID;
	public string Build_Name;
	public int Build_Buy_Coin;
}

public class ui_Pros_Engineer : MonoBehaviour
{
	public Transform PrefabParent;
	public engineer_Build[] build;

	public engineer_LabelRight_Info LabelRight;
	public engineer_LabelLeft_Info[] LabelLeft;
	public farmer_MessageBox_Info MsgBox;

	/// <summary>
	/// Set for half a second after each swipe, so SetVal ignores further calls during that time.
	/// </summary>
	bool isDrag;
	private int nIndex;

	private string SelectBuildID =  string.Empty;

	private engineer_SelectItem_Info _select = new engineer_SelectItem_Info();

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Gives every uiBuild its position in the array, then shows entry 0 and hides the message
	/// panel.
	/// </summary>
	public void Init()
	{
		nIndex = 0;
		for(int i = 0; i < build.Length ; i++)
		{
			build[i].uiBuild.SendMessage("SetIndex", i);
		}
		SetBuildInfo(nIndex);
		MsgBox.UIPanel.SetActive( false );
	}

	void DragFlagInit()
	{
		isDrag = false;
	}

	/// <summary>
	/// val.y is truncated to an int: 0 steps forward and 1 steps back, each clamped to the array's
	/// ends. For example, at index 2 of 5 entries y = 0 gives 3, but at index 4 it stays 4. The
	/// half-second lock starts even when the index does not move.
	/// </summary>
	public void SetVal(Vector2 val)
	{
		if(isDrag == false)
		{
			int nOldIndex = nIndex;
			int n = (int)val.y;
			if (n == 0)
			{
				if (nIndex < build.Length - 1)
					nIndex ++;
			}
			else if (n == 1)
			{
				if (nIndex > 0)
					nIndex --;
			}
			isDrag = true;
			Invoke("DragFlagInit", 0.5f);
			
			// Labels and each uiBuild's SetTransIndex are refreshed only when the index really
			// changed.
			if(nOldIndex != nIndex)
			{
				SetBuildInfo(nIndex);
				
				for(int i = 0; i < build.Length ; i++)
				{
					build[i].uiBuild.SendMessage("SetTransIndex", nIndex);
				}
			}
		}
	}

	void SetBuildInfo(int idx)
	{
		// Build_ID is compared as a string with the base row's id converted by ToString; only the
		// first matching row is used.
		for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Build_Info.Length; i ++)
		{
			
			if( build[idx].Build_ID == DataManager.Instance.db_Tbl_Base_Build_Info[i].Build_ID.ToString() )
			{
				Tbl_Base_Build_Info data = DataManager.Instance.db_Tbl_Base_Build_Info[i];
				//건물 정보
				LabelRight.ImgBuildInfo.sprite = build[idx].imgBuild.sprite;
				LabelRight.TextBuildInfo.text = data.GetLangName();
				
				
				//새건물 생성 정보
				LabelRight.newBuild.TextCreatedTime.text = SceneManager.Instance().GetTimeString(int.Parse(data.Build_Req_Time));
				LabelRight.newBuild.TextCreatedBuyGold.text = SceneManager.Instance().GetCommaString(data.Build_Buy_Coin.ToString());
				LabelRight.newBuild.TextCreatedBuyCash.text = SceneManager.Instance().GetCommaString(data.Build_Buy_Cash.ToString());
				
				// Counts how many of this building the user owns; AddBuilding repeats the same
				// count to pick its prompt.
				int nCount = 0;
				for(int t = 0;t<DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count;t++)
				{
					if( DataManager.Instance.List_Tbl_User_Inven_Build_Info[t].Build_ID == build[idx].Build_ID )
					{
						nCount++;
					}
				}
				// 0–2 owned uses the gold price, 3–5 the cash price, 6 or more hides both and
				// disables the button. For example, owning 4 shows the cash row, enabled only if
				// Cash ≥ Build_Buy_Cash. Balances and prices are strings parsed as long, and red
				// text marks too little money.
				if( nCount < 6 )
				{
					if( nCount < 3 )
					{
						LabelRight.newBuild.OnGold.SetActive(true);
						LabelRight.newBuild.OnCash.SetActive(false);
						
						if(long.Parse( DataManager.Instance.User_Info.Coin ) >= long.Parse(data.Build_Buy_Coin))
						{
							LabelRight.newBuild.btnNewBuild.interactable = true;
							LabelRight.newBuild.TextCreatedBuyGold.color = Color.white;
						}
						else
						{
							LabelRight.newBuild.btnNewBuild.interactable = false;
							LabelRight.newBuild.TextCreatedBuyGold.color = Color.red;
						}
					}
					else
					{
						LabelRight.newBuild.OnGold.SetActive(false);
						LabelRight.newBuild.OnCash.SetActive(true);
						
						if(long.Parse( DataManager.Instance.User_Info.Cash ) >= long.Parse(data.Build_Buy_Cash))
						{
							LabelRight.newBuild.btnNewBuild.interactable = true;
							LabelRight.newBuild.TextCreatedBuyCash.color = Color.white;
						}
						else
						{
							LabelRight.newBuild.btnNewBuild.interactable = false;
							LabelRight.newBuild.TextCreatedBuyCash.color = Color.red;
						}
					}
				}
				else
				{
					LabelRight.newBuild.OnGold.SetActive(false);
					LabelRight.newBuild.OnCash.SetActive(false);
					LabelRight.newBuild.btnNewBuild.interactable = false;
				}

				// Runs after the price check and can only disable the button further. When the
				// level is met, interactable keeps what the price branch set and only the caption
				// and colours change.
				if( DataManager.Instance.User_Info.Level >= data.Build_Apper_Level )
				{
					LabelRight.newBuild.btnTextNewBuild.text = "생성 가능";
					LabelRight.newBuild.btnNewBuild.colors = new ColorBlock()
					{
						normalColor = new Color(Color.blue.r,Color.blue.g,Color.blue.b,0.5f),
						highlightedColor = new Color(Color.blue.r,Color.blue.g,Color.blue.b,0.5f),
						pressedColor = new Color(Color.white.r,Color.white.g,Color.white.b,0.5f),
						disabledColor = new Color(Color.black.r,Color.black.g,Color.black.b,0.5f),
						colorMultiplier =1.0f,fadeDuration = 0.1f
					};
				}
				else
				{
					LabelRight.newBuild.btnTextNewBuild.text = "생성 불가능";
					LabelRight.newBuild.btnNewBuild.colors = new ColorBlock()
					{
						normalColor = new Color(Color.red.r,Color.red.g,Color.red.b,0.5f),
						highlightedColor = new Color(Color.red.r,Color.red.g,Color.red.b,0.5f),
						pressedColor = new Color(Color.red.r,Color.red.g,Color.red.b,0.5f),
						disabledColor = new Color(Color.red.r,Color.red.g,Color.red.b,0.5f),
						colorMultiplier =1.0f,fadeDuration = 0.1f
					};
					LabelRight.newBuild.btnNewBuild.interactable = false;
				}
				
				break;
			}
		}

		//건물에 장착 할 수 있는 IP리스트 정보
		List<string> listIP	= new List<string>();
		// Collects, in table order, the ids of IP entries whose required building is the selected
		// one.
		for(int i = 0;i<DataManager.Instance.db_Tbl_Base_IP_Info.Length;i++)
		{
			if( build[idx].Build_ID == DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Req_Build_ID )
			{
				listIP.Add(DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_ID);
			}
		}
		// Left slot i shows the i-th collected IP and later slots are hidden. IPs beyond the
		// number of slots are not shown.
		for(int i = 0; i < LabelLeft.Length ; i++)
		{
			if( listIP.Count - 1 >= i )
			{
				for(int j = 0 ; j < DataManager.Instance.db_Tbl_Base_IP_Info.Length ; j++)
				{
					if( listIP[i] == DataManager.Instance.db_Tbl_Base_IP_Info[j].IP_ID)
					{
						LabelLeft[i].isImageObj.SetActive(true);
						LabelLeft[i].isNameTag.SetActive(true);
						LabelLeft[i].nameInfo.text = DataManager.Instance.db_Tbl_Base_IP_Info[j].GetLangName();
						LabelLeft[i].img.sprite = DataManager.Instance.GetImageSprite( listIP[i] );
						// When no sprite is found the image object is hidden, but the name tag
						// stays.
						if( LabelLeft[i].img.sprite == null )
						{
							LabelLeft[i].isImageObj.SetActive(false);
						}
					}
				}
			}
			else
			{
				LabelLeft[i].isImageObj.SetActive(false);
				LabelLeft[i].isNameTag.SetActive(false);
			}
		}
	}
	
	public void AddBuilding(string build_id)
	{
		// Counts against build[nIndex], and the prompt reuses the label texts SetBuildInfo wrote,
		// so both follow the current selection.
		int nCount = 0;
		for(int t = 0;t<DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count;t++)
		{
			if( DataManager.Instance.List_Tbl_User_Inven_Build_Info[t].Build_ID == build[nIndex].Build_ID )
			{
				nCount++;
			}
		}
		if( nCount < 6 )
		{
			if( nCount < 3 )
			{
				SceneManager.Instance().MessageBox("[ " + LabelRight.TextBuildInfo.text + " ] 을"+"\n"+ "생성 하시겠습시까?" +"\n" + LabelRight.newBuild.TextCreatedBuyGold.text + "골드",
				                                   "OnMB_Yes", string.Empty, this.gameObject);
			}
			else
			{
				SceneManager.Instance().MessageBox("[ " + LabelRight.TextBuildInfo.text + " ] 을"+"\n"+ "생성 하시겠습시까?"
				                                   +"\n" + "버섯 " + LabelRight.newBuild.TextCreatedBuyCash.text + "개가 소요됩니다.","OnMB_Yes", string.Empty, this.gameObject);
			}
		}
		else
		{
			// At the limit the message gets no callback, so nothing is built.
			SceneManager.Instance().MessageBox( "동일한 건물은 6개까지만 생성 할 수 있습니다.", string.Empty, string.Empty, this.gameObject);
		}
	}

	/// <summary>
	/// Callback named in AddBuilding's prompt. It hides the panel, moves the default GUI to the
	/// same point where CreateObject places the new prefab, turns on the grid, then creates the
	/// object.
	/// </summary>
	public void OnMB_Yes()
	{
		MsgBox.UIPanel.SetActive( false );
		Vector3 tmp = Vector3.zero;
		SceneManager.Instance().DrawDefaultGUI( new Vector3(0,-3.84f,0 ));
		GameManager.Instance()._ZoneCtrl.SetDrawActiveGrid();
		
		CreateObject();
	}
	
	public void OnMB_No()
	{
		MsgBox.UIPanel.SetActive( false );
	}

	/// <summary>
	/// Instantiates only the entry at nIndex, if it has a prefab. The copy is named by its
	/// Build_ID, parented under PrefabParent, placed at the spawn point and switched to building
	/// mode by message.
	/// </summary>
	public void CreateObject()
	{
		for(int i = 0; i < build.Length ; i++)
		{
			if ( i == nIndex )
			{
				if( build[i].PrefabObj != null )
				{
					GameObject firstPrefab = (GameObject)Instantiate( build[i].PrefabObj );
					
					firstPrefab.name = build[i].Build_ID;
					
					firstPrefab.transform.parent = PrefabParent;
					firstPrefab.transform.position = new Vector3 ( 0, -3.84f, 0 );
					
					firstPrefab.SendMessage("CreateBuildingMode");
				}
			}
		}
	}
}
