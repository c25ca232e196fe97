/*
 * Stores one building's serialized data (identity and text, sprites, map slot, trade category,
 * flags, and its product and ad package arrays) behind get/set properties that pass values through
 * unchanged; BuildingControl copies most of them onto the scene object and uses StoreCode to
 * decide whether to fetch store data.
 */
using UnityEngine;

/// <summary>
/// Trade category; BuildingControl ignores touches on misc buildings, and on none buildings that
/// have no store code.
/// </summary>
public enum BUILDING_TYPE
{
	none = 0, floral, beauty, clothes, food, misc
}

public class BuildingInfo : ScriptableObject {
	///Int //bd_building. id //1
	[SerializeField]
	private int id;
	
	///String //bd_building. name
	[SerializeField]
	private string buildingName;
	
	///String //bd_building. game_name
	[SerializeField]
	private string gameName;
	
	///String //bd_building. description
	[SerializeField]
	private string description;

	//건물 이미지	//Resources
	[SerializeField]
	private Sprite image;
	
	///Int //bd_building. position 
	// 맵에서의 배치 인덱스
	[SerializeField]
	private int positionIndex;

	///String //업종 type
	[SerializeField]
	private BUILDING_TYPE buildingType;

	///Int //건물에 가게가 있는 가
	[SerializeField]
	private bool isBuilding;

	///Int //홍보 건물
	[SerializeField]
	private bool isPromotion;

	///Json array //TblMproductInfo+TblSproductInfo 목록
	[SerializeField]
	private ProductInfo[] products;

	///Json array //AdsPackageInfo 목록
	[SerializeField]
	private AdsPackageInfo[] advs;

	//홍보 이미지
	[SerializeField]
	private Sprite promotionImage;
	
	//건물 코드
	[SerializeField]
	private string storeCode;

	public int ID {
		get {
			return this.id;
		}
		set {
			this.id = value;
		}
	}

	public string BuildingName {
		get {
			return this.buildingName;
		}
		set {
			this.buildingName = value;
		}
	}

	public string GameName {
		get {
			return this.gameName;
		}
		set {
			this.gameName = value;
		}
	}

	public string Description {
		get {
			return this.description;
		}
		set {
			this.description = value;
		}
	}

	public Sprite Image {
		get {
			return this.image;
		}
		set {
			this.image = value;
		}
	}

	/// <summary>
	/// BuildingControl copies this value, but it computes the sprite sorting order from the
	/// transform's z, not from this index.
	/// </summary>
	public int PositionIndex {
		get {
			return this.positionIndex;
		}
		set {
			this.positionIndex = value;
		}
	}

	public BUILDING_TYPE BuildingType {
		get {
			return this.buildingType;
		}
		set {
			this.buildingType = value;
		}
	}

	public bool IsBuilding {
		get {
			return this.isBuilding;
		}
		set {
			isBuilding = value;
		}
	}

	public bool IsPromotion {
		get {
			return this.isPromotion;
		}
		set {
			isPromotion = value;
		}
	}

	public ProductInfo[] Products {
		get {
			return this.products;
		}
		set {
			products = value;
		}
	}

	public AdsPackageInfo[] Advs {
		get {
			return advs;
		}
		set {
			advs = value;
		}
	}

	public Sprite PromotionImage {
		get {
			return promotionImage;
		}
		set {
			promotionImage = value;
		}
	}

	/// <summary>
	/// A null or empty code marks a building without a store: BuildingControl then treats it as
	/// loaded at once instead of sending a Store request.
	/// </summary>
	public string StoreCode {
		get {
			return storeCode;
		}
		set {
			storeCode = value;
		}
	}
}
