using System;
using System.Collections.Generic;

/// <summary>
/// A scouter dispatched for one kind, with the players it found.
/// </summary>
public class Scouter
{
    public byte btScoutKind;
    public int nScoutIndex;
    public byte btScoutCount;
    public int nExpireSecond;
    public byte IsEmpty = 1;
    public List<ScouterPlayer> lstPlayerData = new List<ScouterPlayer>();
    public ExpireTimer expireTimer = new ExpireTimer();
}
