/*
 * Actions are kept in one list per key. Register appends to that key's list. Action(type) runs the
 * matching actions of all keys, in dictionary order and then list order. Remove(key) drops one
 * key, while Remove() and Clear() drop every key.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Refresh actions registered by key; Action(type) runs every action of that refresh type. An
/// "only one" action replaces the key's earlier actions of its type.
/// </summary>
public class UIRefresh
{
	public class UIAction
	{
		public int type { get; private set; }
		public bool isOnlyOne { get; private set; }
		Action action;

		public UIAction(int type, Action action, bool isOnlyOne)
		{
			this.type = type;
			this.action = action;
			this.isOnlyOne = isOnlyOne;
		}

		public virtual void Invoke()
		{
			if (null != action)
				action();
		}
	}

	public class UIAction<T> : UIAction
	{
		Action<T> action;
		T arg;

		/// <summary>
		/// The base gets a null action, so only this override's Invoke calls the typed delegate
		/// with the stored argument.
		/// </summary>
		public UIAction(int type, Action<T> action, T arg, bool isOnlyOne) : base(type, null, isOnlyOne)
		{
			this.action = action;
			this.arg = arg;
		}

		public override void Invoke()
		{
			if (null != action)
				action(arg);
		}
	}

	public class UIAction<T1, T2> : UIAction
	{
		Action<T1, T2> action;
		T1 arg1;
		T2 arg2;

		public UIAction(int type, Action<T1, T2> action, T1 arg1, T2 arg2, bool isOnlyOne) : base(type, null, isOnlyOne)
		{
			this.action = action;
			this.arg1 = arg1;
			this.arg2 = arg2;
		}

		public override void Invoke()
		{
			if (null != action)
				action(arg1, arg2);
		}
	}

	Dictionary<int, List<UIAction>> dicAction = new Dictionary<int, List<UIAction>>();

	public void Register(int key, UIAction action)
	{
		List<UIAction> list;
		if (!dicAction.TryGetValue(key, out list))
		{
			list = new List<UIAction>();
			dicAction.Add(key, list);
		}

		// Only this key's list is filtered: an only-one action of type 2 under key 5 leaves the
		// type-2 actions of other keys registered.
		if (action.isOnlyOne)
			list.RemoveAll(a => a.type == action.type);
		list.Add(action);
	}

	public void Remove(int key)
	{
		dicAction.Remove(key);
	}

	public void Remove()
	{
		dicAction.Clear();
	}

	public void Clear()
	{
		dicAction.Clear();
	}

	public void Action(int type)
	{
		// A copy, since an action may register or remove others.
		var run = new List<UIAction>();
		foreach (var list in dicAction.Values)
			run.AddRange(list.FindAll(a => a.type == type));

		foreach (UIAction action in run)
			action.Invoke();
	}
}
