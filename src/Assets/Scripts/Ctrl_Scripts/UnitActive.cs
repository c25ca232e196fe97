/*
 * Controls a town unit's visibility and selection. Each frame, outside the default town screen, it
 * hides the unit's renderer unless SceneManager's selected unit index equals this UnitIndex. On
 * the default town screen it restores the renderer and game-object sorting. SelectUnit works only
 * when town actions are enabled: it halts a running move, raises the unit to GUI sorting, opens
 * the move screen and points the camera at it.
 */
using UnityEngine;

public class UnitActive : MonoBehaviour {

    public ProsType _prosType;
    public MeshRenderer AniRender;
    public tk2dSpriteAnimator _anim;
    public RenderSorting rndsort;

    public string UnitName = string.Empty;
    /// <summary>
    /// Stays -1 until set from outside; compared with SceneManager.nUnitIndex and passed to
    /// DrawGUI.
    /// </summary>
    [HideInInspector]
    public int UnitIndex = -1;

    void Start () 
    {
	
	}	// Start()

    void Update () 
    {
        if (AniRender != null)
        {
            if (SceneManager.Instance().GetNowGUI() != SceneUI.Town_Default)
            {
                if (SceneManager.Instance().nUnitIndex != UnitIndex)
                {
                    AniRender.enabled = false;
                }
            }
            else
            {
                if (AniRender.enabled == false)
                {
                    AniRender.enabled = true;
                }

                // Undoes the GUI_Object sorting set by SelectUnit once the default town screen is
                // back.
                if (rndsort != null)
                {
                    if (rndsort._SortType != RenderType.Game_Object)
                    {
                        rndsort._SortType = RenderType.Game_Object;
                    }
                }
            }
        }
    }	// Update()

    public void SelectUnit()
    {
        if (SceneManager.Instance().isTownObjectActionEnable())
        {
            if (rndsort != null)
            {
                rndsort._SortType = RenderType.GUI_Object;
            }

            // When an iTween component is present, it is disabled to halt the move and a still
            // clip is chosen by type: Farmer plays Rest and Engineer plays Idle, both with isRight
            // true; other types play Idle with false. Without an iTween, isSelect is set instead,
            // so UnitMoved.Moved will not start the next walk.
            iTween _iTween = gameObject.GetComponent<iTween>();
            UnitMoved _UnitMoved = gameObject.GetComponent<UnitMoved>();

            if (_iTween != null)
            {
                _iTween.enabled = false;

                if (_UnitMoved != null)
                {
                    if (_UnitMoved.prosType == ProsType.Farmer)
                    {
                        _UnitMoved.SetAniMothion(FammerClipNames.Rest, true);
                    }
                    else if (_UnitMoved.prosType == ProsType.Engineer)
                    {
                        _UnitMoved.SetAniMothion("Idle", true);
                    }
                    else
                    {
                        _UnitMoved.SetAniMothion("Idle", false);
                    }
                }
            }
            else
            {
                if (_UnitMoved != null)
                {
                    _UnitMoved.isSelect = true;
                }
            }

            SceneManager.Instance().DrawGUI(SceneUI.Town_CMoved, UnitIndex);
            // The camera target is 0.85 units above the unit's pivot.
            Vector3 _vposTarget = new Vector3(transform.position.x, transform.position.y + 0.85f, transform.position.z);
            GameManager.Instance()._CameraCtrl.SetCameraMovedToUnit(CreateObjectType.Pros, _vposTarget);

            SceneManager.Instance().SetTouchType(TouchType.GameObjaec);
        }
    }   // SelectUnit()


}   // Class:
