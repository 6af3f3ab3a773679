namespace Match
{
	public class HRDerbyPlayer
	{
	}
}
