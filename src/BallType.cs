// What the ball is doing now; BallManager switches it per play.
public enum BallType
{
	None = 0,
	PitchBall,
	HitBall,
	ThrowBall,
	CatchBall,
	/// <summary>The pitch on its curve (spline) flight: the swing is judged against it.</summary>
	Curve = PitchBall
}
