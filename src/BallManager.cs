/*
 * Fronts a single BaseBall component found in the scene by name, forwarding most calls to it and
 * keeping a shared Spline that pitch paths are built into. Initialize must run first and must find
 * both the object and its component, since every other member dereferences ball. The spline
 * builders interpolate control points, aim a pose toward the target, and then shift the spline so
 * its start lines up with the requested begin position. BaseBall.UpdateBallLocation later walks
 * that same spline. DestroyTime is held here and handed to BaseBall.UpdateBall on each update to
 * decide when a thrown ball disappears.
 */
using UnityEngine;
using System.Collections.Generic;

public class BallManager
{
	private BaseBall ball;
	public GameObject ballObject { get; private set; }
	public BallPhysics ballPhysics { get { return ball.getBallPhysics(); } }

	private SplineData splineData { get; set; }
	/// <summary>
	/// Passed to BaseBall.UpdateBall on every update. A thrown ball is only removed while this is
	/// above zero, so the -1 set by MakeThrowBall keeps it alive until SetDestroyTime supplies a
	/// positive value.
	/// </summary>
	private float DestroyTime = 0f;

	public Spline splineBall { get; private set; }
	public Vector2 splineZeroPos { get; private set; }

	public float pitchRatio
	{
		get{ return ball.pitchRatio; }
		set{ ball.pitchRatio = value; }
	}

    public BallType ballType
	{
		get { return ball.ballType; }
		set { ball.ballType = value; }
	}
	public float throwDistance { get; private set; }

	/// <summary>
	/// Hidden helper object used only by BuildSplinePoint_Sample to work out the aiming rotation
	/// without moving the visible ball.
	/// </summary>
	GameObject sampleBall;

	// 피칭 데이터 for tool
	public List<Vector2> lstBallData = null;
	public BallManager()
	{
	}
	public void Initialize()
	{
		ballObject = GameObject.Find("BaseBall");

		if (ballObject == null)
			return;

		ball = ballObject.GetComponent<BaseBall>();
		if (ball == null)
			return;

		ball.Initialize();

		splineData = new SplineData();
		splineData.Initialize();

		splineBall = new Spline();

		sampleBall = new GameObject();

		// The configured distance is kept so that SetThrowDistance can express any later distance
		// as a ratio of it.
		throwDistance = GameConfigTBL.GetData(GameConfigType.ThrowDistance);

		sampleBall.SetActive(false);

		lstBallData = new List<Vector2>();
	}

	public void ClearBallData()
	{
		lstBallData.Clear();
	}

	public void Update()
	{
		// Hands over DestroyTime, not a frame time; BaseBall only compares it with the physics
		// action time for thrown balls.
		ball.UpdateBall(DestroyTime);
	}

	public void DestroyBall()
	{
		ball.DestroyBall();
	}

	public void UpdateBallLocation(float time, float ballSpeed)
	{
		ball.UpdateBallLocation(time, ballSpeed, splineBall);
	}

	void UpdateBallIndicator()
	{
        ball.UpdateBallIndicator();
    }

    public void Reset()
    {
        ball.ResetBall();
    }

    public void ResetPhysics()
    {
        ball.ResetPhysics();
    }

    public void SetThrowDistance( float dist )
	{
		throwDistance = dist;
		// The ratio is the new distance over the configured one, so a configured 18 and a dist of
		// 9 give 0.5. throwDistance also sets the z of the aiming pose in BuildSplinePoint and the
		// sample builder.
		splineBall.SetThrowRatio(throwDistance / GameConfigTBL.GetData(GameConfigType.ThrowDistance));
	}

	public Vector3 GetBallPos()
	{
		return ball.GetBallPos();
	}

	public void SetBallType(BallType type)
	{
		ball.SetBallType(type);
	}

	public void OnHit(Vector3 hitPos)
	{
		ball.OnHit(hitPos);
	}
	public void MakeHitBall(Vector3 Pos, float LHValue, float LRValue, float hitForce, bool bSlice=false, float fSliceAngle=0f, float fSlicePoint=0f)
	{
		ball.MakeHitBall(Pos, LHValue, LRValue, hitForce, bSlice, fSliceAngle, fSlicePoint);
    }

   #region Spline builders
    /// <summary>
    /// Builds the pitch spline the same way as BuildSplinePoint, but aims through the hidden
    /// sampleBall so the visible ball is untouched, and appends the resulting zero-time position to
    /// lstBallData.
    /// </summary>
    public Spline BuildSplinePoint_Sample(BallData ballData, float fRatio, Vector3 beginPos, Vector3 endPos, bool bAI = false)
	{
		// Resetting the ratio lets BaseBall.UpdateBallLocation move along the new spline, since it
		// stops advancing once pitchRatio reaches 1.
		pitchRatio = 0;

		int count = ballData.count;
		Vector3[] aPoints = new Vector3[count];
		// Each control point is blended between its min and max curves: fRatio 0 takes SPMin, 1
		// takes SPMax, and 0.5 the midpoint. SPMin and SPMax need at least count entries.
		for (int i = 0; i < count; ++i)
			aPoints[i] = Vector3.Lerp(ballData.SPMin[i], ballData.SPMax[i], fRatio);

		splineBall.Initialize(count, aPoints, splineData);
		splineBall.SetRatio(fRatio);
		splineBall.SetApplyRotate(true);

		sampleBall.SetActive(true);
		sampleBall.transform.position = new Vector3(0, 0.8f, throwDistance);
		sampleBall.transform.LookAt(endPos);
		splineBall.SetStartPos(new Vector3(0, 0, beginPos.z));
		splineBall.SetRotation(sampleBall.transform.rotation);
		
		// Set Position
		float fZeroTime = ballData.GetZeroPosTime(fRatio);
		Vector3 newPos = splineBall.FindPosition(0.0f);
		Vector3 diff = beginPos - newPos;


		sampleBall.transform.position = new Vector3(diff.x, 0.8f + diff.y, throwDistance);
		sampleBall.transform.LookAt(endPos);
		splineBall.SetStartPos(new Vector3(diff.x, diff.y, beginPos.z + diff.z));
		splineBall.SetRotation(sampleBall.transform.rotation);

		splineZeroPos = splineBall.FindPosition(fZeroTime);

		lstBallData.Add(splineZeroPos);

		sampleBall.SetActive(false);
		return splineBall;
	}

