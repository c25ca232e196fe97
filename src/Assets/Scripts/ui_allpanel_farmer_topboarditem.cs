using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TopItemBoard
{
    public Text ItemName;   // 아이템 이름
    public Image ItemImage; // 아이템 이미지
}

[Serializable]
public class farmer_TopBoardInfo
{
    public GameObject Switch;   // 건물해금 여부 체크 오브젝트
    /// <summary>
    /// The array length comes from the Inspector. Each entry pairs a name text with an image.
    /// </summary>
    public TopItemBoard[] Item; // 아이템 이름 및 이미지 정보
}

[Serializable]
public class farmer_TargetInfo
{
    public Image ItemImage; // 아이템 이미지
    public Text BuildCount; // 구입(건물) 수량
    public Text BuildingTime;   // 제조 시간
    public Text BuildingMoney;  // 소유(기본) 금액
    public Image MoneyImage;    // 돈 이미지
    public Sprite IconCoin; // 코인 아이콘
    public Sprite IconCash; // 캐시 아이콘
    public GameObject BuyButton;    // 건물구입 버튼, 상점으로 이동
    /// <summary>
    /// Hidden from the Inspector, so it is set from code.
    /// </summary>
    [HideInInspector] public string build_name; // 해당건물 키값
}
