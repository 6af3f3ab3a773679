// What the ball is doing now; BallManager switches it per play.
public enum BallType
{
	None = 0,
	PitchBall,
	HitBall,
	ThrowBall,
	CatchBall,
	/// <summary>PlayerManager's name for the pitched ball (its swing and bunt are taken only then).</summary>
	Curve = PitchBall
}
