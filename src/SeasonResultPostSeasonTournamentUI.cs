using UnityEngine;

/// <summary>
/// Post-season bracket of the season result (the prefab AppBase loads for it).
/// </summary>
public class SeasonResultPostSeasonTournamentUI : MonoBehaviour
{
}
