using UnityEngine;
using UnityEngine.UI;

public class LoadingPanelManager : MonoBehaviour {
	/// <summary>
	/// 연출 순서 설정. 1. LoadingType 2. Sector 3, Town
	/// </summary>
	CanvasGroup[]	sectorLoad;

	void Awake () {
		// The child order sets the index used by OnSectorLoading and OnTownLoading, and
		// OnGameLoading always uses the last group.
		sectorLoad = GetComponentsInChildren<CanvasGroup>();
		for(int i = 0; i < sectorLoad.Length;  ++i){
			sectorLoad[i].alpha = 0.0f;
			sectorLoad[i].interactable = false;
			sectorLoad[i].blocksRaycasts = false;
			// Every group starts hidden and ignores input until one of the loading calls shows it.
			sectorLoad[i].gameObject.SetActive(false);
		}
	}

	void Start () {
	
	}

	public void OnGameLoading(){
		// j is the last index, so this hides every group except the last one, which is shown next.
		for(int i = 0, j = sectorLoad.Length - 1; i < j;  ++i){
			sectorLoad[i].gameObject.SetActive(false);
			sectorLoad[i].alpha = 0.0f;	
		}

		// This throws if there are no CanvasGroup children.
		sectorLoad[sectorLoad.Length - 1].gameObject.SetActive(true);
		sectorLoad[sectorLoad.Length - 1].alpha = 1.0f;
		sectorLoad[sectorLoad.Length - 1].SendMessage("OnActiveLoading");
	}

	/// <summary>
	/// 섹터 로딩 함수-> 무슨 컨텐츠 즉 섹터인데 무슨 타입의 로딩 화면을 보여줄지 결정
	/// </summary>
	/// <param name="index">타입 번호</param>
	public void OnSectorLoading(int index){
		// Out-of-range indices are logged and ignored, and the current panel state stays as it
		// was.
		if(0 > index || sectorLoad.Length <= index){
			Debug.LogError(name + " index range is over!");
			return;
		}
		
		for(int i = 0; i < sectorLoad.Length ; ++i){
			if(i == index){
				sectorLoad[i].gameObject.SetActive(true);
				sectorLoad[i].alpha = 1.0f;	
				// true marks entering a sector, so the receiver plays its enter animation.
				// OnTownLoading passes false for leaving.
				sectorLoad[i].SendMessage("OnActiveLoading", true);
			}else{
				sectorLoad[i].alpha = 0.0f;
				sectorLoad[i].gameObject.SetActive(false);
			}
		}
	}//OnSectorLoading

	/// <summary>
	/// 섹터로 돌아갈때(나갈때) 호출되는 함수
	/// </summary>
	/// <param name="index">타입번호</param>
	public void OnTownLoading(int index){
		if(0 > index || sectorLoad.Length <= index){
			Debug.LogError(name + " index range is over!");
			return;
		}
		
		for(int i = 0; i < sectorLoad.Length ; ++i){
			if(i == index){
				sectorLoad[i].gameObject.SetActive(true);
				sectorLoad[i].alpha = 1.0f;	
				sectorLoad[i].SendMessage("OnActiveLoading", false);
			}else{
				sectorLoad[i].alpha = 0.0f;
				sectorLoad[i].gameObject.SetActive(false);
			}
		}
	}//OnTownLoading

}//class LoadingPanelManager
