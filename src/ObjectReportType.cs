// What the ball physics reports back to the game manager.
public enum ObjectReportType
{
	None = 0,
	BallInfieldFlyJudgeTiming,
	BallImpact,
	BallDead,
	BallEnd
}
