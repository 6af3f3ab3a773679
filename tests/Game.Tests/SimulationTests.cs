using System.Collections.Generic;
using Match;
using Xunit;

// The simulated match (issue 11): the match that the season's quick play (SeasonMatchSimulScene)
// and the club occupy quick play run at once without the field, started as those scenes start
// it, and the rules its result rests on.
namespace Game.Tests
{
public class SimulationTests
{
	/// <summary>The user's team (the account's roster, built as the season builds it) against
	/// an AI team of the league, played through by the simulator.</summary>
	static DataManager Simulate(int seed)
	{
		Lobby.Enter();
		UnityEngine.Random.InitState(seed);
		int myTeam = Season.Utility.userTeamID;
		var data = new DataManager(GameMode.Season);
		data.Initialize();
		data.SetPlayRoster(1);
		data.SetPlayType(PlayType.Simul);
		data.SetPlayQuick(true);
		Assert.True(TeamFactory.BuildSeasonMyTeam(data, FieldType.Away, myTeam, 0, true), "no user team");
		Assert.True(TeamFactory.BuildSeasonAITeam(data, FieldType.Home, myTeam == 101 ? 102 : 101, 0, 1, 1, false), "no AI team");
		Assert.True(Instance.Initialize(data, null, true), "match not initialized");
		Instance.Loading();
		Instance.matchSimulator.Start();
		return data;
	}

	/// <summary>Plays a game for each seed and checks it.</summary>
	static void ForGames(int count, System.Action<GameManager, GameInfo, string> check)
	{
		for (int seed = 1; seed <= count; ++seed)
		{
			try
			{
				Simulate(seed);
				GameInfo info = Instance.gameMgr.gameInfo;
				check(Instance.gameMgr, info, "game " + seed + " ended in the " + info.inningType + " of " + info.inning + " at " + info.awayScore + ":" + info.homeScore);
			}
			finally { Instance.Destroy(); }
		}
	}

	static int Sum(Player[] players, System.Func<Player, int> f)
	{
		int n = 0;
		var seen = new HashSet<Player>();
		if (players != null) foreach (Player p in players) if (p != null && seen.Add(p)) n += f(p);
		return n;
	}

	static int Bat(Team t, BatterRecord.Type type) { return Sum(t.batters, p => p.batterRec.GetRecord(type)); }
	static int Pitch(Team t, PitcherRecord.Type type) { return Sum(t.pitchers, p => p.pitcherRec.GetRecord(type)); }

	static int Runs(ScoreBoard board, int from, int to)
	{
		int n = 0;
		for (int i = from; i <= to; ++i) n += board.GetScore(i);
		return n;
	}

	[Fact]
	public void QuickPlayedMatchEndsWithItsResult()
	{
		try
		{
			DataManager data = Simulate(7);
			GameInfo info = Instance.gameMgr.gameInfo;
			Assert.True(info.IsGameEnd(), "not ended: inning " + info.inning + " " + info.awayScore + ":" + info.homeScore);
			Assert.Equal(info.awayScore, data.gameResult.awayScore);
			Assert.Equal(info.homeScore, data.gameResult.homeScore);
			if (info.awayScore != info.homeScore)
			{
				Assert.NotEqual(0, data.gameResult.winPitcherUID);
				Assert.NotEqual(0, data.gameResult.losePitcherUID);
			}
			// what SeasonMatchSimulScene hands the server after the run
			GameKeeper keeper = Instance.gameMgr.gameKeeper;
			keeper.ResetSimul();
			Assert.Equal(info.awayScore, keeper.awayTeamScore);
			Assert.Equal(info.homeScore, keeper.homeTeamScore);
			Assert.Equal(info.inning, keeper.playInning);
			Assert.Equal(data.gameResult.winPitcherUID, keeper.winPitcherID);
		}
		finally { Instance.Destroy(); }
	}

	[Fact]
	public void GameEndsAfterNineUnlessTied()
	{
		int extra = 0;
		ForGames(60, (gm, info, at) =>
		{
			Assert.True(info.inning >= 9, at);
			Assert.True(info.awayScore != info.homeScore || info.inning >= info.inningLimit, at);
			// the bottom half of the last inning is not played with home ahead
			if (info.inningType == InningType.Top) Assert.True(info.homeScore > info.awayScore, at);
			// extra innings only after a tie through nine
			if (info.inning > 9)
			{
				++extra;
				Assert.True(Runs(info.gameScore.awayInningScore, 1, 9) == Runs(info.gameScore.homeInningScore, 1, 9), at);
			}
		});
		Assert.True(extra > 0, "no game of the seeds went to extra innings");
	}

	[Fact]
	public void ThreeOutsChangeSides()
	{
		ForGames(10, (gm, info, at) =>
		{
			// every top half (the away side bats) ends on its third out
			Assert.True(3 * info.inning == Pitch(gm.homeTeam, PitcherRecord.Type.Outs), at);
			// the bottom halves: three outs each, the last one with the outs made before the winning run
			int bottomOuts = info.inningType == InningType.Top ? 3 * (info.inning - 1) : 3 * (info.inning - 1) + info.outCount;
			Assert.True(bottomOuts == Pitch(gm.awayTeam, PitcherRecord.Type.Outs), at);
			if (info.inningType == InningType.Bottom && info.outCount < 3) Assert.True(info.homeScore > info.awayScore, at);
		});
	}

