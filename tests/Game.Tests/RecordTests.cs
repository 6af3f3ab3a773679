using System;
using System.Linq;
using Match;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// What the games leave behind: a versus game's score, result and rank point in the
    /// versus history and rank screens, its players' lines in the integrated records, the rank point
    /// rule, and a turn versus turn's reward computed from the inning played.
    /// </summary>
    [Collection("Survival run")]
    public class RecordTests
    {
        /// <summary>Job: a one-inning versus simulation is played; the versus history then lists that
        /// game (opponent, score, result, rank point), its ranking the team, and the integrated records
        /// of the mode show its result and its starter's pitching line.</summary>
        [Fact]
        public void AVersusGameShowsInTheHistoryAndTheRecords()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeItemUI>(nameof(GameModeItemUI.OnVersusSimul));
            Assert.True(Person.WaitFor(() => Person.Scene == "VersusScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            GameServer.Account account = Lobby.Account;
            int[] before;
            System.Collections.Generic.Dictionary<int, int> pitched;
            lock (Lobby.Server.gate)
            {
                before = (int[])account.Record("versus1").Clone();
                pitched = account.Lines(true, "versus1").ToDictionary(e => e.Key, e => e.Value[0]);
            }
            Assert.Single(Host.ActiveBehaviours().OfType<VersusModeDetailInfoUI>());
            Person.Tap<VersusModeDetailInfoUI>(nameof(VersusModeDetailInfoUI.OnClick_ChangeRule_Inn1));
            Lobby.Settle();
            // the team at 0 points, in the lowest class (no class below to be demoted to): a rank match, whose result shows the point panel
            lock (Lobby.Server.gate) account.progress.simulRankPoint = 0;
            Person.Tap<VersusModeSceneUI>(nameof(VersusModeSceneUI.OnClickInGameStart));
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 40), "no match: " + Person.Shown());
            Assert.True(Person.WaitFor(() => Person.Scene == "VersusScene" && Person.Screen<VersusMatchResultSceneUI>() != null, 240), "no result: " + Person.Shown());
            // the point panel holds the team's points after the match
            string points;
            lock (Lobby.Server.gate) points = "label_Point: " + Manage.Utility.GetMoneyText(account.progress.simulRankPoint) + "P";
            Assert.True(Person.WaitFor(() => Host.ActiveBehaviours().OfType<MatchResultVsPointGradeUI>().Any(u => u.GetComponentsInChildren<UILabel>(false).Any(l => l.name + ": " + l.text == points)), 5),
                "the point panel shows no " + points + ": " + string.Join(" | ", Host.ActiveBehaviours().OfType<MatchResultVsPointGradeUI>().SelectMany(u => u.GetComponentsInChildren<UILabel>(false)).Select(l => l.name + ": " + l.text)));
            Assert.DoesNotContain("Money: ", Person.Labels<VersusMatchResultSceneUI>());   // no win streak stopped: no bounty
            GameScore score = Singleton<VersusManager>.Inst.matchDataMgr.gameResult.gameScore;
            byte result = (byte)(score.awayScore > score.homeScore ? 1 : score.awayScore < score.homeScore ? 0 : 2);

            // the history: the rank box, then its record tab
            Person.Tap<VersusMatchResultViewUI>(nameof(VersusMatchResultViewUI.OnClickExit));
            Assert.True(Person.WaitFor(() => Person.Screen<VersusModeSceneUI>() != null, 10), "not back: " + Person.Shown());
            Lobby.Settle();
            Assert.True(Person.Screen<MainBottomUI>() != null, "no back button after the match: " + Person.Shown());
            Person.Tap<VersusModeSceneUI>(nameof(VersusModeSceneUI.OnClickRecordHistory));
            Lobby.Settle();
            // the box's title names its page in words: the class ranking, then the mode's record
            Func<string> title = () => ((UILabel)typeof(VersusHistoryBoxUI).GetField("label_Title", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Person.Screen<VersusHistoryBoxUI>())).text;
            Assert.Equal(Manage.Utility.GetString(912261), title());
            Person.Tap<VersusHistoryBoxUI>(nameof(VersusHistoryBoxUI.OnClickRecordTab));
            Lobby.Settle();
            Assert.Equal(Manage.Utility.GetStringFormat(912265, Manage.Utility.GetString(912012)), title());
            VersusInfo info = Singleton<VersusManager>.Inst.GetVersusInfo(Versus.eModeType.Simulation);
            Versus.MatchPoint last = info.vsHistory.matchResultPoints.Last();
            Assert.True(last.homeScore == score.homeScore && last.awayScore == score.awayScore && last.result == result,
                "history " + last.awayScore + ":" + last.homeScore + " (" + last.result + ") for the game " + score.awayScore + ":" + score.homeScore);
            lock (Lobby.Server.gate)
            {
                Assert.Equal(account.progress.simulRankPoint, last.rankPoint);
                Assert.Equal(info.vsHistory.myRankPoint, account.progress.simulRankPoint);
            }
            Assert.Contains(Host.ActiveBehaviours(), mb => mb is VersusLatesMatchListItemUI);
            // the weekly ranking lists the team that played at its points, at 0 too (as losses leave it)
            lock (Lobby.Server.gate) account.progress.simulRankPoint = 0;
            Person.Tap<VersusHistoryBoxUI>(nameof(VersusHistoryBoxUI.OnClickRankTab), (int)Versus.eRankKind.UserRank);
            Lobby.Settle();
            Assert.Contains(Person.Screen<VersusHistoryBoxUI>().rankList.userRankList, r => r.userTeamName == Lobby.TeamName && r.rankPoint == 0);
            int prevRank;
            lock (Lobby.Server.gate) prevRank = account.versusPrevRank[1];
            Assert.Contains("label_PrevRank: " + (prevRank > 0 ? Manage.Utility.GetStringFormat(913061, Manage.Utility.GetMoneyText(prevRank)) : Manage.Utility.GetString(913062)), Person.Labels<VersusHistoryBoxUI>());   // its rank last week, "-" for none
            // the win streak ranking lists it at its best streak, not its points
            int best;
            lock (Lobby.Server.gate) best = account.Record("versus1")[4] = Math.Max(1, account.Record("versus1")[4]);
            Person.Tap<VersusHistoryBoxUI>(nameof(VersusHistoryBoxUI.OnClickRankTab), (int)Versus.eRankKind.MaxSuccessive);
            Lobby.Settle();
            Assert.Contains(Person.Screen<VersusHistoryBoxUI>().rankList.userRankList, r => r.userTeamName == Lobby.TeamName && r.rankPoint == best);
            Person.Tap<VersusHistoryBoxUI>(nameof(VersusHistoryBoxUI.OnClickClose));

            // the versus main screen (the link to versus, AppMove 520 0): a row per mode naming it, with its points and record;
            // the simulation row's rule buttons set the mode's rule, its history button opens the ranking box, its roster
            // button asks to play with the other roster
            Host.Post(() => AppMove.Action(520, 0));
            Assert.True(Person.WaitFor(() => Person.Screen<VersusMainSceneUI>() != null, 10), "no versus main screen: " + Person.Shown());
            Lobby.Settle();
            VersusMainListItem[] modeRows = Host.ActiveBehaviours().OfType<VersusMainListItem>().ToArray();
            string rowsShown = string.Join(" / ", modeRows.Select(r => string.Join(" | ", r.GetComponentsInChildren<UILabel>(false).Select(l => l.name + ": " + l.text))));
            VersusMainListItem simRow = modeRows.FirstOrDefault(r => r.GetComponentsInChildren<UILabel>(false).Any(l => l.name + ": " + l.text == "label_Mode: " + Manage.Utility.GetString(912012)));
            Assert.True(simRow != null && modeRows.Any(r => r.GetComponentsInChildren<UILabel>(false).Any(l => l.name + ": " + l.text == "label_Mode: " + Manage.Utility.GetString(912013))), "the rows name no mode: " + rowsShown);
            Assert.Contains("label_Point: " + info.rateInfo.currSeasonCurrPoint, simRow.GetComponentsInChildren<UILabel>(false).Select(l => l.name + ": " + l.text));
            foreach (Versus.eInningType inning in new[] { Versus.eInningType.Inning9, Versus.eInningType.Inning1 })
            {
                Host.Post(inning == Versus.eInningType.Inning9 ? simRow.OnClick_ChangeRule_Inn9 : simRow.OnClick_ChangeRule_Inn1);
                Assert.True(Person.WaitFor(() => info.inningType == inning, 5), "the rule button left the mode at " + info.inningType);
            }
            Host.Post(simRow.OnClickHistory);
            Assert.True(Person.WaitFor(() => Person.Screen<VersusHistoryBoxUI>() != null, 10), "the history button opens no ranking: " + Person.Shown());
            Person.Tap<VersusHistoryBoxUI>(nameof(VersusHistoryBoxUI.OnClickClose));
            Host.Post(simRow.OnClickRosterChange);
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null && Person.Labels<MessageBoxUI>().Contains(Manage.Utility.GetString(911151)), 5), "the roster button asks nothing: " + Person.Shown());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));

            // the integrated records of the simulation mode
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeSelectUI>(nameof(GameModeSelectUI.OnClickIntegrationRecord));
            Assert.True(Person.WaitFor(() => Person.Scene == "IntegrationRecordScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            Person.Tap<IntegrationRecordSceneUI>(nameof(IntegrationRecordSceneUI.OnClickSimul));
            Lobby.Settle();
            var mode = Singleton<IntegrationRecordManager>.Inst.Get((int)IntegrationRecordSubScene.Type.VersusSimul);
            int[] after;
            System.Collections.Generic.KeyValuePair<int, int[]> starter;
            lock (Lobby.Server.gate)
            {
                after = (int[])account.Record("versus1").Clone();
                // the starter of the game: the card whose pitching line got the game
                starter = account.Lines(true, "versus1").First(e => e.Value[0] == (pitched.TryGetValue(e.Key, out int g) ? g : 0) + 1);
            }
            Assert.True(mode.otherRecord.winCount == after[0] && mode.otherRecord.loseCount == after[1] && mode.otherRecord.drawCount == after[2], "records screen");
            Assert.Equal(before.Take(3).Sum() + 1, after.Take(3).Sum());
            PitcherRecord line = mode.pitcherRecords.Find(p => p.uID == starter.Key);
            Assert.True(line != null && line.GetRecord(PitcherRecord.Type.Game) == starter.Value[0], "no pitching line of the starter");
            // the main tab lists the mode's top players of each record kind, a panel each (the first kind the
            // game's lines rank: a one-inning game may leave a side's pitcher without an out), and a tap on a
            // player opens his detail
            BestRecordRankPlayerInfoItemUI[] panels = Person.Screen<IntegrationRecordMainStepUI>().GetComponentsInChildren<BestRecordRankPlayerInfoItemUI>();
            Season.RecordTopRankers ranks = mode.recRanking.recTopRankers;
            int[] Top(BestRecordRankPlayerInfoItemUI p) => ((p.recType.ToString().StartsWith("B_") ? ranks.GetTopRankBattersOfType(p.recType, 5) : ranks.GetTopRankPitchersOfType(p.recType, 5))
                ?? new System.Collections.Generic.List<Season.TopRankerInfo>()).Select(r => r.uniqueID).ToArray();
            BestRecordRankPlayerInfoItemUI ranked = panels.FirstOrDefault(p => Top(p).Length > 0);
            int[] top = ranked == null ? new int[0] : Top(ranked);
            IntegrationRecordMainPlayerItemUI[] listed = ranked == null ? new IntegrationRecordMainPlayerItemUI[0] : ranked.GetComponentsInChildren<IntegrationRecordMainPlayerItemUI>().Where(r => r.player != null).ToArray();
            Assert.True(panels.Length == (int)SeasonBatterAwardType.B_MAX + (int)SeasonPitcherAwardType.P_MAX && top.Length > 0 && listed.Select(r => r.player.uniqueID).SequenceEqual(top),
                panels.Length + " best-record panels, the " + (ranked == null ? "none" : ranked.recType.ToString()) + " panel lists " + string.Join(" ", listed.Select(r => r.player.uniqueID)) + " of " + string.Join(" ", top));
            Host.Post(() => listed[0].OnClickDetail());   // the player's line
            Assert.True(Person.WaitFor(() => Person.Screen<PlayerDetailBoxUI>() != null, 5), "no player detail: " + Person.Shown());
            Person.Tap<PlayerDetailBoxUI>(nameof(PlayerDetailBoxUI.OnClose));
            Person.Tap<IntegrationRecordInningModeSceneUI>(nameof(IntegrationRecordInningModeSceneUI.OnClickPitcherTab));
            Assert.True(Person.Thrown() == "", "the records threw: " + Person.Thrown());
            Assert.Contains(Host.ActiveBehaviours(), mb => mb is SeasonPlayerRecordListItem);
            Lobby.Home();
        }

        /// <summary>Job: a batter's detail, records: each tab shows the line the server keeps for its mode
        /// (the season's, the action versus', the simulation versus'), the Action tab not the season's.</summary>
        [Fact]
        public void APlayersRecordTabsShowEachModesLine()
        {
            Lobby.Enter();
            PlayerBase batter = Singleton<RosterManager>.Inst.GetLineupBatters(Roster.defRosterNo)[0];
            Func<int[], int> hits = line => line[(int)BatterRecord.Type.Hit1] + line[(int)BatterRecord.Type.Hit2] + line[(int)BatterRecord.Type.Hit3] + line[(int)BatterRecord.Type.Homerun];
            int season, action, simul;
            lock (Lobby.Server.gate)
            {
                // more season hits than action ones, and a simulation hit
                GameServer.Account a = Lobby.Account;
                action = hits(a.LineOf(false, batter.uniqueID, "versus0"));
                a.AddLine(false, "season", batter.uniqueID, new[] { 1, action + 1, 0, action + 1 });
                a.AddLine(false, "versus1", batter.uniqueID, new[] { 1, 1, 0, 1 });
                season = hits(a.LineOf(false, batter.uniqueID, "season", "seasonGame"));
                simul = hits(a.LineOf(false, batter.uniqueID, "versus1"));
            }
            Lobby.Open(nameof(MainMenuSceneUI.OnTeamManageMent), "TeamManageScene");
            Person.Tap<TeamManageLobbySceneUI>(nameof(TeamManageLobbySceneUI.OnClickSceneType), TeamManageSubScene.Type.Roster_A);
            Lobby.Settle();
            Person.Tap<TeamManageLineupGroupUI>(nameof(TeamManageLineupGroupUI.OnPressCard), batter.uniqueID);
            foreach ((string tab, int h) in new[] { (nameof(PlayerDefaultInfoUI.OnSeason), season), (nameof(PlayerDefaultInfoUI.OnVersusAction), action), (nameof(PlayerDefaultInfoUI.OnVersus), simul) })
            {
                Person.Tap<PlayerDefaultInfoUI>(tab);
                Assert.True(Person.WaitFor(() => Person.Labels<PlayerDefaultInfoUI>().Contains("label_Value: " + h + " | label_Name: H |"), 5), tab + " shows not H " + h + ": " + Person.Labels<PlayerDefaultInfoUI>());
            }
            Person.Tap<PlayerDetailBoxUI>(nameof(PlayerDetailBoxUI.OnClose));
            Lobby.Home();
        }

        /// <summary>Job: the records' tabs one after another: each best-record panel shows the players the
        /// tab's mode ranks, and a rank with no player shows none (not the last tab's).</summary>
        [Fact]
        public void ARecordsTabKeepsNoRankersOfTheLastTab()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeSelectUI>(nameof(GameModeSelectUI.OnClickIntegrationRecord));
            Assert.True(Person.WaitFor(() => Person.Scene == "IntegrationRecordScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            foreach ((string tab, IntegrationRecordSubScene.Type type) in new[] { (nameof(IntegrationRecordSceneUI.OnClickSeason), IntegrationRecordSubScene.Type.Season),
                (nameof(IntegrationRecordSceneUI.OnClickAction), IntegrationRecordSubScene.Type.VersusAction), (nameof(IntegrationRecordSceneUI.OnClickSimul), IntegrationRecordSubScene.Type.VersusSimul) })
            {
                Person.Tap<IntegrationRecordSceneUI>(tab);
                Lobby.Settle();
                Season.RecordTopRankers ranks = Singleton<IntegrationRecordManager>.Inst.Get((int)type).recRanking.recTopRankers;
                foreach (BestRecordRankPlayerInfoItemUI panel in Person.Screen<IntegrationRecordMainStepUI>().GetComponentsInChildren<BestRecordRankPlayerInfoItemUI>())
                {
                    var top = (panel.recType.ToString().StartsWith("B_") ? ranks.GetTopRankBattersOfType(panel.recType, 5) : ranks.GetTopRankPitchersOfType(panel.recType, 5)) ?? new System.Collections.Generic.List<Season.TopRankerInfo>();
                    string ranked = string.Join(", ", top.Select(r => Manage.Utility.FindPlayerCard(r.uniqueID)?.name).Where(n => n != null));
                    string shown = string.Join(", ", panel.GetComponentsInChildren<Unit.PlayerBaseUI>(false).SelectMany(p => p.GetComponentsInChildren<UILabel>(false)).Where(l => l.name == "label_Name").Select(l => l.text));
                    Assert.True(ranked == shown, tab + ": the " + panel.recType + " panel shows " + shown + " for " + ranked);
                }
            }
            Lobby.Home();
        }

        /// <summary>Job: the records' team tab of a mode whose games were all drawn: the win rate row
        /// shows 0.000, not a rate of no decided game.</summary>
        [Fact]
        public void AllDrawnGamesShowAWinRateOfZero()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            GameServer.Account account = Lobby.Account;
            int[] kept;
            lock (Lobby.Server.gate)
            {
                kept = (int[])account.Record("versus1").Clone();
                account.Record("versus1")[0] = 0; account.Record("versus1")[1] = 0; account.Record("versus1")[2] = 2;
            }
            try
            {
                Person.Tap<GameModeSelectUI>(nameof(GameModeSelectUI.OnClickIntegrationRecord));
                Assert.True(Person.WaitFor(() => Person.Scene == "IntegrationRecordScene", 10), "not opened: " + Person.Shown());
                Lobby.Settle();
                Person.Tap<IntegrationRecordSceneUI>(nameof(IntegrationRecordSceneUI.OnClickSimul));
                Lobby.Settle();
                Person.Tap<IntegrationRecordInningModeSceneUI>(nameof(IntegrationRecordInningModeSceneUI.OnClickTeamTab));
                Lobby.Settle();
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                IntegrationTeamRecordItemUI row = Host.ActiveBehaviours().OfType<IntegrationTeamRecordItemUI>()
                    .FirstOrDefault(r => (Integration.Record.TeamRecordType)typeof(IntegrationTeamRecordItemUI).GetField("recType", flags).GetValue(r) == Integration.Record.TeamRecordType.WinRate);
                Assert.True(row != null, "no win rate row: " + Person.Shown());
                Assert.Equal("0.000", ((UILabel)typeof(IntegrationTeamRecordItemUI).GetField("label_RecordValue", flags).GetValue(row)).text);
                Lobby.Home();
            }
            finally
            {
                lock (Lobby.Server.gate) Array.Copy(kept, account.Record("versus1"), kept.Length);
            }
        }

        /// <summary>Job: the homerun mode's start screen picks the first batter of the lineup, and the
        /// homerun records show the team's best run (its points, longest ball, homeruns and combo,
        /// kept by the server) with its batter in their four panels.</summary>
        [Fact]
        public void TheHomerunStartPicksABatterAndTheRecordsShowTheBestRun()
        {
            Singleton<HomerunManager>.Inst.GetGameSetInfo().Clear();
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeItemUI>(nameof(GameModeItemUI.OnHomerun));
            Assert.True(Person.WaitFor(() => Person.Scene == "HomerunScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            Person.Tap<HomerunMainSceneUI>(nameof(HomerunMainSceneUI.OnClickSelectPlayer));
            Lobby.Settle();
            PlayerBase first = Singleton<CardManager>.Inst.GetRosterBatters()[0];
            Assert.Equal(first.uniqueID, Singleton<HomerunManager>.Inst.GetGameSetInfo().selectBatterUniqueID);

            GameServer.Account account = Lobby.Account;
            int player;
            int[] expected;
            lock (Lobby.Server.gate)
            {
                int[] best = account.Record("homerun");
                if (account.homerunPlayer == 0)
                {
                    // the team has not run yet: its best run is one of 2 homeruns, 120m and a combo of 1
                    account.homerunPlayer = first.uniqueID;
                    best[0] = 2; best[1] = 1; best[2] = 120;
                    account.progress.homerunPoint = Math.Max(account.progress.homerunPoint, 300);
                }
                player = account.FindCard(account.homerunPlayer).playerID;
                expected = new[] { account.progress.homerunPoint, best[2], best[0], best[1] };
            }
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeSelectUI>(nameof(GameModeSelectUI.OnClickIntegrationRecord));
            Assert.True(Person.WaitFor(() => Person.Scene == "IntegrationRecordScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            Person.Tap<IntegrationRecordSceneUI>(nameof(IntegrationRecordSceneUI.OnClickHomerun));
            Lobby.Settle();
            Integration.Record.HomerunRaceInfo info = Singleton<IntegrationRecordManager>.Inst.homerunInfo;
            var kinds = new[] { info.lstPoints, info.lstDistances, info.lstHomeruns, info.lstCombos };
            for (int i = 0; i < kinds.Length; i++)
                Assert.True(kinds[i].Count == 1 && kinds[i][0].plyaerID == player && kinds[i][0].recordValue == expected[i] && kinds[i][0].rankNo == 1, "kind " + i);
            Assert.Equal(4, Host.ActiveBehaviours().Count(mb => mb is BestHomerunRecordPlayerItemUI));
            Assert.True(Person.Thrown() == "", Person.Thrown());
            Lobby.Home();
        }

        /// <summary>Job: a homerun run: the distance label shows the ball the person put in play, and a
        /// pitch taken after it (its distance cleared for the next pitch) leaves the label as it was.</summary>
        [Fact]
        public void TheHomerunDistanceLabelKeepsTheLastBallInPlay()
        {
            using var random = Person.FixedRandom(21);
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeItemUI>(nameof(GameModeItemUI.OnHomerun));
            Assert.True(Person.WaitFor(() => Person.Scene == "HomerunScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            Person.Tap<HomerunMainSceneUI>(nameof(HomerunMainSceneUI.OnClickSelectPlayer));
            Lobby.Settle();
            Person.Tap<HomerunStartSceneUI>(nameof(HomerunStartSceneUI.OnClickStartGame));
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene" && Instance.gameMgr != null && !Instance.isLoading && Instance.gameMgr.GetGameState() == StateType.MatchInfo, 20), "no play scene: " + Person.Shown());
            Person.Tap<GameHRModePlayUI>(nameof(GameHRModePlayUI.OnClickStart));
            UILabel label = Person.Screen<GameHRModePlayUI>().GetComponentsInChildren<UILabel>(true).First(l => l.name == "label_Distance");
            float distance = 0f;
            for (int pitch = 0; distance == 0f && pitch < 30; ++pitch)
            {
                Assert.True(Person.WaitFor(() => Instance.gameMgr.GetGameState() == StateType.Throw && 0f <= HomerunTests.ZoneRatio(), 10), "no pitch");
                if (HomerunTests.ZoneRatio() <= 1f) Person.Tap<MatchBatterUI>(nameof(MatchBatterUI.OnSwing));
                if (Instance.gameMgr.gameInfo.isHit)
                {
                    Person.WaitFor(() => Instance.gameMgr.GetGameState() == StateType.TurnEnd, 10);
                    distance = Instance.gameMgr.gameInfo.impactDistance;
                }
                Person.WaitFor(() => Instance.gameMgr.GetGameState() != StateType.Throw && Instance.gameMgr.GetGameState() != StateType.Hit, 10);
            }
            Assert.True(distance > 0f, "no ball put in play");
            string shown = string.Format("{0}m", (int)distance);
            Assert.Equal(shown, label.text);
            // the next pitch is taken
            Assert.True(Person.WaitFor(() => Instance.gameMgr.GetGameState() == StateType.Throw, 20), "no next pitch");
            Assert.True(Person.WaitFor(() => Instance.gameMgr.GetGameState() == StateType.TurnEnd, 10), "the pitch did not end");
            Assert.False(Instance.gameMgr.gameInfo.isHit);
            Assert.Equal(shown, label.text);
            Assert.True(Person.WaitFor(() => Person.Scene == "HomerunScene" && Person.Screen<MessageItemBoxUI>() != null, 120), "the run did not end: " + Person.Shown());
            Lobby.Settle();
            Lobby.Home();
        }

        /// <summary>The rank point of a versus mode: a win adds the point an AI team's match is worth
        /// (VersusDefineTBL), a loss takes it away but never below zero, a draw leaves it.</summary>
        [Fact]
        public void VersusRankPointFollowsTheResults()
        {
            var a = new GameServer.Account();
            int step = GameServer.Tables.Int(GameServer.Tables.Rows("VersusDefineTBL")[0], 21);   // ai add rank
            Assert.True(step > 0);
            GameServer.MatchHandlers.RecordResult(a, "versus0", 3, 1);
            GameServer.MatchHandlers.RecordResult(a, "versus0", 2, 2);
            Assert.Equal(step, a.progress.actionRankPoint);
            GameServer.MatchHandlers.RecordResult(a, "versus0", 0, 1);
            GameServer.MatchHandlers.RecordResult(a, "versus0", 0, 5);
            Assert.Equal(0, a.progress.actionRankPoint);
            Assert.Equal(0, a.progress.simulRankPoint);
            Assert.Equal(new[] { 1, 2, 1 }, a.Record("versus0").Take(3));
        }

        /// <summary>Job: a turn versus turn: when its first half (the team bats) ends, the reward shown
        /// is the one the half's hitting earns (its hits, homeruns, steals and runs batted in); when
        /// the second (the team pitches) ends, the one its pitching earns (outs and strikeouts).</summary>
        [Fact]
        public void ATurnsRewardIsComputedFromItsInning()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeItemUI>(nameof(GameModeItemUI.OnTurnVersus));
            Assert.True(Person.WaitFor(() => Person.Scene == "TurnVersusScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            bool started;
            lock (Lobby.Server.gate) started = Lobby.Account.turnMatches.Count > 0;
            if (!started) Person.Tap<TurnVersusMainUI>(nameof(TurnVersusMainUI.OnClickMatchStart));
            else Person.Tap<TurnVersusMainUI>(nameof(TurnVersusMainUI.OnClickMatchPlay), 0);
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 20), "the turn is not played: " + Person.Shown());
            GameManager game = Instance.gameMgr;
            GameTurnVersusPlayUI turnUI = null;
            Assert.True(Person.WaitFor(() =>
            {
                StateType state = game.GetGameState();
                if (state == StateType.PlayerStatusView || state == StateType.MatchInfo) Host.Post(Input.Tap);
                turnUI = Person.Screen<GameTurnVersusPlayUI>();
                return turnUI != null && turnUI.resultUI.isOpen;
            }, 900), "the half does not end: " + game.GetGameState() + " " + Person.Shown());
            int hits = 0, homeruns = 0, steals = 0, rbi = 0;
            foreach (Player p in game.awayTeam.batters)
            {
                if (p == null) continue;
                hits += p.batterRec.GetRecord(BatterRecord.Type.Hit1) + p.batterRec.GetRecord(BatterRecord.Type.Hit2) + p.batterRec.GetRecord(BatterRecord.Type.Hit3) + p.batterRec.GetRecord(BatterRecord.Type.Homerun);
                homeruns += p.batterRec.GetRecord(BatterRecord.Type.Homerun);
                steals += p.batterRec.GetRecord(BatterRecord.Type.StealSuccess);
                rbi += p.batterRec.GetRecord(BatterRecord.Type.RBI);
            }
            TurnVersus.MatchReward reward = turnUI.resultUI.reward;
            Assert.Equal(10 * (hits + homeruns + steals + rbi), reward.hitReward);
            Assert.Equal(0, reward.pitchingReward);    // the team's pitchers did not pitch in the top half
            Assert.Equal(reward.hitReward, reward.pointReward);
            Assert.Equal(hits + homeruns + steals, reward.addActivePoint);
            Person.Tap<GameTurnVersusPlayUI>(nameof(GameTurnVersusPlayUI.OnClickResultOK));   // the bottom half waits for it

            // the second half (the team pitches): the reward of its pitching, the outs and strikeouts
            Assert.True(Person.WaitFor(() =>
            {
                StateType state = game.GetGameState();
                if (state == StateType.PlayerStatusView || state == StateType.MatchInfo) Host.Post(Input.Tap);
                if (state == StateType.PitchAndSteal && Person.Screen<MatchControlButtonItem>() != null && game.defenseTeam.isControl)
                    Person.Tap<MatchPitcherUI>(nameof(MatchPitcherUI.OnReleasePitching));
                return turnUI.resultUI.isOpen && turnUI.resultUI.reward != reward;
            }, 900), "the second half does not end: " + game.GetGameState() + " " + Person.Shown() + " " + Person.Thrown());
            int outs = 0, strikeOuts = 0;
            foreach (Player p in game.awayTeam.pitchers)
            {
                if (p == null) continue;
                outs += p.pitcherRec.GetRecord(PitcherRecord.Type.Outs);
                strikeOuts += p.pitcherRec.GetRecord(PitcherRecord.Type.PStrikeOut);
            }
            Assert.True(outs > 0, "no outs in the half");
            Assert.Equal(10 * (outs + strikeOuts), turnUI.resultUI.reward.pitchingReward);
            Assert.Equal(0, turnUI.resultUI.reward.hitReward);
            // back in the turn versus lobby, its back button is there
            Person.Tap<GameTurnVersusPlayUI>(nameof(GameTurnVersusPlayUI.OnClickResultOK));
            Assert.True(Person.WaitFor(() => Person.Scene == "TurnVersusScene" && Person.Screen<TurnVersusMainUI>() != null, 20), "not back: " + Person.Shown());
            Assert.True(Person.Screen<MainBottomUI>() != null, "no back button after the turn: " + Person.Shown());
            Lobby.Enter();
        }

        /// <summary>Job: in the records' RBI leaders a batter with at-bats but no run batted in
        /// is not ranked, as a batter with no homerun is not in the homerun leaders.</summary>
        [Fact]
        public void TheRbiLeadersListNoBatterWithoutAnRbi()
        {
            var info = new Integration.Record.ModeRecordInfo((int)IntegrationRecordSubScene.Type.VersusSimul, 1, 1, true);
            BatterRecord hitter = info.MakeBatterRecord(1, 101, 1), none = info.MakeBatterRecord(2, 102, 1);
            foreach (BatterRecord b in new[] { hitter, none }) { b.SetRecord(BatterRecord.Type.Game, 1); b.SetRecord(BatterRecord.Type.Bat, 4); }
            hitter.SetRecord(BatterRecord.Type.RBI, 2);
            var ranking = new IntegrationRecRanking(info.mode);
            ranking.Init(info, 5);
            ranking.RefreshPlayerRecRanking(1, true);
            Assert.Equal(new[] { 1 }, ranking.recTopRankers.GetTopRankBattersOfType(UnitEnum.PlayerRecord.B_RBI, 5).Select(r => r.uniqueID).ToArray());
        }
    }
}
