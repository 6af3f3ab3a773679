/*
 * Roulette event that is active while at least one of its two flags is set. Both flags have public
 * setters, so clearing both later makes the event inactive without removing it from the manager.
 */
using UnityEngine;

public class RouletteEvent : DynamicEvent
{
    public RouletteEvent(bool isEventRoulette, bool isFreeRoulette) : base(Type.Roulette)
    {
        this.isEventRoulette = isEventRoulette;
        this.isFreeRoulette = isFreeRoulette;
        LOG("[EVENT] {0} : {1}, {2}", type, isFreeRoulette, isEventRoulette);
    }

    /// <summary>
    /// 무료 룰렛 체크
    /// </summary>
    public bool isFreeRoulette { get; set; }

    /// <summary>
    /// 이벤트 룰렛 체크
    /// </summary>
    public bool isEventRoulette { get; set; }

    public override bool IsActive()
    {
        if (this.isEventRoulette || this.isFreeRoulette)
            return true;
        else
            return false;
    }
}
