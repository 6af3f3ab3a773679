/// <summary>
/// Keys of GlobalConstTBL: the match constants that change with the difficulty level.
/// </summary>
public enum GlobalConstType
{
	BattingZone_Size,
	ContactBallTrackingMin,
	ContactBallTrackingMax,
	Best_Reaction_Time_Infielder,
	Worst_Reaction_Time_Infielder,
	Best_Reaction_Time_Outfielder,
	Worst_Reaction_Time_Outfielder,
	Max,
}
