/*
 * Moves one event enemy sprite along a road shape taken from the parent EventMonstersCrood, takes
 * hits, and restarts its run in a loop. Init finds its components in the hierarchy, copies stats
 * from the disaster-monster table by ID, then starts one of the five SetMoved_* routines. Each
 * SetMoved_* removes any running iTween, resets the tint, places the object at the road start and
 * tweens it for 1000 / Disaster_Speed seconds. On completion the matching ReSetMoved_* either
 * destroys the object or restores full HP, then re-invokes its SetMoved_* after
 * Disaster_Entry_Time / 10 seconds. SetHitAndLive is the hit entry point: it takes 100 HP per call
 * and returns false once the enemy dies.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EventWonkimanRoad : MonoBehaviour {

    private long Disaster_ID;
    private int Disaster_Level;
    private int Disaster_HP;
    private int Disaster_Speed;
    private int Disaster_Entry_Time;
    private int Disaster_Item_Count;
    private string Disaster_Reward_Item = "0";

    private EventMonstersCrood Crood;

    /// <summary>
    /// Full HP copied in Init, used by the ReSetMoved_* methods to heal the enemy before each new
    /// run.
    /// </summary>
    private int Org_Disaster_HP;

    private Image _renderImg;
    private ui_sprite_ani _ani;
    private ui_wonkiman_monster EventUI;
	void Start () {
	
	}
	
	/// <summary>
	/// Feeds the previous and current positions to the sprite animator each frame, so it can react
	/// to the movement since the last frame. This only happens while HP is not zero and the ID is
	/// in the listed range.
	/// </summary>
	void Update () {
        if (_ani != null)
        {
            if (Disaster_HP != 0)
            {
                if ((Disaster_ID >= 100024001 && Disaster_ID < 100024041)) //몬스터
                {
                    _ani.ObjPostionToAni(tempPos, this.gameObject.transform.position);
                    tempPos = this.gameObject.transform.position;
                }
            }   
        }
	}

    /// <summary>
    /// Position from the previous frame; Init seeds it with the spawn position so the first delta
    /// is not measured from the origin.
    /// </summary>
    Vector3 tempPos = Vector3.zero;

    public void Init(GarsalioMobsRoadType roadType)
    {
        Init(roadType, string.Empty);
    }

    /// <summary>
    /// The hierarchy must match these lookups: ui_wonkiman_monster sits on the grandparent,
    /// EventMonstersCrood on the parent, and a child named "Render" holds both the Image and the
    /// ui_sprite_ani.
    /// </summary>
    public void Init(GarsalioMobsRoadType roadType,string disid)
    {
        EventUI     = transform.parent.gameObject.transform.parent.gameObject.GetComponent<ui_wonkiman_monster>();
        Crood       = transform.parent.gameObject.GetComponent<EventMonstersCrood>();
        _renderImg  = transform.FindChild("Render").gameObject.GetComponent<Image>();
        _ani        = transform.FindChild("Render").gameObject.GetComponent<ui_sprite_ani>();
        tempPos = this.gameObject.transform.position;

        // An empty disid gives ID 0. Any other text must parse as a long or this throws.
        Disaster_ID = disid == string.Empty ? 0 : long.Parse(disid);

        // Matches the raw disid string against the table and takes the first hit. If nothing
        // matches, all stats stay 0 and the reward stays "0".
        for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Disaster_Mon_Info.Length; i++)
        {
            if (disid == DataManager.Instance.db_Tbl_Base_Disaster_Mon_Info[i].Disaster_ID)
            {
                Disaster_Level = DataManager.Instance.db_Tbl_Base_Disaster_Mon_Info[i].Disaster_Level;
                Disaster_HP = DataManager.Instance.db_Tbl_Base_Disaster_Mon_Info[i].Disaster_HP;
                Disaster_Speed = DataManager.Instance.db_Tbl_Base_Disaster_Mon_Info[i].Disaster_Speed;
                Disaster_Entry_Time = DataManager.Instance.db_Tbl_Base_Disaster_Mon_Info[i].Disaster_Entry_Time;
                Disaster_Reward_Item = DataManager.Instance.db_Tbl_Base_Disaster_Mon_Info[i].Disaster_Reward_Item;
                Disaster_Item_Count = DataManager.Instance.db_Tbl_Base_Disaster_Mon_Info[i].Disaster_Item_Count;

                Org_Disaster_HP = Disaster_HP;

                break;
            }
        }

        // A roadType outside these five values starts no movement.
        if (roadType == GarsalioMobsRoadType.Line)
        {
            SetMoved_Line();

        }else if(roadType == GarsalioMobsRoadType.Cross){

            SetMoved_Cross();

        }else if(roadType == GarsalioMobsRoadType.Tilde){

            SetMoved_Tilde();

        }else if (roadType == GarsalioMobsRoadType.Circle){

            SetMoved_Circle();

        }else if(roadType == GarsalioMobsRoadType.SMan){

            SetMoved_SMan();
        }
    }

    /// <summary>
    /// Each hit removes 100 HP. For example, an enemy with 300 HP goes to 200 and is tinted red,
    /// then to 100 and is tinted pink, then to 0 and dies, so this returns true, true, false.
    /// </summary>
    public bool SetHitAndLive()
    {
        Disaster_HP -= 100;
        if (Disaster_HP <= 0)
        {
            // Removing the tween component stops the path movement at the position where the kill
            // happened.
            iTween tween = this.gameObject.GetComponent<iTween>();
            if (tween != null)
            {
                DestroyImmediate(tween);
            }

            _renderImg.color = new Color(1,1,1,1);

            EventUI.SetKillCount(Disaster_ID.ToString(), this.gameObject.transform.position);

            // Only this reward ID adds Disaster_Item_Count to the user's coin total, which is
            // stored as a string and so is parsed, summed and written back. Every other reward
            // just plays the death sound.
            if (Disaster_Reward_Item == "100005950")
            {
                long temp = long.Parse(DataManager.Instance.User_Info.Coin);
                long addcoin = (long)Disaster_Item_Count;
                temp += addcoin;
                DataManager.Instance.User_Info.Coin = temp.ToString();

                SoundManager.Instance.PlaySound(FxSoundType.fx_coin);
            }
            else
            {
                SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_MonsterDie);
            }

            return false;
        }
        else
        {
            SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_MonsterDie);
            // HP at 300 or above keeps the current tint. Below 100 is not reachable here, because
            // that case took the kill branch.
            if (Disaster_HP < 200 && Disaster_HP >= 100)
            {
                _renderImg.color = new Color(1, 0.5f, 0.5f, 1);
            }
            else if (Disaster_HP < 300 && Disaster_HP >= 200)
            {
                _renderImg.color = new Color(1, 0, 0, 1);
            }
        }

        return true;
    }

    private void SetMoved_Line()
    {
        iTween tween = this.gameObject.GetComponent<iTween>();
        if (tween != null)
        {
            DestroyImmediate(tween);
        }

        _renderImg.color = Color.white;

        this.gameObject.transform.position = Crood.GetLineStart();
        // The duration falls as speed rises. For example, Disaster_Speed 50 gives a 20-second run.
        float duration = 1000f / Disaster_Speed;
        Hashtable os = new Hashtable();
        os.Add("from"                                                                                 , this.gameObject.transform.position);
        os.Add("to"                                                                                   , Crood.GetLineEnd()                );
        os.Add("easetype"                                                                             , iTween.EaseType.linear            );
        os.Add("time"                                                                                 , duration                          );
        os.Add("onupdate"                                                                             , "MovedUpdate"                     );
        os.Add("oncomplete"                                                                           , "ReSetMoved_Line"                 );
        // ValueTo does not move the object itself. It interpolates a Vector3 and calls MovedUpdate
        // each frame, so the HP check there controls the motion.
        iTween.ValueTo(this.gameObject, os);
    }

    private void SetMoved_SMan()
    {
        iTween tween = this.gameObject.GetComponent<iTween>();
        if (tween != null)
        {
            DestroyImmediate(tween);
        }

        _renderImg.color = Color.white;

        this.gameObject.transform.position = Crood.GetSManStart();
        float duration = 1000f / Disaster_Speed;
        Hashtable os = new Hashtable();
        os.Add("from"                                                                                 , this.gameObject.transform.position);
        os.Add("to"                                                                                   , Crood.GetSManEnd()                );
        os.Add("easetype"                                                                             , iTween.EaseType.linear            );
        os.Add("time"                                                                                 , duration                          );
        os.Add("onupdate"                                                                             , "MovedUpdate"                     );
        os.Add("oncomplete"                                                                           , "ReSetMoved_SMan"                 );
        iTween.ValueTo(this.gameObject, os);
    }

    /// <summary>
    /// Line and SMan runs also end for good when the ID falls in this range, even if the enemy is
    /// still alive. Survivors of other IDs get full HP back for the next run.
    /// </summary>
    public void ReSetMoved_SMan()
    {
        if (Disaster_HP <= 0 || ( Disaster_ID >= 100024100 && Disaster_ID < 100024300))
        {
            // Destroy is deferred to the end of the frame, so the delay below is still computed
            // and the Invoke is still scheduled in this call.
            Destroy(this.gameObject);
        }
        else
        {
            Disaster_HP = Org_Disaster_HP;
        }

        // The entry time is read in tenths of a second. For example, a value of 30 waits 3 seconds
        // before the next run.
        float chkDelay = (float)Disaster_Entry_Time / 10f;

        Invoke("SetMoved_SMan", chkDelay);
    }

    /// <summary>
    /// The onupdate target for the ValueTo runs (Line, SMan, Cross). Once HP drops to 0 or below,
    /// position updates are ignored, so a killed enemy stays where it was hit.
    /// </summary>
    public void MovedUpdate(Vector3 _val)
    {
        if(Disaster_HP > 0)
        {
            this.gameObject.transform.position = _val;
        }
    }

    private void SetMoved_Cross()
    {
        iTween tween = this.gameObject.GetComponent<iTween>();
        if (tween != null)
        {
            DestroyImmediate(tween);
        }

        _renderImg.color = Color.white;

        // The index is fetched once so that the start and end points come from the same cross
        // lane.
        int idx = Crood.GetCrossIndex();

        this.gameObject.transform.position = Crood.GetCrossStart(idx);
        float duration = 1000f / Disaster_Speed;
        Hashtable os = new Hashtable();
        os.Add("from"                                                                                 , this.gameObject.transform.position);
        os.Add("to"                                                                                   , Crood.GetCrossEnd(idx)            );
        os.Add("easetype"                                                                             , iTween.EaseType.linear            );
        os.Add("time"                                                                                 , duration                          );
        os.Add("onupdate"                                                                             , "MovedUpdate"                     );
        os.Add("oncomplete"                                                                           , "ReSetMoved_Cross"                );
        iTween.ValueTo(this.gameObject, os);
    }

    private void SetMoved_Tilde()
    {
        iTween tween = this.gameObject.GetComponent<iTween>();
        if (tween != null)
        {
            DestroyImmediate(tween);
        }

        _renderImg.color = Color.white;

        Crood_Road2 pos = Crood.GetTildePos();
        float duration = 1000f / Disaster_Speed;

        // The five path points are followed in order from start to end. MoveTo moves the transform
        // directly, so MovedUpdate and its HP check play no part in this run.
        Vector3[] pointPos = new Vector3[5];
        pointPos[0] = pos.TransStart.position;
        pointPos[1] = pos.TransPoint.position;
        pointPos[2] = pos.TransMiddlee.position;
        pointPos[3] = pos.TransDestn.position;
        pointPos[4] = pos.TransEnd.position;

        // Snapping to the first path point first makes each repeated run start at the road start
        // rather than at the last end position.
        this.gameObject.transform.position = pointPos[0];
        Hashtable os = new Hashtable();
        os.Add("path"                                                                                 , pointPos                          );
        os.Add("easetype"                                                                             , iTween.EaseType.linear            );
        os.Add("time"                                                                                 , duration                          );
        os.Add("oncomplete"                                                                           , "ReSetMoved_Tilde"                );
        iTween.MoveTo(this.gameObject, os);
    }

    private void SetMoved_Circle()
    {
        iTween tween = this.gameObject.GetComponent<iTween>();
        if (tween != null)
        {
            DestroyImmediate(tween);
        }

        _renderImg.color = Color.white;

        Crood_Road3 pos = Crood.GetCirclePos();
        float duration = 1000f / Disaster_Speed;

        // The nine points trace the circle route in order: start, three points, middle, three
        // destination points, end.
        Vector3[] pointPos = new Vector3[9];
        pointPos[0] = pos.TransStart.position;
        pointPos[1] = pos.TransPoint1.position;
        pointPos[2] = pos.TransPoint2.position;
        pointPos[3] = pos.TransPoint3.position;
        pointPos[4] = pos.TransMiddlee.position;
        pointPos[5] = pos.TransDestn1.position;
        pointPos[6] = pos.TransDestn2.position;
        pointPos[7] = pos.TransDestn3.position;
        pointPos[8] = pos.TransEnd.position;

        this.gameObject.transform.position = pointPos[0];
        Hashtable os = new Hashtable();
        os.Add("path"                                                                                 , pointPos                          );
        os.Add("easetype"                                                                             , iTween.EaseType.linear            );
        os.Add("time"                                                                                 , duration                          );
        os.Add("oncomplete"                                                                           , "ReSetMoved_Circle"               );
        iTween.MoveTo(this.gameObject, os);
    }

    /// <summary>
    /// Same end-of-run handling as ReSetMoved_SMan, but it re-invokes SetMoved_Line.
    /// </summary>
    public void ReSetMoved_Line()
    {
        if (Disaster_HP <= 0 || ( Disaster_ID >= 100024100 && Disaster_ID < 100024300))
        {
            Destroy(this.gameObject);
        }
        else
        {
            Disaster_HP = Org_Disaster_HP;
        }

        float chkDelay = (float)Disaster_Entry_Time / 10f;

        Invoke("SetMoved_Line", chkDelay);
    }

    /// <summary>
    /// Cross, Tilde and Circle runs have no ID-range check, so a surviving enemy on these roads
    /// always heals and runs again.
    /// </summary>
    public void ReSetMoved_Cross()
    {
        if (Disaster_HP <= 0)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Disaster_HP = Org_Disaster_HP;
        }

        float chkDelay = (float)Disaster_Entry_Time / 10f;

        Invoke("SetMoved_Cross", chkDelay);
    }

    public void ReSetMoved_Tilde()
    {
        if (Disaster_HP <= 0)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Disaster_HP = Org_Disaster_HP;
        }

        float chkDelay = (float)Disaster_Entry_Time / 10f;

        Invoke("SetMoved_Tilde", chkDelay);
    }

    public void ReSetMoved_Circle()
    {
        if (Disaster_HP <= 0)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Disaster_HP = Org_Disaster_HP;
        }

        float chkDelay = (float)Disaster_Entry_Time / 10f;

        Invoke("SetMoved_Circle", chkDelay);
    }
}
