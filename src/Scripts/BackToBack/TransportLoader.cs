using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 이동 씬(BackToFarm)의 로더 (TransportManager.targetLoader) : 로딩 바를 채우고,
/// 로딩 연출이 끝나면(OverDelay) 가는 곳의 씬을 부른다 (DataManager.toWhere 0 : 농장 "run", 1 : 도시 "SceneCityMain")
/// </summary>
public class TransportLoader : MonoBehaviour
{
	public Slider slider;		// SectorLoadingType 들이 단계를 읽는다

	void Update()
	{
		slider.value += Time.deltaTime / DataManager.Instance.LoadingDelay;
	}

	void OverDelay()
	{
		Application.LoadLevel( DataManager.Instance.toWhere == 1 ? "SceneCityMain" : "run" );
	}
}
