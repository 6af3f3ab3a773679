namespace Match
{
	public class AISituationData
	{
	}
}
