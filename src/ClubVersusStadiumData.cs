/*
 * An empty type, kept by the stadium table as one instance per uID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClubVersusStadiumData
{
}
