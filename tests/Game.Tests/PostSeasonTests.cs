using System.Linq;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The season past its pennant race: the post-season series of the seeded teams played
    /// (quick play) or simulated to the champion and the season's end, and the all-star game.
    /// </summary>
    public class PostSeasonTests
    {
        static SeasonManager Season => Singleton<SeasonManager>.Inst;
        static GameServer.Account Account => SeasonTests.ServerAccount();

        /// <summary>A new season's pennant race played quick to its result (the homerun derby and the
        /// all-star game on the way).</summary>
        static void PlayPennantRace()
        {
            SeasonTests.EnterNewSeason();
            for (int i = 0; i < 12 && Season.seriesType == SeasonSeries.PennantRace; i++)
            {
                if (Season.isPlayHRDerby) HRDerbyTests.PlayDerby();
                else SeasonTests.QuickPlay();
                Lobby.EnterSeason();
            }
            Assert.Equal(SeasonSeries.PennantResult, Season.seriesType);
        }

        /// <summary>Job: after the pennant result (its reward taken) a seeded team plays its post-season
        /// series (quick play) while the series it is not in are simulated and reported; the progress
        /// box shows the series of the bracket with the wins and the games played. When it is out or
        /// the final is played the post-season's reward is shown with the team's rank, the top bar
        /// takes its gold, and its OK ends the season: a new one can be created. Every series played
        /// on the server is decided with the wins it needs, and the user's games are among them.</summary>
        [Fact]
        public void PostSeasonIsPlayedToTheSeasonsEnd()
        {
            SeasonTests.GetTickets(18);
            PlayPennantRace();
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnMatchStart)); // the pennant result
            Assert.True(Person.WaitFor(() => Person.Screen<MessageItemBoxUI>() != null, 10), "no pennant reward: " + Person.Shown());
            Person.Tap<MessageItemBoxUI>(nameof(MessageItemBoxUI.OnClick_Ok));
            Lobby.Settle();
            int me;
            bool seeded;
            lock (Lobby.Server.gate)
            {
                me = GameServer.SeasonHandlers.TeamID(Account.teamNo);
                seeded = Account.progress.seasonSeriesType != 7;
            }
            bool Started() { lock (Lobby.Server.gate) return Account.seasonStarted; }
            int played = 0;
            for (int i = 0; i < 12 && Started() && Person.Screen<SeasonMainInfoUI>() != null; i++)
            {
                Assert.True(Season.GetUserMatchPlay() != null, "no post-season match: " + Season.seriesType + " " + Person.Shown());
                if (played == 1) ProgressBoxShowsThePostSeason();
                SeasonTests.QuickPlay();
                played++;
                Lobby.EnterSeason();
            }
            Assert.True(seeded && played > 0, "seeded " + seeded + ", played " + played);

            // the post-season's result: the rank and the reward the server paid, then the season's end
            Assert.True(Person.WaitFor(() => Person.Screen<MessageItemBoxUI>() != null, 10), "no season result: " + Season.seriesType + " " + Person.Shown());
            int rank = Season.rewardInfo.providedRewardInfo.seriesRank;
            long point;
            lock (Lobby.Server.gate)
            {
                Assert.Equal(7, Account.progress.seasonSeriesType); // the post-season reward took it to its result
                var last = Account.postSeasonGames.FindAll(g => g[2] == me || g[3] == me).Last();
                var decided = Account.postSeasonGames.FindAll(g => g[0] == last[0] && g[4] != g[5]);
                int won = decided.Count(g => (g[4] > g[5] ? g[2] : g[3]) == me), lost = decided.Count - won;
                // out in the series last played, or in the final (5) the champion: more wins, or with
                // even wins the better seed, which the server decides
                Assert.Equal(last[0] != 5 || won < lost ? 2 + 5 - last[0] : won > lost ? 1 : rank, rank);
                point = Account.point;
            }
            Assert.Contains(Manage.Utility.GetStringFormat(911248, rank), SeasonTests.Labels(Person.Screen<MessageItemBoxUI>()));
            Assert.True(Person.WaitFor(() => SeasonTests.TopBarGold() == point, 5), "top bar: " + SeasonTests.TopBarGold() + ", server: " + point);
            Assert.True(Started(), "the season ended before its result was taken");
            Person.Tap<MessageItemBoxUI>(nameof(MessageItemBoxUI.OnClick_Ok));
            Assert.True(Person.WaitFor(() => !Started() && Person.Screen<MessageBoxUI>() != null, 10), "the season did not end: " + Person.Shown());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk)); // the next season
            Assert.True(Person.WaitFor(() => Person.Screen<SeasonCreateSceneUI>() != null, 10), "no new season: " + Person.Shown());

            lock (Lobby.Server.gate)
            {
                var games = Account.postSeasonGames;
                Assert.Equal(played, games.Count(g => g[2] == me || g[3] == me));
                // every series on the server has two teams and was played to a winner with the wins it needs
                foreach (PostSeasonMatchData d in SeasonPostSeasonTBL.GetMatchDataList(1).Where(d => games.Any(g => g[0] == d.seriesType)))
                {
                    var series = games.Where(g => g[0] == d.seriesType).ToList();
                    var wins = series.Where(g => g[4] != g[5]).GroupBy(g => g[4] > g[5] ? g[2] : g[3]).Select(w => w.Count()).DefaultIfEmpty(0).ToList();
                    Assert.Equal(2, series.SelectMany(g => new[] { g[2], g[3] }).Distinct().Count());
                    Assert.True(wins.Max() >= d.victoryPoint || series.Count == SeasonPostSeasonTBL.GetScheduleDataList(d.seriesType).Count, "series " + d.seriesType + " not decided");
                }
            }
            Lobby.Enter();
        }

        /// <summary>The progress box in the post-season: the series of the bracket by name (not the
        /// pennant race's rounds), the user's series with its wins, and its games played with their
        /// scores as the server has them.</summary>
        static void ProgressBoxShowsThePostSeason()
        {
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnSeasonProgressInfo));
            Assert.True(Person.WaitFor(() => Person.Screen<SeasonProgressBoxUI>() != null, 5), "no progress box: " + Person.Shown());
            string shown = SeasonTests.Labels(Person.Screen<SeasonProgressBoxUI>());
            Season.PostSeasonSchedule mine = Season.postSeason.schedules.Find(x => x.isUserMatch && x.seriesType == Season.seriesType);
            int me;
            System.Collections.Generic.List<int[]> games;
            lock (Lobby.Server.gate)
            {
                me = GameServer.SeasonHandlers.TeamID(Account.teamNo);
                games = Account.postSeasonGames.FindAll(g => g[0] == (int)Season.seriesType);
            }
            int won = games.Count(g => g[4] != g[5] && (g[4] > g[5] ? g[2] : g[3]) == me), lost = games.Count(g => g[4] != g[5]) - won;
            string series = Manage.Utility.GetString(900416 + (Season.seriesType - SeasonSeries.PostSeason_C)); // the series' short name
            Assert.True(mine != null && games.Count > 0 && shown.Contains(series) && shown.Contains(won + "-" + lost) && !shown.Contains(Manage.Utility.GetStringFormat(911621, 1)) /* a pennant round */,
                series + " " + won + "-" + lost + " not in " + shown);
            foreach (SeasonSeries type in new[] { SeasonSeries.PostSeason_C, SeasonSeries.PostSeason_B, SeasonSeries.PostSeason_A, SeasonSeries.PostSeason_S })   // the bracket's series only
                Assert.Equal(SeasonPostSeasonTBL.GetMatchDataList(1).Any(d => d.seriesType == (int)type), shown.Contains(Manage.Utility.GetString(900416 + (type - SeasonSeries.PostSeason_C))));
            foreach (int[] g in games) Assert.Contains(g[4] + " : " + g[5], shown);
            Person.Tap<SeasonProgressBoxUI>(nameof(SeasonProgressBoxUI.OnClickClose));
        }

        /// <summary>The all-star game started from the season main screen with the play box's tab given: an auto tab
        /// says the game is played through, so it starts as a hand game (its start logging no error) and takes no
        /// quick ticket; switched to View at the first pitch it plays on to its result screen.</summary>
        internal static void PlayAllStar(string tab)
        {
            int tickets = Singleton<ItemManager>.Inst.GetItemCountByEffCategory((int)ITEM_EFFECT_CATEGORY.QuickTicket);
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnMatchStart));
            Person.Wait(1);
            Person.ClearLog();
            Person.Tap<SeasonMatchPlaySelectBoxUI>(tab);
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClick1stBtn));
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 20), "no match: " + Person.Shown());
            Assert.DoesNotContain("!!!--ERROR--!!!", Person.Shown());
            Match.GameManager play = Match.Instance.gameMgr;
            int frames = 0; // the person taps the screen past the line-up and player views to the first pitch
            Assert.True(Person.WaitFor(() => { if (++frames % 30 == 0) Host.Post(UnityEngine.Input.Tap); return play.GetGameState() == Match.StateType.PitchAndSteal && Person.Screen<MatchGameMenuUI>() != null; }, 60),
                "no first pitch: " + play.GetGameState() + " " + Person.Shown());
            Assert.Equal(Match.PlayModuleType.Single, play.curModuleType);
            Assert.Equal(tickets, Singleton<ItemManager>.Inst.GetItemCountByEffCategory((int)ITEM_EFFECT_CATEGORY.QuickTicket));
            Person.Tap<MatchGameMenuUI>(nameof(MatchGameMenuUI.OnClickView));
            Assert.True(Person.WaitFor(() => Person.Screen<SeasonMatchResultSceneUI>() != null, 1800), "no result: " + Person.Shown());
        }

        /// <summary>Job: before round 4 the all-star game is up: the user's all-star team (his own lineup)
        /// plays the all-stars of the other teams (the Quick tab: played through, no ticket taken), the server records it as done and pays
        /// the level's all-star bonus; the pennant race goes on with its round.</summary>
        [Fact]
        public void AllStarGameIsPlayedAndTheSeasonGoesOn()
        {
            ToTheAllStar();
            long gold = Account.point;
            Assert.True(Singleton<ItemManager>.Inst.GetItemCountByEffCategory((int)ITEM_EFFECT_CATEGORY.QuickTicket) > 0, "no ticket left");
            var tab = (Season.playType, Season.playStyle, Season.isQuickPlay); // the Quick tab the person chose for his games
            PlayAllStar(nameof(SeasonMatchPlaySelectBoxUI.OnClickTeamAutoQuickTab));
            Season.MatchPlay game = Season.GetUserMatchPlay();
            Assert.True(game.isAllStar && game.IsExitsResult());
            Assert.Equal(tab, (Season.playType, Season.playStyle, Season.isQuickPlay)); // the all-star played as Play all keeps the person's tab
            Assert.Equal(new[] { SeasonAllStarDefine.aTeamID, SeasonAllStarDefine.bTeamID }, new[] { game.awayTeamID, game.homeTeamID });
            Assert.Contains(game.awayTeam.players, p => p != null && Singleton<CardManager>.Inst.FindCard(p.uniqueID) != null); // the user's cards
            Assert.Equal(0, Account.progress.seasonAllStar);
            Assert.True(Account.point > gold, "no all-star bonus");
            int round = Account.progress.seasonRound;
            Lobby.EnterSeason();
            Assert.False(Season.isPlayAllStar);
            Assert.Equal(round + 1, Season.roundNumber);
            Assert.NotNull(Season.GetUserMatchPlay());
            Lobby.Enter();
        }

        /// <summary>A new season's quick plays (and derby) up to the all-star game.</summary>
        static void ToTheAllStar()
        {
            SeasonTests.GetTickets(6); // one left after the quick plays to the all-star
            SeasonTests.EnterNewSeason();
            for (int i = 0; i < 6 && !Season.isPlayAllStar; i++)
            {
                if (Season.isPlayHRDerby) HRDerbyTests.PlayDerby();
                else SeasonTests.QuickPlay();
                Lobby.EnterSeason();
            }
            Assert.True(Season.isPlayAllStar && Account.progress.seasonAllStar == 1, "no all-star game: round " + Season.roundNumber);
        }

        /// <summary>Rule: an all-star game left mid-way is taken up by "Continue game" as the all-star game (the
        /// user's all-star team against the other's), plays on to its result, and the season goes on with its round.</summary>
        [Fact]
        public void ALeftAllStarGameIsContinuedToItsEndAndTheSeasonGoesOn()
        {
            ToTheAllStar();
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnMatchStart));
            Person.Wait(1);
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClickAutoSimulTab));
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClick1stBtn));
            bool FirstPitch() // the person taps the screen past the line-up and player views to a pitch
            {
                int frames = 0;
                return Person.WaitFor(() => { if (++frames % 30 == 0) Host.Post(UnityEngine.Input.Tap);
                    return Person.Scene == "GamePlayScene" && Match.Instance.gameMgr.GetGameState() == Match.StateType.PitchAndSteal && Person.Screen<MatchGameMenuUI>() != null; }, 60);
            }
            Assert.True(FirstPitch(), "no match: " + Person.Shown());
            Person.Tap<MatchGameMenuUI>(nameof(MatchGameMenuUI.OnClickWatchExit));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 2), "no leave box: " + Person.Shown());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Assert.True(Person.WaitFor(() => Person.Scene == "SeasonScene", 10), "the match was not left: " + Person.Shown());
            Lobby.Enter();
            Lobby.EnterSeason();
            var tab = (Season.playType, Season.playStyle, Season.isQuickPlay); // the tab the person chose for his games
            Person.ClearLog();
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnMatchStart)); // Continue game
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 5), "no continue box: " + Person.Shown());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Assert.True(FirstPitch(), "not continued: " + Person.Thrown() + " " + Person.Shown());
            Match.GameManager play = Match.Instance.gameMgr;
            Assert.Equal(new[] { SeasonAllStarDefine.aTeamID, SeasonAllStarDefine.bTeamID }, new[] { play.awayTeam.teamInfo.teamID, play.homeTeam.teamInfo.teamID });
            Assert.True(play.awayTeam.isMyTeam, "the user's all-star team is not his side");
            Person.Tap<MatchGameMenuUI>(nameof(MatchGameMenuUI.OnClickView));
            Assert.True(Person.WaitFor(() => Person.Screen<SeasonMatchResultSceneUI>() != null, 1800), "no result: " + Person.Shown());
            Assert.True(Season.GetUserMatchPlay().isAllStar && Account.progress.seasonAllStar == 0 && Account.seasonMatch == null, "the all-star game not ended");
            Assert.Equal(tab, (Season.playType, Season.playStyle, Season.isQuickPlay)); // the continued all-star keeps it too
            int round = Account.progress.seasonRound;
            Lobby.EnterSeason();
            Assert.False(Season.isPlayAllStar);
            Assert.Equal(round + 1, Season.roundNumber);
            Lobby.Enter();
        }

        /// <summary>Rule: an all-star game of the Attack tab (from inning 1) left in its simulated bottom of 1 and
        /// continued keeps its Attack halves: the person's all-star team is away, so the first control he gets is
        /// at bat in a top half, not the pitch in the bottom.</summary>
        [Fact]
        public void AContinuedAllStarGameOfTheAttackTabHandsThePersonHisBattingHalves()
        {
            ToTheAllStar();
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnMatchStart));
            Person.Wait(1);
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClickPlayAttackTab));
            Person.Tap<Unit.SliderSelectUI>(nameof(Unit.SliderSelectUI.OnDragFinish), 0f);
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClick1stBtn));
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 10), "no match: " + Person.Shown());
            Match.GameManager game = Match.Instance.gameMgr;
            int frames = 0; // the person taps through his top of 1 (at bat) to the simulated bottom of 1
            Assert.True(Person.WaitFor(() => { if (++frames % 30 == 0 && game.curModuleType == Match.PlayModuleType.Single) Host.Post(UnityEngine.Input.Tap);
                return game.gameInfo.inningType != Match.InningType.Top && game.curModuleType == Match.PlayModuleType.SingleAI && Person.Screen<MatchGameMenuUI>() != null; }, 900),
                "no simulated bottom of 1: " + game.curModuleType + " in " + game.gameInfo.inning + " " + Person.Shown());
            game = SeasonPlayTests.LeaveAndContinue();
            Assert.True(Person.WaitFor(() => { if (++frames % 30 == 0 && game.curModuleType == Match.PlayModuleType.Single) Host.Post(UnityEngine.Input.Tap);
                return (game.attackTeam.isControl || game.defenseTeam.isControl) && game.GetGameState() == Match.StateType.PitchAndSteal || game.GetGameState() == Match.StateType.GameEnd; }, 900),
                "the person never takes over: " + game.curModuleType + " in " + game.gameInfo.inning + " " + Person.Shown());
            Assert.True(game.attackTeam.isControl && game.gameInfo.inningType == Match.InningType.Top,
                "the first control is " + (game.attackTeam.isControl ? "at bat" : game.defenseTeam.isControl ? "the pitch" : "none") + " in the " + game.gameInfo.inningType + " of " + game.gameInfo.inning);
            Lobby.Enter();
        }

        /// <summary>Rule: the bracket of the table. The first series is seed 3 against seed 4 (seed 3 at home
        /// first); it ends as soon as one side has the wins it needs; its winner takes seed 3's place
        /// against seed 2, and even wins after the last round send the better pennant seed on.</summary>
        [Fact]
        public void BracketSendsTheSeriesWinnerOnAndEvenSeriesToTheBetterSeed()
        {
            Lobby.Enter();
            SeasonManager mgr = new SeasonManager();
            mgr.Initialize(Season.config);
            mgr.Start(2017, 1, 101, 0, true);
            int[] seed = new int[5];
            for (int i = 1; i <= 4; i++) { seed[i] = mgr.teamMgr.teams[4 - i].teamID; mgr.teamMgr.teams[4 - i].SetSeedNo(i); }
            Assert.True(mgr.ApplyPostSeason());
            Season.PostSeason ps = mgr.postSeason;
            Assert.True(ps.IsSeriesEnding(SeasonSeries.PostSeason_C)); // not in a 4-team bracket
            Assert.False(ps.IsSeriesEnable(SeasonSeries.PostSeason_A));
            Season.PostSeasonSchedule b = ps.FindSchedule(SeasonSeries.PostSeason_B);
            Assert.Equal(new[] { seed[3], seed[4] }, new[] { b.matches[0].homeTeamID, b.matches[0].awayTeamID });
            foreach (Season.MatchInfo m in b.matches.Take(2)) m.Result(m.awayTeamID == seed[4] ? 5 : 1, m.awayTeamID == seed[4] ? 1 : 5); // seed 4 wins twice
            Assert.True(ps.IsSeriesEnding(SeasonSeries.PostSeason_B));
            Assert.Null(b.GetNextMatch());
            Assert.Equal(seed[4], ps.GetTeamIDByResult(SeasonSeries.PostSeason_B, 1));

            Assert.True(mgr.ApplyNextSeries(SeasonSeries.PostSeason_A));
            Season.PostSeasonSchedule a = ps.FindSchedule(SeasonSeries.PostSeason_A);
            Assert.Equal(new[] { seed[2], seed[4] }, new[] { a.matches[0].homeTeamID, a.matches[0].awayTeamID });
            a.matches[0].Result(3, 2); // the B winner (away) wins, seed 2 wins, then a draw
            a.matches[1].Result(4, 1);
            Assert.False(ps.IsSeriesEnding(SeasonSeries.PostSeason_A));
            a.matches[2].Result(2, 2);
            Assert.Equal(seed[2], ps.GetTeamIDByResult(SeasonSeries.PostSeason_A, 1));
            Assert.True(mgr.ApplyNextSeries(SeasonSeries.PostSeason_S));
            Assert.True(ps.FindSchedule(SeasonSeries.PostSeason_S).IsMatchTeam(seed[1], seed[2]));
        }
    }
}
