/*
 * Drives the city scene: it fits the four canvases to the screen width, shows one top-level panel
 * at a time and sends page changes to those panels by SendMessage. A store tap reuses or creates a
 * child object named by the store code, and that object fetches its data and calls back
 * OnOpenStore to open the product page. When DataManager is in event mode, eventContents drives a
 * timed chain: Start opens the event store, OnOpenStore marks the event product, and the next
 * return to the landscape page clears event mode and loads the farm scene. Pressing Escape twice
 * within one second quits.
 */
using UnityEngine;
using UnityEngine.UI;
using EnumeratedTypes;
using System;
using SimpleJson;

public class CityMain : MonoBehaviour
{
    public CityState cityState;
    public CityUI curCityUI;          // CityScene

    public SceneUI currentUI;
    /// <summary>
    /// The panel that ActiveUI last turned on, which is hidden before the next one is shown. It is
    /// null until the first ActiveUI call.
    /// </summary>
    private Transform currentTargetUI;
    
    /// <summary>
    /// The last store object opened or created by OnClickStore, which OnClickContinueShopping sends
    /// OnClickStore again. It is reset to null each time this component is enabled.
    /// </summary>
    private Transform oldStore;
    
    public Transform targetDefaultUI;
    public Transform targetProductUI;
    public Transform targetAdsUI;
    public Transform targetMyShopUI;
    public Transform targetOrderPaymentUI;
    public Transform targetTutorialUI;
    public Transform targetPromotionUI;

    private Animator animPopupEvent;

    /// <summary>
    /// Content of the product list under ProductUI; it receives both the store data and the event
    /// product code.
    /// </summary>
    private Transform targetScroll;
    private Transform targetAdsScroll;
    private Transform landscapePanel;
    private Transform mapPanel;
    private Transform targetPromotion;
    
    // store
    private GameObject storeResource;

    public ui_LevInfo Level;
    public Sprite[] Num;

    private Transform targetPopupMassage;

	void Awake()
	{
		float height = (Screen.height);
		float width = (Screen.width);
		float aspectRatio = width/height;
		// Width in units of a 720-high reference screen; dividing by 1280 compares the screen
		// aspect with 1280x720. Example: 1920x1080 gives width 1280 and sizeRatio 1.0, so the x
		// scale stays 1/72; 1024x768 gives width 960 and sizeRatio 0.75, so the x scale becomes
		// 0.75/72.
		width = 720.0f * aspectRatio;
		float sizeRatio = width / 1280.0f;

		GameObject Canvas;
		
		Canvas = GameObject.Find("Canvas-Background");
		Vector3 Scale = Canvas.transform.localScale;
		// Only the x scale is changed, so each canvas stretches or shrinks horizontally while its
		// y and z scales stay as set in the scene. Each GameObject.Find must find its canvas, or
		// the next line throws.
		Scale.x = (1.0f / 72.0f) * sizeRatio;
		Canvas.transform.localScale = Scale;

		Canvas = GameObject.Find("Canvas-Scene");
		Scale = Canvas.transform.localScale;
		Scale.x = (1.0f / 72.0f) * sizeRatio;
		Canvas.transform.localScale = Scale;

		Canvas = GameObject.Find("Canvas-Menu");
		Scale = Canvas.transform.localScale;
		Scale.x = (1.0f / 72.0f) * sizeRatio;
		Canvas.transform.localScale = Scale;

		Canvas = GameObject.Find("Canvas-Popup");
		Scale = Canvas.transform.localScale;
		Scale.x = (1.0f / 72.0f) * sizeRatio;
		Canvas.transform.localScale = Scale;

		// GameObject.Find returns only active objects, so these panels must be active in the scene
		// when Awake runs; ActiveUI switches them on and off afterwards.
		targetDefaultUI = GameObject.Find("UI/Panel_City/DefaultUI").transform;
        targetProductUI = GameObject.Find("UI/Panel_City/ProductUI").transform;
        targetAdsUI = GameObject.Find("UI/Panel_City/AdvertisingUI").transform;
        targetMyShopUI = GameObject.Find("UI/Panel_City/MyShopUI").transform;
        targetOrderPaymentUI = GameObject.Find("UI/Panel_City/OrderPaymentUI").transform;
        animPopupEvent = GameObject.Find("UI/Panel_City/Popup_Event").GetComponent<Animator>();

        targetScroll = targetProductUI.FindChild("ProductSelect/ScrollRect/ScrollContents");
        targetAdsScroll = targetAdsUI.FindChild("AdsSelect/ScrollRect/ScrollContents");

        // Prefab that OnClickStore clones once for each new store code.
        storeResource = Resources.Load<GameObject>("Prefab/Store_");        
        targetPopupMassage = GameObject.Find("UI/Panel_City/Popup_Message").transform;
	}

