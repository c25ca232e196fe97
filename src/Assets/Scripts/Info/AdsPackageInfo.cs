/*
 * Holds the inspector-serialized settings of one ad package on top of ContentInfo, each behind a
 * get/set property that reads or writes the field directly with no checks, so null strings or
 * arrays pass through unchanged.
 */
using UnityEngine;

public class AdsPackageInfo : ContentInfo {

	[SerializeField]
	private string packageName;
	[SerializeField]
	private string copyWrite;

	//광고 배너
	[SerializeField]
	private Sprite banner;

	///String //광고 링크 클릭시
	[SerializeField]
	private string link;

	///Int //광고 타입
	[SerializeField]
	private ADS_TYPE type;

	///Int //광고 혜택
	[SerializeField]
	private int benefit;

	//Buff 표시 문구
	[SerializeField]
	private string buffText;

	// 요금 리스트
	[SerializeField]
	private string[] priceList;

	public string PackageName {
		get {
			return this.packageName;
		}
		set {
			packageName = value;
		}
	}

	public string CopyWrite {
		get {
			return copyWrite;
		}
		set {
			copyWrite = value;
		}
	}

	public Sprite Banner {
		get {
			return this.banner;
		}
		set {
			banner = value;
		}
	}

	public string Link {
		get {
			return this.link;
		}
		set {
			link = value;
		}
	}

	public ADS_TYPE Type {
		get {
			return this.type;
		}
		set {
			type = value;
		}
	}

	public int Benefit {
		get {
			return benefit;
		}
		set {
			benefit = value;
		}
	}

	public string BuffText
	{
		get {
			return buffText;
		}
		set {
			buffText = value;
		}
	}

	/// <summary>
	/// The getter hands out the stored array itself, so writing to its elements changes this
	/// object's data.
	/// </summary>
	public string[] PriceList
	{
		get {
			return priceList;
		}
		set {
			priceList = value;
		}
	}
}
