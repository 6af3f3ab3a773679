using UnityEngine;

namespace Match
{
	/// <summary>
	/// Writes the match records: the static On* calls come from the play modules at the end of
	/// each play and update the players' recorders (batter, the pitcher he faces, fielders), the
	/// score board columns and the situation log of the running match.
	/// </summary>
	public class GameRecorder : GameData
	{
		static GameManager gameMgr { get { return Instance.gameMgr; } }
		static GameRecorder current { get { return gameMgr != null ? gameMgr.gameRecorder : null; } }

		PitcherRecord inningPitcher = new PitcherRecord(0, 0);

		public void Initialize(GameManager gameMgr)
		{
			awayTeam = new TeamRecorder(gameMgr.awayTeam);
			homeTeam = new TeamRecorder(gameMgr.homeTeam);
			winPitcherUID = losePitcherUID = savePitcherUID = 0;
			inningPitcher.Reset();
		}

		public void Destroy()
		{
			awayTeam = homeTeam = null;
		}

		public void ApplyPitchers(int winPID, int losePID, int savePID, int homeHC, int awayHC)
		{
			winPitcherUID = winPID;
			losePitcherUID = losePID;
			savePitcherUID = savePID;
			if (homeTeam != null) homeTeam.holdCondition = homeHC;
			if (awayTeam != null) awayTeam.holdCondition = awayHC;
		}

		/// <summary>Sets the H/B/E columns of the score board from the records: each team's row its own
		/// hits, walks and errors (as GameLoader fills a loaded match's rows).</summary>
		public void ChangeScore()
		{
			GameManager gm = gameMgr;
			if (gm == null || gm.gameInfo == null || gm.gameInfo.gameScore == null) return;
			Apply(gm.gameInfo.gameScore.awayRecord, gm.awayTeam);
			Apply(gm.gameInfo.gameScore.homeRecord, gm.homeTeam);
		}

		static void Apply(BaseRecord rec, Team team)
		{
			if (rec == null || team == null) return;
			int hits = 0, balls = 0, errors = 0;
			if (team.batters != null)
				foreach (Player p in team.batters)
					if (p != null) { hits += p.batterRec.HIT; balls += p.batterRec.BSD; errors += p.batterRec.GetRecord(BatterRecord.Type.BError); }
			if (team.pitchers != null) foreach (Player p in team.pitchers) if (p != null) errors += p.pitcherRec.GetRecord(PitcherRecord.Type.PError);
			rec.SetHits(hits);
			rec.SetBalls(balls);
			rec.SetErrors(errors);
		}

		/// <summary>The pitching record of the current half inning (reset at each change).</summary>
		public static PitcherRecord InningPitcherRecord()
		{
			GameRecorder r = current;
			return r != null ? r.inningPitcher : new PitcherRecord(0, 0);
		}

		static Player Pitcher(Player batter)
		{
			if (batter != null && batter.recorder.opponentPitcher != null) return batter.recorder.opponentPitcher;
			return gameMgr != null && gameMgr.defenseTeam != null ? gameMgr.defenseTeam.pitcher : null;
		}

		static void Pitch(Player batter, PitcherRecord.Type type, int value = 1)
		{
			Player p = Pitcher(batter);
			if (p != null) p.recorder.AddRecord(type, value);
			if (current != null) current.inningPitcher.AddRecord(type, value);
		}

		static void Bat(Player batter, BatterRecord.Type type, int value = 1)
		{
			if (batter != null) batter.recorder.AddRecord(type, value);
		}

		/// <summary>Starters (batting order and the starting pitcher) get a game played.</summary>
		public static void OnGameStart()
		{
			GameManager gm = gameMgr;
			if (gm == null) return;
			foreach (Team team in new[] { gm.awayTeam, gm.homeTeam })
			{
				if (team == null) continue;
				if (team.batters != null)
					foreach (Player p in team.batters)
						if (p != null && p.batterIdx >= 0 && p.batterRec.GetRecord(BatterRecord.Type.Game) == 0)
							p.recorder.SetRecord(BatterRecord.Type.Game, 1);
				Player sp = team.pitcher;
				if (sp != null && sp.pitcherRec.GetRecord(PitcherRecord.Type.Game) == 0)
				{
					sp.recorder.SetRecord(PitcherRecord.Type.Game, 1, false);
					sp.recorder.pitcherOrder = 1;
				}
			}
		}

