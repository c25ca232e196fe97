/*
 * Shows one of several loading screens, each a CanvasGroup under this object, and tells it the
 * direction of travel. Start reads the destination and transport index from DataManager, activates
 * the matching screen and schedules OverDelay, which relays to targetLoader once the delay ends.
 */
using UnityEngine;

public class TransportManager : MonoBehaviour
{
	//--------------------------------------------------
	// Attribute
	//--------------------------------------------------
	CanvasGroup[] sectorLoad;
	public Transform targetLoader;

	//--------------------------------------------------
	// Methods
	//--------------------------------------------------
	void Awake()
	{
		// The order of this array is what index and the last-entry rule refer to; every group
		// starts hidden and inactive.
		sectorLoad = GetComponentsInChildren<CanvasGroup>();
		for( int i = 0; i < sectorLoad.Length; i++ )
		{
			sectorLoad[i].alpha = 0;
			sectorLoad[i].interactable = false;
			sectorLoad[i].blocksRaycasts = false;
			sectorLoad[i].gameObject.SetActive(false);
		}
	}
	void Start()
	{
		if (DataManager.Instance.toWhere == 0)	
		{
			Debug.Log("Go Farm");
			OnTownLoading(DataManager.Instance.currentTransport);
			// Farm trips wait a hundredth of LoadingDelay (100 gives 1 second), city trips the
			// full delay; any other toWhere does nothing.
			Invoke("OverDelay", DataManager.Instance.LoadingDelay*0.01f);
		}
		else if (DataManager.Instance.toWhere == 1)
		{
			Debug.Log("Go City");
			OnSectorLoading(DataManager.Instance.currentTransport);
			Invoke("OverDelay", DataManager.Instance.LoadingDelay);
		}
	}
	public void OnGameLoading()
	{
		// The last group is reserved for game loading; all others are hidden.
		for( int i = 0; i < sectorLoad.Length-1; i++ )
		{
			sectorLoad[i].gameObject.SetActive(false);
			sectorLoad[i].alpha = 0;
		}

		sectorLoad[sectorLoad.Length-1].gameObject.SetActive(true);
		sectorLoad[sectorLoad.Length-1].alpha = 1;
		sectorLoad[sectorLoad.Length-1].SendMessage("OnActiveLoading");
	}
	public void OnSectorLoading(int index)
	{
		// An out-of-range index logs an error and leaves every group unchanged.
		if (index < 0 || index >= sectorLoad.Length)
		{
			Debug.LogError(this.name + " index range is over!");
			return;
		}

		for( int i = 0; i < sectorLoad.Length; i++ )
		{
			if (index == i)
			{
				sectorLoad[i].gameObject.SetActive(true);
				sectorLoad[i].alpha = 1;
				// true marks the city trip; OnTownLoading sends false and is otherwise the same.
				sectorLoad[i].SendMessage("OnActiveLoading", true);
			}
			else
			{				
				sectorLoad[i].alpha = 0;
				sectorLoad[i].gameObject.SetActive(false);
			}
		}
	}
	public void OnTownLoading(int index)
	{
		if (index < 0 || index >= sectorLoad.Length)
		{
			Debug.LogError(this.name + " index range is over!");
			return;
		}
		
		for( int i = 0; i < sectorLoad.Length; i++ )
		{
			if (index == i)
			{
				sectorLoad[i].gameObject.SetActive(true);
				sectorLoad[i].alpha = 1;
				sectorLoad[i].SendMessage("OnActiveLoading", false);
			}
			else
			{				
				sectorLoad[i].alpha = 0;
				sectorLoad[i].gameObject.SetActive(false);
			}
		}
	}
	void OverDelay()
	{
		targetLoader.SendMessage("OverDelay");
	}
}
