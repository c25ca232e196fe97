using UnityEngine;

/// <summary>
/// 도시 기본 화면 (UI/Panel_City/DefaultUI) : CityMain 이 보내는 페이지 메시지를 받아 지도, 마을 이동 팝업, 옵션을 열고 닫는다
/// 옵션 팝업(ui_option_popup)은 이 오브젝트의 자식이며, 닫히면 도시 풍경으로 돌아간다
/// </summary>
public class DefaultUIManager : MonoBehaviour
{
	public GameObject MapPage;			// 지도
	public GameObject TownPopup;		// 마을로 돌아가기 팝업

	GameObject GetOption()
	{
		return GetComponentInChildren<ui_option_popup>( true ).gameObject;
	}

	void ClosePages()
	{
		MapPage.SetActive( false );
		TownPopup.SetActive( false );
		GetOption().SetActive( false );
	}

	public void OnLandscapePage()
	{
		ClosePages();
	}

	public void OnMapPage()
	{
		ClosePages();
		MapPage.SetActive( true );
	}

	public void OnTownPopupPage()
	{
		ClosePages();
		TownPopup.SetActive( true );
	}

	public void OnOpenOption()
	{
		ClosePages();
		GameObject option = GetOption();
		option.SetActive( true );
		option.SendMessage( "Init" );
		SoundManager.Instance.PlaySound( FxSoundType.Farm_fx_Openbox );
	}

	public void OnCloseOption()
	{
		GameObject.Find( "CityManager" ).GetComponent<CityMain>().SetCityUI( CityUI.Landscape );
	}
}
