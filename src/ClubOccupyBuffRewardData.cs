/*
 * Stat bonus of one occupy stadium, filled by ClubOccupyBuffRewardTBL from its columns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClubOccupyBuffRewardData
{
    public int type;
    public int buffEffValue;
    public AddStatData addStat;
}
