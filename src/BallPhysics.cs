using UnityEngine;

/// <summary>
/// The flight of the ball in play (on the ball prefab): AddForce predicts the whole path as
/// bounce segments (BallBounceItem); while it flies, Update advances the live time and reports
/// the moments the game judges on (fly judge timing at the top of the flight, first impact,
/// end of the path, and the dead ball when it left the field) through the report function.
/// </summary>
public class BallPhysics : MonoBehaviour
{
	readonly BallBounceItem[] items = new BallBounceItem[PhysicsUtil.cfBallImpactCount];
	BallReportCallBack report;

	float		mass;
	float		lhDegree;
	float		lrDegree;
	Quaternion	rotation = Quaternion.identity;
	Vector3		startPos;
	bool		slice;
	float		sliceAngle;
	float		slicePoint;

	float		liveTime;
	float		actionTime;
	bool		active;
	bool		reportedFlyJudge, reportedImpact, reportedEnd;

	public BallPhysics()
	{
		for (int i = 0; i < items.Length; ++i) items[i] = new BallBounceItem();
	}

	public void Initialize()
	{
		mass = lhDegree = lrDegree = 0f;
		rotation = Quaternion.identity;
		startPos = Vector3.zero;
		slice = false; sliceAngle = slicePoint = 0f;
		liveTime = actionTime = 0f;
		active = false;
		reportedFlyJudge = reportedImpact = reportedEnd = false;
		foreach (BallBounceItem item in items) item.Initialize();
	}

	public void SetReportFunction(BallReportCallBack callback) { report = callback; }
	public void SetMass(float value)				{ mass = value; }
	public void SetLHDegree(float value)			{ lhDegree = value; }
	public void SetLRDegree(float value)			{ lrDegree = value; }
	public void SetRotation(Quaternion value)		{ rotation = value; }
	public void SetStartPos(Vector3 value)			{ startPos = value; }
	public void SetSlice(bool bSlice, float fSliceAngle, float fSlicePoint)
	{
		slice = bSlice; sliceAngle = fSliceAngle; slicePoint = fSlicePoint;
	}

	public float GetLHDegree()		{ return lhDegree; }
	public float GetLRDegree()		{ return lrDegree; }
	public float GetLiveTime()		{ return liveTime; }
	/// <summary>Time from the hit after which the ball's path is shown (its landing spot known).</summary>
	public float GetActionTime()	{ return actionTime; }
	public bool IsImpacted()		{ return liveTime >= items[0].GetEndTime(); }
	public BallBounceItem GetBallBounceItem(int index) { return items[Mathf.Clamp(index, 0, items.Length - 1)]; }
	public Vector3 GetImpactPosition(int index)	{ return GetBallBounceItem(index).GetImpactPos(); }
	public float GetImpactTime(int index)		{ return GetBallBounceItem(index).GetEndTime(); }
	public float GetEndTime()
	{
		float end = 0f;
		foreach (BallBounceItem item in items) end = Mathf.Max(end, item.GetEndTime());
		return end;
	}

	/// <summary>
	/// Predicts the path. isThrow: a thrown ball flies once (no bounce prediction);
	/// airResist slows it with the distance flown.
	/// </summary>
	public bool AddForce(float force, bool converted, bool isThrow, bool airResist)
	{
		float f = converted ? force : PhysicsUtil.ConvertForce(force);
		float lh = lhDegree, lr = lrDegree, time = 0f;
		Quaternion rot = rotation;
		Vector3 pos = startPos;
		foreach (BallBounceItem item in items) item.Initialize();

		for (int i = 0; i < items.Length; ++i)
		{
			BallBounceItem item = items[i];
			item.SetMass(mass);
			item.SetLHDegree(lh);
			item.SetLRDegree(lr);
			item.SetRotate(rot);
			item.SetStartPos(pos);
			item.SetStartTime(time);
			if (!item.AddForce(f, true, airResist, 0, 0f))
				return i > 0;
			if (isThrow || item.IsOverFence())
				break;

			lh = item.GetImpactLHDegree();
			lr = item.GetImpactLRDegree();
			pos = item.GetImpactPos();
			rot = Quaternion.Euler(0f, lr, 0f);
			time = item.GetEndTime();
			float atten = item.GetFenceCollision() ? PhysicsUtil.cfBoundFence : PhysicsUtil.cfBoundNormal;
			float a = Mathf.Abs(lh);
			float k = a < 15f ? Mathf.Lerp(PhysicsUtil.cfBoundAtten1, PhysicsUtil.cfBoundAtten2, a / 15f)
					: a < 30f ? Mathf.Lerp(PhysicsUtil.cfBoundAtten2, PhysicsUtil.cfBoundAtten3, (a - 15f) / 15f)
					: Mathf.Lerp(PhysicsUtil.cfBoundAtten3, PhysicsUtil.cfBoundAtten4, (a - 30f) / 60f);
			f *= k * atten;
			if (f < 0.5f || (item.GetImpactLHDegree() == 0f && item.GetImpactTime() > 0f && i > 0 && lh == 0f && item.GetImpactZPos() < 0.5f))
				break;
		}

		liveTime = 0f;
		actionTime = Mathf.Min(0.1f, items[0].GetEndTime());
		active = true;
		reportedFlyJudge = reportedImpact = reportedEnd = false;
		return true;
	}

