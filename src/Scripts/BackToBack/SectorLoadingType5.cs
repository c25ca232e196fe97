/*
 * Plays one loading screen whose animations and advertisement order follow a loading bar. Awake
 * wires up the child images and animators and the Slider found under the grandparent transform.
 * Start builds a shuffled order of the sector's advertisement indices. OnActiveLoading, sent in by
 * the transport manager, picks the outbound or return scene and arms the stage sequence, and
 * Update then starts a stage coroutine and advances it as the slider passes one third and then two
 * thirds of its range.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class SectorLoadingType5 : MonoBehaviour
{
	//--------------------------------------------------
	// Attribute
	//--------------------------------------------------
	public string sectorName;
	Transform panelGirl;
	Transform panelGirlBack;
	
	Animator animHand;
	Animator animTale;
	Animator animEye;
	Animator animAirplane;
	
	SectorInfo sectorInfo;
	/// <summary>
	/// Advertisement indices 0..n-1 in shuffled order, read in turn through curIndex.
	/// </summary>
	int[] adsRndTbl;
	int curIndex;
	
	//--------------------------------------------------
	// Animation Attribute
	//--------------------------------------------------
	Image imgBg;
    Image imgHand;
	Image imgGirl;
	Image imgTale;
	Image imgGirlBack;
	Image imgEye;
	Image imgAirplane;

	//--------------------------------------------------
	// Product Attribute
	//--------------------------------------------------
	Image productAds_00;
	Image productAds_01;
	Image productAds_02;

	Slider slider;
	
	//--------------------------------------------------
	// Methods
	//--------------------------------------------------	
	void Awake()
	{
		panelGirl = transform.FindChild("panel_girl");
		panelGirlBack = transform.FindChild("panel_girlBack");

		imgBg = transform.FindChild("background").GetComponent<Image>();
		imgHand = transform.FindChild("panel_girl/hand").GetComponent<Image>();
		imgGirl = transform.FindChild("panel_girl/puppyGirl").GetComponent<Image>();
		imgTale = transform.FindChild("panel_girlBack/tale").GetComponent<Image>();
		imgGirlBack = transform.FindChild("panel_girlBack/puppyGirl").GetComponent<Image>();
		imgEye = transform.FindChild("panel_girlBack/eye").GetComponent<Image>();
		imgAirplane = transform.FindChild("airPlane").GetComponent<Image>();

		animHand = transform.FindChild("panel_girl/hand").GetComponent<Animator>();
		animTale = transform.FindChild("panel_girlBack/tale").GetComponent<Animator>();
		animEye = transform.FindChild("panel_girlBack/eye").GetComponent<Animator>();
		animAirplane = transform.FindChild("airPlane").GetComponent<Animator>();

		// Speed scales inversely with the loading delay: a delay of 5 plays at speed 2, a delay of
		// 20 at speed 0.5.
		animHand.speed = 10/DataManager.Instance.LoadingDelay;
		animTale.speed = 10/DataManager.Instance.LoadingDelay;
		animEye.speed = 10/DataManager.Instance.LoadingDelay;
		animAirplane.speed = 10/DataManager.Instance.LoadingDelay;

		imgBg.sprite = Resources.Load<Sprite>("Loading/Texture/SectorLoading_05/plane_all_base");
		imgHand.sprite = Resources.Load<Sprite>("Loading/Texture/SectorLoading_05/go_hand1");
		imgGirl.sprite = Resources.Load<Sprite>("Loading/Texture/SectorLoading_05/go_anibase");
		imgTale.sprite = Resources.Load<Sprite>("Loading/Texture/SectorLoading_05/come_tail3");
		imgGirlBack.sprite = Resources.Load<Sprite>("Loading/Texture/SectorLoading_05/come_anibase");
		imgEye.sprite = Resources.Load<Sprite>("Loading/Texture/SectorLoading_05/come_eyes1");
		imgAirplane.sprite = Resources.Load<Sprite>("Loading/Texture/SectorLoading_05/all_plane");

		//Ad
		productAds_00 = transform.FindChild("panel_ads/productAds_00").GetComponent<Image>();
		productAds_01 = transform.FindChild("panel_ads/productAds_01").GetComponent<Image>();
		productAds_02 = transform.FindChild("panel_ads/productAds_02").GetComponent<Image>();

		// The Slider sits under the grandparent transform, so this screen must keep that depth in
		// the hierarchy.
		slider = transform.parent.parent.FindChild("Slider").gameObject.GetComponent<Slider>();
		
		imgBg.enabled = true;
		imgHand.enabled = true;
		imgGirl.enabled = true;
		imgTale.enabled = true;
		imgGirlBack.enabled = true;
		imgEye.enabled = true;
		imgAirplane.enabled = true;

		seq = 0;
		seqFlag = false;
	}
	void Start()
	{
		sectorInfo = CityDataManager.GetSectorByName(sectorName);
		if (sectorInfo == null)
			Debug.Log(this.name + " sector loading fail!");

		// Start from the order 0, 1, ..., n-1 so each index is present exactly once before
		// shuffling.
		adsRndTbl = new int[sectorInfo.Advertisements.Length];
		for(int i = 0; i < adsRndTbl.Length; i++)
		{
			adsRndTbl[i] = i;
		}
		initRandomTable();
	}
	void initRandomTable()
	{
		curIndex = 0;

		int randIndex;
		int tempValue;
		System.Random rndInst = new System.Random();

		// Each slot is swapped with a random slot anywhere in the table, and swaps keep every
		// index present once: with 3 entries, [0,1,2] might become [2,0,1].
		for( int i = 0; i < adsRndTbl.Length; i++ )
		{
			randIndex = rndInst.Next(adsRndTbl.Length);
			
			tempValue = adsRndTbl[i];
			adsRndTbl[i] = adsRndTbl[randIndex];
			adsRndTbl[randIndex] = tempValue;
		}
	}
	int getIndexFromRndTbl()
	{
		// Once every index has been handed out, reshuffle and restart at 0, so no index repeats
		// within one pass.
		if( curIndex >= adsRndTbl.Length )
		{
			initRandomTable();
		}
		
		return adsRndTbl[curIndex++];
	}
	
	//--------------------------------------------------
	// Consume Method
	//--------------------------------------------------
	public void OnActiveLoading(bool isEnter)
	{
		// Stopping coroutines and resetting seq to 0 with seqFlag set makes the next Update start
		// over at ActiveStage0, even if a previous run had reached a later stage.
		StopAllCoroutines();
		
		seq = 0;
		seqFlag = true;
		
		// true shows the front panel with the hand and the outbound plane; false shows the back
		// panel with tail, eyes and the return flight.
		if (isEnter)
		{
			panelGirl.gameObject.SetActive(true);
			panelGirlBack.gameObject.SetActive(false);

			animHand.Play("handAction");	
			animAirplane.Play("airPlaneFly");
		}
		else
		{
			panelGirlBack.gameObject.SetActive(true);
			panelGirl.gameObject.SetActive(false);

			animTale.Play("taleAction");	
			animEye.Play("eyeAction");	
			animAirplane.Play("airPlaneFlyBack");
		}
	}
	
	//--------------------------------------------------
	// Animation Method
	//--------------------------------------------------
	int seq;
	bool seqFlag;
	void Update()
	{
		if (seqFlag)
		{
			// seqFlag is a one-shot trigger, cleared here so each stage's coroutine starts only
			// once.
			seqFlag = false;
			switch(seq)
			{
			case 0: StartCoroutine("ActiveStage0"); break;
			case 1: StartCoroutine("ActiveStage1"); break;
			case 2: StartCoroutine("ActiveStage2"); break;		
			}
		}
		
		// The clamp ceiling sits above each threshold, so clamping never changes the outcome: with
		// maxValue 1 and value 0.5, seq 0 clamps to 0.34, passes 0.33 and moves to seq 1, while
		// seq 1 clamps to 0.5, fails 0.66 and waits. seq 2 has no exit.
		switch(seq)
		{
		case 0: if (Mathf.Clamp(slider.value, 0, 0.34f * slider.maxValue) >= 0.33f * slider.maxValue) { seqFlag = true; seq = 1; } break;
		case 1: if (Mathf.Clamp(slider.value, 0, 0.67f * slider.maxValue) >= 0.66f * slider.maxValue) { seqFlag = true; seq = 2; } break;
		}
	}
	
	/// <summary>
	/// Each stage coroutine only waits 0.1 seconds and changes no state.
	/// </summary>
	IEnumerator ActiveStage0()
	{
		yield return new WaitForSeconds(0.1f);
	}
	IEnumerator ActiveStage1()
	{
		yield return new WaitForSeconds(0.1f);
	}
	IEnumerator ActiveStage2()
	{
		yield return new WaitForSeconds(0.1f);
	}
}
