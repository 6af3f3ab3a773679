// Small working replacement for the NGUI widget kit: UICamera, NGUI's event dispatcher. No touches are
// read from a screen; the current touch state is kept, and Notify/Click send the NGUI event messages
// (OnClick, OnPress, ...) to the components of a GameObject as a touch would.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ControlScheme { Mouse, Touch, Controller }
	public enum ClickNotification { None, Always, BasedOnDelta }
	public enum EventType { World_3D, UI_3D, World_2D, UI_2D }

	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 lastPos;
		public Vector2 delta;
		public Vector2 totalDelta;
		public Camera pressedCam;
		public GameObject last;
		public GameObject current;
		public GameObject pressed;
		public GameObject dragged;
		public float pressTime = 0f;
		public float clickTime = 0f;
		public ClickNotification clickNotification = ClickNotification.Always;
		public bool touchBegan = true;
		public bool pressStarted = false;
		public bool dragStarted = false;
		public int ignoreDelta = 0;

		public float deltaTime { get { return Time.unscaledTime - pressTime; } }

		public bool isOverUI
		{
			get
			{
				return current != null && current != fallThrough && NGUITools.FindInParents<UIRoot>(current) != null;
			}
		}
	}

	public static List<UICamera> list = new List<UICamera>();
	public static UICamera current = null;
	public static Camera currentCamera = null;
	public static ControlScheme currentScheme = ControlScheme.Touch;
	public static int currentTouchID = -100;
	public static MouseOrTouch currentTouch = null;
	public static Vector2 lastEventPosition = Vector2.zero;
	public static Vector3 lastWorldPosition = Vector3.zero;
	public static GameObject fallThrough = null;
	public static GameObject hoveredObject = null;
	public static GameObject selectedObject = null;
	public static List<MouseOrTouch> activeTouches = new List<MouseOrTouch>();
	static Dictionary<int, MouseOrTouch> mTouches = new Dictionary<int, MouseOrTouch>();

	public EventType eventType = EventType.UI_3D;
	public bool useMouse = true;
	public bool useTouch = true;
	public bool allowMultiTouch = true;
	public float dragThreshold = 4f;

	Camera mCam;

	public Camera cachedCamera
	{
		get
		{
			if (mCam == null) mCam = NGUITools.GetExisting<Camera>(gameObject);
			return mCam;
		}
	}

	public static bool isOverUI
	{
		get
		{
			if (currentTouch != null) return currentTouch.isOverUI;
			for (int i = 0; i < activeTouches.Count; ++i)
			{
				MouseOrTouch t = activeTouches[i];
				if (t.pressed != null && t.pressed != fallThrough && NGUITools.FindInParents<UIRoot>(t.pressed) != null) return true;
			}
			return false;
		}
	}

	public static bool isDragging { get { return currentTouch != null && currentTouch.dragStarted; } }

	public static MouseOrTouch GetTouch(int id, bool createIfMissing = false)
	{
		MouseOrTouch touch;
		if (mTouches.TryGetValue(id, out touch)) return touch;
		if (!createIfMissing) return null;
		touch = new MouseOrTouch();
		touch.pressTime = Time.unscaledTime;
		touch.touchBegan = true;
		mTouches[id] = touch;
		activeTouches.Add(touch);
		return touch;
	}

	public static bool IsPressed(GameObject go)
	{
		for (int i = 0; i < activeTouches.Count; ++i) if (activeTouches[i].pressed == go) return true;
		return false;
	}

	public static void RemoveTouch(int id)
	{
		MouseOrTouch touch;
		if (mTouches.TryGetValue(id, out touch))
		{
			mTouches.Remove(id);
			activeTouches.Remove(touch);
		}
	}

	void Awake() { if (!list.Contains(this)) list.Add(this); }
	void OnEnable() { if (current == null) current = this; if (currentCamera == null) currentCamera = cachedCamera; }
	void OnDisable() { if (current == this) current = null; }
	void OnDestroy() { list.Remove(this); }

	/// <summary>Sends an NGUI event message to every active component of the object that has a method of that name.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !NGUITools.GetActive(go)) return;
		MonoBehaviour[] mbs = go.GetComponents<MonoBehaviour>();
		for (int i = 0; i < mbs.Length; ++i)
		{
			MonoBehaviour mb = mbs[i];
			// Disabled components are skipped here. Unity's SendMessage, which NGUI's Notify uses,
			// also reaches disabled components, and NGUI also limits how deeply notifications may
			// nest.
			if (mb == null || !mb.enabled) continue;
			MethodInfo m = FindMethod(mb.GetType(), funcName, obj);
			if (m == null) continue;
			m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { obj });
		}
	}

	static MethodInfo FindMethod(System.Type type, string name, object obj)
	{
		for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
		{
			foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (m.Name != name) continue;
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 0 && obj == null) return m;
				if (p.Length == 1 && (obj == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(obj))) return m;
			}
		}
		return null;
	}

	/// <summary>A whole tap on the object: press, release and click, with the touch state NGUI gives its handlers.</summary>
	public static void Click(GameObject go)
	{
		if (go == null) return;
		MouseOrTouch prevTouch = currentTouch;
		int prevID = currentTouchID;
		currentTouchID = 0;
		currentTouch = GetTouch(0, true);
		currentTouch.current = go;
		currentTouch.pressed = go;
		currentTouch.totalDelta = Vector2.zero;
		currentTouch.delta = Vector2.zero;
		currentTouch.clickNotification = ClickNotification.Always;
		hoveredObject = go;
		Notify(go, "OnPress", true);
		Notify(go, "OnPress", false);
		if (currentTouch.clickNotification != ClickNotification.None) Notify(go, "OnClick", null);
		RemoveTouch(0);
		currentTouch = prevTouch;
		currentTouchID = prevID;
	}
}
