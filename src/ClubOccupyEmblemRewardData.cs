/*
 * Emblem ID given for successive occupation, keyed by uID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClubOccupyEmblemRewardData
{
    public int successivOne_EmblemID;
}
