/*
 * Shows a roulette event entry. It registers with the dynamic event manager on Start and stores
 * the event given to SetInfo. On Refresh it hides itself unless that event is active; otherwise it
 * labels itself as an event or free roulette.
 */
using UnityEngine;

public class EventUIRoulette : DynamicEventUI
{
    public RouletteEvent m_data;

    public override void Init()
    {
    }

    public override void SetInfo(DynamicEvent.Type eType, DynamicEvent data)
    {
        if (null == data)
        {
            gameObject.SetActive(false);
            return;
        }

        eventType = eType;
        // The as cast leaves m_data null for any other event type, and SetUI then hides the entry.
        m_data = data as RouletteEvent;
    }

    public override void Refresh()
    {
        SetUI();
    }

    public override void SetUI()
    {
        if (null == m_data || false == m_data.IsActive())
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);

        SetRouletteUI();
    }

    void Start()
    {
        DynamicEventManager.Inst.UI_AddEventData(this);
    }

    void OnDestroy()
    {
        DynamicEventManager.Inst.UI_RemoveEventData(this);

        if (null != m_data)
        {
            m_data = null;
        }
    }

    void SetRouletteUI()
    {
        int stringID = 0;

        // Event roulette takes precedence when both flags are set; with neither, ID 0 is passed to
        // the label.
        if (m_data.isEventRoulette)
            stringID = 900301;
        else if (m_data.isFreeRoulette)
            stringID = 942013;
        UIUtil.SetLabel(gameObject, "Label_RouletteEvent", stringID);
    }
}
