/*
 * Controls a character's facing, its Animator state and spawned effects. SetTarget_Action finds
 * the building in a given inventory slot and tells the matching scene objects to play a male or
 * female effect. SetEffect_Action and SetEffect_Common instantiate effect prefabs beside this
 * object and give their renderers a RenderSorting in the game-object layer.
 */
using UnityEngine;

public class ProsAniCtrl : MonoBehaviour {

    public GameObject prefab_Action1;
    public GameObject[] prefab_common;

    private Animator _anim;

	// Use this for initialization
	void Start () {
        // The Animator is cached here, so SetAni does nothing before Start or when no Animator is
        // attached.
        _anim = gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetRotLeft()
    {
        transform.localRotation = new Quaternion(0,0,0, 1);
    }

    public void SetRotRight()
    {
        // The quaternion (0, 1, 0, 0) is a 180-degree turn about Y that mirrors the character; (0,
        // 0, 0, 1) in SetRotLeft is the identity.
        transform.localRotation = new Quaternion(0, 1, 0, 0);
    }

    public void SetAni(string key)
    {
        if (_anim != null)
        {
            _anim.Play(key);
        }
    }

    public void SetTarget_Action(int nSlotNo)
    {
        // Gender defaults to 1, which selects the male effect message.
        SetTarget_Action(nSlotNo, 1);
    }

    public void SetTarget_Action(int nSlotNo, int nGender)
    {
        string targetID = string.Empty;

        // Takes the Build_ID of the first inventory entry whose SlotNo matches and uses it as the
        // tag to search for.
        for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++)
        {
            if (nSlotNo == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo)
            {
                targetID = DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID;
                break;
            }
        }

        GameObject[] objects = GameObject.FindGameObjectsWithTag(targetID);

        for (int i = 0; i < objects.Length; i++)
        {
            // Only objects whose name is the slot number as text, such as "3" for slot 3, receive
            // the message.
            if (objects[i].name == nSlotNo.ToString())
            {
                objects[i].SendMessage((nGender == 1) ? "SetAniEffect_m" : "SetAniEffect_w");
            }
        }
    }

    public void SetEffect_Action()
    {
        if (prefab_Action1 != null)
        {
            GameObject obj = Instantiate(prefab_Action1) as GameObject;
            // The effect is parented to this object's parent at local position zero, so it appears
            // at the parent's origin as a sibling of this object.
            obj.transform.SetParent(gameObject.transform.parent);
            obj.transform.localPosition = Vector3.zero;
            if (obj.GetComponent<Renderer>() != null)
            {
                RenderSorting sorting = obj.AddComponent<RenderSorting>();
                sorting._SortType = RenderType.Game_Object;
                sorting.Uper = 300;
            }

            // Only direct children get a sorting component; deeper descendants are left untouched.
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                if (obj.transform.GetChild(i).transform.gameObject.GetComponent<Renderer>() != null)
                {
                    RenderSorting _chilSorting = obj.transform.GetChild(i).transform.gameObject.AddComponent<RenderSorting>();
                    _chilSorting._SortType = RenderType.Game_Object;
                    _chilSorting.Uper = 300;
                }
            }
        }
    }

    public void SetEffect_Common(int idx)
    {
        // An index past the end of prefab_common returns without spawning anything.
        if (prefab_common.Length <= idx)
        {
            return;
        }
        if (prefab_common[idx] != null)
        {
            GameObject obj = Instantiate(prefab_common[idx]) as GameObject;
            obj.transform.SetParent(gameObject.transform.parent);
            obj.transform.localPosition = Vector3.zero;
            if (obj.GetComponent<Renderer>() != null)
            {
                RenderSorting sorting = obj.AddComponent<RenderSorting>();
                sorting._SortType = RenderType.Game_Object;
                sorting.Uper = 300;
            }

            for (int i = 0; i < obj.transform.childCount; i++)
            {
                if (obj.transform.GetChild(i).transform.gameObject.GetComponent<Renderer>() != null)
                {
                    RenderSorting _chilSorting = obj.transform.GetChild(i).transform.gameObject.AddComponent<RenderSorting>();
                    _chilSorting._SortType = RenderType.Game_Object;
                    _chilSorting.Uper = 300;
                }
            }
        }
    }
}
