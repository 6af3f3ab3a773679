namespace Match
{
	public class HRDerbyPlayerEx
	{
	}
}