	/// <summary>Position at a time of the whole flight (0 = the hit); the last point after the end.</summary>
	public Vector3 GetPosition(float time)
	{
		BallBounceItem last = items[0];
		foreach (BallBounceItem item in items)
		{
			if (item.GetImpactTime() <= 0f && item != items[0]) break;
			if (item.CheckMyTimeRange(time))
				return Slice(item.CalcPosition(time - item.GetStartTime()), time);
			last = item;
		}
		return time <= 0f ? startPos : last.GetImpactPos();
	}

	Vector3 Slice(Vector3 pos, float time)
	{
		if (!slice) return pos;
		float t0 = items[0].GetEndTime() * slicePoint;
		if (time <= t0) return pos;
		Vector3 side = Quaternion.Euler(0f, lrDegree + 90f, 0f) * Vector3.forward;
		float dt = time - t0;
		return pos + side * (Mathf.Tan(sliceAngle * Mathf.Deg2Rad) * dt * dt);
	}

	public Vector3 GetYPos(int index, float height, out float time)
	{
		BallBounceItem item = GetBallBounceItem(index);
		Vector3 p = item.GetYPos(height, out time);
		time += item.GetStartTime();
		return p;
	}

	/// <summary>Time the ball first is dist metres from home (horizontally); 0 when it never gets there.</summary>
	public float GetZPosTime(float dist)
	{
		float lo = 0f, hi = GetEndTime();
		if (Flat(GetPosition(hi)).magnitude < dist)
		{
			// it may pass the distance and come back (fence): scan
			for (float t = 0f; t <= hi; t += 0.05f)
				if (Flat(GetPosition(t)).magnitude >= dist) return t;
			return 0f;
		}
		for (int i = 0; i < 30; ++i)
		{
			float mid = (lo + hi) * 0.5f;
			if (Flat(GetPosition(mid)).magnitude < dist) lo = mid; else hi = mid;
		}
		return hi;
	}

	static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0f, v.z); }

	public bool IsOverFence(out int index)
	{
		for (int i = 0; i < items.Length; ++i)
			if (items[i].IsOverFence()) { index = i; return true; }
		index = -1;
		return false;
	}

	/// <summary>type 0: the fence.</summary>
	public bool IsCollision(out Vector3 pos, out int type)
	{
		for (int i = 0; i < items.Length; ++i)
			if (items[i].GetFenceCollision()) { pos = items[i].GetImpactPos(); type = 0; return true; }
		pos = Vector3.zero;
		type = -1;
		return false;
	}

	/// <summary>
	/// A fair ball that lands in the field and then bounces over the fence (a ground rule
	/// double); index is the segment that clears it.
	/// </summary>
	public bool IsOutSideFenceAfterFair(out int index)
	{
		for (int i = 1; i < items.Length; ++i)
		{
			if (items[i].IsOverFence())
			{
				Vector3 first = items[0].GetImpactPos();
				float lr = Mathf.Atan2(first.x, first.z) * Mathf.Rad2Deg;
				if (Mathf.Abs(lr) <= PhysicsUtil.cfFoulLineDegree) { index = i; return true; }
			}
		}
		index = -1;
		return false;
	}

	void Update()
	{
		if (!active) return;
		liveTime += Time.deltaTime;

		float apex = Mathf.Max(0f, items[0].GetImpactTime() * 0.5f);
		if (!reportedFlyJudge && liveTime >= apex)
		{
			reportedFlyJudge = true;
			if (report != null) report(ObjectReportType.BallInfieldFlyJudgeTiming);
		}
		if (!reportedImpact && IsImpacted())
		{
			reportedImpact = true;
			if (report != null) report(ObjectReportType.BallImpact);
		}
		if (!reportedEnd && liveTime >= GetEndTime())
		{
			reportedEnd = true;
			active = false;
			if (report != null) report(ObjectReportType.BallEnd);
			// a ball that left the field (over the fence, or out after a fair bounce) is dead
			int index;
			if (report != null && (IsOverFence(out index) || IsOutSideFenceAfterFair(out index))) report(ObjectReportType.BallDead);
		}
	}
}
