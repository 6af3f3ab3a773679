using System;
using System.Collections.Generic;

/// <summary>
/// One player a scouter found.
/// </summary>
public class ScouterPlayer
{
    public int nScoutIndex;
    public byte btPlayerIndex;
    public int nPlayerID;
    public byte btEnchantValue;
    public byte btBreakValue;
    public int nScoutCost;
    public byte IsScoutComplete;
}
