/*
 * Forwards a crop field click to the active tutorial's handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class Canvas_Arrow : MonoBehaviour
{
    public void OnClickCropField()
    {
        ActiveTutorial.Instance.OnClickWheatCropField();
    }
}
