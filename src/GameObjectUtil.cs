using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Child lookups by name or component, and attaching an object under a parent at its origin.
/// </summary>
public static class GameObjectUtil
{
	/// <summary>
	/// The object named name among root and its descendants (depth first), or null.
	/// </summary>
	public static Transform FindChildByName(Transform root, string name)
	{
		if (null == root)
			return null;
		if (root.name == name)
			return root;

		for (int i = 0; i < root.childCount; ++i)
		{
			Transform found = FindChildByName(root.GetChild(i), name);
			if (null != found)
				return found;
		}
		return null;
	}

	public static GameObject FindChildByName(GameObject root, string name)
	{
		if (null == root)
			return null;
		Transform found = FindChildByName(root.transform, name);
		return (null != found) ? found.gameObject : null;
	}

	public static T FindChildComponentByName<T>(this Transform root, string name) where T : Component
	{
		Transform found = FindChildByName(root, name);
		return (null != found) ? found.GetComponent<T>() : null;
	}

	public static T FindChildComponentByName<T>(GameObject root, string name) where T : Component
	{
		return (null != root) ? FindChildComponentByName<T>(root.transform, name) : null;
	}

	/// <summary>
	/// The first T on root or below it, inactive children included.
	/// </summary>
	public static T FindChildInComponent<T>(this Transform root)
	{
		if (null == root)
			return default(T);
		return root.GetComponentInChildren<T>(true);
	}

	public static void FindChildInComponents<T>(Transform root, List<T> list)
	{
		if (null == root || null == list)
			return;
		list.AddRange(root.GetComponentsInChildren<T>(true));
	}

	/// <summary>
	/// Parents child under parent at its origin, unit scale and no rotation.
	/// </summary>
	public static void AttachObject(GameObject parent, GameObject child)
	{
		AttachObjectEx(parent, child, false);
	}

	/// <summary>
	/// As AttachObject; with changeLayer the child's tree takes the parent's layer. False when
	/// either object is missing.
	/// </summary>
	public static bool AttachObjectEx(GameObject parent, GameObject child, bool changeLayer = false)
	{
		if (null == parent || null == child)
			return false;

		Transform t = child.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;

		if (changeLayer)
			SetLayer(t, parent.layer);
		return true;
	}

	static void SetLayer(Transform t, int layer)
	{
		t.gameObject.layer = layer;
		for (int i = 0; i < t.childCount; ++i)
			SetLayer(t.GetChild(i), layer);
	}
}
