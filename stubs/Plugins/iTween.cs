// Plug-in replacement (not the iTween plug-in): a small working tween component. ValueTo, MoveTo,
// ScaleTo and RotateBy run on the engine's simulated clock with the Hashtable arguments the scripts
// pass (time or speed, delay, easetype, looptype, path) and send onstart, onupdate and oncomplete.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo, easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, punch }
	public enum LoopType { none, loop, pingPong }

	enum Kind { Value, Move, Scale, RotateBy }

	Kind kind;
	Hashtable args;
	object from, to;
	Vector3[] path;
	float duration, delay, elapsed;
	EaseType ease = EaseType.easeOutExpo;
	LoopType loop = LoopType.none;
	bool isLocal, begun, reverse;

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateBy); }
	public static void Stop(GameObject target) { foreach (var t in target.GetComponents<iTween>()) Destroy(t); }

	static void Launch(GameObject target, Hashtable raw, Kind kind)
	{
		var args = new Hashtable(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in raw) args[e.Key.ToString()] = e.Value;
		if (kind != Kind.Value) foreach (var old in target.GetComponents<iTween>().Where(t => t.kind == kind)) Destroy(old);
		var tw = target.AddComponent<iTween>();
		tw.kind = kind;
		tw.args = args;
		tw.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		if (args.ContainsKey("easetype")) tw.ease = args["easetype"] is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)args["easetype"]) : (EaseType)args["easetype"];
		if (args.ContainsKey("looptype")) tw.loop = args["looptype"] is string ? (LoopType)Enum.Parse(typeof(LoopType), (string)args["looptype"]) : (LoopType)args["looptype"];
		tw.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		tw.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		if (tw.delay <= 0f) tw.Begin();
	}

	Vector3 Axes(Vector3 basis)
	{
		if (args.ContainsKey("x")) basis.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) basis.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) basis.z = Convert.ToSingle(args["z"]);
		return basis;
	}

	Vector3 Position { get { return isLocal ? transform.localPosition : transform.position; } set { if (isLocal) transform.localPosition = value; else transform.position = value; } }

	void Begin()
	{
		begun = true;
		switch (kind)
		{
			case Kind.Value: from = args["from"]; to = args["to"]; break;
			case Kind.Move:
				from = Position;
				if (args.ContainsKey("path"))
				{
					var p = args["path"];
					var pts = p is Transform[] ? ((Transform[])p).Select(t => t.position).ToArray() : (Vector3[])p;
					path = new[] { Position }.Concat(pts).ToArray();
					to = path[path.Length - 1];
				}
				else if (args.ContainsKey("position")) to = args["position"] is Transform ? ((Transform)args["position"]).position : (Vector3)args["position"];
				else to = Axes(Position);
				break;
			case Kind.Scale:
				from = transform.localScale;
				to = args.ContainsKey("scale") ? (args["scale"] is Transform ? ((Transform)args["scale"]).localScale : (Vector3)args["scale"]) : Axes(transform.localScale);
				break;
			case Kind.RotateBy:
				from = transform.localEulerAngles;
				to = (Vector3)from + (args.ContainsKey("amount") ? (Vector3)args["amount"] : Axes(Vector3.zero)) * 360f;
				break;
		}
		if (args.ContainsKey("speed") && !args.ContainsKey("time"))
		{
			var length = path != null ? Enumerable.Range(1, path.Length - 1).Sum(i => Vector3.Distance(path[i - 1], path[i])) : Vector3.Distance((Vector3)from, (Vector3)to);
			duration = length / Math.Max(1e-4f, Convert.ToSingle(args["speed"]));
		}
		Callback("onstart", null, false);
	}

	void Update()
	{
		if (!begun)
		{
			delay -= Time.deltaTime;
			if (delay > 0f) return;
			Begin();
		}
		elapsed += Time.deltaTime;
		var t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
		Apply(Ease(reverse ? 1f - t : t));
		if (t < 1f) return;
		if (loop == LoopType.none)
		{
			Destroy(this);
			Callback("oncomplete", args.ContainsKey("oncompleteparams") ? args["oncompleteparams"] : null, args.ContainsKey("oncompleteparams"));
			return;
		}
		elapsed = 0f;
		if (loop == LoopType.pingPong) reverse = !reverse;
		else if (kind == Kind.RotateBy) transform.localEulerAngles = (Vector3)from;
	}

	void Apply(float e)
	{
		switch (kind)
		{
			case Kind.Value:
				object v;
				if (from is Color) v = Color.Lerp((Color)from, (Color)to, e);
				else if (from is Vector3) v = Vector3.LerpUnclamped((Vector3)from, (Vector3)to, e);
				else if (from is Vector2) v = (Vector2)Vector3.LerpUnclamped((Vector2)from, (Vector2)to, e);
				else if (from is Rect) { var a = (Rect)from; var b = (Rect)to; v = new Rect(Mathf.LerpUnclamped(a.x, b.x, e), Mathf.LerpUnclamped(a.y, b.y, e), Mathf.LerpUnclamped(a.width, b.width, e), Mathf.LerpUnclamped(a.height, b.height, e)); }
				else v = Mathf.LerpUnclamped(Convert.ToSingle(from), Convert.ToSingle(to), e);
				Callback("onupdate", v, true);
				break;
			case Kind.Move: Position = path != null ? OnPath(e) : Vector3.LerpUnclamped((Vector3)from, (Vector3)to, e); break;
			case Kind.Scale: transform.localScale = Vector3.LerpUnclamped((Vector3)from, (Vector3)to, e); break;
			case Kind.RotateBy: transform.localEulerAngles = Vector3.LerpUnclamped((Vector3)from, (Vector3)to, e); break;
		}
		if (kind != Kind.Value) Callback("onupdate", null, false);
	}

	/// <summary>
	/// Path points are joined by straight lines and each segment gets an equal share of the eased
	/// progress whatever its length, whereas iTween moves along a curved spline through the points.
	/// </summary>
	Vector3 OnPath(float e)
	{
		var segs = path.Length - 1;
		if (segs <= 0) return path[0];
		var f = Mathf.Clamp(e, 0f, 1f) * segs;
		var i = Math.Min(segs - 1, (int)f);
		return Vector3.LerpUnclamped(path[i], path[i + 1], f - i);
	}

	/// <summary>
	/// Only oncompleteparams is passed on; onstartparams and onupdateparams are ignored, so onstart
	/// and, outside ValueTo, onupdate arrive with no argument, whereas iTween sends each callback
	/// its params.
	/// </summary>
	void Callback(string key, object value, bool hasValue)
	{
		if (!args.ContainsKey(key)) return;
		var target = args[key + "target"] as GameObject ?? gameObject;
		var name = args[key] as string;
		if (name == null || !target) return;
		if (hasValue) target.SendMessage(name, value, SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(name, SendMessageOptions.DontRequireReceiver);
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.linear: return t;
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return -t * (t - 2f);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: t -= 1f; return t * t * t + 1f;
			case EaseType.easeInQuart: return t * t * t * t;
			case EaseType.easeOutQuart: t -= 1f; return 1f - t * t * t * t;
			case EaseType.easeInOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - 8f * (t - 1f) * (t - 1f) * (t - 1f) * (t - 1f);
			case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
			case EaseType.easeInExpo: return t == 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
			case EaseType.easeOutExpo: return t == 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			case EaseType.easeInCirc: return 1f - Mathf.Sqrt(1f - t * t);
			case EaseType.easeOutCirc: t -= 1f; return Mathf.Sqrt(1f - t * t);
			case EaseType.easeOutBack: t -= 1f; return t * t * (2.70158f * t + 1.70158f) + 1f;
			case EaseType.easeInBack: return t * t * (2.70158f * t - 1.70158f);
			case EaseType.easeOutBounce: return Bounce(t);
			case EaseType.easeInBounce: return 1f - Bounce(1f - t);
			case EaseType.easeInOutBounce: return t < 0.5f ? (1f - Bounce(1f - 2f * t)) / 2f : (1f + Bounce(2f * t - 1f)) / 2f;
			// Ease types with no case here (in-out cubic, the three quint types, in-out expo,
			// in-out circ, in-out back, spring, the three elastic types and punch) all take the
			// in-out quad curve, whereas iTween gives each its own curve.
			default: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
		}
	}

	static float Bounce(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
	}
}
