/*
 * Every frame, after other updates, rewrites one UI Text with the value chosen by _type: coin,
 * cash or heart counts with thousands separators, the nickname, a message box memo, or fatigue as
 * current/max. The counts are held as strings in the shared user info, and a stored value of
 * "long" is written back there as "0" before display. The heart text also switches colour against
 * the heart limit. GetCommaString handles the separator formatting for the three counts.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateTextNumber : MonoBehaviour
{
    /// <summary>
    /// Picks the value to display. None skips all work, so the text keeps whatever it last held.
    /// </summary>
    public TownUI_TextType _type;
    public Text _text;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void LateUpdate()
    {
        Color textHeartColor = new Color();

        if (_type == TownUI_TextType.None)
            return;
        else if (_type == TownUI_TextType.Coin)
        {
            // The reset writes into the shared user info, not a local copy, so other readers of
            // Coin also see "0" afterwards.
            if (DataManager.Instance.User_Info.Coin == "long")
            {
                DataManager.Instance.User_Info.Coin = "0";
            }
            _text.text = GetCommaString(DataManager.Instance.User_Info.Coin.ToString());
        }
        else if (_type == TownUI_TextType.Cash)
        {
            if (DataManager.Instance.User_Info.Cash == "long")
            {
                DataManager.Instance.User_Info.Cash = "0";
            }
            _text.text = GetCommaString(DataManager.Instance.User_Info.Cash.ToString());
        }
        else if (_type == TownUI_TextType.Nick)
        {
            _text.text = DataManager.Instance.User_Info.NickName;
        }
        else if (_type == TownUI_TextType.MsgBoxMemo)
        {
            // In a friend's town the memo comes from UI_Manager's message box, otherwise from
            // SceneManager's. In both cases the text is left unchanged while that box is null.
            if (DataManager.Instance.isFriendTown)
            {
                if (UI_Manager.Instance.MsgBox != null)  // 친구동네에서 돌아올 경우 사용 해야 되는게 있음으로 확인 하여 예외처리
                {
                    _text.text = UI_Manager.Instance.MsgBox.memo;
                }
            }
            else
            {
                if (SceneManager.Instance().MsgBox != null)
                    _text.text = SceneManager.Instance().MsgBox.memo;
            }
        }
        else if (_type == TownUI_TextType.Heart)
        {
            if (DataManager.Instance.User_Info.Heart == "long")
            {
                DataManager.Instance.User_Info.Heart = "0";
            }
            _text.text = GetCommaString(DataManager.Instance.User_Info.Heart);

            // int.Parse needs Heart to be a plain integer string. At or above maxHeartCount the
            // text turns red, otherwise dark grey.
            if (int.Parse(DataManager.Instance.User_Info.Heart) >= DataManager.Instance.maxHeartCount)
                Color.TryParseHexString("FF0000FF", out textHeartColor);
            else
                Color.TryParseHexString("323232FF", out textHeartColor);

            _text.color = textHeartColor;
        }
        else if (_type == TownUI_TextType.Fatigue)
        {
            // Fatigue is refreshed only while SceneManager has a message box. Otherwise the old
            // text stays.
            if (SceneManager.Instance().MsgBox != null)
            {
                _text.text = DataManager.Instance.GetCurrentFatigue() + "/" + DataManager.Instance.GetMaxFatigue();
            }
        }
    }
    /// <summary>
    /// Inserts a comma before every group of three digits counted from the right, keeping a leading
    /// minus sign. For example, "1234567" has length 7, so shareLnt is 2 and shareStart is 1,
    /// giving "1", then ",234", then ",567", which is "1,234,567". It expects digits only after the
    /// sign.
    /// </summary>
    private string GetCommaString(string value)
    {
        bool minus = false;
        string str = null;

        if (value != null && value != string.Empty)
        {
            str = value.ToString();

            if (str[0].Equals('-'))
            {
                minus = true;
                str = str.Substring(1, str.Length - 1);
            }
            string strtmp = string.Empty;
            int intLength = str.Length;
            // shareLnt counts the full three-digit groups. The loop runs one extra pass so that i
            // == 0 can emit the leading partial group of intLength % 3 digits.
            int shareLnt = intLength / 3;
            int shareStart;

            shareStart = intLength % 3;

            for (int i = 0; i < shareLnt + 1; i++)
            {
                if (i == 0)
                {
                    if (shareStart > 0)
                    {
                        strtmp = strtmp + str.Substring(0, shareStart);
                    }
                }
                else
                {
                    // The comma is left out only when nothing precedes the group. For "123456",
                    // shareStart starts at 0, so "123" is added bare, then ",456" follows.
                    if (shareStart > 0)
                    {
                        strtmp = strtmp + "," + str.Substring(shareStart, 3);
                    }
                    else
                    {
                        strtmp = strtmp + str.Substring(shareStart, 3);
                    }
                    shareStart = shareStart + 3;
                }
            }
            if (minus)
            {
                return "-" + strtmp;
            }
            else
            {
                return strtmp;
            }
        }
        // Null or empty input comes back unchanged.
        return value;
    }


}
