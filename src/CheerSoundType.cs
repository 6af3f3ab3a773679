public enum CheerSoundType : int
{
	Hit_Home = 1,
	Homerun_Home,
	StrikeOut_Home,
	Hit_Away,
	Homerun_Away,
	StrikeOut_Away,
	Max
}
