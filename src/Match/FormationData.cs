namespace Match
{
	public class FormationData
	{
	}
}
