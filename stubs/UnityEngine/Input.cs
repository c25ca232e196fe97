// Engine stand-in (not Unity): Input. No real device: the device stand-in (the player's tap/hold)
// presses and releases a simulated finger, which the mouse and touch queries report frame by frame.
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
		static bool down, held, up, pressedThisFrame, releasedThisFrame;
		static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>();
		/// <summary>The world object the simulated finger is on (null when it touches nothing in the world).</summary>
		public static GameObject touchedObject { get; private set; }

		internal static void Reset() { down = held = up = pressedThisFrame = releasedThisFrame = false; touchedObject = null; mousePosition = Vector3.zero; keysUp.Clear(); keysDown.Clear(); keysHeld.Clear(); }

		/// <summary>Puts the finger down on a world object (or a screen point) from the next frame on.</summary>
		public static void Press(GameObject target, Vector3 screenPosition) { touchedObject = target; mousePosition = screenPosition; pressedThisFrame = true; }
		/// <summary>Lifts the finger in the next frame.</summary>
		public static void Release() { releasedThisFrame = true; }
		/// <summary>A key press for one frame.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); keysUp.Add(key); }

		internal static void BeginFrame()
		{
			down = pressedThisFrame; pressedThisFrame = false;
			if (down) held = true;
			up = releasedThisFrame && !down; if (up) releasedThisFrame = false;
		}
		internal static void EndFrame()
		{
			if (up) { held = false; touchedObject = null; }
			down = false; up = false;
			keysDown.Clear(); keysUp.Clear();
		}

		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && (held || down); }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetButtonDown(string name) { return false; }
		public static float GetAxis(string name) { return 0f; }
		public static bool multiTouchEnabled { get; set; }
		public static bool touchSupported { get { return false; } }
		public static Vector3 acceleration { get { return Vector3.zero; } }

		public static int touchCount { get { return held || down || up ? 1 : 0; } }
		public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }
		public static Touch GetTouch(int index)
		{
			return new Touch { fingerId = 0, position = mousePosition, tapCount = 1, deltaTime = Time.deltaTime,
				phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : TouchPhase.Stationary };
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
