// Plug-in stand-in (not the Tapjoy SDK): no ads or analytics service; it keeps the user ID it is
// given and logs the user values.
using UnityEngine;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static string UserID { get; private set; }

		public static void SetUserID(string userId) { UserID = userId; Debug.Log("Tapjoy.SetUserID " + userId); }
		public static void SetUserLevel(int level) { Debug.Log("Tapjoy.SetUserLevel " + level); }
		public static void SetUserCohortVariable(int index, string value) { Debug.Log("Tapjoy.SetUserCohortVariable " + index + " " + value); }
	}
}