    // Use this for initialization
    void OnEnable()
    {
        // Forgets the previous store each time the component is enabled, so Continue Shopping does
        // nothing until a store is opened again.
        oldStore = null;
    }

    void Start()
    {
        // Starts the event chain: EventProcessForStore opens the store named in eventContents, and
        // does nothing outside event mode.
        Invoke("EventProcessForStore", 0.1f);

        // 유저 레벨 노출
        int level = DataManager.Instance.User_Info.Level;
        // Splits the level into two digit sprites. Example: level 37 gives num1 3 and num2 7,
        // shown as Num[3] then Num[7]; both indexes stay within 0–9 only for levels 0 to 99.
        int num1 = level / 10;
        int num2 = level % 10;
        
        if (Level != null)
        {
            Level.LevNum[0].sprite = Num[num1];
        }

        if (Level != null)
        {
            Level.LevNum[1].sprite = Num[num2];
        }
        
    }

    void OnApplicationQuit()
    {
    }

    void EventProcessForStore()
    {
        // 상점에 이벤트 적용
        if (DataManager.Instance.eventMode)
        {
            // eventContents is comma separated, with field 0 a store code and field 1 a product
            // code. For contents a,b this opens store a, and EventProcessForProduct later sends b;
            // an empty field skips its step.
            string[] args = DataManager.Instance.eventContents.Split(',');
            if(args.Length >= 1 && args[0] != string.Empty)
            {
                OnClickStore(args[0]);
            }
        }
    }

    void EventProcessForProduct()
    {
        // 상품에 이벤트 적용
        if (DataManager.Instance.eventMode)
        {
            string[] args = DataManager.Instance.eventContents.Split(',');
            if(args.Length >= 2 && args[1] != string.Empty)
            {
                targetScroll.SendMessage("OnActiveEventProduct", args[1]);
            }
        }
    }

    void BacktoTownByEvent()
    {        
        // 이벤트바 적용 마을로 돌아감
        if (DataManager.Instance.eventMode)
        {
            // Clearing eventMode before leaving makes this a one-time jump. Later Landscape visits
            // invoke this again but find event mode off.
            DataManager.Instance.eventMode = false;
            OnReturnTown();
        }
    }

