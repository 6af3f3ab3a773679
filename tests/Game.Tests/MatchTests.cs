using System;
using Match;
using UnityEngine;
using Xunit;

// The rules the match rests on: count, outs, innings and game end, scoring, the
// records a play writes, the simulated plate appearance and the ball flight.
namespace Game.Tests
{
public class MatchTests
{
	private static Player NewPlayer(int uid, int position)
	{
		var data = new PlayerData { playerID = uid, mainPosition = position };
		return new Player(new PlayerBase(uid, data), false);
	}

	/// <summary>What one played season match left: its game, the score and what was seen on the way.</summary>
	private sealed class PlayedMatch
	{
		public GameManager game;
		public GameScore score;
		public int flyOuts, flyOutsNotOut, battersAstray, sideChanges, sideChangesWrong, homersSeen;
		public int[] firstTurnErrors;   // the board's away and home E once the first at-bat is over
		public bool charged;
	}
	private static PlayedMatch played;

	/// <summary>Plays the season's auto-play match once (from the lobby, as a person taps), watching each frame of it.</summary>
	private static PlayedMatch PlaySeasonMatch()
	{
		if (played != null) return played;
		Lobby.NewSeason();
		Person.Tap<SeasonMainSceneUI>(nameof(SeasonMainSceneUI.OnMatchStart));
		Person.Wait(1);
		Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClickAutoSimulTab));
		Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClick1stBtn));
		Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 10), "no match: " + Person.Shown());
		var m = new PlayedMatch { game = Instance.gameMgr };
		GameManager game = m.game;
		Assert.True(Person.WaitFor(() => game.curModuleType == PlayModuleType.SingleAI, 10), "not auto play: " + game.curModuleType);
		StateType last = StateType.None;
		Team sideOut = null, batting = game.attackTeam;
		bool ended = Person.WaitFor(() =>
		{
			StateType now = game.GetGameState();
			if (game.attackTeam != batting)
			{
				++m.sideChanges;
				if (sideOut != batting) ++m.sideChangesWrong;
				batting = game.attackTeam;
				sideOut = null;
			}
			if (now != last)
			{
				GameInfo g = game.gameInfo;
				PlayerAIAttack atBat = now == StateType.TurnEnd ? game.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_BATTER) : null;
				if (now == StateType.TurnEnd && (atBat == null || atBat.m_Player != game.attackTeam.curBatter)) ++m.battersAstray;
				if (now == StateType.TurnEnd && g.hitResult == HitResult.FlyOut)
				{
					++m.flyOuts;
					if (!game.attackTeam.curBatter.aiAttack.isOut) ++m.flyOutsNotOut;
				}
				if (now == StateType.HomeRun) ++m.homersSeen;
				if (now == StateType.ChangeInning) { sideOut = game.attackTeam; if (g.outCount != 3) ++m.sideChangesWrong; }
				// the first at-bat ends with an error of the fielding (home) side's shortstop, as a misplay is charged
				if (now == StateType.TurnEnd && !m.charged) { GameRecorder.OnError(game.defenseAIMgr.GetDefensePlayer(E_PLAYER_POSITION.ePP_SS).m_Player, 1); m.charged = true; }
				else if (m.charged && m.firstTurnErrors == null) m.firstTurnErrors = new[] { g.gameScore.awayRecord.errors, g.gameScore.homeRecord.errors };
				last = now;
			}
			return now == StateType.GameEnd;
		}, 1500);
		Assert.True(ended, "no game end: " + game.GetGameState() + " " + Person.Shown());
		m.score = game.gameInfo.gameScore;
		played = m;
		return m;
	}

	/// <summary>Job: a season match against the AI on auto play (SingleAI) runs from the first pitch
	/// to the result screen; the home pitchers' records hold three outs for each inning the away side
	/// batted, and the match goes back to the season.</summary>
	[Fact]
	public void SeasonAutoPlayMatchRunsToTheResultScreen()
	{
		GameManager game = PlaySeasonMatch().game;
		Assert.True(Person.WaitFor(() => Person.Screen<GameResultUI>() != null, 5), "no result: " + Person.Shown());

		GameInfo info = game.gameInfo;
		Assert.True(info.inning >= 9, "ended in the " + info.inning);
		Assert.True(info.IsGameEnd());
		int outs = 0;
		foreach (Player p in game.homeTeam.pitchers) if (p != null) outs += p.pitcherRec.GetRecord(PitcherRecord.Type.Outs);
		Assert.Equal(3 * info.inning, outs);
		Assert.True(Person.WaitFor(() => Person.Scene == "SeasonScene", 30), "not back: " + Person.Shown());
		// the result's team record names each record kind before its leaders (the strikeouts of the team's pitchers)
		Assert.True(Person.WaitFor(() => Person.Screen<MatchResultTeamRecUI>() != null, 10), "no team record: " + Person.Shown());
		Assert.Contains("labels0: " + Manage.Utility.GetString(900129) + ": ", Person.Labels<MatchResultTeamRecUI>());
		Lobby.Settle();
		Lobby.Home();
	}

	/// <summary>What every played match holds, whatever its random plays: each side's runs are its
	/// inning scores added up, its hits those of its batters, each home run recorded once; each
	/// at-bat ended with its batter the runner manager's batter, each caught fly put him out and
	/// three outs changed sides.</summary>
	[Fact]
	public void PlayedMatchScoresRunsThatAddUp()
	{
		PlayedMatch m = PlaySeasonMatch();
		GameScore score = m.score;
		string seen = string.Format("{0}:{1} hits {2}/{3} flyouts {4} (not out {5}) sides {6} inning {7}", score.awayScore, score.homeScore,
			score.awayRecord.hits, score.homeRecord.hits, m.flyOuts, m.flyOutsNotOut, m.sideChanges, m.game.gameInfo.inning);
		Assert.Equal(score.awayScore, score.awayInningScore.total);
		Assert.Equal(score.homeScore, score.homeInningScore.total);
		Assert.Equal(Hits(m.game.awayTeam), score.awayRecord.hits);
		Assert.Equal(Hits(m.game.homeTeam), score.homeRecord.hits);
		// each side's errors in its own row: the home shortstop's in the home row, not the batting side's
		Assert.True(m.firstTurnErrors[0] == 0 && m.firstTurnErrors[1] > 0, "after the first at-bat the board's E reads " + string.Join(" / ", m.firstTurnErrors));
		Assert.Equal(Errors(m.game.awayTeam), score.awayRecord.errors);
		Assert.Equal(Errors(m.game.homeTeam), score.homeRecord.errors);
		Assert.Equal(m.homersSeen, Hits(m.game.awayTeam, BatterRecord.Type.Homerun) + Hits(m.game.homeTeam, BatterRecord.Type.Homerun));
		Assert.True(m.battersAstray == 0, "at-bats ended with the batter not at the plate: " + m.battersAstray);
		Assert.True(m.flyOutsNotOut == 0, "a caught fly left the batter in: " + seen);
		Assert.True(m.sideChanges >= 16, "sides changed " + m.sideChanges + ": " + seen);
		Assert.Equal(0, m.sideChangesWrong);
	}

	private static int Errors(Team team) => Hits(team, BatterRecord.Type.BError) + System.Linq.Enumerable.Sum(team.pitchers, p => p != null ? p.pitcherRec.GetRecord(PitcherRecord.Type.PError) : 0);

	private static int Hits(Team team, BatterRecord.Type type = BatterRecord.Type.RecordMax)
	{
		int hits = 0;
		foreach (Player p in team.batters) if (p != null) hits += type == BatterRecord.Type.RecordMax ? p.batterRec.HIT : p.batterRec.GetRecord(type);
		return hits;
	}

	/// <summary>A walk moves up only the runners it forces; with the bases full the runner on third
	/// scores; at the end of the play each runner takes the role of the base he stands on, the walked
	/// batter first; a home run brings everyone in.</summary>
	[Fact]
	public void WalkForcesRunnersAheadAndTheyKeepTheirBases()
	{
		var runners = new AttackAIManager();
		runners.Initialize(false);
		Player batter = Role(NewPlayer(11, (int)PlayerPosition.CF), E_PLAYER_POSITION.ePP_BATTER);
		Player first = Role(NewPlayer(12, (int)PlayerPosition.SS), E_PLAYER_POSITION.ePP_RUNNER_1B);
		Player third = Role(NewPlayer(13, (int)PlayerPosition.C), E_PLAYER_POSITION.ePP_RUNNER_3B);
		foreach (Player p in new[] { batter, first, third }) runners.SetRunnerPlayer(p);

		runners.OnBaseOnBalls(false);                 // 1st and 3rd: only the runner on first is forced
		Assert.Equal(2, first.aiAttack.safeBase);
		Assert.Equal(3, third.aiAttack.safeBase);
		Assert.Equal(0, batter.aiAttack.safeBase);   // he takes first at the turn's end: his walk is recorded once, as a walk
		Assert.Equal(0, runners.GetScoreRunner());
		runners.TurnEnd();
		Assert.Equal(BaseRunnerState.BaseFull, runners.GetBaseRunnerState());
		Assert.Same(batter, runners.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B).m_Player);
		Assert.Same(first, runners.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B).m_Player);
		Assert.Null(runners.GetRunner(E_PLAYER_POSITION.ePP_BATTER));

		Player next = Role(NewPlayer(14, (int)PlayerPosition.LF), E_PLAYER_POSITION.ePP_BATTER);
		runners.SetRunnerPlayer(next);
		runners.OnBaseOnBalls(false);                 // bases full: everyone moves up, third scores
		Assert.Equal(1, runners.GetScoreRunner());
		Assert.True(third.aiAttack.isScore);
		runners.TurnEnd();
		Assert.Equal(BaseRunnerState.BaseFull, runners.GetBaseRunnerState());
		Assert.Same(first, runners.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B).m_Player);
		Assert.Equal(0, runners.GetScoreRunner());

		Player slugger = Role(NewPlayer(15, (int)PlayerPosition.RF), E_PLAYER_POSITION.ePP_BATTER);
		runners.SetRunnerPlayer(slugger);
		runners.OnHitRunnerState(true, false, true);
		runners.OnHomerun();                          // a grand slam: four runs, the batter on no base
		Assert.Equal(4, runners.GetScoreRunner());
		Assert.True(slugger.aiAttack.isScore);
		Assert.Equal(0, slugger.aiAttack.safeBase);   // his hit is recorded once, as the home run
	}

	private static Player Role(Player p, E_PLAYER_POSITION role)
	{
		p.playerRole = role;
		return p;
	}

	[Fact]
	public void PitchesAreCalledByTheZoneAndAWalkOrStrikeoutEndsTheAtBat()
	{
		Assert.True(AppTables.Initialize());
		Utility.CalcStrikeZone();
		Vector2 center = Utility.strikeZoneCenter;
		Assert.True(GameUtil.IsStrike(center));
		Assert.False(GameUtil.IsStrike(center + new Vector2(0f, Utility.strikeZoneSize.height)));
		Assert.False(GameUtil.IsStrike(center + new Vector2(Utility.strikeZoneSize.width, 0f)));

		var info = new GameInfo();
		for (int i = 0; i < 3; ++i) info.IncBallCount();
		info.IncStrikeCount();
		info.hitResult = HitResult.Ball;        // the count only moves: same batter
		Assert.False(info.IsNextBatter());
		info.hitResult = HitResult.Balls;       // ball four
		Assert.True(info.IsNextBatter());
		info.ProcessTurnEnd();
		Assert.Equal(0, info.ballCount);
		Assert.Equal(0, info.strikeCount);
		info.hitResult = HitResult.StrikeOut;
		Assert.True(info.IsNextBatter());
	}

	[Fact]
	public void RunsGoToTheBattingSideAndItsInning()
	{
		var score = new GameScore();
		score.Reset(1, 12);
		score.AddScore(2);                   // top of the 1st: away bats
		score.ChangeInning();                // bottom of the 1st
		score.AddScore(1);
		score.ChangeInning();                // top of the 2nd
		Assert.Equal(2, score.inning);
		Assert.Equal(InningType.Top, score.inningType);
		Assert.Equal(2, score.awayScore);
		Assert.Equal(1, score.homeScore);
		Assert.Equal(2, score.awayInningScore.GetScore(1));
		Assert.Equal(1, score.GetInningScore(1, InningType.Bottom));
		Assert.Equal(0, score.GetInningScore(2, InningType.Top));
	}

	[Fact]
	public void GameEndsAfterNineWithALeaderOrAtTheInningLimit()
	{
		var score = new GameScore();
		score.Reset(9, 12);
		score.ChangeInning();                // bottom of the 9th, 0:0
		Assert.False(score.IsGameEnd(3));    // tie after nine: extra innings
		score.AddScore(1);                   // walk-off run
		Assert.True(score.IsGameEnd(0));

		var top = new GameScore();
		top.Reset(9, 12);
		top.ChangeInning();
		top.AddScore(1);                     // home leads 1:0 ...
		top.ChangeInning();                  // ... into the 10th
		Assert.False(top.IsGameEnd(2));
		Assert.True(top.IsGameEnd(3));       // home still ahead after the top half

		var limit = new GameScore();
		limit.Reset(12, 12);
		limit.ChangeInning();                // bottom of the 12th, the inning limit, tied
		Assert.False(limit.IsGameEnd(2));
		Assert.True(limit.IsGameEnd(3));     // a tie at the limit ends the game

		var early = new GameScore();
		early.Reset(1, 12);
		early.AddScore(10);
		Assert.False(early.IsGameEnd(3));    // never before the 9th
	}

	[Fact]
	public void PlaysWriteBatterAndPitcherRecords()
	{
		Player pitcher = NewPlayer(1, (int)PlayerPosition.P);
		Player batter = NewPlayer(2, (int)PlayerPosition.CF);
		GameRecorder.OnEnterAtBat(batter, pitcher);

		GameRecorder.OnSingleHit(batter);
		GameRecorder.OnHomeRun(batter);
		GameRecorder.OnRunsBattedIn(batter, 3);
		GameRecorder.OnBaseOnBalls(batter);
		GameRecorder.OnStrikeOut(batter);
		GameRecorder.OnSacrificeHit(batter);

		Assert.Equal(5, batter.batterRec.GetRecord(BatterRecord.Type.Bat));      // plate appearances
		Assert.Equal(3, batter.batterRec.AB);                                     // walk and sacrifice are no at bats
		Assert.Equal(2, batter.batterRec.HIT);
		Assert.Equal(3, batter.batterRec.GetRecord(BatterRecord.Type.RBI));
		Assert.Equal(1, batter.batterRec.GetRecord(BatterRecord.Type.StrikeOut));

		Assert.Equal(2, pitcher.pitcherRec.GetRecord(PitcherRecord.Type.PHit));
		Assert.Equal(1, pitcher.pitcherRec.GetRecord(PitcherRecord.Type.PHomerun));
		Assert.Equal(1, pitcher.pitcherRec.GetRecord(PitcherRecord.Type.PStrikeOut));
		Assert.Equal(2, pitcher.pitcherRec.GetRecord(PitcherRecord.Type.Outs));  // strikeout and sacrifice
		Assert.Equal(1, pitcher.pitcherRec.GetRecord(PitcherRecord.Type.Balls));
	}

	[Fact]
	public void SimulatedPlateAppearanceChancesFollowTheStatuses()
	{
		Player slugger = NewPlayer(3, (int)PlayerPosition.CF);
		slugger.playerStatus.SetStatus(PlayerStatusType.B_Power, 90f);
		float[] even = MatchSimulator.Chances(NewPlayer(2, (int)PlayerPosition.CF), null);
		float[] strong = MatchSimulator.Chances(slugger, null);
		float sum = 0f;
		foreach (float c in strong) sum += c;
		Assert.InRange(sum, 0.999f, 1.001f);
		Assert.True(strong[(int)MatchSimulator.Result.Homerun] > even[(int)MatchSimulator.Result.Homerun]);

		float beforeWalk = 0f;
		for (int i = 0; i < (int)MatchSimulator.Result.Walk; ++i) beforeWalk += even[i];
		Assert.Equal(MatchSimulator.Result.Walk, MatchSimulator.Pick(even, beforeWalk + 0.0001f));
		Assert.Equal(MatchSimulator.Result.FlyOut, MatchSimulator.Pick(even, 2f));
	}

	[Fact]
	public void SlowMotionStoppedAgainDuringItsEndDelayDoesNotThrow()
	{
		if (!AppTables.isValid) Assert.True(AppTables.Initialize());
		float scale = Time.timeScale;
		var slow = new CameraSlowMotionManager();
		slow.StartSlowMotion(CameraSlowMotionKind.Contend_1B);
		slow.StopSlowMotion(CameraSlowMotionKind.Contend_1B);   // a held clip: its end delay starts
		slow.StopSlowMotion();                                  // the camera stops it at once
		slow.Update();
		Assert.Equal(scale, Time.timeScale);
	}

	[Fact]
	public void BallFlightLandsWhereProjectileMotionSays()
	{
		var item = new BallBounceItem();
		item.Initialize();
		item.SetLHDegree(45f);
		item.SetRotate(Quaternion.identity);
		item.SetStartPos(Vector3.zero);
		Assert.True(item.AddForce(20f, true, false, 0, 0f));
		float expected = 20f * 20f / PhysicsUtil.cfGravity;     // range at 45 degrees
		Assert.InRange(item.GetImpactZPos(), expected * 0.99f, expected * 1.01f);
		Assert.False(item.IsOverFence());

		var homerun = new BallBounceItem();
		homerun.Initialize();
		homerun.SetLHDegree(35f);
		homerun.SetRotate(Quaternion.identity);
		homerun.SetStartPos(new Vector3(0f, 1f, 0f));
		homerun.AddForce(45f, true, false, 0, 0f);
		Assert.True(homerun.IsOverFence());
	}
}
}
