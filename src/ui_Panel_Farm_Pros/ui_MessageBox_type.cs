/*
 * Switches a message box between three layouts held in type: index 0 with two buttons, index 1
 * with two buttons and a cash amount, and index 2 with one button. It fills the title, memo and
 * button captions from SceneManager's MsgBox and falls back to language strings when a caption is
 * empty. type needs at least three entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_MessageBox_type : MonoBehaviour
{
	public GameObject[] type;
	public Text szCash;

	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Shows only layout 0. SetText runs afterwards because it picks the caption paths from
	/// whichever layout is active.
	/// </summary>
	public void SetTypeDefault()
	{
		for(int i = 0; i < type.Length; i ++)
		{
			if( i == 0 )
			{
				type[i].SetActive(true);
			}
			else
			{
				type[i].SetActive(false);
			}
		}
		SetText();
	}

	public void SetTypeCash(long nCash)
	{
		for(int i = 0; i < type.Length; i ++)
		{
			if( i == 1 )
			{
				type[i].SetActive(true);
			}
			else
			{
				type[i].SetActive(false);
			}
		}
		// The amount is written as plain digits, without separators.
		szCash.text = nCash.ToString();

		SetText();
	}

	public void SetType1Btn()
	{
		for(int i = 0; i < type.Length; i ++)
		{
			if( i == 2 )
			{
				type[i].SetActive(true);
			}
			else
			{
				type[i].SetActive(false);
			}
		}

		SetText();
	}

	/// <summary>
	/// The one-button layout has only a yes answer, so tapping outside counts as yes there and as
	/// no otherwise.
	/// </summary>
	public void OutsideClose()
	{
		if (type[2].activeSelf)
			SceneManager.Instance().MessageBox_Yes();
		else
			SceneManager.Instance().MessageBox_No();
	}

	void SetText()
	{
		// Does nothing without MsgBox data. Only the title child is checked for null; the memo and
		// button children are looked up directly.
		if (SceneManager.Instance().MsgBox != null)
		{
			if (gameObject.transform.FindChild("Backboard/TextTitle") != null)
			{
				Text szTitle = gameObject.transform.FindChild("Backboard/TextTitle").gameObject.GetComponent<Text>();
				szTitle.text = SceneManager.Instance().MsgBox.title;
			}

			Text szMemo = gameObject.transform.FindChild("Backboard/TextMemo").gameObject.GetComponent<Text>();
			szMemo.text = SceneManager.Instance().MsgBox.memo;

			if (type[0].activeSelf)
			{
				Text szYes = gameObject.transform.FindChild("Backboard/Default/BtnYes/Text").gameObject.GetComponent<Text>();
				Text szNo = gameObject.transform.FindChild("Backboard/Default/BtnNo/Text").gameObject.GetComponent<Text>();

				szYes.text = SceneManager.Instance().MsgBox.szYes;
				szNo.text = SceneManager.Instance().MsgBox.szNo;

				// Empty captions are replaced by language strings, so callers may pass empty
				// strings to get the default labels.
				if( szYes.text == string.Empty )
				{
					szYes.text = DataManager.Instance.GetLangString("200000006");
				}
				if( szNo.text == string.Empty )
				{
					szNo.text = DataManager.Instance.GetLangString("200000007");
				}
			}
			else if (type[1].activeSelf)
			{
				Text szYes = gameObject.transform.FindChild("Backboard/Cash/BtnYes/Text").gameObject.GetComponent<Text>();
				Text szNo = gameObject.transform.FindChild("Backboard/Cash/BtnNo/Text").gameObject.GetComponent<Text>();

				szYes.text = SceneManager.Instance().MsgBox.szYes;
				szNo.text = SceneManager.Instance().MsgBox.szNo;

				if( szYes.text == string.Empty )
				{
					szYes.text = DataManager.Instance.GetLangString("200000006");
				}
				if( szNo.text == string.Empty )
				{
					szNo.text = DataManager.Instance.GetLangString("200000007");
				}
			}
			else if (type[2].activeSelf)
			{
				Text szYes = gameObject.transform.FindChild("Backboard/OneBtn/BtnYes/Text").gameObject.GetComponent<Text>();
				szYes.text = SceneManager.Instance().MsgBox.szYes;
				
				if( szYes.text == string.Empty )
				{
					szYes.text = DataManager.Instance.GetLangString("200000006");
				}
			}
		}
	}
}
