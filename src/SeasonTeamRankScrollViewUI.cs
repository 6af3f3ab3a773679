using UnityEngine;

/// <summary>
/// Team ranking list of the season (the prefab AppBase loads for it).
/// </summary>
public class SeasonTeamRankScrollViewUI : MonoBehaviour
{
}
