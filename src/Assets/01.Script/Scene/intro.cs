/*
 * Shows the intro splash, fades it out with iTween, then moves to the "networkCheck" scene. In the
 * editor that happens after a fixed delay. On a device, Update waits for the Android main OBB
 * expansion file and loads it with WWW while showing progress, and only then changes scene. If the
 * OBB path is missing or loading fails, a SystemMessage shows a multilingual reinstall message.
 * Its Quit handler opens the store page and exits.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class intro : MonoBehaviour {
	public GameObject sliderLoadingBar;
	public UnityEngine.UI.Slider LoadingBar;
	public UnityEngine.UI.Text txtProgress;
	public UnityEngine.UI.Image imgProgress;
	
	private string errorMsg = string.Empty;
	
	private string expPath;
	/// <summary>
	/// Lets the OBB check in Update run once, though isLogo stays true on every later frame.
	/// </summary>
	[HideInInspector]
	public bool alreadyLogged; 
	private WWW wwwDownload;

	private bool isLogo = false;
	
	void Start()
	{
		isLogo = false;
		
		sliderLoadingBar.SetActive(true);
        LoadingBar.value = 0;
		txtProgress.text = string.Empty;
        imgProgress.color = new Color(1f, 1f, 1f, 1);

		// iTween calls SplashColor and LoadingStart by name, so those method names must stay
		// matched; the image fades from opaque to transparent over 1 second.
		Hashtable hash = new Hashtable();
		hash.Add("from", imgProgress.color);
		hash.Add("to", new Color(1f, 1f, 1f, 0f));
		hash.Add("easetype", iTween.EaseType.linear);
		hash.Add("time", 1f);
		hash.Add("onupdate", "SplashColor");
		hash.Add("oncomplete", "LoadingStart");
		iTween.ValueTo(gameObject, hash);
		
		errorMsg = "지정된 파일 데이터를 읽어오지 못했습니다.\n어플리케이션 - 소사이어티를 기기에서 삭제 후, 다시 설치하여 주십시오.\n\nFailed to read the specified file data\napplications - after deleting the Society on the device, please reinstall\n\nKhông thể đọc các tập tin dữ liệu.\nứng dụng- sau khi xóa các cộng đồng trên thiết bị, vui lòng cài đặt lại.\n\n「指定されたファイルのデータを読み込みに失敗しまし。アプリケーション - ソサエティを機器から削除した後、再インストールしてください。（注意）クローズドβテストや中に発生されたユーザデータは、アプリケーションを再インストールした失われることがあります。\n\n无法阅读指定文件数据，请从计算机删除\n applications - 社区，进行重新设置。\n注意）重新安装APP时，封测中产生的用户信息可能会消失。\n\n無法閱讀指定文件數據，請從計算機刪除\n applications - 社區，進行重新設置。\n註意）重新安裝APP時，封測中產生的用戶信息可能會消失。";
	}

	public void SplashColor(Color _val)
	{
		imgProgress.color = _val;
	}
	
	public void LoadingStart()
	{
		// The editor skips the OBB check; on a device isLogo hands control to Update.
		if (Application.isEditor) {
			Invoke("SetNextScene", 2f);
		}
		else {
			isLogo = true;
		}
	}
	
	private void SetNextScene()
	{
		Debug.Log("loadLevel - networkCheck");
		Application.LoadLevel ("networkCheck");
	}
	
	void Update()
	{	
		if(isLogo)
		{
			if (GooglePlayDownloader.RunningOnAndroid())
			{
				expPath = GooglePlayDownloader.GetExpansionFilePath();
				string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
				string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);

				if (!alreadyLogged)
				{
					alreadyLogged = true;
					if (mainPath != null)
					{						
						StartCoroutine(loadLevel());
					}
					else
					{
						SystemMessage systemMessage = SystemMessage.Create(string.Empty, errorMsg, "Quit");
						systemMessage.AddOnCompleteHandler(OnVersionUpdate);
					}
				}
			}
			
			if(wwwDownload != null)
			{
				LoadingBar.value = wwwDownload.progress;
				
				// Progress runs from 0 to 1; for example, 0.456 becomes 45.6 and rounds to "Obb
				// Loading : 46%".
				float p = wwwDownload.progress * 100;
				int k = Mathf.RoundToInt(p);
				txtProgress.text = "Obb Loading : " + k.ToString() + "%";
			}
		}
	}
	
	// Load main obb file from main path and check the file.
	IEnumerator loadLevel()
	{
		string mainPath;
		
		// wait main obb file.
		do
		{
			yield return new WaitForSeconds(0.5f);
			mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
		}
		while(mainPath == null);
		
		StartCoroutine(downloadStart(mainPath));
	}
	
	IEnumerator downloadStart(string path)
	{
		string uri = "file://" + path;
		
		wwwDownload = WWW.LoadFromCacheOrDownload(uri, 0);
		yield return wwwDownload;
		
		if(wwwDownload.error == null)
		{
			Debug.Log("afterdownload loadLevel - networkCheck");
			Application.LoadLevel("networkCheck");
		}
		else
		{
			Debug.Log("obb load error : " + wwwDownload.error);
			SystemMessage systemMessage = SystemMessage.Create(string.Empty, errorMsg, "Quit");
			systemMessage.AddOnCompleteHandler(OnVersionUpdate);
		}
	}

	private void OnVersionUpdate()
	{
		// Hands the store URL to the OS, then quits the application.
		Application.OpenURL("market://details?id=com.garsalio.society");
		Application.Quit();
	}
}
