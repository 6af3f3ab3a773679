namespace Match
{
	public class IngameDirectionConditionData
	{
	}
}
