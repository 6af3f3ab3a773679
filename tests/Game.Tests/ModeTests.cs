using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Game modes: each mode scene opens from the mode select (or the lobby) with a tap
    /// and shows its lobby once the server stand-in has answered.
    /// </summary>
    public class ModeTests
    {
        [Fact]
        public void IntegratedRecordsOpenFromTheModeSelect()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeSelectUI>(nameof(GameModeSelectUI.OnClickIntegrationRecord));
            Assert.True(Person.WaitFor(() => Person.Scene == "IntegrationRecordScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            Lobby.Home();
        }

        /// <summary>A season is created and its first match starts: the server sends both lineups
        /// (the team's cards and the AI team's table lineup) and the match loads in the play scene.
        /// (Its result is recorded once the single AI match in the play scene runs to its end.)</summary>
        [Fact]
        public void SeasonIsCreatedAndItsFirstMatchStarts()
        {
            EnterSeason();
            SeasonManager season = Singleton<SeasonManager>.Inst;
            Assert.True(season.isValid && season.GetUserMatchPlay() != null, "no season round: " + Person.Shown());
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnMatchStart));
            if (Person.Screen<SeasonMatchPlaySelectBoxUI>() != null)
            {
                Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClickAutoSimulTab));
                Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClick1stBtn));
            }
            else Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk)); // the match in play is continued
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 10), "no match: " + Person.Shown());
            Match.TeamManager teams = season.matchDataMgr.teamMgr;
            Assert.True(teams.awayTeam != null && teams.homeTeam != null && teams.awayTeam.startPitcher != null && teams.homeTeam.startPitcher != null);
            Assert.True(teams.awayTeam.isUserTeam != teams.homeTeam.isUserTeam, "one side is the team's");
            Lobby.Enter();
        }

        /// <summary>The season main screen's boxes and pages: the schedule (standings), the team,
        /// batter and pitcher records, the missions of each group, the awards.</summary>
        [Fact]
        public void SeasonScreensOpenFromItsMainScreen()
        {
            EnterSeason();
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnSeasonProgressInfo));
            Lobby.Settle();
            Assert.NotNull(Person.Screen<SeasonProgressBoxUI>());
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnSeasonAwardBox));
            Assert.NotNull(Person.Screen<SeasonAwardBoxUI>());
            Person.Tap<SeasonMainTabUI>(nameof(SeasonMainTabUI.OnClickSeasonRecordTab));
            Person.Tap<SeasonMainRecordTabUI>(nameof(SeasonMainRecordTabUI.OnClickPitcherRecordTab));
            Person.Tap<SeasonMainRecordTabUI>(nameof(SeasonMainRecordTabUI.OnClickBatterRecordTab));
            Person.Tap<SeasonMainTabUI>(nameof(SeasonMainTabUI.OnClickSeasonMissionTab));
            Lobby.Settle();
            Person.Tap<SeasonMainMissionTabUI>(nameof(SeasonMainMissionTabUI.OnClickPitcherMissionTab));
            Person.Tap<SeasonMainMissionTabUI>(nameof(SeasonMainMissionTabUI.OnClickBatterMissionTab));
            Assert.True(Person.Thrown() == "", "the screens threw: " + Person.Thrown());
            Lobby.Enter();
        }

        /// <summary>From the lobby to the season main screen, creating the season when there is none.</summary>
        static void EnterSeason()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeSceneUI>(nameof(GameModeSceneUI.OnClickAction), GameModeSelectUI.BTN.Season, null);
            Assert.True(Person.WaitFor(() => Person.Scene == "SeasonScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            if (Person.Screen<SeasonCreateSceneUI>() != null)
            {
                Person.Tap<SeasonCreateSceneUI>(nameof(SeasonCreateSceneUI.OnCreate));
                Person.Tap<SeasonCreateConfirmBoxUI>(nameof(SeasonCreateConfirmBoxUI.OnClick1stBtn));
                Lobby.Settle();
            }
            Assert.NotNull(Person.Screen<SeasonMainInfoUI>());
        }

        /// <summary>The versus screen's rank box compares the team's rank with last week's: the
        /// compare label reads how many places the rank moved, not the rank itself.</summary>
        [Fact]
        public void VersusScreenShowsTheRankChangeSinceLastWeek()
        {
            Lobby.Enter();
            GameServer.Account account = Lobby.Account;
            // the team has played the mode (a rank needs a match), and last week it was 1000th
            int kept, week, weekPlays;
            int[] record;
            lock (Lobby.Server.gate)
            {
                kept = account.versusPrevRank[1]; week = account.versusWeek[1]; weekPlays = account.versusWeekPlays[1];
                record = (int[])account.Record("versus1").Clone();
                if (record[0] + record[1] + record[2] == 0) account.Record("versus1")[0] = 1;
                account.versusPrevRank[1] = 1000;
            }
            try
            {
                Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
                Person.Tap<GameModeSceneUI>(nameof(GameModeSceneUI.OnClickAction), GameModeSelectUI.BTN.VersusSimul, null);
                Assert.True(Person.WaitFor(() => Person.Scene == "VersusScene" && Person.Screen<VersusModeRankListUI>() != null, 10), "not opened: " + Person.Shown());
                Lobby.Settle();
                VersusInfo info = Singleton<VersusManager>.Inst.vsSimulation;
                Assert.True(info.prevRank == 1000 && 0 < info.nowRank && info.nowRank < 1000, "ranks " + info.nowRank + ", last week " + info.prevRank);
                // the team's own rank box (not a row of the ranker list) reads the places moved
                string[] shown = Person.Screen<VersusModeRankListUI>().GetComponentsInChildren<UILabel>(false)
                    .Where(l => l.name == "label_CompareRank" && l.GetComponentInParent<VersusModeWeeklyRankItemUI>() == null).Select(l => l.text).ToArray();
                Assert.True(shown.Length == 1 && shown[0] == Manage.Utility.GetMoneyText(1000 - info.nowRank), "rank " + info.nowRank + ", compare label: " + string.Join(", ", shown));
            }
            finally
            {
                lock (Lobby.Server.gate)
                {
                    account.versusPrevRank[1] = kept; account.versusWeek[1] = week; account.versusWeekPlays[1] = weekPlays;
                    account.records["versus1"] = record;
                }
                Lobby.Enter();
            }
        }

        /// <summary>A versus simulation match is made: the team joins, is matched with an AI team,
        /// enters the match room, and after the buff countdown the match loads in the play scene,
        /// both teams simulated. (Its result needs the match room to relay the play.)</summary>
        [Fact]
        public void VersusSimulationMatchIsMadeAndLoads()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeSceneUI>(nameof(GameModeSceneUI.OnClickAction), GameModeSelectUI.BTN.VersusSimul, null);
            Assert.True(Person.WaitFor(() => Person.Scene == "VersusScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            // the mode's screen names the roster that plays (the team has roster A only)
            Assert.Contains("Label_Name: " + Manage.Utility.GetStringFormat(912017, "A"), Person.Labels<VersusModeDetailInfoUI>());
            Person.Tap<VersusModeSceneUI>(nameof(VersusModeSceneUI.OnClickInGameStart));
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 30), "no match: " + Person.Shown());
            Match.DataManager data = Singleton<VersusManager>.Inst.matchDataMgr;
            Assert.Equal(Match.PlayModuleType.NetworkAI, data.moduleType);
            Assert.True(data.teamMgr.awayTeam.isUserTeam && !data.teamMgr.homeTeam.isUserTeam && data.teamMgr.homeTeam.startPitcher != null);
            Lobby.Enter();
        }
    }
}
