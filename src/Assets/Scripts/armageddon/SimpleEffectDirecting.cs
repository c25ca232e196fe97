/*
 * On each enable, starts a looping Z rotation on the object and a ping-pong scale toward (2, 2,
 * 1), then deactivates the object after its scale tween has completed twice. Clearing the stored
 * Hashtables in OnEnable lets their keys be added again, so each activation starts fresh tweens.
 */
using UnityEngine;
using System.Collections;

public class SimpleEffectDirecting : MonoBehaviour
{

    Hashtable rot_hash = new Hashtable();
    Hashtable scale_hash = new Hashtable();
    int scaleVal;

    void Awake()
    {
    }

    void OnEnable()
    {
        rot_hash.Clear();
        scale_hash.Clear();

        RotationEffect(0.5f);
        ScaleEffect(new Vector3(2.0f, 2.0f, 1.0f));
    }

    public void RotationEffect(float zVal)
    {
        if(!rot_hash.ContainsKey("z"))
        {
            rot_hash.Add("z", zVal);
            rot_hash.Add("easetype", iTween.EaseType.linear);
            rot_hash.Add("loopType", iTween.LoopType.loop);
        }

        // iTween reads RotateBy amounts as fractions of a full turn, so 0.5 is 180 degrees per
        // cycle.
        iTween.RotateBy(gameObject, rot_hash);
    }

    public void ScaleEffect(Vector3 vScale)
    {
        if(!scale_hash.ContainsKey("scale"))
        {
            scale_hash.Add("scale", vScale);
            scale_hash.Add("time", 0.75f);
            scale_hash.Add("loopType", iTween.LoopType.pingPong);
            scale_hash.Add("oncomplete", "CompleteScale");
            scale_hash.Add("delay", 0.1f);
            iTween.ScaleTo(gameObject, scale_hash);
        }
    }

    public void CompleteScale()
    {
        Debug.LogError("CompleteScale()");

        // scaleVal is never reset, but it is even whenever the object deactivates, so each
        // activation lasts two completions.
        if(++scaleVal % 2 == 0)
        {
            this.gameObject.SetActive(false);
        }
    }

    public void MoveEffect(Vector3 vPos)
    {
        Hashtable hash = new Hashtable();
        if(!hash.ContainsKey("position"))
        {
            hash.Add("position", vPos);
            hash.Add("easetype", iTween.EaseType.linear);
            hash.Add("time", 0.5f);
        }

        iTween.MoveTo(gameObject, hash);
    }
}
