using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class CtrlTutorial : MonoBehaviour
{
	public InputField tempNick;
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Steps 0–6 draw Tutorial_0 to Tutorial_6 and 99 ends the tutorial. Any other value draws
	/// nothing.
	/// </summary>
	public void NextTutorial( int idx )
	{
		if( idx == 0 )
		{
			//  인트로 -> 국가 선택
			SceneManager.Instance().DrawGUI( SceneUI.Tutorial_0 );
		}
		if( idx == 1 )
		{
			//  국가선택 -> 이벤트
			SceneManager.Instance().DrawGUI( SceneUI.Tutorial_1 );
		}
		if( idx == 2 )
		{
			//  튜토리얼 : 이벤트 -> 건축
			SceneManager.Instance().DrawGUI( SceneUI.Tutorial_2 );
		}
		if( idx == 3 )
		{
			//  튜토리얼 : 건축(확인) -> 건축(헛간선택)
			SceneManager.Instance().DrawGUI( SceneUI.Tutorial_3 );
		}
		if( idx == 4 )
		{
			//  튜토리얼 : 건축(헛간선택) -> 농부랜덤
			SceneManager.Instance().DrawGUI( SceneUI.Tutorial_4 );
		}
		if( idx == 5 )
		{
			//  튜토리얼 : 농부 랜덤 -> 프로필 선택
			SceneManager.Instance().DrawGUI( SceneUI.Tutorial_5 );
		}
		if( idx == 6 )
		{
			//  튜토리얼 : 프로필 선택 -> 닉네임 입력
			SceneManager.Instance().DrawGUI( SceneUI.Tutorial_6 );
		}
		if( idx == 99 )
		{
			//  튜토리얼 완료( 닉네임 입력 ) -> 게임시작
			SceneManager.Instance().DrawGUI( SceneUI.Tutorial_End );
		}
	}

	public void CheckNickName()
	{
		string tempStr = tempNick.text.Trim();
		// Keeps only ASCII letters, digits and Hangul syllables, dropping inner spaces too; "
		// Kim_01 " becomes "Kim01".
		tempStr = Regex.Replace( tempStr, @"[^a-zA-Z0-9가-힣]", string.Empty );
		// A name left empty after filtering keeps the current screen. Otherwise the cleaned text
		// is written back before the town GUI opens.
		if( tempStr != string.Empty )
		{
			tempNick.text = tempStr;

			SceneManager.Instance().DrawGUI( SceneUI.Town_Default );
		}
	}

}
