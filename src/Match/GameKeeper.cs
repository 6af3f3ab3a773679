namespace Match
{
	public class GameKeeper
	{
	}
}
