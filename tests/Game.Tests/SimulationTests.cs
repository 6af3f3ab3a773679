using System.Collections.Generic;
using Match;
using Xunit;

// The simulated match: the match that the season's quick play (SeasonMatchSimulScene)
// and the club occupy quick play run at once without the field, started as those scenes start
// it, and the rules its result rests on.
namespace Game.Tests
{
public class SimulationTests
{
	/// <summary>The user's team (the account's roster, built as the season builds it) against
	/// an AI team of the league, played through by the simulator.</summary>
	static DataManager Simulate(int seed, bool user = true)
	{
		Lobby.Enter();
		using var random = Person.FixedRandom(seed);   // the game of a fixed sequence, played through at once below
		int myTeam = Season.Utility.userTeamID;
		var data = new DataManager(GameMode.Season);
		data.Initialize();
		data.SetPlayRoster(1);
		data.SetPlayType(PlayType.Simul);
		data.SetPlayQuick(true);
		Assert.True(user ? TeamFactory.BuildSeasonMyTeam(data, FieldType.Away, myTeam, 0, true)
			: TeamFactory.BuildSeasonAITeam(data, FieldType.Away, myTeam == 103 ? 104 : 103, 0, 1, 1, false), "no away team");
		Assert.True(TeamFactory.BuildSeasonAITeam(data, FieldType.Home, myTeam == 101 ? 102 : 101, 0, 1, 1, false), "no AI team");
		Assert.True(Instance.Initialize(data, null, true), "match not initialized");
		Instance.Loading();
		Instance.matchSimulator.Start();
		return data;
	}

	/// <summary>Plays a game for each seed and checks it.</summary>
	static void ForGames(int count, System.Action<GameManager, GameInfo, string> check, bool user = true)
	{
		for (int seed = 1; seed <= count; ++seed)
		{
			try
			{
				Simulate(seed, user);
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
		int extra = 0, limit = Config.gameMaxInning;
		Config.OnGameMaxInning(12);   // the rule of a game that may go to extra innings (other modes play 9 at most)
		try {
		ForGames(200, (gm, info, at) =>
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
		}, false);
		} finally { Config.OnGameMaxInning(limit); }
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
		});
	}

	/// <summary>A skill that releases the other side's buffs (or shields its own side from debuffs) takes
	/// back a running buff (debuff) once: a second release, or one that finds the buff already held off
	/// before it ran, leaves the stats at base.</summary>
	[Theory]
	[InlineData(StaffSkillBuffType.Buff)]
	[InlineData(StaffSkillBuffType.Debuff)]
	public void BuffReleaseTakesBackARunningBuffOnce(StaffSkillBuffType kind)
	{
		StaffSkillEffectData effect = null;
		try
		{
			Simulate(1);
			(effect = StaffSkillEffectTBL.GetData(1)).buffType = kind;
			GameManager gm = Instance.gameMgr;
			gm.homeTeam.sSkillMgr = new StaffSkillManager();
			string Stats()
			{
				var text = new System.Text.StringBuilder();
				foreach (Team t in new[] { gm.awayTeam, gm.homeTeam })
					foreach (Player p in t.batters) if (p != null) text.Append(string.Join(" ", p.playerBase.staffSkillStatus.stats)).Append('|');
				return text.ToString();
			}
			StaffSkillCommand release = kind == StaffSkillBuffType.Buff ? new StaffSkillBuffRelease() : new StaffSkillDebuffShield();
			release.Init(FieldType.Home, new StaffSkillEffectData { effectType = kind == StaffSkillBuffType.Buff ? StaffSkillEffectType.Ignore_OPTeamBuff : StaffSkillEffectType.Ignore_MyTeamDebuff, buffType = kind });
			var releaser = new StaffSkillInfo { ticketID = 1 };
			string at = Stats();
			foreach (bool ranFirst in new[] { true, false })
			{
				var buff = new StaffSkillInfo();
				buff.Initialize(FieldType.Home, 0, new StaffSkillListData { effectIDs = new List<int> { 1 } }, true);   // StaffSkillEffectTBL 1: a batters' buff
				gm.homeTeam.sSkillMgr.lstSkills.Add(buff);
				buff.SetState(ranFirst ? StaffSkillState.Active : StaffSkillState.Action);
				if (ranFirst) { buff.Execute(); Assert.NotEqual(at, Stats()); }
				release.Execute(releaser);
				buff.SetState(StaffSkillState.Active);
				buff.Execute();
				release.Execute(releaser);
				Assert.Equal(at, Stats());
				gm.homeTeam.sSkillMgr.lstSkills.Clear();
			}
		}
		finally { if (effect != null) effect.buffType = StaffSkillBuffType.Buff; Instance.Destroy(); }
	}

	/// <summary>A staff skill of a runner situation fires for the side at bat by the runners on base:
	/// one runner is enough for the one-runner skills (of the own side and of the other), two for
	/// the two-runner skill, and the three-runner skills wait for the bases full.</summary>
	[Fact]
	public void RunnerSituationSkillsFireByTheRunnersOnBase()
	{
		try
		{
			Simulate(1);
			GameManager gm = Instance.gameMgr;
			gm.ChangeInning(InningType.Top, true);
			var bases = new[] { E_PLAYER_POSITION.ePP_RUNNER_1B, E_PLAYER_POSITION.ePP_RUNNER_2B, E_PLAYER_POSITION.ePP_RUNNER_3B };
			foreach (var b in bases) gm.playerMgr.RegistPlayer(false, b);
			var caster = new ManualSkillCaster();
			int Firing(StaffSkillSituation situation)
			{
				int n = 0;
				foreach (FieldType side in new[] { FieldType.Away, FieldType.Home })
				{
					var skill = new StaffSkillInfo();
					skill.Initialize(side, 0, new StaffSkillListData { situation = situation }, true);
					if (caster.IsActive(skill)) ++n;
				}
				return n;
			}
			gm.playerMgr.RegistPlayer(true, bases[0], gm.awayTeam.batters[0]);
			Assert.Equal(1, Firing(StaffSkillSituation.MYOneRunner));
			Assert.Equal(1, Firing(StaffSkillSituation.OPOneRunner));
			gm.playerMgr.RegistPlayer(true, bases[1], gm.awayTeam.batters[1]);
			Assert.Equal(1, Firing(StaffSkillSituation.MYTwoRunner));
			Assert.Equal(0, Firing(StaffSkillSituation.MYThreeRunner));
			Assert.Equal(0, Firing(StaffSkillSituation.OPThreeRunner));
			gm.playerMgr.RegistPlayer(true, bases[2], gm.awayTeam.batters[2]);
			Assert.Equal(1, Firing(StaffSkillSituation.MYThreeRunner));
			Assert.Equal(1, Firing(StaffSkillSituation.OPThreeRunner));
		}
		finally { Instance.Destroy(); }
	}
}
}
