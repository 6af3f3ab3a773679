/*
 * Keeps at most one DynamicEvent per event type in a dictionary and owns a DynamicEventUIs helper
 * that tracks event panels. Initialize must run before Update or any UI_ call, because it creates
 * the helper and gives it this manager for event lookups; until then those calls do nothing.
 * Destroy tears down the helper and empties the dictionary but keeps the dictionary object, so
 * Initialize can run again.
 */
using UnityEngine;
using System.Collections.Generic;



public class DynamicEventManager : Singleton<DynamicEventManager>
{
    /// <summary>
    /// 로딩 프로세스를 위함, 너무 프로세스마다 싱글턴 클래스를 남발해서 UI 매니저와 합침 
    /// </summary>
    DynamicEventUIs m_UI = null;
    Dictionary<DynamicEvent.Type, DynamicEvent> m_eventList = null;

    public DynamicEventManager() { m_eventList = new Dictionary<DynamicEvent.Type, DynamicEvent>(); }

    public void Initialize()
    {
        m_UI = new DynamicEventUIs();
        m_UI.Initialize(this);


        if(m_eventList != null)
        {
            m_eventList.Clear();
        }
    }

    public void Destroy()
    {
        if (m_UI != null)
        {
            m_UI.Destroy();
        }

        m_UI = null;

        if (m_eventList != null)
        {
            m_eventList.Clear();
        }
    }

    public void Update()
    {
        if(m_UI != null)
        {
            m_UI.Update();
        }
    }

    public void AddEvent(DynamicEvent.Type eType, DynamicEvent data)
    {
        if (m_eventList != null)
        {
            // Dictionary.Add throws ArgumentException when the type is already registered, so
            // replacing an event needs RemoveEventData first.
            m_eventList.Add(eType, data);
        }
    }

    public void RemoveEventData(DynamicEvent.Type eType)
    {
        if(m_eventList.ContainsKey(eType))
        {
            m_eventList.Remove(eType);
        }
    }

    public void ClearEventData()
    {
        if(m_eventList != null)
        {
            m_eventList.Clear();
        }
    }

    public DynamicEvent GetEventData(DynamicEvent.Type eType)
    {
       if(!m_eventList.ContainsKey(eType))
            return null;

        return m_eventList[eType];
    }

    public T GetEventData<T>(DynamicEvent.Type eType) where T : DynamicEvent
    {
        // The as cast returns null when the stored event is not a T, the same result as for an
        // unregistered type.
        if (m_eventList.ContainsKey(eType))
            return m_eventList[eType] as T;

        return default(T);
    }

    public bool IsActive(DynamicEvent.Type eType)
    {
        DynamicEvent data = GetEventData(eType);

        if (data == null)
            return false;

        return data.IsActive();
    }

    public void UI_Refresh(DynamicEvent.Type eType)
    {
        if (m_UI != null)
        {
            m_UI.UI_Refresh(eType);
        }
    }

    public void UI_AddEventData(DynamicEventUI data)
    {
        if (m_UI != null)
        {
            m_UI.UI_AddEventData(data);
        }
    }

    public void UI_RemoveEventData(DynamicEventUI data)
    {
        if (m_UI != null)
        {
            m_UI.UI_RemoveEventData(data);
        }
    }
}
