/*
 * Shows the attendance reward panel: Awake finds its child objects by name, sets their localized
 * texts and wires the confirm and help buttons. OnEnable then fills each day slot from
 * attendanceUnitMap and decides which slots show a success stamp by comparing each entry's Acc_Day
 * with AttendanceAddDate. The caller must fill the map, the dates, AttendanceAddDate and
 * bActivateEffect before the object is enabled, because OnEnable reads them. When bActivateEffect
 * is set, the current day's stamp is animated with an effect, and an Invoke call runs
 * DeActivateSuccessMark half a second later to hide the effect and leave the stamp showing.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ui_attendance : MonoBehaviour {

	/// <summary>
	/// One reward entry per day slot; OnEnable shows Item_ID's sprite and Item_Count, and compares
	/// Acc_Day with AttendanceAddDate to decide whether to show the stamp.
	/// </summary>
	public struct stAttendanceUnit
	{
		public int Acc_Day;
		public string Item_ID;
		public int Item_Count;
		public string AddItem_ID;
		public int AddItem_Count;
	}


	public GameObject attendanceBtnObj;

	/// <summary>
	/// Each key is also the name of a day child object under this panel, which OnEnable looks up
	/// with GetChildObj.
	/// </summary>
	public Dictionary<string, stAttendanceUnit> attendanceUnitMap = new Dictionary<string, stAttendanceUnit>();
	public Button confirmBtn;
	public Button questionBtn;
	public GameObject currItemEff;
	/// <summary>
	/// Makes the next OnEnable play the stamp animation; OnEnable clears it, so the animation plays
	/// only once.
	/// </summary>
	public bool bActivateEffect = false;

	/// <summary>
	/// For example, with AttendanceAddDate 3, entries with Acc_Day 1 or 2 get a static stamp,
	/// entries from 4 upward are hidden, and "day_2" is treated as the current slot.
	/// </summary>
	public int AttendanceAddDate;
	public string AttendanceStartDate;
	public string AttendanceEndDate;

	/// <summary>
	/// When AttendanceAddDate reaches this value, the non-animated path also stamps "day_" +
	/// nMaxDay as well as the slot before it.
	/// </summary>
	public int nMaxDay=7;

	void Awake()
	{
		// If GameObject.Find returns null, GetChildObj searches this panel's own children instead.
		attendanceBtnObj = GetChildObj("AttendanceBtn", GameObject.Find("UI"));

		// 다국어 처리
		GetChildObj("text" ,attendanceBtnObj).GetComponent<Text>().text =  DataManager.Instance.GetLangString("200000634");
		GameObject titleRibbon = GetChildObj("titleribbon", this.gameObject);
		GetChildObj("text", titleRibbon).GetComponent<Text>().text =  DataManager.Instance.GetLangString("200000635");

		confirmBtn = GetChildObj("Button", this.gameObject).GetComponent<Button>();
		questionBtn = GetChildObj("questionBtn", this.gameObject).GetComponent<Button>();

		currItemEff = GetChildObj("EF_GoldBox", this.gameObject);

		// 확인 버튼 클릭
		UnityEngine.Events.UnityAction actionConfirmBtn = () => {
			CloseUI();
		};
		confirmBtn.onClick.AddListener(actionConfirmBtn);

		UnityEngine.Events.UnityAction actionQuestionBtn = () => {
			OnClickQuestionBtn( questionBtn.gameObject  );
		};
		questionBtn.onClick.AddListener(actionQuestionBtn);
		GetChildObj("text" ,questionBtn.gameObject).GetComponent<Text>().text = DataManager.Instance.GetLangString("200000642");  // 도움말설명

		
	}
	// Use this for initialization
	void Start () {	

	}

	void OnEnable()
	{
		string startDateTime = ServerInfo.GetLanguageNow(AttendanceStartDate);
		string endDateTime = ServerInfo.GetLanguageNow(AttendanceEndDate);

		GameObject expirationDateObj = GetChildObj("expirationdate", this.gameObject);
		GetChildObj("text", expirationDateObj).GetComponent<Text>().text =  
			string.Format(DataManager.Instance.GetLangString("200000636"), startDateTime, endDateTime);

		GameObject helpTextObj = GetChildObj("help_text", this.gameObject);
		GetChildObj("text", helpTextObj).GetComponent<Text>().text =  
			DataManager.Instance.GetLangString("200000640") + "\n" + DataManager.Instance.GetLangString("200000641");

		foreach(object key in attendanceUnitMap.Keys)
		{
			GameObject dayObj = GetChildObj(key.ToString(), this.gameObject);
			
			GetChildObj("contents", dayObj).GetComponent<Image>().sprite =  DataManager.Instance.GetImageSprite( attendanceUnitMap[key.ToString()].Item_ID);
			
			GameObject dayRibbonObj = GetChildObj("dayribbon", dayObj);
			// Any key containing "7" gets a fixed label instead of the formatted day number.
			if( !key.ToString().Contains("7"))
				GetChildObj("text", dayRibbonObj).GetComponent<Text>().text = string.Format(DataManager.Instance.GetLangString("200000637"),  
			                                                                             attendanceUnitMap[key.ToString()].Acc_Day);
			else
				GetChildObj("text", dayRibbonObj).GetComponent<Text>().text =  DataManager.Instance.GetLangString("200000639");
			

			GameObject countObj = GetChildObj("count", dayObj);
			Text countText =  GetChildObj("text", countObj).GetComponent<Text>();
			stAttendanceUnit attendanceUnit = attendanceUnitMap[key.ToString()];
			countText.text = attendanceUnit.Item_Count.ToString() + DataManager.Instance.GetLangString("200000638");

			// 각 날짜마다 출석 정보에 따라서 달라진다.
			// 여태까지 출석 돈 날짜면 성공 도장 찍혀 있고 애니메이션 없음
			if(attendanceUnitMap[key.ToString()].Acc_Day < AttendanceAddDate)
			{
				GetChildObj("Success_Mark", dayObj).GetComponent<Animator>().enabled = false;
				GetChildObj("Success_Mark", dayObj).SetActive(true);	
			}
			// 아직 출석 안 한 날짜면 성공도장 보이지 않는다
			else if(attendanceUnitMap[key.ToString()].Acc_Day > AttendanceAddDate)
			{
				GetChildObj("Success_Mark", dayObj).SetActive(false);
			}
		}

		// 이펙트를 재생할 타이밍이면 현재 출석한 날짜라서 이펙트 재생해야됨(성공도장 켜지는 시점에 맞춰서 이펙트도 재생함)
		if(bActivateEffect == true)
		{
			// The effect copies the current slot's local position so that it plays over that slot.
			GameObject dayObj = GetChildObj("day_" + (AttendanceAddDate - 1).ToString(), this.gameObject);
			currItemEff.SetActive(true);
			currItemEff.transform.localPosition = new Vector3(dayObj.transform.localPosition.x, dayObj.transform.localPosition.y, dayObj.transform.localPosition.z);
			
			// 애니메이션 뱅킹을 시작한다
			GetChildObj("Success_Mark", dayObj).GetComponent<Animator>().enabled = true;
			GetChildObj("Success_Mark", dayObj).GetComponent<Animator>().Play("SuccessMark2 Animation");
			bActivateEffect = false;
			// Invoke finds the method by its name string, so renaming DeActivateSuccessMark would
			// stop this call without a compile error.
			Invoke("DeActivateSuccessMark", 0.5f);
		}
		// 이펙트 재생 타이밍이 아니면(이미 출석체크 한 후에 들어온거임) 현재 출석한 날짜의 성공도장을 보여주고 출석체크 후 시간이 흘러서 날짜가 넘어갔으면
		// 마지막 출석한 날짜 UI도 성공도장을 보여준다
		else
		{
			GameObject dayObj = GetChildObj("day_" + (AttendanceAddDate - 1).ToString(), this.gameObject);
			
			GetChildObj("Success_Mark", dayObj).GetComponent<Animator>().enabled = false;
			GetChildObj("Success_Mark", dayObj).SetActive(true);
			
			if(AttendanceAddDate == nMaxDay)
			{
				dayObj = GetChildObj("day_" + (AttendanceAddDate).ToString(), this.gameObject);
				
				GetChildObj("Success_Mark", dayObj).GetComponent<Animator>().enabled = false;
				GetChildObj("Success_Mark", dayObj).SetActive(true);
			}
		}
	}

	public void DeActivateSuccessMark()
	{
		currItemEff.SetActive(false);
		// 애니메이션이 끝났으면 꺼줬던 마크를 반드시 켜준다. ※ 출석UI는 게임 중간에 들어가기 때문에 이벤트가 없을 수 있다. 그래서 여기서 켜줌
		GameObject dayObj = GetChildObj("day_" + (AttendanceAddDate - 1).ToString(), this.gameObject);
		GetChildObj("Success_Mark", dayObj).GetComponent<Animator>().enabled = false;
		GetChildObj("Success_Mark", dayObj).SetActive(true);
	}

	// Update is called once per frame
	void Update () {
	}

	public void CloseUI()
	{
		// Waits 0.1 seconds before SceneManager closes the panel.
		Invoke("SetCloseUI", 0.1f);
	}

	public void SetCloseUI()
	{
		SceneManager.Instance().SetCloseUI();
	}
	
	// 출석 버튼 클릭
	public void OnClickAttendanceBtn(GameObject obj)
	{
		// Works as a toggle: closes the panel if it is showing, otherwise opens it through
		// DrawGUI.
		if(this.gameObject.activeInHierarchy == true)
			SceneManager.Instance().SetCloseUI();
		else
			SceneManager.Instance().DrawGUI(SceneUI.Town_Attendance);

		// 효과음
		SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
	}

	public void OnClickQuestionBtn(GameObject obj)
	{
		GameObject questionTextObj = GetChildObj("question_text", obj);
		
		// 끄고있으면
		if(questionTextObj.activeInHierarchy == false)
			questionTextObj.SetActive(true);
		// 켜고있으면
		else
			questionTextObj.SetActive(false);
	}
	/// <summary>
	/// Searches the given object, including itself and its inactive descendants, and returns the
	/// first exact name match; with a null object it searches this panel, and it returns null when
	/// nothing matches.
	/// </summary>
	public GameObject GetChildObj(string strName, GameObject gameObject)
	{
		Transform[] transforms;
		if (gameObject != null)
			transforms = gameObject.GetComponentsInChildren<Transform>(true);
		else
			transforms = this.gameObject.GetComponentsInChildren<Transform>(true);

		
		foreach(Transform trans in transforms)
		{
			if (trans.name == strName)
				return trans.gameObject;
		}
		
		return null;
	}
}
