/*
 * Static wrapper around a single UIRefresh instance. Initialize must run first, because every
 * other call does nothing while main is null. Register stores an action with zero to two bound
 * arguments under the hash of a string key and a refresh type, and Action passes a type on to it.
 */
using System;

public static class RefreshUI
{
	private static UIRefresh main = null;

	public static void Initialize()
	{
		if(main == null)
			main = new UIRefresh();
	}

	public static void Destroy()
	{
		if(main != null)
		{
			main.Clear();
			main = null;
		}
	}

	public static void Register(string key, RefreshType type, Action action, bool isOnlyOne = false)
	{
		// Only string.GetHashCode of the key is passed, so two keys with equal hashes are
		// indistinguishable to UIRefresh.
		if(main != null)
			main.Register(key.GetHashCode(), new UIRefresh.UIAction((int)type, action, isOnlyOne));
	}

	public static void Register<T>(string key, RefreshType type, Action<T> action, T arg, bool isOnlyOne = false)
	{
		if(main != null)
			main.Register(key.GetHashCode(), new UIRefresh.UIAction<T>((int)type, action, arg, isOnlyOne));
	}

	public static void Register<T1, T2>(string key, RefreshType type, Action<T1, T2> action, T1 arg1, T2 arg2, bool isOnlyOne = false)
	{
		if(main != null)
			main.Register(key.GetHashCode(), new UIRefresh.UIAction<T1, T2>((int)type, action, arg1, arg2, isOnlyOne));
	}

	public static void Remove(string key)
	{
		if(main != null)
			main.Remove(key.GetHashCode());
	}

	public static void Remove()
	{
		if(main != null)
			main.Remove();
	}

	public static void Clear()
	{
		if(main != null)
			main.Clear();
	}

	public static void Action(RefreshType type)
	{
		if(main != null)
			main.Action((int)type);
	}
}
