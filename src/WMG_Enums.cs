/// <summary>
/// Static holder for labelTypes, eight label display modes numbered from None 0 to Values_Percents
/// 7.
/// </summary>
public static class WMG_Enums
{
	public enum labelTypes
	{
		None,
		Labels_Only,
		Labels_Percents,
		Labels_Values,
		Labels_Values_Percents,
		Values_Only,
		Percents_Only,
		Values_Percents
	}
}
