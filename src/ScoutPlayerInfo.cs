/*
 * Carries a recruit reply as plain public fields that nothing here checks, converts or computes.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Reply of recruiting a scouted player.
/// </summary>
public class ScoutPlayerInfo
{
    public byte btScoutKind;
    public byte btPlayerIndex;
    public long nRemainPoint;
    public byte IsFullInven;
    public int nUniqueID;
    public int nPlayerUID;
    public byte btEnchant;
    public byte btBreakValue;
    public byte btRecharter;
    public int nSkillUID;
    public long nPlayerPrice;
    public byte btRecharterAble;
}
