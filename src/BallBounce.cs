/*
 * Predicts a ball's path as a chain of bounce segments, one BallBounceItem per impact, up to
 * PhysicsUtil.cfBallImpactCount. AddForce fills the chain in order. Each segment starts where the
 * previous one hit, at the accumulated time, with its force cut by a factor chosen from the
 * surface that was hit. The query methods then map total time, depth or distance from the launch
 * point onto the right segment and ask that segment for a position or time. Set the launch values
 * (start position, mass, angles, rotation) before calling AddForce.
 */
using UnityEngine;
using UnityEngine.Audio;

public class BallBounce
{
	/// <summary>
	/// The array length is fixed at construction, and each AddForce reinitializes and reuses these
	/// entries rather than allocating new ones.
	/// </summary>
	private BallBounceItem[]	m_BallBounceItem;		// 궤스타입간의 공의 이동을 예측

	private Vector3				m_v3StartPos = Vector3.zero;

	/// 공의 물리적 변수
	private float				m_fMass;
	private float				m_fLRDegree;
	private float				m_fLHDegree;
	private float				m_fForce;
	private Quaternion			m_QRotate = Quaternion.identity;

	/// <summary>
	/// Total flight time over all segments. AddForce resets it to zero and then adds each segment's
	/// impact time.
	/// </summary>
	private float				m_fLiveTime;

	public BallBounce()
	{
		m_BallBounceItem = new BallBounceItem[PhysicsUtil.cfBallImpactCount];
		for (int i = 0; i < PhysicsUtil.cfBallImpactCount; i++)
		{
			m_BallBounceItem[i] = new BallBounceItem();
		}

		// The items must already exist here, because Initialize calls Initialize on each of them.
		Initialize();
	}

	~BallBounce() {}

	public void Initialize()
	{
		m_v3StartPos = Vector3.zero;
		m_fMass = 0;
		m_fLRDegree = 0;
		m_fLHDegree = 0;
		m_fForce = 0;
		m_QRotate = Quaternion.identity;
		m_fLiveTime = 0;

		// 공임팩트 영역을 모두 초기화시킨다.
		for (int i = 0; i < PhysicsUtil.cfBallImpactCount; i++)
		{
			m_BallBounceItem[i].Initialize();
		}
	}

	public void SetMass(float fMass) { m_fMass = fMass; }

	public void SetLHDegree(float fDegree) { m_fLHDegree = fDegree; }
	public float GetLHDegree() { return m_fLHDegree; }
	public void SetLRDegree(float fDegree) { m_fLRDegree = fDegree; }
	public float GetLRDegree() { return m_fLRDegree; }
	public void SetRotation(Quaternion qt) { m_QRotate = qt; }
	public Quaternion GetRotation() { return m_QRotate; }

	public void SetStartPos(Vector3 v3Pos) { m_v3StartPos = v3Pos; }
	public Vector3 GetStartPos() { return m_v3StartPos; }
	public float GetLiveTime() {return m_fLiveTime; }

	public BallBounceItem GetBallBounceItem(int index) { return m_BallBounceItem[index]; }


	// fLHDegree에 따라 임팩트에 따른 속도 감가율을 계산한다.
	// 지면충격의 변화량 구간별 변화량은 PhysicsUtil.cs 안에 있다.
	private float CalcAttenValue(float fLHDegree, float matAttenValue)
	{
		// Example: fLHDegree 20 falls in the 15 to 30 band, so t = (20 - 15) / 15 = 0.33. The
		// factor lies a third of the way from cfBoundAtten2 to cfBoundAtten3 and is then scaled by
		// the surface value.
		float fAbsLHDegree = Mathf.Abs(fLHDegree);

		if (fAbsLHDegree >= 0 && fAbsLHDegree < 15)				// 0 ~ 15도
		{
			float f1 = Mathf.Lerp(PhysicsUtil.cfBoundAtten1, PhysicsUtil.cfBoundAtten2, ((float)fLHDegree / 15.0f));
			return f1 * matAttenValue;
		}
		else if (fAbsLHDegree >= 15 && fAbsLHDegree < 30)		// 15 ~ 30도
		{
			float f2 = Mathf.Lerp(PhysicsUtil.cfBoundAtten2, PhysicsUtil.cfBoundAtten3, ((float)(fLHDegree - 15.0f) / 15.0f));
			return f2 * matAttenValue;
		}
		else if (fAbsLHDegree < 90)			// 30 ~ 90도
		{
			float f3 = Mathf.Lerp(PhysicsUtil.cfBoundAtten3, PhysicsUtil.cfBoundAtten4, ((float)(fLHDegree - 30.0f) / 60.0f));
			return f3 * matAttenValue;
		}

		// At 90 degrees or more no angle factor applies, and the surface value is returned as is.
		return matAttenValue;
	}

