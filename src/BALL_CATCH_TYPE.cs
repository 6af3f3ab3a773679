/// <summary>Which ball the fielders are going for: none, the batted ball, or a thrown ball.</summary>
public enum BALL_CATCH_TYPE
{
	None = 0,
	Hitball,
	Throwball,
}
