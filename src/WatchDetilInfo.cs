/// <summary>A versus match being watched: its kind, season, inning and the two teams.</summary>
public class WatchDetilInfo
{
	public byte versusType;
	public int versusSeason;
	public byte isExercise;
	public byte isSurvival;
	public byte nowInning;
	public WatchTeam awayTeam { get; private set; }
	public WatchTeam homeTeam { get; private set; }

	public bool IsSurvival() { return isSurvival != 0; }

	public void SetVersusTeam(WatchTeam away, WatchTeam home)
	{
		awayTeam = away;
		homeTeam = home;
	}
}
