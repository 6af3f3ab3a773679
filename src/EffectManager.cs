using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The in-game effects (on the stadium's "EffectManager" object): each EffectType has one
/// effect object, loaded from its path the first time, that is placed and switched on when it
/// plays and off when it stops.
/// </summary>
public class EffectManager : MonoBehaviour
{
	readonly Dictionary<EffectType, GameObject> effects = new Dictionary<EffectType, GameObject>();
	readonly Dictionary<EffectType, string> paths = new Dictionary<EffectType, string>();

	public void Initialize()
	{
		StopEffect();
	}

	GameObject Get(EffectType type)
	{
		GameObject go;
		if (effects.TryGetValue(type, out go) && go != null)
			return go;
		string path;
		GameObject prefab = paths.TryGetValue(type, out path) ? Resources.Load<GameObject>(path) : null;
		go = prefab != null ? Instantiate(prefab) : new GameObject("Effect_" + type);
		go.transform.parent = transform;
		go.SetActive(false);
		effects[type] = go;
		return go;
	}

	public bool IsPlaying(EffectType type)
	{
		GameObject go;
		return effects.TryGetValue(type, out go) && go != null && go.activeSelf;
	}

	public void PlayEffect(EffectType type)
	{
		GameObject go = Get(type);
		go.SetActive(false);
		go.SetActive(true);
	}

	/// <summary>Plays the effect loaded from path (remembered for the type).</summary>
	public void PlayEffect(EffectType type, string path)
	{
		string old;
		if (!paths.TryGetValue(type, out old) || old != path)
		{
			paths[type] = path;
			GameObject go;
			if (effects.TryGetValue(type, out go) && go != null)
				Destroy(go);
			effects.Remove(type);
		}
		PlayEffect(type);
	}

	public void PlayEffectByPos(EffectType type, Vector3 position)
	{
		GameObject go = Get(type);
		go.transform.position = position;
		go.SetActive(false);
		go.SetActive(true);
	}

	public void StopEffect(EffectType type)
	{
		GameObject go;
		if (effects.TryGetValue(type, out go) && go != null)
			go.SetActive(false);
	}

	public void StopEffect()
	{
		foreach (GameObject go in effects.Values)
			if (go != null) go.SetActive(false);
	}

	public void Destroy()
	{
		foreach (GameObject go in effects.Values)
			if (go != null) Destroy(go);
		effects.Clear();
	}
}
