/*
 * Flips a SpriteRenderer through the _frame array, one frame every 0.2 s, wrapping to frame 0
 * after the last; isChange keeps Update from starting a coroutine while one is still waiting.
 */
using UnityEngine;
using System.Collections;

public class GarsalioMonsterObjSpriteAni : MonoBehaviour {
    public SpriteRenderer _render;
    public Sprite[] _frame;
    private bool isChange = true;
    private int idx = 0;
    
	void Start () {
	
	}

    void Update()
    {
        if (isChange)
        {
            StartCoroutine(SpriteFrameChange());
        }
    }

    /// <summary>
    /// Clears isChange first so no further coroutine starts during the 0.2 s wait.
    /// </summary>
    IEnumerator SpriteFrameChange()
    {
        isChange = false;

        yield return new WaitForSeconds(0.2f);

        isChange = true;

        if (idx < _frame.Length - 1)
        {
            idx++;
        }
        else
        {
            idx = 0;
        }

        _render.sprite = _frame[idx];
    }
}
