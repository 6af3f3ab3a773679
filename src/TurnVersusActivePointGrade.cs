/// <summary>
/// A row of the turn versus active point grade table.
/// </summary>
public class TurnVersusActivePointGrade
{
}
