namespace Match
{
	public class GameMission
	{
	}
}
