using System;
using System.Collections.Generic;

/// <summary>
/// The event mission shown above the daily missions: how many daily missions must be cleared and the item it gives.
/// </summary>
public class MissionDailyEventData
{
    public bool bIsEvent;
    public int nCurCount;
    public int nMaxCount;
    public int nEventItemUID;
    public int nEventItemCount;
    public bool bComplete;
}
