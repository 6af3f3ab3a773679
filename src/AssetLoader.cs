/*
 * Serves asset requests from asset bundles read out of Config.assetBundleDir, and falls back to
 * Resources when no bundle is registered under the key or the bundle does not hold the asset.
 * Loaded bundles sit in one shared dictionary, keyed by a lowercased file name and flagged static
 * or not. A bundle must be loaded through LoadAssetBundle before any asset can come from it.
 * UnloadUnstaticBundle disposes only the non-static bundles, and UnloadAll disposes all of them.
 */
using System.Collections.Generic;
using System.IO;
using Garlania.AssetBundle;
using UnityEngine;

/// <summary>
/// Loads assets from the patched asset bundles when one is loaded under the name, else from
/// Resources. A bundle path and an asset name join as "bundle/name". Static bundles stay loaded
/// until UnloadAll; the others go with UnloadUnstaticBundle.
/// </summary>
public static class AssetLoader
{
	static Dictionary<string, AssetBundleObject> bundles = new Dictionary<string, AssetBundleObject>();

	public static bool LoadAssetBundle(string name, bool isStatic)
	{
		// Keys drop the folder and extension and are lowercased, so "Bundles/UI.unity3d" and "ui"
		// share the key "ui". Loading a second time returns true and keeps the first static flag.
		string key = BundleKey(name);
		if (bundles.ContainsKey(key))
			return true;

		string file = Path.Combine(Config.assetBundleDir, name);
		if (!File.Exists(file))
			return false;

		AssetBundle bundle = AssetBundle.LoadFromFile(file);
		if (null == bundle)
		{
			Debug.LogErrorFormat("[ASSET] bundle({0}) load failed!", name);
			return false;
		}

		bundles.Add(key, new AssetBundleObject(bundle, isStatic));
		return true;
	}

	public static T LoadAsset<T>(string path) where T : Object
	{
		return LoadAsset<T>(path, true);
	}

	public static T LoadAsset<T>(string path, bool isStatic) where T : Object
	{
		if (string.IsNullOrEmpty(path))
			return null;

		// Only a slash after the first character splits the path. For example, "ui/items/sword"
		// asks bundle "ui" for "items/sword", and on a miss Resources is searched with the whole
		// path.
		int slash = path.IndexOf('/');
		if (0 < slash)
		{
			T asset = LoadFromBundle<T>(path.Substring(0, slash), path.Substring(slash + 1));
			if (null != asset)
				return asset;
		}
		return Resources.Load<T>(path);
	}

	public static T LoadAsset<T>(string bundle, string name) where T : Object
	{
		T asset = LoadFromBundle<T>(bundle, name);
		if (null != asset)
			return asset;
		return Resources.Load<T>(string.IsNullOrEmpty(bundle) ? name : bundle + "/" + name);
	}

	public static T LoadAssetWithInstantiate<T>(string path) where T : Object
	{
		T asset = LoadAsset<T>(path);
		return (null != asset) ? Object.Instantiate(asset) : null;
	}

	public static T LoadAssetWithInstantiate<T>(string bundle, string name) where T : Object
	{
		T asset = LoadAsset<T>(bundle, name);
		return (null != asset) ? Object.Instantiate(asset) : null;
	}

	public static void UnloadUnstaticBundle()
	{
		var keys = new List<string>();
		foreach (var pair in bundles)
		{
			if (!pair.Value.isStatic)
				keys.Add(pair.Key);
		}
		// Keys are gathered first because removing entries from the dictionary while enumerating
		// it would throw.
		foreach (string key in keys)
		{
			bundles[key].Dispose();
			bundles.Remove(key);
		}
	}

	public static void UnloadAll()
	{
		foreach (var pair in bundles)
			pair.Value.Dispose();
		bundles.Clear();
	}

	static string BundleKey(string name)
	{
		return Path.GetFileNameWithoutExtension(name).ToLowerInvariant();
	}

	static T LoadFromBundle<T>(string bundle, string name) where T : Object
	{
		AssetBundleObject obj;
		if (string.IsNullOrEmpty(bundle) || !bundles.TryGetValue(BundleKey(bundle), out obj) || null == obj.assetBundle)
			return null;
		// Only the last path segment names the asset inside the bundle, so "items/sword" loads
		// "sword".
		return obj.assetBundle.LoadAsset<T>(Path.GetFileName(name));
	}
}
