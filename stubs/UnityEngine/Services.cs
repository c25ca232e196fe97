// Engine stand-in (not Unity): the engine's services: the simulated clock, Application and scene
// loading, PlayerPrefs kept in a file, Resources (registered prefabs, else blank placeholders),
// Debug to the console, yield instructions, Screen and SystemInfo of a plain editor machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
	public static class Time
	{
		static float scaledTime, unscaledTime, scale = 1f;
		internal static float levelLoadTime;
		internal static void Reset() { scaledTime = 0f; unscaledTime = 0f; scale = 1f; frameCount = 0; levelLoadTime = 0f; }
		internal static void Advance() { unscaledTime += Engine.FrameTime; scaledTime += Engine.FrameTime * scale; frameCount++; }
		public static float deltaTime { get { return Engine.FrameTime * scale; } }
		/// <summary>
		/// No smoothing here: smoothDeltaTime equals deltaTime, unlike Unity, which averages it
		/// over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get { return scaledTime; } }
		public static float unscaledTime_ { get { return unscaledTime; } }
		/// <summary>
		/// The simulated unscaled clock, which moves only when Advance runs, unlike Unity, where
		/// realtimeSinceStartup follows the wall clock.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float timeSinceLevelLoad { get { return scaledTime - levelLoadTime; } }
		public static float timeScale { get { return scale; } set { scale = value; } }
		public static int frameCount { get; private set; }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

	public static class Application
	{
		public static string persistentDataPath { get; internal set; } = "";
		/// <summary>
		/// dataPath and temporaryCachePath both give persistentDataPath here, unlike Unity, where
		/// each is its own folder.
		/// </summary>
		public static string dataPath { get { return persistentDataPath; } }
		public static string temporaryCachePath { get { return persistentDataPath; } }
		public static string streamingAssetsPath { get { return Path.Combine(persistentDataPath, "StreamingAssets"); } }
		public static bool isEditor { get { return true; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxEditor; } }
		/// <summary>
		/// Settable here with a fixed default, unlike Unity, where systemLanguage is read-only and
		/// reports the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Korean;
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get { return Engine.SceneIndex(loadedLevelName); } }
		public static int levelCount { get { return Enumerable.Range(0, 1000).TakeWhile(i => Engine.SceneName(i) != null).Count(); } }
		public static bool isLoadingLevel { get { return false; } }
		public static string version { get; set; } = "1.0";
		public static string bundleIdentifier { get; set; } = "com.garsalio.society";
		public static string unityVersion { get { return "5.3.4f1"; } }
		public static bool runInBackground { get; set; }

		public static void LoadLevel(string name) { Engine.RequestLoad(name, null); }
		public static void LoadLevel(int index) { LoadLevel(Engine.SceneName(index) ?? index.ToString()); }
		public static AsyncOperation LoadLevelAsync(string name) { var op = new AsyncOperation(); Engine.RequestLoad(name, op); return op; }
		public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(Engine.SceneName(index) ?? index.ToString()); }
		public static void Quit() { Debug.Log("Application.Quit"); Engine.Quit(); }
		/// <summary>
		/// OpenURL and ExternalCall only log; nothing is opened or called, and ExternalCall drops
		/// its arguments.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void ExternalCall(string functionName, params object[] args) { Debug.Log("ExternalCall " + functionName); }
		/// <summary>
		/// Empty body: no screenshot file is written, unlike Unity.
		/// </summary>
		public static void CaptureScreenshot(string filename) { }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; private set; }
		public float progress { get; private set; }
		public bool allowSceneActivation { get; set; } = true;
		public int priority { get; set; }
		internal void Complete() { isDone = true; progress = 1f; }
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds; internal float until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		internal readonly float seconds; internal float until;
		public WaitForSecondsRealtime(float time) { seconds = time; }
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
	}
	public abstract class CustomYieldInstruction : System.Collections.IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> store;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		internal static void Reset() { store = null; }
		static Dictionary<string, JsonElement> Store
		{
			get
			{
				if (store != null) return store;
				store = new Dictionary<string, JsonElement>();
				if (File.Exists(FilePath)) store = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath));
				return store;
			}
		}
		/// <summary>
		/// Each setter writes the whole store to the file at once, unlike Unity, which keeps
		/// changes in memory until Save or quitting.
		/// </summary>
		static void Set(string key, object value) { Store[key] = JsonSerializer.SerializeToElement(value); Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { JsonElement e; return Store.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out var v) ? v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { JsonElement e; return Store.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { JsonElement e; return Store.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue; }
		public static bool HasKey(string key) { return Store.ContainsKey(key); }
		public static void DeleteKey(string key) { Store.Remove(key); Save(); }
		public static void DeleteAll() { Store.Clear(); Save(); }
		public static void Save()
		{
			if (string.IsNullOrEmpty(Application.persistentDataPath)) return;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Store));
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<Tuple<string, Type>, Object> blanks = new Dictionary<Tuple<string, Type>, Object>();
		internal static void Reset() { registered.Clear(); blanks.Clear(); }

		/// <summary>Registers what Resources.Load gives for that path (a prefab the player built, a sprite, ...).</summary>
		public static void Register(string path, Object asset) { registered[path] = asset; }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		/// <summary>
		/// A path with nothing registered gives a cached blank placeholder rather than null as in
		/// Unity, and a plain Object request gives a blank GameObject.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			Object found;
			if (registered.TryGetValue(path, out found))
			{
				if (type.IsInstanceOfType(found)) return found;
				var go = found as GameObject;
				if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			}
			return Blank(path, type == typeof(Object) ? typeof(GameObject) : type);
		}

		/// <summary>A blank placeholder of the asked type, named after the path (missing art).</summary>
		public static Object Blank(string path, Type type)
		{
			var key = Tuple.Create(path, type);
			Object blank;
			if (blanks.TryGetValue(key, out blank) && blank) return blank;
			var was = Engine.AssetMode;
			Engine.AssetMode = true;
			var name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(GameObject)) blank = new GameObject(name);
			else if (typeof(Component).IsAssignableFrom(type)) blank = new GameObject(name).AddComponent(type);
			else { blank = (Object)Activator.CreateInstance(type, true); blank.name = name; }
			if (blank is Sprite) ((Sprite)blank).texture = new Texture2D(2, 2) { name = name };	// blank art is still an image
			Engine.AssetMode = was;
			blanks[key] = blank;
			return blank;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
		public static Object[] LoadAll(string path, Type type)
		{
			var prefix = path.TrimEnd('/') + "/";
			return registered.Where(p => (p.Key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) || p.Key.Equals(path, StringComparison.OrdinalIgnoreCase)) && type.IsInstanceOfType(p.Value))
				.OrderBy(p => p.Key).Select(p => p.Value).ToArray();
		}
		public static void UnloadAsset(Object asset) { }
		public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		static void Write(string level, object message)
		{
			var line = "[" + level + "] " + (message == null ? "Null" : message.ToString());
			Engine.LogLines.Add(line);
			Engine.Output.WriteLine(line);
		}
		public static void Log(object message) { Write("Log", message); }
		public static void Log(object message, Object context) { Write("Log", message); }
		public static void LogFormat(string format, params object[] args) { Write("Log", string.Format(format, args)); }
		public static void LogWarning(object message) { Write("Warning", message); }
		public static void LogWarning(object message, Object context) { Write("Warning", message); }
		public static void LogWarningFormat(string format, params object[] args) { Write("Warning", string.Format(format, args)); }
		public static void LogError(object message) { Write("Error", message); }
		public static void LogError(object message, Object context) { Write("Error", message); }
		public static void LogErrorFormat(string format, params object[] args) { Write("Error", string.Format(format, args)); }
		public static void LogException(Exception exception) { Write("Error", exception); }
		public static void LogException(Exception exception, Object context) { Write("Error", exception); }
		public static void Assert(bool condition) { if (!condition) Write("Error", "Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) Write("Error", message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		/// <summary>
		/// The drawing helpers and Break have empty bodies: nothing is drawn and play is not
		/// paused, unlike the Unity editor.
		/// </summary>
		public static void Break() { }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static float dpi { get { return 160f; } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Landscape;
		public static bool fullScreen { get; set; }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

	/// <summary>No phone: a vibration is only logged.</summary>
	public static class Handheld { public static void Vibrate() { Debug.Log("Handheld.Vibrate"); } }

	public static class SystemInfo
	{
		/// <summary>
		/// Read from the GAME_DEVICE_ID environment variable, else a fixed string, unlike Unity,
		/// which derives the identifier from the device.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable("GAME_DEVICE_ID") ?? "standin-device-0001"; } }
		public static string deviceModel { get { return "StandIn PC"; } }
		public static string deviceName { get { return "standin"; } }
		public static string operatingSystem { get { return "Linux"; } }
		public static int systemMemorySize { get { return 4096; } }
	}
}
