/*
 * Holds two team IDs in static fields that any code can read or overwrite.
 */
using UnityEngine;

public static class SeasonAllStarDefine
{
	public static int aTeamID;
	public static int bTeamID;
}
