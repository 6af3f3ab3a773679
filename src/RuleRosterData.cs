using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A slot of a rule roster (RuleRosterTBL row): the lineup index and position and the players allowed in it.
/// </summary>
public class RuleRosterData
{
    public int lineupIndex;
    public int lineupPosition;
    public int desc;
    public int playerCount;
    public int[] playerID;

    /// <summary>A rule row names at least one player for its lineup slot.</summary>
    public bool isValid()
    {
        return playerID != null && 0 < playerCount;
    }
}
