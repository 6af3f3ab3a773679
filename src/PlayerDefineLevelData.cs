/*
 * Serializable record holding an ID, a min and a max value, a string ID and a color ID.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerDefineLevelData
{
    public int ID;
    public int min;
    public int max;
    public int stringID;
    public int colorID;
}
