/*
 * Holds references to a quest mission's image and its check-mark object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_QuestContent_missionContent : MonoBehaviour
{
	public Image missionImage;
	public GameObject checkMark;
}
