using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses instances of one prefab. AddChild hands out an instance under a parent; Remove takes an
/// instance (or every instance under a parent) back, hidden under the pool's object, and says whether it took any.
/// </summary>
public class GameObjectPool : MonoBehaviour
{
	[SerializeField] GameObject prefab;	// set in the prefab holding the pool, or by MakeComponent
	int growSize = 1;
	readonly Stack<GameObject> free = new Stack<GameObject>();
	readonly List<GameObject> used = new List<GameObject>();

	/// <summary>
	/// Adds a pool to goHost with size instances made ahead; it grows by growSize when empty.
	/// </summary>
	public static GameObjectPool MakeComponent(GameObject goHost, GameObject prefab, int size = 10, int growSize = 5)
	{
		if (null == goHost)
			return null;

		GameObjectPool pool = goHost.AddComponent<GameObjectPool>();
		pool.prefab = prefab;
		pool.growSize = Mathf.Max(1, growSize);
		pool.Grow(size);
		return pool;
	}

	void Grow(int count)
	{
		if (null == prefab)
			return;

		for (int i = 0; i < count; ++i)
		{
			GameObject go = Object.Instantiate(prefab);
			go.name = prefab.name;
			GameObjectUtil.AttachObject(gameObject, go);
			go.SetActive(false);
			free.Push(go);
		}
	}

	public GameObject AddChild(GameObject goParent)
	{
		while (free.Count > 0 && null == free.Peek())
			free.Pop();
		if (0 == free.Count)
			Grow(growSize);
		if (0 == free.Count)
			return null;

		GameObject go = free.Pop();
		GameObjectUtil.AttachObject(null != goParent ? goParent : gameObject, go);
		go.SetActive(true);
		used.Add(go);
		return go;
	}

	/// <summary>
	/// go itself when it came from this pool, else every instance under go.
	/// </summary>
	public bool Remove(GameObject go)
	{
		List<GameObject> items = Take(go);
		foreach (GameObject item in items)
		{
			item.SetActive(false);
			GameObjectUtil.AttachObject(gameObject, item);
			free.Push(item);
		}
		return 0 < items.Count;
	}

	/// <summary>
	/// As Remove, but the instances are destroyed.
	/// </summary>
	public void Delete(GameObject go)
	{
		foreach (GameObject item in Take(go))
			Object.Destroy(item);
	}

	List<GameObject> Take(GameObject go)
	{
		var list = new List<GameObject>();
		if (null == go)
			return list;

		if (used.Remove(go))
		{
			list.Add(go);
			return list;
		}

		for (int i = used.Count - 1; i >= 0; --i)
		{
			GameObject item = used[i];
			if (null == item)
				used.RemoveAt(i);
			else if (item.transform.IsChildOf(go.transform))
			{
				used.RemoveAt(i);
				list.Add(item);
			}
		}
		return list;
	}
}
