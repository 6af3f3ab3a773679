/*
 * Drives the visible ball: its type state, trail and hit particle effects, landing indicator,
 * parenting, and the launch setup of the attached BallPhysics. SetBallType is the central switch.
 * It detaches the ball, resets scale and rotation, hides every effect, then enables what the new
 * type needs and raises the isTrail or isHitPtl flags. UpdateBall, called through BallManager,
 * acts on those flags one call later and holds back the trail switch while a hit particle window
 * runs. Initialize must run first because it assigns the cached transforms that SetBallType and
 * the position methods use.
 */
using UnityEngine;

public class BaseBall : MonoBehaviour
{
    [SerializeField]
    GameObject ballTrailHitAction;
    [SerializeField]
    GameObject ballHitPtl1;
    [SerializeField]
    GameObject ballHitPtl2;
    [SerializeField]
    GameObject ballTrailPitchAction;
    [SerializeField]
    GameObject ballTrailHitSimul;
    [SerializeField]
    GameObject ballTrailPitchSimul;
    [SerializeField]
    GameObject ballMotionBlur;
    [SerializeField]
    BallPhysics ballPhysics;
    [SerializeField]
    Animation ballAnimation;
    [SerializeField]
    GameObject ballShadow;
    [SerializeField]
    GameObject ballIndicator;
    [SerializeField]
    Projector ballProjector;

	public Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    public float pitchRatio { get; set; }
    
    public BallType ballType = BallType.None;

	TrailRenderer trHit = null;
	TrailRenderer trPitch = null;

    GameObject ballObject;
    Transform ballPos;
    Transform ballIndicatorPos;

    /// <summary>
    /// Set by SetBallType and consumed by the next UpdateBall, which enables the chosen trail and
    /// then clears the flag.
    /// </summary>
    bool isTrail = false;
    bool isHitPtl;
    /// <summary>
    /// isHitPtl starts the hit particles on the next UpdateBall. fTimePtlStart then counts up
    /// toward fTimePtlEnd, and the trail switch waits until it gets there.
    /// </summary>
    float fTimePtlStart;
    float fTimePtlEnd;

    bool isShowPitchTrail = true;
    bool isShowBattingTrail = true;


	public void Initialize()
	{
        HideTrail();
        HidePtl();

        ballShadow.SetActive(false);
        ballIndicator.SetActive(false);

        ResetPhysics();
        ballPhysics.SetReportFunction(new BallReportCallBack(OnBallReport));

        // ballObject and ballPos must be assigned before the SetBallType call below, which
        // detaches and rescales through ballPos.
        ballObject = this.gameObject;

        ballPos = ballObject.transform;
        ballIndicatorPos = ballIndicator.transform;

        isTrail = false;

        SetBallType(BallType.None);

        isShowPitchTrail = GameSetting.IsPlayOptionPitchTrail;
        isShowBattingTrail = GameSetting.IsPlayOptionBattingTrail;
    }

    public void OnBallReport( ObjectReportType reportType )
    {
        gameMgr.OnBallReport( reportType );
    }

   
	public void SetParent( GameObject go )
	{
		if (go == null)
		{
			// With null the ball is only detached and keeps its world position.
			ballPos.parent = null;
		}
		else
		{
            // In a NetworkAI module the ball is moved onto the target but not parented, so it does
            // not follow go's later movement.
            if (gameMgr.curModuleType == Match.PlayModuleType.NetworkAI)
            {
		        // 포지션만 카피
		        ballPos.position = go.transform.position;
            }
            else
            {
		        ballPos.parent = go.transform;
		        ballPos.localPosition = Vector3.zero;
            }
        }

        // Rotation is reset in every branch; when the ball is unparented this is also its world
        // rotation.
        ballPos.localRotation = Quaternion.identity;
    }

    public BallPhysics getBallPhysics()
    {
        return ballPhysics;
    }


    public void UpdateBallLocation(float time, float ballSpeed, Spline sp)
    {
        // Only a pitch that has not reached the end of its path moves; once time/ballSpeed reaches
        // 1 the ball stays put. ballSpeed acts as the total flight time: time 0.3 with ballSpeed
        // 0.6 gives ratio 0.5.
        if (ballType == BallType.PitchBall && pitchRatio < 1f)
        {
            pitchRatio = time / ballSpeed;
            Vector3 position = sp.FindPosition(pitchRatio);
			
			UpdateBallPosition(position);
        }
    }

   
    public void UpdateBallIndicator()
    {
        Vector3 v3Pos = ballPos.position;

        // Height is capped at 50, so the projector size runs from 0.5 at ground level to 8 at 50
        // or above; y 25 gives 4.25. Mathf.Lerp clamps its factor, so negative heights also give
        // 0.5.
        if (v3Pos.y > 50)
            v3Pos.y = 50;

        ballProjector.orthographicSize = Mathf.Lerp(0.5f, 8f, v3Pos.y / 50f);

        // The indicator keeps the ball's x and z but sits at a fixed height of 5.
        v3Pos.y = 5;

        ballIndicatorPos.position = v3Pos;
    }

