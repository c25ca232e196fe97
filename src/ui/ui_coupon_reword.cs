/*
 * Fills a coupon reward window with up to five item slots. Each slot is hidden, then shown with
 * its icon and comma-formatted count only when its item ID is neither empty nor "0". Closing
 * re-runs Init on the parent option popup.
 */
using UnityEngine;

using UnityEngine.UI;			// UGUI

public class ui_coupon_reword : MonoBehaviour {

	public GameObject stItem1;
	public GameObject stItem2;
	public GameObject stItem3;
	public GameObject stItem4;
	public GameObject stItem5;

	public ui_option_popup _parentCS;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// 창열기!.. 
	/// </summary>
	/// <param name="id1">Identifier1.</param>
	/// <param name="cnt1">Cnt1.</param>
	/// <param name="id2">Identifier2.</param>
	/// <param name="cnt2">Cnt2.</param>
	/// <param name="id3">Identifier3.</param>
	/// <param name="cnt3">Cnt3.</param>
	/// <param name="id4">Identifier4.</param>
	/// <param name="cnt4">Cnt4.</param>
	/// <param name="id5">Identifier5.</param>
	/// <param name="cnt5">Cnt5.</param>
	public void Init(string id1, string cnt1, string id2, string cnt2, string id3, string cnt3, string id4, string cnt4, string id5, string cnt5)
	{
		// All slots are hidden first, so slots from an earlier reward don't stay visible.
		stItem1.SetActive (false);

		stItem2.SetActive (false);
		stItem3.SetActive (false);
		stItem4.SetActive (false);
		stItem5.SetActive (false);

		// An empty or "0" ID marks an unused slot; e.g. if only id1 and id2 are real IDs, slots 3
		// to 5 stay hidden.
		if (id1 != string.Empty && id1 != "0") {
			
			// Each slot needs children named Icon and szCount. The icon sprite comes from the item
			// ID, and the count string is formatted by GetCommaString.
			stItem1.SetActive (true);
			
			// 아이템 이미지..
			Image itemImg1 = stItem1.transform.FindChild ("Icon").gameObject.GetComponent<Image> ();
			itemImg1.sprite = DataManager.Instance.GetImageSprite(id1);
			
			// 개수..
			Text szCount = stItem1.transform.FindChild ("szCount").gameObject.GetComponent<Text> ();
			szCount.text = SceneManager.Instance().GetCommaString(cnt1);
		}

		// Slots 2 to 5 repeat these steps with their own ID and count pair.
		if (id2 != string.Empty && id2 != "0") {
			
			stItem2.SetActive (true);
			
			// 아이템 이미지..
			Image itemImg1 = stItem2.transform.FindChild ("Icon").gameObject.GetComponent<Image> ();
			itemImg1.sprite = DataManager.Instance.GetImageSprite(id2);
			
			// 개수..
			Text szCount = stItem2.transform.FindChild ("szCount").gameObject.GetComponent<Text> ();
			szCount.text = SceneManager.Instance().GetCommaString(cnt2);
		}
		if (id3 != string.Empty && id3 != "0") {
			
			stItem3.SetActive (true);
			
			// 아이템 이미지..
			Image itemImg1 = stItem3.transform.FindChild ("Icon").gameObject.GetComponent<Image> ();
			itemImg1.sprite = DataManager.Instance.GetImageSprite(id3);
			
			// 개수..
			Text szCount = stItem3.transform.FindChild ("szCount").gameObject.GetComponent<Text> ();
			szCount.text = SceneManager.Instance().GetCommaString(cnt3);
		}
		if (id4 != string.Empty && id4 != "0") {
			
			stItem4.SetActive (true);
			
			// 아이템 이미지..
			Image itemImg1 = stItem4.transform.FindChild ("Icon").gameObject.GetComponent<Image> ();
			itemImg1.sprite = DataManager.Instance.GetImageSprite(id4);
			
			// 개수..
			Text szCount = stItem4.transform.FindChild ("szCount").gameObject.GetComponent<Text> ();
			szCount.text = SceneManager.Instance().GetCommaString(cnt4);
		}
		if (id5 != string.Empty && id5 != "0") {
			
			stItem5.SetActive (true);
			
			// 아이템 이미지..
			Image itemImg1 = stItem5.transform.FindChild ("Icon").gameObject.GetComponent<Image> ();
			itemImg1.sprite = DataManager.Instance.GetImageSprite(id5);
			
			// 개수..
			Text szCount = stItem5.transform.FindChild ("szCount").gameObject.GetComponent<Text> ();
			szCount.text = SceneManager.Instance().GetCommaString(cnt5);
		}
	}

	/// <summary>
	/// 보상 창닫기.. 
	/// </summary>
	public void OnCloseUI()
	{
		// Returns to the option popup by re-running its Init; this method does not deactivate the
		// reward window itself.
		_parentCS.Init ();
	}
}
