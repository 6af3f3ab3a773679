namespace Match
{
	public class PlayerAIAttack
	{
	}
}
