using System.Linq;
using System.Reflection;
using Match;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>Turn versus (issue 12): the turns of a match played by hand in the match scene.</summary>
    public class TurnVersusTests
    {
        /// <summary>Job: each turn (an inning: the person bats, then pitches to the rival's AI) is
        /// played in the match scene, its halves told to the server, and its reward closed back to the
        /// lobby; the last one ends the game, the server records it and the result screen shows.</summary>
        [Fact]
        public void ATurnReachesItsResult()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeItemUI>(nameof(GameModeItemUI.OnTurnVersus));
            Assert.True(Person.WaitFor(() => Person.Scene == "TurnVersusScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            GameServer.Account account = Lobby.Account;
            int played = account.Record("turnversus").Take(3).Sum();
            if (account.turnMatch == null) Person.Tap<TurnVersusMainUI>(nameof(TurnVersusMainUI.OnClickMatchStart));
            else Person.Tap<TurnVersusMainUI>(nameof(TurnVersusMainUI.OnClickFirstMatchPlay));
            for (int turn = 0; ; ++turn)
            {
                Assert.True(turn < 12, "the match does not end");
                Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 20), "the turn is not played: " + Person.Shown());
                GameManager game = Instance.gameMgr;
                Assert.True(Person.WaitFor(() => game.curModuleType == PlayModuleType.TurnVersus, 10), "not the turn versus module: " + game.curModuleType);
                int inning = account.turnMatch.inning;
                Assert.True(game.awayTeam.isMyTeam && game.gameInfo.inning == inning && game.gameInfo.inningType == InningType.Top, "turn " + turn + " starts at " + game.gameInfo.inning + game.gameInfo.inningType);
                GameTurnVersusPlayUI turnUI = Person.Screen<GameTurnVersusPlayUI>();
                Assert.True(Person.WaitFor(() =>
                {
                    StateType state = game.GetGameState();
                    if (state == StateType.PlayerStatusView || state == StateType.MatchInfo) Host.Post(Input.Tap);   // skips the intro and status screens
                    if (state == StateType.PitchAndSteal && Person.Screen<MatchControlButtonItem>() != null && game.defenseTeam.isControl)
                        Person.Tap<MatchPitcherUI>(nameof(MatchPitcherUI.OnReleasePitching));                          // the pitch button
                    return turnUI.resultUI.isOpen && game.GetGameState() != StateType.ChangeInningEnd || turnUI.resultUI.isOpen && game.gameInfo.inning > inning;
                }, 900), "the turn does not end: " + game.GetGameState() + " " + game.gameInfo.inning + game.gameInfo.inningType + " " + Person.Shown());
                Assert.True(Person.Thrown() == "", "the match threw: " + Person.Thrown());
                bool end = turnUI.resultUI.reward.isMatchEnd;
                Person.Tap<GameTurnVersusPlayUI>(nameof(GameTurnVersusPlayUI.OnClickResultOK));
                Assert.True(Person.WaitFor(() => Person.Scene == "TurnVersusScene", 20), "not back: " + Person.Shown());
                Lobby.Settle();
                if (end) break;
                Assert.Equal(inning + 1, account.turnMatch.inning);      // the server moved the match on by the inning
                Assert.Equal(2 * inning, account.turnMatch.halfScores.Count);
                Person.Tap<TurnVersusMainUI>(nameof(TurnVersusMainUI.OnClickFirstMatchPlay));
            }
            Assert.Null(account.turnMatch);
            Assert.Equal(played + 1, account.Record("turnversus").Take(3).Sum());
            Assert.True(Person.WaitFor(() => Person.Screen<TurnVersusMatchResultViewUI>() != null && Person.Screen<MatchResultBoardUI>() != null, 10), "no result: " + Person.Shown());
            Assert.True(Person.Thrown() == "", "the result threw: " + Person.Thrown());
            Lobby.Home();
        }
    }
}
