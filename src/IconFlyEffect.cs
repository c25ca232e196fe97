/*
 * Animates an icon sprite: InitData sets its image and the object to notify, then Move raises it
 * one unit while scaling it to 1.2 over half a second. After a 0.2-second pause it flies to (0,
 * 4.2, 0), sends EndFlyEffect to the target and destroys itself. iTween and Invoke call each stage
 * by method name, so renaming those methods breaks the chain.
 */
using UnityEngine;
using System.Collections;

public class IconFlyEffect : MonoBehaviour {

	public SpriteRenderer _renderer;
	public GameObject EffectTrail;

	private GameObject objTarget;

	Vector3 destPos = Vector3.zero;

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}

	public void InitData( string id, GameObject target )
	{
		_renderer.sprite = DataManager.Instance.GetImageSprite( id );

		objTarget = target;

		EffectTrail.SetActive( false );
	}

	public void Move()
	{
		EffectTrail.SetActive( true );

		Vector3 destPos = gameObject.transform.position;

		// The icon rises one unit from where it is, so an icon at (2, 0, 0) ends at (2, 1, 0).
		Vector3 PosDest = new Vector3( destPos.x, destPos.y + 1.0f, destPos.z );

		Hashtable hash = new Hashtable();
		hash.Add("from", destPos );
		hash.Add("to", PosDest );
		hash.Add("easetype", iTween.EaseType.linear );
		hash.Add("time", 0.5f );
		hash.Add("onupdate", "MovedUpdate" );		
		hash.Add("oncomplete", "MovedInventory" );
		iTween.ValueTo( this.gameObject, hash );

		hash = new Hashtable();
		hash.Add("from", new Vector3( 1.0f, 1.0f, 1.0f ) );
		hash.Add("to", new Vector3( 1.2f, 1.2f, 1.2f ) );
		hash.Add("easetype", iTween.EaseType.linear );
		hash.Add("time", 0.5f );
		hash.Add("onupdate", "ScaleUpdate" );		
		// This scale tween runs alongside the move and has no oncomplete, so only the move
		// triggers the next stage.
		iTween.ValueTo( this.gameObject, hash );
	}

	public void MovedUpdate( Vector3 val )
	{
		gameObject.transform.position = val;
	}

	public void ScaleUpdate( Vector3 val )
	{
		gameObject.transform.localScale = val;
	}

	public void MovedInventory()
	{
		Invoke( "SleepToSec", 0.2f );
	}

	public void SleepToSec()
	{
		Hashtable hash = new Hashtable();
		hash.Add("from", gameObject.transform.position );
		// The destination is a fixed world position, whatever the start.
		hash.Add("to", new Vector3( 0.0f, 4.2f, 0.0f ) );
		hash.Add("easetype", iTween.EaseType.linear );
		hash.Add("time", 0.5f );
		hash.Add("onupdate", "MovedUpdate" );
		hash.Add("oncomplete", "DestroyIconObj" );
		iTween.ValueTo( gameObject, hash );
	}

	public void DestroyIconObj()
	{
		// The check skips notification when no target was given, but the icon is still destroyed.
		if( objTarget != null )
			objTarget.SendMessage( "EndFlyEffect" );

		Destroy( gameObject );
	}
}