    /// <summary>
    /// Escape presses counted in the current one-second window; ApplicationQuitCheck sets it back
    /// to 0.
    /// </summary>
    private int nApplicationQuitCheckCount = 0;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Example: the first Escape sets the count to 1 and schedules the reset after 1 s. A
            // second Escape before then quits; a press after the reset starts over and shows the
            // toast again.
            if (nApplicationQuitCheckCount < 1)
            {
                ++nApplicationQuitCheckCount;

                Invoke("ApplicationQuitCheck", 1.0f);

                if(!Application.isEditor)
                {
                    string message = DataManager.Instance.GetLangString("200000294");
                    // "한번 더 누르시면 종료됩니다.";
                    SimpleSystemUI.ShowToastNotification(message);
                }
            }
            else
            {
                Application.Quit();
            }
        }
    }

    private void ApplicationQuitCheck()
    {
        nApplicationQuitCheckCount = 0;
    }

    public void OnRecieveNotice(string noticeURL)
    {
        // Pass if evenet mode
        if (DataManager.Instance.eventMode)
        {
            return;
        }
        
        // Plays the Popup animation, then hands the URL to the popup's Init handler. Without
        // SendMessageOptions, Unity logs an error if no component there has Init.
        animPopupEvent.Play("Popup");
        animPopupEvent.SendMessage("Init", noticeURL);
    }

    public void ActiveUI(SceneUI ui)
    {
        // Comparing with currentUI means a repeat call for the same panel neither hides nor
        // re-shows it. SetCityUI relies on this for the pages that share DefaultUI.
        if ( currentUI == ui )
        {
            Debug.Log( "Dlsplay Already SceneUI" );
            return;
        }

        currentUI = ui;
        if( currentTargetUI != null )           // 이전 화면을 비활성화
            currentTargetUI.gameObject.SetActive(false);

        switch ( ui )
        {
            case SceneUI.City_Default:
                {   targetDefaultUI.gameObject.SetActive(true);
                    currentTargetUI = targetDefaultUI;      break;
                }
            case SceneUI.City_Product:
                {   targetProductUI.gameObject.SetActive(true);
                    currentTargetUI = targetProductUI;      break;
                }
            case SceneUI.City_Promotion:
                {   targetPromotionUI.gameObject.SetActive(true);
                    currentTargetUI = targetPromotionUI;      break;
                    }
            case SceneUI.City_Advertising:
                {   targetAdsUI.gameObject.SetActive(true);
                    currentTargetUI = targetAdsUI;          break;
                }
            case SceneUI.City_MyShop:
                {   targetMyShopUI.gameObject.SetActive(true);
                    currentTargetUI = targetMyShopUI;       break;
                }
            case SceneUI.City_Order:
                {   targetOrderPaymentUI.gameObject.SetActive(true);
                    currentTargetUI = targetOrderPaymentUI;     break;
                }
        }
    }

    public void SetCityUI(CityUI index)
    {
        // curCityUI is recorded first, and OnBackButton reads it to decide where Back goes.
        curCityUI=index;
        switch (index)
        {
            // Landscape, Map, TownPopup and OptionUI all use DefaultUI. If it is already active,
            // ActiveUI returns early and only the page message changes what is shown;
            // DontRequireReceiver stops a missing handler from logging an error.
            case CityUI.Landscape:
            {
                ActiveUI(SceneUI.City_Default);
                targetDefaultUI.SendMessage("OnLandscapePage", SendMessageOptions.DontRequireReceiver);
                
                // In event mode, returning to the landscape leads, 0.3 s later, to leaving the
                // city for the farm scene.
                Invoke("BacktoTownByEvent", 0.3f);
                break;
            }
            case CityUI.Map:            
            {
                ActiveUI(SceneUI.City_Default);
                targetDefaultUI.SendMessage("OnMapPage", SendMessageOptions.DontRequireReceiver);
                break;
            }
            case CityUI.TownPopup:
            {
                ActiveUI(SceneUI.City_Default);
                targetDefaultUI.SendMessage("OnTownPopupPage", SendMessageOptions.DontRequireReceiver);
                break;
            }
            case CityUI.OptionUI:
            {
                ActiveUI(SceneUI.City_Default);
                targetDefaultUI.SendMessage("OnOpenOption", SendMessageOptions.DontRequireReceiver);
                break;
            }
            case CityUI.ProductUI:
            {
                ActiveUI(SceneUI.City_Product);
                targetProductUI.SendMessage("OnProductUI", SendMessageOptions.DontRequireReceiver);
                break;
            }
            case CityUI.PromotionUI:
            {
                ActiveUI(SceneUI.City_Promotion);
                targetPromotionUI.SendMessage("OnPromotionPage", SendMessageOptions.DontRequireReceiver);
                break;
            }
            case CityUI.AdvertisingUI:
            {
                ActiveUI(SceneUI.City_Advertising);
                targetAdsUI.SendMessage("OnAdvertisingUI", SendMessageOptions.DontRequireReceiver);
                break;
            }
            case CityUI.MyShopUI:
            {
                ActiveUI(SceneUI.City_MyShop);
                targetMyShopUI.SendMessage("OnMyShopUI", SendMessageOptions.DontRequireReceiver);
                break;
            }
            case CityUI.OrderPaymentUI:
            {
                ActiveUI(SceneUI.City_Order);
                targetOrderPaymentUI.SendMessage("OnOrderPaymentUI", SendMessageOptions.DontRequireReceiver);
                break;
            }
	        // Order payment and order exchange share the City_Order panel and differ only in the
	        // message sent to it.
	        case CityUI.OrderExchangeUI:
	        {
		        ActiveUI(SceneUI.City_Order);
		        targetOrderPaymentUI.SendMessage("OnOrderExchangeUI", SendMessageOptions.DontRequireReceiver);
		        break;
	        }
        }
    }

    public void OnBackButton()
    {
        // Each listed page returns to Landscape. Any other value, including Landscape, Map and
        // OrderExchangeUI, leaves the screen as it is.
        switch (curCityUI)
        {
            case CityUI.TownPopup: SetCityUI(CityUI.Landscape); break;
            case CityUI.OptionUI: SetCityUI(CityUI.Landscape); break;
            case CityUI.ProductUI: SetCityUI(CityUI.Landscape); break;
            case CityUI.PromotionUI: SetCityUI(CityUI.Landscape); break;
            case CityUI.AdvertisingUI: SetCityUI(CityUI.Landscape); break;
            case CityUI.MyShopUI: SetCityUI(CityUI.Landscape); break;
            case CityUI.OrderPaymentUI: SetCityUI(CityUI.Landscape); break;
         }
    }
        
    public void OnTownPopupButton()
    {
        SetCityUI(CityUI.TownPopup);
    }
    

    public void OnOptionButton()
    {
        SetCityUI(CityUI.OptionUI);
    }

	public void OnReturnTown()
    {
        // toWhere is set before the scene load, so the value is already in place when BackToFarm
        // loads.
        DataManager.Instance.toWhere = 0;
        Application.LoadLevel ("BackToFarm");
    }

    public void OnMproductPage()
    {
        // No SendMessageOptions are given here, so Unity logs an error if ProductUI has no
        // OnProductPage handler.
        targetProductUI.SendMessage("OnProductPage");
    }

    public void OnMoveCart()
    {
        // The panel is switched to MyShopUI first, and the basket page is then requested on it.
        SetCityUI(CityUI.MyShopUI);
        targetMyShopUI.SendMessage("OnMyShopBasket");
    }

    // 이전 점포로 되돌아가기
    public void OnClickContinueShopping()
    {
        if (oldStore != null)
        {
            oldStore.SendMessage("OnClickStore");
        }
    }


    /// <summary>
    /// 점포 정보를 요청,  DB에 미등록된 점포는  "0000"으로 처리
    /// </summary>
    /// <param name="storeCode"></param>
    public void OnClickStore(string storeCode)
    {
        // Empty codes and the unregistered code "0000" only show a toast; oldStore stays
        // unchanged.
        if (string.IsNullOrEmpty(storeCode))
        {
            Debug.LogError("Invalid StoreCode");
            SimpleSystemUI.ShowToastNotification(DataManager.Instance.GetLangString("Invalid StoreCode"));
            return;
        }
        else
        {
            if (storeCode == "0000")
            {
                // 미 등록 점포 
                SimpleSystemUI.ShowToastNotification(DataManager.Instance.GetLangString("200000419"));
                return;
            }
        }
        // ClickManager expects created gameObject named by StoreCode.
        foreach (Transform child in transform)
        {
            // A child with this code exists from an earlier tap, so its cached data is reopened
            // instead of being fetched again.
            if (child.name == storeCode)
            {
                oldStore = child;
                child.SendMessage("OnClickStore");
                return;
            }
        }
        // Create store gameObject.
        GameObject newObj = UnityEngine.Object.Instantiate(storeResource);
        // Naming the clone by the store code is what lets the loop above find it on the next tap.
        newObj.name = storeCode;
        // Parenting under this object is what puts the clone in the child loop above; localScale
        // is reset after parenting.
        newObj.transform.SetParent(transform);
        newObj.transform.localScale = Vector3.one;
        oldStore = newObj.transform;
        // Starts the fetch: the receiver asks the server for the store and later answers with
        // OnOpenStore, which opens the product page.
        newObj.SendMessage("OnRecieveStoreCode", storeCode);
    }

    public void OnClickURL(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            Debug.LogError("Invalid StoreCode");
            SimpleSystemUI.ShowToastNotification(DataManager.Instance.GetLangString("Invalid StoreCode"));
            return;
        }

        // Opens the URL in the system browser, whereas OnClickURLToWebView opens it in an in-app
        // web view.
        Application.OpenURL(url);
    }

    public void OnClickURLToWebView(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            Debug.LogError("Invalid StoreCode");
            SimpleSystemUI.ShowToastNotification(DataManager.Instance.GetLangString("Invalid StoreCode"));
            return;
        }

        WebViewManager.Instance.CreateWebView(url);        
    }

    public void OnOpenStore(StoreManager storeMgr)
    {
        // SceneUI.City_Product
        print(storeMgr);

        SetCityUI(CityUI.ProductUI);
        // The StoreManager itself is passed, so the product list reads its lists directly. The
        // event product step is invoked 0.35 s after this and does nothing outside event mode.
        targetScroll.SendMessage("OnRecieveStoreInfo", storeMgr);

        // buildingName fills the format argument of the localized toast text.
        string msg = string.Format(DataManager.Instance.GetLangString("200000423"), storeMgr.buildingName);
        SimpleSystemUI.ShowToastNotification(msg);
        
        // 정의되지 않은 이벤트 상품코드가 왔을 안 돌아오는 문제 수정.
        Invoke("EventProcessForProduct", 0.35f);
    }
}
