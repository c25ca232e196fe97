using UnityEngine;

// 로딩 씬 (load_run) 시작 : 같은 오브젝트의 계절 로딩 화면(ui_SeasonLoading)으로 다음 씬을 불러온다.
public class LoadingSceneStart : MonoBehaviour
{
	public string nextScene;

	void Start()
	{
		StartCoroutine(GetComponent<ui_SeasonLoading>().StartLoad(nextScene));
	}
}
