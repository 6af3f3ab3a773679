/*
 * Pairs an emblem background id with its color, which stays white until set.
 */
using UnityEngine;

public class EmblemBackColorData
{
    public int uID;
    public Color color = Color.white;
}
