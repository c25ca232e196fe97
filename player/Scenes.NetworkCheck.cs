// The scenes "networkCheck" (DeviceChecker: language, terms, log-in, sign-up, nickname, loading) and "error".
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void NetworkCheck() { }
	static void Error() { }
}
