/*
 * Shows a queue of notices given as comma-separated sequence numbers, starting from the last one
 * and moving backward each time the player exits. When the queue runs out it closes the UI and
 * tells GameManager the notices are finished. _Idx is the shared cursor for Init, ExitNotice and
 * OnNotShowToday, and the "not show today" toggle stores per-notice flags in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ui_start_notice : MonoBehaviour
{
   
    public RectTransform _RectNotifyContent;
    public Text szNotifyTitle;
    public Text szNotifyMemo;
    public Text szNotifyDate;

    public Toggle notShowTodayToggle;

    /// <summary>
    /// Notice sequence numbers in the order they were received.
    /// </summary>
    List<int> noticeIdx = new List<int>();

    /// <summary>
    /// -1 means no notice is being shown, so the next Init starts from the end of the list.
    /// </summary>
    int _Idx = -1;


	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void Init(string buff)
    {
        // ExitNotice passes an empty string to redraw from the list it already has. A non-empty
        // call adds to the list and never clears it.
        if(buff != string.Empty)
        {
            string[] idxs = buff.Split(',');

            for(int i = 0; i < idxs.Length; i++)
            {
                // Every entry must be an integer, or int.Parse throws a FormatException.
                noticeIdx.Add(int.Parse(idxs[i].ToString()));
            }
        }

        if (_Idx == -1)
        {
            // For "3,7,9" the cursor becomes 2, so notice 9 shows first.
            _Idx = noticeIdx.Count - 1;
        }

        for(int i = 0; i < DataManager.Instance.db_Tbl_R_Notice_Info.Length; i++)
        {
            // Takes the text from the table row whose Notice_Seq matches. If no row matches, the
            // previous notice's text stays on screen.
            if(noticeIdx[_Idx] == DataManager.Instance.db_Tbl_R_Notice_Info[i].Notice_Seq)
            {
                szNotifyTitle.text = DataManager.Instance.db_Tbl_R_Notice_Info[i].GetLangTitle();
                szNotifyDate.text = DataManager.Instance.db_Tbl_R_Notice_Info[i].GetLangDate();
                szNotifyMemo.text = DataManager.Instance.db_Tbl_R_Notice_Info[i].GetLangMemo();
            }
        }

        _RectNotifyContent.localPosition = new Vector3(_RectNotifyContent.localPosition.x, 0.0f, 0.0f);
        // Scrolls back to the top, then makes the content as tall as the memo text plus 300 units
        // of room.
        _RectNotifyContent.sizeDelta = new Vector2(_RectNotifyContent.sizeDelta.x, szNotifyMemo.preferredHeight + 300.0f);

        notShowTodayToggle.isOn = false;

        SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
    }

    public void ExitNotice()
    {
        // With three notices the cursor goes 2, 1, 0 and then -1, which closes the panel.
        _Idx--;
        if (_Idx >-1)
        {
            Init(string.Empty);
        }
        else
        {
            // Reset so a later Init starts again from the last notice.
            _Idx = -1;

            SceneManager.Instance().SetCloseUI();
            GameManager.Instance().FInishNotice();
        }
    }

    public void OnNotShowToday(bool isOn)
    {
        if (isOn)
        {
            // Keys include the notice's sequence number, so each notice has its own flag and its
            // own server date in yyyyMMdd form.
            PlayerPrefs.SetInt("NotShowToday_" + noticeIdx[_Idx].ToString(), 1);
            PlayerPrefs.SetString("NotShowTodayTime_" + noticeIdx[_Idx].ToString(), ServerInfo.GetNow("yyyyMMdd"));
        }
        else
        {
            PlayerPrefs.SetInt("NotShowToday_" + noticeIdx[_Idx].ToString(), 0);
        }
        PlayerPrefs.Save();
    }
   
}
