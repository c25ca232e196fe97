/*
 * Broadcasts a driver button's pressed state as "Sector Center Activate".
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_Driver : MonoBehaviour
{
    public void OnPressDriver(bool isTrue)
    {
        Messenger.Broadcast<bool>("Sector Center Activate", isTrue);    
    }
}
