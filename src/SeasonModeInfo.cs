/// <summary>
/// The season part of a match data manager's game mode info.
/// </summary>
public class SeasonModeInfo
{
}
