/// <summary>The tutorial match: the inning it starts in, the two teams, their pitchers and conditions.</summary>
public class TutorialInGameData
{
	public int StartInning;
	public int[] TeamID = new int[2];
	public int[] Pitcher = new int[2];
	public int[] Condition = new int[2];
}
