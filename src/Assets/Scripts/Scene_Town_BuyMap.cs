/*
 * Forwards UI pointer-down and click events to MessageTarget with SendMessage, using the text
 * before the first ':' as the method name and the text after it, when present, as a string
 * argument. For example "Open:3" calls Open with "3", while "A:b:c" passes only "b". A null target
 * or an empty message sends nothing.
 */
using UnityEngine;

public class BuildObjButton : MonoBehaviour, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IPointerClickHandler
{
    public GameObject MessageTarget;
    /// <summary>
    /// 按下時要發送的訊息，以 : 分隔參數
    /// </summary>
    public string MessageDown = string.Empty;
    /// <summary>
    /// 點擊後發送的訊息，以 : 分隔參數
    /// </summary>
    public string MessageClick = string.Empty;

    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (MessageTarget != null && MessageDown != string.Empty)
        {
            var msgParam = MessageDown.Split(':');
            if (msgParam.Length == 1)
                MessageTarget.SendMessage(msgParam[0]);
            else
                MessageTarget.SendMessage(msgParam[0], msgParam[1]);
        }
    }

    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (MessageTarget != null && MessageClick != string.Empty)
        {
            var msgParam = MessageClick.Split(':');
            if (msgParam.Length == 1)
                MessageTarget.SendMessage(msgParam[0]);
            else
                MessageTarget.SendMessage(msgParam[0], msgParam[1]);
        }
    }
}
