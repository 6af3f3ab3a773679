using UnityEngine;

/// <summary>
/// A ball path: a uniform cubic B-spline through the control points (end points repeated so
/// the path starts and ends on them), moved to a start position and turned by a rotation.
/// FindPosition takes the time along the path, 0 at the release and 1 at the end; values
/// past 1 carry on along the last direction.
/// </summary>
public class Spline
{
	Vector3[]	points = new Vector3[0];
	SplineData	data;
	Vector3		startPos = Vector3.zero;
	Quaternion	rotation = Quaternion.identity;
	bool		applyRotate;
	float		ratio;
	float		throwRatio = 1f;

	public bool Initialize(int count, Vector3[] aPoints, SplineData splineData)
	{
		if (aPoints == null || count < 2 || aPoints.Length < count)
			return false;
		data = splineData;
		if (data == null || data.basis == null)
		{
			data = new SplineData();
			data.Initialize();
		}
		points = new Vector3[count + 4];
		points[0] = points[1] = aPoints[0];
		for (int i = 0; i < count; ++i) points[i + 2] = aPoints[i];
		points[count + 2] = points[count + 3] = aPoints[count - 1];
		return true;
	}

	public void SetStartPos(Vector3 pos)			{ startPos = pos; }
	public void SetRotation(Quaternion rot)			{ rotation = rot; }
	public Quaternion GetRotation()					{ return rotation; }
	public void SetApplyRotate(bool apply)			{ applyRotate = apply; }
	public bool GetApplyRotate()					{ return applyRotate; }
	/// <summary>The release ratio the points were blended with (kept for the pitch figures).</summary>
	public void SetRatio(float value)				{ ratio = value; }
	public float GetRatio()							{ return ratio; }
	/// <summary>Stretches the path along its depth when the throw is longer or shorter than set.</summary>
	public void SetThrowRatio(float value)			{ throwRatio = value > 0f ? value : 1f; }

	Vector3 Local(float t)
	{
		int segments = points.Length - 3;
		if (segments <= 0) return Vector3.zero;
		float u = Mathf.Clamp01(t) * segments;
		int s = Mathf.Min((int)u, segments - 1);
		float f = u - s;
		float f2 = f * f, f3 = f2 * f;
		float[,] m = data.basis;
		Vector3 p = Vector3.zero;
		for (int i = 0; i < 4; ++i)
		{
			float w = (m[0, i] * f3 + m[1, i] * f2 + m[2, i] * f + m[3, i]) / 6f;
			p += points[s + i] * w;
		}
		return p;
	}

	public Vector3 FindPosition(float t)
	{
		Vector3 p;
		if (t > 1f)
		{
			Vector3 end = Local(1f), before = Local(0.99f);
			p = end + (end - before) * ((t - 1f) / 0.01f);
		}
		else
			p = Local(t);
		p.z *= throwRatio;
		if (applyRotate)
			p = rotation * p;
		return p + startPos;
	}

	public void OnDrawGizmos()
	{
	}
}
