/*
 * Controls one purchasable plot of map: Awake gives it the locked look, with a faint grid, its
 * tree shown, and the collider on. BtnBuyEmpty toggles a highlight and opens the purchase GUI in
 * normal play, and OnPanel shows the plot's own canvas. OnEffectCreate, valid only while that
 * canvas is shown, runs a six-second construction progress bar with iTween plus a sound.
 * OnEnabledActivity switches the plot to its unlocked look.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class MapExta : MonoBehaviour
{
    GameObject stEffectZone;
    GameObject stGrid;
    GameObject stObjTree;
    tk2dSprite _BlockGrid;
    PolygonCollider2D _Collider;
    GameObject stCanvas;
    GameObject stEffectAni;
    Slider _sliderAni;
    int nTempSec;

    void Awake()
    {
        // These children are required: FindChild returns null for a missing one and .gameObject
        // then fails.
        stEffectZone = this.transform.FindChild("EF_expand_zone").gameObject;
        stGrid = this.transform.FindChild("GridData").gameObject;
        // The tree may be named ObjTreeBottom or ObjTreeTop; the bottom one is preferred, and with
        // neither the field stays null.
        Transform treeBottom = this.transform.FindChild("ObjTreeBottom");
        stObjTree = (treeBottom != null) ? treeBottom.gameObject : null;
        if (stObjTree == null)
        {
            Transform treeTop = this.transform.FindChild("ObjTreeTop");
            stObjTree = (treeTop != null) ? treeTop.gameObject : null;
        }
        _BlockGrid = this.gameObject.GetComponent<tk2dSprite>();
        _Collider = this.gameObject.GetComponent<PolygonCollider2D>();

        stCanvas = this.transform.FindChild("Canvas").gameObject;
        stEffectAni = this.transform.FindChild("EF_construction").gameObject;
        _sliderAni = this.transform.FindChild("EF_construction/Canvas/Slider").gameObject.GetComponent<Slider>();

        if (_BlockGrid != null)
            _BlockGrid.color = new Color(1, 1, 1, 0.118f);

        if (stObjTree != null)
            stObjTree.SetActive(true);

        if (stEffectZone != null)
            stEffectZone.SetActive(false);

        if (stEffectAni != null)
            stEffectAni.SetActive(false);

        if (stGrid != null)
            stGrid.SetActive(false);

        if (_Collider != null)
            _Collider.enabled = true;

        if (stCanvas != null)
            stCanvas.SetActive(false);
    }

    void Update()
    {

    }

    public void OnPanel()
    {
        if (stCanvas != null)
            stCanvas.SetActive(true);
        print(this.gameObject.name);
    }

    public void OnEnabledActivity()
    {
        // Unlocked state: grid hidden, collider off, tree removed and GridData shown.
        if (_BlockGrid != null)
            _BlockGrid.color = new Color(1, 1, 1, 0);

        if (_Collider != null)
            _Collider.enabled = false;

        if (stObjTree != null)
            stObjTree.SetActive(false);

        if (stGrid != null)
            stGrid.SetActive(true);

        if (stCanvas != null)
            stCanvas.SetActive(false);
    }

    public void OnEffectCreate()
    {
        // Works only after OnPanel has shown the canvas; hiding it here means a second call does
        // nothing until OnPanel runs again.
        if ((stCanvas != null) && stCanvas.activeSelf)
        {
            stCanvas.SetActive(false);

            if (_sliderAni != null)
            {
                if (stEffectAni != null)
                    stEffectAni.SetActive(true);

                _sliderAni.value = 0;
                // Tween 0 to 1 linearly over 6 seconds, calling UpdateSlider by name each step and
                // OffEffectAni when done.
                Hashtable args = new Hashtable();
                args.Add("from", 0f);
                args.Add("to", 1f);
                args.Add("easetype", iTween.EaseType.linear);
                args.Add("time", 6f);
                args.Add("onupdate", "UpdateSlider");
                args.Add("oncomplete", "OffEffectAni");
                iTween.ValueTo(this.gameObject, args);

                // Reset so the whole-second tracking in PlaySoundFx starts over; this second tween
                // runs 0 to 4 over 5 seconds.
                nTempSec = 0;
                args = new Hashtable();
                args.Add("from", 0f);
                args.Add("to", 4f);
                args.Add("easetype", iTween.EaseType.linear);
                args.Add("time", 5f);
                args.Add("onupdate", "PlaySoundFx");
                iTween.ValueTo(this.gameObject, args);
                // Plays the Add_Map sound once, 0.8 seconds after the tweens start.
                Invoke("AddMApSoundFxPlay", 0.8f);
            }
        }
    }

    void AddMApSoundFxPlay()
    {
        SoundManager.Instance.PlaySound(FxSoundType.Add_Map);
    }

    public void UpdateSlider(float _val)
    {
        if (_sliderAni != null)
            _sliderAni.value = _val;
    }

    public void PlaySoundFx(float _val)
    {
        // Truncates the tween value, e.g. 2.7 gives 2, and records each new whole number from 1 to
        // 4 in nTempSec; it plays no sound itself.
        Int32 _tempInt = (int)_val;
        if (_tempInt > 0)
        {
            if (_tempInt != nTempSec)
            {
                nTempSec = _tempInt;
            }
        }

    }

    /// <summary>
    /// Called by name from the progress tween's oncomplete.
    /// </summary>
    void OffEffectAni()
    {
        if (stEffectAni != null)
        {
            stEffectAni.SetActive(false);
        }
    }

    /// <summary>
    /// 購買空地
    /// </summary>
    public void BtnBuyEmpty()
    {
        //建置模式、新手教學時不處理
        if (GameManager.Instance().GameMode != GameModeInfo.GAMING)
            return;

        if (DataManager.Instance.isActivaeTutorial)
        {
            return;
        }

        // Runs before the zone toggles.
        GameManager.Instance().CheckGameObjectSelect();

        if (stEffectZone != null)
        {
            // Each call flips the highlight; the sound and the purchase GUI happen only when it
            // turns on.
            stEffectZone.SetActive(!stEffectZone.activeSelf);

            if (stEffectZone.activeSelf) {
                SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
                SceneManager.Instance().DrawGUI(SceneUI.Town_Buy_Map_Extra);
            }
        }
    }

    public void OnClearZone()
    {
        if (stEffectZone != null)
            stEffectZone.SetActive(false);
    }
}
