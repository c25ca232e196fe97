using UnityEngine;

/// <summary>
/// ScriptableObject holding one rw_adventures row, one field per column. Item00..Item02 pair with
/// Chance00..Chance02 by their suffix.
/// </summary>
public class AdventureInfo : ScriptableObject {
	///Int //rw_adventures. id
	[SerializeField]
	private int id;

	///String //rw_adventures. name
	[SerializeField]
	private string _name;

	///String //rw_adventures. game_name
	[SerializeField]
	private string gameName;

	///Int //rw_adventures. level
	[SerializeField]
	private int level;

	///Int //rw_adventures. r_money
	[SerializeField]
	private int rewardMoney;

	///Int //rw_adventures. r_exp
	[SerializeField]
	private int rewardExp;

	///Int //rw_adventures. request_time
	[SerializeField]
	private int requestTime;

	///String //rw_adventures. description
	[SerializeField]
	private string description;

	///String //rw_adventures. item00 //[pl_type,pl_type_index]
	[SerializeField]
	private string item00;

	///String //rw_adventures. item01 //[pl_type,pl_type_index]
	[SerializeField]
	private string item01;

	///String //rw_adventures. item02 //[pl_type,pl_type_index]
	[SerializeField]
	private string item02;

	///Int //rw_adventures. chance00 //확률 0~100
	[SerializeField]
	private int chance00;

	///Int //rw_adventures. chance01 //확률 0~100
	[SerializeField]
	private int chance01;

	///Int //rw_adventures. chance02 //확률 0~100
	[SerializeField]
	private int chance02;

	public int ID {
		get {
			return id;
		}
		set {
			id = value;
		}
	}

	public string Name {
		get {
			return _name;
		}
		set {
			_name = value;
		}
	}

	public string GameName {
		get {
			return gameName;
		}
		set {
			gameName = value;
		}
	}

	public int Level {
		get {
			return level;
		}
		set {
			level = value;
		}
	}

	public int RewardMoney {
		get {
			return rewardMoney;
		}
		set {
			rewardMoney = value;
		}
	}

	public int RewardExp {
		get {
			return rewardExp;
		}
		set {
			rewardExp = value;
		}
	}

	public int RequestTime {
		get {
			return requestTime;
		}
		set {
			requestTime = value;
		}
	}

	public string Description {
		get {
			return description;
		}
		set {
			description = value;
		}
	}

	public string Item00 {
		get {
			return item00;
		}
		set {
			item00 = value;
		}
	}

	public string Item01 {
		get {
			return item01;
		}
		set {
			item01 = value;
		}
	}

	public string Item02 {
		get {
			return item02;
		}
		set {
			item02 = value;
		}
	}

	/// <summary>
	/// Documented as a 0–100 chance for Item00, but neither this setter nor the other chance
	/// setters clamp the value, so out-of-range data passes through unchanged.
	/// </summary>
	public int Chance00 {
		get {
			return chance00;
		}
		set {
			chance00 = value;
		}
	}

	public int Chance01 {
		get {
			return chance01;
		}
		set {
			chance01 = value;
		}
	}

	public int Chance02 {
		get {
			return chance02;
		}
		set {
			chance02 = value;
		}
	}
}
