/*
 * Drives a sector loading screen in which carMove, with its pros and emission images, moves over a
 * scrolling background carrying six advertisement images. Awake caches everything, sets three
 * animator speeds and loads three sprites by path. Start shuffles advertisement indexes for the
 * named sector. OnActiveLoading sets the facing and scroll direction, and Update advances steps at
 * 33% and 66% of the slider's maximum.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class SectorLoadingType3 : MonoBehaviour {
	Animator			animPros;
	Animator			animEmission;
	Animator			animBackground;
	Transform			carMove;

	public string sectorName;
	SectorInfo	sectorInfo;
	int[]		adsRndTbl;
	int			curIndex;

	Image			background;
	Image			pros;
	Image			emission;

	Image			productAds_00;
	Image			productAds_01;
	Image			productAds_02;
	Image			productAds_03;
	Image			productAds_04;
	Image			productAds_05;
	Slider			slider;
	
	int				seq;
	bool			seqFlag;


//-----------------------------------------------------------------
//unity function
//-----------------------------------------------------------------
	void Awake () {
		// carMove is the parent of pros and emission, so rotating it turns both images together.
		carMove = transform.FindChild("carMove");
		animPros = transform.FindChild("carMove/pros").GetComponent<Animator>();
		animEmission = transform.FindChild("carMove/emission").GetComponent<Animator>();
		animBackground = transform.FindChild("background").GetComponent<Animator>();
		// All three animators share one speed, so a clip ten seconds long at normal speed ends in
		// LoadingDelay seconds and the three stay in step.
		animPros.speed = 10.0f / DataManager.Instance.LoadingDelay;	
		animBackground.speed = 10.0f / DataManager.Instance.LoadingDelay;		
		animEmission.speed = 10.0f / DataManager.Instance.LoadingDelay;		
		background = transform.FindChild("background").GetComponent<Image>();
		pros = transform.FindChild("carMove/pros").GetComponent<Image>();
		emission = transform.FindChild("carMove/emission").GetComponent<Image>();
		// The six advertisement images are children of the background, so they move with it.
		productAds_00 = transform.FindChild("background/productAds_00").GetComponent<Image>();
		productAds_01 = transform.FindChild("background/productAds_01").GetComponent<Image>();
		productAds_02 = transform.FindChild("background/productAds_02").GetComponent<Image>();
		productAds_03 = transform.FindChild("background/productAds_03").GetComponent<Image>();
		productAds_04 = transform.FindChild("background/productAds_04").GetComponent<Image>();
		productAds_05 = transform.FindChild("background/productAds_05").GetComponent<Image>();
		slider = transform.parent.parent.FindChild("Slider").gameObject.GetComponent<Slider>();

		// Each sprite is loaded by its own path rather than from a folder, so it does not depend
		// on folder order.
		background.sprite = Resources.Load<Sprite>("Loading/Texture/SectorLoading_03/loading3_back_1");
		pros.sprite = Resources.Load<Sprite>("Loading/Texture/SectorLoading_03/loading3_car");
		emission.sprite = Resources.Load<Sprite>("Loading/Texture/SectorLoading_03/loading3_emission");

		background.enabled = true;
		pros.enabled = true;
		emission.enabled = true;

		seq = 0;
		seqFlag = false;
	}

	void Start(){
		sectorInfo = CityDataManager.GetSectorByName(sectorName);
		if(null == sectorInfo){
			// If the sector name is not found, Start logs and leaves adsRndTbl unset.
			Debug.Log(name + " sector loading fail!");
			return;
		}

		adsRndTbl = new int[sectorInfo.Advertisements.Length];
		for(int i = 0; i < adsRndTbl.Length; ++i){
			adsRndTbl[i] = i;
		}

		initRandomTable();
	}


//-----------------------------------------------------------------
//custom function
//-----------------------------------------------------------------
	void initRandomTable(){
		curIndex = 0;
		System.Random rnd = new System.Random();
		int value, index;
		for(int i = 0; i < adsRndTbl.Length; ++i){
			// Each slot is swapped with a random slot from the whole table, leaving a permutation
			// of the indexes.
			index = rnd.Next(adsRndTbl.Length);
			value = adsRndTbl[i];
			adsRndTbl[i] = adsRndTbl[index];
			adsRndTbl[index] = value;
		}
	}
	
	int getIndexFromRndTbl(){
		// Reshuffles and restarts from slot 0 once every index has been handed out.
		if (curIndex >= adsRndTbl.Length) {
			initRandomTable();
		}
		return adsRndTbl[curIndex++];
	}

	public void OnActiveLoading(bool isEnter){
		StopAllCoroutines();
		seq = 0;
		seqFlag = true;

		if (isEnter) {
			// Entering sets carMove's y rotation to 180 and plays bgScrollBack. Leaving sets it to
			// 0 and plays bgScroll, so the facing and the scroll reverse together.
			carMove.localRotation = Quaternion.Euler(new Vector3(carMove.localRotation.x, 180, carMove.localRotation.z));
			animPros.Play("JumpAnimation");
			animEmission.Play("carEmission");
			animBackground.Play("bgScrollBack");
		} else {
			carMove.localRotation = Quaternion.Euler(new Vector3(carMove.localRotation.x, 0, carMove.localRotation.z));
			animPros.Play("JumpAnimation");
			animEmission.Play("carEmission");
			animBackground.Play("bgScroll");
		}
	}

	void Update(){
		if(seqFlag){
			seqFlag = false;
			switch(seq){
			case 0: StartCoroutine("ActiveStage0"); break;
			case 1: StartCoroutine("ActiveStage1"); break;
			case 2: StartCoroutine("ActiveStage2"); break;
			}
		}

		switch(seq){
		case 0:
			// With maxValue 1 and a value of 0.4, the clamp gives 0.34, which is at least 0.33, so
			// step 1 begins.
			if(Mathf.Clamp(slider.value, 0, 0.34f  * slider.maxValue) >= 0.33f *  slider.maxValue){
				seqFlag = true;
				seq = 1;
			}
			break;
		case 1:
			// Step 1 ends at 66% of the maximum. Step 2 has no check and holds until the next
			// OnActiveLoading.
			if(Mathf.Clamp(slider.value, 0, 0.67f  * slider.maxValue) >= 0.66f *  slider.maxValue){
				seqFlag = true;
				seq = 2;
			}
			break;
		}
	}//Update	

	/// <summary>
	/// The step coroutines only wait 0.1 seconds and change no state.
	/// </summary>
	IEnumerator ActiveStage0(){
		yield return new WaitForSeconds(0.1f);
	}

	IEnumerator ActiveStage1(){
		yield return new WaitForSeconds(0.1f);
	}

	IEnumerator ActiveStage2(){
		yield return new WaitForSeconds(0.1f);
	}

}
