/// <summary>
/// A row of the season mission table: its group (team or player mission), the text and goal
/// values, and the reward item.
/// </summary>
public class SeasonMissionData
{
	public int uID;
	public int group;
	public int stringID;
	public object[] goals = new object[0];
	public ItemUnit reward;
}
