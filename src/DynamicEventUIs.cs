/*
 * Tracks the event panels on screen and keeps them in step with the owning DynamicEventManager's
 * event data. Adding a panel passes it its event, possibly null, through SetInfo and then calls
 * SetUI. Update refreshes only active panels whose event is missing or no longer active.
 * UI_Refresh reloads and refreshes every panel of one type.
 */
using UnityEngine;
using System.Collections.Generic;

public class DynamicEventUIs
{
    List<DynamicEventUI> m_eventUIList;

    public DynamicEventUIs() { m_eventUIList = new List<DynamicEventUI>(); }

    public DynamicEventManager m_Mgr { get; set; }

    public void Initialize(DynamicEventManager manager)
    {
        m_Mgr = manager;

        if (m_eventUIList != null)
        {
            m_eventUIList.Clear();
        }

        // The list is cleared and then replaced, so panels added before a re-Initialize are
        // dropped.
        m_eventUIList = new List<DynamicEventUI>();
    }

    public void Destroy()
    {
        if (m_eventUIList != null)
        {
            m_eventUIList.Clear();
        }

        m_eventUIList = null;
    }

    public void Update()
    {
        for (int i = 0; i < m_eventUIList.Count; i++)
        {
            if (m_eventUIList[i].gameObject.activeSelf)
            {
                DynamicEvent data = m_Mgr.GetEventData(m_eventUIList[i].eventType);

                // data is null when no event of that type is registered, and the panel is then
                // treated as inactive.
                if(data == null || !data.IsActive())
                {
                    m_eventUIList[i].Refresh();
                }
            }
        }
    }

    public void UI_AddEventData(DynamicEventUI data)
    {
        m_eventUIList.Add(data);

        DynamicEvent eventData = m_Mgr.GetEventData(data.eventType);

        data.SetInfo( data.eventType, eventData );
        data.SetUI();
    }

    public void UI_RemoveEventData(DynamicEventUI data)
    {
        if (m_eventUIList.Contains(data))
        { 
            m_eventUIList.Remove(data);
        }
    }

    public void UI_RefreshAll()
    {
        for(int i=0; i<m_eventUIList.Count; ++i)
        {
            m_eventUIList[i].Refresh();
        }
    }

    public void UI_Refresh(DynamicEvent.Type eType)
    {
        for (int i = 0; i < m_eventUIList.Count; i++)
        {
            if(eType == m_eventUIList[i].eventType)
            {
                // Several panels can share a type. Each one gets the event looked up again, or
                // null when none is registered.
                m_eventUIList[i].SetInfo(eType, m_Mgr.GetEventData<DynamicEvent>(eType));
                m_eventUIList[i].Refresh();
            }
        }
    }
}
