/*
 * Runs a reward popup as a timed sequence driven by iTween callbacks named as strings. Init fades
 * the background in and then shows the panel. The OK button sends a Confirm_Reward request, and a
 * reply of 1 triggers a refresh of the user's Coin and Cash. After that, a start effect plays for
 * two seconds, then the counters roll up while the background fades out. Every path ends in
 * ExitCompensation, which clears the reward fields in DataManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 
/// 명절이벤트 - 보상 지급 팝업
/// 
/// </summary>
public class Disposable_Compensation : MonoBehaviour
{
	public Text szCoin;
	public Text szCash;
	public Image bgImg;
	public GameObject stUi_Compensation;
	public GameObject stEffectStart;
	public GameObject stEffectEnd;
	public Text szCoinNow_Compensation;
	public Text szCashNow_Compensation;
	public Text szCoinPlus_Compensation;
	public Text szCashPlus_Compensation;

	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	/// <summary>
	/// Start does nothing, so Init must be called to begin the sequence. Alpha is set to 0 first so
	/// the fade's "from" value matches what is on screen.
	/// </summary>
	public void Init()
	{
		stUi_Compensation.SetActive(false);
		stEffectStart.SetActive(false);
		stEffectEnd.SetActive(false);
		szCoin.text = "0";
		szCash.text = "0";
		szCoinNow_Compensation.text = DataManager.Instance.nBosangCoinNow.ToString();
		szCashNow_Compensation.text = DataManager.Instance.nBosangCashNow.ToString();
		szCoinPlus_Compensation.text = DataManager.Instance.nBosangCoinPlus.ToString();
		szCashPlus_Compensation.text = DataManager.Instance.nBosangCashPlus.ToString();
		bgImg.color = new Color(1f, 1f, 1f, 0f);
		Hashtable hashTable = new Hashtable();
		hashTable.Add("from", bgImg.color);
		hashTable.Add("to", new Color(1f, 1f, 1f, .8f));
		hashTable.Add("easetype", iTween.EaseType.linear);
		hashTable.Add("time", 2f);
		hashTable.Add("onupdate", "BackColorUpdate");
		hashTable.Add("oncomplete", "CompleteBackColor");
		iTween.ValueTo(gameObject, hashTable);
	}

	/// <summary>
	/// Receives each interpolated colour from iTween, and both the fade-in and the fade-out use it.
	/// </summary>
	public void BackColorUpdate(Color _val)
	{
		bgImg.color = _val;
	}

	public void CompleteBackColor()
	{
		stUi_Compensation.SetActive(true);
	}

	public void BtnOnOkay()
	{
		var user_idx = DataManager.Instance.user_idx;
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("User_ID", user_idx);
		dt.RequestServer("Confirm_Reward", parameters, this.OnConfirmReward);
	}

	/// <summary>
	/// A value of 1 refreshes user info, while any other value or a missing key exits at once.
	/// int.Parse throws if the value is not numeric.
	/// </summary>
	public void OnConfirmReward(Dictionary<string, object> jsonin)
	{
		print(LitJson.JsonMapper.ToJson(jsonin));
		if (jsonin.ContainsKey("Confirm_Reward"))
		{
			int Confirm_Reward = int.Parse(jsonin["Confirm_Reward"].ToString());
			if (Confirm_Reward == 1)
			{
				dt.RequestServer(new dt_GetUserMiniInfo(DataManager.Instance.user_idx, 1), this.OnGetUserMiniInfo);
			}
			else
			{
				ExitCompensation();
			}
		}
		else
		{
			ExitCompensation();
		}
	}

	public void OnGetUserMiniInfo(Dictionary<string, object> jsonIn)
	{
		print(LitJson.JsonMapper.ToJson(jsonIn));

		if (jsonIn.ContainsKey("GetUserMiniInfo"))
		{
			// Each top-level value is cast to a dictionary, and entries holding "Error" are
			// skipped. Coin and Cash are stored as strings that OnEffectEnd later parses with
			// float.Parse.
			foreach (KeyValuePair<string, object> element in jsonIn) 
			{
				Dictionary<string, object> result = (Dictionary<string, object>) element.Value;
				if (!result.ContainsKey("Error")) 
				{
					if (result.ContainsKey("Coin") )
					{
						DataManager.Instance.User_Info.Coin = result["Coin"].ToString();
					}
					
					if (result.ContainsKey("Cash") )
					{
						DataManager.Instance.User_Info.Cash = result["Cash"].ToString();
					}
				}
			}
			stUi_Compensation.SetActive(false);
			stEffectStart.SetActive(true);
			stEffectEnd.SetActive(false);
			Invoke("OnEffectEnd", 2f);
		}
	}

	public void OnEffectEnd()
	{
		stEffectStart.SetActive(false);
		stEffectEnd.SetActive(true);

		Hashtable hashTable = new Hashtable();
		hashTable.Add("from", 0f);
		// Counts from 0 up to the full balance rather than to the reward. For example, a Coin
		// value of "1500" over 3 seconds rises about 500 per second.
		hashTable.Add("to", float.Parse(DataManager.Instance.User_Info.Coin));
		hashTable.Add("easetype", iTween.EaseType.linear);
		hashTable.Add("time", 3f);
		hashTable.Add("onupdate", "UpdateCoinText");
		iTween.ValueTo(gameObject, hashTable);

		hashTable = new Hashtable();
		hashTable.Add("from", 0f);
		hashTable.Add("to", float.Parse(DataManager.Instance.User_Info.Cash));
		hashTable.Add("easetype", iTween.EaseType.linear);
		hashTable.Add("time", 3f);
		hashTable.Add("onupdate", "UpdateCashText");
		iTween.ValueTo(gameObject, hashTable);

		hashTable = new Hashtable();
		hashTable.Add("from", bgImg.color);
		hashTable.Add("to", new Color(1f, 1f, 1f, 0f));
		hashTable.Add("easetype", iTween.EaseType.linear);
		hashTable.Add("time", 3.5f);
		hashTable.Add("onupdate", "BackColorUpdate");
		// The 3.5 second fade outlasts the 3 second counters, so both counters reach their final
		// values before the exit runs.
		hashTable.Add("oncomplete", "ExitCompensation");
		iTween.ValueTo(gameObject, hashTable);
	}

	public void UpdateCoinText(float _val)
	{
		// The cast truncates, so a value of 749.8 shows as 749.
		szCoin.text = ((int)_val).ToString();
	}

	public void UpdateCashText(float _val)
	{
		szCash.text = ((int)_val).ToString();
	}

	/// <summary>
	/// Reached after a refused confirmation or at the end of the fade-out. It zeroes the flag and
	/// all four amounts before showing the start notice.
	/// </summary>
	public void ExitCompensation()
	{
		DataManager.Instance.isBosang = false;
		DataManager.Instance.nBosangCoinNow = 0;
		DataManager.Instance.nBosangCashNow = 0;
		DataManager.Instance.nBosangCoinPlus = 0;
		DataManager.Instance.nBosangCashPlus = 0;
		SceneManager.Instance().DrawStartNotice();
	}
}
