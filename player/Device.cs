// The device stand-in: a person's finger and eyes. Commands, one a line:
//   tap PATH | tap PATH METHOD [ARG] | hold PATH SECONDS | type PATH TEXT | wait SECONDS | screen | quit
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
				Hold(rest.Substring(0, i), float.Parse(rest.Substring(i + 1), CultureInfo.InvariantCulture));
				break;
			case "type":
				var sp = rest.IndexOf(' ');
				var path = sp < 0 ? rest : rest.Substring(0, sp);
				var field = Need(path).GetComponent<InputField>();
				if (field == null) throw new InvalidOperationException("no InputField at " + path);
				field.Type(sp < 0 ? "" : rest.Substring(sp + 1));
				Engine.Frame();
				break;
			default: output.WriteLine("unknown command: " + parts[0]); break;
		}
		return !Engine.QuitRequested;
	}

	static GameObject Find(string path) { return Engine.FindAny(path) ?? GameObject.Find(path); }
	static GameObject Need(string path)
	{
		var go = Find(path);
		if (go == null) throw new InvalidOperationException("nothing at " + path);
		return go;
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

	void Tap(string rest)
	{
		var words = rest.Split(new[] { ' ' }, 3);
		var go = Need(words[0]);
		if (words.Length > 1)
		{
			if (!go.activeInHierarchy) throw new InvalidOperationException(words[0] + " is not active");
			var sent = false;
			foreach (var c in go.GetComponents<MonoBehaviour>())
				if (Engine.Call(c, words[1], words.Length > 2 ? words[2] : null, words.Length > 2)) { sent = true; break; }
			if (!sent) throw new InvalidOperationException("no " + words[1] + " on " + words[0]);
			Engine.Frame();
			return;
		}
		Press(go);
		Engine.Frame();
		Release(go, true);
		Engine.Frame();
	}

	void Hold(string path, float seconds)
	{
		var go = Need(path);
		Press(go);
		Engine.Run(seconds);
		Release(go, true);
		Engine.Frame();
	}

	static bool IsUi(GameObject go) { return Handler<IPointerDownHandler>(go) != null || Handler<IPointerClickHandler>(go) != null || Handler<IPointerUpHandler>(go) != null; }

	static void Press(GameObject go)
	{
		if (!go.activeInHierarchy) throw new InvalidOperationException(go.name + " is not active");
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
			if (c is Button) return ((Button)c).interactable ? "[button]" : "[button off]";
			if (c is Slider) return "[slider " + ((Slider)c).value.ToString("0.##", CultureInfo.InvariantCulture) + "]";
			if (c is Image) return ((Image)c).enabled && ((Image)c).sprite != null ? "<" + ((Image)c).sprite.name + ">" : null;
			if (c is SpriteRenderer) return ((SpriteRenderer)c).enabled && ((SpriteRenderer)c).sprite != null ? "<" + ((SpriteRenderer)c).sprite.name + ">" : null;
			return null;
		}).Where(s => s != null).ToList();
		return bits.Count == 0 ? null : string.Join(" ", bits);
	}
}
