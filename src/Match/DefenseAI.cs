namespace Match
{
	public class DefenseAI
	{
	}
}
