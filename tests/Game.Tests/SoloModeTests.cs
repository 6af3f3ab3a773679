using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Game modes played alone: turn versus, homerun, survival, integrated records and
    /// the hall of fame, the recruit and player scenes, each from the lobby with the taps a
    /// person makes, against the server stand-in.
    /// </summary>
    [Collection("Survival run")]
    public class SoloModeTests
    {
        static void OpenMode(string itemButton, string scene)
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeItemUI>(itemButton);
            Assert.True(Person.WaitFor(() => Person.Scene == scene, 10), "not opened: " + Person.Shown());
            Lobby.Settle();
        }

        [Fact]
        public void TurnVersusTurnStartsTheMatch()
        {
            OpenMode(nameof(GameModeItemUI.OnTurnVersus), "TurnVersusScene");
            bool fresh = Singleton<TurnVersusManager>.Inst.matches.Count == 0;   // else the match in play goes on
            Person.Tap<TurnVersusMainUI>(nameof(TurnVersusMainUI.OnClickMatchStart));
            Assert.True(!fresh || Person.WaitFor(() => Person.Screen<TurnVersusStartUI>() != null, 5), "no match countdown: " + Person.Shown());
            Match.TeamManager teams = Singleton<TurnVersusManager>.Inst.matchDataMgr.teamMgr;
            Assert.True(teams.awayTeam != null && teams.homeTeam != null && teams.awayTeam.startPitcher != null && teams.homeTeam.startPitcher != null,
                "the match teams did not load");
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene" && Person.Screen<MatchGamePlayUI>() != null, 20), "the turn is not played: " + Person.Shown());
            Assert.True(Person.Thrown() == "", "the match threw: " + Person.Thrown());
        }

        [Fact]
        public void TurnVersusMatchInPlayIsListedAndResumes()
        {
            OpenMode(nameof(GameModeItemUI.OnTurnVersus), "TurnVersusScene");
            if (Singleton<TurnVersusManager>.Inst.matches.Count == 0)
            {
                Person.Tap<TurnVersusMainUI>(nameof(TurnVersusMainUI.OnClickMatchStart));
                Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 20), "the turn is not played: " + Person.Shown());
                OpenMode(nameof(GameModeItemUI.OnTurnVersus), "TurnVersusScene");
            }
            Assert.Single(Singleton<TurnVersusManager>.Inst.matches);
            Assert.Contains("label_MatchCount: 1", Person.Labels<TurnVersusMainUI>());
            Person.Tap<TurnVersusMainUI>(nameof(TurnVersusMainUI.OnClickMatchPlay), 0);
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 10), "the match does not resume: " + Person.Shown());
            Assert.Contains("TurnVersusScene", string.Join(",", Person.loaded.GetRange(Person.loaded.Count - 2, 2)));
        }

        [Fact]
        public void SurvivalLineupIsPickedAndJoinsTheMatchQueue()
        {
            OpenMode(nameof(GameModeItemUI.OnSurvival), "SurvivalScene");
            Person.Tap<SurvivalLobbySceneUI>(nameof(SurvivalLobbySceneUI.OnClickSelectScene));
            Assert.True(Person.WaitFor(() => Person.Screen<SurvivalSelectTeamUI>() != null, 5), "no team choice: " + Person.Shown());
            Lobby.Settle();   // the user's team is centered
            Person.Tap<SurvivalSelectTeamUI>(nameof(SurvivalSelectTeamUI.OnClickOK));
            SurvivalManager mgr = Singleton<SurvivalManager>.Inst;
            int steps = SurvivalStepTBL.GetDicData().Count;
            // OK with no card picked is refused as a bad pick: the step and its cards stay
            Assert.True(Person.WaitFor(() => Person.Screen<DualCardItem>() != null && mgr.selectPlayerInfo.step == 1, 5), "no pick 1: " + Person.Shown());
            Person.Tap<SurvivalSelectPlayerUI>(nameof(SurvivalSelectPlayerUI.OnClickOK));
            string refusal = "label_Message: " + Manage.Utility.GetString(917063);
            Assert.True(Person.WaitFor(() => Person.Screen<MessageUI>() != null && Person.Labels<MessageUI>().Contains(refusal), 5), "no refusal: " + Person.Shown());
            Lobby.Settle();
            Assert.True(Person.Scene == "SurvivalScene" && Person.Screen<SurvivalSelectPlayerUI>() != null && mgr.selectPlayerInfo.step == 1, "the run was left: " + Person.Shown());
            for (int step = 1; step <= steps; ++step)
            {
                Assert.True(Person.WaitFor(() => Person.Screen<DualCardItem>() != null && mgr.selectPlayerInfo.step == step, 5), "no pick " + step + ": " + Person.Shown());
                Assert.Equal(3, mgr.selectPlayerInfo.lstPlayer.Count);
                // the cards offered show no batting order (none is in the lineup yet)
                string faces = Person.Labels<SurvivalSelectPlayerUI>() + " |";
                Assert.False(faces.Contains("label_SlotIndex: 0 |"), "the cards' batting order: " + faces);
                Person.Tap<DualCardItem>(nameof(DualCardItem.OnCardClick));
                Person.Tap<SurvivalSelectPlayerUI>(nameof(SurvivalSelectPlayerUI.OnClickOK));
                Lobby.Settle();
            }
            Assert.True(Person.WaitFor(() => Person.Screen<SurvivalSelectOrderUI>() != null, 5), "no batting order: " + Person.Shown());
            Assert.Equal(Survival.eStatus.Order, mgr.status);
            Person.Tap<SurvivalSelectOrderUI>(nameof(SurvivalSelectOrderUI.OnClickOK));
            Assert.True(Person.WaitFor(() => Person.Screen<SurvivalSelectViewLineup>() != null, 5), "no lineup: " + Person.Shown());
            Assert.Equal(Survival.eStatus.EnablePlay, mgr.status);
            Person.Tap<SurvivalSelectViewLineup>(nameof(SurvivalSelectViewLineup.OnClickOK));
            Assert.True(Person.WaitFor(() => Person.Screen<SurvivalMainSceneUI>() != null, 5), "no survival main: " + Person.Shown());
            Lobby.Settle();
            Person.Tap<SurvivalMainSceneUI>(nameof(SurvivalMainSceneUI.OnClickPlay));
            Assert.True(Person.WaitFor(() => Person.Screen<SurvivalMatchWaitingBoxUI>() != null, 5), "no match waiting: " + Person.Shown());
            Person.Wait(10);  // the join goes out after the box's delay; the server queues the team
            Assert.True(Person.WaitFor(() => Person.Screen<WaitingUI>() == null && !Person.Awaiting(Net.Packet.lockTimeout), 30) && Person.Thrown() == "",
                "the join was not answered: " + Person.Shown() + Person.Thrown());
        }

        /// <summary>Job: the survival rank box lists the ranked teams (a team with a win at its rank,
        /// without the no-rankers text), and the win rewards' box of the basic track offers no buying.</summary>
        [Fact]
        public void SurvivalRankAndRewardBoxesReadRight()
        {
            Lobby.Enter();
            GameServer.Account a = Lobby.Account;
            lock (Lobby.Server.gate) if (a.Record("survival")[0] <= a.progress.survivalBasicRecv) GameServer.MatchHandlers.RecordResult(a, "survival", 1, 0);
            Lobby.EnterSurvival();
            Person.Tap<SurvivalMainSceneUI>(nameof(SurvivalMainSceneUI.OnClickRankAdd));
            Assert.True(Person.WaitFor(() => Person.Screen<SurvivalRankUserItemUI>() != null, 5), "no ranked team: " + Person.Shown());
            string box = Person.Labels<SurvivalRankViewBoxUI>();
            Assert.Contains("userName: " + Lobby.TeamName, box);
            Assert.DoesNotContain(Manage.Utility.GetString(917108), box);
            Person.Tap<SurvivalRankViewBoxUI>(nameof(SurvivalRankViewBoxUI.OnOK));
            Person.Tap<SurvivalMainSceneUI>(nameof(SurvivalMainSceneUI.OnBasic));
            Assert.True(Person.WaitFor(() => Person.Screen<SurvivalRewardPopupItem>() != null, 5), "no win rewards: " + Person.Shown());
            Assert.DoesNotContain("label_Buy", Person.Labels<SurvivalRewardPopupUI>());
            // the step reached and not taken is marked to be taken, not as taken
            Assert.Contains("label_Acqu: Ready to take", Person.Labels<SurvivalRewardPopupUI>());
            // the rank rewards' box lists each row of SurvivalRankRewardTBL: its ranks and its rewards
            Person.Tap<SurvivalMainSceneUI>(nameof(SurvivalMainSceneUI.OnClickRankReward));
            Assert.True(Person.WaitFor(() => Person.Screen<SurvivalRankRewardItemUI>() != null, 5), "no rank rewards: " + Person.Shown());
            string rewards = Person.Labels<SurvivalRewardViewBoxUI>() + " |";
            foreach (SurvivalRankRewardData r in SurvivalRankRewardTBL.GetDataList())
            {
                Assert.Contains(r.isRangeRank ? "label_RankRange: " + Manage.Utility.GetStringFormat(917105, r.min, r.max) + " |" : "label_Rank: " + r.min + " |", rewards);
                Assert.Contains("label_ItemCount: " + Manage.Utility.GetStringFormat(917049, r.itemUnits.At(0).itemCount) + " |", rewards);
            }
            Assert.DoesNotContain(Manage.Utility.GetString(929755), rewards);
            Lobby.Enter();
        }

        [Fact]
        public void RecordsAndHallOfFameListWhatTheServerSent()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeSelectUI>(nameof(GameModeSelectUI.OnClickIntegrationRecord));
            Assert.True(Person.WaitFor(() => Person.Scene == "IntegrationRecordScene" && Person.Screen<IntegrationRecordMainStepUI>() != null, 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            Assert.Matches(@"\d+W \d+L \d+D", Person.Labels<IntegrationRecordMainStepUI>());
            Lobby.Home();

            // the user has a win and leads this week's wins, and another team leads the total wins (HOFTypeDefineTBL's
            // first kind), a team the server makes for this check and takes off the lists after it
            GameServer.Account rival, a = Lobby.Account;
            lock (Lobby.Server.gate)
            {
                if (a.Record("friendly")[0] == 0) GameServer.MatchHandlers.RecordResult(a, "friendly", 1, 0);
                GameServer.RecordHandlers.NewWeek(a);
                a.hofWeekBase[1] -= 1000000;
                rival = Lobby.Server.store.Create("hall-of-fame-rival");
                rival.teamName = "Larks";
                rival.teamNo = 2;
                rival.Record("versus0")[0] = 1000;
                rival.teamCreated = true;
            }
            try
            {
                Lobby.Open(nameof(MainMenuSceneUI.OnMission), "MissionScene");
                Person.Tap<MissionLobbyItemUI>(nameof(MissionLobbyItemUI.OnHallofFame));
                Assert.True(Person.WaitFor(() => Person.Screen<HallofFameUI>() != null, 5), "no hall of fame: " + Person.Shown());
                Lobby.Settle();
                Assert.True(Singleton<HallofFameManager>.Inst.Weekly > 0, "no week from the server");
                // the user's own first-place line of the week makes the team the week's leader, with its nation
                HallofFameManager.Leader leader = Singleton<HallofFameManager>.Inst.GetLeader(HallofFameManager.TYPE.WEEKLY, 1);
                Assert.True(leader != null && leader.teamName == Lobby.TeamName && leader.rank == 1 && leader.nation == a.nation,
                    "the week's leader of the wins: " + (leader == null ? "none" : leader.teamName + ", rank " + leader.rank + ", nation " + leader.nation) + "; the team's nation " + a.nation);
                // the week with its text, and a line for each record kind: its name, the total and the weekly leader;
                // the leader line is the leader's, its name and its record, not the user's own record beside it
                string hof = Person.Labels<HallofFameUI>() + " |";
                var kinds = HOFTypeDefineTBL.GetDataList();
                Assert.True(hof.Contains("label_Weekly: " + Manage.Utility.GetStringFormat(912002, Singleton<HallofFameManager>.Inst.Weekly) + " |")
                    && kinds.Values.All(k => hof.Contains(Manage.Utility.GetString(k.NameStringID) + ": ")) && hof.Split('\n').Length == kinds.Count, "the kinds: " + hof);
                Assert.True(hof.Contains(Manage.Utility.GetString(kinds[1].NameStringID) + ": Larks 1,000 (" + Manage.Utility.GetString(970328) + ": "), "the leader line: " + hof);
                Assert.Contains(": " + Manage.Utility.GetString(901043) + " |", Person.Labels<MainBottomUI>() + " |");
                Person.Tap<HallofFameUI>(nameof(HallofFameUI.OnClickTotalRank));
                Lobby.Settle();
                // the teams ranked: the lines after the user's own line above them, each its rank, team and record
                List<HallofFameRankingData> ranked = Singleton<HallofFameManager>.Inst.GetData(1).totalRanking.Skip(1).ToList();
                hof = Person.Labels<HallofFameUI>();
                Assert.Matches("label_RankCount: " + ranked.Count + "\\b", hof);
                Assert.True(ranked.Count > 1 && ranked.All(r => hof.Contains(r.rank + "  " + r.teamName + "  " + Manage.Utility.GetMoneyText(r.record))) && hof.Contains("1  Larks  1,000"), "the ranking: " + hof);
                // the user's own line carries the rank the server gave the team (it has a win), and the ranking shows it
                int myRank = Singleton<HallofFameManager>.Inst.GetData(1).totalRanking[0].rank;
                Assert.True(myRank > 0, "my rank " + myRank);
                Assert.Matches("label_MyRank: " + myRank + "\\b", hof);
                Lobby.Home();
            }
            finally
            {
                lock (Lobby.Server.gate) { rival.teamCreated = false; a.hofWeekBase[1] += 1000000; }
            }
        }

        /// <summary>The hall of fame week of the team's records ends: the next visit to the hall of fame pays the ended
        /// week's rank in each record kind its HOFWeeklyResultRewardTBL row and shows their sum; the weekly box of the
        /// strikeouts shows the team's reward and each rank's.</summary>
        [Fact]
        public void TheEndedHallOfFameWeekIsPaidAndShown()
        {
            Lobby.Enter();
            GameServer.Account a = Lobby.Account;
            var rows = HOFTypeDefineTBL.GetDataList().Values.Select(k => Singleton<HOFWeeklyResultRewardTBL>.Inst.lstData.Find(d => d.Type == k.Type && d.MinRank == 1)).ToList();
            long gold, cash;
            lock (Lobby.Server.gate)
            {
                // last week the team led every kind, far beyond any other team
                GameServer.RecordHandlers.NewWeek(a);
                a.hofWeek = GameServer.LobbyInfoHandlers.WeekNo() - 1;
                foreach (int kind in HOFTypeDefineTBL.GetDataList().Keys) a.hofWeekBase[kind] -= 1000000;
                gold = a.point;
                cash = a.cash;
            }
            Lobby.Open(nameof(MainMenuSceneUI.OnMission), "MissionScene");
            Person.Tap<MissionLobbyItemUI>(nameof(MissionLobbyItemUI.OnHallofFame));
            string toast = Manage.Utility.GetString(901043) + " - " + Manage.Utility.GetString(914042) + ": " + Manage.Utility.GetMoneyText(rows.Sum(r => r.Reward));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageUI>() != null && Person.Labels<MessageUI>().Contains(toast), 5), "no \"" + toast + "\": " + Person.Shown());
            lock (Lobby.Server.gate)
                Assert.True(a.point == gold + rows.Where(r => r.RewardItem == 1).Sum(r => r.Reward) && a.cash == cash + rows.Where(r => r.RewardItem == 2).Sum(r => r.Reward),
                    "paid " + (a.point - gold) + " gold, " + (a.cash - cash) + " cash");
            // this week the team leads the strikeouts: the box shows its reward and the first rank's
            lock (Lobby.Server.gate) a.hofWeekBase[3] -= 1000000;
            Person.Tap<HallofFameUI>(nameof(HallofFameUI.OnClickWeeklyRank), 3);
            Assert.True(Person.WaitFor(() => Person.Screen<HallofFameWeeklyRankingBox>() != null, 5), "no weekly box: " + Person.Shown());
            Person.Tap<HallofFameWeeklyRankingBox>(nameof(HallofFameWeeklyRankingBox.OnClickRewardTab));
            string box = Person.Labels<HallofFameWeeklyRankingBox>() + " |", reward = Manage.Utility.GetMoneyText(HOFWeeklyResultRewardTBL.GetReward(3, 1));
            lock (Lobby.Server.gate) a.hofWeekBase[3] += 1000000;
            Assert.True(HOFWeeklyResultRewardTBL.GetReward(3, 1) > 0 && box.Contains("label_myReward: " + reward + " |") && box.Contains("label_Reward: " + reward + " |"), "the box: " + box);
            Person.Tap<HallofFameWeeklyRankingBox>(nameof(HallofFameWeeklyRankingBox.OnClick_Close));
            Lobby.Home();
        }

        [Fact]
        public void RecruitLobbyListsItsWays()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnScout), "PlayerRecruitScene");
            Assert.True(Person.WaitFor(() => Person.Screen<PlayerRecruitLobbyItemUI>() != null, 5), "no recruit lobby: " + Person.Shown());
            Lobby.Home();
        }
    }
}