    /// <summary>
    /// dt is the destroy limit passed from BallManager, not a frame time.
    /// </summary>
    public void UpdateBall(float dt)
    {
		switch (ballType)
		{
			case BallType.PitchBall:
				break;
			case BallType.ThrowBall:
				break;
			case BallType.HitBall:

                // The indicator is left untouched until physics live time reaches its action time;
                // on impact it is hidden.
                if (ballPhysics.GetLiveTime() < ballPhysics.GetActionTime())
                    break;

                if (ballIndicator.activeSelf)
                {
                    if (!ballPhysics.IsImpacted())
                    {
                        UpdateBallIndicator();
                    }
                    else
                    {
                        ballIndicator.SetActive(false);
                    }
                }
                break;
        }

		// Hit Ptl Start
        if (isHitPtl)
        {
            // Particles only show if the ball is still a hit ball. Starting them opens a window of
            // 1 (fTimePtlEnd) before the trail may switch.
            ballHitPtl1.SetActive(ballType == BallType.HitBall);
            ballHitPtl2.SetActive(ballType == BallType.HitBall);

            isHitPtl = false;
            fTimePtlStart = 0f;
            fTimePtlEnd = 1f;
        }

		// Trail
		if (isTrail)
		{
            bool canSwitchTrail = true;

            // Ptl End
            if (fTimePtlEnd > 0f)
            {
                // Advances by the fixed timestep on each call, whatever the real frame time. At
                // 0.02 it takes 50 calls to reach 1, and during that time isTrail stays set and
                // the trail stays hidden.
                fTimePtlStart += Time.fixedDeltaTime;
                if( fTimePtlStart >= fTimePtlEnd )
                {
                    fTimePtlStart = 0f;
                    fTimePtlEnd = 0f;
                }
                else
                {
                    canSwitchTrail = false;
                }
            }

            if( canSwitchTrail )
            { 
			    GameObject goHit = GetHitTrail();
			    GameObject goPitch = GetPitchTrail();
			    // Both getters return the same object outside AI games when both options are off,
			    // since each falls back to ballMotionBlur; that one object then serves hit and
			    // pitch balls alike.
			    if (goHit != goPitch)
			    {
				    if (goHit != null)
					    goHit.SetActive(ballType == BallType.HitBall);
				    if (goPitch != null)
					    goPitch.SetActive(ballType == BallType.PitchBall);
			    }
			    else
			    {
				    if (goPitch != null)
					    goPitch.SetActive(ballType == BallType.HitBall || ballType == BallType.PitchBall);
			    }

                isTrail = false;
            }
        }

        // A thrown ball is cleared once the physics action time exceeds a positive limit; a zero
        // or negative dt never clears it.
        if (ballType == BallType.ThrowBall && dt > 0.0f && ballPhysics.GetActionTime() > dt)
        {
            DestroyBall();
        }
    }

    public void DestroyBall()
    {
        SetBallType(BallType.None);
    }

	GameObject GetHitTrail()
	{
		// AI games use the simulation trails whatever the player options are.
		if (gameMgr.isAIGame)
			return ballTrailHitSimul;

		return isShowBattingTrail ? ballTrailHitAction : ballMotionBlur;
	}
	GameObject GetPitchTrail()
	{
		if (gameMgr.isAIGame)
			return ballTrailPitchSimul;

		return isShowPitchTrail ? ballTrailPitchAction : ballMotionBlur;
	}

    void HideTrail()
    {
        ballTrailHitAction.SetActive(false);
		ballTrailPitchAction.SetActive(false);
		ballTrailHitSimul.SetActive(false);
		ballTrailPitchSimul.SetActive(false);
        ballMotionBlur.SetActive(false);
	}

    void HidePtl()
    {
        ballHitPtl1.SetActive(false);
        ballHitPtl2.SetActive(false);

        fTimePtlStart = fTimePtlEnd = 0f;
    }

