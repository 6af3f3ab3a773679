// Small working replacement for the NGUI widget kit: BetterList<T>, NGUI's growable list with a public buffer.
using System;
using System.Collections.Generic;

public class BetterList<T>
{
	public T[] buffer;
	public int size = 0;

	public delegate int CompareFunc(T left, T right);

	public IEnumerator<T> GetEnumerator()
	{
		if (buffer != null)
			for (int i = 0; i < size; ++i) yield return buffer[i];
	}

	public T this[int i]
	{
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	void AllocateMore()
	{
		T[] newList = (buffer != null) ? new T[Math.Max(buffer.Length << 1, 32)] : new T[32];
		if (buffer != null && size > 0) buffer.CopyTo(newList, 0);
		buffer = newList;
	}

	void Trim()
	{
		if (size > 0)
		{
			if (size < buffer.Length)
			{
				T[] newList = new T[size];
				Array.Copy(buffer, newList, size);
				buffer = newList;
			}
		}
		else buffer = null;
	}

	public void Clear() { if (buffer != null) Array.Clear(buffer, 0, buffer.Length); size = 0; }

	public void Release() { size = 0; buffer = null; }

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length) AllocateMore();
		buffer[size++] = item;
	}

	public void AddRange(IEnumerable<T> items) { foreach (T item in items) Add(item); }

	public void Insert(int index, T item)
	{
		if (buffer == null || size == buffer.Length) AllocateMore();
		if (index > -1 && index < size)
		{
			for (int i = size; i > index; --i) buffer[i] = buffer[i - 1];
			buffer[index] = item;
			++size;
		}
		else Add(item);
	}

	public bool Contains(T item) { return IndexOf(item) != -1; }

	public int IndexOf(T item)
	{
		if (buffer == null) return -1;
		EqualityComparer<T> cmp = EqualityComparer<T>.Default;
		for (int i = 0; i < size; ++i) if (cmp.Equals(buffer[i], item)) return i;
		return -1;
	}

	public bool Remove(T item)
	{
		int index = IndexOf(item);
		if (index < 0) return false;
		RemoveAt(index);
		return true;
	}

	public void RemoveAt(int index)
	{
		if (buffer != null && index > -1 && index < size)
		{
			--size;
			for (int b = index; b < size; ++b) buffer[b] = buffer[b + 1];
			buffer[size] = default(T);
		}
	}

	public T Pop()
	{
		if (buffer != null && size != 0)
		{
			T val = buffer[--size];
			buffer[size] = default(T);
			return val;
		}
		return default(T);
	}

	public T[] ToArray() { Trim(); return buffer ?? new T[0]; }

	public void Sort(CompareFunc comparer)
	{
		if (buffer == null || size < 2) return;
		Array.Sort(buffer, 0, size, Comparer<T>.Create((a, b) => comparer(a, b)));
	}
}
