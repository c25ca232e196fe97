/*
 * Drives one sector loading screen whose steps follow the shared slider instead of a timer. Awake
 * caches two animators, the images and the slider, and Start shuffles advertisement indexes for
 * the named sector. OnActiveLoading resets to step 0 and starts the animations. Update moves seq
 * from 0 to 1 once the slider reaches 33% of its maximum, and from 1 to 2 at 66%. Step 2 lasts
 * until the next OnActiveLoading, and each step change sets seqFlag, which starts that step's
 * coroutine.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class SectorLoadingType1 : MonoBehaviour {
	/// <summary>
	/// 스테이지별 이미지.
	/// </summary>
	Sprite[]			stagesImg;
	/// <summary>
	/// 스테이지별 자전거 모션.
	/// </summary>
	Animator			animPros;
	Animator			animWooden;

	public string sectorName;
	SectorInfo	sectorInfo;
	int[]		adsRndTbl;
	int			curIndex;

	Image			background;
	Image			pros;

	Image			productAds_00;
	Image			productAds_01;
	Image			productAds_02;
	Image			productAds_03;
	Slider			slider;
	
	int				seq;
	bool			seqFlag;


//-----------------------------------------------------------------
//unity function
//-----------------------------------------------------------------
	void Awake () {
		stagesImg = Resources.LoadAll<Sprite>("Loading/Texture/SectorLoading_01");

		animPros = transform.FindChild("background/pros").GetComponent<Animator>();
		animWooden = transform.FindChild("background").GetComponent<Animator>();
		// Both animators get the same speed, so each one finishes a clip that is ten seconds long
		// at normal speed in LoadingDelay seconds.
		animPros.speed = 10.0f / DataManager.Instance.LoadingDelay;	
		animWooden.speed = 10.0f / DataManager.Instance.LoadingDelay;	
		background = transform.FindChild("background").GetComponentInChildren<Image>();
		pros = transform.FindChild("background/pros").GetComponentInChildren<Image>();
		slider = transform.parent.parent.FindChild("Slider").gameObject.GetComponent<Slider>();

		// The loaded folder must yield at least two sprites: the first goes to the background and
		// the second to pros.
		background.sprite = stagesImg[0];
		pros.sprite = stagesImg[1];

		background.enabled = true;
		pros.enabled = true;

		seq = 0;
		seqFlag = false;
	}

	void Start(){
		sectorInfo = CityDataManager.GetSectorByName(sectorName);
		// When no sector has this name, Start logs and returns, leaving adsRndTbl unset.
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
			// This is the same in-place shuffle as the other loading types: each slot is swapped
			// with a random slot from the whole table.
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

		// Entering and leaving play the same two clips.
		if (isEnter) {
			animPros.Play("bikeMove");
			animWooden.Play("woodPanelMove");
		} else {
			animPros.Play("bikeMove");
			animWooden.Play("woodPanelMove");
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
			// Clamping the value to 34% of the maximum still lets it pass the 33% check. With
			// maxValue 1 and a value of 0.5, the clamp gives 0.34, which is at least 0.33, so step
			// 1 begins.
			if(Mathf.Clamp(slider.value, 0, 0.34f  * slider.maxValue) >= 0.33f *  slider.maxValue){
				seqFlag = true;
				seq = 1;
			}
			break;
		case 1:
			if(Mathf.Clamp(slider.value, 0, 0.67f  * slider.maxValue) >= 0.66f *  slider.maxValue){
				seqFlag = true;
				seq = 2;
			}
			break;
		}
	}//Update	

	/// <summary>
	/// The step coroutines only wait 0.1 seconds and change no state; step order comes from the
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
