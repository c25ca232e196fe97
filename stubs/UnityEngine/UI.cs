// Engine stand-in (not Unity): UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems.
// Nothing is drawn; the controls keep their values, clamp and group as Unity's do, and their
// events really call their listeners (persistent ones set by a scene builder, and runtime ones).
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	/// <summary>A call set in the Inspector: a method by name on a target, with an optional fixed argument.</summary>
	[Serializable]
	public class PersistentCall
	{
		public Object target; public string methodName; public object argument; public bool hasArgument;
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		public List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
		/// <summary>Wires the event to target.methodName(argument), as a listener set in the Inspector does.</summary>
		public void AddPersistentListener(Object target, string methodName, object argument = null, bool hasArgument = false)
		{
			m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument, hasArgument = hasArgument || argument != null });
		}
		public int GetPersistentEventCount() { return m_PersistentCalls.Count; }
		public string GetPersistentMethodName(int index) { return m_PersistentCalls[index].methodName; }
		public Object GetPersistentTarget(int index) { return m_PersistentCalls[index].target; }
		protected void InvokePersistent(object dynamicArg, bool hasDynamic)
		{
			foreach (var call in m_PersistentCalls.ToList())
			{
				if (!call.target) continue;
				// A GameObject target is offered to each of its MonoBehaviours in turn, stopping
				// at the first for which Engine.Call returns true; Unity instead binds a
				// GameObject target's call to a method of GameObject itself.
				var comps = call.target is GameObject ? ((GameObject)call.target).GetComponents<MonoBehaviour>() : new[] { (Component)call.target };
				foreach (var c in comps)
				{
					var arg = call.hasArgument ? call.argument : dynamicArg;
					if (Engine.Call(c, call.methodName, arg, call.hasArgument || hasDynamic)) break;
				}
			}
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		[NonSerialized] List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { (calls ?? (calls = new List<UnityAction>())).Add(call); }
		public void RemoveListener(UnityAction call) { calls?.Remove(call); }
		public void RemoveAllListeners() { calls?.Clear(); }
		public void Invoke()
		{
			InvokePersistent(null, false);
			if (calls != null) foreach (var c in calls.ToList()) c();
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		[NonSerialized] List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { (calls ?? (calls = new List<UnityAction<T0>>())).Add(call); }
		public void RemoveListener(UnityAction<T0> call) { calls?.Remove(call); }
		public void RemoveAllListeners() { calls?.Clear(); }
		public void Invoke(T0 arg0)
		{
			InvokePersistent(arg0, true);
			if (calls != null) foreach (var c in calls.ToList()) c(arg0);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

	public class BaseEventData { public GameObject selectedObject { get; set; } }
	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) { }
		public Vector2 position { get; set; }
		public Vector2 pressPosition { get; set; }
		public Vector2 delta { get; set; }
		public GameObject pointerPress { get; set; }
		public GameObject pointerEnter { get; set; }
		public int clickCount { get; set; } = 1;
		public float clickTime { get; set; }
		public int pointerId { get; set; }
		public bool dragging { get; set; }
	}

	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour
	{
		static EventSystem currentSystem;
		/// <summary>
		/// When nothing is cached, this stub searches the scene with FindObjectOfType; Unity's
		/// getter returns the first enabled EventSystem it has registered and does no search.
		/// </summary>
		public static EventSystem current { get { return currentSystem ? currentSystem : (currentSystem = Object.FindObjectOfType<EventSystem>()); } set { currentSystem = value; } }
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject go) { currentSelectedGameObject = go; }
		/// <summary>True while the simulated finger is on a UI control rather than a world object.</summary>
		public bool IsPointerOverGameObject() { return Input.GetMouseButton(0) && Input.touchedObject == null; }
		/// <summary>
		/// pointerId is ignored in this stub, which answers for the one simulated finger; Unity
		/// asks about that pointer only.
		/// </summary>
		public bool IsPointerOverGameObject(int pointerId) { return IsPointerOverGameObject(); }
	}
}

namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
		public bool ignoreParentGroups;
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public Camera worldCamera;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public bool overrideSorting;
		public float scaleFactor = 1f;
		public float planeDistance = 100f;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public class Font : Object { public Font() { } public Font(string name) { this.name = name; } }
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public Material material;
		public bool raycastTarget = true;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
		public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
		/// <summary>
		/// Sets the alpha of color at once and ignores duration and ignoreTimeScale; Unity leaves
		/// color as it is and tweens the CanvasRenderer's color over the duration.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color = new Color(color.r, color.g, color.b, alpha); }
		/// <summary>
		/// Sets color to target at once, alpha included even when useAlpha is false; Unity tweens
		/// the CanvasRenderer's color instead and leaves color unchanged.
		/// </summary>
		public void CrossFadeColor(Color target, float duration, bool ignoreTimeScale, bool useAlpha) { color = target; }
		public void SetAllDirty() { }
		public void SetVerticesDirty() { }
		public void SetNativeSize() { }
	}
	public class MaskableGraphic : Graphic { public bool maskable = true; }

	public enum HorizontalWrapMode { Wrap, Overflow }
	public enum VerticalWrapMode { Truncate, Overflow }

	public class Text : MaskableGraphic
	{
		public string m_Text = "";
		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public Font font;
		public int fontSize = 14;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool supportRichText = true;
		public bool resizeTextForBestFit;
		public float lineSpacing = 1f;
		public HorizontalWrapMode horizontalOverflow;
		public VerticalWrapMode verticalOverflow;
		/// <summary>A plain estimate: half the font size a character, one line a newline.</summary>
		public float preferredWidth { get { return m_Text.Split('\n').Max(l => l.Length) * fontSize * 0.5f; } }
		public float preferredHeight { get { return (m_Text.Count(ch => ch == '\n') + 1) * fontSize * lineSpacing; } }
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
		public Sprite sprite;
		public Sprite overrideSprite;
		public Type type;
		public FillMethod fillMethod;
		public float fillAmount = 1f;
		public bool fillClockwise = true;
		public int fillOrigin;
		public bool preserveAspect;
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
		public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
	}

	[Serializable]
	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor, disabledColor;
		public float colorMultiplier, fadeDuration;
		public static ColorBlock defaultColorBlock { get { return new ColorBlock { normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f), pressedColor = new Color(0.78f, 0.78f, 0.78f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1f, fadeDuration = 0.1f }; } }
	}

	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }
		public bool m_Interactable = true;
		public ColorBlock m_Colors = ColorBlock.defaultColorBlock;
		public Graphic targetGraphic;
		public Transition transition = Transition.ColorTint;
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public ColorBlock colors { get { return m_Colors; } set { m_Colors = value; } }
		public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
		/// <summary>Interactable, and no CanvasGroup above it turns interaction off.</summary>
		public virtual bool IsInteractable()
		{
			if (!m_Interactable) return false;
			for (var t = transform; t != null; t = t.parent)
			{
				var g = t.GetComponent<CanvasGroup>();
				if (g != null && g.enabled && !g.interactable) return false;
				if (g != null && g.ignoreParentGroups) break;
			}
			return true;
		}
		public virtual void Select() { if (EventSystem.current) EventSystem.current.SetSelectedGameObject(gameObject); }
		public virtual void OnPointerDown(PointerEventData eventData) { }
		public virtual void OnPointerUp(PointerEventData eventData) { }
		public virtual void OnPointerEnter(PointerEventData eventData) { }
		public virtual void OnPointerExit(PointerEventData eventData) { }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
		/// <summary>
		/// eventData is ignored here, so a click with any button invokes onClick; Unity's Button
		/// and Toggle react only to the left button.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable()) m_OnClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		public enum ToggleTransition { None, Fade }
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		public Graphic graphic;
		public ToggleTransition toggleTransition = ToggleTransition.Fade;
		public bool m_IsOn;
		public ToggleGroup m_Group;
		public ToggleGroup group
		{
			get { return m_Group; }
			set { if (m_Group != null) m_Group.toggles.Remove(this); m_Group = value; if (value != null) { value.Register(this); if (m_IsOn) value.NotifyToggleOn(this); } }
		}
		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value) return;
				if (!value && m_Group != null && !m_Group.allowSwitchOff && m_Group.toggles.All(t => t == this || !t.m_IsOn) && m_Group.IsActive()) return;
				m_IsOn = value;
				// The check graphic is shown or hidden at once by enabling it; Unity keeps it
				// enabled and sets its CanvasRenderer alpha, fading it when toggleTransition is
				// Fade.
				if (graphic != null) graphic.enabled = value;
				if (value && m_Group != null) m_Group.NotifyToggleOn(this);
				onValueChanged.Invoke(value);
			}
		}
		protected virtual void Awake() { if (m_Group != null) m_Group.Register(this); }
		public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) isOn = !isOn; }
	}

	public class ToggleGroup : UIBehaviour
	{
		public bool allowSwitchOff;
		internal readonly List<Toggle> toggles = new List<Toggle>();
		internal void Register(Toggle t) { if (!toggles.Contains(t)) toggles.Add(t); }
		public void RegisterToggle(Toggle t) { Register(t); }
		public void UnregisterToggle(Toggle t) { toggles.Remove(t); }
		internal void NotifyToggleOn(Toggle on) { foreach (var t in toggles.ToList()) if (t != on && t.m_IsOn) { t.m_IsOn = false; if (t.graphic != null) t.graphic.enabled = false; t.onValueChanged.Invoke(false); } }
		public void SetAllTogglesOff() { var keep = allowSwitchOff; allowSwitchOff = true; foreach (var t in toggles.ToList()) t.isOn = false; allowSwitchOff = keep; }
		public bool AnyTogglesOn() { return toggles.Any(t => t.m_IsOn); }
		public IEnumerable<Toggle> ActiveToggles() { return toggles.Where(t => t.m_IsOn); }
	}

	public class Slider : Selectable
	{
		public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		public float m_MinValue, m_MaxValue = 1f, m_Value;
		public bool wholeNumbers;
		public Direction direction;
		public RectTransform fillRect, handleRect;
		public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value); } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }
		public float value { get { return m_Value; } set { Set(value); } }
		public float normalizedValue { get { return m_MaxValue == m_MinValue ? 0f : (m_Value - m_MinValue) / (m_MaxValue - m_MinValue); } set { value = m_MinValue + (m_MaxValue - m_MinValue) * value; } }
		void Set(float v)
		{
			v = Mathf.Clamp(v, m_MinValue, m_MaxValue);
			if (wholeNumbers) v = Mathf.Round(v);
			if (v == m_Value) return;
			m_Value = v;
			onValueChanged.Invoke(v);
		}
	}

	public class Scrollbar : Selectable
	{
		public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
		[Serializable] public class ScrollEvent : UnityEvent<float> { }
		public ScrollEvent onValueChanged = new ScrollEvent();
		public float m_Value, m_Size = 0.2f;
		public int numberOfSteps;
		public Direction direction;
		/// <summary>
		/// numberOfSteps is ignored: value is only clamped to 0..1, whereas Unity's getter rounds
		/// it to the nearest of numberOfSteps positions when there are more than one.
		/// </summary>
		public float value { get { return m_Value; } set { var v = Mathf.Clamp01(value); if (v != m_Value) { m_Value = v; onValueChanged.Invoke(v); } } }
		public float size { get { return m_Size; } set { m_Size = Mathf.Clamp01(value); } }
	}

	public class ScrollRect : UIBehaviour
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }
		[Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
		public RectTransform content, viewport;
		public bool horizontal = true, vertical = true, inertia = true;
		public MovementType movementType = MovementType.Elastic;
		public Scrollbar horizontalScrollbar, verticalScrollbar;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();
		public Vector2 velocity;
		/// <summary>
		/// These positions are plain fields in this stub: setting them moves no content and raises
		/// no onValueChanged, unlike Unity, where they scroll the content.
		/// </summary>
		public float horizontalNormalizedPosition, verticalNormalizedPosition = 1f;
		public Vector2 normalizedPosition { get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); } set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; } }
		public void StopMovement() { velocity = Vector2.zero; }
	}

	public class InputField : Selectable
	{
		public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
		public enum InputType { Standard, AutoCorrect, Password }
		public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		public string m_Text = "";
		public int characterLimit;
		public ContentType contentType;
		public InputType inputType;
		public LineType lineType;
		public Text textComponent;
		public Graphic placeholder;
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public SubmitEvent onEndEdit = new SubmitEvent();
		public OnChangeEvent onValueChange { get { return onValueChanged; } set { onValueChanged = value; } }
		public bool isFocused { get; private set; }
		public bool readOnly;
		public string text
		{
			get { return m_Text; }
			set
			{
				var v = value ?? "";
				if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
				if (v == m_Text) return;
				m_Text = v;
				if (textComponent != null) textComponent.text = contentType == ContentType.Password ? new string('*', v.Length) : v;
				onValueChanged.Invoke(v);
			}
		}
		public void ActivateInputField() { isFocused = true; }
		public void DeactivateInputField() { isFocused = false; }
		/// <summary>What typing does: the text, then the end of the edit.</summary>
		public void Type(string value) { ActivateInputField(); text = value; DeactivateInputField(); onEndEdit.Invoke(m_Text); }
	}
}
