using UnityEngine;

/// <summary>
/// Rank part of the post-season progress box (the prefab AppBase loads for it).
/// </summary>
public class SeasonPostSeasonProgressRankUI : MonoBehaviour
{
}
