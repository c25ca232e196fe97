/// <summary>
/// 도시 화면의 공용 상태 (BuildingControl, CameraControl 이 읽는다)
/// </summary>
public class CityManager
{
	public static float duration = 1.0f;					// 카메라 / 건물 색 전환 시간(초)
	public static CityState cityState;						// WaitNextStep 이면 건물 터치 무시
	public static CityUI cityUI = CityUI.UIDeactive;		// UI 가 없을 때(UIDeactive)만 건물 터치
}
