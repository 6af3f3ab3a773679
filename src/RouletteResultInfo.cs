using System;
using System.Collections.Generic;

/// <summary>
/// Result of one lucky ball spin.
/// </summary>
public class RouletteResultInfo
{
    public int usedItemID;
    public int rouletteIndex;
    public byte rouletteType;
    public byte rouletteSlotIndex;
    public byte freeRouletteCount;
}
