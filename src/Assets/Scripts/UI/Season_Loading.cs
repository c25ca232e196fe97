/*
 * Shows a season-transition loading panel. Awake finds child widgets by name under
 * SeasonTransferPanel, loads background and tip sprite sets from Resources, and fills in the
 * initial texts. SetSeasonLoadingImg activates the object, picks sprites for the season and writes
 * a random localized tip. Activation makes OnEnable reset the timer, and LateUpdate then fills the
 * slider over a fixed two seconds before deactivating the object. StartLoad is a separate
 * coroutine that loads a scene asynchronously and shows its progress, guarded so each instance
 * starts at most one load.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ui_SeasonLoading : MonoBehaviour
{
    /// <summary>
    /// Enum values are used as indices into sprites from the BG folder, so their order has to match
    /// the order LoadAll returns them; autumn is 0 here while the tip enum starts with spring.
    /// </summary>
    public enum seasonLoadingBG { eAutumnBG = 0, eSpringBG, eSummerBG, eWinterBG };
    public enum seasonTipBG { eSpringTipBG = 0, eSummerTipBG, eAutumnTipBG, eWinterTipBG };
    public seasonLoadingBG seasonBG = seasonLoadingBG.eSpringBG;
    private Sprite[] seaonLoadingImg;
    private Image currSeasonImg;

    public seasonTipBG tipBG;
    private Sprite[] tipBGImg;
    private Image currTipBGImg;

    public GameObject slider;
    public Text contents;
    public Text percent;
    public Text tip_contents;

    private bool IsActivate = false;
    private bool IsDone = false;

    /// <summary>
    /// Number of seconds LateUpdate takes to run the bar from 0 to full before closing the panel.
    /// </summary>
    private float fFakeLoadTime = 2.0f;
    private float fAccumTime = 0.0f;

    void Awake()
    {
        // GameObject.Find returns only active objects; if "UI" is not found, GetChildObj receives
        // null and searches this object's own children instead.
        GameObject objUI = GameObject.Find("UI");
        GameObject objSeasonLoading = GetChildObj("SeasonTransferPanel", objUI);

        seaonLoadingImg = Resources.LoadAll<Sprite>("Textures/GUIs/Seasons/BG");
        currSeasonImg = GetChildObj("Backboard", objSeasonLoading).GetComponent<Image>();
        // The enum value must be less than the number of loaded sprites, or the index throws.
        currSeasonImg.sprite = seaonLoadingImg[(int)seasonBG];

        tipBGImg = Resources.LoadAll<Sprite>("Textures/GUIs/Seasons/TipBG");
        currTipBGImg = GetChildObj("TipBG", objSeasonLoading).GetComponent<Image>();
        currTipBGImg.sprite = tipBGImg[(int)tipBG];

        slider = GetChildObj("Slider", objSeasonLoading);
        contents = GetChildObj("contents", objSeasonLoading).GetComponent<Text>();
        // The label text comes from the language table by string key, followed by a colon.
        contents.text = DataManager.Instance.GetLangString("200000389") + " :";
        percent = GetChildObj("percent", objSeasonLoading).GetComponent<Text>();
        percent.text = 0 + " %";

        tip_contents = GetChildObj("tip_contents", objSeasonLoading).GetComponent<Text>();
        tip_contents.text = "<color=#00ff00>Tip. </color> 팁을 적어주세요.";
    }

    void Start()
    {
    }
    /// <summary>
    /// Prefixes the tip with a season-coloured "Tip." tag; for example, spring's RGB2Hex(150, 255,
    /// 0) gives "#96FF00". A season outside the four leaves the text unchanged.
    /// </summary>
    void SetTipContents(string strTip, ChunkModifier.Seasons season)
    {
        if (season == ChunkModifier.Seasons.spring)
            tip_contents.text = "<color=" + RGB2Hex(150, 255, 0) + ">Tip. </color>" + strTip;
        else if (season == ChunkModifier.Seasons.summer)
            tip_contents.text = "<color=" + RGB2Hex(149, 249, 255) + ">Tip. </color>" + strTip;
        else if (season == ChunkModifier.Seasons.autumn)
            tip_contents.text = "<color=" + RGB2Hex(255, 255, 0) + ">Tip. </color>" + strTip;
        else if (season == ChunkModifier.Seasons.winter)
            tip_contents.text = "<color=" + RGB2Hex(219, 252, 255) + ">Tip. </color>" + strTip;
    }


    /// <summary>
    /// X2 pads each channel to at least two uppercase hex digits; a value over 255 yields more
    /// digits, so 256 becomes "100".
    /// </summary>
    public string RGB2Hex(int r, int g, int b)
    {
        string hexString = string.Format("#{0:X2}{1:X2}{2:X2}", r, g, b);
        return hexString;
    }

    public string GetRandomTip()
    {
        return null;
    }

    /// <summary>
    /// Activation here triggers OnEnable, which restarts the two-second bar. Background and tip
    /// sprites are then chosen by season through the two enums.
    /// </summary>
    public void SetSeasonLoadingImg(ChunkModifier.Seasons season)
    {
        gameObject.SetActive(true);

        if (season == ChunkModifier.Seasons.spring)
            seasonBG = seasonLoadingBG.eSpringBG;
        else if (season == ChunkModifier.Seasons.summer)
            seasonBG = seasonLoadingBG.eSummerBG;
        else if (season == ChunkModifier.Seasons.autumn)
            seasonBG = seasonLoadingBG.eAutumnBG;
        else if (season == ChunkModifier.Seasons.winter)
            seasonBG = seasonLoadingBG.eWinterBG;

        currSeasonImg.sprite = seaonLoadingImg[(int)seasonBG];

        if (season == ChunkModifier.Seasons.spring)
            tipBG = seasonTipBG.eSpringTipBG;
        else if (season == ChunkModifier.Seasons.summer)
            tipBG = seasonTipBG.eSummerTipBG;
        else if (season == ChunkModifier.Seasons.autumn)
            tipBG = seasonTipBG.eAutumnTipBG;
        else if (season == ChunkModifier.Seasons.winter)
            tipBG = seasonTipBG.eWinterTipBG;

        currTipBGImg.sprite = tipBGImg[(int)tipBG];

        // The int overload of Random.Range excludes its maximum, so keys 200002001 through
        // 200002021 can be drawn.
        int rand = Random.Range(200002001, 200002022);
        string strTIP = DataManager.Instance.GetLangString(rand.ToString());
        SetTipContents(strTIP, season);
    }

    /// <summary>
    /// Resets the timer state so each activation replays the full two-second bar.
    /// </summary>
    void OnEnable()
    {
        IsDone = false;
        fAccumTime = 0.0f;
    }

    /// <summary>
    /// After 0.5 s the fraction is 0.25, which shows as "25 %"; the "#00" format turns 5 into "05".
    /// Once 2 s have passed, the object deactivates itself, and IsDone stays set until the next
    /// enable.
    /// </summary>
    void LateUpdate()
    {
        if (IsDone)
            return;

        fAccumTime += Time.deltaTime;

        if (fAccumTime < fFakeLoadTime)
        {
            float percentComplete = fAccumTime / fFakeLoadTime;
            float progress = (float)percentComplete;
            slider.GetComponent<Slider>().value = progress;
            percent.text = (progress * 100.0f).ToString("#00") + " %";
        }
        else
        {
            IsDone = true;
            // 끝
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// IsActivate is never cleared, so a second call on the same instance yields nothing.
    /// </summary>
    public System.Collections.IEnumerator StartLoad(string strSceneName)
    {
        if (!IsActivate)
        {
            IsActivate = true;
            AsyncOperation async = Application.LoadLevelAsync(strSceneName);

            while (!async.isDone)
            {
                // Scaled so a reported 0.9 becomes 0.999, which "#00" rounds to "100"; this text
                // is written without the " %" suffix that LateUpdate adds.
                float progress = async.progress * 1.11f;
                slider.GetComponent<Slider>().value = progress;
                percent.text = (progress * 100.0f).ToString("#00");
                yield return true;
            }
        }
    }

    /// <summary>
    /// Searches this component's own hierarchy.
    /// </summary>
    public GameObject GetChildObj(string strName)
    {
        return GetChildObj(strName, null);
    }

    /// <summary>
    /// Searches the given object, or this one when null, including inactive descendants and the
    /// root itself. It returns the first Transform whose name matches, or null when none does. The
    /// parameter hides the inherited gameObject property, hence the this qualifier.
    /// </summary>
    public GameObject GetChildObj(string strName, GameObject gameObject)
    {
        Transform[] transforms;
        if (gameObject != null)
        {
            transforms = gameObject.GetComponentsInChildren<Transform>(true);
        }
        else
        {
            transforms = this.gameObject.GetComponentsInChildren<Transform>(true);
        }

        foreach (Transform transform in transforms)
        {
            if (transform.name == strName)
            {
                return transform.gameObject;
            }
        }
        return null;
    }
}
