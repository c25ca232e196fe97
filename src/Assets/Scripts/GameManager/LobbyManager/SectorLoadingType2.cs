/*
 * Drives a sector loading screen with a landscape, train and zzz image and four advertisement
 * panels. Awake caches these and the shared slider and assigns the first three sprites of its
 * folder. Start shuffles advertisement indexes for the named sector. OnActiveLoading resets to
 * step 0 and plays the landscape clip for the chosen direction. Update then advances the step from
 * 0 to 1 at 33% of the slider's maximum and from 1 to 2 at 66%.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class SectorLoadingType2 : MonoBehaviour {
	/// <summary>
	/// 스테이지별 이미지.
	/// </summary>
	Sprite[]			stagesImg;
	/// <summary>
	/// 스테이지별 배경 애니메이션
	/// </summary>
	Animator			animLandscape;

	public string sectorName;
	SectorInfo	sectorInfo;
	int[]		adsRndTbl;
	int			curIndex;

	Image			landscape;
	Image			train;
	Image			zzz;

	/// <summary>
	/// ui
	/// </summary>
	Image			adsPanel_00;
	Image			adsPanel_01;
	Image			adsPanel_02;
	Image			adsPanel_03;
	/// <summary>
	/// 광고 이미지. 이미지는 여러개가 필요.(최대 4개)
	/// </summary>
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
		stagesImg = Resources.LoadAll<Sprite>("Loading/Texture/SectorLoading_02");

		animLandscape = transform.FindChild("landscape").GetComponent<Animator>();
		// Only the landscape has an animator; a clip ten seconds long at normal speed ends in
		// LoadingDelay seconds.
		animLandscape.speed = 10.0f / DataManager.Instance.LoadingDelay;	
		landscape = transform.FindChild("landscape").GetComponent<Image>();
		train = transform.FindChild("train").GetComponent<Image>();
		zzz = transform.FindChild("zzz").GetComponent<Image>();
		adsPanel_00 = transform.FindChild("adsPanel_00").GetComponent<Image>();
		adsPanel_01 = transform.FindChild("adsPanel_01").GetComponent<Image>();
		adsPanel_02 = transform.FindChild("adsPanel_02").GetComponent<Image>();
		adsPanel_03 = transform.FindChild("adsPanel_03").GetComponent<Image>();
		// Each advertisement image is the productAds child of its own panel, giving four panels
		// and four images.
		productAds_00 = transform.FindChild("adsPanel_00/productAds").GetComponent<Image>();
		productAds_01 = transform.FindChild("adsPanel_01/productAds").GetComponent<Image>();
		productAds_02 = transform.FindChild("adsPanel_02/productAds").GetComponent<Image>();
		productAds_03 = transform.FindChild("adsPanel_03/productAds").GetComponent<Image>();

		slider = transform.parent.parent.FindChild("Slider").gameObject.GetComponent<Slider>();

		
		// The loaded folder must yield at least three sprites, assigned in order to landscape,
		// train and zzz.
		landscape.sprite = stagesImg[0];
		train.sprite = stagesImg[1];
		zzz.sprite = stagesImg[2];
		
		landscape.enabled = true;
		train.enabled = true;
		zzz.enabled = true;

		seq = 0;
		seqFlag = false;
	}

	void Start(){
		sectorInfo = CityDataManager.GetSectorByName(sectorName);
		if(null == sectorInfo){
			Debug.Log(name + " sector loading fail!");
			return;
		}

		// The table is sized to the sector's advertisement count, with one slot for each
		// advertisement index.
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
			// With three advertisements the table starts as 0, 1, 2 and might become 2, 0, 1.
			// getIndexFromRndTbl then returns 2, 0 and 1, and reshuffles on the fourth call.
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
			// Entering plays VibrationBack and leaving plays Vibration, both on the landscape
			// animator.
			animLandscape.Play("VibrationBack");
		} else {
			animLandscape.Play("Vibration");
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
			// Step 0 ends once the slider reaches 33% of its maximum; with maxValue 100 that is a
			// value of 33.
			if(Mathf.Clamp(slider.value, 0, 0.34f  * slider.maxValue) >= 0.33f *  slider.maxValue){
				seqFlag = true;
				seq = 1;
			}
			break;
		case 1:
			// Step 1 ends at 66% of the maximum. Step 2 has no check and lasts until
			// OnActiveLoading resets seq.
			if(Mathf.Clamp(slider.value, 0, 0.67f  * slider.maxValue) >= 0.66f *  slider.maxValue){
				seqFlag = true;
				seq = 2;
			}
			break;
		}
	}//Update	

	/// <summary>
	/// The step coroutines only wait 0.1 seconds and change nothing.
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
