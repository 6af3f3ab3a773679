/// <summary>
/// Cheer sound kinds run from Hit_Home at 1 through Away_Fighting at 12, so Max is 13.
/// </summary>
public enum CheerSoundType : int
{
	Hit_Home = 1,
	Homerun_Home,
	StrikeOut_Home,
	Hit_Away,
	Homerun_Away,
	StrikeOut_Away,
	Home_1, Away_1, Home_2, Away_2, Home_Fighting, Away_Fighting,
	Max
}
