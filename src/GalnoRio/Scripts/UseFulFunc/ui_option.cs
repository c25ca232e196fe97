/*
 * Copies stored options into the panel's toggles and slider and asks for confirmation before
 * deleting user data. The message box receives "MB_Yes_Delete" and this object, and MB_Yes_Delete
 * then asks NetworkManager to delete the data.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_option : MonoBehaviour {
	public Toggle isOnSound;
	public Slider isSoundVolum;
	public Toggle isOnFxSound;
	public Toggle isOnVibrate;
	public Toggle isOnAlim;

// Use this for initialization
void Start () {
	
}

// Update is called once per frame
void Update () {
	
}

public void Init()
{
    this.isOnSound.isOn        = DataManager.Instance._option.isBGM;
    // float.Parse uses the current culture and throws FormatException if the stored volume string
    // is not numeric.
    this.isSoundVolum.value    = float.Parse(DataManager.Instance._option.bgmVolum);
    this.isOnFxSound.isOn      = DataManager.Instance._option.isFxSound;
    this.isOnVibrate.isOn      = DataManager.Instance._option.isVibrate;
    this.isOnAlim.isOn         = DataManager.Instance._option.isAlim;
}

public void DeleteUserInfo()
{
    SceneManager.Instance().MessageBox("(주의) 유저 데이터를 초기화 하시겠습니까? 삭제된 데이터는 복원되지 않습니다.", "MB_Yes_Delete", string.Empty, this.gameObject);
}

public void MB_Yes_Delete()
{
    NetworkManager.Instance().DeleteUserData();
}
}
