/*
 * Init parses the "id:count" list, spawns that many monsters under Crood and gives each a road and
 * its id. Monster code reports each kill through SetKillCount, which updates the "kills / total"
 * text and flies a reward icon if the monster has one. When kills reach the total, EndMonsters
 * runs two seconds later: it clears the monsters, restores the BGM and town UI, and tells the
 * event object to end.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// 원키맨 몬스터 (TownUI[25]) : 몬스터를 길 위에 풀고 잡은 수를 센다. 다 잡으면 이벤트 종료.
public class ui_wonkiman_monster : MonoBehaviour {

	public EventMonstersCrood Crood;		// 몬스터 길, 몬스터의 부모
	public GameObject prefab_obj_1;			// 100024001 ~ 100024010
	public GameObject prefab_obj_2;			// 100024011 ~ 100024020
	public GameObject prefab_obj_3;			// 100024021 ~ 100024030
	public GameObject prefab_obj_4;			// 100024031 ~ 100024040
	public Text szKillCount;

	private List<GameObject> monsters = new List<GameObject>();
	private int nKillCount = 0;
	private int nMonsterCount = 0;

	/// <summary>
	/// SMan is not listed, so monsters take Line, Cross, Tilde and Circle by spawn order; the fifth
	/// monster gets Line again.
	/// </summary>
	private static GarsalioMobsRoadType[] roads = { GarsalioMobsRoadType.Line, GarsalioMobsRoadType.Cross, GarsalioMobsRoadType.Tilde, GarsalioMobsRoadType.Circle };

	// "몬스터ID:마리수,몬스터ID:마리수,..."
	public void Init(string _monstersData)
	{
		ClearMonsters();
		nKillCount = 0;
		nMonsterCount = 0;

		string[] split1 = _monstersData.Split(new char[]{','});
		for (int i = 0; i < split1.Length; i++)
		{
			string[] split2 = split1[i].Split(new char[]{':'});
			// Entries without a colon are skipped. The id and count must be numeric, or the parse
			// throws.
			if (split2.Length < 2)
				continue;

			// Ids outside the four ranges give no prefab and are skipped, so they add nothing to
			// the total.
			GameObject tPref = GetPrefab(long.Parse(split2[0]));
			if (tPref == null)
				continue;

			int count = int.Parse(split2[1]);
			for (int j = 0; j < count; j++)
			{
				GameObject mon = (GameObject)Instantiate(tPref);
				mon.transform.SetParent(Crood.transform);
				mon.transform.localScale = new Vector3(1, 1, 1);
				mon.GetComponent<EventWonkimanRoad>().Init(roads[nMonsterCount % roads.Length], split2[0]);

				monsters.Add(mon);
				nMonsterCount++;
			}
		}

		SetKillText();
	}

	public void SetKillCount(string _disaster_id, Vector3 _pos)
	{
		nKillCount++;
		SetKillText();

		// 보상 아이콘
		for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Disaster_Mon_Info.Length; i++)
		{
			if (_disaster_id == DataManager.Instance.db_Tbl_Base_Disaster_Mon_Info[i].Disaster_ID)
			{
				string reward = DataManager.Instance.db_Tbl_Base_Disaster_Mon_Info[i].Disaster_Reward_Item;
				// A reward of "0" means no icon; the loop stops at the first matching disaster row
				// either way.
				if (reward != "0")
				{
					GameObject fly = Instantiate(Resources.Load("Effect/IconFly") as GameObject) as GameObject;
					fly.name = "EF_Fly";
					fly.transform.position = _pos;
					IconFlyEffect effect = fly.GetComponent<IconFlyEffect>();
					effect.InitData(reward, null);
					effect.Move();
				}
				break;
			}
		}

		// Because the test is >=, kills beyond the total still schedule the end.
		if (nKillCount >= nMonsterCount)
		{
			Invoke("EndMonsters", 2f);
		}
	}

	public void EndMonsters()
	{
		ClearMonsters();

		SoundManager.Instance.PlayBgm();
		SceneManager.Instance().DrawGUI(SceneUI.Town_Default);
		GameManager.Instance().stEventGarsalioMan.SendMessage("EndEvent");
	}

	private void SetKillText()
	{
		szKillCount.text = nKillCount.ToString() + " / " + nMonsterCount.ToString();
	}

	private void ClearMonsters()
	{
		for (int i = 0; i < monsters.Count; i++)
		{
			if (monsters[i] != null)
				Destroy(monsters[i]);
		}
		monsters.Clear();
	}

	private GameObject GetPrefab(long monsterID)
	{
		// The ranges are half-open: 100024010 uses prefab 1, and 100024011 uses prefab 2.
		if ((100024001 <= monsterID) && (monsterID < 100024011)) return prefab_obj_1;
		if ((100024011 <= monsterID) && (monsterID < 100024021)) return prefab_obj_2;
		if ((100024021 <= monsterID) && (monsterID < 100024031)) return prefab_obj_3;
		if ((100024031 <= monsterID) && (monsterID < 100024041)) return prefab_obj_4;
		return null;
	}
}
