/*
 * Keeps one int per key, with DISABLE (-1) meaning off; a key never set reads as DISABLE and
 * counts as disabled, and Disable only affects keys already stored.
 */
using System.Collections.Generic;

public class StaffListState<T>
{
	public const int DISABLE = -1;

	protected Dictionary<T, State<T>> dic = new Dictionary<T, State<T>>();

	public class State<T>
	{
		public T type;
		public int value;

		public State(int value)
		{
			this.value = value;
		}

		public bool isDisable
		{
			get { return value == -1 ? true : false; }
		}
	}

	public virtual int this[T type]
	{
		get { return dic.ContainsKey(type) ? dic[type].value : DISABLE; }
	}

	private void Add(T type, int value = DISABLE)
	{
		if( dic.ContainsKey(type) )
		{
			dic[type].value = value;
		}
		else
		{
			dic.Add(type, new State<T>(value));
		}
	}

	public bool IsDisable(T type)
	{
		return dic.ContainsKey(type) ? dic[type].isDisable : true;
	}

	public void Disable(T type)
	{
		if(dic.ContainsKey(type))
		{
			dic[type].value = DISABLE;
		}
	}

	/// <summary>
	/// Inserts or overwrites; nothing here removes an entry once created.
	/// </summary>
	public virtual void SetValue(T type, int value = DISABLE)
	{
		if(!dic.ContainsKey(type))
		{
			Add(type, value);
		}
		else
		{
			dic[type].value = value;
		}
	}
}
