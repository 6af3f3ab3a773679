namespace Match
{
	public class HRDerbyRound
	{
	}
}
