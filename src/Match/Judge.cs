namespace Match
{
	public class Judge
	{
	}
}
