using UnityEngine;

/// <summary>
/// The flight of one pitch kind (a row of the ball data table): the control points of its
/// spline at the slowest (SPMin) and fastest (SPMax) release, and when in the flight the ball
/// crosses the plate (zero-position time) for each.
/// </summary>
public class BallData
{
	public int			pitchID;
	public bool			isAI;
	public Vector3[]	SPMin = new Vector3[0];
	public Vector3[]	SPMax = new Vector3[0];
	public float		zeroPosTimeMin;
	public float		zeroPosTimeMax;
	/// <summary>Share of the throw distance the pitch view shows.</summary>
	public float		throwViewThrowRatio = 1f;

	public int count { get { return Mathf.Min(SPMin.Length, SPMax.Length); } }

	/// <summary>Spline time (0..1) at the plate for a release between min (0) and max (1).</summary>
	public float GetZeroPosTime(float fRatio)
	{
		return Mathf.Lerp(zeroPosTimeMin, zeroPosTimeMax, Mathf.Clamp01(fRatio));
	}
}
