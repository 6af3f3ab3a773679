using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Match;
using Xunit;

// The season's homerun derby: its bracket from the season's homerun leaders, the user's
// matches played in the play scene, its end and rewards.
namespace Game.Tests
{
public class HRDerbyTests
{
	static SeasonManager Season => Singleton<SeasonManager>.Inst;

	/// <summary>A new season with its first two rounds played quick: the derby's day (before round 3).</summary>
	static void ToDerbyDay()
	{
		SeasonTests.GetTickets(2);
		SeasonTests.EnterNewSeason();
		for (int i = 0; i < 2; ++i) { SeasonTests.QuickPlay(); Lobby.EnterSeason(); }
		Assert.True(Season.isPlayHRDerby && Season.roundNumber == 3, "no derby day: round " + Season.roundNumber);
	}

	/// <summary>The derby day's match start shows the derby's bracket.</summary>
	static void OpenBracket()
	{
		Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnMatchStart));
		Assert.True(Person.WaitFor(() => Person.Screen<SeasonHRDerbyResultBoxUI>() != null, 10), "no derby bracket: " + Person.Shown());
	}

	/// <summary>From the season main screen on the derby's day: start, the bracket's OK, then each of the
	/// user's matches in the play scene (start, swings when the ball is in the batting zone, which meet
	/// it and are told to the server, then the pitches taken until the clock runs out, next) until his
	/// derby is over; back in the season the result screen shows, and its next goes on.
	/// Gives the round the user's derby ended in and his homeruns, as the result screen had them;
	/// atResult runs on the result screen.</summary>
	internal static int[] PlayDerby(System.Action atResult = null)
	{
		OpenBracket();
		Person.Tap<SeasonHRDerbyResultBoxUI>(nameof(SeasonHRDerbyResultBoxUI.OnOk));
		for (int match = 0; match < 8 && Person.Scene != "SeasonScene" || match == 0; ++match)
		{
			Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene" && Instance.gameMgr != null && !Instance.isLoading
				&& Instance.gameMgr.GetGameState() == StateType.MatchInfo && Instance.dataMgr.hrDerby.GetPlayerRound().isPlaying, 30), "no derby match: " + Person.Shown());
			Person.Tap<GameHRDerbyPlayUI>(nameof(GameHRDerbyPlayUI.OnClickStart));
			int swings = 0, hits = 0;
			bool told = false;
			for (int pitch = 0; pitch < 100 && Instance.gameMgr.GetGameState() != StateType.GameEnd; ++pitch)
			{
				// the person swings at the first pitches when the ball comes into the batting zone, then
				// takes the pitches (long homeruns add time) until the clock runs out
				if (!Person.WaitFor(() => Instance.gameMgr.GetGameState() == StateType.GameEnd || Instance.gameMgr.GetGameState() == StateType.Throw && 0f <= HomerunTests.ZoneRatio(), 10)) break;
				if (Instance.gameMgr.GetGameState() == StateType.Throw && swings < 5 && HomerunTests.ZoneRatio() <= 1f)
				{
					Person.Tap<MatchBatterUI>(nameof(MatchBatterUI.OnSwing));
					++swings;
					if (Instance.gameMgr.gameInfo.isHit) ++hits;
				}
				Person.WaitFor(() => Instance.gameMgr.GetGameState() != StateType.Throw, 5);
				told = told || hits > 0 && Person.WaitFor(() => { lock (Lobby.Server.gate) return GameServer.HRDerbyHandlers.Get(SeasonTests.ServerAccount())?.play?.distance > 0; }, 2);
			}
			Assert.True(Person.WaitFor(() => Instance.gameMgr.GetGameState() == StateType.GameEnd, 10), "the match did not end: " + Person.Shown());
			// the well-timed swings met the ball, and the server has the longest of them
			Assert.True(hits > 0, "no swing of " + swings + " made contact");
			Assert.True(told, "no ball in play told to the server");
			Person.Tap<GameHRDerbyPlayUI>(nameof(GameHRDerbyPlayUI.OnClickNext));
			Person.WaitFor(() => Person.Scene == "SeasonScene" || Instance.gameMgr != null && Instance.gameMgr.GetGameState() == StateType.MatchInfo, 20);
		}
		Assert.True(Person.WaitFor(() => Person.Screen<SeasonHRDerbyResultSceneUI>() != null, 20), "no derby result: " + Person.Shown());
		Lobby.Settle();
		int[] result = { Season.hrDerbyMgr.info.resultRound, Season.hrDerbyMgr.info.homerunCount };
		atResult?.Invoke();
		Person.Tap<SeasonHRDerbyResultSceneUI>(nameof(SeasonHRDerbyResultSceneUI.OnAction));
		Assert.True(Person.WaitFor(() => Person.Screen<SeasonMainInfoUI>() != null, 10), "not back in the season: " + Person.Shown());
		return result;
	}

	/// <summary>Job: a new season, its first two rounds played quick; on the derby's day (before round 3)
	/// the user's batter plays the derby to its end; the server pays the rewards the result screen
	/// shows, with his homerun count, the top bar shows the gold paid, and the season goes on to its
	/// round 3 match.</summary>
	[Fact]
	public void SeasonDerbyIsPlayedToItsRewardsAndTheSeasonGoesOn()
	{
		ToDerbyDay();
		// the season screen's state panel names the day's derby
		Assert.Contains("label_SeasonTitle: Homerun derby!", Person.Labels<SeasonHomerunDerbyStateUI>());
		long gold;
		lock (Lobby.Server.gate) gold = SeasonTests.ServerAccount().point;
		int[] result = PlayDerby(() =>
		{
			UILabel count = Person.Screen<SeasonHRDerbyResultSceneUI>().GetComponentsInChildren<UILabel>(false).First(l => l.name == "label_count");
			Assert.Equal(Season.hrDerbyMgr.info.homerunCount.ToString(), count.text);
			long point;
			lock (Lobby.Server.gate) point = SeasonTests.ServerAccount().point;
			Assert.True(Person.WaitFor(() => SeasonTests.TopBarGold() == point, 5), "top bar: " + SeasonTests.TopBarGold() + ", server: " + point);
		});

		int rounds = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.RoundMax);
		Assert.InRange(result[0], 1, rounds + 1);
		List<ItemUnit> rewards = new List<ItemUnit> { SeasonHomerunResultRewardTBL.GetData(1).GetRoundReward(result[0]) };
		SeasonHomerunNumberRewardTBL.GetData(1).GetRewards(result[1], ref rewards);
		lock (Lobby.Server.gate)
		{
			Assert.Equal(gold + rewards.Sum(x => x.itemCount), SeasonTests.ServerAccount().point);
			Assert.Equal(0, SeasonTests.ServerAccount().progress.seasonHRDerby);
		}
		Assert.False(Season.isPlayHRDerby);
		Assert.NotNull(Season.GetUserMatchPlay());   // round 3's match is up
		Assert.True(Person.Thrown() == "", Person.Thrown());
		Lobby.Enter();
	}

	/// <summary>Job: the derby started on the derby's day goes on after a restart: the server started again
	/// from its saved accounts (on a port of its own) and the game again on the person's device show the
	/// season's derby bracket with the entrants the person saw (the other teams' leaders among them).</summary>
	[Fact]
	public void ARestartOnTheDerbyDayGoesOnWithTheStartedDerby()
	{
		ToDerbyDay();
		OpenBracket();
		string[] entrants = Enumerable.Range(0, Season.hrDerbyMgr.players.count).Select(i => Season.hrDerbyMgr.players.At(i).player.name).ToArray();
		Lobby.Enter();
		string shown = Person.Restart("restart", "wait 20;click LoginSceneUI.OnClick_EnterGame;wait 5;click MainMenuSceneUI.OnPlayMode;wait 3;click GameModeItemUI.OnSeason;wait 6;"
			+ "click SeasonMainInfoUI.OnMatchStart;wait 3;show SeasonHRDerbyResultBoxUI;quit", out int port);
		Assert.Contains("GameServer: listening on 127.0.0.1:" + port, shown);
		Assert.Contains("ui: SeasonHRDerbyResultBoxUI", shown);
		foreach (string name in entrants) Assert.Contains("label_Name: " + name, shown);
	}

	/// <summary>Rule: the bracket pairs the seeds 1-8, 4-5, 2-7, 3-6; the side with more homeruns goes on
	/// to the next round (winners of matches 2k-1 and 2k meet in match k); a match level on homeruns
	/// is played again when the server answers it with the same round.</summary>
	[Fact]
	public void MoreHomerunsAdvanceAndALevelMatchIsPlayedAgain()
	{
		Lobby.Enter();
		var mgr = new Season.HRDerbyManager();
		List<int> ids = GameServer.Tables.PlayerIDs();
		for (int seed = 1; seed <= 8; ++seed) mgr.ApplyRanker(PlayerFactory.BuildNewCard(ids[seed]), seed, 100 + seed, seed == 3);
		int[][] pairs = { new[] { 1, 8 }, new[] { 4, 5 }, new[] { 2, 7 }, new[] { 3, 6 } };
		for (int m = 1; m <= 4; ++m)
		{
			HRDerbyRound r = mgr.rounds.GetRound(1, m);
			Assert.Equal(pairs[m - 1], new[] { r.awayPlayer.number, r.homePlayer.number });
			r.awayPlayer.SetHomerun(m == 4 ? 1 : 2, 0f, 0, 0);   // away wins, the user's match (3-6) level
			r.homePlayer.SetHomerun(1, 0f, 0, 0);
		}
		Assert.Equal(3, mgr.rounds.noMaxRound);
		HRDerbyRound user = mgr.GetUserPlayRound();
		Assert.Same(mgr.rounds.GetRound(1, 4), user);
		mgr.rounds.RoundFinish(1);
		Assert.True(user.isDraw);
		mgr.ApplyInfo(0, 1, 8, 101);   // the server: round 1 again
		Assert.True(mgr.info.info.isDrawRound && !user.isResult && !mgr.info.isEnding);
		user.awayPlayer.SetHomerun(3, 0f, 0, 0);
		user.homePlayer.SetHomerun(1, 0f, 0, 0);
		mgr.rounds.RoundFinish(1);
		mgr.ApplyInfo(0, 2, 8, 101);   // the server: on to round 2
		Assert.Equal(new[] { 1, 4 }, new[] { mgr.rounds.GetRound(2, 1).awayPlayer.number, mgr.rounds.GetRound(2, 1).homePlayer.number });
		Assert.Equal(new[] { 2, 3 }, new[] { mgr.GetUserPlayRound().awayPlayer.number, mgr.GetUserPlayRound().homePlayer.number });
		Assert.False(mgr.info.info.isDrawRound);
		mgr.ApplyInfo(2, 2, 8, 101);   // the server: the user's derby ended in round 2
		Assert.True(mgr.info.isEnding);
	}

	/// <summary>Rule: the derby's info equips each entrant's card with the gear the server names, untuned
	/// gear (tuning value 0) too.</summary>
	[Fact]
	public void TheDerbyInfoEquipsAnEntrantsUntunedGear()
	{
		Lobby.Enter();
		int itemID = GameServer.Tables.Int(GameServer.Tables.Rows("ItemTBL").First(row => GameServer.Tables.Int(row, 4) == (int)ITEM_EFFECT_CATEGORY.PlayerEquip), 0);
		PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE.A_SEASON_HRDERBY_INFO);
		w.Serialize((byte)0); w.Serialize((byte)0); w.Serialize((byte)1); w.Serialize(101); w.Serialize((byte)1);
		w.Serialize((byte)1);   // one entrant: seed 1, his card and its six equipment slots
		w.Serialize((byte)1); w.Serialize(101); w.Serialize(9001); w.Serialize(GameServer.Tables.PlayerIDs()[1]); w.Serialize((byte)0); w.Serialize(0);
		for (int k = 0; k < 6; ++k) { w.Serialize(k == 0 ? itemID : 0); w.Serialize((byte)0); w.Serialize((byte)0); }
		w.Serialize(0); w.Serialize((byte)0); w.Serialize(string.Empty);
		w.Serialize((byte)0); w.Serialize((byte)0);   // no training stats, no round results
		try
		{
			Net.GProtocol.OnRecv_A_SEASON_HRDERBY_INFO(new Net.PacketRead(w.id, w.ToArray()));
			Assert.Single(Season.hrDerbyMgr.players.GetPlayer(1).player.GetEquipList());
		}
		finally { Season.hrDerbyMgr.Clear(); }
	}
}
}
