namespace Match
{
	public class MatchSimulator
	{
	}
}
