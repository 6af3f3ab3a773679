using UnityEngine;

namespace Match
{
	/// <summary>
	/// One fielder: what he is doing (action), what he does next, where and when he gets
	/// there, the base he works, and his errors this turn.
	/// </summary>
	public class DefenseAI
	{
		public Player				m_Player		{ get; private set; }
		public E_PLAYER_POSITION	position		{ get; private set; }
		public DEFENSE_ACTION		CurAction		{ get; private set; }
		public DEFENSE_ACTION		NextAction		{ get; private set; }
		public DEFENSE_ACTION_BASE	ActionBase		{ get; private set; }
		public Vector3				targetPosition	{ get; private set; }
		/// <summary>Seconds from the hit until he reaches his target.</summary>
		public float				ReachTime		{ get; set; }
		public float				catchTime		{ get; private set; }
		public int					currentTurnErrorCount { get; private set; }
		/// <summary>Top speed (m/s) from his speed status; reaches it after accelTime.</summary>
		public float				topSpeed		{ get; private set; }
		const float accelTime = 0.6f;

		public bool IsInFielder
		{
			get { return position >= E_PLAYER_POSITION.ePP_P && position <= E_PLAYER_POSITION.ePP_SS; }
		}

		public DefenseAI(Player player, E_PLAYER_POSITION position)
		{
			m_Player = player;
			this.position = position;
			float stat = player != null && player.playerStatus != null ? player.playerStatus.GetStatus(PlayerStatusType.C_Speed) : 50f;
			float t100 = Mathf.Lerp(AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Run_100Meter_Time),
									AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Run_100Meter_Time), Mathf.Clamp01(stat / 100f));
			topSpeed = t100 > 0f ? 100f / t100 : 8.5f;
			if (player != null) player.aiDefense = this;
			Reset();
		}

		public void Reset()
		{
			CurAction = DEFENSE_ACTION.eDR_NONE;
			NextAction = DEFENSE_ACTION.eDR_NONE;
			ActionBase = DEFENSE_ACTION_BASE.None;
			ReachTime = 0f;
			catchTime = 0f;
			currentTurnErrorCount = 0;
			// back to his spot on the field
			if (m_Player != null) m_Player.SetPosition(Utility.GetDefaultPosition(position, false));
		}

		public void AddCurrentTurnErrorCount() { ++currentTurnErrorCount; }

		public bool IsBaseCoveringAction()
		{
			switch (CurAction)
			{
				case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
				case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
				case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
				case DEFENSE_ACTION.eDR_BASE_REACHING:
				case DEFENSE_ACTION.eDR_BASE_REACH_END:
				case DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER:
				case DEFENSE_ACTION.eDR_ON_BASE:
					return true;
			}
			return false;
		}

		/// <summary>Time to run dist metres from a standstill (accelerating for accelTime, then at top speed).</summary>
		public float Calc_ReachTime_WithAccelerate(float dist, int reserve1, int reserve2)
		{
			float accelDist = 0.5f * topSpeed * accelTime;
			if (dist <= accelDist)
				return Mathf.Sqrt(2f * dist * accelTime / topSpeed);
			return accelTime + (dist - accelDist) / topSpeed;
		}

		public void SetAction(DEFENSE_ACTION action, Vector3 target, float time, DEFENSE_ACTION next)
		{
			CurAction = action;
			targetPosition = target;
			catchTime = time;
			NextAction = next;
			float dist = m_Player != null ? Vector3.Distance(m_Player.GetFootStepPos_YZero(), new Vector3(target.x, 0f, target.z)) : 0f;
			ReachTime = Calc_ReachTime_WithAccelerate(dist, -1, -1);
		}

		/// <summary>Sets the action now with a fixed arrival time (as the other side decided it).</summary>
		public void ForceNextAction(DEFENSE_ACTION action, Vector3 target, float reachTime, float time, DEFENSE_ACTION_BASE actionBase)
		{
			CurAction = action;
			NextAction = DEFENSE_ACTION.eDR_NONE;
			targetPosition = target;
			ReachTime = reachTime;
			catchTime = time;
			ActionBase = actionBase;
		}

		public void SetBase(DEFENSE_ACTION_BASE b) { ActionBase = b; }

		/// <summary>One frame of his run toward the target at his top speed (he stops there).</summary>
		public void MoveStep(float deltaTime, float playTime)
		{
			if (CurAction == DEFENSE_ACTION.eDR_NONE || m_Player == null || m_Player.playerObject == null) return;
			Vector3 from = m_Player.GetFootStepPos_YZero(), to = new Vector3(targetPosition.x, 0f, targetPosition.z);
			m_Player.SetPosition(Vector3.MoveTowards(from, to, topSpeed * deltaTime));
		}
	}
}