	// 외부에서 공에 Force를 가한다.
	public bool AddForce(float fInForce, bool bConverted)
	{
		if (bConverted)
			m_fForce = fInForce;
		else
			m_fForce = PhysicsUtil.ConvertForce(fInForce);

		// These working copies carry each segment's impact result into the next segment, while the
		// member fields keep the launch values for later queries.
		float fMass = m_fMass;
		float fLRDegree = m_fLRDegree;
		float fLHDegree = m_fLHDegree;
		float fForce = m_fForce;
		Vector3 v3StartPos = m_v3StartPos;
		Quaternion QRotate = m_QRotate;
		m_fLiveTime = 0;

		BallBounceItem	ballBounceItem = null;

		int index = 0;
		for (index = 0; index < PhysicsUtil.cfBallImpactCount; index++)				//최대 반사횟수
		{
			ballBounceItem = m_BallBounceItem[index];

			ballBounceItem.Initialize();
			ballBounceItem.SetMass(fMass);
			ballBounceItem.SetLHDegree(fLHDegree);
			ballBounceItem.SetLRDegree(fLRDegree);
			ballBounceItem.SetRotate(QRotate);
			ballBounceItem.SetStartPos(v3StartPos);
			// Chaining start position and start time this way is what lets GetPosition pick a
			// segment by total time.
			ballBounceItem.SetStartTime(m_fLiveTime);

			if (ballBounceItem.AddForce(fForce, true, false, 0, 0f))
			{
				fLRDegree = ballBounceItem.GetImpactLRDegree();
				fLHDegree = ballBounceItem.GetImpactLHDegree();
				v3StartPos = ballBounceItem.GetImpactPos();
				// Only the horizontal angle from the impact is kept, so the next segment's
				// rotation is rebuilt around the Y axis alone.
				QRotate = Quaternion.Euler(0.0f, fLRDegree, 0.0f);
				m_fLiveTime += ballBounceItem.GetImpactTime();

				if (index < PhysicsUtil.cfBallImpactCount)
				{
					// 충돌한 메쉬의 충돌지점 충돌각도값으로 속도감가율을 구한다.
					// 각각의 매싱별로 한다.
					switch (ballBounceItem.GetImapctMeshAttribute())
					{
						case(MeshAttribute.NN_Normal):
						case(MeshAttribute.Max):
							fForce *= CalcAttenValue(fLHDegree, PhysicsUtil.cfBoundNormal);
							break;
						case(MeshAttribute.HR_HomerunChecker):
							fForce *= CalcAttenValue(fLHDegree, PhysicsUtil.cfBoundNormal);
							break;
						case(MeshAttribute.IR_WireMesh):
							fForce *= CalcAttenValue(fLHDegree, PhysicsUtil.cfBoundWire);
							break;
						case(MeshAttribute.HD_Cement):
							fForce *= CalcAttenValue(fLHDegree, PhysicsUtil.cfBoundCement);
							break;
						case(MeshAttribute.HD_Stand):
							fForce *= CalcAttenValue(fLHDegree, PhysicsUtil.cfBoundStand);
							break;
						case(MeshAttribute.FS_Fence):
							fForce *= CalcAttenValue(fLHDegree, PhysicsUtil.cfBoundFence);
							break;
						case(MeshAttribute.WB_Web):
							fForce *= CalcAttenValue(fLHDegree, PhysicsUtil.cfBoundWeb);
							break;
						case(MeshAttribute.MD_Mound):
							fForce *= CalcAttenValue(fLHDegree, PhysicsUtil.cfBoundMound);
							break;
					}
				}
			}
			else
			{
				// A failing segment stops the chain. m_fLiveTime then holds only the time summed
				// up to this point.
				return false;
			}
		}

		return true;
	}

	// 현재시간에 공의 위치를 가져온다.
	public Vector3 GetPosition(float fTime)
	{
		// fTime is total time since launch. The first segment whose range contains it is evaluated
		// with the time made local by subtracting that segment's start time. Zero is returned past
		// the last segment.
		for (int i = 0; i < PhysicsUtil.cfBallImpactCount; i++)
		{
			if (m_BallBounceItem[i].CheckMyTimeRange(fTime))
			{
				return m_BallBounceItem[i].CalcPosition(fTime - m_BallBounceItem[i].GetStartTime());
			}
		}

		return Vector3.zero;
	}

	public Vector3 GetPosition(int index, float fTime)
	{
		// Unlike the one-argument overload, fTime here must already be local to the segment.
		return m_BallBounceItem[index].CalcPosition(fTime);
	}

