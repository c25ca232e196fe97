/*
 * Drives one building in the city scene. OnRecieveBuildingInfo copies a BuildingInfo onto the
 * object and sets its sprite and draw order; when the building has a store code, it requests that
 * store from the server, and MessageFinish parses the reply into the store, product and option
 * lists. Dimming and transparency fades are started by coroutines that set flags and reset a
 * timer, while Update does the per-frame colour lerp. When a fade ends, CheckCollider decides
 * whether the building can be clicked. Clicks arrive from BuildingCollider as OnTouchBuilding,
 * which passes this building to the target object only when the scene, camera and load state allow
 * it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuildingControl : MonoBehaviour {
	
	/// <summary>
	/// Filled by DataManager from the Store reply; OnTouchBuilding reads its Store_Status.
	/// </summary>
	Tbl_Store_Info tblStoreInfo;
	private List<Tbl_Mproduct_Info> listTblMproductInfo;
	/// <summary>
	/// Starts with a single null slot; MessageFinish resizes it to one list per entry of
	/// listTblMproductInfo.
	/// </summary>
	private List<Tbl_Sproduct_Info>[] listTblSproductInfo;
	private List<Tbl_Option_Code> listTblOptionCode;

	/// <summary>
	/// Set once store data is ready, or at once for buildings with no store code; until then
	/// OnTouchBuilding ignores touches on store buildings.
	/// </summary>
	bool isLoaded;
	bool isWaitingRequest;
	
	public string buildingName;
	public BUILDING_TYPE buildingType;
	
	public bool isBuilding;
	public bool isPromotion;
	public ProductInfo[] productList;
	public AdsPackageInfo[] AdsList;
	
	public BuildingInfo bdInfo;
	int positionIndex;

	//Target Camera
	public GameObject target;

	//Building Renderer----------------------------------------------------------------
	public SpriteRenderer buildingRenderer;

	BuildingCollider buildingCollider;
	BuildingAction action;

	//Building Renderer----------------------------------------------------------------
	//Highlight Info-------------------------------------------------------------------
	public HighlightPoint highlightPoint;
	//Highlight Info-------------------------------------------------------------------

	//Color Change Option--------------------------------------------------------------
	float duration;
	/// <summary>
	/// Renderer colour captured in Awake, giving the undimmed RGB and the opaque alpha that fades
	/// return to.
	/// </summary>
	Color defaultColor;
	
	/// <summary>
	/// RGB value of a dimmed building, and alpha of a transparent one.
	/// </summary>
	float minValue;
	float minTransValue;
	
	/// <summary>
	/// Target state, set when a fade starts rather than when it ends, so a repeated request for the
	/// same state is ignored.
	/// </summary>
	bool isActivated;
	
	/// <summary>
	/// At most one flag of each pair is true while its fade runs; Update reads them every frame.
	/// </summary>
	bool changeActiveFlag;
	bool changeDeactiveFlag;
	
	/// <summary>
	/// Fade progress from 0 to 1, advanced by deltaTime/duration each frame.
	/// </summary>
	float changingActivateTime;
	
	bool hasTransparent;
	
	bool changeTransparentFlag;
	bool changeUntransparentFlag;
	
	float changingTransparentTime;
	//Color Change Option--------------------------------------------------------------

	void Awake () {
		tblStoreInfo = new Tbl_Store_Info();

		listTblMproductInfo = new List<Tbl_Mproduct_Info>();
		listTblSproductInfo = new List<Tbl_Sproduct_Info>[1];
		listTblOptionCode = new List<Tbl_Option_Code>();

		isLoaded = false;
		isWaitingRequest = false;

		// Requires children named bd_image and WireCollider; if either is missing, the
		// GetComponent call on null throws here.
		buildingRenderer = transform.FindChild("bd_image").GetComponent<SpriteRenderer>();
		buildingCollider = transform.FindChild("WireCollider").GetComponent<BuildingCollider>();
		action = GetComponentInChildren<BuildingAction>();
		
		isPromotion = false;


		// Higher z draws further back: z = 2 gives 240 - (int)(12 * 10) = 120, while z = 0 gives
		// 140.
		buildingRenderer.sortingOrder = (240-(int)((transform.position.z+10)*10.0f));

		defaultColor = new Color(buildingRenderer.color.r,
		                            buildingRenderer.color.g,
		                            buildingRenderer.color.b,
		                            buildingRenderer.color.a);
		
		minValue = 0.2f;
		minTransValue = 0.5f;

		duration = CityManager.duration;

		isActivated = true;
		
		changeActiveFlag = false;
		changeDeactiveFlag = false;
		
		changingActivateTime = 0.0f;
		
		hasTransparent = false;
		
		changeTransparentFlag = false;
		changeUntransparentFlag = false;
		
		changingTransparentTime = 0.0f;

		OnClearList();
	}

	public List<Tbl_Mproduct_Info> ListTblMproductInfo
	{
		get { return listTblMproductInfo; }
	}

	/// <summary>
	/// MessageFinish swaps in a resized array, so read this property again after loading instead of
	/// keeping an earlier reference.
	/// </summary>
	public List<Tbl_Sproduct_Info>[] ListTblSproductInfo
	{
		get { return listTblSproductInfo; }
	}

	public List<Tbl_Option_Code> ListTblOptionCode
	{
		get { return listTblOptionCode; }
	}

	public string TargetPass { get; set; }

	/// <summary>
	/// Empties the lists in place, skipping null slots of the sub-product array, and marks the
	/// building as not loaded.
	/// </summary>
	void OnClearList()
	{
		listTblMproductInfo.Clear();

		for(int i=0 ; i<listTblSproductInfo.Length ; i++)
		{
			if(listTblSproductInfo[i] != null)
				listTblSproductInfo[i].Clear();
		}
		
		listTblOptionCode.Clear();
		
		isLoaded = false;
		isWaitingRequest = false;
	}
	
	/// <summary>
	/// The activation fade changes RGB and keeps the current alpha; the transparency fade changes
	/// alpha and keeps the current RGB. Both can therefore run in the same frame without undoing
	/// each other. Color.Lerp clamps t at 1, so with duration 0.5 and 0.1 s frames a fade completes
	/// after five frames and holds until its coroutine clears the flag.
	/// </summary>
	void Update () {
		if(changeActiveFlag){
			changingActivateTime += Time.deltaTime/duration;
			buildingRenderer.color = Color.Lerp(new Color(minValue,
			                                              minValue,
			                                              minValue,
			                                              buildingRenderer.color.a),
			                                    new Color(defaultColor.r,
			                                              defaultColor.g,
			                                              defaultColor.b,
			                                              buildingRenderer.color.a),
			                                    changingActivateTime);
		}
		if(changeDeactiveFlag){
			changingActivateTime += Time.deltaTime/duration;
			buildingRenderer.color = Color.Lerp(new Color(defaultColor.r,
			                                              defaultColor.g,
			                                              defaultColor.b,
			                                              buildingRenderer.color.a),
			                                    new Color(minValue,
			                                              minValue,
			                                              minValue,
			                                              buildingRenderer.color.a),
			                                    changingActivateTime);
		}
		if(changeTransparentFlag){
			changingTransparentTime += Time.deltaTime/duration;
			buildingRenderer.color = Color.Lerp(new Color(buildingRenderer.color.r,
			                                              buildingRenderer.color.g,
			                                              buildingRenderer.color.b,
			                                              defaultColor.a),
			                                    new Color(buildingRenderer.color.r,
			                                              buildingRenderer.color.g,
			                                              buildingRenderer.color.b,
			                                              minTransValue),
			                                    changingTransparentTime);
		}
		if(changeUntransparentFlag){
			changingTransparentTime += Time.deltaTime/duration;
			buildingRenderer.color = Color.Lerp(new Color(buildingRenderer.color.r,
			                                              buildingRenderer.color.g,
			                                              buildingRenderer.color.b,
			                                              minTransValue),
			                                    new Color(buildingRenderer.color.r,
			                                              buildingRenderer.color.g,
			                                              buildingRenderer.color.b,
			                                              defaultColor.a),
			                                    changingTransparentTime);
		}
	}

	public void OnRecieveBuildingInfo(BuildingInfo buildingInfo)
	{
		bdInfo = buildingInfo;
		
		buildingName = buildingInfo.GameName;
		buildingRenderer.sprite = buildingInfo.Image;
		positionIndex = buildingInfo.PositionIndex;
		buildingType = buildingInfo.BuildingType;
		isBuilding = buildingInfo.IsBuilding;
		isPromotion = buildingInfo.IsPromotion;
		productList = buildingInfo.Products;
		AdsList = buildingInfo.Advs;

		// The action component receives BuildingName, not the GameName copied above.
		action.OnRecieveBuildingInfo(bdInfo.BuildingName);
		
		// Garden and Puppy misc buildings draw 10 steps behind others at the same depth; the base
		// order is recomputed here either way.
		if(buildingInfo.BuildingType == BUILDING_TYPE.misc &&
		   (buildingInfo.BuildingName == "Garden" ||
		 buildingInfo.BuildingName == "Puppy") ){
			buildingRenderer.sortingOrder = (240-(int)((transform.position.z+10)*10.0f))-10;
		}else{
			buildingRenderer.sortingOrder = (240-(int)((transform.position.z+10)*10.0f));
		}

		if(string.IsNullOrEmpty(buildingInfo.StoreCode))
		{
			// Store가 없는 건물이면 바로 수신 완료 플래그
			isLoaded = true;
		}
		else
		{
			// Drops lists left from an earlier assignment before the new request, and resets
			// isLoaded so touches wait for the reply.
			OnClearList();

			Dictionary<string, object> param = new Dictionary<string, object>();
			param.Add("Store",buildingInfo.StoreCode);
			
			// MessageFinish runs when the server reply arrives.
			Network.Instance.requestServer(param,MessageFinish);
			isWaitingRequest = true;
		}
	}

	void MessageFinish(Dictionary<string,object> jsonIn)
	{
		foreach(KeyValuePair<string, object> item in jsonIn)
		{
			// Only the Store entry is read; other keys in the reply are ignored.
			if(item.Key.CompareTo("Store") == 0)
			{
				Dictionary<string,object> json = (Dictionary<string, object>)item.Value;
				
				DataManager.Instance.GetStoreInfo(json, tblStoreInfo);
				DataManager.Instance.GetMproductInfo(json, listTblMproductInfo);

				// Array.Resize keeps existing lists and adds null slots, so the array holds one
				// slot per main product before GetSproductInfo fills it; with 3 main products, a
				// length-1 array becomes length 3.
				System.Array.Resize(ref listTblSproductInfo, listTblMproductInfo.Count);
				DataManager.Instance.GetSproductInfo(json, listTblSproductInfo);
				
				DataManager.Instance.GetOptionCode(json, listTblOptionCode);
			}
		}
		
		// Set even when the reply holds no Store entry, in which case the lists stay empty.
		isLoaded = true;
		isWaitingRequest = false;
	}

	//Building Active
	public void OnBuildingActivate(bool isActivate){
		// Compares against the state of the last fade started. A request for the opposite state
		// stops the running coroutine by name, so its closing step cannot clear the new fade's
		// flags early. The new fade starts from its fixed start colour, not from where the stopped
		// one left off.
		if(isActivated != isActivate){
			StopCoroutine("ActivateProcess");
			StartCoroutine("ActivateProcess",isActivate);
		}
	}
	
	//Building Transparency
	public void OnBuildingTransparent(bool isTransparent){
		if(hasTransparent != isTransparent){
			StopCoroutine("TransparentProcess");
			StartCoroutine("TransparentProcess",isTransparent);
		}
	}
	
	public void OnBuildingAction(bool isAction){
		action.OnActivateBuilding(isAction);
	}

	public void OnStopAction(bool isStop){
		action.OnStopAction(isStop);
	}
	
	//Building Active
	IEnumerator ActivateProcess(bool isActivate){
		if(isActivate){
			isActivated = true;
			changeActiveFlag = true;
			changeDeactiveFlag = false;
		}else{
			isActivated = false;
			changeDeactiveFlag = true;
			changeActiveFlag = false;
		}
		changingActivateTime = 0.0f;
		
		yield return new WaitForSeconds(duration);
		
		changeActiveFlag = false;
		changeDeactiveFlag = false;

		// The collider changes only after the fade, so a building being dimmed stays clickable
		// until the fade ends.
		CheckCollider();
	}
	
	//Building Transparent
	IEnumerator TransparentProcess(bool isTransparent){
		if(isTransparent){
			hasTransparent = true;
			changeTransparentFlag = true;
			changeUntransparentFlag = false;
		}else{
			hasTransparent = false;
			changeUntransparentFlag = true;
			changeTransparentFlag = false;
		}
		changingTransparentTime = 0.0f;
		
		yield return new WaitForSeconds(duration);
		
		changeTransparentFlag = false;
		changeUntransparentFlag = false;

		CheckCollider();
	}

	/// <summary>
	/// The collider is on only when the building is activated and not transparent; reading both
	/// target states keeps it right whichever fade ended last.
	/// </summary>
	private void CheckCollider()
	{
		// Activate 상태일 경우 Transparent가 아니면 Collider on
		if(isActivated)
		{
			if(hasTransparent)
				buildingCollider.GetComponent<Collider>().enabled = false;
			else
				buildingCollider.GetComponent<Collider>().enabled = true;
		}
		else
		{
			// Activate 상태가 아니면 Collider off
			buildingCollider.GetComponent<Collider>().enabled = false;
		}
	}
	
	/// <summary>
	/// Reached through BuildingCollider.OnMouseUp. Touches are dropped while the loading UI shows,
	/// while the camera is moving, while the city waits for the next step, on misc buildings, and
	/// whenever the city UI is not UIDeactive.
	/// </summary>
	void OnTouchBuilding(){
		if(SceneManager.Instance().GetNowGUI() == SceneUI.Loading)
			return;
		else if(CameraControl.changeActiveFlag)
			return;
		else if(CityManager.cityState == CityState.WaitNextStep)
			return;
		else if(buildingType == BUILDING_TYPE.misc)
			return;
		else if(CityManager.cityUI == CityUI.UIDeactive){
			// store에 정보가 없으면,
			if(string.IsNullOrEmpty(bdInfo.StoreCode))
			{
				// 공실이면
				if(buildingType == BUILDING_TYPE.none)
					return;

				// The target receives this BuildingControl itself as the message argument.
				target.SendMessage("OnHighlightBuilding",this,SendMessageOptions.DontRequireReceiver);
			}
			else if(isLoaded && tblStoreInfo.Store_Status != 3) // 삭제 중인 가게가 아니면
			{
				// Store buildings are highlighted only after MessageFinish has run; a touch before
				// the reply arrives does nothing.
				target.SendMessage("OnHighlightBuilding",this,SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
