/*
 * Holds one position's name string IDs as PlayerDefinePositionIdTBL loads them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerDefinePositionIdData
{
    public int stringID;
    public int commonStrID;
}
