/*
 * Places town characters and disaster monsters by name. Entries in pros are scene objects that are
 * switched on and off. Monsters are cloned from inactive mons templates, named "<id>:<slotNo>" and
 * tracked in MonstersObj. Building positions come from DataManager's owned-building list, whose
 * Build_Sub_Pos_Map_ID holds "x:y:z". UnsetMonster compares the tracked clones with
 * DataManager.disasters and removes those whose slot no longer has a disaster, spawning a matching
 * exit prefab at their position.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class ProsesAction : MonoBehaviour {

    /// <summary>
    /// Character controllers matched by GameObject name against the id passed in; these objects are
    /// activated or deactivated, never cloned.
    /// </summary>
    public ProsMovedCtrl[] pros;
    /// <summary>
    /// Monster templates; SetMonster and EnterMonster clone an inactive entry whose name matches,
    /// and the template itself stays inactive.
    /// </summary>
    public ProsMovedCtrl[] mons;
    /// <summary>
    /// 재해 file path : resources/Prefabs/UIPrefabs/Town/Event_Prefab
    /// </summary>
    public GameObject prefab_100024005_out; /// Firestrom
    public GameObject prefab_100024006_out; /// Shark
    public GameObject prefab_100024000_out; /// SWARM
    public GameObject prefab_100024001_out; /// Behemoth
    public GameObject prefab_100024002_out; /// Kings_Tiger
    public GameObject prefab_100024003_out; /// Storm_Witch

    /// <summary>
    /// Live monster clones created by SetMonster, each named
    /// "&lt;mons_id&gt;:&lt;build_slotNo&gt;"; UnsetMonster splits that name to decide removal and
    /// which exit prefab to spawn. Clones made by EnterMonster are not added here.
    /// </summary>
    private List<GameObject> MonstersObj = new List<GameObject>();

    private static ProsesAction s_Instance = null; 
    /// <summary> Singleton instance</summary>
    public static ProsesAction Instance
    {
        get
        {
            // Cached after the first lookup; FindObjectOfType only returns active objects, and if
            // it finds none a new GameObject with a fresh ProsesAction is created, holding only
            // field defaults rather than inspector references.
            if (s_Instance == null)
            {
                s_Instance = (ProsesAction)FindObjectOfType(typeof(ProsesAction));
            }
            if (s_Instance == null)
            {
                GameObject go = new GameObject("ProsesAction");
                s_Instance = (ProsesAction)go.AddComponent(typeof(ProsesAction));
            }
            return s_Instance;
        }
    }

    void Start () {
	
	}	// Start()

    void Update () {
	
	}	// Update()

    /// <summary>
    /// Activates the first inactive pros entry whose name equals _miniP_id, then either sends it to
    /// its arranged position (_bArrange) or puts it into idle. An already active match is skipped
    /// and the search goes on, so nothing happens if every match is active.
    /// </summary>
    public void EnterPros(string _miniP_id, bool _bArrange)
    {
        for( int i=0; i<pros.Length; i++)
        {
            // Null slots in pros are tolerated here.
            if (pros[i] == null) continue;
            if( _miniP_id == pros[i].name)   // 캐릭터의 이름이 명찰명과 같다..
            {
                if(pros[i].gameObject.activeSelf == false)
                {
                    pros[i].gameObject.SetActive(true);
                    if (_bArrange)
                    {
                        // Engineer,Farmer : 기본적인 이동
                        pros[i].SetArrangePos();
                    }
                    else
                    {
                        pros[i].ActIdle();
                    }
                    break;
                }
            }
        }   // for:

    }   // EnterPros

    /// <summary>
    /// 건물에 배치된 모바일을 터치하면 호출되는 펑션..
    /// </summary>
    /// <param name="_miniP_id"></param>
    /// <param name="_build_slotNo"></param>
    public void EnterProsAction(string _miniP_id, int _build_slotNo)
    {
        // 건물에 배치된 모바일이 어디로 가야하는가..
        // 우리가 보유한 건물의 슬롯번호에 해당하는 건물이어야 한다..
        // 그래야 우리가 보유한 건물의 배치 슬롯 번호별 위치값을 얻어 오는 거니깐..
        Vector3 _vPos = Vector3.zero;   // 건물의 서브 배치 위치..
        // Finds the owned building with this slot and parses its "x:y:z" position with
        // invariant-culture floats; for example, "1.5:-2:0" gives (1.5, -2, 0). If no slot
        // matches, _vPos stays Vector3.zero; a string with fewer than three parts or a non-numeric
        // part throws.
        for( int i=0; i< DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++)
        {
            if (_build_slotNo == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo)
            {
                string[] arrs = DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_Sub_Pos_Map_ID.Split(':');
                _vPos = new Vector3(float.Parse(arrs[0], CultureInfo.InvariantCulture), float.Parse(arrs[1], CultureInfo.InvariantCulture), float.Parse(arrs[2], CultureInfo.InvariantCulture));
                break;
            }
        }

        // There is no break here, so every pros entry with that name is handled. An inactive one
        // is activated and handed to SetArrangeToBuildPos; an active one goes to GoToBuild. Both
        // receive the building position and slot.
        for (int i = 0; i < pros.Length; i++)
        {
            if (_miniP_id == pros[i].name)   // 캐릭터의 이름이 명찰명과 같다..
            {
                // 이동되는 모바일이 현재 화면에 존재하느냐, 안 존재 하는냐를 확인해본다..
                /// 건물에 있는 미니프로가 나와 있지 않는 상태
                if (pros[i].gameObject.activeSelf == false)
                {
                    pros[i].gameObject.SetActive(true);

                    pros[i].SetArrangeToBuildPos(_vPos, _build_slotNo);
                }
                else
                {
                    /// 건물에 있는 미니프로가 건물 명찰을 터치했을때 미니프로가 있는 건물 slotNo을 체크해서 액션을 취해야할 경우.
                    pros[i].GoToBuild(_vPos, _build_slotNo);
                }
            }
        }   // for:

    }   // EnterProsAction

    /// <summary>
    /// Deactivates the first active pros entry whose name matches; inactive matches are passed
    /// over.
    /// </summary>
    public void ExitPros(string _miniP_id)
    {
        for (int i = 0; i < pros.Length; i++)
        {
            if (_miniP_id == pros[i].name)   // 캐릭터의 이름이 명찰명과 같다..
            {
                if (pros[i].gameObject.activeSelf == true)
                {
                    pros[i].gameObject.SetActive(false);
                    break;
                }
            }
        }   // for:
    }   // ExitPros()

    /// <summary>
    /// A tracked monster is removed only when no disaster's build_SlotNo matches the slot part of
    /// its name. Before it is destroyed, an exit prefab chosen by its id part is spawned under this
    /// object at its position; an unlisted id gets no exit object.
    /// </summary>
    public void UnsetMonster()
    {
        for (int i = 0; i < MonstersObj.Count; i++)
        {
            // Set when any disaster has this slot; the inner loop keeps scanning after a hit,
            // which does not change the result.
            bool FindPros = false;
            // Index 0 is the monster id and index 1 the building slot, as written by SetMonster;
            // the slot is compared as text, so "100024005:3" matches a disaster with build_SlotNo
            // 3.
            string[] arr_prosid = MonstersObj[i].name.Split(':');
            for (int j = 0; j < DataManager.Instance.disasters.Count; j++)
            {
                if (arr_prosid[1] == DataManager.Instance.disasters[j].build_SlotNo.ToString())
                {
                    FindPros = true;
                }
            }
            if (FindPros == false)
            {
                // The first two ids get an exit object with an added JehaiTimeOut component set to
                // 5 seconds via SetDestroySec.
                if (arr_prosid[0] == "100024005")
                {
                    GameObject goPrefabOut = (GameObject)Instantiate(prefab_100024005_out);
                    goPrefabOut.SetActive(true);
                    goPrefabOut.transform.SetParent(gameObject.transform);
                    goPrefabOut.transform.position = MonstersObj[i].transform.position;
                    JehaiTimeOut Jehai_script = goPrefabOut.AddComponent<JehaiTimeOut>();
                    Jehai_script.SetDestroySec(5.0f);
                }
                else if (arr_prosid[0] == "100024006")
                {
                    GameObject goPrefabOut = (GameObject)Instantiate(prefab_100024006_out);
                    goPrefabOut.SetActive(true);
                    goPrefabOut.transform.SetParent(gameObject.transform);
                    goPrefabOut.transform.position = MonstersObj[i].transform.position;
                    JehaiTimeOut Jehai_script = goPrefabOut.AddComponent<JehaiTimeOut>();
                    Jehai_script.SetDestroySec(5.0f);
                }
                else if (arr_prosid[0] == "100024000")
                {
                    // The remaining four ids call GetOut on the prefab's own ProsMovedCtrl, so
                    // those prefabs must carry that component, or GetOut is called on null.
                    GameObject goPrefabOut = (GameObject)Instantiate(prefab_100024000_out);
                    goPrefabOut.SetActive(true);
                    goPrefabOut.transform.SetParent(gameObject.transform);
                    goPrefabOut.transform.position = MonstersObj[i].transform.position;
                    ProsMovedCtrl endPros = goPrefabOut.GetComponent<ProsMovedCtrl>();
                    endPros.GetOut();
                }
                else if (arr_prosid[0] == "100024001")
                {
                    GameObject goPrefabOut = (GameObject)Instantiate(prefab_100024001_out);
                    goPrefabOut.SetActive(true);
                    goPrefabOut.transform.SetParent(gameObject.transform);
                    goPrefabOut.transform.position = MonstersObj[i].transform.position;
                    ProsMovedCtrl endPros = goPrefabOut.GetComponent<ProsMovedCtrl>();
                    endPros.GetOut();
                }
                else if (arr_prosid[0] == "100024002")
                {
                    GameObject goPrefabOut = (GameObject)Instantiate(prefab_100024002_out);
                    goPrefabOut.SetActive(true);
                    goPrefabOut.transform.SetParent(gameObject.transform);
                    goPrefabOut.transform.position = MonstersObj[i].transform.position;
                    ProsMovedCtrl endPros = goPrefabOut.GetComponent<ProsMovedCtrl>();
                    endPros.GetOut();
                }
                else if (arr_prosid[0] == "100024003")
                {
                    GameObject goPrefabOut = (GameObject)Instantiate(prefab_100024003_out);
                    goPrefabOut.SetActive(true);
                    goPrefabOut.transform.SetParent(gameObject.transform);
                    goPrefabOut.transform.position = MonstersObj[i].transform.position;
                    ProsMovedCtrl endPros = goPrefabOut.GetComponent<ProsMovedCtrl>();
                    endPros.GetOut();
                }
                // Removing during a forward loop: after RemoveAt, the next element shifts into
                // index i, and i-- makes the loop's i++ revisit it. For example, removing index 2
                // of 5 moves the old index 3 to 2, which is checked next.
                Destroy(MonstersObj[i]);
                MonstersObj.RemoveAt(i);
                i--;
            }   // if ( _FindPros == false)
        }   // for:
    }   // UnsetMonster()

    /// <summary>
    /// Spawns at most one tracked clone per id and slot pair; if a MonstersObj entry already has
    /// the name "&lt;_mons_id&gt;:&lt;slot&gt;", the call does nothing.
    /// </summary>
    public void SetMonster(string _mons_id, int _build_slotNo)
    {
        int mons_index = -1;
        for (int i = 0; i < MonstersObj.Count; i++)
        {
            if (MonstersObj[i].name == _mons_id + ":" + _build_slotNo.ToString())
            {
                mons_index = i;
                break;
            }
        }
        if (mons_index == -1)
        {
            Vector3 _vPosTarget = Vector3.zero;
            // Same slot-to-position lookup as EnterProsAction; the target stays Vector3.zero when
            // no owned building has this slot.
            for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++)
            {
                if (_build_slotNo == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo)
                {
                    string[] arrs = DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_Sub_Pos_Map_ID.Split(':');
                    _vPosTarget = new Vector3(float.Parse(arrs[0], CultureInfo.InvariantCulture), float.Parse(arrs[1], CultureInfo.InvariantCulture), float.Parse(arrs[2], CultureInfo.InvariantCulture));
                    break;
                }
            }

            // Only an inactive template with the matching name is cloned; if none qualifies,
            // nothing is spawned or tracked.
            for (int i = 0; i < mons.Length; i++)
            {
                if (_mons_id == mons[i].name && mons[i].gameObject.activeSelf == false)
                {
                    GameObject goMonsters = (GameObject)GameObject.Instantiate(mons[i].gameObject);
                    // The name encodes the id and the slot; the duplicate check above and the
                    // split in UnsetMonster both depend on this exact format.
                    goMonsters.name = _mons_id + ":" + _build_slotNo.ToString();
                    goMonsters.SetActive(true);
                    // SendMessage calls SetArrangePos(Vector3) on every component of the clone
                    // that defines it, and by default logs an error if none does.
                    goMonsters.SendMessage("SetArrangePos", _vPosTarget);
                    // SetParent keeps world position by default, so reparenting after
                    // SetArrangePos does not move the clone.
                    goMonsters.transform.SetParent(gameObject.transform);
                    MonstersObj.Add(goMonsters);
                    break;
                }
            }   // for:
        }   // if (mons_index == -1)
    }   // SetMonster():

    /// <summary>
    /// Clones the first inactive template named _miniP_id at an explicit position. The clone is not
    /// renamed and not added to MonstersObj, so UnsetMonster does not remove it, and repeated calls
    /// add more clones.
    /// </summary>
    public void EnterMonster(string _miniP_id, Vector3 _vPos)
    {
        for (int i = 0; i < mons.Length; i++)
        {
            if (_miniP_id == mons[i].name && mons[i].gameObject.activeSelf == false)
            {
                GameObject goMonsters = (GameObject)GameObject.Instantiate(mons[i].gameObject);
                goMonsters.SetActive(true);
                goMonsters.SendMessage("SetArrangePos", _vPos);
                goMonsters.transform.SetParent(gameObject.transform);
                break;
            }
        }   // for:

    }   // EnterMonster

    /// <summary>
    /// Deactivates the first active mons template with that name; clones are separate objects and
    /// are not affected.
    /// </summary>
    public void ExitMonster(string _miniP_id)
    {
        for (int i = 0; i < mons.Length; i++)
        {
            if (_miniP_id == mons[i].name)   // 캐릭터의 이름이 명찰명과 같다..
            {
                if (mons[i].gameObject.activeSelf == true)
                {
                    mons[i].gameObject.SetActive(false);
                    break;
                }
            }
        }   // for:

    }   // ExitMonster()


}
