/*
 * Homerun mode result kinds from Hit 0 to PoleHit 6, with Max at 7 as their count.
 */
namespace Match
{
	public enum HRGameResult
	{
		Hit,
		Homerun,
		Combo,
		Crash,
		Cycling,
		BullsEye,
		PoleHit,
		Max
	}
}
