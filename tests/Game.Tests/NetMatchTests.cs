using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Network matches (issue 12): the match room of the server stand-in plays a versus simulation
    /// and a survival match through to the result the client shows, from the lobby with the taps a
    /// person makes.
    /// </summary>
    [Collection("Survival run")]
    public class NetMatchTests
    {
        /// <summary>Waits for the match played in the play scene to end on the versus result screen.</summary>
        static Match.GameResult PlayToResult()
        {
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 40), "no match: " + Person.Shown());
            Assert.True(Person.WaitFor(() => Person.Scene == "VersusScene" && Person.Screen<VersusMatchResultSceneUI>() != null, 240),
                "no result: " + Person.Shown());
            Match.GameResult result = Singleton<VersusManager>.Inst.matchDataMgr.gameResult;
            Assert.NotNull(result.gameScore);
            Assert.True(result.gameScore.inning >= 9, "the match ended in inning " + result.gameScore.inning);
            return result;
        }

        /// <summary>A one-inning versus simulation: matched with an AI team, played in the match
        /// room plate appearance by plate appearance, and its result shown and recorded.</summary>
        [Fact]
        public void VersusSimulationMatchReachesItsResult()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeSceneUI>(nameof(GameModeSceneUI.OnClickAction), GameModeSelectUI.BTN.VersusSimul, null);
            Assert.True(Person.WaitFor(() => Person.Scene == "VersusScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            Person.Tap<VersusModeDetailInfoUI>(nameof(VersusModeDetailInfoUI.OnClick_ChangeRule_Inn1));
            Lobby.Settle();
            Person.Tap<VersusModeSceneUI>(nameof(VersusModeSceneUI.OnClickInGameStart));
            Match.GameResult result = PlayToResult();
            VersusInfo info = Singleton<VersusManager>.Inst.GetVersusInfo(Versus.eModeType.Simulation);
            Assert.True(info.setInfo.btVersusType == (byte)Versus.eModeType.Simulation + 1 && info.noneResult == 0);
            Assert.True(result.awayTeamRecord != null && result.homeTeamRecord != null, "no team records in the result");
            Lobby.Enter();
        }

        /// <summary>A survival match: the picked lineup joins, the match is found, played in the
        /// match room from the seventh inning, and the run's win or loss comes back with the result.</summary>
        [Fact]
        public void SurvivalMatchReachesItsResult()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeItemUI>(nameof(GameModeItemUI.OnSurvival));
            Assert.True(Person.WaitFor(() => Person.Scene == "SurvivalScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            SurvivalManager mgr = Singleton<SurvivalManager>.Inst;
            if (mgr.status < Survival.eStatus.EnablePlay)
            {
                // a run not started yet: the team, a player a step, the order and the lineup
                Person.Tap<SurvivalLobbySceneUI>(nameof(SurvivalLobbySceneUI.OnClickSelectScene));
                Assert.True(Person.WaitFor(() => Person.Screen<SurvivalSelectTeamUI>() != null, 5), "no team choice: " + Person.Shown());
                Person.Wait(1);
                Person.Tap<SurvivalSelectTeamUI>(nameof(SurvivalSelectTeamUI.OnClickOK));
                for (int step = 1; step <= SurvivalStepTBL.GetDicData().Count; ++step)
                {
                    Assert.True(Person.WaitFor(() => Person.Screen<DualCardItem>() != null && mgr.selectPlayerInfo.step == step, 5), "no pick " + step + ": " + Person.Shown());
                    Person.Tap<DualCardItem>(nameof(DualCardItem.OnCardClick));
                    Person.Tap<SurvivalSelectPlayerUI>(nameof(SurvivalSelectPlayerUI.OnClickOK));
                    Lobby.Settle();
                }
                Assert.True(Person.WaitFor(() => Person.Screen<SurvivalSelectOrderUI>() != null, 5), "no batting order: " + Person.Shown());
                Person.Tap<SurvivalSelectOrderUI>(nameof(SurvivalSelectOrderUI.OnClickOK));
                Assert.True(Person.WaitFor(() => Person.Screen<SurvivalSelectViewLineup>() != null, 5), "no lineup: " + Person.Shown());
                Person.Tap<SurvivalSelectViewLineup>(nameof(SurvivalSelectViewLineup.OnClickOK));
            }
            Assert.True(Person.WaitFor(() => Person.Screen<SurvivalMainSceneUI>() != null, 5), "no survival main: " + Person.Shown());
            Lobby.Settle();
            Person.Tap<SurvivalMainSceneUI>(nameof(SurvivalMainSceneUI.OnClickPlay));
            Match.GameResult result = PlayToResult();
            Assert.Equal(Versus.eModeType.Survival, Singleton<VersusManager>.Inst.curModeType);
            VersusInfo info = Singleton<VersusManager>.Inst.GetVersusInfo(Versus.eModeType.Survival);
            bool won = result.gameScore.awayScore > result.gameScore.homeScore;   // the user's team is the away side
            Assert.True((won ? info.rateInfo.nWinCount : info.rateInfo.nLoseCount) >= 1, "the run's record did not come back");
            Lobby.Enter();
        }
    }
}
