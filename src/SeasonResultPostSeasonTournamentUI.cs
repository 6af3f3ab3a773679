using UnityEngine;

/// <summary>
/// Widget of the mode screens.
/// </summary>
public class SeasonResultPostSeasonTournamentUI : MonoBehaviour
{
}
