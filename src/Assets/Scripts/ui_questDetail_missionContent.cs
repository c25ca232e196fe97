/*
 * Holds the inspector references for one mission row of the quest detail view.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_questDetail_missionContent : MonoBehaviour
{
    public Text content;
    public Text achievement;
    public Image objectImage;
    public GameObject checkMark;
    public Text completeGemCount;
    public GameObject forceCompleteButton;
}
