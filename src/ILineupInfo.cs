/// <summary>
/// A team's lineup for one roster, from a match or from the user's data.
/// </summary>
public interface ILineupInfo
{
	int roster { get; }
	int teamNo { get; }
	string teamName { get; }
	TeamDeck.IDs teamDeckIDs { get; }
	int teamUniformID { get; }
	PlayerBase[] batterLineup { get; }
	PlayerBase[] pitcherLineup { get; }
}
