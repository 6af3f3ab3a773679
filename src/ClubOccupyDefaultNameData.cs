/*
 * Name string ID of one occupy war field, keyed by field index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClubOccupyDefaultNameData
{
    public int nameID;
}
