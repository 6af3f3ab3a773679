/*
 * Generic timed event for any DynamicEvent type. It carries a value, an optional limit and the
 * starting remaining seconds, and stays active until its expiry timer reports expiry.
 */
using UnityEngine;

public class PeriodEvent : DynamicEvent
{
    private ExpireTimer expireTimer;    

    /// <summary>
    /// 생성자
    /// </summary>
    public PeriodEvent(DynamicEvent.Type type, int value, int remainSecond) : this(type, value, 0, remainSecond) { }
    /// <summary>
    /// 생성자
    /// </summary>
    public PeriodEvent(DynamicEvent.Type type, int value, int valueLimit, int remainSecond) : base(type)
    {
        this.value = value;
        this.valueLimit = valueLimit;
        // The shorter constructor passes 0 for valueLimit. remainSecond keeps the value given at
        // construction and does not change as time passes.
        this.remainSecond = remainSecond;
        this.expireTimer.Active(remainSecond);

        LOG("[EVENT] {0} : {1}, {2}, {3}", type, value, valueLimit, remainSecond);
    }

    /// <summary>
    /// 기준 값
    /// </summary>
    public int value { get; private set; }

    /// <summary>
    /// 기준 값 제한 
    /// </summary>
    public int valueLimit { get; private set; }

    /// <summary>
    /// 남은 기간
    /// </summary>
    public int remainSecond { get; private set; }

    public override bool IsActive()
    {
        return this.expireTimer.isExpire ? false : true;
    }
}
