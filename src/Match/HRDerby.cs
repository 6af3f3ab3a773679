namespace Match
{
	public class HRDerby
	{
	}
}
