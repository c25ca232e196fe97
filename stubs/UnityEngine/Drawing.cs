// Engine stand-in (not Unity): what only draws or plays. Assets and components keep their values
// and do nothing else; nothing is rendered. Cameras map screen and world points one to one.
using System;

namespace UnityEngine
{
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

	public class Texture : Object
	{
		public int width { get; set; } = 2;
		public int height { get; set; } = 2;
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; }
	}

	public class Texture2D : Texture
	{
		byte[] png = new byte[0];
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height) { }
		/// <summary>Keeps the bytes and reads the size from a PNG header.</summary>
		public bool LoadImage(byte[] data)
		{
			png = data ?? new byte[0];
			// Only a PNG signature is recognized, and just its width and height are read from the
			// header; Unity also accepts JPG and decodes the pixels.
			if (png.Length >= 24 && png[1] == 'P' && png[2] == 'N' && png[3] == 'G')
			{
				width = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
				height = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
				return true;
			}
			return false;
		}
		/// <summary>
		/// Gives back the bytes last passed to LoadImage, or none, rather than encoding the
		/// texture's pixels as Unity does.
		/// </summary>
		public byte[] EncodeToPNG() { return png; }
		public void Apply() { }
		/// <summary>
		/// Pixels are not stored: SetPixel does nothing and GetPixel is always white, unlike Unity.
		/// </summary>
		public void SetPixel(int x, int y, Color c) { }
		public Color GetPixel(int x, int y) { return Color.white; }
		public void Resize(int w, int h) { width = w; height = h; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; set; }
		public Rect rect { get; set; }
		public Vector2 pivot { get; set; }
		public Bounds bounds { get; set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture == null ? "" : texture.name }; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
	}

	/// <summary>
	/// Any name yields a new shader here; Unity returns null when no shader has that name.
	/// </summary>
	public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }

	public class Material : Object
	{
		public Material() { }
		public Material(Material source) { if (source != null) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; } }
		public Material(Shader shader) { this.shader = shader; }
		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public int renderQueue { get; set; }
		/// <summary>
		/// Every property name sets and reads the one main color here; Unity keeps each named
		/// property apart.
		/// </summary>
		public void SetColor(string name, Color value) { color = value; }
		public Color GetColor(string name) { return color; }
		public void SetFloat(string name, float value) { }
		public void SetTexture(string name, Texture value) { mainTexture = value; }
		public void SetTextureOffset(string name, Vector2 value) { mainTextureOffset = value; }
	}

	public class TextAsset : Object
	{
		public TextAsset() { }
		public TextAsset(string text) { this.text = text; }
		public string text { get; set; } = "";
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; } = new Material();
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return new[] { material }; } set { if (value.Length > 0) material = value[0]; } }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingLayerID { get; set; }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
	}
	public class MeshRenderer : Renderer { }
	public class LineRenderer : Renderer
	{
		public void SetPosition(int index, Vector3 position) { }
		public void SetVertexCount(int count) { }
		public void SetWidth(float start, float end) { }
		public void SetColors(Color start, Color end) { }
	}

	public class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop() { }
	}
	/// <summary>The legacy particle emitter.</summary>
	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
		public float maxEnergy { get; set; } = 3f;
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
	}

	public class AudioClip : Object { public float length { get; set; } = 1f; }

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		/// <summary>
		/// Falls back to any camera when none is tagged MainCamera; Unity returns null then.
		/// </summary>
		public static Camera main { get { var cams = Object.FindObjectsOfType<Camera>(); foreach (var c in cams) if (c.CompareTag("MainCamera")) return c; return cams.Length > 0 ? cams[0] : null; } }
		public static Camera current { get { return main; } }
		public static Camera[] allCameras { get { return Object.FindObjectsOfType<Camera>(); } }
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; } = true;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public Rect pixelRect { get { return new Rect(0f, 0f, Screen.width, Screen.height); } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public Color backgroundColor { get; set; }
		public CameraClearFlags clearFlags { get; set; }
		public int cullingMask { get; set; } = -1;
		/// <summary>World and screen points are the same point in this stand-in.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
		public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
		public Vector3 ViewportToWorldPoint(Vector3 p) { return new Vector3(p.x * Screen.width, p.y * Screen.height, p.z); }
		public Vector3 WorldToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Vector3 ScreenToViewportPoint(Vector3 p) { return WorldToViewportPoint(p); }
		public Vector3 ViewportToScreenPoint(Vector3 p) { return ViewportToWorldPoint(p); }
	}
}
