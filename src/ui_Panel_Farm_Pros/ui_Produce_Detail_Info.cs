/*
 * Fills a scrollable detail popup for an item. Init resolves the item id to a recipe in
 * DataManager and writes its name, description and three images into the three-image layout, then
 * resets the scroll position and content height. Update fades the scroll image according to the
 * scrollbar size.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ui_Produce_Detail_Info : MonoBehaviour
{
	public Text iTemName;
	public Text iTemMemo;

	public GameObject stTypeOne;
	public Image imgOneItem;
	
	public GameObject stTypeTwo;
	public Image imgTwoItem1;
	public Image imgTwoItem2;
	
	public GameObject stTypeThree;
	public Image			imgThreeItem1;
	public Image			imgThreeItem2;
	public Image			imgThreeItem3;
	
	public Scrollbar    _scrollbar = null;
	public Image	    _scrollImage = null;
	public RectTransform _RectContent = null;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A size above 0.95 means the content nearly fits, so the image becomes fully transparent.
		// Otherwise alpha is 1 − size, so a size of 0.4 gives 0.6.
		if (_scrollbar.size > 0.95f)
		{
			_scrollImage.color = new Color(1f, 1f, 1f, 0f);
		}
		else
		{
			_scrollImage.color = new Color(0.4f, 0.33333334f, 0.26666668f, 1f - _scrollbar.size);
		}
	}

	public void Init(string _id, int _type)
	{
		stTypeOne.SetActive(false);
		stTypeTwo.SetActive(false);
		stTypeThree.SetActive(false);

		string strImage1 = string.Empty;
		string strImage2 = string.Empty;
		string strImage3 = string.Empty;

		// For type 1 the id is an IP id: the name comes from the IP table, and the id is replaced
		// by its first required material, which is then looked up as a recipe. For type 2 the id
		// is the recipe id and the name comes from the recipe. Other types leave the name
		// unchanged.
		if( _type == 1 )
		{
			for(int i = 0; i < DataManager.Instance.db_Tbl_Base_IP_Info.Length ; i ++)
			{
				if( _id == DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_ID )
				{
					iTemName.text = DataManager.Instance.db_Tbl_Base_IP_Info[i].GetLangName();
					_id = DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Req_Material_ID_No1;
					break;
				}
			}
		}

		foreach(KeyValuePair<string, object> page in DataManager.Instance.Dict_Base_Real_Recipe_Info)
		{
			Base_Real_Recipe_Info info = new Base_Real_Recipe_Info();
			Dictionary<string, object> pair = (Dictionary<string, object>)page.Value;

			// Uses the first recipe whose id matches. With no match the image names stay empty and
			// the memo keeps its old text.
			if( _id == DataManager.Instance.GetDictString(pair,"RealRecipe_ID") )
			{
				strImage1 = DataManager.Instance.GetDictString(pair,"RealRecipe_Goods_Image1");
				strImage2 = DataManager.Instance.GetDictString(pair,"RealRecipe_Goods_Image2");
				strImage3 = DataManager.Instance.GetDictString(pair,"RealRecipe_Goods_Image3");
				iTemMemo.text = DataManager.Instance.GetDictString(pair,"RealRecipe_Goods_Desc");
				if( _type == 2 )
				{
					iTemName.text = DataManager.Instance.GetDictString(pair,"RealRecipe_Name");
				}
				break;
			}
		}

		// Only the three-image layout is shown; the other two stay hidden.
		stTypeThree.SetActive(true);

		// Names containing ".png" are loaded with GetImageToUri under "Icon/", and other names
		// with GetImageSprite.
		if( strImage1.Contains(".png") )
		{
			imgThreeItem1.sprite = DataManager.Instance.GetImageToUri("Icon/"+strImage1);
		}
		else
		{
			imgThreeItem1.sprite = DataManager.Instance.GetImageSprite(strImage1);
		}

		if( strImage2.Contains(".png") )
		{
			imgThreeItem2.sprite = DataManager.Instance.GetImageToUri("Icon/"+strImage2);
		}
		else
		{
			imgThreeItem2.sprite = DataManager.Instance.GetImageSprite(strImage2);
		}

		if( strImage3.Contains(".png") )
		{
			imgThreeItem3.sprite = DataManager.Instance.GetImageToUri("Icon/"+strImage3);
		}
		else
		{
			imgThreeItem3.sprite = DataManager.Instance.GetImageSprite(strImage3);
		}

		// Scrolls back to the top and sizes the content to the memo's preferred height plus 50, so
		// a 300-high memo gives 350.
		_RectContent.localPosition = new Vector3(_RectContent.localPosition.x, 0, 0);
		_RectContent.sizeDelta = new Vector2(_RectContent.sizeDelta.x, iTemMemo.preferredHeight + 50);

		SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
	}

	public void OnCloseUI()
	{
		SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
		gameObject.SetActive(false);
	}
}
