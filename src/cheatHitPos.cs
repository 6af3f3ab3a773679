/// <summary>
/// Value struct bundling a hit position vector with LHValue, LRValue, hit force, and a slice flag,
/// angle and point.
/// </summary>
public struct cheatHitPos
{
	public UnityEngine.Vector3 hitPos;

	public float LHValue;

	public float LRValue;

	public float hitForce;

	public bool hitSlice;

	public float sliceAngle;

	public float slicePoint;
}
