/// <summary>
/// Shared figures of the ball splines: the uniform cubic B-spline basis and how finely a
/// spline is sampled to measure its length.
/// </summary>
public class SplineData
{
	public float[,] basis { get; private set; }
	public int samples { get; private set; }

	public void Initialize()
	{
		// uniform cubic B-spline, divided by 6 when applied
		basis = new float[4, 4]
		{
			{ -1,  3, -3, 1 },
			{  3, -6,  3, 0 },
			{ -3,  0,  3, 0 },
			{  1,  4,  1, 0 },
		};
		samples = 32;
	}
}
