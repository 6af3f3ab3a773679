namespace Match
{
	public class HRDerbyRounds
	{
	}
}
