/// <summary>
/// A row of the season mission table: its group (team or player mission), the text and its goal
/// value, and the reward item.
/// </summary>
public class SeasonMissionData
{
	public int uID;
	public int group;
	public int stringID;
	public int goals;
	public ItemUnit reward;
}
