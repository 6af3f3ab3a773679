/*
 * Colour IDs an emblem icon allows, added in file column order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClubEmblemColorListData : List<int>
{
}
