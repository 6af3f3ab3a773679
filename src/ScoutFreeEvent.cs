using System;
using System.Collections.Generic;

/// <summary>
/// A free scout event of one kind and the time it has left.
/// </summary>
public class ScoutFreeEvent
{
    public byte btFreeEvent;
    public ExpireTimer expireTimer = new ExpireTimer();

    public ScoutFreeEvent(byte freeEvent, int remainSeconds)
    {
        btFreeEvent = freeEvent;
        expireTimer.Active(remainSeconds);
    }

    public bool isActive { get { return btFreeEvent != 0 && !expireTimer.isExpire; } }
}
