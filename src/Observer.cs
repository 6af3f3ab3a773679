/*
 * Keeps a list of IObserver objects and calls Update on each in the order they were added.
 * Duplicates are allowed, so an observer added twice is updated twice, and RemoveObserver drops
 * only its first entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class Observer
{
	#region property
	public List< IObserver > observers = new List< IObserver >();
	#endregion
	
	#region constructor
	public Observer()
	{
	}
	#endregion
	
	#region property - external
	public int observerCount
	{
		get
		{
			return observers.Count;
		}
	}
	#endregion
	
	#region public - operation
	public virtual void AddObserver(IObserver observer)
	{
		observers.Add( observer );
	}
	
	public virtual void RemoveObserver(IObserver observer)
	{
		observers.Remove( observer );
	}
	
	public virtual void ClearObservers()
	{
		observers.Clear();
	}
	
	public virtual void NotifyToObserver()
	{
		// Observers must not add or remove entries during this loop, because the foreach
		// enumerator throws if the list changes.
		foreach(IObserver observer in observers)
		{
			observer.Update();
		}
	}
	#endregion
}
