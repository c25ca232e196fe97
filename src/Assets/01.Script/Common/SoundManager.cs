/*
 * Keeps one persistent sound object that plays looping background music and one-shot effects.
 * Instance finds or creates the component, and Awake keeps a lone copy across scene loads,
 * destroys extras and fills the effect table. Every frame Update compares the current scene,
 * DataManager.Instance.currSeason and the BGM option with MainAudio, then starts or stops music
 * through PlayBgm and StopBgm. PlaySound and the parameterless PlayBgm act only in the scenes
 * "run", "SceneCityMain" and "friendFarm". PlaySound also checks the effect option and indexes the
 * table by the FxSoundType value.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	/// <summary>
	/// Size of the effect table, which ResourcesLoadFxSound fills with 39 loads; each FxSoundType
	/// used as an index must have an underlying value from 0 to 38, because GetHashCode on an enum
	/// returns that value.
	/// </summary>
	const int MAX_EQ = 39;
	
	#region var
	// BGM 관리
	public AudioSource MainAudio;
	public AudioClip BgmFarm;
	public AudioClip BgmCity;
	
	// FX 관리
	public Transform FxParent;
	/// <summary>
	/// Effect clips indexed by FxSoundType value; the table is rebuilt whenever it is null or not
	/// MAX_EQ long.
	/// </summary>
	AudioClip[] fx;

	#endregion
	
	#region 인스턴스 소유
	private static SoundManager s_data = null;
	
	/// <summary>
	/// Reports whether an instance is cached, without the lookup or creation that Instance
	/// performs.
	/// </summary>
	public static bool isNull
	{
		get{
			if ( s_data == null ) return true;
			return false;
		}
	}
	
	/// <summary>
	/// Returns the cached instance, else the first SoundManager found in the loaded scenes, else a
	/// fresh one on a new GameObject; the result is cached in s_data.
	/// </summary>
	public static SoundManager Instance{
		get{
			if (s_data == null){
				s_data = FindObjectOfType(typeof(SoundManager)) as SoundManager;
			}
			if (s_data == null)
			{
				var obj = new GameObject("SoundManager");
				s_data = obj.AddComponent(typeof(SoundManager)) as SoundManager;
			}
			return s_data;
		}
	}
	#endregion
	
	#region Unity Func
	void OnApplicatinQuit() {
		s_data = null;
	}
	
	void Awake() {
		// When a scene brings a second SoundManager, the newly awakened copy is destroyed at once,
		// while a lone copy is kept across scene loads by DontDestroyOnLoad.
		Object[] objs = FindObjectsOfType(GetType());
		
		if (objs.Length > 1)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
		}
		
		if (fx == null || fx.Length != MAX_EQ) {
			ResourcesLoadFxSound();
		}
	}
	
	void Update() {
		if (MainAudio != null){
			// && binds tighter than ||, so music stops when it plays outside the three play
			// scenes, or whenever currSeason is 0, even inside a play scene.
			if ((Application.loadedLevelName!="run" && Application.loadedLevelName!="SceneCityMain" && Application.loadedLevelName!= "friendFarm") && MainAudio.isPlaying || DataManager.Instance.currSeason == 0) {
				MainAudio.Stop();
			}
		}
		
		// In the three play scenes with a nonzero season the BGM option is applied every frame:
		// enabled and silent calls PlayBgm, disabled and playing calls StopBgm.
		if(Application.loadedLevelName=="run" || Application.loadedLevelName=="SceneCityMain" || Application.loadedLevelName== "friendFarm"){
			if (DataManager.Instance.currSeason != 0) {
				if (MainAudio == null) {
					MainAudio = gameObject.GetComponent<AudioSource>(); 
				}
				
				if (DataManager.Instance._option.isBGM && !MainAudio.isPlaying) {
					PlayBgm();
				}
				
				if (!DataManager.Instance._option.isBGM && MainAudio.isPlaying) {
					StopBgm();
				}
			}
		}
	}
	#endregion
	
	#region Resource Load
	/// <summary>
	/// Allocates a new table and loads each clip from Resources/Sound into its FxSoundType slot; a
	/// missing resource leaves that slot null, which makes PlaySound call this again.
	/// </summary>
	void ResourcesLoadFxSound()
	{
		if (fx != null) {
			fx = null;
		}
		
		fx = new AudioClip[MAX_EQ];
		fx[FxSoundType.introSound.GetHashCode()] = Resources.Load("Sound/Intro_Sound") as AudioClip;
		fx[FxSoundType.farmselec.GetHashCode()] = Resources.Load("Sound/Farm_fx_Farmselec") as AudioClip;
		fx[FxSoundType.buildcancel.GetHashCode()] = Resources.Load("Sound/Farm_fx_Buildcancel") as AudioClip;
		fx[FxSoundType.buildfinish.GetHashCode()] = Resources.Load("Sound/Farm_fx_Buildfinish") as AudioClip;
		fx[FxSoundType.buildselec.GetHashCode()] = Resources.Load("Sound/Farm_fx_Buildselec") as AudioClip;
		fx[FxSoundType.cropget.GetHashCode()] = Resources.Load("Sound/Farm_fx_Cropget") as AudioClip;
		fx[FxSoundType.cropmake.GetHashCode()] = Resources.Load("Sound/Farm_fx_Cropmake") as AudioClip;
		fx[FxSoundType.farmcancel.GetHashCode()] = Resources.Load("Sound/Farm_fx_Farmcancel") as AudioClip;
		fx[FxSoundType.gemuse.GetHashCode()] = Resources.Load("Sound/Farm_fx_gemuse") as AudioClip;
		fx[FxSoundType.IPget.GetHashCode()] = Resources.Load("Sound/Farm_fx_IPget") as AudioClip;
		fx[FxSoundType.IPmake.GetHashCode()] = Resources.Load("Sound/Farm_fx_IPmake") as AudioClip;
		fx[FxSoundType.moveend.GetHashCode()] = Resources.Load("Sound/Farm_fx_MoveEnd") as AudioClip;
		fx[FxSoundType.MTselec.GetHashCode()] = Resources.Load("Sound/Farm_fx_MTSelec") as AudioClip;
		fx[FxSoundType.openbox.GetHashCode()] = Resources.Load("Sound/Farm_fx_Openbox") as AudioClip;
		fx[FxSoundType.ship.GetHashCode()] = Resources.Load("Sound/Farm_fx_ship") as AudioClip;
		fx[FxSoundType.warningbox.GetHashCode()] = Resources.Load("Sound/Farm_fx_Warningbox") as AudioClip;
		fx[FxSoundType.water.GetHashCode()] = Resources.Load("Sound/Farm_fx_Water") as AudioClip;
		fx[FxSoundType.WMgetin.GetHashCode()] = Resources.Load("Sound/Farm_fx_WMgetin") as AudioClip;
		fx[FxSoundType.fxButton.GetHashCode()] = Resources.Load("Sound/fx_Button") as AudioClip;
		fx[FxSoundType.coin.GetHashCode()] = Resources.Load("Sound/fx_coin") as AudioClip;
		fx[FxSoundType.expGetIn.GetHashCode()] = Resources.Load("Sound/fx_Expgetin") as AudioClip;
		fx[FxSoundType.levelUp.GetHashCode()] = Resources.Load("Sound/fx_Levelup") as AudioClip;
		fx[FxSoundType.TimeLimit.GetHashCode()] = Resources.Load("Sound/Farm_fx_TimeLimit") as AudioClip;
		fx[FxSoundType.menubar.GetHashCode()] = Resources.Load("Sound/Farm_fx_Menubar") as AudioClip;
		fx[FxSoundType.GarsalioBoxOpen.GetHashCode()] = Resources.Load("Sound/Farm_fx_GarsalioBoxopen") as AudioClip;
		fx[FxSoundType.GarsalioCall.GetHashCode()] = Resources.Load("Sound/Farm_fx_GarsalioCall") as AudioClip;
		fx[FxSoundType.finish.GetHashCode()] = Resources.Load("Sound/Farm_fx_Finish") as AudioClip;
		fx[FxSoundType.makefarm.GetHashCode()] = Resources.Load("Sound/Farm_fx_Makefarm") as AudioClip;
		fx[FxSoundType.FriendBell.GetHashCode()] = Resources.Load("Sound/Farm_fx_FriendBell") as AudioClip;
		fx[FxSoundType.Bufffarm.GetHashCode()] = Resources.Load("Sound/Farm_fx_Buff") as AudioClip;
		fx[FxSoundType.Gift.GetHashCode()] = Resources.Load("Sound/Farm_fx_GarsalioGift") as AudioClip;
		fx[FxSoundType.Disaster.GetHashCode()] = Resources.Load("Sound/Farm_fx_GarsalioDisaster") as AudioClip;
		fx[FxSoundType.GarsalioCallButton.GetHashCode()] = Resources.Load("Sound/Farm_fx_GarsalioCallButton") as AudioClip;
		fx[FxSoundType.WMselec.GetHashCode()] = Resources.Load("Sound/Farm_fx_WMSelec") as AudioClip;
		fx[FxSoundType.MonsterDie.GetHashCode()] = Resources.Load("Sound/Farm_fx_MonsterDie") as AudioClip;
		fx[FxSoundType.MonsterShow.GetHashCode()] = Resources.Load("Sound/Farm_fx_MonsterShow1") as AudioClip;
		fx[FxSoundType.addMap.GetHashCode()] = Resources.Load("Sound/Add_Map") as AudioClip;
		fx[FxSoundType.cockCrows.GetHashCode()] = Resources.Load("Sound/Farm_fx_cock_crows") as AudioClip;
		fx[FxSoundType.cockFeed.GetHashCode()] = Resources.Load("Sound/Farm_fx_Feed") as AudioClip;
	}
	#endregion
	
	#region BGM Play Control Func
	/// <summary>
	/// Picks the clip from the scene and season, then restarts MainAudio as looping, full-volume 2D
	/// sound; outside the three play scenes it only stops playback.
	/// </summary>
	public void PlayBgm() {
		if(Application.loadedLevelName=="run" || Application.loadedLevelName=="SceneCityMain" || Application.loadedLevelName== "friendFarm"){
			if (MainAudio == null) {
				MainAudio = gameObject.GetComponent<AudioSource>(); 
			}
			MainAudio.Stop();
			
			if (Application.loadedLevelName == "run") {
				// Seasons 1, 2 and 3 select the spring, summer and autumn clips; any other value,
				// 0 included, selects winter.
				if (DataManager.Instance.currSeason == 1) {
					BgmFarm = Resources.Load("Sound/Farm_main_spring") as AudioClip;
				} else if (DataManager.Instance.currSeason == 2) {
					BgmFarm = Resources.Load("Sound/Farm_main_summer") as AudioClip;
				} else if (DataManager.Instance.currSeason == 3) {
					BgmFarm = Resources.Load("Sound/Farm_main_autumn") as AudioClip;
				}
				else {
					BgmFarm = Resources.Load("Sound/Farm_main_winter") as AudioClip;
				}
				print(BgmFarm);
				MainAudio.clip = BgmFarm;
			}
			// "run" fails both this test and the SceneCityMain test, so the clip chosen above
			// stands.
			if (Application.loadedLevelName == "friendFarm") {
				if (DataManager.Instance.currSeason == 1) {
					BgmFarm = Resources.Load("Sound/Farm_main_spring") as AudioClip;
				} else if (DataManager.Instance.currSeason == 2) {
					BgmFarm = Resources.Load("Sound/Farm_main_summer") as AudioClip;
				} else if (DataManager.Instance.currSeason == 3) {
					BgmFarm = Resources.Load("Sound/Farm_main_autumn") as AudioClip;
				}
				else {
					BgmFarm = Resources.Load("Sound/Farm_main_winter") as AudioClip;
				}
				print(BgmFarm);
				MainAudio.clip = BgmFarm;
			}
			else if (Application.loadedLevelName == "SceneCityMain") {
				// The city clip is loaded once and reused, while farm clips are reloaded on each
				// call, so a season change takes effect the next time music starts.
				if (BgmCity == null) {
					BgmCity = Resources.Load("Sound/City_main") as AudioClip;
				}
				
				MainAudio.clip = BgmCity;
			}
			
			MainAudio.volume = 1f;
			MainAudio.mute = false;
			MainAudio.loop = true;
			MainAudio.spatialBlend = 0;
			MainAudio.Play();			
		}
		else
		{
			MainAudio.Stop();
		}
	}
	
	/// <summary>
	/// Plays any clip under Resources/Sound by name, with no scene check, and keeps it in BgmFarm.
	/// Outside the three play scenes Update stops it on the next frame.
	/// </summary>
	public void PlayBgm(string BgmName)
	{
		MainAudio.Stop();
		
		BgmFarm = Resources.Load("Sound/"+BgmName) as AudioClip;	
		MainAudio.clip = BgmFarm;
		MainAudio.volume = 1f;
		MainAudio.mute = false;
		MainAudio.loop = true;
		MainAudio.spatialBlend = 0;
		MainAudio.Play();
	}
	
	public void StopBgm() {
		MainAudio.Stop();
	}
	#endregion
	
	#region FX Play Control Func
	public void PlaySound(FxSoundType _type) {
		print("PlaySound : " + _type);
		if(Application.loadedLevelName=="run" || Application.loadedLevelName=="SceneCityMain" || Application.loadedLevelName== "friendFarm"){
			if (DataManager.Instance._option.isFxSound && _type!=FxSoundType.empty) {
				// Reloads the whole table if it is missing, the wrong length, or lacks this clip.
				if (fx == null || fx.Length != MAX_EQ || fx[ _type.GetHashCode() ] == null) {
					ResourcesLoadFxSound();
				}
				
				// Each effect gets its own GameObject with an AudioSource and a CtrlFxSound, so
				// effects can overlap; the object is named after the effect type and parented
				// under FxParent.
				GameObject obj = new GameObject();
				AudioSource aud = obj.AddComponent<AudioSource>();
				CtrlFxSound ctrlSnd = obj.AddComponent<CtrlFxSound>();
				ctrlSnd.Aud = aud;
				
				if (ctrlSnd.Aud == null) {
					ctrlSnd.Aud = obj.GetComponent<AudioSource>();
				}
				
				if (ctrlSnd.Aud != null) {
					obj.name = _type.ToString();
					ctrlSnd.Aud.clip = fx[_type.GetHashCode()];
					ctrlSnd.Aud.mute = false;
					ctrlSnd.Aud.loop = false;
					ctrlSnd.Aud.volume = 1f;
					ctrlSnd.Aud.spatialBlend = 0;
					ctrlSnd.Aud.Play ();
					
					obj.transform.SetParent(FxParent);
				}
				else {
					Destroy(obj);
				}
			}
		}
	}
	#endregion
}
