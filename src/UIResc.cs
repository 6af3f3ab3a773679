using UnityEngine;

/// <summary>
/// A UI prefab reference: a path under Resources (or the loaded asset bundles), or a prefab already
/// held by the caller. isStatic marks a resource that is kept when the unstatic bundles are unloaded.
/// </summary>
[System.Serializable]
public class UIResc
{
	public string path = "";
	public Object prefab;
	public bool isStatic = true;

	public UIResc() { }
	public UIResc(string path) : this(path, true) { }
	public UIResc(string path, bool bStatic) { this.path = path; isStatic = bStatic; }
	public UIResc(string path, Object prefab) { this.path = path; this.prefab = prefab; }
	public UIResc(Object prefab) : this(prefab, true) { }
	public UIResc(Object prefab, bool bStatic) { this.prefab = prefab; isStatic = bStatic; if (prefab != null) path = prefab.name; }

	public bool isValid { get { return prefab != null || !string.IsNullOrEmpty(path); } }

	/// <summary>
	/// The prefab object: the one given, else the one loaded from path.
	/// </summary>
	public GameObject GetObject()
	{
		if (prefab != null)
		{
			if (prefab is GameObject) return (GameObject)prefab;
			if (prefab is Component) return ((Component)prefab).gameObject;
		}
		if (string.IsNullOrEmpty(path))
			return null;
		return AssetLoader.LoadAsset<GameObject>(path, isStatic);
	}

	public override string ToString()
	{
		return path;
	}
}
