// Engine stand-in (not Unity): Input. No real device: the device stand-in (the player's tap, hold, drag
// and pinch) presses, moves and lifts simulated fingers, which the mouse (one finger) and touch queries
// report frame by frame: Began, Moved or Stationary, and Ended in the frame they are lifted.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		// the device stand-in's fingers: where it puts them from the next frame on, where they are this frame and were the last
		static Vector2[] next = new Vector2[0], now = new Vector2[0], before = new Vector2[0];
		static bool mouse;	// the first finger is also the mouse (one finger; a pinch is touches only)
		static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>();
		/// <summary>The world object the simulated finger is on (null when it touches nothing in the world).</summary>
		public static GameObject touchedObject { get; private set; }

		internal static void Reset() { next = now = before = new Vector2[0]; mouse = false; touchedObject = null; mousePosition = Vector3.zero; keysUp.Clear(); keysDown.Clear(); keysHeld.Clear(); }

		/// <summary>Puts one finger down on a world object (or a screen point) from the next frame on.</summary>
		public static void Press(GameObject target, Vector3 screenPosition) { touchedObject = target; mouse = true; next = new Vector2[] { screenPosition }; }
		/// <summary>Moves the fingers that are down to these points in the next frame.</summary>
		public static void Move(params Vector2[] points) { next = points; }
		/// <summary>Puts two fingers down at these points from the next frame on (touches only).</summary>
		public static void PressTwo(Vector2 a, Vector2 b) { touchedObject = null; mouse = false; next = new[] { a, b }; }
		/// <summary>Lifts the fingers in the next frame.</summary>
		public static void Release() { next = new Vector2[0]; }
		/// <summary>A key press for one frame.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); keysUp.Add(key); }

		internal static void BeginFrame()
		{
			before = now; now = next;
			if (mouse && now.Length > 0) mousePosition = now[0];
		}
		internal static void EndFrame()
		{
			if (now.Length == 0) { touchedObject = null; mouse = false; }
			keysDown.Clear(); keysUp.Clear();
		}

		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouse && now.Length > 0 && before.Length == 0; }
		public static bool GetMouseButton(int button) { return button == 0 && mouse && now.Length > 0; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouse && now.Length == 0 && before.Length > 0; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetButtonDown(string name) { return false; }
		public static float GetAxis(string name) { return 0f; }
		public static bool multiTouchEnabled { get; set; }
		public static bool touchSupported { get { return false; } }
		public static Vector3 acceleration { get { return Vector3.zero; } }

		/// <summary>The fingers down this frame, and those lifted this frame (Ended).</summary>
		public static int touchCount { get { return Mathf.Max(now.Length, before.Length); } }
		public static Touch[] touches { get { var t = new Touch[touchCount]; for (var i = 0; i < t.Length; i++) t[i] = GetTouch(i); return t; } }
		public static Touch GetTouch(int index)
		{
			var was = index < before.Length ? before[index] : (Vector2?)null;
			var pos = index < now.Length ? now[index] : was.Value;
			return new Touch { fingerId = index, position = pos, deltaPosition = was.HasValue ? pos - was.Value : Vector2.zero, tapCount = 1, deltaTime = Time.deltaTime,
				phase = index >= now.Length ? TouchPhase.Ended : was == null ? TouchPhase.Began : pos != was.Value ? TouchPhase.Moved : TouchPhase.Stationary };
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Delete = 127,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Icelandic = 19, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18
	}
}