		/// <summary>Win to the winning side's starter, else its last reliever; loss to the losing starter;
		/// each by the player's table ID, as the records (PitcherRecord.playerUID) and the result screen keep them.</summary>
		void DecidePitchers()
		{
			int away = gameMgr.gameInfo.awayScore, home = gameMgr.gameInfo.homeScore;
			if (away == home) return;
			Team win = away > home ? gameMgr.awayTeam : gameMgr.homeTeam;
			Team lose = away > home ? gameMgr.homeTeam : gameMgr.awayTeam;
			Player winP = null, loseP = null, last = win.pitcher;
			foreach (Player p in win.pitchers)
				if (p != null && p.recorder.pitcherOrder == 1) winP = p;
			if (winP == null || winP.pitcherRec.GetRecord(PitcherRecord.Type.Outs) < 15) winP = last;
			foreach (Player p in lose.pitchers)
				if (p != null && p.recorder.pitcherOrder == 1) loseP = p;
			if (loseP == null) loseP = lose.pitcher;
			int save = (last != null && last != winP && Mathf.Abs(away - home) <= 3) ? last.pitcherRec.playerUID : 0;
			if (winP != null) winP.recorder.AddRecord(PitcherRecord.Type.Win);
			if (loseP != null) loseP.recorder.AddRecord(PitcherRecord.Type.Lose);
			if (save != 0) last.recorder.AddRecord(PitcherRecord.Type.Save);
			ApplyPitchers(winP != null ? winP.pitcherRec.playerUID : 0, loseP != null ? loseP.pitcherRec.playerUID : 0, save,
				homeTeam.holdCondition, awayTeam.holdCondition);
		}

		public static void OnGameEnd()
		{
			GameRecorder r = current;
			if (r == null) return;
			r.DecidePitchers();
			r.ChangeScore();
			if (r.awayTeam != null) r.awayTeam.RefreshRecords();
			if (r.homeTeam != null) r.homeTeam.RefreshRecords();
		}

		public static void OnEnterAtBat(Player batter, Player pitcher)
		{
			if (batter != null) batter.recorder.opponentPitcher = pitcher;
		}

		/// <summary>A plate appearance that ends without a hit, walk or sacrifice (fielder's choice).</summary>
		public static void OnAtBat(Player batter)
		{
			Bat(batter, BatterRecord.Type.Bat);
			Pitch(batter, PitcherRecord.Type.OpponentBat);
		}

		public static void OnSingleHit(Player batter)	{ OnHit(batter, BatterRecord.Type.Hit1); }
		public static void OnDoubleHit(Player batter)	{ OnHit(batter, BatterRecord.Type.Hit2); }
		public static void OnTripleHit(Player batter)	{ OnHit(batter, BatterRecord.Type.Hit3); }

		static void OnHit(Player batter, BatterRecord.Type type)
		{
			Bat(batter, BatterRecord.Type.Bat);
			Bat(batter, type);
			Pitch(batter, PitcherRecord.Type.OpponentBat);
			Pitch(batter, PitcherRecord.Type.PHit);
		}

		public static void OnHomeRun(Player batter)
		{
			OnHit(batter, BatterRecord.Type.Homerun);
			Pitch(batter, PitcherRecord.Type.PHomerun);
		}

		public static void OnBaseOnBalls(Player batter)
		{
			Bat(batter, BatterRecord.Type.Bat);
			Bat(batter, BatterRecord.Type.Balls);
			Pitch(batter, PitcherRecord.Type.OpponentBat);
			Pitch(batter, PitcherRecord.Type.Balls);
		}

		public static void OnHitByPitchedBall(Player batter)
		{
			Bat(batter, BatterRecord.Type.Bat);
			Bat(batter, BatterRecord.Type.BallD);
			Pitch(batter, PitcherRecord.Type.OpponentBat);
			Pitch(batter, PitcherRecord.Type.BallD);
		}

