using System;
using System.Collections.Generic;

/// <summary>
/// Result of exchanging draft tokens for an item.
/// </summary>
public class TakeNominationInfo
{
    public int itemID;
    public int takeItemCount;
    public int prevToken;
    public int useToken;
    public int remainToken;
}
