using System;
using System.Collections.Generic;

/// <summary>
/// The overall-reach shop offer sent with the banners.
/// </summary>
public class OverallShopData
{
    public bool bReSale;
    public int itemID;
    public int itemCount;
    public int overall;
}
