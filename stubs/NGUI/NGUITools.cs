// Small working replacement for the NGUI widget kit: NGUITools, helpers acting on the engine stand-in's objects.
using System.Collections.Generic;
using UnityEngine;

static public class NGUITools
{
	/// <summary>The component of type T the object already has, without adding one (null when none).</summary>
	static public T GetExisting<T>(GameObject go) where T : class
	{
		if (go == null) return null;
		Component[] comps = go.GetComponents<Component>();
		for (int i = 0; i < comps.Length; ++i)
		{
			T t = comps[i] as T;
			if (t != null) return t;
		}
		return null;
	}

	static public T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		return FindInParents<T>(go.transform);
	}

	static public T FindInParents<T>(Transform trans) where T : Component
	{
		while (trans != null)
		{
			T comp = GetExisting<T>(trans.gameObject);
			if (comp != null) return comp;
			trans = trans.parent;
		}
		return null;
	}

	static public bool GetActive(Behaviour mb)
	{
		return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
	}

	static public bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	static public void SetActive(GameObject go, bool state) { SetActive(go, state, true); }

	/// <summary>
	/// compatibilityMode is ignored and only go.SetActive runs. NGUI's SetActive uses that flag
	/// when it activates the object's hierarchy.
	/// </summary>
	static public void SetActive(GameObject go, bool state, bool compatibilityMode)
	{
		if (go == null) return;
		go.SetActive(state);
	}

	static public void SetActiveSelf(GameObject go, bool state)
	{
		if (go != null && go.activeSelf != state) go.SetActive(state);
	}

	static public void SetActiveChildren(GameObject go, bool state)
	{
		Transform t = go.transform;
		for (int i = 0, imax = t.childCount; i < imax; ++i) t.GetChild(i).gameObject.SetActive(state);
	}

	static public GameObject AddChild(GameObject parent) { return AddChild(parent, true); }

	/// <summary>
	/// The undo argument is ignored. When it is true, NGUI registers the new object with Undo in
	/// the editor.
	/// </summary>
	static public GameObject AddChild(GameObject parent, bool undo)
	{
		GameObject go = new GameObject();
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	static public GameObject AddChild(GameObject parent, GameObject prefab)
	{
		// Made under the parent, so its Awake/OnEnable already see the hierarchy they belong to.
		GameObject go = parent != null ? Object.Instantiate(prefab, parent.transform, false) : Object.Instantiate(prefab);
		if (go != null)
		{
			go.name = prefab.name;
			if (parent != null)
			{
				Transform t = go.transform;
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;
				go.layer = parent.layer;
			}
		}
		return go;
	}

	static public T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent);
		go.name = typeof(T).Name;
		return go.AddComponent<T>();
	}

	static public T AddMissingComponent<T>(this GameObject go) where T : Component
	{
		T comp = GetExisting<T>(go);
		if (comp == null) comp = go.AddComponent<T>();
		return comp;
	}

	/// <summary>
	/// Object.Destroy is used even outside play mode, where NGUI calls DestroyImmediate instead.
	/// </summary>
	static public void Destroy(Object obj)
	{
		if (obj == null) return;
		if (obj is Transform) obj = (obj as Transform).gameObject;
		if (obj is GameObject) (obj as GameObject).transform.parent = null;
		Object.Destroy(obj);
	}

	static public void DestroyImmediate(Object obj)
	{
		if (obj != null) Object.DestroyImmediate(obj);
	}

	static public void DestroyChildren(this Transform t)
	{
		// Each child is detached before Object.Destroy, because that destroy is deferred and this
		// loop waits for childCount to fall. NGUI does this only in play mode and otherwise calls
		// DestroyImmediate.
		while (t.childCount != 0)
		{
			Transform child = t.GetChild(0);
			child.parent = null;
			Object.Destroy(child.gameObject);
		}
	}

	static public void MarkParentAsChanged(GameObject go)
	{
		UIRect[] rects = go.GetComponentsInChildren<UIRect>();
		for (int i = 0, imax = rects.Length; i < imax; ++i) rects[i].ParentHasChanged();
	}

	/// <summary>
	/// This does nothing, while NGUI marks the object dirty in the editor so that its changes are
	/// saved.
	/// </summary>
	static public void SetDirty(Object obj) { }

	/// <summary>The widgets have no collider in this stand-in; a widget is tapped through its handlers.</summary>
	static public void AddWidgetCollider(GameObject go) { AddWidgetCollider(go, false); }

	static public void AddWidgetCollider(GameObject go, bool considerInactive) { }

	static public int CalculateNextDepth(GameObject go)
	{
		int depth = -1;
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
		for (int i = 0, imax = widgets.Length; i < imax; ++i) depth = Mathf.Max(depth, widgets[i].depth);
		return depth + 1;
	}

	static public bool IsChild(Transform parent, Transform child)
	{
		if (parent == null || child == null) return false;
		while (child != null)
		{
			if (child == parent) return true;
			child = child.parent;
		}
		return false;
	}

	static public string GetHierarchy(GameObject obj)
	{
		if (obj == null) return "";
		string path = obj.name;
		while (obj.transform.parent != null)
		{
			obj = obj.transform.parent.gameObject;
			path = obj.name + "\\" + path;
		}
		return path;
	}

	static Vector2 mScreenSize = new Vector2(1280f, 720f);

	/// <summary>The screen size in pixels.</summary>
	static public Vector2 screenSize
	{
		get
		{
			int w = Screen.width, h = Screen.height;
			if (w > 0 && h > 0) { mScreenSize.x = w; mScreenSize.y = h; }
			return mScreenSize;
		}
	}

	/// <summary>The screen size in pixels, read the same way as screenSize.</summary>
	static public Vector2 screenSizeEx { get { return screenSize; } }
}
