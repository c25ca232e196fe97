// Plug-in stand-in (not the Messenger event system): no script listens for its events, so a broadcast
// is only logged.
using UnityEngine;

public static class Messenger
{
	public static void Broadcast<T>(string eventType, T arg1) { Debug.Log("Messenger.Broadcast " + eventType + " " + arg1); }
}
