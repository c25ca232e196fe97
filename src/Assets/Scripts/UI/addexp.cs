/*
 * Shows "exp +" followed by the comma-formatted amount. It then uses iTween to raise the object
 * 0.6 units over 1.5 s with an ease-out-back curve, applying each frame through UpperUpdate. When
 * the tween completes, the object destroys itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ui_addexp : MonoBehaviour
{
	public Text szExp;

	public void Init(string exp)
	{
		szExp.text = "exp +";
		szExp.text += SceneManager.Instance().GetCommaString(exp);

		Vector3 pos = gameObject.transform.position;
		Vector3 toPos = new Vector3(pos.x, pos.y + 0.6f, pos.z);
		Hashtable ht = new Hashtable();
		ht.Add("from", pos);
		ht.Add("to", toPos);
		ht.Add("easetype", iTween.EaseType.easeOutBack);
		ht.Add("time", 1.5f);
		ht.Add("onupdate", "UpperUpdate");
		ht.Add("oncomplete", "DestroyOBJ");

		iTween.ValueTo(this.gameObject, ht);
	}

	public void UpperUpdate(Vector3 val)
	{
		gameObject.transform.position = val;
	}

	public void DestroyOBJ()
	{
		Destroy(gameObject);
	}
}
