namespace Match
{
	public class AutoFormationData
	{
	}
}
