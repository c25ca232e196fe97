/*
 * Runs short click scripts, each a semicolon-separated string of commands. Every command is
 * matched by keyword and sent to the city manager, the menu or scene UILoader, the sound manager
 * or the server, in order within one call. Store-URL requests are throttled to one per second and
 * blocked while the web view is loading, and the server's URL reply is forwarded to the city
 * manager to open in a web view. Instance returns an existing component from the scene, or creates
 * one on a new GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJson;

/// <summary>
/// 이벤트 스크립트 배열 구조
///  1. 점포 이동
///  2. 로딩 화면 보기
///  3. 로딩 화면 닫기 
///  4. 점포 홍보
///  5. 상품 홍보
///  6. url 보기
///  7. 내 상점
/// </summary>

public class ClickManager : MonoBehaviour
{
	private const bool	PRINT_LOG	= false;

    static ClickManager s_Instance;
    public static ClickManager Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof (ClickManager)) as ClickManager;
            }
            if (s_Instance == null)
            {
                GameObject go = new GameObject("ClickManager");
                s_Instance = go.AddComponent(typeof (ClickManager)) as ClickManager;
            }
            return s_Instance;
        }
    }

    void OnApplicatinQuit()
    {
        s_Instance = null;
    }

    public Transform targetCityManager;
    /// <summary>
    /// True for 1 s after a ShopID request; any ShopID command in that time only shows the toast.
    /// </summary>
    bool _waitStoreUrl;
    
    void Awake() 
    {
        // Found by name, so a GameObject named CityManager must exist and be active when Awake
        // runs.
        targetCityManager = GameObject.Find("CityManager").transform;           // CityManager

        //  URL 입력 딜레이 변수
        _waitStoreUrl = false;
    }

	// Use this for initialization
	void Start ()
    {
	
	}

    public void Execute(string sScript)
    {
        ArrayList list = new ArrayList();

        // Appending a separator and then collapsing a doubled one makes every command, the last
        // included, end with a ';' for the scan below. Example: "Store:12;PlaySound:tap" and
        // "Store:12;PlaySound:tap;" both split into Store:12 and PlaySound:tap. Longer runs of ';'
        // still leave empty entries, and these match no keyword.
        sScript += ";";
        sScript = sScript.Replace(";;", ";");

        string sArg = string.Empty;
        for (int i = 0; i < sScript.Length; i++)
        {
            if (sScript[i].ToString().Contains(";"))
            {
                list.Add(sArg);
                sArg = string.Empty;
                continue;
            }

            sArg += sScript[i];
        }

        if ( list.Count == 0)
            return;

        // A first command of exactly "null" cancels the whole script.
        if (list[0].ToString().CompareTo("null") == 0)
            return;

        for (int i = 0; i < list.Count; ++i)
        {
            // Each test below is a substring check and none excludes the others, so a command
            // containing several keywords runs each matching handler in the order written.
            sScript = (string)list[i];

            //  씬 호출
            if (sScript.Contains("LoadScene"))
            {
                //  메뉴가 갖고 있는 스택 실행
                CloseMenu();
                // The menu is closed before the scene UI is loaded.
                LoadScene(sScript);                        
            }

            //  Store URL
            if (sScript.Contains("Store"))
            {
                // Only the "Store:" prefix is removed; the rest is the store code passed to
                // CityMain.OnClickStore.
                string code = sScript.Replace("Store:", string.Empty);

                targetCityManager.SendMessage("OnClickStore", code);
            }            

            //  등록된 Detail.xml URL 사용
            if (sScript.Contains("URL"))
            {
                if(WebViewManager.Instance._waitLoading)
                {
                    // 유료광고 진행중에는 스토어관련 동작 불가
                    SimpleSystemUI.ShowToastNotification(
                        DataManager.Instance.GetLangString("200000650"),// "유료광고 진행 중에는 선택이 불가능합니다.",
                        DataManager.Instance.nToastType);
                }
                else
                {
                    string url = sScript.Replace("URL:", string.Empty);
                    
                    targetCityManager.SendMessage("OnClickURL", url);                    
                }
            }

            //  ShopId를 이용한 URL 준비
            if (sScript.Contains("ShopID"))
            {
                string storeId = sScript.Replace("ShopID:", string.Empty);

                if (_waitStoreUrl || WebViewManager.Instance._waitLoading)
                {
                    // 유료광고 진행중에는 스토어관련 동작 불가
                    SimpleSystemUI.ShowToastNotification(
                        DataManager.Instance.GetLangString("200000650"),// "유료광고 진행 중에는 선택이 불가능합니다.",
                        DataManager.Instance.nToastType);
                }
                else
                {
                    // The flag is set before the request, so a second ShopID within the next
                    // second is refused, even one in the same script.
                    _waitStoreUrl = true;
                    Invoke("WaitInputDelay", 1.0f);

                    RequestGetStoreURL(storeId);
                }
            }

            //  MyShop으로 이동, click:MyShop;
            if (sScript.Contains("MyShop"))
            {
                targetCityManager.SendMessage("SetCityUI", CityUI.MyShopUI);
            }

            //  AdvertiseUI으로 이동, click:Advertise;
            if (sScript.Contains("Advertise"))
            {
                targetCityManager.SendMessage("SetCityUI", CityUI.AdvertisingUI);
            }

            //  Menu로드
            if (sScript.Contains("LoadMenu"))
            {
                LoadMenu(sScript);
            }

            //  Menu 닫기
            if (sScript.Contains("CloseMenu"))
            {
                CloseMenu();
            }
            //  사운드 재생
            if (sScript.Contains("PlaySound"))
            {
                PlaySound(sScript);
            }
            //  BGM 재생
            if (sScript.Contains("PlayBGM"))
            {
                PlayBGM(sScript);
            }
            //  튜토리얼 종료
            if (sScript.Contains("EndTutorial"))
            {
                Application.LoadLevel("load_run");
            }
        }
    }
    
    void LoadScene(string sScript)
    {
        string sArg = sScript.Replace("LoadScene:", string.Empty);
        // int.Parse throws FormatException on a non-numeric index, which ends Execute before any
        // later command runs.
        int index = int.Parse(sArg);

        UILoader uiLoader = GameObject.Find("Canvas-Scene").GetComponent<UILoader>();
        uiLoader.LoadUI(index);
    }

    void PlaySound(string sScript)
    {
        string sArg = sScript.Replace("PlaySound:", string.Empty);

        TSoundManager.Instance.PlaySound(sArg);
    }
    void PlayBGM(string sScript)
    {
        string sArg = sScript.Replace("PlayBGM:", string.Empty);

        TSoundManager.Instance.PlayBGM(sArg);
    }
    void LoadMenu(string sScript)
    {
        string sArg = sScript.Replace("LoadMenu:", string.Empty);
        // As in LoadScene, a non-numeric menu index throws and stops the rest of the script.
        int index = int.Parse(sArg);

        UILoader uiLoader = GameObject.Find("Canvas-Menu").GetComponent<UILoader>();
        uiLoader.LoadUI(index);
    }

    void CloseMenu()
    {
        UILoader uiLoader = GameObject.Find("Canvas-Menu").GetComponent<UILoader>();
        uiLoader.Close();
    }


    /// <summary>
    /// URL 입력을 위한 StoreID 정보 요구
    /// </summary>
    /// <param name="storeId"></param>
    public void RequestGetStoreURL(string storeId)
    {
        Dictionary<string, object> inData = new Dictionary<string, object>();

        // The request body is {"Get_Store_URL": {"User_ID": ..., "Store_Code": storeId}}, and the
        // reply arrives in ResultGetStoreURL.
        inData.Add("User_ID", DataManager.Instance.user_idx);
        inData.Add("Store_Code", storeId);

        Dictionary<string, object> dicParam = new Dictionary<string, object>();
        dicParam.Add("Get_Store_URL", inData);

        Network.Instance.requestServer(dicParam, ResultGetStoreURL);
    }

    void ResultGetStoreURL(Dictionary<string, object> jsonIn)
    {
        // The value under the same key is used as the URL; a reply without that key is only
        // logged.
        if (jsonIn.ContainsKey("Get_Store_URL"))
        {
            string url = jsonIn["Get_Store_URL"].ToString();
            
            targetCityManager.SendMessage("OnClickURLToWebView", url);
        }
        else
        {
            // Error 처리
            Debug.LogError("ResultGetStoreURL - Get_Store_URL is none");
        }
    }

    void WaitInputDelay()
    {
        _waitStoreUrl = false;
    }


}
