/*
 * Makes a town unit wander. Start places it on a castle move-zone point. UnitWatting then plays a
 * random idle clip and schedules Moved after 10 to 29 seconds. Moved picks a random WalkZone path
 * and gives it to iTween, whose callbacks record the start position (UnitWalking), choose a walk
 * clip from each step's direction (UnitAniTrans) and restart the wait on completion (UnitWatting).
 * This closes the loop, which stops at the next Moved call while isSelect is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitMoved : MonoBehaviour
{
    public ProsType prosType;
    public UnitWalkingNode[] WalkZone;
    public int CastleMovedIndex;

    private tk2dSpriteAnimator _anim;
    [HideInInspector]
    public bool isSelect = false;

    public float OneMovedDelaySec = 1f;

    private Vector3 beforePos = Vector3.zero;

    void Start()
    {
        // CastleMovedIndex is clamped into 0 to length-1; for example, 7 with 5 zone points
        // becomes 4. With no points, the position is left as placed.
        if (GameManager.Instance()._castle._moveZone.Length > 0)
        {
            if (CastleMovedIndex < 0)
            {
                CastleMovedIndex = 0;
            }
            if (CastleMovedIndex >= GameManager.Instance()._castle._moveZone.Length)
            {
                CastleMovedIndex = GameManager.Instance()._castle._moveZone.Length - 1;
            }

            transform.position = GameManager.Instance()._castle._moveZone[CastleMovedIndex].position;
        }
        // Requires a child named AnimatedSprite; if it is missing, FindChild returns null and
        // accessing gameObject throws.
        _anim = transform.FindChild("AnimatedSprite").gameObject.GetComponent<tk2dSpriteAnimator>();

        UnitWatting();
    }	// Start()

    void Update()
    {

    }	// Update()

    private void UnitWalking()
    {
        // Called by iTween when the path starts, so the first UnitAniTrans compares against the
        // starting point.
        beforePos = gameObject.transform.position;
    }   // UnitWalking()

    private void UnitAniTrans()
    {
        if (_anim != null)
        {
            // afterPos holds the position from the previous update and lastPos the current one;
            // beforePos is advanced first, so each call compares consecutive positions.
            Vector3 afterPos = beforePos;
            Vector3 lastPos = gameObject.transform.position;
            beforePos = gameObject.transform.position;

            // Both branches use the same direction table. Moving left-up plays Back_Walk with
            // false, left-down Walk with true, right-up Back_Walk with true and right-down Walk
            // with false. Straight up or down keeps the sprite's current FlipX. Pure horizontal
            // movement or no movement matches no case and calls nothing.
            if (prosType == ProsType.Farmer)
            {
                if (afterPos.x > lastPos.x && afterPos.y < lastPos.y)           // ↖
                {
                    SetAniMothion(FammerClipNames.Back_Walk, false);
                }
                else if (afterPos.x > lastPos.x && afterPos.y > lastPos.y)      // ↙
                {
                    SetAniMothion(FammerClipNames.Walk, true);
                }
                else if (afterPos.x < lastPos.x && afterPos.y < lastPos.y)      // ↗
                {
                    SetAniMothion(FammerClipNames.Back_Walk, true);
                }
                else if (afterPos.x < lastPos.x && afterPos.y > lastPos.y)      // ↘
                {
                    SetAniMothion(FammerClipNames.Walk, false);
                }
                else if (afterPos.x == lastPos.x && afterPos.y < lastPos.y)     // ↑
                {
                    SetAniMothion(FammerClipNames.Back_Walk, _anim.Sprite.FlipX);
                }
                else if (afterPos.x == lastPos.x && afterPos.y > lastPos.y)     // ↓
                {
                    SetAniMothion(FammerClipNames.Walk, _anim.Sprite.FlipX);
                }
            }
            else
            {
                if (afterPos.x > lastPos.x && afterPos.y < lastPos.y)           // ↖
                {
                    SetAniMothion("Back_Walk", false);
                }
                else if (afterPos.x > lastPos.x && afterPos.y > lastPos.y)      // ↙
                {
                    SetAniMothion("Walk", true);
                }
                else if (afterPos.x < lastPos.x && afterPos.y < lastPos.y)      // ↗
                {
                    SetAniMothion("Back_Walk", true);
                }
                else if (afterPos.x < lastPos.x && afterPos.y > lastPos.y)      // ↘
                {
                    SetAniMothion("Walk", false);
                }
                else if (afterPos.x == lastPos.x && afterPos.y < lastPos.y)     // ↑
                {
                    SetAniMothion("Back_Walk", _anim.Sprite.FlipX);
                }
                else if (afterPos.x == lastPos.x && afterPos.y > lastPos.y)     // ↓
                {
                    SetAniMothion("Walk", _anim.Sprite.FlipX);
                }
            }
        }
    }   // UnitAniTrans()

    public void UnitWatting()
    {
        // Integer Random.Range excludes the upper bound, so the wait is 10 to 29 whole seconds;
        // the facing argument is a coin flip.
        int _nTime = UnityEngine.Random.Range(10, 30);

        if (prosType == ProsType.Farmer)
        {
            // A Farmer picks one of three idle clips, from 0 to 2.
            int nFartypeAni = UnityEngine.Random.Range(0, 3);
            switch (nFartypeAni)
            {
                case 0:
                    SetAniMothion(FammerClipNames.Rest, (UnityEngine.Random.Range(0, 2) == 0) ? true : false);
                    Invoke("Moved", (float)_nTime);
                    break;
                case 1:
                    SetAniMothion(FammerClipNames.Breath, (UnityEngine.Random.Range(0, 2) == 0) ? true : false);
                    Invoke("Moved", (float)_nTime);
                    break;
                case 2:
                    SetAniMothion(FammerClipNames.Dori, (UnityEngine.Random.Range(0, 2) == 0) ? true : false);
                    Invoke("Moved", (float)_nTime);
                    break;
            }
        }
        else
        {
            SetAniMothion("Idle", (UnityEngine.Random.Range(0, 2) == 0) ? true : false);
            Invoke("Moved", (float)_nTime);
        }
    }   // UnitWatting()

    public void SetAniMothion(FammerClipNames fammer_clip, bool isRight)
    {
        // Passes the enum member's name as the clip name.
        SetAniMothion(fammer_clip.ToString(), isRight);
    }   // SetAniMothion()

    public void SetAniMothion(string clipName, bool isRight)
    {
    }   // SetAniMothion()

    private Vector3[] GetWalkingNode()
    {
        List<Vector3> _list = new List<Vector3>();

        // Picks one WalkZone uniformly. Moved guarantees the array is not empty, and path
        // transforms are read at call time, so the nodes' current positions are used.
        int _nrandom = Random.Range(0, WalkZone.Length);

        for (int i = 0; i < WalkZone[_nrandom].path.Length; i++)
        {
            _list.Add(WalkZone[_nrandom].path[i].position);
        }

        Vector3[] _matrix = new Vector3[_list.Count];

        for (int i = 0; i < _list.Count; i++)
        {
            _matrix[i] = _list[i];
        }

        return _matrix;
    }   // GetWalkingNode()

    private void Moved()
    {
        // No walk starts when the unit is selected or has no zones, and the Invoke chain ends
        // there, since only oncomplete calls UnitWatting again.
        if (WalkZone.Length > 0 && isSelect == false)
        {
            Vector3[] _path = GetWalkingNode();

            // The duration scales with the node count; for example, 4 nodes at 1 s each gives a 4
            // s linear walk.
            float _speed = _path.Length * OneMovedDelaySec;

            System.Collections.Hashtable targetAction = new System.Collections.Hashtable();

            targetAction.Add("path", _path);
            targetAction.Add("easetype", iTween.EaseType.linear);
            targetAction.Add("time", _speed);
            // iTween calls these methods by name on this GameObject: UnitWalking at the start,
            // UnitAniTrans on each update and UnitWatting at completion.
            targetAction.Add("onstart", "UnitWalking");
            targetAction.Add("onupdate", "UnitAniTrans");
            targetAction.Add("oncomplete", "UnitWatting");

            iTween.MoveTo(gameObject, targetAction);
        }
    }   // Moved()
}   // UnitMoved
