using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	/// <summary>
	/// The choices the AI makes for a team and the batting figures: which pitch and where, the
	/// release, whether to swing or bunt and when, leads and steals, holding runners, and when
	/// to change the pitcher, a batter, a fielder or a runner; plus the angles and power of a
	/// batted ball from where and how well it was met.
	/// </summary>
	public class AIPlayerFunction
	{
		GameManager gameMgr { get { return Instance.gameMgr; } }
		GameInfo gameInfo { get { return gameMgr.gameInfo; } }

		static float Stat(Player p, PlayerStatusType t)
		{
			return (p != null && p.playerStatus != null) ? p.playerStatus.GetStatus(t) : 50f;
		}

		#region pitching
		/// <summary>
		/// Picks the pitch and the spot: ahead in the count the AI works the corners, behind it
		/// comes into the zone; the release is better with stamina and spirit.
		/// </summary>
		public void CalcPitching(Player pitcher, bool isAI)
		{
			if (pitcher == null) return;
			if (isAI)
			{
				gameInfo.pitchID = pitcher.playerStatus.GetRandomPitchID();
				Vector2 pos = pitcher.playerStatus.GetRandomPitchPos();
				if (gameInfo.ballCount >= 3 || gameInfo.ballCount > gameInfo.strikeCount + 1)
					pos = Vector2.Lerp(pos, Utility.strikeZoneCenter, 0.5f);
				gameInfo.pitchPos = pos;
			}
			float quality = Mathf.Clamp01((Stat(pitcher, PlayerStatusType.P_Spirit) / 100f) * Mathf.Lerp(0.6f, 1f, pitcher.StaminaRate));
			float roll = Random.value;
			if (roll < 0.05f * (1f - quality)) gameInfo.pitchRelease = PitchRelease.Fail;
			else if (roll < 0.15f + 0.25f * quality) gameInfo.pitchRelease = PitchRelease.Best;
			else if (roll < 0.45f + 0.25f * quality) gameInfo.pitchRelease = PitchRelease.Power;
			else gameInfo.pitchRelease = PitchRelease.Normal;
			gameInfo.releaseRate = Mathf.Clamp01(quality * (gameInfo.pitchRelease == PitchRelease.Best ? 1f : gameInfo.pitchRelease == PitchRelease.Power ? 0.8f : gameInfo.pitchRelease == PitchRelease.Normal ? 0.6f : 0.2f));
			// Flight time of the pitch over the throw distance (s) from its speed status (115..160
			// km/h, a little more on a good release), and how much it breaks from its movement.
			PlayerPitchStat pitch = pitcher.playerStatus.GetPitch(gameInfo.pitchID);
			float kmh = Mathf.Lerp(115f, 160f, pitch != null ? Mathf.Clamp01(pitch.speed / 100f) : 0.5f)
						* (gameInfo.pitchRelease == PitchRelease.Best ? 1.03f : gameInfo.pitchRelease == PitchRelease.Power ? 1.02f : gameInfo.pitchRelease == PitchRelease.Fail ? 0.95f : 1f);
			gameInfo.ballSpeed = GameConfigTBL.GetData(GameConfigType.ThrowDistance) * 3.6f / kmh;
			gameInfo.ballMovement = Mathf.Clamp01((pitch != null ? pitch.move / 100f : 0.5f) * (gameInfo.pitchRelease == PitchRelease.Fail ? 0.5f : 1f));
			if (isAI)
			{
				// The pitch misses the spot by the pitch's control: twice as far on a failed
				// release, half as far on the best one.
				float control = pitch != null ? Mathf.Clamp01(pitch.control / 100f) : 0.5f;
				float miss = Mathf.Lerp(0.3f, 0.05f, control) * (gameInfo.pitchRelease == PitchRelease.Fail ? 2f : gameInfo.pitchRelease == PitchRelease.Best ? 0.5f : 1f);
				gameInfo.pitchPos += Random.insideUnitCircle * miss;
				// A forced pitch (the tutorial's scripted plays) arrives where it is set, as the
				// person's forced pitch does (MatchPitcherUI.OnReleasePitching).
				if (gameMgr.gameForce.isActive && gameMgr.gameForce.pitchForce.isForcePitch)
					gameInfo.pitchPos = gameMgr.gameForce.pitchForce.pitchPosition;
			}
		}

		/// <summary>Which base the AI pitcher looks at: the lead runner most likely to steal.</summary>
		public BaseType CalcAIPitcherRunnerHold()
		{
			AttackAIManager runners = gameMgr.playerMgr.runnerMgr;
			if (runners.GetOnBaseRunner(2) != E_PLAYER_POSITION.ePP_NONE && runners.GetOnBaseRunner(3) == E_PLAYER_POSITION.ePP_NONE && Random.value < 0.3f)
				return BaseType.Base_2;
			if (runners.GetOnBaseRunner(1) != E_PLAYER_POSITION.ePP_NONE && runners.GetOnBaseRunner(2) == E_PLAYER_POSITION.ePP_NONE && Random.value < 0.4f)
				return BaseType.Base_1;
			return BaseType.Max;
		}
		#endregion

		#region batting
		/// <summary>
		/// Where the AI means to meet the ball: its distance from the point 1 m short of the throw
		/// distance (as the swing check measures it), around the middle of the batting zone
		/// (StrikeZoneBeginPerone..EndPerone); a good release is harder to time, and an error past
		/// the zone's ends is a miss.
		/// </summary>
		public float CalcAIHitTimming(PitchRelease release)
		{
			float spread = release == PitchRelease.Best ? 0.75f : release == PitchRelease.Power ? 0.65f : release == PitchRelease.Fail ? 0.4f : 0.55f;
			float begin = GameConfigTBL.GetData(GameConfigType.StrikeZoneBeginPerone), end = GameConfigTBL.GetData(GameConfigType.StrikeZoneEndPerone);
			return Mathf.LerpUnclamped(begin, end, 0.5f + Random.Range(-spread, spread));
		}

		/// <summary>
		/// Swing at strikes, more often with two strikes; chase balls less with a good eye and
		/// with three balls.
		/// </summary>
		public bool CalcAISwing(PitchRelease release, Vector2 zeroPos, float battingEye, int ballCount, int strikeCount, bool isLeftHand)
		{
			// A forced hit (the tutorial's scripted plays) is swung at.
			if (gameMgr.gameForce.isActive && gameMgr.gameForce.hitForce.isForceHit) return true;
			bool strike = Utility.strikeZoneSize.Contains(zeroPos);
			float eye = Mathf.Clamp01(battingEye / 100f);
			float chance = strike ? 0.65f + 0.1f * strikeCount : 0.35f - 0.25f * eye + 0.1f * strikeCount - (ballCount >= 3 ? 0.1f : 0f);
			if (release == PitchRelease.Best) chance += strike ? -0.1f : 0.1f;
			return Random.value < Mathf.Clamp01(chance);
		}

		/// <summary>Sacrifice bunt: a weak batter, runner on first or second, none out, close game.</summary>
		public bool CalcActiveBunt(Player pitcher, Player batter)
		{
			if (batter == null || gameInfo.outCount > 0 || gameInfo.strikeCount >= 2) return false;
			BaseRunnerState s = gameMgr.playerMgr.runnerMgr.GetBaseRunnerState();
			if (s != BaseRunnerState.Base1B && s != BaseRunnerState.Base2B && s != BaseRunnerState.Base1B2B) return false;
			if (Mathf.Abs(gameInfo.awayScore - gameInfo.homeScore) > 2) return false;
			float power = Stat(batter, PlayerStatusType.B_Power);
			return power < 40f && Random.value < 0.5f;
		}

		public BuntType CalcAIBuntLR()
		{
			float r = Random.value;
			return r < 0.4f ? BuntType.Left : r < 0.8f ? BuntType.Right : BuntType.Normal;
		}

		/// <summary>The AI batter misses more against a good release.</summary>
		public bool CalcAIContactMiss(Player pitcher)
		{
			float chance = gameInfo.pitchRelease == PitchRelease.Best ? 0.25f : gameInfo.pitchRelease == PitchRelease.Power ? 0.15f : 0.08f;
			return Random.value < chance;
		}

		/// <summary>Whether the contact point is inside the contact box around the aim point (grows with contact).</summary>
		public bool CheckContactBoxExtInside(float contact, Vector3 contactPos, Vector2 aim)
		{
			float size = Utility.CalcStatus(GameConfigTBL.GetData(GameConfigType.ContactBoxExtMax), GameConfigTBL.GetData(GameConfigType.ContactBoxExtMin), contact);
			if (size <= 0f) size = Mathf.Lerp(0.1f, 0.25f, Mathf.Clamp01(contact / 100f));
			return Mathf.Abs(contactPos.x - aim.x) <= size && Mathf.Abs(contactPos.y - aim.y) <= size;
		}

		/// <summary>
		/// Direction of the ball (degrees, 0 = center): timing is -1 (met early: pulled) .. 1 (late:
		/// the other way), crossX the sideways miss (0 met square); the spread narrows with contact.
		/// </summary>
		public float CalcContactZoneOutLRHitAngle(int type, Vector3 contactPos, float timing, float contact, float crossX, bool isLeftHand)
		{
			float angle = -timing * 40f + crossX * 10f;
			angle += Random.Range(-1f, 1f) * Mathf.Lerp(15f, 5f, Mathf.Clamp01(contact / 100f));
			return isLeftHand ? angle : -angle;
		}

		/// <summary>Launch angle: crossY is the vertical miss (0 met square, the AI's aim 0.5); met
		/// under the ball it rises, over it the ball is driven down.</summary>
		public float CalcContactZoneOutLHHitAngle(int type, Vector3 contactPos, float battingEye, float contact, float crossY)
		{
			float angle = 12f + (0.5f - crossY) * 40f;
			angle += Random.Range(-1f, 1f) * Mathf.Lerp(12f, 4f, Mathf.Clamp01(battingEye / 100f));
			return angle;
		}

		/// <summary>Ball speed off the bat (m/s): the swing, part of the pitch's power, and the sweet spot.</summary>
		public float CalcHitPower(int hitParamID, float pitchPower, float swingForce, Vector3 contactPos, float contact)
		{
			float sweet = 1f - Mathf.Clamp01(new Vector2(contactPos.x - Utility.strikeZoneCenter.x, contactPos.y - Utility.strikeZoneCenter.y).magnitude / 0.5f) * 0.4f;
			return Mathf.Max(5f, (swingForce + pitchPower * 0.2f) * sweet * Mathf.Lerp(0.9f, 1.1f, Mathf.Clamp01(contact / 100f)));
		}

		/// <summary>Swinging at a ball out of the zone costs power (the share lost) and bends the angles (less with a good eye).</summary>
		public void HitPenalty(PlayerPitchStat pitch, Vector2 zeroPos, float swingForce, float battingEye, out float reducePower, out float lhAdd, out float lrAdd)
		{
			Rect zone = Utility.strikeZoneSize;
			float dx = Mathf.Max(0f, Mathf.Max(zone.xMin - zeroPos.x, zeroPos.x - zone.xMax));
			float dy = Mathf.Max(0f, Mathf.Max(zone.yMin - zeroPos.y, zeroPos.y - zone.yMax));
			float miss = Mathf.Clamp01((dx + dy) / 0.3f) * (1f - 0.5f * Mathf.Clamp01(battingEye / 100f));
			float move = pitch != null ? Mathf.Clamp01(pitch.move / 100f) : 0.5f;
			reducePower = 0.3f * miss;
			lhAdd = -10f * miss * (0.5f + move);
			lrAdd = (zeroPos.x < zone.center.x ? -1f : 1f) * 8f * miss;
		}
		#endregion

		#region running
		/// <summary>Runners take a lead by their speed (farther when the base ahead is open).</summary>
		public void CalcRunnerLead()
		{
			AttackAIManager runners = gameMgr.playerMgr.runnerMgr;
			for (int b = 1; b <= 3; ++b)
			{
				PlayerAIAttack r = runners.GetRunner(runners.GetOnBaseRunner(b));
				if (r == null) continue;
				bool open = b < 3 && runners.GetOnBaseRunner(b + 1) == E_PLAYER_POSITION.ePP_NONE;
				r.SetLeadPosition(Mathf.Lerp(2f, 4f, Stat(r.m_Player, PlayerStatusType.C_Speed) / 100f) * (open ? 1f : 0.6f));
			}
		}

		/// <summary>A fast runner with the next base open may steal (mostly second, less with two strikes on the batter); none in scripted (forced) plays.</summary>
		public void CalcRunnerSteal()
		{
			if (gameMgr.gameForce.isActive) return;
			AttackAIManager runners = gameMgr.playerMgr.runnerMgr;
			StealBaseInfo steal = gameInfo.stealInfo;
			for (int b = 2; b >= 1; --b)
			{
				E_PLAYER_POSITION pos = runners.GetOnBaseRunner(b);
				if (pos == E_PLAYER_POSITION.ePP_NONE || runners.GetOnBaseRunner(b + 1) != E_PLAYER_POSITION.ePP_NONE) continue;
				PlayerAIAttack r = runners.GetRunner(pos);
				if (r == null) continue;
				float speed = Stat(r.m_Player, PlayerStatusType.C_Speed);
				float chance = (speed - 60f) / 100f * (b == 1 ? 0.5f : 0.25f);
				if (chance <= 0f || Random.value >= chance) continue;
				float delay = Utility.GetRandomStealDelayTime(true, speed);
				if (b == 1) { steal.steal1Bto2B = true; steal.stealDelayTime1Bto2B = delay; }
				else { steal.steal2Bto3B = true; steal.stealDelayTime2Bto3B = delay; }
			}
		}
		#endregion

		#region changes (return the index in the team's list, -1 for none)
		/// <summary>A tired pitcher (a third of his stamina) is replaced by the freshest reliever.</summary>
		public int CheckPitcherChange()
		{
			Team team = gameMgr.defenseTeam;
			Player pitcher = team.pitcher;
			if (pitcher == null || pitcher.StaminaRate > 0.33f) return -1;
			return FreshestPitcher(team, pitcher);
		}

		/// <summary>In the all-star game every pitcher works about two innings.</summary>
		public int CheckPitcherChange_AllStar()
		{
			Team team = gameMgr.defenseTeam;
			Player pitcher = team.pitcher;
			if (pitcher == null || pitcher.pitcherRec.GetRecord(PitcherRecord.Type.Outs) < 6) return -1;
			return FreshestPitcher(team, pitcher);
		}

		static int FreshestPitcher(Team team, Player current)
		{
			int best = -1;
			for (int i = 0; i < team.pitchers.Length; ++i)
			{
				Player p = team.pitchers[i];
				if (p == null || p == current || !p.isChangable || p.isLineupPitcher) continue;
				if (p.pitcherRec.GetRecord(PitcherRecord.Type.Game) > 0) continue;
				if (best < 0 || p.StaminaValue > team.pitchers[best].StaminaValue) best = i;
			}
			return best;
		}

		/// <summary>Pinch hitter: late and close, a weak batter makes way for the best bench bat.</summary>
		public int CheckBatterChange()
		{
			if (gameInfo.inning < 7 || Mathf.Abs(gameInfo.awayScore - gameInfo.homeScore) > 3) return -1;
			Team team = gameMgr.attackTeam;
			Player batter = team.curBatter;
			if (batter == null) return -1;
			float mine = Stat(batter, PlayerStatusType.B_Power) + Stat(batter, PlayerStatusType.B_ContactR);
			int best = -1; float bestValue = mine + 30f;
			for (int i = 0; i < team.batters.Length; ++i)
			{
				Player p = team.batters[i];
				if (p == null || !p.isChangable || !p.isLineupSubPlayer || p.isPitcher) continue;
				float v = Stat(p, PlayerStatusType.B_Power) + Stat(p, PlayerStatusType.B_ContactR);
				if (v > bestValue) { bestValue = v; best = i; }
			}
			return best;
		}

		/// <summary>The AI makes no defensive substitution on its own.</summary>
		public int CheckDefenderChange(out PlayerPosition position)
		{
			position = PlayerPosition.Max;
			return -1;
		}

		/// <summary>Pinch runner: late and close, a slow runner on second or third makes way for the fastest bench player.</summary>
		public int CheckRunnerChange(out Player targetPlayer)
		{
			targetPlayer = null;
			if (gameInfo.inning < 8 || Mathf.Abs(gameInfo.awayScore - gameInfo.homeScore) > 1) return -1;
			Team team = gameMgr.attackTeam;
			AttackAIManager runners = gameMgr.playerMgr.runnerMgr;
			for (int b = 3; b >= 2; --b)
			{
				PlayerAIAttack r = runners.GetRunner(runners.GetOnBaseRunner(b));
				if (r == null || Stat(r.m_Player, PlayerStatusType.C_Speed) >= 50f) continue;
				int best = -1; float bestSpeed = Stat(r.m_Player, PlayerStatusType.C_Speed) + 20f;
				for (int i = 0; i < team.batters.Length; ++i)
				{
					Player p = team.batters[i];
					if (p == null || !p.isChangable || !p.isLineupSubPlayer || p.isPitcher) continue;
					float s = Stat(p, PlayerStatusType.C_Speed);
					if (s > bestSpeed) { bestSpeed = s; best = i; }
				}
				if (best >= 0) { targetPlayer = r.m_Player; return best; }
			}
			return -1;
		}
		#endregion
	}
}
