/*
 * Club point cost of buying one more occupy war match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClubOccupyBuyMatchingCountData
{
    public int buyCP;
}