	public Spline BuildSplinePoint(BallData ballData, float fRatio, Vector3 beginPos, Vector3 endPos, bool bAI = false)
	{
		SetBallType(BallType.PitchBall);

		pitchRatio = 0;

		int count = ballData.count;
		Vector3[] aPoints = new Vector3[count];
		for (int i = 0; i < count; ++i )
			aPoints[i] = Vector3.Lerp( ballData.SPMin[i], ballData.SPMax[i], fRatio );

		splineBall.Initialize( count, aPoints, splineData );
		splineBall.SetRatio( fRatio );
		splineBall.SetApplyRotate(true);

		// First pass: aim from a pose at height 0.8 and distance throwDistance toward endPos, and
		// start the spline at zero in x and y, only to learn where time 0 lands.
		ball.UpdateBallPosition(new Vector3(0, 0.8f, throwDistance));
		ball.UpdateBallLookAt(endPos);
		splineBall.SetStartPos(new Vector3(0, 0, beginPos.z));
		splineBall.SetRotation(ballObject.transform.rotation);

		// Set Position
		float fZeroTime = ballData.GetZeroPosTime(fRatio);
        Vector3 newPos = splineBall.FindPosition(0.0f);
        // diff is how far that first start misses beginPos. For example, beginPos (0.3,1.2,0) and
        // a time-0 point of (0.1,1.0,0) give diff (0.2,0.2,0), which then offsets both the pose
        // and the spline start.
        Vector3 diff = beginPos - newPos;

		// The second pass re-aims from the shifted pose, so the rotation matches the corrected
		// start.
		ball.UpdateBallPosition(new Vector3(diff.x, 0.8f + diff.y, throwDistance) );
		ball.UpdateBallLookAt(endPos);
        splineBall.SetStartPos( new Vector3( diff.x, diff.y, beginPos.z + diff.z ) );
		splineBall.SetRotation(ballObject.transform.rotation);

		// splineZeroPos is read at the time BallData gives for this ratio, only after the final
		// rotation and start are set.
		splineZeroPos = splineBall.FindPosition(fZeroTime);

		// Leaves the visible ball at spline time 0.05 rather than 0.
		ball.UpdateBallPosition(splineBall.FindPosition(0.05f));

		return splineBall;
	}

    /// <summary>
    /// Same steps as BuildSplinePoint, but the aiming pose sits at z 0 instead of throwDistance,
    /// which changes the resulting rotation.
    /// </summary>
    public Spline BuildSplinePoint_Tool(BallData ballData, float fRatio, Vector3 beginPos, Vector3 endPos)
    {
        SetBallType(BallType.PitchBall);

        pitchRatio = 0;

        int count = ballData.count;
        Vector3[] aPoints = new Vector3[count];
        for (int i = 0; i < count; ++i)
            aPoints[i] = Vector3.Lerp(ballData.SPMin[i], ballData.SPMax[i], fRatio);

        splineBall.Initialize(count, aPoints, splineData);
        splineBall.SetRatio(fRatio);
        splineBall.SetApplyRotate(true);

        ball.UpdateBallPosition(new Vector3(0, 0.8f, 0.0f));
        ball.UpdateBallLookAt(endPos);
        splineBall.SetStartPos(new Vector3(0, 0, beginPos.z));
        splineBall.SetRotation(ballObject.transform.rotation);

        // Set Position
        float fZeroTime = ballData.GetZeroPosTime(fRatio);
        Vector3 newPos = splineBall.FindPosition(0.0f);
        Vector3 diff = beginPos - newPos;
		ball.UpdateBallPosition(new Vector3(diff.x, 0.8f + diff.y, 0.0f));
        ball.UpdateBallLookAt(endPos);
        splineBall.SetStartPos(new Vector3(diff.x, diff.y, beginPos.z + diff.z));
        splineBall.SetRotation(ballObject.transform.rotation);

        splineZeroPos = splineBall.FindPosition(fZeroTime);

        ball.UpdateBallPosition(splineBall.FindPosition(0.05f));

        return splineBall;
    }
    #endregion

	public void CatchTheBall(GameObject go)
	{
		// Setting the type first clears any old parent and scale; SetParent then attaches the ball
		// to go.
		SetBallType(BallType.CatchBall);

		SetParent(go);
	}
	public void SetParent(GameObject go)
	{
		ball.SetParent(go);
    }

	public void MakeThrowBall(Vector3 Pos, Vector3 dir, float LHValue, float speed, bool bNoAirResist)
	{
		// -1 stops UpdateBall from removing this throw until SetDestroyTime supplies a positive
		// limit.
		DestroyTime = -1f;
		SetBallType(BallType.ThrowBall);
		SetParent(null);

		ball.MakeThrowBall(Pos, dir, LHValue, speed, bNoAirResist);
    }

    public void OnDrawGizmos()
    {
		if (splineBall != null) {
			splineBall.OnDrawGizmos();
		}
    }

    public void SetDestroyTime(float fTime)
    {
        DestroyTime = fTime;
    }

    public void UpdateBallTrailConfig(bool isPitch, bool isBatting)
    {
        ball.UpdateBallTrailConfig(isPitch, isBatting);
    }
}
