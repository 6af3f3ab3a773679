/// <summary>
/// A team of a watched versus match, as the watch list reply gives it.
/// </summary>
public class WatchTeam
{
	public int userIndex;
	public byte division;
	public string strTeamName = string.Empty;
	public string strClubName = string.Empty;
	public int teamID;
	public int ranking;
	public int rankingPoint;
	public long teamPrice;
	public int winCount;
	public int loseCount;
	public int drawCount;
	public int teamOVR;
}
