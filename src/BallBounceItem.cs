using UnityEngine;

/// <summary>
/// One flight segment of a ball: from m_v3StartPos with a speed, a vertical angle (LH) and a
/// direction (LR/rotation) under gravity, until it lands, hits the fence or clears it.
/// </summary>
public class BallBounceItem
{
	public Vector3	m_v3StartPos;

	float			m_fMass;
	float			m_fLHDegree;
	float			m_fLRDegree;
	Quaternion		m_qRotate = Quaternion.identity;
	float			m_fStartTime;
	float			m_fForce;
	Vector3			m_v3Velocity;
	bool			m_bAirResist;

	float			m_fImpactTime;
	Vector3			m_v3ImpactPos;
	float			m_fImpactLHDegree;
	float			m_fImpactLRDegree;
	MeshAttribute	m_eImpactMesh = MeshAttribute.Max;
	bool			m_bFenceCollision;
	bool			m_bOverFence;
	bool			m_bValid;
	float			m_fOverFenceTime;

	const float		cfAirDrag = 0.005f;		// speed lost per metre flown with air resistance
	const float		cfRollDecel = 6f;		// deceleration of a rolling ball (m/s^2)
	const float		cfMinBounceSpeed = 1.5f;

	public void Initialize()
	{
		m_v3StartPos = Vector3.zero;
		m_fMass = 0f;
		m_fLHDegree = m_fLRDegree = 0f;
		m_qRotate = Quaternion.identity;
		m_fStartTime = 0f;
		m_fForce = 0f;
		m_v3Velocity = Vector3.zero;
		m_bAirResist = false;
		m_fImpactTime = 0f;
		m_v3ImpactPos = Vector3.zero;
		m_fImpactLHDegree = m_fImpactLRDegree = 0f;
		m_eImpactMesh = MeshAttribute.Max;
		m_bFenceCollision = m_bOverFence = m_bValid = false;
		m_fOverFenceTime = 0f;
	}

	public void SetMass(float fMass)				{ m_fMass = fMass; }
	public void SetLHDegree(float fLHDegree)		{ m_fLHDegree = fLHDegree; }
	public void SetLRDegree(float fLRDegree)		{ m_fLRDegree = fLRDegree; }
	public void SetRotate(Quaternion qRotate)		{ m_qRotate = qRotate; }
	public void SetStartPos(Vector3 v3StartPos)		{ m_v3StartPos = v3StartPos; }
	public void SetStartTime(float fStartTime)		{ m_fStartTime = fStartTime; }

	public float GetStartTime()			{ return m_fStartTime; }
	public float GetImpactTime()		{ return m_fImpactTime; }
	public float GetEndTime()			{ return m_fStartTime + m_fImpactTime; }
	public Vector3 GetImpactPos()		{ return m_v3ImpactPos; }
	public float GetImpactLHDegree()	{ return m_fImpactLHDegree; }
	public float GetImpactLRDegree()	{ return m_fImpactLRDegree; }
	public MeshAttribute GetImapctMeshAttribute() { return m_eImpactMesh; }
	public bool GetFenceCollision()		{ return m_bFenceCollision; }
	public bool IsOverFence()			{ return m_bOverFence; }
	/// <summary>Time in the segment when the ball clears the fence (0 when it does not).</summary>
	public float GetOverFenceTime()		{ return m_bOverFence ? m_fOverFenceTime : 0f; }
	/// <summary>Horizontal distance the segment covers.</summary>
	public float GetImpactZPos()		{ return m_bValid ? Flat(m_v3ImpactPos - m_v3StartPos).magnitude : 0f; }
	public bool CheckMyTimeRange(float fTime) { return m_bValid && m_fStartTime <= fTime && fTime <= GetEndTime(); }

