/*
 * Drives one sector loading screen on a timer. Awake caches the animator, background and shared
 * slider. Start builds a shuffled table of advertisement indexes for the named sector, and
 * OnActiveLoading restarts a three-step loop. Update starts one coroutine whenever seqFlag is set;
 * each coroutine waits, then sets the next step and the flag, so steps run 0, 1, 2, 0 with no end.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class SectorLoadingType0 : MonoBehaviour {
	/// <summary>
	/// 스테이지별 이미지.
	/// </summary>
	Sprite[]			stagesImg;
	/// <summary>
	/// 진행바 돌아가는 애니메이션
	/// </summary>
	Animator			anim;
	/// <summary>
	///  배너 광고 정보.
	/// </summary>
	public string	sectorName;
	SectorInfo		sectorInfo;
	int[]			adsRndTbl;
	int				curIndex;

	Image			background;
	Image			productAds_00;
	Image			productAds_01;
	Slider			slider;
	
	int				seq;
	bool			seqFlag;
	float			delay;

//-----------------------------------------------------------------
//unity function
//-----------------------------------------------------------------
	void Awake () {
		stagesImg = Resources.LoadAll<Sprite>("Loading/Texture/SectorLoading_00");

		anim = transform.FindChild("pros").GetComponent<Animator>();
		anim.speed = 10.0f / DataManager.Instance.LoadingDelay;	
		background = GetComponentInChildren<Image>();
		// The slider is found under this object's grandparent, so this panel must sit two levels
		// below the object that holds the slider.
		slider = transform.parent.parent.FindChild("Slider").gameObject.GetComponent<Slider>();

		// The loaded folder must yield at least seven sprites for this index.
		background.sprite = stagesImg[6];

		background.enabled = true;

		seq = 0;
		seqFlag = false;
		// Each of the three steps waits a third of LoadingDelay, so a full cycle takes about
		// LoadingDelay; with a delay of 3 each step waits 0.99 seconds.
		delay = DataManager.Instance.LoadingDelay * 0.33f;
	}

	void Start(){
		sectorInfo = CityDataManager.GetSectorByName(sectorName);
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
			// Each slot is swapped with a slot picked from the whole table, so the table stays a
			// permutation of 0 to length - 1.
			index = rnd.Next(adsRndTbl.Length);
			value = adsRndTbl[i];
			adsRndTbl[i] = adsRndTbl[index];
			adsRndTbl[index] = value;
		}
	}
	
	int getIndexFromRndTbl(){
		// Once every index has been handed out, the table is reshuffled and curIndex returns to 0,
		// so no index repeats within one pass.
		if (curIndex >= adsRndTbl.Length) {
			initRandomTable();
		}
		return adsRndTbl[curIndex++];
	}

	public void OnActiveLoading(bool isEnter){
		// Stopping coroutines first keeps a loop from an earlier call from changing seq and
		// seqFlag after this reset.
		StopAllCoroutines();
		seq = 0;
		seqFlag = true;

		if (isEnter) {
			anim.Play("prosComeIn");
		} else {
			anim.Play("prosComeOut");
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
	}//Update	

	IEnumerator ActiveStage0(){
		yield return new WaitForSeconds(delay);
		seqFlag = true;
		seq = 1;
	}

	IEnumerator ActiveStage1(){
		yield return new WaitForSeconds(delay);
		seqFlag = true;
		seq = 2;
	}

	IEnumerator ActiveStage2(){
		yield return new WaitForSeconds(delay);
		seqFlag = true;
		seq = 0;
	}
}
