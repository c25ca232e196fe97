/*
 * Shows the given text by activating its object, then deactivates it after the given number of
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextMessage : MonoBehaviour
{
    public Text textMessage;

    public void SetMessage(string message, float duration)
    {
        gameObject.SetActive(true);
        textMessage.text = message;
        Invoke("HideMessage", duration);
    }

    private void HideMessage()
    {
        gameObject.SetActive(false);
    }
}
