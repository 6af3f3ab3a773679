using UnityEngine;

namespace Match
{
	/// <summary>
	/// The running of one batter-runner: the base he started from, the base he runs to, the
	/// last base he reached safely, and whether he is out or scored. Bases: 0 home (batter),
	/// 1..3, 4 = home (scored).
	/// </summary>
	public class PlayerAIAttack
	{
		public Player	m_Player		{ get; private set; }
		public int		startBase		{ get; set; }
		public int		targetBase		{ get; private set; }
		public int		safeBase		{ get; set; }
		public bool		isOut			{ get; private set; }
		public bool		isScore			{ get { return (safeBase >= 4 || isHomerunTrot) && !isOut; } }
		/// <summary>The batter of a ball over the fence: he scores, though no base is his (the
		/// turn end records the home run from the hit result, not from his base).</summary>
		public bool		isHomerunTrot	{ get; set; }
		/// <summary>The batter of a walk or a hit by pitch: he takes first at the turn's end (the turn
		/// end records the walk from the hit result, not a hit from his base).</summary>
		public bool		isWalk			{ get; set; }
		/// <summary>Forced: every base behind him is taken, so he must run.</summary>
		public bool		isForce			{ get; set; }
		/// <summary>Between bases (left his base, not yet at the target).</summary>
		public bool		isHalfWay		{ get { return status == AttackStatus.run && !isBaseReach; } }
		public bool		isBaseReach		{ get; private set; }
		/// <summary>Reached the base after the fielder had the ball there (out by the catch).</summary>
		public bool		isBaseCatchOutState { get; set; }
		/// <summary>Close play at the base (the judge decides).</summary>
		public bool		isCompete		{ get; set; }
		public float	leadDistance	{ get; private set; }
		public float	speed			{ get; private set; }

		/// <summary>The base he stands on or last touched, and the one he runs to.</summary>
		public int		currentBase		{ get { return safeBase; } }
		public int		nextBase		{ get { return targetBase; } }
		/// <summary>Holds near his base while a catchable fly is in the air.</summary>
		public bool		isCatchRunHold	{ get; set; }
		/// <summary>May run past the base (first base and home only).</summary>
		public bool		isEnableOverRun	{ get { return targetBase == 1 || targetBase == 4; } }
		public float	moveTime		{ get; set; }
		public HeadLookController HeadLookComponent
		{
			get
			{
				if (headLook == null && m_Player != null && m_Player.playerObject != null)
				{
					headLook = m_Player.playerObject.GetComponent<HeadLookController>();
					if (headLook == null) headLook = m_Player.playerObject.AddComponent<HeadLookController>();
				}
				return headLook ?? (headLook = new HeadLookController());
			}
		}
		HeadLookController headLook;
		Vector3 moveFrom, moveTo;

		AttackStatus status = AttackStatus.wait;
		float runStart;

		public PlayerAIAttack(Player player, int startBase)
		{
			m_Player = player;
			this.startBase = startBase;
			targetBase = startBase;
			safeBase = startBase;
			// 100m time 11s (slow) .. 10s (fast) from the speed status
			float stat = player != null && player.playerStatus != null ? player.playerStatus.GetStatus(PlayerStatusType.C_Speed) : 50f;
			speed = Mathf.Lerp(8.0f, 9.5f, Mathf.Clamp01(stat / 100f));
			if (player != null) player.aiAttack = this;
		}

		public AttackStatus GetActionStatus() { return status; }

		/// <summary>Sets the status; force: even when he is out.</summary>
		public void SetActionStatus(AttackStatus value, bool force)
		{
			if (isOut && !force) return;
			SetActionStatus(value);
		}

		public void SetActionStatus(AttackStatus value)
		{
			status = value;
			if (value == AttackStatus.returnbase)
			{
				targetBase = safeBase;
				isBaseReach = false;
				runStart = Time.time;
			}
		}

