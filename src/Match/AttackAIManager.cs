namespace Match
{
	public class AttackAIManager
	{
	}
}