		public static void OnStrikeOut(Player batter)
		{
			Bat(batter, BatterRecord.Type.Bat);
			Bat(batter, BatterRecord.Type.StrikeOut);
			Pitch(batter, PitcherRecord.Type.OpponentBat);
			Pitch(batter, PitcherRecord.Type.PStrikeOut);
			Pitch(batter, PitcherRecord.Type.Outs);
		}

		public static void OnHitOut(Player batter)
		{
			Bat(batter, BatterRecord.Type.Bat);
			Pitch(batter, PitcherRecord.Type.OpponentBat);
			Pitch(batter, PitcherRecord.Type.Outs);
		}

		public static void OnSacrificeHit(Player batter)
		{
			Bat(batter, BatterRecord.Type.Bat);
			Bat(batter, BatterRecord.Type.SacrificeHit);
			Pitch(batter, PitcherRecord.Type.SacrificeHit);
			Pitch(batter, PitcherRecord.Type.Outs);
		}

		/// <summary>A runner put out: one out for the pitcher on the mound.</summary>
		public static void OnRunnerOut(Player pitcher)
		{
			if (pitcher != null) pitcher.recorder.AddRecord(PitcherRecord.Type.Outs);
			if (current != null) current.inningPitcher.AddRecord(PitcherRecord.Type.Outs);
		}

		public static void OnRunsSocred(Player runner)
		{
			Bat(runner, BatterRecord.Type.Runs);
			Player p = gameMgr != null && gameMgr.defenseTeam != null ? gameMgr.defenseTeam.pitcher : null;
			if (p != null) p.recorder.AddRecord(PitcherRecord.Type.PRuns);
			if (current != null) current.inningPitcher.AddRecord(PitcherRecord.Type.PRuns);
		}

		public static void OnRunsBattedIn(Player batter, int score)
		{
			if (score > 0) Bat(batter, BatterRecord.Type.RBI, score);
		}

		public static void OnStolenBase(Player runner, bool success)
		{
			Bat(runner, BatterRecord.Type.StealTry);
			if (success) Bat(runner, BatterRecord.Type.StealSuccess);
		}

		/// <summary>Errors of a fielder: PError for a pitcher, BError for other fielders.</summary>
		public static void OnError(Player fielder, int count)
		{
			if (fielder == null || count <= 0) return;
			if (fielder.isLineupPitcher) fielder.recorder.AddRecord(PitcherRecord.Type.PError, count);
			else fielder.recorder.AddRecord(BatterRecord.Type.BError, count);
		}

		/// <summary>
		/// The player coming in plays from now on (a game played; a reliever gets the next
		/// pitcher order); the player going out may not come back.
		/// </summary>
		public static void OnChangePlayer(Player inPlayer, Player outPlayer, bool isBatter)
		{
			if (outPlayer != null) outPlayer.isChangable = false;
			if (inPlayer == null) return;
			if (isBatter)
			{
				if (inPlayer.batterRec.GetRecord(BatterRecord.Type.Game) == 0)
					inPlayer.recorder.SetRecord(BatterRecord.Type.Game, 1);
			}
			else
			{
				if (inPlayer.pitcherRec.GetRecord(PitcherRecord.Type.Game) == 0)
					inPlayer.recorder.SetRecord(PitcherRecord.Type.Game, 1, false);
				int order = outPlayer != null ? outPlayer.recorder.pitcherOrder : 0;
				inPlayer.recorder.pitcherOrder = Mathf.Max(order, 1) + 1;
			}
		}

		public static void OnSituation(GameSituationType type, Player player, int extraValue = 0)
		{
			GameManager gm = gameMgr;
			if (gm == null || player == null) return;
			GameSituationInfo info = new GameSituationInfo();
			info.inning = gm.gameInfo.inning;
			info.inningType = gm.gameInfo.inningType;
			info.playerID = player.playerID;
			info.situation = type;
			info.position = player.position;
			info.index = player.batterIdx;
			info.enchant = player.playerBase != null ? player.playerBase.playerEnchant : 0;
			info.limitBreak = player.playerBase != null ? player.playerBase.breakValue : 0;
			info.extraValue = extraValue;
			gm.gameSituation.Happend(info);
			if (gm.sendSituation != null) gm.sendSituation.Happend(info.Clone());
		}
	}
}
