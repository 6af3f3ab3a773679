namespace Match
{
	public class HRDerbyRoundResult
	{
	}
}
