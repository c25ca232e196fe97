/*
 * Holds the count text and image for one quest detail reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_questDetail_reward : MonoBehaviour
{
    public Text count;
    public Image image;
}
