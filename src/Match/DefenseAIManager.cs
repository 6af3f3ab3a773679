namespace Match
{
	public class DefenseAIManager
	{
	}
}
