using System;
using System.Collections.Generic;

/// <summary>
/// Reply of a player piece exchange.
/// </summary>
public class PieceExchangeResultInfo
{
    public byte slotNo;
    public int useGold;
    public long remainGold;
    public int playerUID;
    public byte btEnchant;
    public long playerPrice;
    public ushort usePiece;
}