	public Vector3 GetImpactPosition(int index)
	{
		return m_BallBounceItem[index].GetImpactPos();
	}

	public Vector3 GetYPos(int index, float fHeight, out float fTime)
	{
		return m_BallBounceItem[index].GetYPos(fHeight, out fTime);
	}

	public bool IsOverFence(out int index)
	{
		for (int i = 0; i < PhysicsUtil.cfBallImpactCount; i++)
		{
			if (m_BallBounceItem[i] == null)
				continue;

			if(m_BallBounceItem[i].IsOverFence())
			{
				index = i;
				return true;
			}
		}

		// Set to -1 when no segment reports passing the fence, so callers must check the return
		// value before indexing.
		index = -1;
		return false;
	}

	public float GetImpactTime(int index)
	{
		// A segment's end time is reported here as its impact time.
		return m_BallBounceItem[index].GetEndTime();
	}

	public bool IsCollision(out Vector3 collisionPos, out int index)
	{
		for (int i = 0; i < PhysicsUtil.cfBallImpactCount; i++)
		{
			if (m_BallBounceItem[i] == null)
				continue;
			
			if(m_BallBounceItem[i].GetFenceCollision())
			{
				collisionPos = m_BallBounceItem[i].GetImpactPos();
				index = i;
				return true;
			}
		}

		collisionPos = Vector3.zero;
		index = -1;
		return false;
	}

	public float GetZPosTime(int index, float zPos)
	{
		return m_BallBounceItem[index].GetZPosTime(zPos);
	}

	// zPos가 발생하는 시간을 모두 체크해서 리턴한다.
	public float GetZPosTime(float zPos)
	{
		// Example: with segment impact depths of 30 and 10 and zPos 35, the first segment leaves
		// 35 - 30 = 5. Since 5 is not past 10, the result is the second segment's start time plus
		// its local time for 5. Zero means zPos lies beyond every segment.
		float	fBadZPos = 0;
		
		for (int i = 0; i < PhysicsUtil.cfBallImpactCount; i++)
		{
			// 지면의 영역의 시작 zPos값을 가져온다
			
			fBadZPos = m_BallBounceItem[i].GetImpactZPos();
			
			if (zPos > fBadZPos)	// 다음판정을 위해 현재의 시작 zPos만큼 빼준다.
			{										
				zPos -= fBadZPos;									
			}
			else									// 현재 구간안에 들어오면
			{										
				return( m_BallBounceItem[i].GetStartTime() + m_BallBounceItem[i].GetZPosTime(zPos) );
			}
		}

		return 0;
	}

  // 공의 움직임 경로를 가지고 다시 경로내에서 공예 있을 위치를 찾는다.
  // 자신이 가고 있는 경로에서 현재 알맞는 위치를 찾아서 리턴한다.
	public bool CheckBoundPosition(Vector3 v3Position, out Vector3 v3Result)
	{
    	// Segments are matched by straight-line distance from the launch point, not by time. The
    	// first segment whose impact lies farther away than the given position is the one that
    	// contains it.
    	float fDistFromCenter = Vector3.Distance(m_v3StartPos, v3Position);
    	float fCheckDistFromCenter = 0;

		for (int i = 0; i < PhysicsUtil.cfBallImpactCount; i++)
		{
		    // Sub에서 Impact된 위치가 v3Position와 일치하는 Sub을 찾는다
			fCheckDistFromCenter = Vector3.Distance(m_BallBounceItem[i].GetImpactPos(), m_v3StartPos);
			if (fDistFromCenter < fCheckDistFromCenter)
			{
				if (i == 0)
				{
					float fFirstPosTime = m_BallBounceItem[i].GetZPosTime(fDistFromCenter);
					v3Result = GetPosition(i, fFirstPosTime);
					return true;
				}

				//이전에 충돌한 충돌지점을 가져온다
				Vector3 v3Pos = m_BallBounceItem[i-1].GetImpactPos();
				//시작지점으로부터 이전에 충돌한 충돌지점간의 거리
				float fFormerDistFromCenter = Vector3.Distance(m_v3StartPos, v3Pos);

				// Example: a target 50 from the start, with the previous impact 40 from the start,
				// gives 10, which is looked up inside segment i.
				fDistFromCenter -= fFormerDistFromCenter;

				float fPosTime = m_BallBounceItem[i].GetZPosTime(fDistFromCenter);
				v3Result = GetPosition(i, fPosTime);

				return true;
			}
		}

		// No segment reaches this far, so the result is zero and false.
		v3Result = Vector3.zero;
		return false;
	}
}
