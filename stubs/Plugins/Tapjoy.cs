// Plug-in stand-in (not the Tapjoy SDK): no ads or analytics service; it keeps the user values it is
// given and logs them.
using System.Collections.Generic;
using UnityEngine;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static string UserID { get; private set; }
		public static int UserLevel { get; private set; }
		public static readonly Dictionary<int, string> UserCohortVariables = new Dictionary<int, string>();

		public static void SetUserID(string userId) { UserID = userId; Debug.Log("Tapjoy.SetUserID " + userId); }
		public static void SetUserLevel(int level) { UserLevel = level; Debug.Log("Tapjoy.SetUserLevel " + level); }
		public static void SetUserCohortVariable(int index, string value) { UserCohortVariables[index] = value; Debug.Log("Tapjoy.SetUserCohortVariable " + index + " " + value); }
	}
}