    public void SetBallType(BallType bt)
    {
        ballType = bt;

		// Every type change detaches the ball and resets its scale, so the per-type scale factors
		// below start from 1 and never stack.
		ballPos.parent = null;
        ballPos.localScale = Vector3.one;
        ballPos.localRotation = Quaternion.identity;

        HideTrail();
        HidePtl();

        isTrail = false;

        switch (bt)
        {
            case BallType.PitchBall:
                 isTrail = true;
                ballObject.SetActive(true);
                ballShadow.SetActive(true);
                ballIndicator.SetActive(false);
                ballAnimation.Play();
                break;
            case BallType.ThrowBall:
				// Thrown balls get a trail only in AI games.
				if (gameMgr.isAIGame)
			     isTrail = true;
                ballObject.SetActive(true);
                ballShadow.SetActive(true);
                ballIndicator.SetActive(false);
                ballAnimation.Play();
                ballPos.localScale *= 1.3f;
                break;
            case BallType.HitBall:
                // Fouls and bunt-ready swings get no trail.
                if (gameMgr.gameInfo.hitResult != Match.HitResult.Foul && !gameMgr.gameInfo.isBuntReady)
                {
                    isTrail = true;
                }

                // Outside AI games, a nice hit with the batting trail option on also starts the
                // hit particles, and a plain hit with the option off drops the trail. A nice hit
                // with the option off keeps isTrail, so GetHitTrail shows ballMotionBlur.
                if (isTrail && !gameMgr.isAIGame)
                {
                    if (gameMgr.gameInfo.niceHit() )
                    {
                        if (isShowBattingTrail)
                        {
                            isHitPtl = gameMgr.gameInfo.niceHit();
                        }
                    }
                    else
                    {
                        if (!isShowBattingTrail)
                        {
                            isTrail = false;
                        }
                    }
                }

                ballObject.SetActive(true);
                ballShadow.SetActive(true);
                ballIndicator.SetActive(true);
                ballAnimation.Play();
				ballPos.localScale *= 1.3f;
				break;
            case BallType.CatchBall:
                // Catching clears the physics state and shows a still ball with no shadow and no
                // animation.
                ResetPhysics();
                ballObject.SetActive(true);
                ballShadow.SetActive(false);
                ballIndicator.SetActive(false);
                ballAnimation.Stop();
                ballPos.localScale *= 1.2f;
                break;
            case BallType.None:
                ballObject.SetActive(false);
                ballIndicator.SetActive(false);
                break;
        }
    }

    public void UpdateBallPosition( Vector3 v3Pos)
    {
        ballPos.position = v3Pos;
    }

    public void UpdateBallLookAt(Vector3 v3Pos)
    {
        ballPos.LookAt(v3Pos);
    }

    public void ResetBall()
    {
        SetBallType(BallType.None);

        // Position is zeroed after SetBallType, so the detached ball sits at the world origin.
        ballPos.position = Vector3.zero;

        ResetPhysics();
    }

    public void ResetPhysics()
    {
        ballPhysics.Initialize();
    }

    public Vector3 GetBallPos()
    {
        return ballPos.position;
    }

    public void OnHit(Vector3 hitPos)
    {
        SetBallType(BallType.HitBall);

        // The type is set before the move, so the detached ball is placed at hitPos in world
        // space.
        ballPos.position = hitPos;
    }

	public void MakeHitBall(Vector3 Pos, float LHValue, float LRValue, float hitForce, bool bSlice, float fSliceAngle, float fSlicePoint)
	{
		// Physics is reset on each launch, and LRValue sets both the LR degree and a yaw rotation.
		ResetPhysics();

		ballPhysics.SetLRDegree(LRValue);
		ballPhysics.SetRotation(Quaternion.Euler(0, LRValue, 0));

		ballPhysics.SetMass(0.145f);
		ballPhysics.SetLHDegree(LHValue);
		ballPhysics.SetStartPos(Pos);
		ballPhysics.SetSlice(bSlice, fSliceAngle, fSlicePoint);

		bool bFind = false;

		// Retries AddForce with the LH angle raised one degree each time until it reports success.
		// Starting at 10 with two failures, the ball launches at 12.
		while (true)
		{
			bFind = ballPhysics.AddForce(hitForce, false, false, false);

			if (bFind)
			{
				break;
			}
			else
			{
				LHValue += 1.0f;
				ballPhysics.SetLHDegree(LHValue);
			}
		}
	}

	public void MakeThrowBall( Vector3 Pos, Vector3 dir, float LHValue, float speed, bool bNoAirResist)
    {
		ballPos.localRotation = Quaternion.identity;
		ballPos.localPosition = Vector3.zero;
		ballPos.position = Pos;
        
		ResetPhysics();

		// The throw direction becomes the physics rotation; unlike MakeHitBall, no LR degree is
		// set.
		ballPhysics.SetRotation(Quaternion.LookRotation(dir));

		ballPhysics.SetMass(0.145f);
        ballPhysics.SetLHDegree(LHValue);
        ballPhysics.SetStartPos(Pos);

        bool bFind = false;

        while (true)
        {
			// The last flag is the inverse of bNoAirResist. The same one-degree LH retry as in
			// MakeHitBall applies.
			bFind = ballPhysics.AddForce( speed, true, true, bNoAirResist ? false:true );

            if (bFind)
            {
                break;
            }
            else
            {
                LHValue += 1.0f;
                ballPhysics.SetLHDegree(LHValue);
            }
        }
    }

    /// <summary>
    /// These replace the GameSetting values read in Initialize and steer the trail choice from the
    /// next SetBallType or UpdateBall on.
    /// </summary>
    public void UpdateBallTrailConfig(bool isPitch, bool isBatting)
    {
        isShowPitchTrail = isPitch;
        isShowBattingTrail = isBatting;
    }
}
