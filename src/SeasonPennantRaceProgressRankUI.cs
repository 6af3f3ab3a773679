using UnityEngine;

/// <summary>
/// Rank part of the pennant race progress box (the prefab AppBase loads for it).
/// </summary>
public class SeasonPennantRaceProgressRankUI : MonoBehaviour
{
}
