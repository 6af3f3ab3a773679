/*
 * Base MonoBehaviour for event panels. eventType selects which registered event the panel shows,
 * and DynamicEventUIs calls the virtual hooks.
 */
using UnityEngine;

public class DynamicEventUI : MonoBehaviour
{
    public DynamicEvent.Type eventType;

    public virtual void Init()
    {
    }

    public virtual void SetInfo( DynamicEvent.Type eType, DynamicEvent data )
    {
    }

    public virtual void Refresh()
    {
    }

    public virtual void SetUI()
    {
    }
}
