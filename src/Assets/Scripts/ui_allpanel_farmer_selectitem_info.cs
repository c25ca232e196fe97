using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class farmer_Build
{
    public Image imgBuild;  // 빌드 이미지
    public GameObject uiBuild;  // UI 활성 여부
    public GameObject PrefabObj;    // 생성 건물
    /// <summary>
    /// Defaults to empty rather than null, so string comparisons work before an id is set.
    /// </summary>
    public string Build_ID = string.Empty;     // 식별키
}

[Serializable]
public class farmer_New_Build   // 신규 건물
{
    public GameObject UIPanel;  // UI 부모
    public Button btnNewBuild;  // 건물구입 버튼
    public Text btnTextNewBuild;    // 버튼 Text
    public Text TextCreatedTime;    // 건물 제조 시간 텍스트
    public Text TextCreatedBuyGold; // 건물 구입비용 텍스트
}

[Serializable]
public class farmer_Add_Build   // 기존 건물
{
    public GameObject UIPanel;  // UI 부모
    public GameObject isIngClock;   // 제조중인 건물 활성화
    public Text BuildCount; // 제조 수량
    public Text TextCreatedTime;    // 제조 시간 텍스트
    public Text TextIngTime;    // 제조중 제조시간
    public Text TextCreatedBuyGold; // 구입 비용
    /// <summary>
    /// Hidden from the Inspector, so these values are filled from code.
    /// </summary>
    [HideInInspector] public string crop_id = string.Empty;  // 건물 식별키
    /// <summary>
    /// nBuildCountMax keeps the maximum so nBuildCountNow can be compared with it.
    /// </summary>
    [HideInInspector] public int nBuildCountMax;    // 제조 최대수량 백업
    [HideInInspector] public int nBuildCountNow;    // 제조 현재수량
    [HideInInspector] public long nDefaultCoin; // 기본 금액
    [HideInInspector] public List<string> ingTemes; // 제조중인 제조시간
}

[Serializable]
public class farmer_LabelRight_Info
{
    public farmer_New_Build newBuild;
    public farmer_Add_Build addBuild;
    public RectTransform ImgTrans;
    public Image ImgBuildInfo;
    public Text TextBuildInfo;
}

[Serializable]
public class farmer_LabelLeft_Info
{
    public GameObject isImageObj;   // 이미지 활성 여부
    public Image img;   // 좌측 이미지
    public GameObject isNameTag;    // 네임 활성 여부
    public Text nameInfo;   // 좌측 텍스트
}

[Serializable]
public class farmer_MessageBox_Info
{
    public GameObject UIPanel;  // 메시지박스 UI 활성 여부
    public Text Title;  // 텍스트
    public Text buyGold;
}

/// <summary>
/// Not marked Serializable, so Unity neither shows nor saves it. It only carries selection data in
/// code.
/// </summary>
public class farmer_SelectItem_Info
{
    public string Build_ID;
    public string Build_Name;
    public int Build_Buy_Coin;
}
