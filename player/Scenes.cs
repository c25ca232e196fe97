// The scenes: for each scene name the scripts load, a builder that creates the objects the scripts
// look up, bind or find, with the components and the values the Inspector would set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public static void RegisterAll()
	{
		Register("intro", Intro);
		Register("networkCheck", NetworkCheck);
		Register("load_run", LoadRun);
		Register("run", Run);
		Register("load_FriendFarm", LoadFriendFarm); Register("friendFarm", FriendFarm);
		Register("error", Error);
		Register("SceneCityMain", CityScene); Register("BackToFarm", TransportScene);
	}

	/// <summary>Registers a scene: its builder, then what loading a Unity scene does to serialized fields.</summary>
	static void Register(string name, Action build)
	{
		Engine.RegisterScene(name, () =>
		{
			var before = new HashSet<GameObject>(Engine.Roots());
			build();
			foreach (var root in Engine.Roots().Where(r => !before.Contains(r)).ToList()) FillBlanks(root);
		});
	}

	/// <summary>A prefab that Resources.Load gives for path: built outside the scene, its fields filled as a scene's are.</summary>
	public static GameObject Prefab(string path, Action<GameObject> build)
	{
		var root = Asset(path.Substring(path.LastIndexOf('/') + 1), build);
		Resources.Register(path, root);
		return root;
	}

	/// <summary>A prefab set in the Inspector (not under Resources): built outside the scene, its fields filled as a scene's are.</summary>
	public static GameObject Asset(string name, Action<GameObject> build)
	{
		Engine.AssetMode = true;
		var root = new GameObject(name);
		try { build(root); FillBlanks(root); }
		finally { Engine.AssetMode = false; }
		return root;
	}

	/// <summary>The object at a path from a scene root, made with every missing object on the way.</summary>
	public static GameObject Obj(string path)
	{
		var parts = path.Split(new[] { '/' }, 2);
		var root = Engine.Roots().FirstOrDefault(r => r.name == parts[0]) ?? new GameObject(parts[0]);
		return parts.Length == 1 ? root : Obj(root, parts[1]);
	}

	/// <summary>The object at a path under root, made with every missing object on the way.</summary>
	public static GameObject Obj(GameObject root, string path)
	{
		var t = root.transform;
		foreach (var part in path.Split('/'))
		{
			var next = t.Find(part);
			if (next == null) { next = new GameObject(part).transform; next.SetParent(t, false); }
			t = next;
		}
		return t.gameObject;
	}

	/// <summary>A component of type T on the object at path (made when missing).</summary>
	public static T Add<T>(string path) where T : Component { return Get<T>(Obj(path)); }
	public static T Add<T>(GameObject root, string path) where T : Component { return Get<T>(Obj(root, path)); }
	static T Get<T>(GameObject go) where T : Component { return go.GetComponent<T>() ?? go.AddComponent<T>(); }

	/// <summary>An Image at path showing a sprite of that name (the art itself is a blank placeholder).</summary>
	public static Image Picture(GameObject root, string path, string sprite) { return Named(Add<Image>(root, path), sprite); }
	public static Image Picture(string path, string sprite) { return Named(Add<Image>(path), sprite); }
	static Image Named(Image img, string sprite) { img.sprite = new Sprite { name = sprite }; return img; }

	/// <summary>A button at path wired to target.method(arg), as a listener set in the Inspector.</summary>
	public static Button Button(GameObject at, Component target, string method, object arg = null)
	{
		var b = Get<Button>(at);
		b.onClick.AddPersistentListener(target, method, arg);
		return b;
	}

	/// <summary>
	/// What Unity's scene loading gives the serialized fields a builder left unset: strings "",
	/// arrays and lists empty, serializable classes new, and engine references a blank object of the
	/// declared type (a child named after the field). References to the game's own components stay unset.
	/// </summary>
	public static void FillBlanks(GameObject root)
	{
		var engine = typeof(Engine).Assembly;
		foreach (var mb in root.GetComponentsInChildren<MonoBehaviour>(true))
		{
			if (mb.GetType().Assembly == engine) continue;
			for (var t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
					if (f.GetValue(mb) is object v && !(v is UnityEngine.Object o && !o)) continue;
					var blank = Blank(f.FieldType, f.Name, mb.gameObject);
					if (blank != null) f.SetValue(mb, blank);
				}
		}
	}

	static object Blank(Type type, string name, GameObject owner)
	{
		var engine = typeof(Engine).Assembly;
		if (type == typeof(string)) return "";
		if (type.IsArray) return type.GetArrayRank() == 1 ? Array.CreateInstance(type.GetElementType(), 0) : null;
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
		if (type.IsAbstract || type.IsInterface) return null;
		if (type == typeof(GameObject)) return Obj(owner, name);
		if (typeof(Transform).IsAssignableFrom(type)) return Obj(owner, name).transform;
		if (typeof(Component).IsAssignableFrom(type))
			return type.Assembly == engine || type.Assembly == typeof(iTween).Assembly ? Obj(owner, name).AddComponent(type) : null;
		if (typeof(UnityEngine.Object).IsAssignableFrom(type))
		{
			var ctor = type.GetConstructor(Type.EmptyTypes);
			if (ctor == null) return null;
			var asset = (UnityEngine.Object)ctor.Invoke(null);
			asset.name = name;
			return asset;
		}
		if (type.IsClass && type.IsSerializable && type.GetConstructor(Type.EmptyTypes) != null && !typeof(IDictionary).IsAssignableFrom(type))
			return Activator.CreateInstance(type);
		return null;
	}

	static void Intro()
	{
		Add<Camera>("Main Camera").tag = "MainCamera";
		var c = Add<intro>("intro");
		c.sliderLoadingBar = Obj("Canvas/sliderLoadingBar");
		c.LoadingBar = Add<Slider>("Canvas/sliderLoadingBar");
		c.txtProgress = Add<Text>("Canvas/sliderLoadingBar/txtProgress");
		c.imgProgress = Add<Image>("Canvas/imgProgress");
		c.imgProgress.sprite = new Sprite { name = "logo" };
		Picture("Canvas/sliderLoadingBar/imgGrow", "loading").gameObject.AddComponent<IntroAni>().loading = c.LoadingBar;
		c.sliderLoadingBar.SetActive(false);
	}
}
