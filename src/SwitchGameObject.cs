using UnityEngine;

/// <summary>
/// Serializable so that arrays of these can be edited and saved in the Inspector.
/// </summary>
[System.Serializable]
public class EndWorkItem
{
	public string id;
	public GameObject Icon;
}

/// <summary>
/// Serializable so it can be embedded as an Inspector-edited field of a MonoBehaviour.
/// </summary>
[System.Serializable]
public class SwitchGameObject
{
	public GameObject EffectCreator;                  // 제작 이펙트
	public GameObject EffectComplete;                 // 완성 이펙트
	public EndWorkItem[] Item;
	public GameObject MenuCreate;                 // 제작 메뉴
	public GameObject MenuSelect;                      // 제작 결과물 선택 메뉴
	public GameObject MenuMove; 										// 움직임 설정 메뉴
}
