using System;
using System.Collections.Generic;

/// <summary>
/// Reply of an item exchange: the exchange, its reward, the balances left and up to three materials used.
/// </summary>
public class ExchangeResultInfo
{
    public int nExchangeUID;
    public int nExchangeCount;
    public int nRewardItemUID;
    public long nRemainGold;
    public long nRemainDiamond;
    public int[] nMatItemUID = new int[3];
    public int[] nMatItemCount = new int[3];
    public int[] nMatItemInvenID = new int[3];
}
