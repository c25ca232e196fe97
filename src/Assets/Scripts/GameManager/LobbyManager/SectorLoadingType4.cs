/*
 * Drives a sector loading screen with a ship, its eye and a flowing river over a background that
 * holds three advertisement images. Awake caches the animators, images and shared slider and loads
 * four sprites by path. Start shuffles advertisement indexes for the named sector. OnActiveLoading
 * picks forward or backward clips and shows or hides the eye. Update advances the step at 33% and
 * 66% of the slider's maximum.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class SectorLoadingType4 : MonoBehaviour {
	Animator			animShip;
	Animator			animEye;
	Animator			animRiver;

	public string sectorName;
	SectorInfo	sectorInfo;
	int[]		adsRndTbl;
	int			curIndex;

	Image		imgBg;
	Image		imgBuilding;
	Image		imgShip;
	Image		imgEye;

	Image			productAds_00;
	Image			productAds_01;
	Image			productAds_02;
	Slider			slider;
	
	int				seq;
	bool			seqFlag;


//-----------------------------------------------------------------
//unity function
//-----------------------------------------------------------------
	void Awake () {
		animShip = transform.FindChild("ship").GetComponent<Animator>();
		animEye = transform.FindChild("ship/eye").GetComponent<Animator>();
		// The river animator and imgBuilding both sit on background/riverFlow, so the building
		// image moves with the river clip.
		animRiver = transform.FindChild("background/riverFlow").GetComponent<Animator>();
		
		// All three animators share one speed, so a clip ten seconds long at normal speed ends in
		// LoadingDelay seconds.
		animShip.speed = 10.0f / DataManager.Instance.LoadingDelay;	
		animEye.speed = 10.0f / DataManager.Instance.LoadingDelay;
		animRiver.speed = 10.0f / DataManager.Instance.LoadingDelay;

		imgBg = transform.FindChild("background").GetComponent<Image>();
		imgBuilding = transform.FindChild("background/riverFlow").GetComponent<Image>();
		imgShip = transform.FindChild("ship").GetComponent<Image>();
		imgEye = transform.FindChild("ship/eye").GetComponent<Image>();

		// Each sprite is loaded by its own path, and the eye sprite goes on a child of the ship so
		// that it moves with it.
		imgBg.sprite = Resources.Load<Sprite>("Loading/Texture/SectorLoading_04/all_base");
		imgBuilding.sprite =  Resources.Load<Sprite>("Loading/Texture/SectorLoading_04/all_building");
		imgShip.sprite = Resources.Load<Sprite>("Loading/Texture/SectorLoading_04/go_ani_base");
		imgEye.sprite = Resources.Load<Sprite>("Loading/Texture/SectorLoading_04/go_face1");

		productAds_00 = transform.FindChild("background/productAds_00").GetComponent<Image>();
		productAds_01 = transform.FindChild("background/productAds_01").GetComponent<Image>();
		productAds_02 = transform.FindChild("background/productAds_02").GetComponent<Image>();
		slider = transform.parent.parent.FindChild("Slider").gameObject.GetComponent<Slider>();

		imgBg.enabled = true;
		imgBuilding.enabled = true;
		imgShip.enabled = true;
		imgEye.enabled = true;

		seq = 0;
		seqFlag = false;
	}

	void Start(){
		sectorInfo = CityDataManager.GetSectorByName(sectorName);
		// If the sector name is not found, Start logs and returns before adsRndTbl is created.
		if(null == sectorInfo){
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
			// Each slot is swapped with a random slot from the whole table, so every index still
			// appears once.
			index = rnd.Next(adsRndTbl.Length);
			value = adsRndTbl[i];
			adsRndTbl[i] = adsRndTbl[index];
			adsRndTbl[index] = value;
		}
	}
	
	int getIndexFromRndTbl(){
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
			// Entering plays the forward ship and river clips and shows and animates the eye.
			// Leaving plays the backward clips and hides the eye without starting its clip.
			animShip.Play("shipMove");
			imgEye.enabled = true;
			animEye.Play("eyeAction");
			animRiver.Play("riverMove");
		} else {
			animShip.Play("shipMoveBack");
			imgEye.enabled = false;
			animRiver.Play("riverMoveBack");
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
			// Step 0 ends once the slider reaches 33% of its maximum; with maxValue 10 that is a
			// value of 3.3.
			if(Mathf.Clamp(slider.value, 0, 0.34f  * slider.maxValue) >= 0.33f *  slider.maxValue){
				seqFlag = true;
				seq = 1;
			}
			break;
		case 1:
			// Step 1 ends at 66%. Step 2 has no check and stays until OnActiveLoading resets seq.
			if(Mathf.Clamp(slider.value, 0, 0.67f  * slider.maxValue) >= 0.66f *  slider.maxValue){
				seqFlag = true;
				seq = 2;
			}
			break;
		}
	}//Update	

	/// <summary>
	/// The step coroutines only wait 0.1 seconds and set no state; steps move only through the
	/// slider checks in Update.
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
