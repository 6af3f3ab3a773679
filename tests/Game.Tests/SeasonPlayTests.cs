using System.Linq;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The season played: a quick play of several games run one after another to their
    /// results, the standings box of the season the server keeps, and the person's own pitch.
    /// </summary>
    public class SeasonPlayTests
    {
        static SeasonManager Season => Singleton<SeasonManager>.Inst;

        /// <summary>A quick play of several games chosen on the play selection's ticket slider, from the
        /// season main screen; waits until the run is over (the person's screen is the season main
        /// screen again, nothing playing).</summary>
        internal static void QuickRun(int games)
        {
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnMatchStart));
            Person.Wait(1);
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClickTeamAutoQuickTab));
            Unit.SliderSelectUI slider = Person.Screen<Unit.SliderSelectUI>();
            Assert.True(slider.max >= games, "tickets to choose: " + slider.max);
            Person.Tap<Unit.SliderSelectUI>(nameof(Unit.SliderSelectUI.OnDragFinish), (games - slider.min) / (float)(slider.max - slider.min)); // the slider dragged to the games
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClick1stBtn));
            Assert.True(Person.WaitFor(() => Singleton<Season.AutoPlayer>.Inst.isPlaying, 10), "no quick run: " + Person.Shown());
            bool ended = Person.WaitFor(() => !Singleton<Season.AutoPlayer>.Inst.isPlaying && Person.Screen<SeasonMainInfoUI>() != null && Person.Screen<WaitingUI>() == null, 240);
            int round;
            lock (Lobby.Server.gate) round = SeasonTests.ServerAccount().progress.seasonRound;
            Assert.True(ended, "the run did not end on the season screen, round " + round + ": " + Person.Shown());
            Lobby.Settle();
        }

        /// <summary>Job: quick play of two games (the rounds before the derby day of the schedule)
        /// chosen on the play selection's ticket slider plays the two rounds one after another, each
        /// to its result on the server, with a ticket each; the run pages through the second's
        /// result too and ends on the season main screen with the derby day up.</summary>
        [Fact]
        public void QuickPlayOfTwoGamesPlaysTwoResults()
        {
            SeasonTests.GetTickets(2);
            SeasonTests.EnterNewSeason();
            int tickets = Singleton<ItemManager>.Inst.GetItemCountByEffCategory((int)ITEM_EFFECT_CATEGORY.QuickTicket);
            QuickRun(2);
            lock (Lobby.Server.gate)
            {
                Assert.Equal(2, SeasonTests.ServerAccount().progress.seasonRound);
                GameServer.ModeProgress p = SeasonTests.ServerAccount().progress;
                Assert.Equal(2, p.seasonWin + p.seasonLose + p.seasonDraw);
            }
            Assert.Equal(tickets - 2, Singleton<ItemManager>.Inst.GetItemCountByEffCategory((int)ITEM_EFFECT_CATEGORY.QuickTicket));
            Assert.True(Season.roundNumber == 3 && Season.isPlayHRDerby, "round " + Season.roundNumber + ", derby " + Season.isPlayHRDerby);
            Assert.Null(Person.Screen<SeasonProgressBoxUI>()); // the standings open when asked for
            Lobby.Enter();
        }

        /// <summary>Job: a quick play of two games left for the lobby after its first result ends
        /// there: back in the season nothing plays by itself, the second round waits for the person.</summary>
        [Fact]
        public void QuickPlayLeftForTheLobbyEndsTheRun()
        {
            SeasonTests.GetTickets(2);
            SeasonTests.EnterNewSeason();
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnMatchStart));
            Person.Wait(1);
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClickTeamAutoQuickTab));
            Unit.SliderSelectUI slider = Person.Screen<Unit.SliderSelectUI>();
            Person.Tap<Unit.SliderSelectUI>(nameof(Unit.SliderSelectUI.OnDragFinish), 1f / (slider.max - slider.min));
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClick1stBtn));
            Assert.True(Person.WaitFor(() => { lock (Lobby.Server.gate) return SeasonTests.ServerAccount().progress.seasonRound == 1 && Person.Screen<SeasonMatchResultSceneUI>() != null; }, 60), "no first result: " + Person.Shown());
            Lobby.Home();
            Assert.False(Singleton<Season.AutoPlayer>.Inst.isPlaying);
            Lobby.EnterSeason();
            Person.Wait(10);
            lock (Lobby.Server.gate) Assert.Equal(1, SeasonTests.ServerAccount().progress.seasonRound);
            Assert.NotNull(Person.Screen<SeasonMainInfoUI>());
            Lobby.Enter();
        }

        /// <summary>Job: after a round played the standings box (the season screen's progress button)
        /// shows a row a team with the wins, losses and draws the server keeps, and the round's
        /// matches with their scores.</summary>
        [Fact]
        public void StandingsBoxShowsTheServersRanking()
        {
            SeasonTests.GetTickets(1);
            SeasonTests.EnterNewSeason();
            SeasonTests.QuickPlay();
            Lobby.EnterSeason();
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnSeasonProgressInfo));
            Lobby.Settle();
            SeasonProgressBoxUI box = Person.Screen<SeasonProgressBoxUI>();
            Assert.NotNull(box);
            var rows = box.GetComponentsInChildren<SeasonPennantRaceProgressRankUI>(false);
            GameServer.Account account = SeasonTests.ServerAccount();
            var records = rows.Select(row => row.GetComponentsInChildren<UILabel>(false).Select(l => l.text).ToList()).ToList();
            int[] first;
            lock (Lobby.Server.gate)
            {
                Assert.Equal(account.seasonStandings.Count, rows.Length);
                foreach (int team in account.seasonStandings.Keys)
                {
                    int[] st = account.seasonStandings[team];
                    Assert.Contains(records, texts => texts.Contains(st[0] + "-" + st[1] + "-" + st[2]) && texts.Contains(Manage.Utility.GetTeamNameFromID(team == GameServer.SeasonHandlers.TeamID(account.teamNo) ? Season.userTeamID : team, Config.isCYVERA ? UnitEnum.Language.English : UnitEnum.Language.Korean, UnitEnum.Length.Full)));
                }
                first = account.seasonGames.First(g => g[0] == 1);
            }
            string shown = string.Join(" | ", box.GetComponentsInChildren<UILabel>(false).Select(l => l.text));
            Assert.True(shown.Contains(first[3] + " : " + first[4]), first[3] + " : " + first[4] + " not in " + shown);
            Lobby.Enter();
        }

        /// <summary>Job: after a round played the season screen's award pages show the season's
        /// leaders from the records the server keeps: the other teams' starters who won the round's
        /// games on the wins page, and the batter with the most hits with his hits; the award box shows the same pages,
        /// the leader of each on his card.</summary>
        [Fact]
        public void AwardPagesShowTheSeasonsLeadersAfterAGame()
        {
            SeasonTests.GetTickets(1);
            SeasonTests.EnterNewSeason();
            SeasonTests.QuickPlay();
            Lobby.EnterSeason();
            GameServer.Account account = SeasonTests.ServerAccount();
            System.Collections.Generic.List<int> winners;
            lock (Lobby.Server.gate)
            {
                int me = GameServer.SeasonHandlers.TeamID(account.teamNo);
                winners = account.seasonGames.Select(g => g[3] > g[4] ? (g[1], g[5]) : g[4] > g[3] ? (g[2], g[6]) : (me, 0)).Where(w => w.Item1 != me).Select(w => w.Item2).OrderBy(u => u).ToList();
            }
            Assert.Equal(winners, Season.playerRecRanking.GetTopPlayers(UnitEnum.PlayerRecord.P_Win, false, 5).Where(t => !t.isUserTeam).Select(t => t.record.subID).OrderBy(u => u));
            var hits = Season.playerRecRanking.GetTopPlayers(UnitEnum.PlayerRecord.B_HIT, true, 5);
            Assert.NotEmpty(hits);
            SeasonMainAwardPlayerItemUI[] pages = Person.Screen<SeasonMainAwardPlayerUI>().GetComponentsInChildren<SeasonMainAwardPlayerItemUI>(false);
            Assert.Equal(15, pages.Length);
            SeasonMainAwardPlayerItemUI hitPage = pages[8]; // seven pitchers' pages, then AVG, H
            Assert.NotEmpty(hitPage.GetComponentsInChildren<Unit.PlayerBaseUI>(false));
            Assert.Contains(((BatterRecord)hits[0].record).HIT.ToString(), hitPage.GetComponentsInChildren<UILabel>(false).Select(l => l.text));
            // the award box shows the same pages
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnSeasonAwardBox));
            pages = Person.Screen<SeasonAwardBoxUI>().GetComponentsInChildren<SeasonMainAwardPlayerItemUI>(false);
            Assert.True(pages.Length == 15, "the award box shows " + pages.Length + " pages");
            Assert.Contains(((BatterRecord)hits[0].record).HIT.ToString(), pages[8].GetComponentsInChildren<UILabel>(false).Select(l => l.text));
            // and the leader on its card
            string leader = global::Season.Utility.GetPlayerBase(hits[0].record).name;
            string card = string.Join(" | ", pages[8].GetComponentsInChildren<PlayerCardUI>(false).SelectMany(c => c.GetComponentsInChildren<UILabel>(false)).Select(l => l.name + ": " + l.text));
            Assert.True(card.Contains(": " + leader + " |") || card.EndsWith(": " + leader), "the leader's card shows no " + leader + ": " + card);
            Lobby.Enter();
        }

        /// <summary>Job: in a season game played by hand the person chooses a pitch type of the
        /// pitcher's and throws: the pitch leaves the hand as that pitch, flies and is called or hit,
        /// and nothing throws on the way.</summary>
        [Fact]
        public void HandPlayedPitchLeavesThePitchersHandWithoutAThrow()
        {
            // the slider at the first inning: the box keeps the inning an earlier game was played from
            Match.GameManager game = PlayAllFrom(1);
            int frames = 0; // the person taps the screen past the line-up and player views
            Assert.True(Person.WaitFor(() => { if (++frames % 30 == 0) Host.Post(UnityEngine.Input.Tap); return game.GetGameState() == Match.StateType.PitchAndSteal && game.defenseTeam.isControl
                && Person.Screen<MatchPitcherUI>() != null && Person.Screen<MatchPitcherUI>().button_Pitch.gameObject.activeInHierarchy; }, 60),
                "the person does not pitch: " + game.GetGameState() + " " + Person.Shown());
            Match.PlayerStatus status = game.defenseTeam.pitcher.playerStatus;
            int pitch = Enumerable.Range(0, (int)PitchType.Max).Last(i => status.GetPitchID((PitchType)i) > 0);
            Person.Tap<MatchPitcherUI>(nameof(MatchPitcherUI.OnSelectPitch), pitch);
            Person.Tap<MatchPitcherUI>(nameof(MatchPitcherUI.OnReleasePitching));
            Assert.Equal(status.GetPitchID((PitchType)pitch), game.gameInfo.pitchID);
            Assert.True(Person.WaitFor(() => game.GetGameState() == Match.StateType.Throw || game.GetGameState() == Match.StateType.ThrowEnd || game.GetGameState() == Match.StateType.Hit, 10),
                "the pitch did not fly: " + game.GetGameState());
            Assert.True(Person.WaitFor(() => game.GetGameState() == Match.StateType.PitchAndSteal || game.GetGameState() == Match.StateType.TurnEnd, 30), "the pitch was not called: " + game.GetGameState());
            Assert.True(Person.Thrown() == "", "the screen threw: " + Person.Thrown());
        }

        /// <summary>A new season's first game started with Play all, the inning slider (1 to 9) at the inning given.</summary>
        static Match.GameManager PlayAllFrom(int inning)
        {
            SeasonTests.EnterNewSeason();
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnMatchStart));
            Person.Wait(1);
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClickPlayAllTab));
            Person.Tap<Unit.SliderSelectUI>(nameof(Unit.SliderSelectUI.OnDragFinish), (inning - 1) / 8f);
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClick1stBtn));
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 10), "no match: " + Person.Shown());
            return Match.Instance.gameMgr;
        }

        /// <summary>The season game on the screen left from the match menu (its leave box's OK) and taken up again
        /// from the season screen (the continue box's OK): the continued game, its module set.</summary>
        internal static Match.GameManager LeaveAndContinue()
        {
            Person.Tap<MatchGameMenuUI>(nameof(MatchGameMenuUI.OnClickWatchExit));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 2), "no leave box: " + Person.Shown());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Assert.True(Person.WaitFor(() => Person.Screen<SeasonMainInfoUI>() != null, 10), "the match was not left: " + Person.Shown());
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnMatchStart)); // the continue box
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 2), "no continue box: " + Person.Shown());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene" && Match.Instance.gameMgr.curModuleType != Match.PlayModuleType.Max, 10), "not continued: " + Person.Shown());
            return Match.Instance.gameMgr;
        }

        /// <summary>Job: Play all with the inning slider at 2 (play from inning 2): the first inning runs
        /// simulated, both sides on the AI, and the person takes his side over at the second inning.</summary>
        [Fact]
        public void PlayFromInningTwoSimulatesTheFirstAndHandsOverAtTheSecond()
        {
            Match.GameManager game = PlayAllFrom(2);
            Assert.True(Person.WaitFor(() => game.curModuleType != Match.PlayModuleType.Max, 10), "no module");
            Assert.Equal(Match.PlayModuleType.SingleAI, game.curModuleType);
            int frames = 0; // the person taps the screen past the views of his half; the first pitch of his is at the second inning
            bool mine = Person.WaitFor(() =>
            {
                if (++frames % 30 == 0 && game.curModuleType == Match.PlayModuleType.Single) Host.Post(UnityEngine.Input.Tap);
                return (game.attackTeam.isControl || game.defenseTeam.isControl) && game.GetGameState() == Match.StateType.PitchAndSteal;
            }, 900);
            Assert.True(mine, "the person never takes over: " + game.curModuleType + " in " + game.gameInfo.inning + " " + Person.Shown());
            Assert.Equal(2, game.gameInfo.inning);
            Assert.Equal(Match.InningType.Top, game.gameInfo.inningType);
            Assert.Equal(Match.PlayModuleType.Single, game.curModuleType);
            Lobby.Enter();
        }

        /// <summary>Job: Play all with the inning slider at 3, left from the match menu in the simulated second
        /// inning and continued from the season screen: the rest of the game before the third inning runs
        /// simulated, and the person takes his side over at the third inning, as in the started game.</summary>
        [Fact]
        public void ContinuedGameFromInningNHandsOverAtN()
        {
            Match.GameManager game = PlayAllFrom(3);
            Assert.True(Person.WaitFor(() => game.gameInfo.inning == 2 && Person.Screen<MatchGameMenuUI>() != null, 600), "no second inning: " + game.gameInfo.inning + " " + Person.Shown());
            game = LeaveAndContinue();
            int frames = 0;
            bool mine = Person.WaitFor(() =>
            {
                if (++frames % 30 == 0 && game.curModuleType == Match.PlayModuleType.Single) Host.Post(UnityEngine.Input.Tap);
                return (game.attackTeam.isControl || game.defenseTeam.isControl) && game.GetGameState() == Match.StateType.PitchAndSteal || game.GetGameState() == Match.StateType.GameEnd;
            }, 900);
            Assert.True(mine && game.GetGameState() == Match.StateType.PitchAndSteal, "the person never takes over: " + game.curModuleType + " in " + game.gameInfo.inning + " " + Person.Shown());
            Assert.Equal(3, game.gameInfo.inning);
            Assert.Equal(Match.InningType.Top, game.gameInfo.inningType);
            Lobby.Enter();
        }

        /// <summary>Job: a season game of the Play tab switched to View from the match menu at the first
        /// pitch plays on by itself as a live game, both sides on the AI, with no tap of the person's, to
        /// its result; the AI's swings meet the ball, so the game's record holds hits.</summary>
        [Fact]
        public void SeasonGameSwitchedToViewPlaysOnToItsResultWithHits()
        {
            using var random = Person.FixedRandom(20);
            SeasonTests.EnterNewSeason();
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnMatchStart));
            Person.Wait(1);
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClickPlayAllTab));
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClick1stBtn));
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 10), "no match: " + Person.Shown());
            Match.GameManager game = Match.Instance.gameMgr;
            int frames = 0; // the person taps the screen past the line-up and player views to the first pitch
            Assert.True(Person.WaitFor(() => { if (++frames % 30 == 0) Host.Post(UnityEngine.Input.Tap); return game.GetGameState() == Match.StateType.PitchAndSteal && Person.Screen<MatchGameMenuUI>() != null; }, 60),
                "no first pitch: " + game.GetGameState() + " " + Person.Shown());
            Person.Tap<MatchGameMenuUI>(nameof(MatchGameMenuUI.OnClickView));
            Assert.True(Person.WaitFor(() => game.curModuleType == Match.PlayModuleType.SingleView, 5), "not View: " + game.curModuleType);
            // from here the person only watches
            Assert.True(Person.WaitFor(() => Person.Screen<GameResultUI>() != null, 1800), "no result: " + game.GetGameState() + " " + Person.Shown());
            Match.GameScore score = game.gameInfo.gameScore;
            Assert.True(score.awayRecord.hits + score.homeRecord.hits > 0, "a game with no hits: " + score.awayScore + ":" + score.homeScore + " in " + game.gameInfo.inning);
            Assert.True(Person.Thrown() == "", "the screen threw: " + Person.Thrown());
            Lobby.Enter();
        }

        /// <summary>Job: a season game of the Play tab played by hand: the person throws each pitch of
        /// his pitcher and swings when the AI's pitch comes into the batting zone; the runs that
        /// cross the plate, his side's or the AI's, go up on the score board. Left in play, the match
        /// goes on after a restart at the batter and count it was left at.</summary>
        [Fact]
        public void HandPlayedGameCountsTheRunsOfThePersonsPitchesAndSwings()
        {
            using var random = Person.FixedRandom(20);
            SeasonTests.EnterNewSeason();
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnMatchStart));
            Person.Wait(1);
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClickPlayAllTab));
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClick1stBtn));
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 10), "no match: " + Person.Shown());
            Match.GameManager game = Match.Instance.gameMgr;
            int frames = 0, pitches = 0, hits = 0, crossed = 0, runs = 0;
            Match.StateType last = Match.StateType.None;
            var timings = new System.Collections.Generic.Dictionary<Match.SwingTiming, string>();
            bool done = Person.WaitFor(() =>
            {
                Match.StateType now = game.GetGameState();
                if (last == Match.StateType.Score && now != last) { runs += crossed; crossed = 0; }
                last = now;
                if (++frames % 30 == 0) Host.Post(UnityEngine.Input.Tap);   // past the line-up, player views and directions
                MatchPitcherUI pitcher = Person.Screen<MatchPitcherUI>();
                if (now == Match.StateType.PitchAndSteal && game.defenseTeam.isControl && pitcher != null && pitcher.button_Pitch.gameObject.activeInHierarchy && frames % 10 == 0)
                    Host.Post(() => { pitcher.OnSelectPitch(0); pitcher.OnReleasePitching(); ++pitches; });
                // once, a swing as the ball leaves the hand: it misses, and the timing label shows
                if (now == Match.StateType.Throw && game.attackTeam.isControl && !game.gameInfo.isSwing && Person.Screen<MatchBatterUI>() != null && timings.Count == 0 && HomerunTests.ZoneRatio() < 0f)
                    Host.Post(() => Person.Screen<MatchBatterUI>().OnSwing());
                if (now == Match.StateType.Throw && game.attackTeam.isControl && !game.gameInfo.isSwing && Person.Screen<MatchBatterUI>() != null && HomerunTests.ZoneRatio() >= 0f && HomerunTests.ZoneRatio() <= 1f)
                    Host.Post(() => { Person.Screen<MatchBatterUI>().OnSwing(); if (game.gameInfo.isHit) ++hits; });
                if (now == Match.StateType.Score) crossed = game.playerMgr.runnerMgr.GetScoreRunner();
                GameSwingTimingUI timing = Person.Screen<GameSwingTimingUI>();
                if (timing != null && game.gameInfo.isSwing && (now == Match.StateType.ThrowEnd || now == Match.StateType.TurnEnd)) timings[game.gameInfo.swingTiming] = ((UILabel)typeof(GameSwingTimingUI).GetField("label_Timing", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(timing)).text;
                return runs > 0 && hits > 0 && pitches > 0 && now == Match.StateType.PitchAndSteal || now == Match.StateType.GameEnd;
            }, 900);
            Assert.True(done && runs > 0 && hits > 0 && pitches > 0, "pitches " + pitches + ", hits " + hits + ", runs " + runs + ": " + game.GetGameState() + " " + Person.Shown());
            // after each swing the timing label says how early or late it was: before Normal early,
            // Normal on time, after it late, and the outer steps "very"
            Assert.True(timings.Count > 0, "no swing timing shown");
            foreach (var t in timings)
            {
                string word = t.Key < Match.SwingTiming.Normal ? "early" : t.Key > Match.SwingTiming.Normal ? "late" : "Perfect";
                Assert.True(t.Value.Contains(word, System.StringComparison.OrdinalIgnoreCase), t.Key + " reads " + t.Value);
                Assert.Equal(t.Key == Match.SwingTiming.VeryFast || t.Key == Match.SwingTiming.VerySlow, t.Value.StartsWith("Very"));
            }
            Assert.Equal(runs, game.gameInfo.awayScore + game.gameInfo.homeScore);
            Assert.True(Person.Thrown() == "", "the screen threw: " + Person.Thrown());

            // the person pitches on until his pitcher is to throw with an out and a count on the board, and
            // leaves the match there; the game and the server started again (from the device and the
            // accounts as they are saved) take the match up at that batter and count
            Assert.True(Person.WaitFor(() =>
            {
                if (++frames % 30 == 0) Host.Post(UnityEngine.Input.Tap);
                MatchPitcherUI p = Person.Screen<MatchPitcherUI>();
                bool pitch = game.GetGameState() == Match.StateType.PitchAndSteal && game.defenseTeam.isControl && p != null && p.button_Pitch.gameObject.activeInHierarchy;
                if (pitch && game.gameInfo.outCount > 0 && game.gameInfo.ballCount + game.gameInfo.strikeCount > 0) return true;
                if (pitch && frames % 10 == 0) Host.Post(() => { p.OnSelectPitch(0); p.OnReleasePitching(); });
                return false;
            }, 600), "the person does not pitch: " + Person.Shown());
            string batter = game.attackTeam.curBatter.playerBase.name, count = game.gameInfo.ballCount + "-" + game.gameInfo.strikeCount,
                outs = game.gameInfo.outCount.ToString(), score = game.gameInfo.awayScore + ":" + game.gameInfo.homeScore;
            string bar = Person.Labels<GameBottomUI>();   // the bottom bar follows the match's count and outs
            Assert.True(bar.Contains("label_Count: " + count) && bar.Contains("label_Out: " + outs), count + ", " + outs + " out: " + bar);
            Lobby.Enter();
            string shown = Person.Restart("season-restart", "wait 20;click LoginSceneUI.OnClick_EnterGame;wait 5;click MainMenuSceneUI.OnPlayMode;wait 3;click GameModeItemUI.OnSeason;wait 6;show SeasonMatchPlayingStateUI;click SeasonMainInfoUI.OnMatchStart;wait 3;"
                + "click MessageBoxUI.OnOk;wait 8;tap;wait 1;tap;wait 1;show GameNameCardUI;show GameBottomUI;tap;wait 1;show GameNameCardUI;show GameBottomUI;quit", out _);
            Assert.True(shown.Contains("NameCardUI/label_Name: " + batter) && shown.Contains("BottomUI/label_Count: " + count) && shown.Contains("BottomUI/label_Out: " + outs)
                && shown.Contains("label_MatchScore: " + score),
                batter + " at " + count + ", " + outs + " out, " + score + " not taken up: " + string.Join("\n", shown.Split('\n').Where(l => l.Contains("label_") || l.StartsWith("scene:") || l.StartsWith("show:"))));
        }
    }
}
