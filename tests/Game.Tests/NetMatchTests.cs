using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Match;
using Net;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Network matches (issue 12): the match room of the server stand-in plays a versus simulation
    /// and a survival match through to the result the client shows, and leads a versus action
    /// match played on the client (its play relayed and counted by the room), from the lobby with
    /// the taps a person makes.
    /// </summary>
    [Collection("Survival run")]
    public class NetMatchTests
    {
        /// <summary>Waits for the match played in the play scene to end on the versus result screen.</summary>
        static Match.GameResult PlayToResult(float seconds = 240)
        {
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 40), "no match: " + Person.Shown());
            Assert.True(Person.WaitFor(() => Person.Scene == "VersusScene" && Person.Screen<VersusMatchResultSceneUI>() != null, seconds),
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

        /// <summary>A one-inning versus action against an AI team: played in the play scene by the
        /// network module (the AI side and, once the person leaves it alone, the user's side too by
        /// the client's AI), each pitch thrown and judged through the room, to the result.</summary>
        [Fact]
        public void VersusActionMatchIsPlayedOnTheClientToItsResult()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeSceneUI>(nameof(GameModeSceneUI.OnClickAction), GameModeSelectUI.BTN.VersusAction, null);
            Assert.True(Person.WaitFor(() => Person.Scene == "VersusScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            Person.Tap<VersusModeDetailInfoUI>(nameof(VersusModeDetailInfoUI.OnClick_ChangeRule_Inn1));
            Lobby.Settle();
            Person.Tap<VersusModeSceneUI>(nameof(VersusModeSceneUI.OnClickInGameStart));
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene" && Match.Instance.gameMgr != null && Match.Instance.gameMgr.GetGameState() == Match.StateType.PitchAndSteal, 120), "no pitch: " + Person.Shown());
            Assert.True(Match.Instance.gameMgr.isNetworkGame && Match.Instance.gameMgr.homeTeam.isAI, "not played on the client with its AI");
            Match.GameResult result = PlayToResult(900);
            VersusInfo info = Singleton<VersusManager>.Inst.GetVersusInfo(Versus.eModeType.Action);
            Assert.True(info.setInfo.btVersusType == (byte)Versus.eModeType.Action + 1 && info.noneResult == 0);
            Assert.True(result.awayTeamRecord != null && result.homeTeamRecord != null, "no team records in the result");
            Lobby.Enter();
        }

        /// <summary>A survival match: the picked lineup joins, the match is found, played in the
        /// match room from the seventh inning, and the run's win or loss comes back with the result.</summary>
        [Fact]
        public void SurvivalMatchReachesItsResult()
        {
            SurvivalManager mgr = Lobby.EnterSurvival();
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
