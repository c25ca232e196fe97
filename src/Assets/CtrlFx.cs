/*
 * Plays one-shot sound effects through a singleton that is found in the scene or created on first
 * use. Clips are loaded from Resources into a 39-slot array indexed by the integer value of
 * FxSoundType. The array is reloaded in full whenever it is missing, the wrong size, or the
 * requested slot is empty. Each play spawns a child GameObject with its own AudioSource and a
 * CtrlFxSound that destroys it once playback ends, so effects can overlap.
 */
using UnityEngine;

public class CtrlFx : MonoBehaviour
{
	/// <summary>
	/// Must match the number of slots filled in ResourcesLoadFxSound, since PlaySound reloads
	/// whenever the array length differs.
	/// </summary>
	private const int			MAX_EQ = 39;
	private AudioClip[]			fx;

	private static CtrlFx		s_data = null;
	public static CtrlFx		Instance
	{
		get
		{
			// Reuses an instance already in the scene; a new GameObject with this component is
			// created only if none exists.
			if( s_data == null )
			{
				s_data = GameObject.FindObjectOfType( typeof( CtrlFx ) ) as CtrlFx;
			}
			if( s_data == null )
			{
				GameObject go = new GameObject( "CtrlFx" );
				s_data = go.AddComponent( typeof( CtrlFx ) ) as CtrlFx;
			}
			return s_data;
		}
	}

	private void ResourcesLoadFxSound()
	{
		if( fx != null )
		{
			fx = null;
		}

		// Slot order must follow the FxSoundType values, since PlaySound indexes by them; a clip
		// missing from Resources leaves its slot null.
		fx = new AudioClip[ MAX_EQ ];

		fx[ 0 ] = Resources.Load( "Sound/Intro_Sound" ) as AudioClip;
		fx[ 1 ] = Resources.Load( "Sound/Farm_fx_Farmselec" ) as AudioClip;
		fx[ 2 ] = Resources.Load( "Sound/Farm_fx_Buildcancel" ) as AudioClip;
		fx[ 3 ] = Resources.Load( "Sound/Farm_fx_Buildfinish" ) as AudioClip;
		fx[ 4 ] = Resources.Load( "Sound/Farm_fx_Buildselec" ) as AudioClip;
		fx[ 5 ] = Resources.Load( "Sound/Farm_fx_Cropget" ) as AudioClip;
		fx[ 6 ] = Resources.Load( "Sound/Farm_fx_Cropmake" ) as AudioClip;
		fx[ 7 ] = Resources.Load( "Sound/Farm_fx_Farmcancel" ) as AudioClip;
		fx[ 8 ] = Resources.Load( "Sound/Farm_fx_gemuse" ) as AudioClip;
		fx[ 9 ] = Resources.Load( "Sound/Farm_fx_IPget" ) as AudioClip;
		fx[ 10 ] = Resources.Load( "Sound/Farm_fx_IPmake" ) as AudioClip;
		fx[ 11 ] = Resources.Load( "Sound/Farm_fx_MoveEnd" ) as AudioClip;
		fx[ 12 ] = Resources.Load( "Sound/Farm_fx_MTSelec" ) as AudioClip;
		fx[ 13 ] = Resources.Load( "Sound/Farm_fx_Openbox" ) as AudioClip;
		fx[ 14 ] = Resources.Load( "Sound/Farm_fx_ship" ) as AudioClip;
		fx[ 15 ] = Resources.Load( "Sound/Farm_fx_Warningbox" ) as AudioClip;
		fx[ 16 ] = Resources.Load( "Sound/Farm_fx_Water" ) as AudioClip;
		fx[ 17 ] = Resources.Load( "Sound/Farm_fx_WMgetin" ) as AudioClip;
		fx[ 18 ] = Resources.Load( "Sound/fx_Button" ) as AudioClip;
		fx[ 19 ] = Resources.Load( "Sound/fx_coin" ) as AudioClip;
		fx[ 20 ] = Resources.Load( "Sound/fx_Expgetin" ) as AudioClip;
		fx[ 21 ] = Resources.Load( "Sound/fx_Levelup" ) as AudioClip;
		fx[ 22 ] = Resources.Load( "Sound/Farm_fx_TimeLimit" ) as AudioClip;
		fx[ 23 ] = Resources.Load( "Sound/Farm_fx_Menubar" ) as AudioClip;
		fx[ 24 ] = Resources.Load( "Sound/Farm_fx_GarsalioBoxopen" ) as AudioClip;
		fx[ 25 ] = Resources.Load( "Sound/Farm_fx_GarsalioCall" ) as AudioClip;
		fx[ 26 ] = Resources.Load( "Sound/Farm_fx_Finish" ) as AudioClip;
		fx[ 27 ] = Resources.Load( "Sound/Farm_fx_Makefarm" ) as AudioClip;
		fx[ 28 ] = Resources.Load( "Sound/Farm_fx_FriendBell" ) as AudioClip;
		fx[ 29 ] = Resources.Load( "Sound/Farm_fx_Buff" ) as AudioClip;
		fx[ 30 ] = Resources.Load( "Sound/Farm_fx_GarsalioGift" ) as AudioClip;
		fx[ 31 ] = Resources.Load( "Sound/Farm_fx_GarsalioDisaster" ) as AudioClip;
		fx[ 32 ] = Resources.Load( "Sound/Farm_fx_GarsalioCallButton" ) as AudioClip;
		fx[ 33 ] = Resources.Load( "Sound/Farm_fx_WMSelec" ) as AudioClip;
		fx[ 34 ] = Resources.Load( "Sound/Farm_fx_MonsterDie" ) as AudioClip;
		fx[ 35 ] = Resources.Load( "Sound/Farm_fx_MonsterShow1" ) as AudioClip;
		fx[ 36 ] = Resources.Load( "Sound/Add_Map" ) as AudioClip;
		fx[ 37 ] = Resources.Load( "Sound/Farm_fx_cock_crows" ) as AudioClip;
		fx[ 38 ] = Resources.Load( "Sound/Farm_fx_Feed" ) as AudioClip;
	}

	public void PlaySound( FxSoundType _type )
	{
		if( _type == FxSoundType.empty )
			return;

		// An enum's GetHashCode returns its underlying integer, so a type with value 5 reads
		// fx[5]; a null slot triggers a full reload on every play of that type.
		if( fx == null || fx.Length != MAX_EQ || fx[ _type.GetHashCode() ] == null )
		{
			ResourcesLoadFxSound();
		}

		GameObject go = new GameObject();
		AudioSource aud = go.AddComponent<AudioSource>();
		CtrlFxSound ctrl = go.AddComponent<CtrlFxSound>();
		ctrl.Aud = aud;
		if( ctrl.Aud == null )
		{
			ctrl.Aud = go.GetComponent<AudioSource>();
		}

		if( ctrl.Aud != null )
		{
			go.name = _type.ToString();
			ctrl.Aud.clip = fx[ _type.GetHashCode() ];
			ctrl.Aud.mute = false;
			ctrl.Aud.loop = false;
			ctrl.Aud.volume = 1f;
			// A spatialBlend of 0 makes the sound fully 2D, so camera position does not change its
			// volume.
			ctrl.Aud.spatialBlend = 0f;
			ctrl.Aud.Play();
			// Parenting keeps the temporary players grouped under the singleton object.
			go.transform.SetParent( gameObject.transform );
		}
		else
		{
			Destroy( go );
			string _debugToLanguage = ServerInfo.GetLanguageNow();
		}
	}
}
