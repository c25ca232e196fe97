using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;

public class DownloadManager : MonoBehaviour
{
	private const bool PRINT_LOG = false;

    static DownloadManager s_Instance;

    public static DownloadManager Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(DownloadManager)) as DownloadManager;
            }
            if (s_Instance == null)
            {
                GameObject go = new GameObject("DownloadManager");
                s_Instance = go.AddComponent(typeof(DownloadManager)) as DownloadManager;
            }
            return s_Instance;
        }
    }

    void OnApplicatinQuit()
    {
        s_Instance = null;
    }

    void Start()
    {
        DontDestroyOnLoad(this);
    }

	void Update()
    {
	
	}

    public void SetPanel(string sURL, int nVersion, RawImage img, bool bAni)
    {
        System.DateTime start = System.DateTime.Now;
	
        string sFileName = GetFileNameVersion(sURL, nVersion);

        // A cache hit returns at once and makes no network request.
        if (LoadFile(sFileName, nVersion, img, bAni) == true)
            return;

        WWW www = new WWW(sURL);
        StartCoroutine(WaitForServer(www, (OnComplet) =>
        {
            // Empty, failed or TIMEOUT responses return without touching the image or the cache.
            if (www.size == 0)
            {
                return;
            }

            if (www.error != null)
            {
                Debug.Log("서버와 접속이 원활하지 않습니다.\n잠시 후 다시 시도해 주세요.");
                return;
            }

            if (www.text == "TIMEOUT")
            {
                Debug.Log("서버와 접속이 원활하지 않습니다.\n잠시 후 다시 시도해 주세요.");
                return;
            }

            Texture2D tex = www.texture;
            // bAni selects point filtering with repeat wrap; otherwise the texture gets bilinear
            // filtering with clamp. LoadFile applies the same choice to cached copies.
            if (bAni)
            {
                tex.filterMode = FilterMode.Point;
                tex.wrapMode = TextureWrapMode.Repeat;
            }
            else
            {
                tex.filterMode = FilterMode.Bilinear;
                tex.wrapMode = TextureWrapMode.Clamp;
            }

            img.texture = tex;
            // Lower versions are deleted before the new one is written, so afterwards the cache
            // holds this version and none below it.
            DeleteFile(sURL, nVersion);
            SaveFile(sFileName, tex);
        }));
    }

    public void SetImage(string sURL, Image img)
    {
        System.DateTime start = System.DateTime.Now;

        WWW www = new WWW(sURL);
        StartCoroutine(WaitForServer(www, (OnComplet) =>
        {
            if (www.size == 0)
            {
                return;
            }

            if (www.error != null)
            {
                Debug.Log("서버와 접속이 원활하지 않습니다.\n잠시 후 다시 시도해 주세요.");
                return;
            }

            if (www.text == "TIMEOUT")
            {
                Debug.Log("서버와 접속이 원활하지 않습니다.\n잠시 후 다시 시도해 주세요.");
                return;
            }

            if (img != null)
            {
                Texture2D tex = www.texture;
                // The sprite covers the whole texture with its pivot at the centre. An img
                // destroyed during the download compares as null and is skipped.
                img.sprite = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            }
        }));
    }

    void SaveFile(string sFileName, Texture2D texture)
    {
        // The bytes written are always PNG, even when the file name keeps another extension from
        // the URL.
        System.IO.File.WriteAllBytes(Types.PNG_DOWNLOAD_PATH + "/" + sFileName, texture.EncodeToPNG());
    }

    bool LoadFile(string sFileName, int nVersion, RawImage img, bool bAni)
    {
        string sPath = Types.PNG_DOWNLOAD_PATH + "/" + sFileName;
        if (System.IO.File.Exists(sPath) == true)
        {
            // The 4x4 size is a placeholder, since LoadImage resizes the texture to the stored
            // image.
            Texture2D tex = new Texture2D(4, 4, TextureFormat.ARGB32, false, true);
            byte[] bytes = System.IO.File.ReadAllBytes(sPath);
            tex.LoadImage(bytes);

            if (bAni)
            {
                tex.filterMode = FilterMode.Point;
                tex.wrapMode = TextureWrapMode.Repeat;
            }
            else
            {
                tex.filterMode = FilterMode.Bilinear;
                tex.wrapMode = TextureWrapMode.Clamp;
            }

            img.texture = tex;
            return true;
        }

        print("false");
        return false;
    }

    void DeleteFile(string sURL, int nVersion)
    {
        // Version 0 deletes nothing, while version 3 removes versions 0, 1 and 2. Files with
        // higher version numbers are left alone.
        for (int i = 0; i < nVersion; ++i)
        {
            string sFileName = GetFileNameVersion(sURL, i);

            string sFilePath = Types.PNG_DOWNLOAD_PATH + "/" + sFileName;
            FileInfo fileInfo = new FileInfo(sFilePath);
            if (fileInfo.Exists == true)
            {
                fileInfo.Delete();
            }
        }
    }

    string GetFileNameVersion(string sURL, int nVersion)
    {
        // 주어진 경로에서 경로 없이 파일 이름만 추출
        string sFileName = System.IO.Path.GetFileName(sURL);
        // 주어진 파일의 확장명을 바꿈 -> 확장명이 없으면 확장명 추가, 있으면 바꾸기
        sFileName = System.IO.Path.ChangeExtension(sFileName, string.Empty);
        // Removes any dots left in the name. Example: for a URL ending in /img/a.b.png with
        // version 3, GetFileName gives a.b.png, ChangeExtension gives a.b., this Replace gives ab,
        // and the result is ab_3.png.
        sFileName = sFileName.Replace(".",string.Empty);

        // 확장자 가져오기
        string sExtension = System.IO.Path.GetExtension(sURL);

        return sFileName + "_" + nVersion.ToString() + sExtension;
    }

    IEnumerator WaitForServer(WWW www, System.Action<WWW> OnComplet)
    {
        // Waits for the request to finish, runs the callback, then disposes the WWW, so the
        // callback must read text or texture before it returns.
        yield return www;
        OnComplet(www);
        www.Dispose();
        www = null;
    }
}