	static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0f, v.z); }

	bool isRolling { get { return m_v3Velocity.y <= 0.01f && m_v3StartPos.y <= 0.01f; } }

	/// <summary>
	/// Starts the segment with a force (converted: already a speed). airResist slows the ball
	/// with the distance flown. Returns false only when there is no speed at all.
	/// </summary>
	public bool AddForce(float fForce, bool bConverted, bool bAirResist, int nReserve, float fReserve)
	{
		m_fForce = bConverted ? fForce : PhysicsUtil.ConvertForce(fForce);
		m_bAirResist = bAirResist;
		if (m_fForce <= 0f)
			return false;

		// direction: the rotation's heading, raised by the LH angle
		Vector3 heading = m_qRotate * Vector3.forward;
		heading = Flat(heading).sqrMagnitude > 0.0001f ? Flat(heading).normalized : Vector3.forward;
		float lh = m_fLHDegree * Mathf.Deg2Rad;
		m_v3Velocity = heading * (Mathf.Cos(lh) * m_fForce) + Vector3.up * (Mathf.Sin(lh) * m_fForce);
		m_bValid = true;

		if (isRolling)
		{
			// a ground ball rolls until it stops
			float speed = Flat(m_v3Velocity).magnitude;
			m_fImpactTime = speed / cfRollDecel;
			m_v3ImpactPos = CalcPosition(m_fImpactTime);
			m_fImpactLHDegree = 0f;
			m_fImpactLRDegree = m_fLRDegree;
			m_eImpactMesh = MeshAttribute.NN_Normal;
			CheckFence();
			return true;
		}

		// flight: time until y comes back to the ground
		float vy = m_v3Velocity.y, y0 = m_v3StartPos.y, g = PhysicsUtil.cfGravity;
		float t = (vy + Mathf.Sqrt(Mathf.Max(0f, vy * vy + 2f * g * y0))) / g;
		m_fImpactTime = Mathf.Max(t, 0.01f);
		m_v3ImpactPos = CalcPosition(m_fImpactTime);
		m_v3ImpactPos.y = 0f;
		m_eImpactMesh = MeshAttribute.NN_Normal;
		CheckFence();

		// bounce: the incoming angle, kept lower after the impact
		Vector3 vIn = VelocityAt(m_fImpactTime);
		float inAngle = Mathf.Atan2(-vIn.y, Flat(vIn).magnitude) * Mathf.Rad2Deg;
		m_fImpactLHDegree = (Flat(vIn).magnitude < cfMinBounceSpeed) ? 0f : inAngle * 0.5f;
		m_fImpactLRDegree = m_fLRDegree;
		if (m_bFenceCollision)
			m_fImpactLRDegree = m_fLRDegree + 180f;		// comes back off the fence
		return true;
	}

	/// <summary>Marks a fence hit (below the top) or a ball over the fence, and cuts the segment there.</summary>
	void CheckFence()
	{
		float lr = Mathf.Atan2(m_v3ImpactPos.x, m_v3ImpactPos.z) * Mathf.Rad2Deg;
		if (Mathf.Abs(lr) > PhysicsUtil.cfFoulLineDegree + 5f)
			return;
		float fence = PhysicsUtil.GetFenceDistance(lr);
		if (Flat(m_v3StartPos).magnitude >= fence || Flat(m_v3ImpactPos).magnitude < fence)
			return;

		// time the ball reaches the fence distance
		float lo = 0f, hi = m_fImpactTime;
		for (int i = 0; i < 30; ++i)
		{
			float mid = (lo + hi) * 0.5f;
			if (Flat(CalcPosition(mid)).magnitude < fence) lo = mid; else hi = mid;
		}
		Vector3 at = CalcPosition(hi);
		if (at.y > PhysicsUtil.cfFenceHeight)
		{
			m_bOverFence = true;
			m_fOverFenceTime = hi;
			m_eImpactMesh = MeshAttribute.HR_HomerunChecker;
		}
		else
		{
			m_bFenceCollision = true;
			m_eImpactMesh = MeshAttribute.FS_Fence;
			m_fImpactTime = hi;
			m_v3ImpactPos = at;
		}
	}

	Vector3 VelocityAt(float t)
	{
		if (isRolling)
		{
			Vector3 flat = Flat(m_v3Velocity);
			float speed = Mathf.Max(0f, flat.magnitude - cfRollDecel * t);
			return flat.sqrMagnitude > 0f ? flat.normalized * speed : Vector3.zero;
		}
		return m_v3Velocity + Vector3.down * (PhysicsUtil.cfGravity * t);
	}

	/// <summary>Position t seconds after the segment starts.</summary>
	public Vector3 CalcPosition(float t)
	{
		if (!m_bValid) return m_v3StartPos;
		t = Mathf.Max(0f, t);
		if (isRolling)
		{
			Vector3 flat = Flat(m_v3Velocity);
			float speed = flat.magnitude;
			float tt = Mathf.Min(t, speed / cfRollDecel);
			float d = speed * tt - 0.5f * cfRollDecel * tt * tt;
			return m_v3StartPos + (speed > 0f ? flat / speed : Vector3.zero) * d;
		}
		Vector3 h = Flat(m_v3Velocity) * t;
		if (m_bAirResist)
			h *= Mathf.Max(0.5f, 1f - cfAirDrag * h.magnitude);
		Vector3 p = m_v3StartPos + h;
		p.y = m_v3StartPos.y + m_v3Velocity.y * t - 0.5f * PhysicsUtil.cfGravity * t * t;
		return p;
	}

	/// <summary>Where (and when) the ball comes down through fHeight; the impact when it never does.</summary>
	public Vector3 GetYPos(float fHeight, out float fTime)
	{
		float vy = m_v3Velocity.y, y0 = m_v3StartPos.y, g = PhysicsUtil.cfGravity;
		float disc = vy * vy + 2f * g * (y0 - fHeight);
		if (!m_bValid || isRolling || disc < 0f)
		{
			fTime = m_fImpactTime;
			return m_v3ImpactPos;
		}
		fTime = Mathf.Min((vy + Mathf.Sqrt(disc)) / g, m_fImpactTime);
		return CalcPosition(fTime);
	}

	/// <summary>Time at which the ball is fDist metres (horizontally) from the segment start; -1 if never.</summary>
	public float GetZPosTime(float fDist)
	{
		if (!m_bValid || fDist > GetImpactZPos()) return -1f;
		float lo = 0f, hi = m_fImpactTime;
		for (int i = 0; i < 30; ++i)
		{
			float mid = (lo + hi) * 0.5f;
			if (Flat(CalcPosition(mid) - m_v3StartPos).magnitude < fDist) lo = mid; else hi = mid;
		}
		return hi;
	}
}
