/*
 * Moves a coin icon to a destination while fading it, then destroys it. Init starts two one-second
 * iTween value tweens at once. One is a bouncing world-position tween whose end calls DestroyObj.
 * The other is a linear white-to-transparent colour tween applied to icon.
 */
using UnityEngine;
using System.Collections;
// 코인 획득시 보드판 위 보유 수치에서 해당되는 획득량 이펙트
public class EventGetCoinMoved : MonoBehaviour {

	public UnityEngine.UI.Image icon;

	public void Init(Vector3 vDest)
	{
		// Resets the icon to opaque white before the fade starts from alpha 1.
		icon.color 			= Color.white;

		Hashtable _has 		= new Hashtable();
		_has.Add("from", 		gameObject.transform.position);
		_has.Add("to", 			vDest);
		_has.Add("easetype", 	iTween.EaseType.easeInOutBounce);
		_has.Add("time", 		1f);
		_has.Add("onupdate", 	"UpdateMoved");
		_has.Add("oncomplete", 	"DestroyObj");
		
		iTween.ValueTo(gameObject, _has);

		_has 				= new Hashtable();
		_has.Add("from", 		new Color(1,1,1,1));
		_has.Add("to", 			new Color(1,1,1,0));
		_has.Add("easetype", 	iTween.EaseType.linear);
		_has.Add("time", 		1f);
		// There is no oncomplete here; destruction comes from the position tween, and both last 1
		// second, so the icon reaches alpha 0 about when it is destroyed.
		_has.Add("onupdate", 	"UpdateColor");

		iTween.ValueTo(gameObject, _has);
	}

	public void UpdateMoved(Vector3 _val)
	{
		gameObject.transform.position 	= _val;
	}

	public void UpdateColor(Color _val)
	{
		icon.color 						= _val;
	}

	public void DestroyObj()
	{
		Destroy(gameObject);
	}
}
