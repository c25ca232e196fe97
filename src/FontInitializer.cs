/*
 * When the object wakes, gives its Text component a font chosen by DataManager.LanguageType.
 * English, US English and SPENISH get Arial, while Korean, Japanese, Chinese and any unlisted
 * value get Nanum. An object without a Text component is left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class FontInitializer : MonoBehaviour {
	private Text txtTarget;

	void Awake() {
		txtTarget = GetComponent<Text>();

		if(txtTarget == null)
			return;

		switch(DataManager.Instance.LanguageType)
		{
			case (int)LANGUAGE.KOREAN:
				txtTarget.font = FontManager.Instance.fontNanum;
				break;
			case (int)LANGUAGE.JAPANESE:
				txtTarget.font = FontManager.Instance.fontNanum;
				break;
			case (int)LANGUAGE.CHINESE:
				txtTarget.font = FontManager.Instance.fontNanum;
				break;
			case (int)LANGUAGE.ENGLISH:
				txtTarget.font = FontManager.Instance.fontArial;
				break;
			case (int)LANGUAGE.ENGLISH_US:
				txtTarget.font = FontManager.Instance.fontArial;
				break;
			case (int)LANGUAGE.SPENISH:
				txtTarget.font = FontManager.Instance.fontArial;
				break;
			default:
				txtTarget.font = FontManager.Instance.fontNanum;
				break;
		}
	}
}
