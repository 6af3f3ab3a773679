using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	/// <summary>
	/// The batter-runner and the runners on base: who stands where, who runs where, who is out
	/// or scored, forced runs on walks, steals and the runner situation.
	/// </summary>
	public class AttackAIManager
	{
		readonly Dictionary<E_PLAYER_POSITION, PlayerAIAttack> runners = new Dictionary<E_PLAYER_POSITION, PlayerAIAttack>();
		readonly Dictionary<E_PLAYER_POSITION, bool> runEffect = new Dictionary<E_PLAYER_POSITION, bool>();
		bool simulator;

		public void Initialize(bool simulator)
		{
			this.simulator = simulator;
			runners.Clear();
		}

		public void Destroy()
		{
			runners.Clear();
			runEffect.Clear();
		}

		internal static int BaseOf(E_PLAYER_POSITION pos)
		{
			switch (pos)
			{
				case E_PLAYER_POSITION.ePP_RUNNER_1B: return 1;
				case E_PLAYER_POSITION.ePP_RUNNER_2B: return 2;
				case E_PLAYER_POSITION.ePP_RUNNER_3B: return 3;
				default: return 0;
			}
		}

		IEnumerable<PlayerAIAttack> All()
		{
			foreach (PlayerAIAttack r in runners.Values) { r.Refresh(); yield return r; }
		}

		/// <summary>Registers the player (batter or runner) under his field role.</summary>
		public void SetRunnerPlayer(Player player)
		{
			if (player == null) return;
			runners[player.playerRole] = new PlayerAIAttack(player, BaseOf(player.playerRole));
		}

		public PlayerAIAttack GetRunner(E_PLAYER_POSITION pos)
		{
			PlayerAIAttack r;
			if (runners.TryGetValue(pos, out r)) { r.Refresh(); return r; }
			return null;
		}

		public void DestroyRunner(E_PLAYER_POSITION pos)
		{
			runners.Remove(pos);
		}

		/// <summary>Runners on base now (the batter not counted).</summary>
		public int runnerCount
		{
			get
			{
				int n = 0;
				foreach (KeyValuePair<E_PLAYER_POSITION, PlayerAIAttack> kv in runners)
					if (kv.Key != E_PLAYER_POSITION.ePP_BATTER && !kv.Value.isOut && !kv.Value.isScore) ++n;
				return n;
			}
		}

		bool Occupied(int b, PlayerAIAttack except = null)
		{
			foreach (PlayerAIAttack r in All())
				if (r != except && !r.isOut && !r.isScore && (r.safeBase == b || r.targetBase == b) && b >= 1 && b <= 3) return true;
			return false;
		}

		public BaseRunnerState GetBaseRunnerState()
		{
			bool on1B = false, on2B = false, on3B = false;
			foreach (PlayerAIAttack r in All())
			{
				if (r.isOut || r.isScore) continue;
				if (r.safeBase == 1) on1B = true;
				else if (r.safeBase == 2) on2B = true;
				else if (r.safeBase == 3) on3B = true;
			}
			if (on1B && on2B && on3B) return BaseRunnerState.BaseFull;
			if (on1B && on2B) return BaseRunnerState.Base1B2B;
			if (on1B && on3B) return BaseRunnerState.Base1B3B;
			if (on2B && on3B) return BaseRunnerState.Base2B3B;
			if (on1B) return BaseRunnerState.Base1B;
			if (on2B) return BaseRunnerState.Base2B;
			if (on3B) return BaseRunnerState.Base3B;
			return BaseRunnerState.None;
		}

		/// <summary>The runner standing on the base (not running), or ePP_NONE.</summary>
		public E_PLAYER_POSITION GetOnBaseRunner(int b)
		{
			foreach (KeyValuePair<E_PLAYER_POSITION, PlayerAIAttack> kv in runners)
			{
				kv.Value.Refresh();
				if (!kv.Value.isOut && kv.Value.safeBase == b && kv.Value.GetActionStatus() != AttackStatus.run) return kv.Key;
			}
			return E_PLAYER_POSITION.ePP_NONE;
		}

		/// <summary>The runner on his way to the base, or ePP_NONE.</summary>
		public E_PLAYER_POSITION GetRunnerAheadToBase(int b)
		{
			foreach (KeyValuePair<E_PLAYER_POSITION, PlayerAIAttack> kv in runners)
			{
				kv.Value.Refresh();
				if (!kv.Value.isOut && kv.Value.targetBase == b && kv.Value.GetActionStatus() == AttackStatus.run) return kv.Key;
			}
			return E_PLAYER_POSITION.ePP_NONE;
		}

		public PlayerAIAttack GetRunnerByCurrentTargetBase(int b, bool includeOut)
		{
			foreach (PlayerAIAttack r in All())
				if (r.targetBase == b && (includeOut || !r.isOut)) return r;
			return null;
		}

		/// <summary>Runners (batter included) who crossed home on this play.</summary>
		public int GetScoreRunner()
		{
			int n = 0;
			foreach (PlayerAIAttack r in All()) if (r.isScore) ++n;
			return n;
		}

		/// <summary>A runner may go to a base no other live runner holds or heads for; back only to his start.</summary>
		public bool IsEnableRun2TargetBase(E_PLAYER_POSITION role, int b, bool isAdvance)
		{
			PlayerAIAttack r = GetRunner(role);
			if (r == null || r.isOut || r.isScore) return false;
			if (!isAdvance) return b >= r.startBase && b <= r.safeBase + 1;
			if (b > 4 || b <= r.safeBase) return false;
			return b == 4 || !Occupied(b, r);
		}

		public void SetBaseRun(E_PLAYER_POSITION role, int b, bool bForce, bool bPlay)
		{
			PlayerAIAttack r = GetRunner(role);
			if (r == null) return;
			if (bForce) r.isForce = true;
			r.RunTo(b);
		}

		public void SetBaseRun_Network(E_PLAYER_POSITION role, int b)
		{
			PlayerAIAttack r = GetRunner(role);
			if (r != null) { r.RunTo(b); r.ReachBase(); }
		}

		/// <summary>The turn can end once nobody is still running.</summary>
		public bool IsEnableTurnEnd()
		{
			foreach (PlayerAIAttack r in All())
				if (!r.isOut && r.GetActionStatus() == AttackStatus.run) return false;
			return true;
		}

		/// <summary>Walk or hit by pitch: forced runners move up one; the batter takes first at the turn's
		/// end (TurnEnd), as the home run's batter scores with no base of his own, so that the turn end
		/// records his walk once, from the result, and no hit from his base.</summary>
		public void OnBaseOnBalls(bool bPlay)
		{
			PlayerAIAttack batter = GetRunner(E_PLAYER_POSITION.ePP_BATTER);
			bool forced = true;
			for (int b = 1; b <= 3; ++b)
			{
				E_PLAYER_POSITION on = GetOnBaseRunner(b);
				if (on == E_PLAYER_POSITION.ePP_NONE) { forced = false; break; }
			}
			for (int b = 3; b >= 1; --b)
			{
				E_PLAYER_POSITION on = GetOnBaseRunner(b);
				if (on == E_PLAYER_POSITION.ePP_NONE) continue;
				bool mustGo = true;
				for (int behind = 1; behind < b; ++behind)
					if (GetOnBaseRunner(behind) == E_PLAYER_POSITION.ePP_NONE) mustGo = false;
				if (mustGo || (b == 3 && forced))
				{
					PlayerAIAttack r = GetRunner(on);
					r.isForce = true;
					r.RunTo(b + 1);
					r.ReachBase();
				}
			}
			if (batter != null) { batter.isForce = true; batter.isWalk = true; }
		}

		/// <summary>Ground rule double: everyone moves up two bases.</summary>
		public void OnGroundDouble()
		{
			foreach (PlayerAIAttack r in All())
			{
				if (r.isOut) continue;
				r.RunTo(Mathf.Min(4, r.safeBase == 0 && r.startBase == 0 ? 2 : r.safeBase + 2));
				r.ReachBase();
			}
		}

		/// <summary>Over the fence: the runners come home; the batter scores with no base of his own
		/// (the turn end records his hit from the result, once, as the home run).</summary>
		public void OnHomerun()
		{
			foreach (KeyValuePair<E_PLAYER_POSITION, PlayerAIAttack> kv in runners)
			{
				PlayerAIAttack r = kv.Value;
				if (r.isOut) continue;
				if (kv.Key == E_PLAYER_POSITION.ePP_BATTER) { r.SetActionStatus(AttackStatus.wait); r.safeBase = 0; r.isHomerunTrot = true; continue; }
				r.RunTo(4);
				r.ReachBase();
			}
		}

		/// <summary>
		/// On contact: a fair hit sends the batter to first and the runners on with it (or back
		/// when the runners judge the ball will be caught); a foul sends everybody back.
		/// </summary>
		public void OnHitRunnerState(bool isHit, bool isFoul, bool bRun)
		{
			foreach (KeyValuePair<E_PLAYER_POSITION, PlayerAIAttack> kv in runners)
			{
				PlayerAIAttack r = kv.Value;
				if (r.isOut) continue;
				if (kv.Key == E_PLAYER_POSITION.ePP_BATTER) r.isForce = true;	// a caught foul fly is his out at bat too
				if (isFoul || !isHit) { r.SetActionStatus(AttackStatus.returnbase); continue; }
				if (kv.Key == E_PLAYER_POSITION.ePP_BATTER) { r.RunTo(1); continue; }
				bool forced = true;
				for (int b = 1; b < r.safeBase; ++b) if (GetOnBaseRunner(b) == E_PLAYER_POSITION.ePP_NONE) forced = false;
				r.isForce = forced;
				// on a fly that will be caught everyone holds (a forced runner would be doubled off)
				if (bRun) r.RunTo(r.safeBase + 1);
			}
		}

		public void OnEnterPitchAndSteal()
		{
			foreach (PlayerAIAttack r in All())
				if (!r.isOut && r.GetActionStatus() != AttackStatus.run) r.SetActionStatus(AttackStatus.wait);
		}

		public void SetSteal(E_PLAYER_POSITION pos, bool bSteal, float delay)
		{
			PlayerAIAttack r = GetRunner(pos);
			if (r == null || !bSteal) return;
			r.RunTo(r.safeBase + 1);
		}

		public void SetRunnerActionState(E_PLAYER_POSITION pos, AttackStatus status, bool bAll, bool bPlay)
		{
			if (bAll || pos == E_PLAYER_POSITION.ePP_RUNNER_TOTAL)
			{
				foreach (PlayerAIAttack r in All()) r.SetActionStatus(status);
				return;
			}
			PlayerAIAttack one = GetRunner(pos);
			if (one != null) one.SetActionStatus(status);
		}

		public void SetSituation(E_PLAYER_POSITION pos, int nType, int nDetailType, bool bPlay)
		{
			PlayerAIAttack r = GetRunner(pos);
			if (r == null || r.m_Player == null) return;
			r.m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationType.ToString(), nType);
			r.m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationDetailType.ToString(), nDetailType);
			if (bPlay) r.m_Player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tSituation.ToString());
		}

		public void SetActiveRunEffect(E_PLAYER_POSITION pos, bool active) { runEffect[pos] = active; }
		public void SetActiveRunEffect(E_PLAYER_POSITION pos, bool active, bool bAll)
		{
			if (!bAll) { runEffect[pos] = active; return; }
			foreach (E_PLAYER_POSITION key in new List<E_PLAYER_POSITION>(runners.Keys)) runEffect[key] = active;
		}

		/// <summary>
		/// One frame: in the time-based play the runners sent to steal go as the pitch leaves the hand;
		/// the runners move on (and reach their bases) with the clock; a runner crossing the plate is
		/// reported to the judge at once (the home side's go-ahead run in the last inning ends the game
		/// there, with the runs scored so far). In a network game each base a runner reaches beyond
		/// his start is reported in the play (Control), as the base he ran to, for the room to count.
		/// </summary>
		public void Update()
		{
			GameManager gm = Instance.gameMgr;
			bool pitch = gm != null && gm.defenseAIMgr.SIMULATION_TIME_BASE && gm.GetGameState() == StateType.Throw;
			if (pitch && !pitchSeen && gm.gameInfo.isSteal) gm.playerMgr.ActiveSteal(false);
			pitchSeen = pitch;
			List<PlayerAIAttack> home = null;
			foreach (PlayerAIAttack r in All())
				if (r.isScore && scored.Add(r)) (home = home ?? new List<PlayerAIAttack>()).Add(r);
			if (!simulator && gm != null && gm.isNetworkGame && gm.GetGameState() == StateType.Control)
			{
				// his run state names the base last reported (the room reads it as the base he ran to)
				List<Player> reach = new List<Player>();
				foreach (PlayerAIAttack r in All())
					if (!r.isOut && r.isBaseReach && r.safeBase > r.startBase && r.m_Player != null && r.m_Player.aiAttack == r
						&& r.m_Player.runState != E_RUN_STATE.RunTo1B + (r.safeBase - 1)) reach.Add(r.m_Player);
				foreach (Player p in reach)
				{
					p.runState = E_RUN_STATE.RunTo1B + (p.aiAttack.safeBase - 1);
					gm.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, p);
				}
			}
			if (home == null || simulator || gm == null || !(gm.isLocalGame || gm.isTutorial)) return;
			StateType state = gm.GetGameState();
			if (state != StateType.Throw && state != StateType.ThrowEnd && state != StateType.Hit && state != StateType.Control) return;
			foreach (PlayerAIAttack r in home)
				if (r.m_Player != null && r.m_Player.aiAttack == r) gm.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, r.m_Player);
		}
		bool pitchSeen;
		readonly HashSet<PlayerAIAttack> scored = new HashSet<PlayerAIAttack>();

		/// <summary>Everyone still running stops where he is headed.</summary>
		public void RunEnd()
		{
			foreach (PlayerAIAttack r in All())
				if (!r.isOut && r.GetActionStatus() == AttackStatus.run) r.ReachBase();
		}

		/// <summary>
		/// The play is over: each runner left safe on a base takes that base's runner role (in
		/// the player manager too) with a fresh run from it; those out or scored leave the bases.
		/// The batter stays batter while he has not reached a base; a walked batter takes first here.
		/// </summary>
		public void TurnEnd()
		{
			RunEnd();
			PlayerManager pm = Instance.gameMgr != null ? Instance.gameMgr.playerMgr : null;
			var stay = new List<PlayerAIAttack>();
			foreach (KeyValuePair<E_PLAYER_POSITION, PlayerAIAttack> kv in runners)
			{
				PlayerAIAttack r = kv.Value;
				if (r.isWalk) { r.RunTo(1); r.ReachBase(); }
				bool onBase = !r.isOut && r.safeBase >= 1 && r.safeBase <= 3;
				if (onBase) stay.Add(r);
				if (kv.Key == E_PLAYER_POSITION.ePP_BATTER && r.safeBase == 0 && !r.isScore) continue;
				if (pm != null) pm.RegistPlayer(false, kv.Key);
			}
			PlayerAIAttack batter;
			runners.TryGetValue(E_PLAYER_POSITION.ePP_BATTER, out batter);
			runners.Clear();
			scored.Clear();
			if (batter != null && !batter.isOut && batter.safeBase == 0 && !batter.isScore) runners[E_PLAYER_POSITION.ePP_BATTER] = batter;
			foreach (PlayerAIAttack r in stay)
			{
				Player p = r.m_Player;
				E_PLAYER_POSITION role = E_PLAYER_POSITION.ePP_RUNNER_1B + (r.safeBase - 1);
				p.playerRole = role;
				p.runState = E_RUN_STATE.OnBase1B + (r.safeBase - 1);
				if (p.playerObject != null) p.playerObject.name = role.ToString();
				if (pm != null) pm.RegistPlayer(true, role, p);
				runners[role] = new PlayerAIAttack(p, r.safeBase);
			}
		}

		public void Reset(bool bAll)
		{
			if (bAll) runners.Clear();
			else foreach (PlayerAIAttack r in All()) r.SetActionStatus(AttackStatus.wait);
		}

		public void ChangeInning()
		{
			runners.Clear();
			scored.Clear();
			runEffect.Clear();
		}

		public void DeActiveAllRunner()
		{
			foreach (PlayerAIAttack r in All())
				if (r.m_Player != null && r.m_Player.playerRole != E_PLAYER_POSITION.ePP_BATTER) r.m_Player.SetActive(false);
		}
	}
}
