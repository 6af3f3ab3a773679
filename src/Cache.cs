/*
 * Wraps a Dictionary so that Add overwrites an existing key instead of throwing. Find returns
 * default(TValue) for a missing key, so a stored default and an absent key give the same result.
 */
using System.Collections.Generic;

public class Cache< TKey, TValue >
{
	#region property
	public Dictionary< TKey, TValue > values { get; private set; }
	#endregion

	#region constructor
	public Cache(int capacity = 16)
	{
		values = new Dictionary< TKey, TValue >( capacity );
	}
	#endregion

	#region public - operation
	public void Add(TKey key, TValue value)
	{
		if( values.ContainsKey( key ) )
		{
			Remove( key );
		}
		values.Add( key, value );
	}

	public TValue Find(TKey key)
	{
		TValue value;
		values.TryGetValue( key, out value );
		return value;
	}
	
	public bool Remove(TKey key)
	{
		return values.Remove( key );
	}
	
	public void Clear()
	{
		values.Clear();
	}
	#endregion
	
	#region property - external
	public int Count
	{
		get
		{
			return values.Count;
		}
	}
	#endregion
}
