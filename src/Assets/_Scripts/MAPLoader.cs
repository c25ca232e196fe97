/*
 * Builds a UI screen from map and layer dictionaries that come from the server. Start either
 * reuses the tables cached in MAPManager or requests them, with InitUI caching the reply. LoadUI
 * clears the old children, and DrawUI sends the notice URL to CityManager, runs the page script,
 * sizes the panel and turns each layer entry into a CLayer. Each CLayer then becomes an image or
 * text object, placed against a 1280 by 720 frame. Update fades direct children in, or fades them
 * out and then clears them, using the shared m_fAlpha. Layer clicks go to ClickManager unless
 * CanvasMove has cancelled the click.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;

using System.Collections.Generic;

public class MAPLoader : MonoBehaviour
{
	/// <summary>
	/// Flat copy of one layer entry as DrawUI reads it; nType decides whether it becomes an image
	/// or a text object, and being a struct it is copied into each AddLayer call.
	/// </summary>
	public struct CLayer
	{
		public int nCode;
		public string sName;
		public int nAlignX;
		public int nAlignY;
		public float fPosX;
		public float fPosY;
		public float fScaleX;
		public float fScaleY;
		public bool bVisible;
		public string sEventStart;
		public string sEventClick;
		public int nTag;
		public float ZOrder;
		public int nType;
		public int nPNG;
		public int nVersion;
		public string sAni;
		public int nWidth;
		public int nHeight;
		public bool bFlipX;
		public string sText_KR;
		public string sText_EN;
		public string sText_VN;
		public int nFontSize;
		public int nColorR;
		public int nColorG;
		public int nColorB;
		public bool bPassword;
	}

	public ArrayList m_arLayer = new ArrayList();

	/// <summary>
	/// Current map number; it forms object names such as "Image_12_5", and InitUI loads whatever
	/// value it holds when the server reply arrives.
	/// </summary>
	public int	MAP;
	/// <summary>
	/// When true, LoadUI starts a fade-in and new layers start transparent or nearly so (images 0.1
	/// alpha, texts and edits 0).
	/// </summary>
	public bool	FADE;

	/// <summary>
	/// Shared alpha for every direct child; Update raises it at one unit per second during fade-in
	/// and lowers it five times faster during fade-out.
	/// </summary>
	float m_fAlpha;
	bool m_bFadeIn;
	bool m_bFadeOut;

	CanvasMove m_CanvasMove;

    /// <summary>
    /// Images whose layer code lies in [600000, 700000); CategoryIconToggle shows or hides them
    /// together, and Clear empties the list.
    /// </summary>
    List<GameObject> m_gotCategoryIcon = new List<GameObject>();
    /// <summary>
    /// Starts false, so the first toggle enables the icons even though AddLayerImage already
    /// enabled visible ones.
    /// </summary>
    bool m_bCategoryIcon;
    public GameObject targetCityManager = null;

    private void Awake()
    {
        // Looked up by scene name; DrawUI sends it a notice message on every draw, so the object
        // must exist.
        targetCityManager = GameObject.Find("CityManager");
        m_CanvasMove = transform.GetComponent<CanvasMove>();
    }

    void Start()
	{
		// With no user id there is no session, so the scene changes to networkCheck and nothing is
		// drawn.
		if(DataManager.Instance.user_idx == string.Empty)
		{
			Application.LoadLevel("networkCheck");
			return;
		}

		// Cached path: the first entry that has a Code is drawn and Start returns; entries without
		// Code are logged and skipped; if none qualifies, the server request below runs.
		if(MAPManager.Instance.m_dtMAP != null)
		{
			foreach(KeyValuePair<string, object> item in MAPManager.Instance.m_dtMAP)
			{
				Dictionary<string, object> json = (Dictionary<string, object>)item.Value;

				if(json.ContainsKey("Code"))
				{
					int nMAP = int.Parse(json["Code"].ToString());
					LoadUI(nMAP);
					return;
				}
				Debug.LogError("Map Code is None");
			}
		}


		// 서버에서 배경정보 읽어온다.
		Dictionary<string, object> param = new Dictionary<string, object>();
		param.Add("User_ID", DataManager.Instance.user_idx);

        Dictionary<string, object> MAPParam = new Dictionary<string, object>();
        MAPParam.Add("MAP", string.Empty);
        MAPParam.Add("MAPLayer", param);
		// The request asks for the "MAP" table and the "MAPLayer" table for this user; InitUI
		// receives the reply.
		Network.Instance.requestServer(MAPParam, InitUI);

	}

	void InitUI(Dictionary<string, object> jsonIn)
	{
		// Caching both tables lets later Start calls skip the request; the map drawn is the MAP
		// field, not a code from the reply.
		MAPManager.Instance.m_dtMAP = (Dictionary<string, object>)jsonIn["MAP"];
		MAPManager.Instance.m_dtMAPLayer = (Dictionary<string, object>)jsonIn["MAPLayer"];

		LoadUI(MAP);
	}

	public void LoadUI(int nMAP)
	{
		// Zero means no map; the current children stay as they are.
		if(nMAP == 0) return;

		// Old children and their textures go before the new layers are built; Destroy itself takes
		// effect at the end of the frame.
		Clear();

		MAP = nMAP;

		// Alpha restarts at 0 so a fade-in runs from fully transparent.
		m_fAlpha = 0;
		m_bFadeIn = FADE;
		m_bFadeOut = false;

		m_bFadeOut = false;

		DrawUI(MAP);
	}

	/// <summary>
	/// Empty input gives the server's current time; Korean morning and afternoon markers become AM
	/// and PM so that, for example, "오후 3:00" parses as "PM 3:00" under the current culture.
	/// </summary>
	System.DateTime StrToDate(string sDateTime)
	{
		if(sDateTime.Length == 0)
			return ServerInfo.GetNow();

		sDateTime = sDateTime.Replace("오전", "AM");
		sDateTime = sDateTime.Replace("오후", "PM");

		return System.Convert.ToDateTime(sDateTime);
	}

	void DrawUI(int nUI)
	{
		// Key is "MAP" plus the number, e.g. 12 gives "MAP12"; a missing key throws.
		Dictionary<string, object> MAPObj = (Dictionary<string, object>)MAPManager.Instance.m_dtMAP["MAP" + nUI.ToString()];

		string sNotice;
		// The language's notice text is only checked for being non-empty; the matching "_url"
		// value is what gets sent, and an empty string is sent otherwise, so CityManager is called
		// on every draw. KR and any unlisted language use the default branch.
		switch (DataManager.Instance.LanguageType)
		{
		case (int)Global.LANGUAGE_TYPE.EN:
			sNotice = GetDictString(MAPObj, "Notice_EN");
			if (sNotice.Length > 0)
			{
				targetCityManager.SendMessage("OnRecieveNotice", GetDictString(MAPObj, "Notice_EN_url"));
			}
			else
			{
				targetCityManager.SendMessage("OnRecieveNotice", string.Empty);
			}
			break;
		case (int)Global.LANGUAGE_TYPE.VI:
			sNotice = GetDictString(MAPObj, "Notice_VN");
			if (sNotice.Length > 0)
			{
				targetCityManager.SendMessage("OnRecieveNotice", GetDictString(MAPObj, "Notice_VN_url"));
			}
			else
			{
				targetCityManager.SendMessage("OnRecieveNotice", string.Empty);
			}
			break;
		case (int)Global.LANGUAGE_TYPE.JA:
			sNotice = GetDictString(MAPObj, "Notice_JP");
			if (sNotice.Length > 0)
			{
				targetCityManager.SendMessage("OnRecieveNotice", GetDictString(MAPObj, "Notice_JP_url"));
			}
			else
			{
				targetCityManager.SendMessage("OnRecieveNotice", string.Empty);
			}
			break;
		case (int)Global.LANGUAGE_TYPE.CH1:
			sNotice = GetDictString(MAPObj, "Notice_CH1");
			if (sNotice.Length > 0)
			{
				targetCityManager.SendMessage("OnRecieveNotice", GetDictString(MAPObj, "Notice_CH1_url"));
			}
			else
			{
				targetCityManager.SendMessage("OnRecieveNotice", string.Empty);
			}
			break;
		case (int)Global.LANGUAGE_TYPE.CH2:
			sNotice = GetDictString(MAPObj, "Notice_CH2");
			if (sNotice.Length > 0)
			{
				targetCityManager.SendMessage("OnRecieveNotice", GetDictString(MAPObj, "Notice_CH2_url"));
			}
			else
			{
				targetCityManager.SendMessage("OnRecieveNotice", string.Empty);
			}
			break;
		default:
			sNotice = GetDictString(MAPObj, "Notice_KR");
			if (sNotice.Length > 0)
			{
				targetCityManager.SendMessage("OnRecieveNotice", GetDictString(MAPObj, "Notice_KR_url"));
			}
			else
			{
				targetCityManager.SendMessage("OnRecieveNotice", string.Empty);
			}
			break;
		}



        // The page script runs before the panel is sized and before any layer object is created.
        string sScript = GetDictString(MAPObj, "Script");
		if(sScript.Length > 0)
		{
			//page script
			ClickManager.Instance.Execute(sScript);
		}


		// resolution width, height
		RectTransform panel = transform.GetComponent<RectTransform>();
		// Panel size comes straight from the map entry; missing keys give 0.
		float width = GetDictInt(MAPObj, "Width");
		float height = GetDictInt(MAPObj, "Height");
		panel.sizeDelta = new Vector2( width, height );

        

        // Each value in "MAPLayer" plus the number is one layer's dictionary, built in the table's
        // enumeration order.
        Dictionary<string, object> MAPLayerObject = (Dictionary<string, object>)MAPManager.Instance.m_dtMAPLayer["MAPLayer" + nUI.ToString()];

		foreach(KeyValuePair<string, object> pair in MAPLayerObject)
		{
			Dictionary<string, object> items = (Dictionary<string, object>)pair.Value;

			CLayer Element = new CLayer();

			Element.nCode = GetDictInt(items, "Code");
			Element.sName= GetDictString(items, "Name");
			Element.nAlignX = GetDictInt(items, "AlignX");
			Element.nAlignY = GetDictInt(items, "AlignY");
			Element.fPosX = GetDictFloat(items, "PosX");
			Element.fPosY = GetDictFloat(items, "PosY");
			Element.fScaleX = GetDictFloat(items, "ScaleX");
			Element.fScaleY = GetDictFloat(items, "ScaleY");
			Element.bVisible = GetDictBool(items, "Visible");
			Element.sEventStart = GetDictString(items, "EventStart");
			Element.sEventClick = GetDictString(items, "EventClick");
			Element.nTag = GetDictInt(items, "Tag");
			Element.ZOrder = GetDictFloat(items, "ZOrder");
			Element.nType = GetDictInt(items, "Type");
			Element.nPNG = GetDictInt(items, "PNG");
            Element.nVersion = GetDictInt(items, "Version");
			Element.sAni = GetDictString(items, "Ani");
			Element.nWidth = GetDictInt(items, "Width");
			Element.nHeight = GetDictInt(items, "Height");
			Element.bFlipX = GetDictBool(items, "FlipX");

			Element.sText_KR = GetDictString(items, "Text_KR");
			Element.sText_EN = GetDictString(items, "Text_EN");
			Element.sText_VN = GetDictString(items, "Text_VN");
			Element.nFontSize = GetDictInt(items, "FontSize");
			Element.nColorR = GetDictInt(items, "ColorR");
			Element.nColorG = GetDictInt(items, "ColorG");
			Element.nColorB = GetDictInt(items, "ColorB");

			// Only IMAGE and TEXT types create objects; other types are parsed and dropped.
			switch(Element.nType)
			{
			case (int)Global.ELEMENT_TYPE.IMAGE:
				AddLayerImage(Element);
				break;
			case (int)Global.ELEMENT_TYPE.TEXT:
				AddLayerText(Element);
				break;
			}
        }
    }

    /// <summary>
    /// Flips the shared flag and applies it to every tracked icon, whatever each icon's own Visible
    /// value was.
    /// </summary>
    public void CategoryIconToggle()
    {
        m_bCategoryIcon = !m_bCategoryIcon;

        for(int i=0 ; i<m_gotCategoryIcon.Count ; i++)
        {
            RawImage Image = (RawImage)m_gotCategoryIcon[i].GetComponent<RawImage>();
            Image.enabled = m_bCategoryIcon;
        }
    }

    /// <summary>
    /// A null parent makes the image a direct child of this panel.
    /// </summary>
    private void AddLayerImage(CLayer Layer)
	{
		AddLayerImage(Layer, null);
	}
		
	private void AddLayerImage(CLayer Layer, GameObject gotParent)
	{
		int aniWidth = 0;

		GameObject Panel1 = (GameObject)Instantiate(Resources.Load("Prefabs/RawImage"), new Vector3(0,0,0), Quaternion.identity);
		Panel1.name = "Image_" + MAP.ToString() + "_" + Layer.nCode.ToString();
		if(gotParent == null)
		{
			Panel1.transform.SetParent(transform);
		}
		else
		{
			Panel1.transform.SetParent(gotParent.transform);
		}

        // For example, code 600123 is tracked, while 700000 is not.
        if(600000 <= Layer.nCode && Layer.nCode < 700000)
        {
            m_gotCategoryIcon.Add(Panel1);
        }

		// 에니매이션
		if(Layer.sAni != null && Layer.sAni.Length > 0)
		{
			// SetAni's return value splits the layer width, e.g. width 512 with 4 gives 128 per
			// frame; Layer is a copy, so only this call sees the change.
			Panel1.AddComponent<UVAnimation>();

			UVAnimation uvAnimation = Panel1.GetComponent<UVAnimation>();
			aniWidth = uvAnimation.SetAni(Layer.sAni);
			if(aniWidth > 0)
			{
				Layer.nWidth = (int)(Layer.nWidth / aniWidth);
			}
		}

		RawImage BgImage = Panel1.GetComponent<RawImage>();


		RectTransform panel1Transform = Panel1.GetComponent<RectTransform>();
		// Scale is baked into the size, which is why localScale is held at 1 below.
		float Width = Layer.nWidth * Layer.fScaleX;
		float Height = Layer.nHeight * Layer.fScaleY;
		panel1Transform.sizeDelta = new Vector2( Width, Height );
		panel1Transform.localScale = new Vector3(1,1,1);			// 스케일은 Width, Height에 적용했기때문에 1로 고정

		float PosX = Layer.fPosX;
		// Layer Y grows downward, so it is negated to become the anchored Y.
		float PosY = -Layer.fPosY;
		// With Width 200, CENTER turns PosX 0 into 640 - 100 = 540, and RIGHT turns PosX 20 into
		// 1280 - 20 - 200 = 1060.
		switch(Layer.nAlignX)
		{
		case (int)Global.ALIGN_X.LEFT:
			break;

		case (int)Global.ALIGN_X.CENTER:
			PosX = PosX + 640f - (Width / 2.0f);
			break;
		
		case (int)Global.ALIGN_X.RIGHT:
			PosX = 1280f - PosX - Width;
			break;			
		}

		// With Height 100 and layer Y 0, CENTER gives 0 - 360 + 50 = -310; BOTTOM with layer Y 10
		// gives 10 - 720 + 100 = -610.
		switch(Layer.nAlignY)
		{
		case (int)Global.ALIGN_Y.TOP:
			break;

		case (int)Global.ALIGN_Y.CENTER:
			PosY = PosY - 360f + (Height / 2.0f);
			break;
		
		case (int)Global.ALIGN_Y.BOTTOM:
			PosY = -PosY - 720f + Height;
			break;			
		}

		panel1Transform.anchoredPosition3D = new Vector3(PosX, PosY, 0);

		string strPath = Types.PNG_DOWNLOAD_URL + Layer.nPNG.ToString() + ".png";
		// PNG 0 means no texture is requested; the last argument tells DownloadManager whether the
		// layer is animated.
		if(Layer.nPNG != 0)
		{
            DownloadManager.Instance.SetPanel(strPath, Layer.nVersion, BgImage, aniWidth > 0);
		}

		if(Layer.sEventClick.Length > 0)
		{
			Button ButtonBg = Panel1.AddComponent<Button>();
			// The lambda captures this copy of Layer, so the click script is fixed when the object
			// is created.
			ButtonBg.onClick.AddListener(() => // Use a lambda, like this:
			{
				ClickLayer(Layer.sEventClick);
			});
		}

		if(Layer.sEventStart != null && Layer.sEventStart.Length > 0)
		{
			EventStart(Panel1, Layer.sEventStart);
		}

		// Setting uv x to 1 and width to -1 samples the texture right to left, mirroring it
		// horizontally.
		if(Layer.bFlipX == true)
		{
			Rect uv = BgImage.uvRect;
			uv.x = 1f;
			uv.width = -1f;
			BgImage.uvRect = uv;
		}

		if(FADE == true)
		{
			Color color = BgImage.color;
			color.a = 0.1f;
			BgImage.color = color;
		}

		// AutoHide is attached only to layers that start visible.
		if(Layer.bVisible == true)
		{
			BgImage.gameObject.AddComponent<AutoHide>();
		}

		BgImage.enabled = Layer.bVisible;
	}

	/// <summary>
	/// Finds the object by global name, such as "Text_12_3", and switches whichever of RawImage and
	/// Text it carries.
	/// </summary>
	void SetVisible(string sName, bool bVisible)
	{
		GameObject obj = GameObject.Find(sName);
		if(obj == null) return;

		if(obj.GetComponent<RawImage>() != null)
		{
			obj.GetComponent<RawImage>().enabled = bVisible;
		}

		if(obj.GetComponent<Text>() != null)
		{
			obj.GetComponent<Text>().enabled = bVisible;
		}
	}
	void StarEffect(string sName)
	{
		GameObject obj = GameObject.Find(sName);
		if(obj == null) return;

		if(obj.GetComponent<Effect>() != null)
		{
			obj.GetComponent<Effect>().Begin();
		}
	}

	private void AddLayerText(CLayer Layer)
	{
		AddLayerText(Layer, null);
	}

	/// <summary>
	/// Unlike images, text keeps its scale in localScale, gets no size and ignores alignment; X and
	/// Y are used as given, with Y negated.
	/// </summary>
	private void AddLayerText(CLayer Layer, GameObject gotParent)
	{
		GameObject Panel1 = (GameObject)Instantiate(Resources.Load("Prefabs/Text"), new Vector3(0,0,0), Quaternion.identity);
		Panel1.name = "Text_" + MAP.ToString() + "_" + Layer.nCode.ToString();
		if(gotParent == null)
		{
			Panel1.transform.parent = transform;
		}
		else
		{
			Panel1.transform.parent = gotParent.transform;
		}

		RectTransform panelTransform = Panel1.GetComponent<RectTransform>();			
		panelTransform.anchoredPosition3D = new Vector3(Layer.fPosX, -Layer.fPosY, 0);
		panelTransform.localScale = new Vector3(Layer.fScaleX, Layer.fScaleY, 1);


        Text text = Panel1.GetComponent<Text>();



        // Korean is the default; only EN and VI pick other texts, and a null text becomes empty.
        string sText = Layer.sText_KR;
        if(DataManager.Instance.LanguageType == (int)Global.LANGUAGE_TYPE.EN)
        {
            sText = Layer.sText_EN;
        }
        else if(DataManager.Instance.LanguageType == (int)Global.LANGUAGE_TYPE.VI)
        {
            sText = Layer.sText_VN;
        }

        if(sText == null)
        {
            text.text = string.Empty;
        }
        else
        {
            text.text = sText;
        }

		text.fontSize = Layer.nFontSize;

		if(Layer.sEventClick.Length > 0)
		{
			Panel1.AddComponent<Button>();
			
			Button Button1 = Panel1.GetComponent<Button>();
			Button1.onClick.AddListener(() => // Use a lambda, like this:
			{
				ClickLayer(Layer.sEventClick);
			});
		}

		Color c = text.color;
		c.a = 1.0f;
		// Dividing by 256 maps 255 to about 0.996, never quite 1.
		c.r = Layer.nColorR / 256.0f;
		c.g = Layer.nColorG / 256.0f;
		c.b = Layer.nColorB / 256.0f;
		
		if(FADE == true)
		{
			c.a = 0.0f;
		}

		text.color = c;

		text.enabled = Layer.bVisible;
	}

	/// <summary>
	/// Builds an input field that keeps its scale in localScale and takes its size from Width and
	/// Height; bPassword switches the input to masked text.
	/// </summary>
	private void AddLayerEdit(CLayer Layer)
	{
		GameObject Panel1 = (GameObject)Instantiate(Resources.Load("Prefabs/InputField"), new Vector3(0,0,0), Quaternion.identity);
		Panel1.name = "Edit_" + MAP.ToString() + "_" + Layer.nCode.ToString();
		Panel1.transform.parent = transform;

		RectTransform panelTransform = Panel1.GetComponent<RectTransform>();		
		panelTransform.anchoredPosition3D = new Vector3(Layer.fPosX, -Layer.fPosY, 0);
		panelTransform.localScale = new Vector3(Layer.fScaleX, Layer.fScaleY, 1);
		panelTransform.sizeDelta = new Vector2(Layer.nWidth, Layer.nHeight);

		if(Layer.bPassword == true)
		{
			InputField input = Panel1.GetComponent<InputField>();	
			input.contentType = InputField.ContentType.Password;
		}


		Image image = Panel1.GetComponent<Image>() as Image;	
		Color c = image.color;
		c.a = 1.0f;

		if(FADE == true)
		{
			c.a = 0.0f;
		}

		image.color = c;
		image.enabled = Layer.bVisible;
	}

	void EventStart(GameObject Panel1, string sScript)
	{
		if(sScript.Length == 0) return;
		ArrayList arResult = new ArrayList();


		// Adding a final ';' terminates the last command, and collapsing ";;" stops a script that
		// already ends in ';' from yielding an empty piece; "ScrollLeft:0.5;PlayEffect:x" splits
		// into two commands.
		sScript += ";";
		sScript = sScript.Replace(";;", ";");

		string sTemp = string.Empty;
		for( int i=0 ; i<sScript.Length ; i++ )
		{
			if( sScript[i].ToString().Contains(";") == true )
			{
				arResult.Add( sTemp );
				sTemp = string.Empty;
			}
			else
			{
				sTemp += sScript[i];
			}
		}

		if(arResult.Count == 0) return;
		// A first command of "null" cancels the whole script.
		if(arResult[0].ToString().CompareTo("null") == 0) return;

		for(int i=0 ; i<arResult.Count ; i++)
		{
			sScript = (string)arResult[i];

			// 화면에서 왼쪽으로 스크롤되어 지나간다.
			if(sScript.Contains("ScrollLeft") == true)
			{
				// An existing UVAnimation is reused; the text after "ScrollLeft:" must parse as a
				// float, e.g. 0.5.
				if(Panel1.GetComponent<UVAnimation>() == null)
				{
					Panel1.AddComponent<UVAnimation>();
				}

				UVAnimation effect = Panel1.GetComponent<UVAnimation>();
				string sValue = sScript.Replace("ScrollLeft:", string.Empty);
				effect.m_bScrollLeft = true;
				effect.m_fScrollLeftAdd = float.Parse(sValue);
			}

			if(sScript.Contains("PlayEffect") == true)
			{
				// Each PlayEffect command adds another Effect, gives it the text after
				// "PlayEffect:" and starts it at once.
				Panel1.AddComponent<Effect>();

				Effect effect = Panel1.GetComponent<Effect>();
				string sEffect = sScript.Replace("PlayEffect:", string.Empty);
				effect.SetScript(sEffect);
				effect.Begin();
			}
		}
	}

	public void ClickLayer(string sScript)
	{
		// While CanvasMove reports a cancelled click, layer scripts are ignored.
		if(m_CanvasMove.m_bClickCancel == true) return;

		ClickManager.Instance.Execute(sScript);
	}

	void Update()
	{
		if(m_bFadeIn == true)
		{
			m_fAlpha += Time.deltaTime;

			if(m_fAlpha > 1)
			{
				m_bFadeIn = false;
				m_fAlpha = 1;
			}

			// GetComponentInChildren returns this object's own Transform, and enumerating a
			// Transform yields only direct children, so nested layers are not faded.
			Transform childList = transform.GetComponentInChildren<Transform>();
			
			foreach(Transform child in childList)
			{				
				Image image = child.gameObject.GetComponent<Image>();
				if(image != null)
				{
					Color c = image.color;
					c.a = m_fAlpha;
					image.color = c;
				}

				RawImage RawImage = child.gameObject.GetComponent<RawImage>();
				if(RawImage != null)
				{
					Color c = RawImage.color;
					c.a = m_fAlpha;
					RawImage.color = c;
				}
				
				Text text = child.gameObject.GetComponent<Text>();
				if(text != null)
				{
					Color c = text.color;
					c.a = m_fAlpha;
					text.color = c;
				}
			}
		}

		if(m_bFadeOut == true)
		{
			// At five times the speed, a full fade-out lasts about 0.2 seconds, and then Clear
			// runs.
			m_fAlpha -= Time.deltaTime * 5;

			if(m_fAlpha < 0)
			{
				m_bFadeOut = false;
				m_fAlpha = 0;
			}

			Transform childList = transform.GetComponentInChildren<Transform>();
			
			foreach(Transform child in childList)
			{				
				RawImage image = child.gameObject.GetComponent<RawImage>();
				if(image != null)
				{
					Color c = image.color;
					c.a = m_fAlpha;
					image.color = c;
				}
				
				Text text = child.gameObject.GetComponent<Text>();
				if(text != null)
				{
					Color c = text.color;
					c.a = m_fAlpha;
					text.color = c;
				}
			}
			
			if(m_fAlpha <= 0)
			{
				Clear();
			}
		}
	}

	/// <summary>
	/// A missing key gives an empty string; a value that is not a string makes the cast throw.
	/// </summary>
	string GetDictString(Dictionary<string, object> json, string sKeyName)
	{
		if(!json.ContainsKey(sKeyName))
		{
			Debug.Log("키가 존재 하지 않습니다. : " + sKeyName);
			return string.Empty;
		}

		return (string)json[sKeyName];
	}

	/// <summary>
	/// A missing key or empty text gives 0; "12" or a boxed 12 gives 12, while "1.5" makes
	/// int.Parse throw.
	/// </summary>
	int GetDictInt(Dictionary<string, object> json, string sKeyName)
	{
		if(!json.ContainsKey(sKeyName))
		{
			Debug.Log("키가 존재 하지 않습니다. : " + sKeyName);
			return 0;
		}
		
		if((json[sKeyName].ToString()).Length == 0)
		{
			return 0;
		}

		return int.Parse(json[sKeyName].ToString());
	}

	/// <summary>
	/// A missing key gives 0, but empty text makes float.Parse throw, and parsing follows the
	/// current culture.
	/// </summary>
	float GetDictFloat(Dictionary<string, object> json, string sKeyName)
	{
		if(!json.ContainsKey(sKeyName))
		{
			Debug.Log("키가 존재 하지 않습니다. : " + sKeyName);
			return 0;
		}
		
		return float.Parse(json[sKeyName].ToString());
	}

	bool GetDictBool(Dictionary<string, object> json, string sKeyName)
	{
		if(!json.ContainsKey(sKeyName))
		{
			Debug.Log("키가 존재 하지 않습니다. : " + sKeyName);
			return false;
		}

		if((json[sKeyName].ToString()).Length == 0)
		{
			return false;
		}
		
		// Only "true", "True" and "1" count as true; "TRUE" or "yes" give false.
		if(json[sKeyName].ToString() == "true" || json[sKeyName].ToString() == "True" || json[sKeyName].ToString() == "1")
		{
			return true;
		}

		return false;
	}

	void Clear()
	{
		// Textures are destroyed immediately, while the objects go at frame end; only direct
		// children are visited, and icon tracking resets.
		Transform childList = transform.GetComponentInChildren<Transform>();
		
		foreach(Transform child in childList)
		{			
			RawImage rawImage = child.gameObject.GetComponent<RawImage>();

			if(rawImage != null)
			{
				if(rawImage.texture != null)
				{
					DestroyImmediate(rawImage.texture);
				}
			}

			Destroy(child.gameObject);
		}

		m_gotCategoryIcon.Clear();
	}

	public void Close()
	{
		Clear();
	}
}