	[Fact]
	public void RunsScoredAddUpToTheScore()
	{
		ForGames(10, (gm, info, at) =>
		{
			Assert.True(info.awayScore == Runs(info.gameScore.awayInningScore, 1, info.inning), at);
			Assert.True(info.homeScore == Runs(info.gameScore.homeInningScore, 1, info.inning), at);
			Assert.True(info.awayScore == Bat(gm.awayTeam, BatterRecord.Type.Runs), at);
			Assert.True(info.homeScore == Bat(gm.homeTeam, BatterRecord.Type.Runs), at);
			Assert.True(info.awayScore == Pitch(gm.homeTeam, PitcherRecord.Type.PRuns), at);
			Assert.True(info.homeScore == Pitch(gm.awayTeam, PitcherRecord.Type.PRuns), at);
			Assert.True(Bat(gm.awayTeam, BatterRecord.Type.RBI) <= info.awayScore, at);
		});
	}

	[Fact]
	public void BatterAndPitcherRecordsAgree()
	{
		ForGames(5, (gm, info, at) =>
		{
			foreach (Team bat in new[] { gm.awayTeam, gm.homeTeam })
			{
				Team field = bat == gm.awayTeam ? gm.homeTeam : gm.awayTeam;
				BaseRecord board = bat == gm.awayTeam ? info.gameScore.awayRecord : info.gameScore.homeRecord;
				int hits = Sum(bat.batters, p => p.batterRec.HIT);
				Assert.True(hits == Pitch(field, PitcherRecord.Type.PHit) && hits == board.hits, at);
				Assert.True(Bat(bat, BatterRecord.Type.Homerun) == Pitch(field, PitcherRecord.Type.PHomerun), at);
				Assert.True(Bat(bat, BatterRecord.Type.StrikeOut) == Pitch(field, PitcherRecord.Type.PStrikeOut), at);
				Assert.True(Bat(bat, BatterRecord.Type.Balls) == Pitch(field, PitcherRecord.Type.Balls), at);
				// plate appearances: the pitchers count sacrifices apart from the batters they faced
				Assert.True(Bat(bat, BatterRecord.Type.Bat) == Pitch(field, PitcherRecord.Type.OpponentBat) + Pitch(field, PitcherRecord.Type.SacrificeHit), at);
			}
			Assert.True(Bat(gm.awayTeam, BatterRecord.Type.Bat) + Bat(gm.homeTeam, BatterRecord.Type.Bat) == Instance.matchSimulator.plateAppearances, at);
		});
	}

	/// <summary>The homerun mode: mode select, homerun, select player, start; the run plays in
	/// the play scene until its clock runs out and goes back to the homerun scene with its result.</summary>
	[Fact]
	public void HomerunModeRunStartsAndEndsInThePlayScene()
	{
		Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
		Person.Tap<GameModeSceneUI>(nameof(GameModeSceneUI.OnClickAction), GameModeSelectUI.BTN.Homerun, null);
		Assert.True(Person.WaitFor(() => Person.Scene == "HomerunScene", 10), "not opened: " + Person.Shown());
		Lobby.Settle();
		Person.Tap<HomerunMainSceneUI>(nameof(HomerunMainSceneUI.OnClickSelectPlayer));
		Person.Wait(1);
		int batter = Singleton<CardManager>.Inst.GetRosterBatters()[2].uniqueID;   // the third batter's card
		Person.Tap<HomerunStartSceneUI>(nameof(HomerunStartSceneUI.OnClickLineupCard), batter);
		Person.Tap<HomerunStartSceneUI>(nameof(HomerunStartSceneUI.OnClickStartGame));
		Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene" && Instance.gameMgr != null && !Instance.isLoading && Instance.gameMgr.GetGameState() == StateType.MatchInfo, 20), "no play scene: " + Person.Shown());
		Assert.Equal(PlayModuleType.HomerunMode, Instance.gameMgr.curModuleType);
		HRDerby derby = Instance.dataMgr.hrDerby;
		HRDerbyRound round = derby.GetPlayerRound();
		HRDerbyPlayerEx user = round.GetUserPlayer();
		Assert.Equal(batter, user.player.player.uniqueID);
		Assert.Equal(user.player.playerID, Instance.gameMgr.attackTeam.curBatter.playerID);   // he is at the plate
		Person.Wait(2);
		Person.Tap<GameHRModePlayUI>(nameof(GameHRModePlayUI.OnClickStart));
		// the pitches come one after another while the clock runs
		Assert.True(Person.WaitFor(() => Instance.gameMgr != null && Instance.gameMgr.GetGameState() == StateType.TurnEnd, 10), "no pitch: " + Person.Shown());
		float left = Instance.dataMgr.hrDerby.info.playTime;
		Assert.True(left < HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_PlayTime));
		Assert.True(Person.WaitFor(() => Person.Scene == "HomerunScene", left + 20), "not ended: " + Person.Shown());
		// the run ended on its clock and its round was settled
		Assert.True(derby.isEnding && round.isResult && derby.info.playTime <= 0f, "run not settled");
		Assert.True(Person.Thrown() == "", Person.Thrown());
		Lobby.Settle();
		Lobby.Home();
	}
}
}
