using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	/// <summary>
	/// The fielders as a unit: the formation, who goes for the batted or thrown ball and when
	/// he gets it, errors (fumble, catch and throw errors), base covering and tags, the fence
	/// catch counts per team, and what the runners should do seeing the ball.
	/// </summary>
	public class DefenseAIManager
	{
		readonly Dictionary<E_PLAYER_POSITION, DefenseAI> defenders = new Dictionary<E_PLAYER_POSITION, DefenseAI>();

		GameManager gameMgr { get { return Instance.gameMgr; } }

		public int							formationId				{ get; private set; }
		public bool							Play					{ get; set; }
		public int							CurTime					{ get; set; }
		public bool							SIMULATION_TIME_BASE	{ get; set; }
		public BALL_CATCH_TYPE				CatchType				{ get; set; }
		public HITBALL_CATCH_TYPE			HitBallCatchType		{ get; set; }
		public E_PLAYER_POSITION			CatchPlayerPosition		{ get; set; }
		public float						CatchTargetTime			{ get; set; }
		public Vector3						BallCatchTargetPosition	{ get; set; }
		public bool							BallCatchDone			{ get; set; }
		public E_PLAYER_POSITION			CatchErrorPlayerPosition{ get; set; }
		public float						CatchErrorTargetTime	{ get; set; }
		public E_PLAYER_POSITION			FumblePlayer			{ get; set; }
		public E_PLAYER_POSITION			ThrowTargetPlayer		{ get; set; }
		public DEFENSE_ACTION_BASE			ErrorJudgeBase			{ get; set; }
		public E_PLAYER_POSITION			ErrorJudgeThrowPlayer	{ get; set; }
		public DefenseAI					ThrowErrorJudgeTargetPlayer { get; set; }
		public bool							IsInfieldFly			{ get; private set; }
		public bool							DoublePlaySituation		{ get; private set; }
		public Vector3						CatcherTarget_For_Camera { get; private set; }

		public int HomeHomerunFenceTryCount		{ get; set; }
		public int HomeHomerunFenceFailCount	{ get; set; }
		public int HomeHomerunFenceGiveupCount	{ get; set; }
		public int AwayHomerunFenceTryCount		{ get; set; }
		public int AwayHomerunFenceFailCount	{ get; set; }
		public int AwayHomerunFenceGiveupCount	{ get; set; }

		public void Initialize()
		{
			defenders.Clear();
			SIMULATION_TIME_BASE = true;
			HomeHomerunFenceTryCount = HomeHomerunFenceFailCount = HomeHomerunFenceGiveupCount = 0;
			AwayHomerunFenceTryCount = AwayHomerunFenceFailCount = AwayHomerunFenceGiveupCount = 0;
			Reset();
		}

		public void Reset()
		{
			Play = false;
			userBase = 0;
			CurTime = 0;
			phase = PlayPhase.None;
			holder = null;
			throwRunner = null;
			CatchType = BALL_CATCH_TYPE.None;
			HitBallCatchType = HITBALL_CATCH_TYPE.None;
			CatchPlayerPosition = E_PLAYER_POSITION.ePP_NONE;
			CatchErrorPlayerPosition = E_PLAYER_POSITION.ePP_NONE;
			FumblePlayer = E_PLAYER_POSITION.ePP_NONE;
			ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
			ErrorJudgeThrowPlayer = E_PLAYER_POSITION.ePP_NONE;
			ErrorJudgeBase = DEFENSE_ACTION_BASE.None;
			ThrowErrorJudgeTargetPlayer = null;
			CatchTargetTime = CatchErrorTargetTime = 0f;
			BallCatchDone = false;
			IsInfieldFly = false;
			DoublePlaySituation = false;
			foreach (DefenseAI d in defenders.Values) d.Reset();
		}

		/// <summary>Takes the fielders now on the field (pitcher to right field) from the player manager.</summary>
		public void SetDefensePlayer()
		{
			defenders.Clear();
			if (gameMgr == null || gameMgr.playerMgr == null) return;
			for (E_PLAYER_POSITION pos = E_PLAYER_POSITION.ePP_P; pos <= E_PLAYER_POSITION.ePP_RF; ++pos)
			{
				Player p = gameMgr.playerMgr.GetPlayer(pos);
				if (p != null) defenders[pos] = new DefenseAI(p, pos);
			}
		}

		public DefenseAI GetDefensePlayer(E_PLAYER_POSITION pos)
		{
			DefenseAI d;
			return defenders.TryGetValue(pos, out d) ? d : null;
		}

		public void SetFormation(int id, bool force)
		{
			formationId = id;
		}

		public void SetPlay(bool play) { Play = play; }

		/// <summary>
		/// Each frame of the play: the fielders run to their targets at their speed, the runners
		/// move on; when the chosen fielder gets the batted ball it is a catch (fly) or a fielded
		/// ball, then the throws beat the runners to the base or not (the judge calls it).
		/// </summary>
		public void Update()
		{
			if (gameMgr != null && gameMgr.playerMgr != null) gameMgr.playerMgr.runnerMgr.Update();
			if (!Play) return;
			CurTime += Mathf.RoundToInt(Time.deltaTime * 1000f);
			float t = CurTime / 1000f;
			foreach (DefenseAI d in defenders.Values) d.MoveStep(Time.deltaTime, t);
			GameInfo info = gameMgr != null ? gameMgr.gameInfo : null;
			bool live = info != null && (CatchType == BALL_CATCH_TYPE.Hitball || CatchType == BALL_CATCH_TYPE.Throwball) && phase != PlayPhase.None && (!info.isFoul || info.hitResult == HitResult.FlyOut)
						&& info.hitResult != HitResult.Homerun && info.hitResult != HitResult.GroundDouble && info.outCount < 3;
			if (!live)
			{
				if (!BallCatchDone && CatchPlayerPosition != E_PLAYER_POSITION.ePP_NONE && t >= CatchTargetTime)
					BallCatchDone = true;
				if (info != null && info.outCount >= 3) ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
				return;
			}
			if (phase == PlayPhase.Fielding && t >= CatchTargetTime) OnFielded(t);
			else if (phase == PlayPhase.Throwing && t >= throwArrive) OnThrowArrive(t);
		}

		enum PlayPhase { None, Fielding, Throwing, Done }
		PlayPhase phase;
		DefenseAI holder;
		PlayerAIAttack throwRunner;
		int throwBase, throwCount;
		float throwArrive;

		AttackAIManager runnerMgr { get { return gameMgr.playerMgr.runnerMgr; } }

		static float Stat(DefenseAI d, PlayerStatusType type, float otherwise)
		{
			float v = d.m_Player != null && d.m_Player.playerStatus != null ? d.m_Player.playerStatus.GetStatus(type) : 0f;
			return v > 0f ? v : otherwise;
		}

		/// <summary>Release plus flight of his throw from where he stands to the base (m/s from D_ThrowPower).</summary>
		float ThrowTime(DefenseAI from, int baseNo)
		{
			float dist = Vector3.Distance(from.m_Player.GetFootStepPos_YZero(), Utility.GetBasePos(baseNo));
			if (from == CoverOf(baseNo, from)) return from.Calc_ReachTime_WithAccelerate(dist, -1, -1);
			return 0.3f + dist / Stat(from, PlayerStatusType.D_ThrowPower, 30f);
		}

		/// <summary>Who takes the throw at the base: 1B, 2B (SS when the 2B has the ball), 3B, the catcher at home.</summary>
		DefenseAI CoverOf(int baseNo, DefenseAI thrower)
		{
			E_PLAYER_POSITION pos = baseNo == 1 ? E_PLAYER_POSITION.ePP_1B : baseNo == 2 ? E_PLAYER_POSITION.ePP_2B
								: baseNo == 3 ? E_PLAYER_POSITION.ePP_3B : E_PLAYER_POSITION.ePP_C;
			if (baseNo == 2 && thrower != null && thrower.position == E_PLAYER_POSITION.ePP_2B) pos = E_PLAYER_POSITION.ePP_SS;
			if (baseNo == 1 && thrower != null && thrower.position == E_PLAYER_POSITION.ePP_1B && thrower.m_Player != null
				&& Vector3.Distance(thrower.m_Player.GetFootStepPos_YZero(), Utility.GetBasePos(1)) > 8f) pos = E_PLAYER_POSITION.ePP_P;
			return GetDefensePlayer(pos);
		}

		/// <summary>The fielder has the ball: a catch before the bounce puts the batter out; else runners take what the ball allows and he throws.</summary>
		void OnFielded(float t)
		{
			holder = GetDefensePlayer(CatchPlayerPosition);
			if (holder == null) { phase = PlayPhase.Done; BallCatchDone = true; return; }
			if (FumblePlayer == holder.position)
			{
				// misplayed: the ball gets away from him, a second to pick it up, no catch
				FumblePlayer = E_PLAYER_POSITION.ePP_NONE;
				HitBallCatchType = HITBALL_CATCH_TYPE.Ground;
				CatchTargetTime = t + 1f;
				return;
			}
			holder.m_Player.SetPosition(new Vector3(BallCatchTargetPosition.x, 0f, BallCatchTargetPosition.z));
			BallCatchDone = true;
			GameInfo info = gameMgr.gameInfo;
			if (HitBallCatchType == HITBALL_CATCH_TYPE.Fly)
			{
				info.hitResult = HitResult.FlyOut;
				gameMgr.OnJudgeReport(AI_REPORT.eAR_FLY_CATCH, holder.m_Player, holder);
				if (info.outCount >= 3) { phase = PlayPhase.Done; return; }
				// a runner on third tags up on a fly to the outfield
				PlayerAIAttack third = runnerMgr.GetRunner(runnerMgr.GetOnBaseRunner(3));
				if (third != null && !holder.IsInFielder && third.TimeToBase(4) + 0.5f < ThrowTime(holder, 4)) third.RunTo(4);
			}
			else
			{
				// runners on the move go on while the throw cannot beat them (the lead runner first)
				for (int b = 3; b >= 0; --b)
				{
					PlayerAIAttack r = runnerMgr.GetRunnerByCurrentTargetBase(b + 1, false);
					if (r == null || r.GetActionStatus() != AttackStatus.run || r.targetBase >= 4) continue;
					int next = r.targetBase + 1;
					if (runnerMgr.GetRunnerByCurrentTargetBase(next, false) != null) continue;
					if (r.startBase == 0 && next > 3) continue;
					if (r.TimeToBase(next) + 0.6f < ThrowTime(holder, next)) r.RunTo(next);
				}
			}
			throwCount = 0;
			PlanThrow(t);
		}

		/// <summary>Throws to the base where the ball beats the running runner by the most; none if no one can be beaten.</summary>
		void PlanThrow(float t)
		{
			throwRunner = null;
			float best = 0f;
			for (int b = 1; b <= 4; ++b)
			{
				PlayerAIAttack r = runnerMgr.GetRunnerByCurrentTargetBase(b, false);
				if (r == null || r.GetActionStatus() != AttackStatus.run) continue;
				DefenseAI cover = CoverOf(b, holder);
				if (cover == null) continue;
				float margin = r.TimeToBase(b) - ThrowTime(holder, b);
				if (b == userBase) margin = float.MaxValue;
				if (margin > best) { best = margin; throwRunner = r; throwBase = b; }
			}
			userBase = 0;
			if (throwRunner == null || throwCount >= 2)
			{
				phase = PlayPhase.Done;
				ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
				return;
			}
			DefenseAI to = CoverOf(throwBase, holder);
			DEFENSE_ACTION_BASE actionBase = throwBase == 4 ? DEFENSE_ACTION_BASE.BaseH : (DEFENSE_ACTION_BASE)throwBase;
			throwArrive = t + ThrowTime(holder, throwBase);
			if (to != holder) Setup_Defender_Throw(holder.position, to.position, actionBase, Utility.GetBasePos(throwBase), t, throwArrive, 0f, 0f, MOVE_CATCH_TYPE.None, false, THROW_ERROR_TYPE.None);
			else { to.SetBase(actionBase); to.SetAction(DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP, Utility.GetBasePos(throwBase), throwArrive, DEFENSE_ACTION.eDR_NONE); ThrowTargetPlayer = to.position; }
			to.m_Player.SetPosition(Utility.GetBasePos(throwBase));
			phase = PlayPhase.Throwing;
			++throwCount;
		}

		/// <summary>The ball is at the base: out if the runner has not reached it, else safe; then maybe on to another base.</summary>
		void OnThrowArrive(float t)
		{
			DefenseAI to = GetDefensePlayer(ThrowTargetPlayer);
			ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
			if (to == null || throwRunner == null) { phase = PlayPhase.Done; return; }
			throwRunner.Refresh();
			if (!throwRunner.isOut)
				gameMgr.OnJudgeReport(AI_REPORT.eAR_DEFENDER_BASE_TAG, throwRunner.m_Player, to);
			holder = to;
			if (gameMgr.gameInfo.outCount >= 3) { phase = PlayPhase.Done; return; }
			PlanThrow(t);
		}

		static int FieldingStat(DefenseAI d)
		{
			return d.m_Player != null && d.m_Player.playerStatus != null ? Mathf.RoundToInt(d.m_Player.playerStatus.GetStatus(PlayerStatusType.C_Defense)) : 50;
		}

		/// <summary>
		/// The batted ball: the fielder who can be first where the ball comes down (or to its
		/// path) goes for it; a fly he reaches in time is caught, an infield fly with runners on
		/// first and second and fewer than two outs is called; a ground ball with a runner on first
		/// and fewer than two outs is a double play chance.
		/// </summary>
		public void MakeDefenseSenario_HitBall(bool bBuntDefense)
		{
			Reset();
			Play = true;
			CatchType = BALL_CATCH_TYPE.Hitball;
			phase = PlayPhase.Fielding;
			BallPhysics physics = gameMgr.ballMgr.ballPhysics;
			float flight = physics.GetBallBounceItem(0).GetEndTime();
			float end = physics.GetEndTime();
			bool fly = physics.GetLHDegree() > 15f;

			// from their spots (Reset), the fielder who first gets to the ball where it is
			// low enough to take (in the air or on the ground) after his reaction goes for it
			DefenseAI best = null;
			float bestTime = float.MaxValue;
			Vector3 land = physics.GetPosition(end);
			foreach (DefenseAI d in defenders.Values)
			{
				if (bBuntDefense && !(d.position == E_PLAYER_POSITION.ePP_P || d.position == E_PLAYER_POSITION.ePP_C || d.position == E_PLAYER_POSITION.ePP_1B || d.position == E_PLAYER_POSITION.ePP_3B))
					continue;
				float reaction = Stat(d, d.IsInFielder ? PlayerStatusType.D_ReactionTime : PlayerStatusType.D_ReactionTimeOutField, 0.3f);
				Vector3 from = d.m_Player.GetFootStepPos_YZero();
				for (float t = 0.1f; t < bestTime; t += 0.05f)
				{
					bool last = t >= end;
					Vector3 ball = physics.GetPosition(Mathf.Min(t, end));
					if (ball.y > 2.5f && !last) continue;
					if (last || reaction + d.Calc_ReachTime_WithAccelerate(Vector3.Distance(from, new Vector3(ball.x, 0f, ball.z)), -1, -1) <= t)
					{
						if (last) t = Mathf.Max(t, reaction + d.Calc_ReachTime_WithAccelerate(Vector3.Distance(from, new Vector3(ball.x, 0f, ball.z)), -1, -1));
						if (t < bestTime) { bestTime = t; best = d; land = ball; }
						break;
					}
				}
			}
			if (best == null) return;

			CatchPlayerPosition = best.position;
			BallCatchTargetPosition = land;
			CatcherTarget_For_Camera = land;
			CatchTargetTime = bestTime;
			bool inAir = bestTime <= flight;
			if (inAir)
			{
				HitBallCatchType = HITBALL_CATCH_TYPE.Fly;
				best.SetAction(DEFENSE_ACTION.eDR_CATCH_FLY_BALL, land, bestTime, DEFENSE_ACTION.eDR_THROW_BALL);
			}
			else
			{
				HitBallCatchType = fly ? HITBALL_CATCH_TYPE.Liner : HITBALL_CATCH_TYPE.Ground;
				best.SetAction(fly ? DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_GROUND_BALL : DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL, land, bestTime, DEFENSE_ACTION.eDR_THROW_BALL);
			}
			bool inTime = inAir;
			// a foul fly he takes in the air on foul ground (not in the stands) is a foul fly out
			GameInfo info = gameMgr.gameInfo;
			if (info.isFoul && inAir && !bBuntDefense && OnFoulGround(land)) info.hitResult = HitResult.FlyOut;

			// errors: a fielder misplays about 2% of his fair balls, less with a high defense status (none in scripted plays)
			float errorRate = Mathf.Lerp(0.04f, 0.005f, FieldingStat(best) / 100f);
			if (!gameMgr.gameForce.isActive && !info.isFoul && Random.value < errorRate)
			{
				FumblePlayer = best.position;
				best.AddCurrentTurnErrorCount();
			}

			AttackAIManager runners = gameMgr.playerMgr.runnerMgr;
			BaseRunnerState state = runners.GetBaseRunnerState();
			bool firstAndSecond = state == BaseRunnerState.Base1B2B || state == BaseRunnerState.BaseFull;
			IsInfieldFly = fly && inTime && !info.isFoul && best.IsInFielder && firstAndSecond && info.outCount < 2 && !bBuntDefense;
			bool onFirst = state == BaseRunnerState.Base1B || state == BaseRunnerState.Base1B2B || state == BaseRunnerState.Base1B3B || state == BaseRunnerState.BaseFull;
			DoublePlaySituation = !fly && best.IsInFielder && onFirst && info.outCount < 2;

			// the others cover their bases
			foreach (DefenseAI d in defenders.Values)
			{
				if (d == best) continue;
				DEFENSE_ACTION_BASE b = CoverBase(d.position);
				if (b != DEFENSE_ACTION_BASE.None)
				{
					d.SetBase(b);
					d.SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER, Utility.GetBasePos((int)b), 0f, DEFENSE_ACTION.eDR_ON_BASE);
				}
			}
		}

		/// <summary>Foul ground: within 20 m of a foul line (or of home plate) and short of the fence line.</summary>
		static bool OnFoulGround(Vector3 pos)
		{
			float line = Mathf.Min(Mathf.Abs(pos.x - pos.z), Mathf.Abs(pos.x + pos.z)) / Mathf.Sqrt(2f);
			float dist = new Vector2(pos.x, pos.z).magnitude;
			return (line <= 20f || dist <= 20f) && dist < PhysicsUtil.cfFenceLine;
		}

		static DEFENSE_ACTION_BASE CoverBase(E_PLAYER_POSITION pos)
		{
			switch (pos)
			{
				case E_PLAYER_POSITION.ePP_1B: return DEFENSE_ACTION_BASE.Base1;
				case E_PLAYER_POSITION.ePP_2B: return DEFENSE_ACTION_BASE.Base2;
				case E_PLAYER_POSITION.ePP_SS: return DEFENSE_ACTION_BASE.Base2;
				case E_PLAYER_POSITION.ePP_3B: return DEFENSE_ACTION_BASE.Base3;
				case E_PLAYER_POSITION.ePP_C: return DEFENSE_ACTION_BASE.BaseH;
			}
			return DEFENSE_ACTION_BASE.None;
		}

		/// <summary>The defending user's throw: the fielder with the ball throws to that base (at once when he holds it, else when he gets it).</summary>
		public void MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE target)
		{
			userBase = target == DEFENSE_ACTION_BASE.BaseH ? 4 : (int)target;
			if (phase == PlayPhase.Done && holder != null) { throwCount = 0; PlanThrow(CurTime / 1000f); }
		}
		int userBase;

		/// <summary>Pickoff: the cover goes to the base and the pitcher throws there; the runner dives back (tagged out if the ball beats him).</summary>
		public void Excute_RunnerHold(DEFENSE_ACTION_BASE b)
		{
			Reset();
			foreach (DefenseAI d in defenders.Values)
				if (CoverBase(d.position) == b)
					d.SetAction(DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE, Utility.GetBasePos((int)b), 0f, DEFENSE_ACTION.eDR_ON_BASE);
			holder = GetDefensePlayer(E_PLAYER_POSITION.ePP_P);
			throwRunner = runnerMgr.GetRunner(runnerMgr.GetOnBaseRunner((int)b));
			DefenseAI to = CoverOf((int)b, holder);
			if (holder == null || to == null || throwRunner == null) { BallCatchDone = true; return; }
			if (throwRunner.GetActionStatus() != AttackStatus.run) throwRunner.SetActionStatus(AttackStatus.returnbase);
			Play = true;
			CatchPlayerPosition = holder.position;
			throwBase = (int)b;
			throwCount = 1;
			throwArrive = ThrowTime(holder, throwBase);
			Setup_Defender_Throw(holder.position, to.position, b, Utility.GetBasePos(throwBase), 0f, throwArrive, 0f, 0f, MOVE_CATCH_TYPE.None, false, THROW_ERROR_TYPE.None);
			phase = PlayPhase.Throwing;
		}

		/// <summary>The live runner who must reach the base (the one heading there).</summary>
		public PlayerAIAttack GetBaseAheadRunner(DEFENSE_ACTION_BASE b, bool liveOnly)
		{
			int baseNo = b == DEFENSE_ACTION_BASE.BaseH ? 4 : (int)b;
			return gameMgr.playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(baseNo, !liveOnly);
		}

		/// <summary>
		/// Whether the throw that would put the runner out goes wild: returns the thrower when it
		/// does (ePP_NONE otherwise); rarer with a good arm.
		/// </summary>
		public E_PLAYER_POSITION Judge_ThrowPlayerError(DefenseAI tagPlayer, PlayerAIAttack runner = null)
		{
			DefenseAI thrower = GetDefensePlayer(CatchPlayerPosition);
			if (thrower == null || tagPlayer == null || thrower == tagPlayer || gameMgr.gameForce.isActive) return E_PLAYER_POSITION.ePP_NONE;
			float arm = thrower.m_Player != null && thrower.m_Player.playerStatus != null ? thrower.m_Player.playerStatus.GetStatus(PlayerStatusType.C_Throw) : 50f;
			if (Random.value < Mathf.Lerp(0.02f, 0.003f, arm / 100f))
			{
				thrower.AddCurrentTurnErrorCount();
				ErrorJudgeThrowPlayer = thrower.position;
				ThrowErrorJudgeTargetPlayer = tagPlayer;
				ErrorJudgeBase = tagPlayer.ActionBase;
				return thrower.position;
			}
			return E_PLAYER_POSITION.ePP_NONE;
		}

		/// <summary>Runners go at once on a ground ball or when the fly will not be caught; they hold on a catchable fly.</summary>
		public bool RunnerJudgment_HitBall(RunnerBallJudgmentTiming timing, HITBALL_CATCH_TYPE type)
		{
			if (type == HITBALL_CATCH_TYPE.None) type = HitBallCatchType;
			return type != HITBALL_CATCH_TYPE.Fly;
		}

		public void OnRunnerOut(bool isOut)
		{
			if (isOut) BallCatchDone = true;
		}

		/// <summary>On a steal the catcher, ball in hand after the pitch, throws to the base of the runner he can beat (the cover takes it there).</summary>
		public void OnSteal()
		{
			Reset();
			Play = true;
			CatchType = BALL_CATCH_TYPE.Throwball;
			BallCatchDone = true;
			holder = GetDefensePlayer(E_PLAYER_POSITION.ePP_C);
			if (holder == null) return;
			throwCount = 1;
			PlanThrow(0f);
		}

		public void CreateErrorBall()
		{
			if (FumblePlayer == E_PLAYER_POSITION.ePP_NONE) return;
			CatchErrorPlayerPosition = FumblePlayer;
			CatchErrorTargetTime = CatchTargetTime + 1f;
		}

		public void Setting_AfterCatchPlayerSelect()
		{
			DefenseAI d = GetDefensePlayer(CatchPlayerPosition);
			if (d != null) CatcherTarget_For_Camera = d.targetPosition;
		}

		public void Receive_Error_DefenseSenario(DEFENSE_ACTION catchAction, DEFENSE_ACTION errorAction)
		{
			DefenseAI d = GetDefensePlayer(CatchPlayerPosition);
			if (d != null) d.SetAction(catchAction, BallCatchTargetPosition, CatchTargetTime, DEFENSE_ACTION.eDR_NONE);
			DefenseAI e = GetDefensePlayer(CatchErrorPlayerPosition);
			if (e != null) e.SetAction(errorAction, BallCatchTargetPosition, CatchErrorTargetTime, DEFENSE_ACTION.eDR_NONE);
		}

		public void Setup_BaseTag(E_PLAYER_POSITION tagPlayer, DEFENSE_ACTION_BASE tagBase, BASE_TAG_TYPE tagType)
		{
			DefenseAI d = GetDefensePlayer(tagPlayer);
			if (d == null) return;
			d.SetBase(tagBase);
			d.SetAction(tagType == BASE_TAG_TYPE.Runner ? DEFENSE_ACTION.eDR_TAG : DEFENSE_ACTION.eDR_BASE_STEP, Utility.GetBasePos((int)tagBase), 0f, DEFENSE_ACTION.eDR_NONE);
		}

		public void Setup_Defender_RunTo_Base(E_PLAYER_POSITION role, Vector3 target, DEFENSE_ACTION_BASE tagToBase, float fTargetTime, float fDelay, E_PLAYER_POSITION giveUpPlayer, bool bRunTag)
		{
			DefenseAI d = GetDefensePlayer(role);
			if (d == null) return;
			d.SetBase(tagToBase);
			d.ForceNextAction(bRunTag ? DEFENSE_ACTION.eDR_BASE_RUN_AND_TAG : DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP, target, fTargetTime + fDelay, fTargetTime, tagToBase);
			DefenseAI g = GetDefensePlayer(giveUpPlayer);
			if (g != null) g.SetAction(DEFENSE_ACTION.eDR_GIVEUP_BASE, g.targetPosition, 0f, DEFENSE_ACTION.eDR_NONE);
		}

		public void Setup_Defender_Throw(E_PLAYER_POSITION thrower, E_PLAYER_POSITION target, DEFENSE_ACTION_BASE targetBase, Vector3 targetPos,
			float startTime, float targetTime, float angle, float speed, MOVE_CATCH_TYPE catchType, bool bOpenBaseCatch, THROW_ERROR_TYPE throwError)
		{
			DefenseAI t = GetDefensePlayer(thrower);
			if (t != null) t.SetAction(DEFENSE_ACTION.eDR_THROW_BALL, targetPos, startTime, DEFENSE_ACTION.eDR_NONE);
			DefenseAI c = GetDefensePlayer(target);
			if (c != null)
			{
				c.SetBase(targetBase);
				c.SetAction(DEFENSE_ACTION.eDR_CATCH_THROW_BALL, targetPos, targetTime, DEFENSE_ACTION.eDR_NONE);
			}
			ThrowTargetPlayer = target;
			CatchType = BALL_CATCH_TYPE.Throwball;
		}
	}
}
