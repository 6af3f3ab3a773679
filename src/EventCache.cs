/*
 * Runs queued IEvent objects one at a time, oldest first. Update starts the head of the queue only
 * when nothing is running and hands it OnFinish. The event calls OnFinish when done, which clears
 * current so the next Update can start the following event. Break stops the running event and can
 * also drop the queue, while Clear drops only the queue.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventCache
{
	#region property
	protected List< IEvent > cache;
	protected IEvent current;
	#endregion
	
	#region constructor
	public EventCache(int capacity = 16)
	{
		cache = new List< IEvent >( capacity );
	}
	#endregion
	
	#region property - external
	public int count
	{
		get
		{
			return cache.Count;
		}
	}
	#endregion
	
	#region public - operator
	public void Add(IEvent _event)
	{
		if( null != _event )
		{
			cache.Add( _event );
		}
	}
	
	public void Break(bool isAll)
	{
		if( null != current )
		{
			current.Break();
		}
		current = null;
		if( isAll )
		{
			cache.Clear();
		}
	}
	
	public void Clear()
	{
		cache.Clear();
	}
	
	public void Update()
	{
		if( null != current )
		{
			return;
		}
		
		if( 0 < cache.Count )
		{
			current = cache[ 0 ];
			cache.Remove( current );
			if( null != current )
			{
				current.Active( OnFinish );
			}
		}
	}
	#endregion
	
	#region private - event handler
	void OnFinish(IEvent _event)
	{
		if( current != _event ) {
			Debug.LogErrorFormat("[EVENT.CACHE] event finish error!");
			Debug.Break();
		}
		// Cleared even after a mismatch, so the queue keeps moving.
		current = null;
	}
	#endregion
}
