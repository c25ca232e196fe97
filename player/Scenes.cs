// The scenes: for each scene name the scripts load, a builder that creates the objects the scripts
// look up, bind or find, with the components and the values the Inspector would set.
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public static void RegisterAll()
	{
		Engine.RegisterScene("intro", Intro);
		Engine.RegisterScene("networkCheck", () => { });
	}

	/// <summary>The object at a path from a root, made with every missing object on the way.</summary>
	public static GameObject Obj(string path)
	{
		var parts = path.Split('/');
		var t = Engine.Roots().FirstOrDefault(r => r.name == parts[0])?.transform ?? new GameObject(parts[0]).transform;
		foreach (var part in parts.Skip(1))
		{
			var next = t.Find(part);
			if (next == null) { next = new GameObject(part).transform; next.SetParent(t, false); }
			t = next;
		}
		return t.gameObject;
	}

	/// <summary>A component of type T on the object at path (made when missing).</summary>
	public static T Add<T>(string path) where T : Component
	{
		var go = Obj(path);
		return go.GetComponent<T>() ?? go.AddComponent<T>();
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
		c.sliderLoadingBar.SetActive(false);
	}
}
