/*
 * Places one item of a stacked list according to its distance from the current selection, and
 * animates it when the selection moves. SetIndex stores the item's own index and snaps it to the
 * slot it would hold if item 0 were current. SetTransIndex later compares a new current index with
 * that stored index and starts iTween ValueTo tweens toward the matching slot. iTween applies the
 * tweened values through MovedToUpdate and ScaleToUpdate. SetIndex must be called first, since
 * nIndex otherwise stays 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class uiAct_ProsDataList : MonoBehaviour
{

    /// <summary>
    /// This item's own position in the list, fixed by SetIndex and compared against the selection
    /// in SetTransIndex.
    /// </summary>
    private int nIndex;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetIndex(int idx)
    {
        nIndex = idx;
        
        // Index 0 is centred at full size and opacity. Indices 1 and 2 sit further down-left,
        // smaller and fainter. Any other value, including a negative one, takes the hidden slot.
        if (nIndex == 0)
        {
            this.transform.localPosition = new Vector3(0f, 0f, 0f);
            this.transform.localScale = new Vector3(1f, 1f, 1f);
            // Requires an Image component on this same GameObject.
            this.gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        }
        else if (nIndex == 1)
        {
            this.transform.localPosition = new Vector3(-40f, -140f, 0f);
            this.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            this.gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.8f);
        }
        else if (nIndex == 2)
        {
            this.transform.localPosition = new Vector3(-100f, -230f, 0f);
            this.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            this.gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
        }
        else
        {
            this.transform.localPosition = new Vector3(-170f, -280f, 0f);
            this.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            this.gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        }
    }

    /// <summary>
    /// The sign of nowIdx - nIndex picks the direction. Items before the selection go up (positive
    /// y) and items after it go down. For example, with nIndex 5, nowIdx 6 calls MoveToUp, 4 calls
    /// MoveToDn and 2 calls MoveToDnLast. A distance beyond 3 starts no tween, so the item keeps
    /// its previous pose.
    /// </summary>
    public void SetTransIndex(int nowIdx)
    {
        if (nowIdx == nIndex)
        {
            MoveToCenter();
        }
        else if (nowIdx == (nIndex + 1))
        {
            MoveToUp();
        }
        else if (nowIdx == (nIndex + 2))
        {
            MoveToUpAnd();
        }
        else if (nowIdx == (nIndex + 3))
        {
            MoveToUpLast();
        }
        else if (nowIdx == (nIndex - 1))
        {
            MoveToDn();
        }
        else if (nowIdx == (nIndex - 2))
        {
            MoveToDnAnd();
        }
        else if (nowIdx == (nIndex - 3))
        {
            MoveToDnLast();
        }
    }

    /// <summary>
    /// iTween finds this by the "onupdate" string and calls it each tween step with the
    /// interpolated position. Renaming it breaks the tween without a compile error.
    /// </summary>
    public void MovedToUpdate(Vector3 val)
    {
        this.transform.localPosition = val;
    }

    /// <summary>
    /// Receives the interpolated scale from the second tween in the same way.
    /// </summary>
    public void ScaleToUpdate(Vector3 val)
    {
        this.transform.localScale = val;
    }

    /// <summary>
    /// Alpha is set at once rather than tweened. Position and scale run as two separate linear 0.2
    /// second ValueTo tweens on this object.
    /// </summary>
    private void MoveToCenter()
    {
        this.gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

        Hashtable moveToHash = new Hashtable();
        // Starting from the current transform lets a new move begin smoothly from wherever an
        // interrupted tween left the item.
        moveToHash.Add("from", this.transform.localPosition); 
        moveToHash.Add("to", new Vector3(0f, 0f, 0f));
        moveToHash.Add("easetype", iTween.EaseType.linear);
        moveToHash.Add("time", 0.2f);
        moveToHash.Add("onupdate", "MovedToUpdate");

        iTween.ValueTo(this.gameObject, moveToHash);

        moveToHash = new Hashtable();
        moveToHash.Add("from", this.transform.localScale);
        moveToHash.Add("to", new Vector3(1f, 1f, 1f));
        moveToHash.Add("easetype", iTween.EaseType.linear);
        moveToHash.Add("time", 0.2f);
        moveToHash.Add("onupdate", "ScaleToUpdate");

        iTween.ValueTo(this.gameObject, moveToHash);
    }
    /// <summary>
    /// One step before the selection: target (-40, 140), scale 0.8, alpha 0.8.
    /// </summary>
    private void MoveToUp()
    {
        this.gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.8f);

        Hashtable moveToHash = new Hashtable();
        moveToHash.Add("from", this.transform.localPosition);
        moveToHash.Add("to", new Vector3(-40f, 140f, 0f));
        moveToHash.Add("easetype", iTween.EaseType.linear);
        moveToHash.Add("time", 0.2f);
        moveToHash.Add("onupdate", "MovedToUpdate");

        iTween.ValueTo(this.gameObject, moveToHash);

        moveToHash = new Hashtable();
        moveToHash.Add("from", this.transform.localScale);
        moveToHash.Add("to", new Vector3(0.8f, 0.8f, 0.8f));
        moveToHash.Add("easetype", iTween.EaseType.linear);
        moveToHash.Add("time", 0.2f);
        moveToHash.Add("onupdate", "ScaleToUpdate");

        iTween.ValueTo(this.gameObject, moveToHash);
    }
    /// <summary>
    /// Two steps before the selection: target (-100, 230), scale 0.6, alpha 0.6.
    /// </summary>
    private void MoveToUpAnd()
    {
        this.gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.6f);

        Hashtable moveToHash = new Hashtable();
        moveToHash.Add("from", this.transform.localPosition);
        moveToHash.Add("to", new Vector3(-100f, 230f, 0f));
        moveToHash.Add("easetype", iTween.EaseType.linear);
        moveToHash.Add("time", 0.2f);
        moveToHash.Add("onupdate", "MovedToUpdate");

        iTween.ValueTo(this.gameObject, moveToHash);

        moveToHash = new Hashtable();
        moveToHash.Add("from", this.transform.localScale);
        moveToHash.Add("to", new Vector3(0.6f, 0.6f, 0.6f));
        moveToHash.Add("easetype", iTween.EaseType.linear);
        moveToHash.Add("time", 0.2f);
        moveToHash.Add("onupdate", "ScaleToUpdate");

        iTween.ValueTo(this.gameObject, moveToHash);
    }
    /// <summary>
    /// Three steps before the selection: fully transparent, target (-170, 200), scale 0.4.
    /// </summary>
    private void MoveToUpLast()
    {
        this.gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

        Hashtable moveToHash = new Hashtable();
        moveToHash.Add("from", this.transform.localPosition);
        moveToHash.Add("to", new Vector3(-170f, 200f, 0f));
        moveToHash.Add("easetype", iTween.EaseType.linear);
        moveToHash.Add("time", 0.2f);
        moveToHash.Add("onupdate", "MovedToUpdate");

        iTween.ValueTo(this.gameObject, moveToHash);

        moveToHash = new Hashtable();
        moveToHash.Add("from", this.transform.localScale);
        moveToHash.Add("to", new Vector3(0.4f, 0.4f, 0.4f));
        moveToHash.Add("easetype", iTween.EaseType.linear);
        moveToHash.Add("time", 0.2f);
        moveToHash.Add("onupdate", "ScaleToUpdate");

        iTween.ValueTo(this.gameObject, moveToHash);
    }
    /// <summary>
    /// One step after the selection: target (-40, -140), matching SetIndex slot 1.
    /// </summary>
    private void MoveToDn()
    {
        this.gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.8f);

        Hashtable moveToHash = new Hashtable();
        moveToHash.Add("from", this.transform.localPosition);
        moveToHash.Add("to", new Vector3(-40f, -140f, 0f));
        moveToHash.Add("easetype", iTween.EaseType.linear);
        moveToHash.Add("time", 0.2f);
        moveToHash.Add("onupdate", "MovedToUpdate");

        iTween.ValueTo(this.gameObject, moveToHash);

        moveToHash = new Hashtable();
        moveToHash.Add("from", this.transform.localScale);
        moveToHash.Add("to", new Vector3(0.8f, 0.8f, 0.8f));
        moveToHash.Add("easetype", iTween.EaseType.linear);
        moveToHash.Add("time", 0.2f);
        moveToHash.Add("onupdate", "ScaleToUpdate");

        iTween.ValueTo(this.gameObject, moveToHash);
    }
    /// <summary>
    /// Two steps after the selection: target (-100, -230), scale 0.6, alpha 0.6.
    /// </summary>
    private void MoveToDnAnd()
    {
        this.gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.6f);

        Hashtable moveToHash = new Hashtable();
        moveToHash.Add("from", this.transform.localPosition);
        moveToHash.Add("to", new Vector3(-100f, -230f, 0f));
        moveToHash.Add("easetype", iTween.EaseType.linear);
        moveToHash.Add("time", 0.2f);
        moveToHash.Add("onupdate", "MovedToUpdate");

        iTween.ValueTo(this.gameObject, moveToHash);

        moveToHash = new Hashtable();
        moveToHash.Add("from", this.transform.localScale);
        moveToHash.Add("to", new Vector3(0.6f, 0.6f, 0.6f));
        moveToHash.Add("easetype", iTween.EaseType.linear);
        moveToHash.Add("time", 0.2f);
        moveToHash.Add("onupdate", "ScaleToUpdate");

        iTween.ValueTo(this.gameObject, moveToHash);
    }
    /// <summary>
    /// Three steps after the selection: target (-170, -280), matching the hidden slot used by
    /// SetIndex.
    /// </summary>
    private void MoveToDnLast()
    {
        this.gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

        Hashtable moveToHash = new Hashtable();
        moveToHash.Add("from", this.transform.localPosition);
        moveToHash.Add("to", new Vector3(-170f, -280f, 0f));
        moveToHash.Add("easetype", iTween.EaseType.linear);
        moveToHash.Add("time", 0.2f);
        moveToHash.Add("onupdate", "MovedToUpdate");

        iTween.ValueTo(this.gameObject, moveToHash);

        moveToHash = new Hashtable();
        moveToHash.Add("from", this.transform.localScale);
        moveToHash.Add("to", new Vector3(0.4f, 0.4f, 0.4f));
        moveToHash.Add("easetype", iTween.EaseType.linear);
        moveToHash.Add("time", 0.2f);
        moveToHash.Add("onupdate", "ScaleToUpdate");

        iTween.ValueTo(this.gameObject, moveToHash);
    }
}
