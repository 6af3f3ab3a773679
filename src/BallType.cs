// What the ball is doing now; BallManager switches it per play.
public enum BallType
{
	None = 0,
	PitchBall,
	HitBall,
	ThrowBall,
	CatchBall,
	Curve
}
