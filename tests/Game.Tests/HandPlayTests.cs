using Match;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A season game played by hand (issue 20): the person pitches, the AI bats, and the runs that
    /// cross the plate count on the score board as in the auto-played match.
    /// </summary>
    public class HandPlayTests
    {
        /// <summary>Job: in a season game of the Play tab the person throws each pitch; when the AI's
        /// batters bring runners home, the score goes up by the runners who crossed.</summary>
        [Fact]
        public void HandPitchedGameCountsTheRunsThatCrossThePlate()
        {
            UnityEngine.Random.InitState(20);   // the AI's at bats of a fixed sequence (one where a run crosses)
            SeasonTests.EnterNewSeason();
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnMatchStart));
            Person.Wait(1);
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClickPlayAllTab));
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClick1stBtn));
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 10), "no match: " + Person.Shown());
            GameManager game = Instance.gameMgr;
            int frames = 0, before = 0, crossed = 0;
            bool scored = Person.WaitFor(() =>
            {
                StateType now = game.GetGameState();
                if (++frames % 30 == 0) Host.Post(UnityEngine.Input.Tap);   // past the line-up, player views and directions
                if (now == StateType.PitchAndSteal)
                {
                    before = game.gameInfo.awayScore + game.gameInfo.homeScore;
                    MatchPitcherUI pitcher = Person.Screen<MatchPitcherUI>();
                    if (game.defenseTeam.isControl && pitcher != null && pitcher.button_Pitch.gameObject.activeInHierarchy && frames % 10 == 0)
                        Host.Post(() => { pitcher.OnSelectPitch(0); pitcher.OnReleasePitching(); });
                }
                if (now == StateType.Score && game.defenseTeam.isControl) crossed = game.playerMgr.runnerMgr.GetScoreRunner();
                return crossed > 0 || now == StateType.GameEnd;
            }, 900);
            Assert.True(scored && crossed > 0, "no run crossed while the person pitched: " + game.GetGameState() + " " + Person.Shown());
            Assert.Equal(before + crossed, game.gameInfo.awayScore + game.gameInfo.homeScore);
            Assert.True(Person.Thrown() == "", "the screen threw: " + Person.Thrown());
            Lobby.Enter();
        }
    }
}
