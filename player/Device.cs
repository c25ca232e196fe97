// The device stand-in: a person's finger and eyes. Commands, one a line:
//   tap PATH | hold PATH SECONDS | drag PATH DX DY | pinch PATH FACTOR | type PATH TEXT | wait SECONDS | screen | quit
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Device
{
	readonly TextWriter output;
	public Device(TextWriter output) { this.output = output; }

	/// <summary>Runs one command; false when it asks to stop.</summary>
	public bool Execute(string line)
	{
		var parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0 || parts[0].StartsWith("#")) return true;
		var rest = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0])
		{
			case "quit": return false;
			case "wait": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
			case "screen": output.Write(Screen()); break;
			case "tap": Tap(rest); break;
			case "hold":
				var i = rest.LastIndexOf(' ');
				Hold(rest.Substring(0, i), Number(rest.Substring(i + 1)));
				break;
			case "drag":
				var d = rest.Split(' ');
				Drag(d[0], new Vector2(Number(d[1]), Number(d[2])));
				break;
			case "pinch":
				var pn = rest.Split(' ');
				Pinch(pn[0], Number(pn[1]));
				break;
			case "type":
				var sp = rest.IndexOf(' ');
				var path = sp < 0 ? rest : rest.Substring(0, sp);
				var target = Reach(path);
				if (target == null) break;
				var field = target.GetComponent<InputField>();
				if (field == null) { output.WriteLine("no input field at " + path); break; }
				field.Type(sp < 0 ? "" : rest.Substring(sp + 1));
				Engine.Frame();
				break;
			default: output.WriteLine("unknown command: " + parts[0]); break;
		}
		return !Engine.QuitRequested;
	}

	/// <summary>Fingers move over this many frames in a drag or a pinch; a pinch's fingers start this far apart.</summary>
	const int Steps = 5;
	const float PinchSpan = 200f;

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static GameObject Find(string path) { return Engine.FindAny(path) ?? GameObject.Find(path); }

	/// <summary>The object at path when a finger can use it; else null, after one line saying why.</summary>
	GameObject Reach(string path)
	{
		var go = Find(path);
		var control = go == null ? null : go.GetComponent<Selectable>();
		var why = go == null ? "nothing at " : !go.activeInHierarchy ? "not active: " : control != null && !control.IsInteractable() ? "not interactable: " : null;
		if (why == null) return go;
		output.WriteLine(why + path);
		return null;
	}

	/// <summary>The nearest object from go upwards with a handler of type T (as the event system looks).</summary>
	static T Handler<T>(GameObject go) where T : class
	{
		for (var t = go.transform; t != null; t = t.parent)
		{
			var h = t.GetComponents<MonoBehaviour>().OfType<T>().FirstOrDefault(c => ((Behaviour)(object)c).enabled);
			if (h != null) return h;
		}
		return null;
	}

	void Tap(string path)
	{
		var go = Reach(path);
		if (go == null) return;
		Press(go);
		Engine.Frame();
		Release(go, true);
		Engine.Frame();
	}

	void Hold(string path, float seconds)
	{
		var go = Reach(path);
		if (go == null) return;
		Press(go);
		Engine.Run(seconds);
		Release(go, true);
		Engine.Frame();
	}

	/// <summary>One finger pressed on the object, moved by the offset over a few frames, lifted: mouse and one touch.</summary>
	void Drag(string path, Vector2 by)
	{
		var go = Reach(path);
		if (go == null) return;
		Vector2 from = go.transform.position;
		Input.Press(go, from);
		Engine.Frame();
		for (var i = 1; i <= Steps; i++) { Input.Move(from + by * i / Steps); Engine.Frame(); }
		Input.Release();
		Engine.Frame();
	}

	/// <summary>Two fingers on the object moving apart (factor above 1) or together over a few frames, lifted: touches only.</summary>
	void Pinch(string path, float factor)
	{
		var go = Reach(path);
		if (go == null) return;
		Vector2 centre = go.transform.position, half = new Vector2(PinchSpan / 2f, 0f);
		Input.PressTwo(centre - half, centre + half);
		Engine.Frame();
		for (var i = 1; i <= Steps; i++)
		{
			var h = half * (1f + (factor - 1f) * i / Steps);
			Input.Move(centre - h, centre + h);
			Engine.Frame();
		}
		Input.Release();
		Engine.Frame();
		Engine.Frame();	// no finger left
	}

	static bool IsUi(GameObject go) { return Handler<IPointerDownHandler>(go) != null || Handler<IPointerClickHandler>(go) != null || Handler<IPointerUpHandler>(go) != null; }

	static void Press(GameObject go)
	{
		var data = new PointerEventData(EventSystem.current) { position = go.transform.position, pressPosition = go.transform.position, pointerPress = go };
		if (IsUi(go)) { Handler<IPointerDownHandler>(go)?.OnPointerDown(data); return; }
		Input.Press(go, go.transform.position);
	}

	static void Release(GameObject go, bool click)
	{
		var data = new PointerEventData(EventSystem.current) { position = go.transform.position, pointerPress = go };
		if (IsUi(go))
		{
			Handler<IPointerUpHandler>(go)?.OnPointerUp(data);
			if (click && go.activeInHierarchy) Handler<IPointerClickHandler>(go)?.OnPointerClick(data);
			return;
		}
		Input.Release();
	}

	/// <summary>The active objects that show something, as an indented tree.</summary>
	public static string Screen()
	{
		var sb = new StringBuilder();
		sb.AppendLine("== " + Application.loadedLevelName + " ==");
		foreach (var root in Engine.Roots().Where(r => r.activeInHierarchy)) Print(root.transform, 0, sb);
		return sb.ToString();
	}

	static bool Print(Transform t, int depth, StringBuilder sb)
	{
		var mine = Describe(t.gameObject);
		var inner = new StringBuilder();
		var any = false;
		foreach (Transform c in t)
			if (c.gameObject.activeInHierarchy) any |= Print(c, depth + 1, inner);
		if (mine == null && !any) return false;
		sb.Append(new string(' ', depth * 2)).Append(t.name);
		if (mine != null) sb.Append(' ').Append(mine);
		sb.AppendLine();
		sb.Append(inner);
		return true;
	}

	static string Describe(GameObject go)
	{
		var bits = go.GetComponents<Component>().Select(c =>
		{
			if (c is Text) return ((Text)c).enabled && ((Text)c).text.Length > 0 ? "\"" + ((Text)c).text.Replace("\n", "\\n") + "\"" : null;
			if (c is InputField) return "[input: " + ((InputField)c).text + "]";
			if (c is Toggle) return ((Toggle)c).isOn ? "[x]" : "[ ]";
			if (c is Button) return go.GetComponent<SpriteRenderer>()?.enabled == false ? null : ((Button)c).interactable ? "[button]" : "[button off]";	// a world sign's control shows with its sign
			if (c is Slider) return "[slider " + ((Slider)c).value.ToString("0.##", CultureInfo.InvariantCulture) + "]";
			if (c is Image) return ((Image)c).enabled && ((Image)c).sprite != null ? "<" + ((Image)c).sprite.name + ">" : null;
			if (c is SpriteRenderer) return ((SpriteRenderer)c).enabled && ((SpriteRenderer)c).sprite != null ? "<" + ((SpriteRenderer)c).sprite.name + ">" : null;
			return null;
		}).Where(s => s != null).ToList();
		return bits.Count == 0 ? null : string.Join(" ", bits);
	}
}