		/// <summary>Sends him from his safe base toward base (on from where he is when already running).</summary>
		public void RunTo(int toBase)
		{
			if (isOut) return;
			if (status != AttackStatus.run) runStart = Time.time;
			targetBase = Mathf.Clamp(toBase, 0, 4);
			status = AttackStatus.run;
			isBaseReach = false;
		}

		/// <summary>Moves the run on with the clock: he runs the base path at his speed and reaches his target after TimeToTarget.</summary>
		public void Refresh()
		{
			if (status == AttackStatus.run && Time.time - runStart >= TimeToTarget())
				ReachBase();
			else if (status == AttackStatus.returnbase && Time.time - runStart >= 0.5f)
				ReachBase();
			if (status == AttackStatus.run && m_Player != null)
			{
				float run = (Time.time - runStart) * speed;
				int leg = Mathf.Min(safeBase + (int)(run / Utility.baseDistance), Mathf.Max(safeBase, targetBase - 1));
				Vector3 a = Utility.GetBasePos(leg), b = Utility.GetBasePos(leg + 1);
				m_Player.SetPosition(Vector3.Lerp(a, b, Mathf.Clamp01((run - (leg - safeBase) * Utility.baseDistance) / Utility.baseDistance)));
			}
			else if (isBaseReach && m_Player != null && !isOut && safeBase >= 1 && safeBase <= 4)
				m_Player.SetPosition(Utility.GetBasePos(safeBase));
		}

		/// <summary>Seconds from now until he reaches the base on his way (0 when he stands there).</summary>
		public float TimeToBase(int b)
		{
			float along = status == AttackStatus.run ? (Time.time - runStart) * speed : 0f;
			return Mathf.Max(0f, ((b - safeBase) * Utility.baseDistance - along) / speed);
		}

		/// <summary>He arrives at his target base.</summary>
		public void ReachBase()
		{
			if (isOut) return;
			safeBase = targetBase;
			isBaseReach = true;
			status = AttackStatus.wait;
		}

		public bool IsEnableOverRun() { return isEnableOverRun && !isOut; }

		/// <summary>Takes the base he reached as safe (the judge confirmed it).</summary>
		public void IsSuccessScore()
		{
			if (!isOut) ReachBase();
		}

		public void SetNextBase(int b) { RunTo(b); }

		/// <summary>Walks him in a straight line from one point to another over moveTime seconds.</summary>
		public void SetLinearMoveAny(Vector3 from, Vector3 to)
		{
			moveFrom = from;
			moveTo = to;
			runStart = Time.time;
			if (m_Player != null) m_Player.SetPosition(from);
		}

		/// <summary>Where the straight move has him now.</summary>
		public Vector3 GetLinearMovePosition()
		{
			float t = moveTime > 0f ? Mathf.Clamp01((Time.time - runStart) / moveTime) : 1f;
			return Vector3.Lerp(moveFrom, moveTo, t);
		}

		/// <summary>A runner may go back while he has not passed the half of the way.</summary>
		public bool IsEnableReturnRun()
		{
			return !isOut && status == AttackStatus.run && targetBase > safeBase;
		}

		public void SetOut(bool value)
		{
			isOut = value;
			if (value) status = AttackStatus.moveStop;
		}

		public void SetLeadPosition(float distance)
		{
			leadDistance = distance;
			if (m_Player != null && safeBase >= 1 && safeBase <= 3)
			{
				Vector3 from = Utility.GetBasePos(safeBase), to = Utility.GetBasePos(safeBase + 1);
				m_Player.SetPosition(from + (to - from).normalized * distance);
			}
		}

		public void SetPlayerPosition(Vector3 pos)
		{
			if (m_Player != null) m_Player.SetPosition(pos);
		}

		/// <summary>Seconds he needs from his safe base to the target (27.4 m between bases).</summary>
		public float TimeToTarget()
		{
			return Mathf.Max(0, targetBase - safeBase) * Utility.baseDistance / speed;
		}
	}
}
