/*
 * Keeps a capped list of missions for the user's team and decides when each is cleared. Control
 * stamps each new mission with the current count of its measure. Update then compares the growth
 * since that stamp with the target, so only progress made after the stamp counts. Result missions
 * (a win, the opponent held scoreless, a single pitcher used) are judged only once the game has
 * ended. Counts are summed afresh from the team's batter and pitcher records on each call;
 * startValue is the only state kept between calls.
 */
using System.Collections.Generic;

namespace Match
{
	/// <summary>
	/// The story missions of a match (up to a capacity): each asks the user's team for a
	/// number of something (hits, steals, runs, strikeouts, a win ...). Control remembers where
	/// the counts stood when the mission started; Update, at each turn end, checks them
	/// against the records and marks the missions cleared.
	/// </summary>
	public class GameMission
	{
		public class Mission
		{
			public GameMissionType	type;
			public int				target;
			/// <summary>
			/// -1 marks a mission not started yet; Control, or failing that Update, replaces it.
			/// </summary>
			public int				startValue = -1;
			public bool				isClear;
		}

		readonly List<Mission> missions;
		readonly int capacity;

		public GameMission(int capacity)
		{
			this.capacity = capacity;
			missions = new List<Mission>(capacity);
		}

		public int count { get { return missions.Count; } }
		/// <summary>
		/// An out-of-range index gives null instead of throwing.
		/// </summary>
		public Mission this[int index] { get { return (0 <= index && index < missions.Count) ? missions[index] : null; } }

		public bool Add(GameMissionType type, int target)
		{
			if (missions.Count >= capacity || type == GameMissionType.None) return false;
			Mission m = new Mission();
			m.type = type;
			// The target is clamped to at least 1 (0 or -3 become 1), so a counted mission needs
			// at least one new count after its stamp.
			m.target = target < 1 ? 1 : target;
			missions.Add(m);
			return true;
		}

		/// <summary>Removes the mission at index; -1 removes them all.</summary>
		public void Remove(int index)
		{
			// Any negative index clears the list; an index past the end does nothing.
			if (index < 0) missions.Clear();
			else if (index < missions.Count) missions.RemoveAt(index);
		}

		/// <summary>Takes the starting counts for missions not started yet.</summary>
		public void Control(GameManager gameMgr)
		{
			if (gameMgr == null || gameMgr.myTeam == null) return;
			foreach (Mission m in missions)
				if (m.startValue < 0) m.startValue = Value(gameMgr, m.type);
		}

		public void Update(GameManager gameMgr)
		{
			if (gameMgr == null || gameMgr.myTeam == null) return;
			bool end = gameMgr.gameInfo.IsGameEnd();
			foreach (Mission m in missions)
			{
				// A cleared mission is never rechecked, so it stays cleared even if later state
				// would fail it.
				if (m.isClear) continue;
				// A mission that Update reaches before Control measures from 0, so counts made
				// earlier in the match go toward it.
				if (m.startValue < 0) m.startValue = 0;
				switch (m.type)
				{
					case GameMissionType.MatchWin:
						m.isClear = end && MyScore(gameMgr) > OpScore(gameMgr);
						break;
					case GameMissionType.Shutout:
					case GameMissionType.NoScore:
						m.isClear = end && OpScore(gameMgr) == 0;
						break;
					case GameMissionType.CompleteGame:
						m.isClear = end && MyPitchersUsed(gameMgr) == 1;
						break;
					default:
						// For example, with a stamp of 3 hits and a target of 2, the mission
						// clears once Value reaches 5.
						m.isClear = Value(gameMgr, m.type) - m.startValue >= m.target;
						break;
				}
			}
		}

		/// <summary>
		/// Picks the home or away score by comparing the user's team with the home team.
		/// </summary>
		static int MyScore(GameManager g) { return g.myTeam == g.homeTeam ? g.gameInfo.homeScore : g.gameInfo.awayScore; }
		static int OpScore(GameManager g) { return g.myTeam == g.homeTeam ? g.gameInfo.awayScore : g.gameInfo.homeScore; }

		static int MyPitchersUsed(GameManager g)
		{
			int n = 0;
			// A pitcher counts as used once his Game record is above 0, so CompleteGame clears
			// only when exactly one pitcher has it.
			foreach (Player p in g.myTeam.pitchers) if (p != null && p.pitcherRec.GetRecord(PitcherRecord.Type.Game) > 0) ++n;
			return n;
		}

		static int Bat(GameManager g, BatterRecord.Type type)
		{
			int n = 0;
			foreach (Player p in g.myTeam.batters) if (p != null) n += p.batterRec.GetRecord(type);
			return n;
		}

		static int Pitch(GameManager g, PitcherRecord.Type type)
		{
			int n = 0;
			foreach (Player p in g.myTeam.pitchers) if (p != null) n += p.pitcherRec.GetRecord(type);
			return n;
		}

		/// <summary>The current count a mission of the type is measured on.</summary>
		static int Value(GameManager g, GameMissionType type)
		{
			switch (type)
			{
				// Hit sums singles, doubles, triples and homeruns over all non-null batters.
				case GameMissionType.Hit:			return Bat(g, BatterRecord.Type.Hit1) + Bat(g, BatterRecord.Type.Hit2) + Bat(g, BatterRecord.Type.Hit3) + Bat(g, BatterRecord.Type.Homerun);
				case GameMissionType.Hit_2:			return Bat(g, BatterRecord.Type.Hit2);
				case GameMissionType.Hit_3:			return Bat(g, BatterRecord.Type.Hit3);
				case GameMissionType.Steal:			return Bat(g, BatterRecord.Type.StealSuccess);
				case GameMissionType.Score:			return MyScore(g);
				case GameMissionType.SoloHomerun:
				case GameMissionType.TwoRunHomerun:
				case GameMissionType.ThreeRunHomerun:
				case GameMissionType.Grandslam:		return Bat(g, BatterRecord.Type.Homerun);
				case GameMissionType.Bunt:			return Bat(g, BatterRecord.Type.SacrificeHit);
				case GameMissionType.SacrifyFly:	return Bat(g, BatterRecord.Type.SacrificeHit);
				case GameMissionType.BaseOnBalls:	return Bat(g, BatterRecord.Type.Balls);
				case GameMissionType.StrikeOut:		return Pitch(g, PitcherRecord.Type.PStrikeOut);
				case GameMissionType.DoublePlay:
				case GameMissionType.StealBlock:	return Pitch(g, PitcherRecord.Type.Outs);
				case GameMissionType.Save:			return Pitch(g, PitcherRecord.Type.Save);
				case GameMissionType.QualityStart:	return Pitch(g, PitcherRecord.Type.QS);
				case GameMissionType.PitcherChange:	return MyPitchersUsed(g);
				case GameMissionType.CyclingHits:
				case GameMissionType.PerfectPitch:
				case GameMissionType.GoodPitch:		return Pitch(g, PitcherRecord.Type.PStrikeOut);
			}
			// Any type not listed measures 0, so in Update's default branch it can never reach a
			// target of 1 or more.
			return 0;
		}
	}
}
