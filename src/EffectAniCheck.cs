/*
 * Holds a list of NGUI EventDelegate callbacks and runs them all when End_Animation is called. The
 * Add and Remove helpers only edit that list.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectAniCheck : MonoBehaviour
{
	public List<EventDelegate> onEvent;
    /// <summary>
    /// Every method here does nothing while onEvent is null. None of them creates the list, so it
    /// must already be assigned, for example by serialization.
    /// </summary>
    public void End_Animation()
    {
        if (onEvent != null)
        {
            EventDelegate.Execute(onEvent);
        }
    }

	public void AddEvent(MonoBehaviour target, string methodName)
	{
		if (onEvent != null)
		{
			onEvent.Add(new EventDelegate(target,methodName));
		}
	}
	
	public void AddEvent(EventDelegate events)
	{
		if (onEvent != null)
		{
			onEvent.Add(events);
		}
	}
	
	public void RemoveEvent(int index = 0)
	{
		if(onEvent != null)
		{
			onEvent.RemoveAt(index);
		}
	}
	
	public void RemoveEvent(MonoBehaviour target, string methodName)
	{
		if(onEvent != null)
		{
			onEvent.Remove(new EventDelegate(target,methodName));
		}
	}
	
	public void RemoveEvent(EventDelegate events)
	{
		if(onEvent != null)
		{
			onEvent.Remove(events);
		}
	}

	public void RemoveEventAll()
	{
		if(onEvent != null && 0 < onEvent.Count)
		{
			onEvent.Clear();
		}
	}
}
