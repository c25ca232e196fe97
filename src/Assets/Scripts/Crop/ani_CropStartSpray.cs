using UnityEngine;

/// <summary>
/// 작물 / 가축 생산 시작 때 물 뿌리기 연출 : 지정 시간 동안 보여주고 멈춘다
/// </summary>
public class ani_CropStartSpray : MonoBehaviour
{
	public void Ani_Start( float sec )
	{
		CancelInvoke( "Ani_Stop" );
		gameObject.SetActive( true );
		Invoke( "Ani_Stop", sec );
	}

	public void Ani_Stop()
	{
		CancelInvoke( "Ani_Stop" );
		gameObject.SetActive( false );
	}

	public void Ani_Destroy()
	{
		Destroy( gameObject );
	}
}
