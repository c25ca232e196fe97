/*
 * Switches a town map between four seasons by swapping the texture of a tile map's
 * sprite-collection material and showing a matching particle effect under the camera. Awake finds
 * the "Default" map, remembers its starting texture, loads the season tile collections and icons,
 * hooks up the UI season button and builds the effect instances. SetSeasonTransferBtn stores an
 * incoming season as reserveSeason and shows the button with that season's icon. Clicking the
 * button copies reserveSeason into currSeason and runs ChangeMap, which also updates BlockZone and
 * the effect. WaitSeason polls the server time every 10 seconds, Update re-applies the current
 * effect every minute, and OnDestroy puts the starting texture back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// 接于各季節菩城，切換時所作表現之相對應修改
/// </summary>
public class ChunkModifier : MonoBehaviour
{
    /// <summary>
    /// These values index seaonIcons directly, so each number must match that icon's position in
    /// the loaded sprite array.
    /// </summary>
    public enum seasonIcon
    {
        eAutumnIcon = 0,
        eSpringIcon = 1,
        eSummerIcon = 2,
        eWinterIcon = 3,
    }

    /// <summary>
    /// SetSeasonTransferBtn compares and casts these by their integer values, spring 1 to winter 4;
    /// none and max reach its error branch.
    /// </summary>
    public enum Seasons
    {
        none = 0,
        spring = 1,
        summer = 2,
        autumn = 3,
        winter = 4,
        max = 5
    }
    
    /// <summary>
    /// Found in Awake by the name "Default" among this object's descendants; the first material of
    /// its sprite collection is the one whose texture is swapped.
    /// </summary>
    public GameObject DefaultMap;
    /// <summary>
    /// Texture taken in Awake before any season change, and written back in OnDestroy.
    /// </summary>
    private Texture oriSeasonTex;

    /// <summary>
    /// Prefabs loaded from Resources; only the first material texture of each one's sprite
    /// collection is read, in ChangeMap.
    /// </summary>
    private GameObject springTiles;
    private GameObject summerTiles;
    private GameObject autumnTiles;
    private GameObject winterTiles;
    
    /// <summary>
    /// Created once in CreateSeasonsEff; OnSeasonEff turns off the other three effects before it
    /// turns on the chosen one.
    /// </summary>
    private GameObject springEff;
    private GameObject summerEff;
    private GameObject autumnEff;
    private GameObject winterEff;

    private GameObject reserveSeasonIconObj;
    private Sprite[] seaonIcons;
    private Image reserveSeasonIcon;


    /// <summary>
    /// Chooses the button icon in Awake before any season arrives; SetSeasonTransferBtn overwrites
    /// it.
    /// </summary>
    public seasonIcon seasonIconInst = seasonIcon.eSpringIcon;

    /// <summary>
    /// Parent for the active season effect, taken from FriendManager or GameManager depending on
    /// isFriendTown.
    /// </summary>
    private GameObject attachedCam = null;   
    
    private GameObject seasonLoader;

    

    /// <summary>
    /// Needs children named "Default", "SeasonTransferBtn", "Camera" and "SeasonTransferPanel"
    /// under the objects searched; GetChildObj returns null when a name is missing, and the call
    /// that follows it then fails.
    /// </summary>
    void Awake() {
	    DefaultMap = this.GetChildObj("Default", this.gameObject);
        // Read before any ChangeMap runs, so it holds the map's own texture.
        oriSeasonTex = DefaultMap.GetComponent<tk2dTileMap>().SpriteCollectionInst.materials[0].mainTexture;

        springTiles = Resources.Load("SpriteCollection/SpringTiles") as GameObject;
        summerTiles = Resources.Load("SpriteCollection/SummerTiles") as GameObject;
        autumnTiles = Resources.Load("SpriteCollection/AutumnTiles") as GameObject;
        winterTiles = Resources.Load("SpriteCollection/WinterTiles") as GameObject;

	    seaonIcons = Resources.LoadAll<Sprite>("Textures/GUIs/Seasons/Icons");        
				
		GameObject uiObj = GameObject.Find("UI");
	    reserveSeasonIconObj = GetChildObj("SeasonTransferBtn", uiObj);
	    reserveSeasonIcon = reserveSeasonIconObj.GetComponent<Image>();
	    reserveSeasonIcon.sprite = seaonIcons[(int)seasonIconInst];

        // The listener passes the button object itself so the click handler can hide it.
        reserveSeasonIconObj.GetComponent<Button>().onClick.AddListener(delegate () { OnClickSeasonTransferBtn(reserveSeasonIconObj); });
        if (DataManager.Instance.isFriendTown) {
            this.attachedCam = this.GetChildObj("Camera", GameObject.Find("FriendManager"));
        } else {
            this.attachedCam = this.GetChildObj("Camera", GameObject.Find("GameManager"));
        }

        this.CreateSeasonsEff();

        this.seasonLoader = this.GetChildObj("SeasonTransferPanel", uiObj);
    }

    void Start() {
    }

    /// <summary>
    /// 開始執行例行服務
    /// </summary>
    public void StartSeasonLoop()
    {
        // Started by name; because WaitSeason restarts itself, each call adds a polling chain that
        // runs alongside any already running.
        StartCoroutine("WaitSeason");
    }
    /// <summary>
    /// 強制變成某一季
    /// </summary>
    public void OnEnforceSeason(Seasons season) {
        // Set before ChangeMap so the 60-second refresh in Update uses the enforced season.
        this.currSeason = season;
        StartCoroutine("ChangeMap", currSeason);
        this.StartSeasonLoop();
    }

    private void CreateSeasonsEff()
    {
        // Each call makes a new root-level "EffectPool" object that holds the four inactive
        // effects until OnSeasonEff moves one under the camera.
        GameObject effectPool = new GameObject("EffectPool");

        this.springEff = Instantiate(Resources.Load("Effect/EF_spring/EF_spring_P")) as GameObject;
        this.springEff.SetActive(false);
        // Added only when the prefab lacks it, because OnSeasonEff later enables this component.
        if (!this.springEff.GetComponent<AutoRestorePoolObject>())
        {
            this.springEff.AddComponent<AutoRestorePoolObject>();
        }
        this.springEff.transform.parent = effectPool.transform;
        // Renaming drops the "(Clone)" suffix that Instantiate adds.
        this.springEff.name = "EF_spring_P";
        this.AttachRenderSort(this.springEff);

        this.summerEff = Instantiate(Resources.Load("Effect/EF_summer/EF_summer_P")) as GameObject;
        this.summerEff.SetActive(false);
        if (!this.summerEff.GetComponent<AutoRestorePoolObject>())
        {
            this.summerEff.AddComponent<AutoRestorePoolObject>();
        }
        this.summerEff.transform.parent = effectPool.transform;
        this.summerEff.name = "EF_summer_P";
        this.AttachRenderSort(this.summerEff);

        this.autumnEff = Instantiate(Resources.Load("Effect/EF_autumn/EF_autumn_P")) as GameObject;
        this.autumnEff.SetActive(false);
        if (!this.autumnEff.GetComponent<AutoRestorePoolObject>())
        {
            this.autumnEff.AddComponent<AutoRestorePoolObject>();
        }
        this.autumnEff.transform.parent = effectPool.transform;
        this.autumnEff.name = "EF_autumn_P";
        this.AttachRenderSort(this.autumnEff);

        this.winterEff = Instantiate(Resources.Load("Effect/EF_winter/EF_winter_P") as GameObject);
        this.winterEff.SetActive(false);
        this.winterEff.transform.parent = effectPool.transform;
        this.winterEff.name = "EF_winter_P";
        this.AttachRenderSort(this.winterEff);
    }

    /// <summary>
    /// 附掛Render排序
    /// </summary>
    /// <param name="effObj"></param>
    private void AttachRenderSort(GameObject effObj)
    {
        this.AttachRenderSort(effObj, false);
    }

    /// <summary>
    /// 附掛Render排序
    /// </summary>
    /// <param name="effObj"></param>
    private void AttachRenderSort(GameObject effObj, bool bActivate)
    {
        // Passing true includes inactive children, which matters because the effect was just
        // deactivated.
        Transform[] Renders = effObj.transform.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < Renders.Length; i++)
        {
            if (Renders[i].GetComponent<Renderer>())
            {
                // An existing RenderSorting is reused, so running this twice on one object adds no
                // second component.
                if (!Renders[i].GetComponent<RenderSorting>())
                {
                    Renders[i].gameObject.AddComponent<RenderSorting>();
                }
                RenderSorting RenderData = Renders[i].GetComponent<RenderSorting>();
                RenderData._SortType = RenderType.GUI_Object;
            }
        }
    }

    /// <summary>
    /// Shows the loading image except for the login season, waits until the map material has a
    /// texture, then swaps in the season's texture, updates BlockZone and switches the effect.
    /// </summary>
    IEnumerator ChangeMap(Seasons season)
    {
        if (!DataManager.Instance.IsLoginSeason) {            
            this.seasonLoader.GetComponent<ui_SeasonLoading>().SetSeasonLoadingImg(season);
        }

        // Polls every 0.01 seconds; a texture that stays null keeps the coroutine waiting here.
        while (DefaultMap.GetComponent<tk2dTileMap>().SpriteCollectionInst.materials[0].mainTexture == null) {
            yield return new WaitForSeconds(0.01f);
        }

        // A season outside spring to winter leaves this null, and that null is what gets assigned
        // to the material below.
        Texture currSeasonTex = null;
        if (season == ChunkModifier.Seasons.spring) {
            currSeasonTex = springTiles.GetComponent<tk2dSpriteCollection>().spriteCollection.materials[0].mainTexture;
        } else if (season == ChunkModifier.Seasons.summer) {
            currSeasonTex = summerTiles.GetComponent<tk2dSpriteCollection>().spriteCollection.materials[0].mainTexture;
        } else if (season == ChunkModifier.Seasons.autumn) {
            currSeasonTex = autumnTiles.GetComponent<tk2dSpriteCollection>().spriteCollection.materials[0].mainTexture;
        } else if (season == ChunkModifier.Seasons.winter) {
			currSeasonTex = winterTiles.GetComponent<tk2dSpriteCollection>().spriteCollection.materials[0].mainTexture;
        }
        	
		
		DefaultMap.GetComponent<tk2dTileMap>().SpriteCollectionInst.materials[0].mainTexture = currSeasonTex;
		// BlockZone is looked up by object name on every change.
		GameObject.Find("BlockZone").GetComponent<BlockZone>().InitializeSeason(season);
        this.OnSeasonEff(season);
    }

    /// <summary>
    /// 換季特效控制
    /// </summary>
    /// <param name="season"></param>
    private void OnSeasonEff(Seasons season)
    {
        // The chosen effect is parented to the camera at local (0, 0, 1), one unit along the
        // camera's local z, so it follows the view; none or max change nothing.
        if (season == ChunkModifier.Seasons.spring) {
            this.summerEff.SetActive(false);
            this.autumnEff.SetActive(false);
            this.winterEff.SetActive(false);
            this.springEff.transform.parent = this.attachedCam.transform;
            this.springEff.transform.localPosition = new Vector3(0, 0, 1);
            this.springEff.SetActive(true);
            this.springEff.GetComponent<AutoRestorePoolObject>().enabled = true;
        } else if (season == ChunkModifier.Seasons.summer) {
            this.springEff.SetActive(false);
            this.autumnEff.SetActive(false);
            this.winterEff.SetActive(false);
            this.summerEff.transform.parent = this.attachedCam.transform;
            this.summerEff.transform.localPosition = new Vector3(0, 0, 1);
            this.summerEff.SetActive(true);
            this.summerEff.GetComponent<AutoRestorePoolObject>().enabled = true;
        } else if (season == ChunkModifier.Seasons.autumn) {
            this.springEff.SetActive(false);
            this.summerEff.SetActive(false);
            this.winterEff.SetActive(false);
            this.autumnEff.transform.parent = this.attachedCam.transform;
            this.autumnEff.transform.localPosition = new Vector3(0, 0, 1);
            this.autumnEff.SetActive(true);
            this.autumnEff.GetComponent<AutoRestorePoolObject>().enabled = true;            
        } else if (season == ChunkModifier.Seasons.winter) {
            this.springEff.SetActive(false);
            this.summerEff.SetActive(false);
            this.autumnEff.SetActive(false);
            this.winterEff.transform.parent = this.attachedCam.transform;
            this.winterEff.transform.localPosition = new Vector3(0, 0, 1);
            this.winterEff.SetActive(true);
        }
    }
    
    void OnDestroy()
    {
        if (DefaultMap != null)
        {
            // Puts back the texture saved in Awake and points the tile map's editor collection at
            // the spring collection.
            DefaultMap.GetComponent<tk2dTileMap>().SpriteCollectionInst.materials[0].mainTexture = oriSeasonTex;
            DefaultMap.GetComponent<tk2dTileMap>().Editor__SpriteCollection = springTiles.GetComponent<tk2dSpriteCollection>().spriteCollection;
        }
    }
	
	private float fAccumTime;    
    private float fAccumTimeForEffect;
    void Update()
    {
        // Accumulates frame time; once it passes 60 seconds the current effect is re-applied and
        // the counter resets to 0, dropping any overshoot, e.g. 60.02 becomes 0.
        this.fAccumTimeForEffect += Time.deltaTime;
        if (this.fAccumTimeForEffect > 60f)
        {
            this.OnSeasonEff(this.currSeason);
            this.fAccumTimeForEffect = 0;
        }		
    }
        
    public void OnClickSeasonTransferBtn(GameObject obj)
    {        
        // Commits the season chosen by SetSeasonTransferBtn.
        currSeason = reserveSeason;
        StartCoroutine("ChangeMap", currSeason);
        obj.SetActive(false);

        if (!SoundManager.isNull)
        {
            print("play bgm");
            SoundManager.Instance.PlayBgm();
        }
    }

	public Seasons currSeason;
    public Seasons reserveSeason;
    /// <summary>
    /// Example: with currSeason summer, a server value of 3 shows the button, sets reserveSeason to
    /// autumn and picks eAutumnIcon (index 0); a repeat 3 returns at the first check, and 2 hides
    /// the button.
    /// </summary>
    public void SetSeasonTransferBtn(int svrSeason)
    {
	    if ((int)reserveSeason == svrSeason) {
		    return;
	    }	    
        if ((int)currSeason == svrSeason)
        {
            if (reserveSeasonIconObj.activeInHierarchy)
            {
                reserveSeasonIconObj.SetActive(false);
            }
            return;
        }


	    reserveSeasonIconObj.SetActive(true);
        // Any integer is cast; one outside 1 to 4 logs an error and keeps the previous icon.
        reserveSeason = (Seasons)svrSeason;

        if (reserveSeason == ChunkModifier.Seasons.spring)
        {
            seasonIconInst = seasonIcon.eSpringIcon;                    
        }
        else if (reserveSeason == ChunkModifier.Seasons.summer)
        {            
            seasonIconInst = seasonIcon.eSummerIcon;
        }
        else if (reserveSeason == ChunkModifier.Seasons.autumn)
        {            
            seasonIconInst = seasonIcon.eAutumnIcon;
        }
        else if (reserveSeason == ChunkModifier.Seasons.winter)
        {            
            seasonIconInst = seasonIcon.eWinterIcon;
        }
        else
        {
            Debug.LogError("Error in SetSeasonTransferBtn()");
        }                

	    reserveSeasonIcon.sprite = seaonIcons[(int)seasonIconInst];
    }       
	   
    public GameObject GetChildObj(string strName)
    {
        return this.GetChildObj(strName, null);	
    }
	
	/// <summary>
	/// The parameter named gameObject hides the component's own gameObject property, hence
	/// this.gameObject in the else branch.
	/// </summary>
	public GameObject GetChildObj(string strName, GameObject gameObject)
    {
        Transform[] GetObj;

        if (gameObject != null)
        {
            // Includes the root and inactive descendants; the first name match in the returned
            // order wins.
            GetObj = gameObject.GetComponentsInChildren<Transform>(true);
        }
        else
        {
            GetObj = this.gameObject.GetComponentsInChildren<Transform>(true);
        }


        for (int i = 0; i < GetObj.Length; i++)
        {
            if (GetObj[i].name == strName)
            {
                return GetObj[i].gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// Runs one check, waits 10 seconds, then starts a fresh copy of itself; this copy then ends.
    /// </summary>
    IEnumerator WaitSeason()
    {                
        var now = ServerInfo.GetNow();
        // Asks for the season only from 00:01 to 00:30 of server time, about 180 requests per
        // window at one every 10 seconds.
        if (now.Hour == 0 && now.Minute > 0 && now.Minute <= 30) {
            NetworkManager.Instance().RequestSeason();            
        }
        
        yield return new WaitForSeconds(10);
        
        StartCoroutine("WaitSeason");
    }
}
