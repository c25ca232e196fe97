/*
 * Runs a tap-driven event ship. The first tap shows the back sprite and, after one second, tweens
 * the ship from posStart to posSEnd over eight seconds with iTween. Later taps roll for a one-coin
 * reward. GoStartPosition and MoveToStartPosition make the return trip the same way with the front
 * sprite, and EventWaite resets position, sprite and flag so the next tap launches again.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Base monoBehaviour.
/// 이벤트 >> 출항 이벤트 
/// </summary>
public class EventShip : MonoBehaviour
{
	public SpriteRenderer _render;
	public Sprite _front;
	public Sprite _back;

	public Transform posStart;
	public Transform posSEnd;

	/// <summary>
	/// False until the first tap launches the ship; only EventWaite sets it back.
	/// </summary>
	bool isMoveFlag;

	public UnityEngine.UI.Button btnShip;

	public GameObject prefabCoinTicker;
	public GameObject prefabCashTicker;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	public void BtnEvent(){
		//버튼 누르면 굴뚝 아이템티커 터짐

		if (!isMoveFlag) {
			isMoveFlag = true; 
			GoEndPosition ();
		}else {
				//랜덤 주사위
				int rnd = (int)Random.Range (0, 100);
				if (rnd > 0 && rnd <= 25) {//코인 지급
					long lCoin = long.Parse(DataManager.Instance.User_Info.Coin);
					lCoin++;
					DataManager.Instance.User_Info.Coin = lCoin.ToString ();
					GameObject eve = (GameObject)Instantiate (prefabCoinTicker);	
					eve.transform.SetParent (this.gameObject.transform);
					eve.transform.position = this.gameObject.transform.position;
					NetworkManager.Instance().UpdateUserData ();
				}

		}

	}

	#region iTween

	public void GoEndPosition ()
	{
		_render.sprite = _back;
		Invoke ("MoveToEndPosition", 1.0f);
	}

	public void MoveToEndPosition ()
	{
		Hashtable op = new Hashtable ();
		op.Add ("from", posStart.position);
		op.Add ("to", posSEnd.position);
		op.Add ("easetype", iTween.EaseType.linear);
		op.Add ("time", 8f);
		op.Add ("onupdate", "MoveToUpdate");
		// iTween calls MoveToUpdate every frame with the interpolated Vector3 position.
		iTween.ValueTo (gameObject, op);
	}


	public void GoStartPosition ()
	{
		int num = (int)Random.Range (500, 3000);
		float num1 = num / 100.0f;

		_render.sprite = _front;
		Invoke ("MoveToStartPosition", 1.0f);
	}

	public void MoveToStartPosition ()
	{
		Hashtable op = new Hashtable ();
		op.Add ("from", posSEnd.position);
		op.Add ("to", posStart.position);
		op.Add ("easetype", iTween.EaseType.linear);
		op.Add ("time", 8f);
		op.Add ("onupdate", "MoveToUpdate");
		iTween.ValueTo (gameObject, op);
	}



	public void MoveToUpdate (Vector3 val)
	{
		this.gameObject.transform.position = val;
	}

	public void EventWaite ()
	{
		this.gameObject.transform.position = posStart.position;
		_render.sprite = _front;
		isMoveFlag = false;
	}
	#endregion		
}
