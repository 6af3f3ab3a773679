/// <summary>
/// A row of the turn versus active point grade table: the string id of its name and its icons (the
/// minimum point is kept by the table).
/// </summary>
public class TurnVersusActivePointGrade
{
	public int GradeName;
	public string MainGradeIcon = string.Empty;
	public string SubGradeIcon = string.Empty;
}
