using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	/// <summary>
	/// Plays a whole match without the field (the quick play of the season and of the club occupy
	/// war): each plate appearance is decided from the batter's contact, power and eye against
	/// the pitcher's pitches and stamina, the runners move by the hit, and the counts, outs, innings, runs,
	/// records and game end go through the game's own GameInfo, GameScore and GameRecorder.
	/// </summary>
	public class MatchSimulator
	{
		public enum Result { Out, GroundOut, FlyOut, StrikeOut, Walk, HitByPitch, Single, Double, Triple, Homerun }

		GameManager gameMgr { get { return Instance.gameMgr; } }
		GameInfo gameInfo { get { return gameMgr.gameInfo; } }

		/// <summary>Runners on 1st, 2nd, 3rd (null = empty).</summary>
		readonly Player[] bases = new Player[3];
		bool doublePlay;

		public void Start()
		{
			if (gameMgr == null) return;
			for (int i = 0; i < bases.Length; ++i) bases[i] = null;
			gameMgr.ChangeInning(gameInfo.inningType, true);
			// the status limits as the play scene sets them, then the players' statuses from their
			// cards, as the match info of a played match sets them
			Singleton<GameGlobal>.Inst.Initialize();
			gameMgr.gameInterface.RefreshPlayerStatus();
			// a match not restored by a loader starts its records here
			if (Instance.dataMgr != null && Instance.dataMgr.gameLoader == null)
				GameRecorder.OnGameStart();

			while (true)
			{
				if (gameInfo.outCount >= 3)
				{
					if (gameInfo.IsGameEnd()) break;
					NextHalf();
					continue;
				}
				PlateAppearance();
				if (gameInfo.IsGameEnd()) break;
			}

			GameRecorder.OnGameEnd();
			if (Instance.dataMgr != null && Instance.dataMgr.gameResult != null)
				Instance.dataMgr.gameResult.GatherBy(gameMgr);
		}

		void NextHalf()
		{
			for (int i = 0; i < bases.Length; ++i) bases[i] = null;
			gameInfo.ChangeInning();
			gameMgr.ChangeInning(gameInfo.inningType, true);
			if (GameRecorder.InningPitcherRecord() != null)
				GameRecorder.InningPitcherRecord().Reset();
		}

		static float Stat(Player p, PlayerStatusType type, float fallback = 50f)
		{
			if (p == null || p.playerStatus == null) return fallback;
			float v = p.playerStatus.GetStatus(type);
			return v > 0f ? v : fallback;
		}

		/// <summary>The pitcher's strength: the average of his pitches' control, speed, movement
		/// and power (his spirit as the match rates it when his card has no pitches), less as he tires.</summary>
		static float Arm(Player pitcher)
		{
			if (pitcher == null) return 50f;
			float pitches = pitcher.playerBase != null ? pitcher.playerBase.GetStat(PlayerAddStat.P_Control) + pitcher.playerBase.GetStat(PlayerAddStat.P_Speed)
				+ pitcher.playerBase.GetStat(PlayerAddStat.P_Movement) + pitcher.playerBase.GetStat(PlayerAddStat.P_Power) : 0f;
			float arm = pitches > 0f ? pitches / 4f : Stat(pitcher, PlayerStatusType.P_Spirit);
			return arm * Mathf.Lerp(0.75f, 1f, pitcher.StaminaRate);
		}

		/// <summary>Chances of each result for this batter against this pitcher (sum 1): each of
		/// the batter's ratings is set against the pitcher's strength, even ratings giving a
		/// league's usual rates.</summary>
		public static float[] Chances(Player batter, Player pitcher)
		{
			bool leftPitcher = pitcher != null && pitcher.isLeftHand;
			float arm = Mathf.Max(1f, Arm(pitcher));
			float contact = Stat(batter, leftPitcher ? PlayerStatusType.B_ContactL : PlayerStatusType.B_ContactR) / arm;
			float power = Stat(batter, PlayerStatusType.B_Power) / arm;
			float eye = Stat(batter, PlayerStatusType.B_BattingEye) / arm;

			float[] c = new float[(int)Result.Homerun + 1];
			c[(int)Result.Walk] = 0.08f * eye;
			c[(int)Result.HitByPitch] = 0.01f;
			c[(int)Result.StrikeOut] = 0.2f / Mathf.Max(0.3f, contact);
			c[(int)Result.Single] = 0.15f * contact;
			c[(int)Result.Double] = 0.045f * contact * Mathf.Sqrt(power);
			c[(int)Result.Triple] = 0.005f * contact;
			c[(int)Result.Homerun] = 0.028f * power * power;
			float used = 0f;
			foreach (float v in c) used += v;
			float rest = Mathf.Max(0.1f, 1f - used);
			c[(int)Result.GroundOut] = rest * 0.55f;
			c[(int)Result.FlyOut] = rest * 0.45f;
			float sum = 0f;
			foreach (float v in c) sum += v;
			for (int i = 0; i < c.Length; ++i) c[i] /= sum;
			return c;
		}

		public static Result Pick(float[] chances, float roll)
		{
			for (int i = 0; i < chances.Length; ++i)
			{
				if (roll < chances[i]) return (Result)i;
				roll -= chances[i];
			}
			return Result.FlyOut;
		}

		void PlateAppearance()
		{
			Team attack = gameMgr.attackTeam, defense = gameMgr.defenseTeam;
			Player batter = attack.curBatter;
			// a tired pitcher is relieved before the batter steps in, so the at bat is the reliever's
			ChangePitcherIfTired(defense);
			Player pitcher = defense.pitcher;
			GameRecorder.OnEnterAtBat(batter, pitcher);

			Result r = Pick(Chances(batter, pitcher), Random.value);
			if (pitcher != null)
			{
				int pitches = r == Result.Walk ? 6 : r == Result.StrikeOut ? 5 : 4;
				pitcher.IncPitchCount(pitches);
				pitcher.StaminaValue = Mathf.Max(0f, pitcher.StaminaValue - pitches * 0.9f);
			}
			gameInfo.SetBallCount(0);
			gameInfo.SetStrikeCount(0);

			int runs = 0;
			doublePlay = false;
			switch (r)
			{
				case Result.StrikeOut:
					GameRecorder.OnStrikeOut(batter);
					GameRecorder.OnSituation(GameSituationType.SO, batter);
					gameInfo.IncOutCount();
					break;
				case Result.GroundOut:
					runs = GroundOut(batter);
					break;
				case Result.FlyOut:
				case Result.Out:
					runs = FlyOut(batter);
					break;
				case Result.Walk:
				case Result.HitByPitch:
					if (r == Result.Walk) { GameRecorder.OnBaseOnBalls(batter); GameRecorder.OnSituation(GameSituationType.BB, batter); }
					else { GameRecorder.OnHitByPitchedBall(batter); GameRecorder.OnSituation(GameSituationType.HBP, batter); }
					runs = Force(batter);
					break;
				case Result.Single:
					GameRecorder.OnSingleHit(batter);
					GameRecorder.OnSituation(GameSituationType.HIT, batter);
					runs = Advance(batter, 1);
					break;
				case Result.Double:
					GameRecorder.OnDoubleHit(batter);
					GameRecorder.OnSituation(GameSituationType.HIT_2B, batter);
					runs = Advance(batter, 2);
					break;
				case Result.Triple:
					GameRecorder.OnTripleHit(batter);
					GameRecorder.OnSituation(GameSituationType.HIT_3B, batter);
					runs = Advance(batter, 3);
					break;
				case Result.Homerun:
					GameRecorder.OnHomeRun(batter);
					GameRecorder.OnSituation(GameSituationType.HR, batter);
					runs = Advance(batter, 4);
					break;
			}
			// no run is batted in on a double play
			if (runs > 0 && !doublePlay)
				GameRecorder.OnRunsBattedIn(batter, runs);
			attack.IncBattingOrder();
			gameMgr.gameRecorder.ChangeScore();
		}

		void Score(Player runner)
		{
			GameRecorder.OnRunsSocred(runner);
			gameInfo.AddScore(1);
		}

		/// <summary>Runners forced by a walk; returns the runs.</summary>
		int Force(Player batter)
		{
			int runs = 0;
			if (bases[0] != null)
			{
				if (bases[1] != null)
				{
					if (bases[2] != null) { Score(bases[2]); ++runs; }
					bases[2] = bases[1];
				}
				bases[1] = bases[0];
			}
			bases[0] = batter;
			return runs;
		}

		/// <summary>A hit of n bases: runners move n bases (one more from 2nd on a single, from 1st on a double, sometimes).</summary>
		int Advance(Player batter, int n)
		{
			int runs = 0;
			for (int b = 2; b >= 0; --b)
			{
				Player runner = bases[b];
				if (runner == null) continue;
				bases[b] = null;
				int extra = (n == 1 && b == 1 && Random.value < 0.6f) || (n == 2 && b == 0 && Random.value < 0.4f) ? 1 : 0;
				int to = b + n + extra;
				if (to >= 3) { Score(runner); ++runs; }
				else bases[to] = runner;
			}
			if (n >= 4) { Score(batter); ++runs; }
			else bases[n - 1] = batter;
			return runs;
		}

		int GroundOut(Player batter)
		{
			int runs = 0;
			if (bases[0] != null && gameInfo.outCount < 2 && Random.value < 0.5f)
			{
				// double play: the runner from first and the batter
				doublePlay = true;
				Player runner = bases[0];
				bases[0] = null;
				GameRecorder.OnRunnerOut(gameMgr.defenseTeam.pitcher);
				gameInfo.IncOutCount();
				GameRecorder.OnHitOut(batter);
				GameRecorder.OnSituation(GameSituationType.GDP, batter);
				gameInfo.IncOutCount();
				if (gameInfo.outCount < 3 && bases[2] != null) { Score(bases[2]); bases[2] = null; ++runs; }
				return runs;
			}
			GameRecorder.OnHitOut(batter);
			GameRecorder.OnSituation(GameSituationType.GO, batter);
			gameInfo.IncOutCount();
			if (gameInfo.outCount < 3)
			{
				// runners move up one on the ground ball
				if (bases[2] != null) { Score(bases[2]); bases[2] = null; ++runs; }
				if (bases[1] != null) { bases[2] = bases[1]; bases[1] = null; }
				if (bases[0] != null) { bases[1] = bases[0]; bases[0] = null; }
			}
			return runs;
		}

		int FlyOut(Player batter)
		{
			int runs = 0;
			if (bases[2] != null && gameInfo.outCount < 2 && Random.value < 0.5f)
			{
				GameRecorder.OnSacrificeHit(batter);
				GameRecorder.OnSituation(GameSituationType.SF, batter);
				gameInfo.IncOutCount();
				Score(bases[2]); bases[2] = null; ++runs;
				return runs;
			}
			GameRecorder.OnHitOut(batter);
			GameRecorder.OnSituation(GameSituationType.AO, batter);
			gameInfo.IncOutCount();
			return runs;
		}

		/// <summary>A tired pitcher (a quarter of his stamina left) gives way to a fresh reliever.</summary>
		void ChangePitcherIfTired(Team defense)
		{
			Player pitcher = defense.pitcher;
			if (pitcher == null || pitcher.StaminaRate > 0.25f) return;
			List<Player> subs = defense.GetChangeableSubPitchers();
			if (subs == null || subs.Count == 0) return;
			Player best = null;
			foreach (Player p in subs)
				if (p != null && p != pitcher && (best == null || p.StaminaValue > best.StaminaValue)) best = p;
			if (best == null) return;
			if (defense.ChangePlayer(pitcher.playerID, best.playerID))
			{
				GameRecorder.OnSituation(GameSituationType.CHANGE_OUT, pitcher);
				GameRecorder.OnSituation(GameSituationType.CHANGE_IN, best);
			}
		}
	}
}
