/*
 * Plays frame-by-frame sprite animations on a UI Image for a character that can run front, run
 * back, survive or die. Play shows the first frame of a sequence and schedules OnFrameChange with
 * Invoke after that frame's timeTick. OnFrameChange advances frameIndex and sets isFrameChange,
 * and the next Update shows the new frame and schedules the next tick, so control alternates
 * between the two. ObjPostionToAni picks the run sequence and mirrors the object from movement.
 * The SetValue methods rewrite frame timings at run time.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;

[System.Serializable]
public class ui_AniInfo
{
	/// <summary>
	/// Seconds this frame stays on screen before OnFrameChange moves on.
	/// </summary>
	public float timeTick;
	public Sprite sprite;
}

[System.Serializable]
public class ui_AniKeyInfo
{
	
	public string key;
	public ui_AniInfo[] frame;
}

public class ui_sprite_ani : MonoBehaviour {
	
	public Image image;
	
	[HideInInspector]
	public ui_AniType		frameKey = ui_AniType.Temp;
	/// <summary>
	/// Index into the current sequence. It can briefly equal the sequence length after
	/// OnFrameChange, and Update wraps it to 0 or, for Die, destroys the object.
	/// </summary>
	int					frameIndex = 0;
	/// <summary>
	/// Set by OnFrameChange and cleared by Update once the new frame is drawn and the next tick is
	/// scheduled, so each tick shows exactly one frame.
	/// </summary>
	bool				isFrameChange = false;
	
	public ui_AniInfo[] 	ani_die;
	public ui_AniInfo[] 	ani_run_front;
	public ui_AniInfo[] 	ani_run_back;
	public ui_AniInfo[] 	ani_survival;
	
	public Button			BtnHit;
	/// <summary>
	/// Found on the parent in Start and may be null, in which case BtnSetPlayToDie always kills.
	/// </summary>
	private EventWonkimanRoad _roadType;
	
	void Awake()
	{
		if( image == null )
		{
			image = gameObject.GetComponent<Image>();
		}
	}
	
	// Use this for initialization
	void Start () {
		
		Play( ui_AniType.Run_Front );
		BtnHit.interactable = true;
		
		_roadType = gameObject.transform.parent.gameObject.GetComponent<EventWonkimanRoad>();
	}
	
	// Update is called once per frame
	void Update () {

		if( Input.GetKeyUp( KeyCode.Delete ) )
		{
			// Toggles between identity and a 180° turn about Y, which mirrors the sprite
			// horizontally.
			if( gameObject.transform.rotation.y == 0 )
				gameObject.transform.rotation = new Quaternion( 0, 1, 0, 0 );
			else
				gameObject.transform.rotation = new Quaternion( 0, 0, 0, 1 );
		}		
		
		
		if( frameKey != ui_AniType.Temp )
		{
			if( isFrameChange == true )
			{
				if( frameKey == ui_AniType.Die )
				{
					// Die does not loop: after its last frame the index reaches Length and the
					// object is destroyed.
					if( frameIndex >= ani_die.Length )
					{ 
						Destroy( gameObject );
					}
					else
					{ 
						image.sprite = ani_die[ frameIndex ].sprite;
						Invoke( "OnFrameChange", ani_die[ frameIndex ].timeTick );
					}
				}
				// Looping sequences wrap. With 3 frames, index 2 is shown, the tick raises it to
				// 3, and this resets it to 0.
				if( frameKey == ui_AniType.Run_Front )
				{
					if( frameIndex >= ani_run_front.Length )
						frameIndex = 0;
					
					image.sprite = ani_run_front[ frameIndex ].sprite;
					Invoke( "OnFrameChange", ani_run_front[ frameIndex ].timeTick );
				}
				if( frameKey == ui_AniType.Run_Back )
				{
					if( frameIndex >= ani_run_back.Length )
						frameIndex = 0;
					
					image.sprite = ani_run_back[ frameIndex ].sprite;
					Invoke( "OnFrameChange", ani_run_back[ frameIndex ].timeTick );
				}
				if( frameKey == ui_AniType.Survival )
				{
					if( frameIndex >= ani_survival.Length )
						frameIndex = 0;
					
					image.sprite = ani_survival[ frameIndex ].sprite;
					Invoke( "OnFrameChange", ani_survival[ frameIndex ].timeTick );
				}
				
				isFrameChange = false;
			}
		}
	}
	
	public void ObjPostionToAni( Vector3 _before, Vector3 _now )
	{
		// Vertical movement chooses the sequence: moving up in y plays Run_Back and moving down
		// plays Run_Front.
		if( _before.y < _now.y && frameKey == ui_AniType.Run_Front )
		{
			Play( ui_AniType.Run_Back );
		}
			
		if( _before.y > _now.y && frameKey == ui_AniType.Run_Back )
		{
			Play( ui_AniType.Run_Front );
		}
		
		// Moving left faces Run_Front mirrored and Run_Back unmirrored, and moving right does the
		// reverse. Each branch only acts when the rotation is in the other state.
		if( _before.x > _now.x )
		{
			if( frameKey == ui_AniType.Run_Front && gameObject.transform.rotation == new Quaternion( 0, 0, 0, 1 ) )
				gameObject.transform.rotation = new Quaternion( 0, 1, 0, 0 );
			
			if( frameKey == ui_AniType.Run_Back && gameObject.transform.rotation == new Quaternion( 0, 1, 0, 0 ) )
				gameObject.transform.rotation = new Quaternion( 0, 0, 0, 1 );
		}
		
		if( _before.x < _now.x )
		{
			if( frameKey == ui_AniType.Run_Front && gameObject.transform.rotation == new Quaternion( 0, 1, 0, 0 ) )
				gameObject.transform.rotation = new Quaternion( 0, 0, 0, 1 );
			
			if( frameKey == ui_AniType.Run_Back && gameObject.transform.rotation == new Quaternion( 0, 0, 0, 1 ) )
				gameObject.transform.rotation = new Quaternion( 0, 1, 0, 0 );
		}
	}
	
	
	public void OnFrameChange()
	{
		// Stop does not cancel a pending Invoke, so a tick that arrives after Stop lands in the
		// else branch and only resets.
		if( frameKey != ui_AniType.Temp )
		{
			
			if( frameKey == ui_AniType.Die )
			{
				// The index may reach Length here because Update, not this method, handles the end
				// of a sequence.
				if( frameIndex < ani_die.Length )
					frameIndex++;
				else if( frameIndex >= ani_die.Length )
					frameIndex = 0;
			}
			
			if( frameKey == ui_AniType.Run_Front )
			{
				if( frameIndex < ani_run_front.Length )
					frameIndex++;
				else if( frameIndex >= ani_run_front.Length )
					frameIndex = 0;
			}
			
			if( frameKey == ui_AniType.Run_Back )
			{
				if( frameIndex < ani_run_back.Length )
					frameIndex++;
				else if( frameIndex >= ani_run_back.Length )
					frameIndex = 0;
			}
			
			if( frameKey == ui_AniType.Survival )
			{
				if( frameIndex < ani_survival.Length )
					frameIndex++;
				else if( frameIndex >= ani_survival.Length )
					frameIndex = 0;
			}
			isFrameChange = true;
		}
		else
		{
			frameIndex = 0;
			isFrameChange = false;
		}
	}
	
	public void Play( ui_AniType _AniKey )
	{
		// Calling Play with the sequence already playing does nothing, so the animation is not
		// restarted.
		if( frameKey != _AniKey )
		{
			// Cancels the old sequence's pending tick so it cannot advance the new one.
			CancelInvoke( "OnFrameChange" );
			frameKey = _AniKey;
			frameIndex = 0;
			
			if( frameKey == ui_AniType.Die )
			{ 
				if( frameIndex >= ani_die.Length )
					frameIndex = 0;
				image.sprite = ani_die[ frameIndex ].sprite;
				
				Invoke( "OnFrameChange", ani_die[ frameIndex ].timeTick );
			}
			
			if( frameKey == ui_AniType.Run_Front )
			{ 
				if( frameIndex >= ani_run_front.Length )
					frameIndex = 0;
				image.sprite = ani_run_front[ frameIndex ].sprite;
				
				Invoke( "OnFrameChange", ani_run_front[ frameIndex ].timeTick );
			}
			
			if( frameKey == ui_AniType.Run_Back )
			{ 
				if( frameIndex >= ani_run_back.Length )
					frameIndex = 0;
				image.sprite = ani_run_back[ frameIndex ].sprite;
				
				Invoke( "OnFrameChange", ani_run_back[ frameIndex ].timeTick );
			}
			
			if( frameKey == ui_AniType.Survival )
			{ 
				if( frameIndex >= ani_survival.Length )
					frameIndex = 0;
				image.sprite = ani_survival[ frameIndex ].sprite;
				
				Invoke( "OnFrameChange", ani_survival[ frameIndex ].timeTick );
			}
			
			isFrameChange = false;
		}
	}
	
	public void Stop()
	{
		frameKey = ui_AniType.Temp;
		frameIndex = 0;
		isFrameChange = false;
	}
	
	
	/// <summary>
	/// Logs every sequence's timings as comma-separated float literals, one line per sequence,
	/// ready to paste back as values.
	/// </summary>
	public void PrintDataLog()
	{
		string buf = "ani_die : ";
		
		for( int i = 0; i < ani_die.Length; ++i )
		{
			buf += ani_die[ i ].timeTick.ToString();
			buf += "f, ";
		}
		buf += "\n";
		
		buf += "ani_run_front : ";
		for( int i = 0; i < ani_run_front.Length; ++i )
		{
			buf += ani_run_front[ i ].timeTick.ToString();
			buf += "f, ";
		}
		buf += "\n";
		
		buf += "ani_run_back : ";
		for( int i = 0; i < ani_run_back.Length; ++i )
		{
			buf += ani_run_back[ i ].timeTick.ToString();
			buf += "f, ";
		}
		buf += "\n";
		
		buf += "ani_survival : "; 
		for( int i = 0; i < ani_survival.Length; ++i )
		{
			buf += ani_survival[ i ].timeTick.ToString();
			buf += "f, ";
		}
			
		print( buf );
	}
	
	#region SetValue
	/// <summary>
	/// Gives every frame of the sequence the same duration, for example 0.1 for ten frames per
	/// second.
	/// </summary>
	public void SetSameRate_AniDie( float _val )
	{
		for( int i = 0; i < ani_die.Length; ++i )
		{
			ani_die[ i ].timeTick = _val;
		}
	}
	public void SetSameRate_AniRunFront( float _val )
	{
		for( int i = 0; i < ani_run_front.Length; ++i )
		{
			ani_run_front[ i ].timeTick = _val;
		}
	}
	public void SetSameRate_AniRunBack( float _val )
	{
		for( int i = 0; i < ani_run_back.Length; ++i )
		{
			ani_run_back[ i ].timeTick = _val;
		}
	}
	public void SetSameRate_AniSurvival( float _val )
	{
		for( int i = 0; i < ani_survival.Length; ++i )
		{
			ani_survival[ i ].timeTick = _val;
		}
	}
	
	
	/// <summary>
	/// Takes one duration per frame, such as "0.1,0.1,0.2" for three frames. If the count of parts
	/// differs from the frame count, nothing changes. float.Parse throws on text that is not a
	/// number.
	/// </summary>
	public void SetSplite_AniDie( string _val )
	{	
		string[] spl = _val.Split(',');
		
		if( spl.Length == ani_die.Length )
		{
			for( int i = 0; i < ani_die.Length; ++i )
			{
				ani_die[ i ].timeTick = float.Parse( spl[ i ] );
			}
		}
	}
	
	public void SetSplite_AniRunFront( string _val )
	{	
		string[] spl = _val.Split(',');
		
		if( spl.Length == ani_run_front.Length )
		{
			for( int i = 0; i < ani_run_front.Length; ++i )
			{
				ani_run_front[ i ].timeTick = float.Parse( spl[ i ] );
			}
		}
	}
	
	public void SetSplite_AniRunBack( string _val )
	{	
		string[] spl = _val.Split(',');
		
		if( spl.Length == ani_run_back.Length )
		{
			for( int i = 0; i < ani_run_back.Length; ++i )
			{
				ani_run_back[ i ].timeTick = float.Parse( spl[ i ] );
			}
		}
	}
	
	public void SetSplite_AniSurvival( string _val )
	{	
		string[] spl = _val.Split(',');
		
		if( spl.Length == ani_survival.Length )
		{
			for( int i = 0; i < ani_survival.Length; ++i )
			{
				ani_survival[ i ].timeTick = float.Parse( spl[ i ] );
			}
		}
	}
	#endregion
	
	public void BtnSetPlayToDie()
	{
		// With a road, the hit only kills when SetHitAndLive returns false, and only then is the
		// button disabled. Without a road, every hit kills.
		if(_roadType != null)
		{
			if(!_roadType.SetHitAndLive())
			{
				Play( ui_AniType.Die );
				BtnHit.interactable = false;
			}
		}
		else
		{
			Play( ui_AniType.Die );
		}

		// The damage effect is spawned on every hit, whether or not the character dies, as a child
		// at this object's local origin.
		GameObject go = Instantiate(Resources.Load("Effect/MobDamege") as GameObject) as GameObject;
		go.transform.SetParent(gameObject.transform);
		go.transform.localPosition = Vector3.zero;
		ui_garsalio_mob_effect damageEffect = go.GetComponent<ui_garsalio_mob_effect>();
		damageEffect.Play();
	}
	
}
