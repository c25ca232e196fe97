using UnityEngine;

/// <summary>
/// 언어별 글꼴 (FontInitializer 가 사용)
/// </summary>
public class FontManager : MonoBehaviour
{
	private static FontManager s_data = null;
	public static FontManager Instance
	{
		get{
			if ( s_data == null )
				s_data = FindObjectOfType( typeof( FontManager ) ) as FontManager;
			if ( s_data == null )
			{
				GameObject go = new GameObject( "FontManager" );
				s_data = go.AddComponent( typeof( FontManager ) ) as FontManager;
			}
			return s_data;
		}
	}

	public Font fontArial;		// 영어, 스페인어
	public Font fontNanum;		// 한국어, 일본어, 중국어
}
