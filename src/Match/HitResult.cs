/*
 * Inning halves, Top 0 and Bottom 1, and pitch or at-bat outcomes numbered from None 0 to Foul 13.
 */
namespace Match
{
	public enum InningType
	{
		Top,
		Bottom,
		Max
	}

	public enum HitResult
	{
		None,
		Strike,
		Ball,
		HitByPitch,
		Balls,
		StrikeOut,
		FlyOut,
		BuntOut,
		SacrificeFly,
		SacrificeBunt,
		GroundBall,
		GroundDouble,
		Homerun,
		Foul
	}
}
