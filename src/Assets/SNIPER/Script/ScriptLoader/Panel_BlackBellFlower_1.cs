/*
 * Runs a tap-driven animation panel for the first bell flower process. Clicking the bell flower
 * and then the bowl moves a stage counter through ProcessStage, which plays Animator states, fills
 * the slider and schedules its own next call with Invoke. At the last stage, BelongToCard hides
 * the panel's frame and shrinks and moves it onto the ProcessType_01 card. The scale tween's
 * callback, CompleteScale, then reparents it there and notifies UI_BlackBalloonFlowerManager.
 * RestoreDirectingPanel undoes this and deactivates the panel, and re-enabling it restarts the
 * sequence through OnEnable.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Panel_BlackBellFlower_1 : Panel_BaseFactoryProcess {
	private Animator animBowl;
	private Animator animBellFlower;
	private Button btnBowl;
	private Button btnBellFlower;
	/// <summary>
	/// Captured in Awake and put back in OnDisable, so each run starts with the bell flower in the
	/// same place.
	/// </summary>
	private Vector3 vBellFlowerOriPos;

	private Slider slider;
	private GameObject stampObject;
	private Animator stampAnimator;

	/// <summary>
	/// Parent at Awake time and the panel's home for RestoreDirectingPanel; it must hold
	/// UI_BlackBalloonFlowerManager and the ProcessType_0N cards.
	/// </summary>
	public Transform originParentsTM;

	/// <summary>
	/// Current state of ProcessStage: clicks set it to 2 or 4, and each timed case sets its
	/// successor before the Invoke.
	/// </summary>
	public int stage = 0;
	public int maxstage = 7;

	// Use this for initialization
	void Awake () {
		animBowl = transform.FindChild("Container_bg/Image_Bowl").GetComponent<Animator>();
		animBellFlower = transform.FindChild("Container_bg/Image_BellFlower").GetComponent<Animator>();
		vBellFlowerOriPos = transform.FindChild("Container_bg/Image_BellFlower").transform.localPosition;
		btnBowl = transform.FindChild("Container_bg/Image_Bowl").GetComponent<Button>();
		btnBellFlower = transform.FindChild("Container_bg/Image_BellFlower").GetComponent<Button>();

		slider = this.transform.FindChild("Slider").GetComponent<Slider>();
		stampObject = transform.FindChild("Container_bg/Image_Stamp").gameObject;
		stampObject.SetActive(false);
		stampAnimator = transform.FindChild("Container_bg/Image_Stamp").GetComponent<Animator>();

		originParentsTM = transform.parent;

		btnBellFlower.onClick.AddListener(() =>
	    {
	        OnClickMeBellFlower();
	    });
		btnBowl.onClick.AddListener(() =>
		{
			OnClickMeBowl();
		});
	}

	void Start() {

	}

	void OnEnable() {
		InitFactoryProcess();
	}

	public override void InitFactoryProcess ()
	{
		// Skipped while the panel sits under ProcessType_01, where CompleteScale puts it, so
		// enabling an attached panel does not restart the sequence.
		if(!transform.parent.name.Equals("ProcessType_01")) {
			animBowl.Play("Init");
			animBellFlower.Play("Init");

			btnBowl.interactable = false;
			btnBellFlower.interactable = false;
			stage = 1;
			ProcessStage();
		}
	}

	void OnDisable() {
		transform.FindChild("Container_bg/Image_BellFlower").transform.localPosition = vBellFlowerOriPos;
	}

	/// <summary>
	/// Stages 1 and 3 wait for a click, and the other stages act and then call ProcessStage again
	/// after a delay. Trace: a bell flower click gives stage 2 (slider 0.5), and 1 s later stage 3
	/// opens the bowl. Each bowl click is stage 4, which adds 0.1 and returns to 3 after 0.7 s
	/// until the slider equals 1. Stage 5 then plays RisingUp, 2.8 s later stage 6 shows the stamp,
	/// and 1 s later stage 7 attaches the panel to card 1.
	/// </summary>
	void ProcessStage() {
		switch(stage) {
		case 1:
			stampObject.SetActive(false);
			animBellFlower.Play("ClickMe");
			btnBellFlower.interactable = true;
			break;
		case 2:
			animBellFlower.GetCurrentAnimatorClipInfo(0).Initialize();
			slider.value = 0.5f;
			animBellFlower.Play("FallingDown");
			btnBellFlower.interactable = false;
			stage = 3;
			Invoke("ProcessStage", 1f);
			break;
		case 3:
			animBellFlower.Play("Deactive");
			animBowl.Play("ClickMe");
			btnBowl.interactable = true;
			break;
		case 4:
			slider.value += 0.1f;
			animBowl.Play("Active");
			// The bowl stays off during the 0.7 s delay, so the next click can only arrive after
			// stage 3 re-enables it.
			btnBowl.interactable = false;
			if(slider.value != 1) {
				stage = 3;
			} else {
				stage = 5;
			}
			Invoke("ProcessStage", 0.7f);
			break;
		case 5:
			animBellFlower.Play("RisingUp");
			stage = 6;
			Invoke("ProcessStage", 2.8f);
			break;
		case 6:
			stampObject.SetActive(true);
			stampAnimator.Play("Stamp");
			stage = 7;
			Invoke("ProcessStage", 1f);
			break;
		case 7:
			BelongToCard(1);
			break;
		}
	}

	/// <summary>
	/// Jumps to the finished look (full slider, RisingUp, stamp) with both buttons off;
	/// BelongToCard uses this when bAttached is passed as true.
	/// </summary>
	void AddedStage() {
		btnBellFlower.interactable = false;
		btnBowl.interactable = false;

		slider.value = 1;
		animBellFlower.Play("RisingUp");
		stampObject.SetActive(true);
		stampAnimator.Play("Stamp");
	}

	public void OnClickMeBellFlower() {
		stage = 2;
		ProcessStage();
	}

	public void OnClickMeBowl() {
		stage = 4;
		ProcessStage();
	}

	void NextStep() {
		if(stage == 0)
			animBellFlower.Play("DeactiveWaterDrop");
		else if(stage == 1)
			animBowl.Play("DeactiveBasket");

		stage++;

		if(stage > 1)
			stage = 0;
	}

	#region 카드 선택 후 이동
	public override void BelongToCard (int nIdx)
	{
		BelongToCard(nIdx, false);	//일반적인 공정의 진행 방식, 재료를 넣지 않았을 때
	}

	public override void BelongToCard (int nIdx, bool bAttached)
	{
		//->남은 스탭 모두 재료를 넣지 않았을 때, 마지막으로 터치 해야 지만 넘어 갈 수 있음(터치컨트롤)
		if(this.bAttached = bAttached) {	//CardInform 선택화면에서 이펙트 재생을 위한 if문
			AddedStage();
		}
		// nIdx selects the card by name, so 1 gives ProcessType_01; if no such child exists,
		// nothing is hidden or moved.
		Transform selectPanel = transform.parent.FindChild("ProcessType_0" + nIdx.ToString());
		if(selectPanel) {

			transform.parent.GetComponent<UI_BlackBalloonFlowerManager>().SetProcessSprite(nIdx, UI_BlackBalloonFlowerManager.eCardImgType.gold);
			gameObject.GetComponent<Image>().enabled = false;
			GetChildObj("Panel_Inner", this.gameObject).SetActive(false);
			GetChildObj("Container_bg", this.gameObject).GetComponent<Image>().enabled = false;
			GetChildObj("Text_Title", this.gameObject).SetActive(false);
			GetChildObj("Slider", this.gameObject).SetActive(false);

			// The scale runs for 1 s and the move for 0.5 s, so the move has finished when the
			// scale's oncomplete calls CompleteScale.
			ScalePanel(new Vector3(0.5f, 0.5f, 1f));

			MovePanel(new Vector3(selectPanel.position.x, selectPanel.position.y + 37f, selectPanel.position.z));

		}
	}

	public override void RestoreDirectingPanel ()	//자기의 카드(부모)에서 상위 폴더(ScrollView Content)로 이동
	{
		bAttached = false;	//조건: 마지막 step 완료 후 재료가 완전히 들어 갔을 때

		if(originParentsTM == null) {
			originParentsTM = transform.parent;
		}

		transform.parent = originParentsTM;

		transform.localPosition = new Vector3(0f, 0f, 0f);
		transform.localScale = new Vector3(1f, 1f, 1f);
		transform.parent.GetComponent<UI_BlackBalloonFlowerManager>().SetProcessSprite(1, UI_BlackBalloonFlowerManager.eCardImgType.gray);
		gameObject.GetComponent<Image>().enabled = true;
		GetChildObj("Panel_Inner", this.gameObject).SetActive(true);
		GetChildObj("Container_bg", this.gameObject).GetComponent<Image>().enabled = true;
		GetChildObj("Text_Title", this.gameObject).SetActive(true);
		GetChildObj("Slider", this.gameObject).SetActive(true);
		
		// Deactivating runs OnDisable, and the next activation runs InitFactoryProcess, which
		// restarts from stage 1 as long as this parent is not named ProcessType_01.
		this.gameObject.SetActive(false);

	}

	/// <summary>
	/// Runs while the panel is still under the manager's object, so DisplayStep1 is reached through
	/// transform.parent before the reparent into ProcessType_01.
	/// </summary>
	void CompleteScale() {	//ScaleTo() 함수 실행 완료시 호출 되는 함수
		if(!transform.parent.name.Equals("ProcessType_01")) {
			if(!bAttached) {//일반적인 공정의 진행 방식, 재료를 넣지 않았을 때
				transform.parent.GetComponent<UI_BlackBalloonFlowerManager>().DisplayStep1();
			}

			Transform selectPanel = transform.parent.FindChild("ProcessType_01");
			transform.parent = selectPanel;
		}

	}

	public void ScalePanel(Vector3 vScale) {
		Hashtable hash = new Hashtable();
		hash.Add("scale", vScale);
		hash.Add("time", 1.0f);
		hash.Add("oncomplete", "CompleteScale");
		hash.Add("oncompletetarget", this.gameObject);
		iTween.ScaleTo(gameObject, hash);
	}

	public void MovePanel(Vector3 vPos) {
		Hashtable hash = new Hashtable();

		if(!hash.ContainsKey("position")) {
			hash.Add("position", vPos);
			hash.Add("easetype", iTween.EaseType.easeOutQuad);
			hash.Add("time", 0.5f);

		}
		iTween.MoveTo(gameObject, hash);

	}
	#endregion

	void RestoreAnimator() {
		Transform[] animatorObject = GetComponentsInChildren<Transform>(true);

		foreach(Transform t in animatorObject) {
			Animator animator = t.GetComponent<Animator>();
			if(animator) {
				for(int i = 0; i < animator.layerCount; i++) {
					for(int j = 0; j < animator.GetCurrentAnimatorClipInfo(i).Length; j++) {
						Debug.LogError("animatorObject.GetCurrentAnimatorClipInfo(i)[j].clip.name = " + animator.GetCurrentAnimatorClipInfo(i)[j].clip.name);
					}

					animator.GetCurrentAnimatorClipInfo(i).Initialize();
				}
			}
		}
	}

	/// <summary>
	/// Searches the given object, including itself and inactive children, and returns the first
	/// match by name or null; a null argument searches this panel.
	/// </summary>
	public GameObject GetChildObj(string strName, GameObject gameObject) {

		Transform[] t;
		if(gameObject != null) {
			t = gameObject.GetComponentsInChildren<Transform>(true);
		} else {
			t = this.gameObject.GetComponentsInChildren<Transform>(true);
		}

		foreach(Transform obj in t) {
			if(obj.name == strName)
				return obj.gameObject;
		}

		return null;
	}

}
