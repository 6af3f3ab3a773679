using UnityEngine;

/// <summary>
/// Ball flight figures: gravity, the field (home plate at the origin, +z toward center field,
/// LR degree 0 = center, foul lines at +-45), the fence and the bounce losses per surface.
/// </summary>
public static class PhysicsUtil
{
	public const int	cfBallImpactCount	= 5;		// segments predicted (first flight + bounces)
	public const float	cfGravity			= 9.8f;
	public const float	cfFenceLine			= 98f;		// fence distance on the foul lines (m)
	public const float	cfFenceCenter		= 122f;		// fence distance in center field (m)
	public const float	cfFenceHeight		= 3.0f;
	public const float	cfFoulLineDegree	= 45f;

	// speed kept after a bounce, by the angle of impact (0, 15, 30, 90 degrees)
	public const float	cfBoundAtten1		= 0.80f;
	public const float	cfBoundAtten2		= 0.65f;
	public const float	cfBoundAtten3		= 0.50f;
	public const float	cfBoundAtten4		= 0.35f;
	// and by the surface
	public const float	cfBoundNormal		= 1.00f;
	public const float	cfBoundWire			= 0.30f;
	public const float	cfBoundCement		= 0.90f;
	public const float	cfBoundStand		= 0.60f;
	public const float	cfBoundFence		= 0.40f;
	public const float	cfBoundWeb			= 0.20f;
	public const float	cfBoundMound		= 0.85f;

	/// <summary>Hit force as the game computes it (m/s off the bat), to the launch speed of a flight
	/// without air drag that carries about as far as the ball does through the air.</summary>
	public static float ConvertForce(float force)
	{
		return Mathf.Max(force * cfHitCarry, 0.1f);
	}
	public const float	cfHitCarry			= 0.8f;

	/// <summary>Fence distance in a direction: line distance at +-45, center distance at 0.</summary>
	public static float GetFenceDistance(float lrDegree)
	{
		float t = Mathf.Clamp01(Mathf.Abs(lrDegree) / cfFoulLineDegree);
		return Mathf.Lerp(cfFenceCenter, cfFenceLine, t * t);
	}

	/// <summary>
	/// Distance from pos to the fence along the LR direction, and the point where it meets the
	/// fence; 0 when the direction is foul (no fence there).
	/// </summary>
	public static float GetFenceImpactDistance(Vector3 pos, float lrDegree, out Vector3 fencePos)
	{
		fencePos = Vector3.zero;
		if (Mathf.Abs(lrDegree) > cfFoulLineDegree)
			return 0f;
		Vector3 dir = Quaternion.Euler(0f, lrDegree, 0f) * Vector3.forward;
		float fence = GetFenceDistance(lrDegree);
		Vector3 flat = new Vector3(pos.x, 0f, pos.z);
		// solve |flat + dir*d| = fence for d >= 0
		float b = Vector3.Dot(flat, dir);
		float c = flat.sqrMagnitude - fence * fence;
		float disc = b * b - c;
		if (disc < 0f) return 0f;
		float d = -b + Mathf.Sqrt(disc);
		if (d <= 0f) return 0f;
		fencePos = flat + dir * d;
		fencePos.y = pos.y;
		return d;
	}

	/// <summary>
	/// Launch speed and angle that carry the ball dist metres in time seconds and arrive height
	/// metres above the start.
	/// </summary>
	public static void CalcDegreeAndVel_ByTime_HitBall(float height, float dist, float time, out float force, out float lhDegree)
	{
		time = Mathf.Max(time, 0.1f);
		float vh = dist / time;
		float vy = (height + 0.5f * cfGravity * time * time) / time;
		force = Mathf.Sqrt(vh * vh + vy * vy);
		lhDegree = Mathf.Atan2(vy, vh) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// Side spin of a batted ball: pulled balls hook toward the line, more with low liners and
	/// hard hits. Negative curves left.
	/// </summary>
	public static float CalculateHitBallSliceValue(float lhDegree, float lrDegree, float hitForce, bool isLeftHand)
	{
		float pull = Mathf.Clamp01(Mathf.Abs(lrDegree) / cfFoulLineDegree);
		float lift = 1f - Mathf.Clamp01(Mathf.Abs(lhDegree) / 60f);
		float angle = 8f * pull * lift * Mathf.Clamp01(hitForce / 50f);
		return isLeftHand ? angle : -angle;
	}

	/// <summary>When in the flight the slice starts (share of the flight time): later for harder hits.</summary>
	public static float CalculateHitBallSliceTimeRate(float hitForce)
	{
		return Mathf.Lerp(0.2f, 0.6f, Mathf.Clamp01(hitForce / 50f));
	}
}
