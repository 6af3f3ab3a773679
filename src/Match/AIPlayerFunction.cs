namespace Match
{
	public class AIPlayerFunction
	{
	}
}
