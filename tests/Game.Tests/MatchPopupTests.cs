using System.Linq;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The match popups: the pause popup's player change in a season game played by hand.
    /// </summary>
    public class MatchPopupTests
    {
        /// <summary>Job: in a season game played by hand, once his pitcher has faced a batter the person
        /// calls time, opens the player change, taps a reliever of the bench list, changes him in and
        /// confirms: the reliever pitches (the change went through the server to the game) and the
        /// game goes on to the next pitch. Batting, the change lists the batter (picked) and runners and
        /// offers the bench batters: one comes in as a pinch hitter and takes the batter's turn.</summary>
        [Fact]
        public void PlayerChangeFromThePausePopupReachesTheGame()
        {
            using var random = Person.FixedRandom(7);
            SeasonTests.EnterNewSeason();
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnMatchStart));
            Person.Wait(1);
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClickPlayAllTab));
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClick1stBtn));
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 10), "no match: " + Person.Shown());
            Match.GameManager game = Match.Instance.gameMgr;
            Assert.Null(Person.Screen<MatchPausePopupUI>());
            Assert.Null(Person.Screen<MatchPlayerChangeUI>());
            int frames = 0;
            string message = null;   // the message banner opened with no message
            bool ready = Person.WaitFor(() =>
            {
                if (++frames % 30 == 0) Host.Post(UnityEngine.Input.Tap);
                if (message == null && Person.Screen<MatchMessageUI>() != null) message = Person.Labels<MatchMessageUI>();
                MatchPitcherUI pitcher = Person.Screen<MatchPitcherUI>();
                if (game.GetGameState() != Match.StateType.PitchAndSteal || !game.defenseTeam.isControl || pitcher == null || !pitcher.button_Pitch.gameObject.activeInHierarchy) return false;
                if (game.defenseTeam.pitcher.pitcherRec.GetRecord(PitcherRecord.Type.OpponentBat) > 0) return true;
                if (frames % 10 == 0) Host.Post(() => { pitcher.OnSelectPitch(0); pitcher.OnReleasePitching(); });
                return false;
            }, 300);
            Assert.True(ready, "the person's pitcher faced no batter: " + game.GetGameState() + " " + Person.Shown());
            Assert.True(message == null, "the message banner opened with no message: " + message);
            int starter = game.defenseTeam.pitcher.playerID;

            Person.Tap<MatchGameMenuUI>(nameof(MatchGameMenuUI.OnTime));
            Assert.NotNull(Person.Screen<MatchPausePopupUI>());
            Person.Tap<MatchPausePopupUI>(nameof(MatchPausePopupUI.OnClickChange));
            Assert.True(Person.WaitFor(() => Person.Screen<MatchPlayerChangeUI>() != null, 3), "no player change: " + Person.Shown());
            var bench = Person.Screen<MatchPlayerChangeUI>().GetComponentsInChildren<MatchPlayerChange.MatchChangePlayerSubPlayer>(false);
            Assert.NotEmpty(bench);
            MatchPlayerChange.MatchChangePlayerSubPlayer reliever = bench.Last();
            int relieverID = reliever.player.playerID;
            reliever.GetComponentInChildren<SmallCardItem>().OnCardClick();
            reliever.OnChange();
            Person.Tap<MatchPlayerChangeUI>(nameof(MatchPlayerChangeUI.OnClickOK));
            Assert.True(Person.WaitFor(() => game.defenseTeam.pitcher.playerID == relieverID, 10), "the pitcher is still " + game.defenseTeam.pitcher.playerID + " (starter " + starter + ")");
            frames = 0;
            Assert.True(Person.WaitFor(() => { if (++frames % 30 == 0) Host.Post(UnityEngine.Input.Tap); return game.GetGameState() == Match.StateType.PitchAndSteal; }, 30),
                "the game stuck after the change: " + game.GetGameState() + " " + Person.Shown());
            Assert.Null(Person.Screen<MatchPlayerChangeUI>());

            // Batting, the person calls time again: the change lists the batter and runners, the batter
            // picked, and offers the bench batters; one of them comes in as a pinch hitter.
            frames = 0;
            ready = Person.WaitFor(() =>
            {
                if (++frames % 30 == 0) Host.Post(UnityEngine.Input.Tap);
                if (game.attackTeam.isControl) return game.GetGameState() == Match.StateType.PitchAndSteal && Person.Screen<MatchGameMenuUI>() != null;
                MatchPitcherUI pitcher = Person.Screen<MatchPitcherUI>();
                if (frames % 10 == 0 && pitcher != null && pitcher.button_Pitch.gameObject.activeInHierarchy) Host.Post(() => { pitcher.OnSelectPitch(0); pitcher.OnReleasePitching(); });
                return false;
            }, 600);
            Assert.True(ready, "the person's team never batted: " + game.GetGameState() + " " + Person.Shown());
            // the batter's panel holds the defense formation picker: the default alone (no table holds a formation), marked; a tap keeps it
            GameFormShiftUI forms = Person.Screen<GameFormShiftUI>();
            Assert.True(forms != null, "no formation picker: " + Person.Shown());
            GameFormShiftItem[] shown = forms.GetComponentsInChildren<GameFormShiftItem>(false);
            Assert.True(shown.Length == 1 && shown[0].formID == 0 && Person.Labels<GameFormShiftUI>().Contains("label_FormName: " + Manage.Utility.GetString(910069)), "the picker shows: " + shown.Length + " " + Person.Labels<GameFormShiftUI>());
            Host.Post(() => shown[0].OnClickItem());
            Person.Wait(0.1f);
            Assert.True(game.defenseTeam.defenseForm.formationId <= 0 && shown[0].GetComponentInChildren<UIToggleEx>(true).value, "the default is not marked");
            Match.Player batter = game.attackTeam.curBatter;
            int slot = batter.batterIdx;
            Person.Tap<MatchGameMenuUI>(nameof(MatchGameMenuUI.OnTime));
            Person.Tap<MatchPausePopupUI>(nameof(MatchPausePopupUI.OnClickChange));
            Assert.True(Person.WaitFor(() => Person.Screen<MatchPlayerChangeUI>() != null, 3), "no player change: " + Person.Shown());
            Assert.Contains("> 3 " + Manage.Utility.GetPositionNameENG(batter.batterPos) + " " + batter.playerBase.name, Person.Labels<MatchPlayerChangeUI>());
            bench = Person.Screen<MatchPlayerChangeUI>().GetComponentsInChildren<MatchPlayerChange.MatchChangePlayerSubPlayer>(false);
            Assert.True(bench.Length > 0 && bench.All(b => b.player.player.batterPos == PlayerPosition.Max), "no bench batter offered: " + Person.Labels<MatchPlayerChangeUI>());
            MatchPlayerChange.MatchChangePlayerSubPlayer pinch = bench.First();
            int pinchID = pinch.player.playerID;
            pinch.GetComponentInChildren<SmallCardItem>().OnCardClick();
            pinch.OnChange();
            Person.Tap<MatchPlayerChangeUI>(nameof(MatchPlayerChangeUI.OnClickOK));
            Assert.True(Person.WaitFor(() => game.attackTeam.curBatter.playerID == pinchID, 10), "the batter is still " + game.attackTeam.curBatter.playerID + " (pinch hitter " + pinchID + ")");
            Assert.Equal(slot, game.attackTeam.curBatter.batterIdx);
            Assert.True(Person.Thrown() == "", "the screen threw: " + Person.Thrown());
            Lobby.Enter();
        }

        /// <summary>Job: fielding in a season game played by hand, the person calls time, picks the
        /// first and the second baseman in the player change and swaps them: each is listed at the
        /// other's position.</summary>
        [Fact]
        public void FieldersSwappedInThePlayerChangeTakeEachOthersPosition()
        {
            using var random = Person.FixedRandom(7);
            Match.GameManager game = MatchDataTests.HandPlayedMatch();
            int frames = 0;
            Assert.True(Person.WaitFor(() => { if (++frames % 30 == 0) Host.Post(UnityEngine.Input.Tap); return game.GetGameState() == Match.StateType.PitchAndSteal && game.defenseTeam.isControl && Person.Screen<MatchGameMenuUI>() != null; }, 600),
                "the person's team never fielded: " + game.GetGameState() + " " + Person.Shown());
            Match.Player first = game.defenseTeam.defender[PlayerPosition.FB], second = game.defenseTeam.defender[PlayerPosition.SB];
            Person.Tap<MatchGameMenuUI>(nameof(MatchGameMenuUI.OnTime));
            Person.Tap<MatchPausePopupUI>(nameof(MatchPausePopupUI.OnClickChange));
            Assert.True(Person.WaitFor(() => Person.Screen<MatchPlayerChangeUI>() != null, 3), "no player change: " + Person.Shown());
            MatchPlayerChangeUI change = Person.Screen<MatchPlayerChangeUI>();
            var bench = change.GetComponentsInChildren<MatchPlayerChange.MatchChangePlayerSubPlayer>(false);
            Assert.NotEmpty(bench);
            Host.Post(() => { change.OnSelectMain(2); change.OnSelectMain(3); bench[0].OnChange(); });
            Person.Wait(0.1f);
            string shown = Person.Labels<MatchPlayerChangeUI>();
            Assert.Contains("2 " + Manage.Utility.GetPositionNameENG(PlayerPosition.FB) + " " + second.playerBase.name, shown);
            Assert.Contains("3 " + Manage.Utility.GetPositionNameENG(PlayerPosition.SB) + " " + first.playerBase.name, shown);
            Assert.True(Person.Thrown() == "", "the screen threw: " + Person.Thrown());
            Lobby.Enter();
        }

        /// <summary>Job: in a season game played by hand the match menu opens on the staff skill menu;
        /// its switch swaps in the main menu, whose switch swaps the skill menu back (each menu's tween slides its
        /// buttons and its end swaps them); the main menu's View plays the game on by itself. The menu's Exit
        /// opens the leave box, and its OK leaves the match for the season.</summary>
        [Fact]
        public void TheMenuSwitchSwapsMenusAndExitLeavesTheMatch()
        {
            Match.GameManager game = MatchDataTests.HandPlayedMatch();
            int frames = 0;
            // the person's pitcher waits for his pitch: the menu stands still
            bool ready = Person.WaitFor(() =>
            {
                if (++frames % 30 == 0) Host.Post(UnityEngine.Input.Tap);
                MatchPitcherUI pitcher = Person.Screen<MatchPitcherUI>();
                return game.GetGameState() == Match.StateType.PitchAndSteal && game.defenseTeam.isControl && pitcher != null && pitcher.button_Pitch.gameObject.activeInHierarchy;
            }, 300);
            Assert.True(ready, "the person's pitcher never pitched: " + game.GetGameState() + " " + Person.Shown());
            MatchGameMenuItemUI[] menus = Person.Screen<MatchGameMenuUI>().GetComponentsInChildren<MatchGameMenuItemUI>(true);
            MatchGameMenuItemUI skill = menus.First(m => m.name == "staffSkills0"), main = menus.First(m => m.name == "mainMenues0");
            Assert.True(skill.gameObject.activeInHierarchy && !main.gameObject.activeSelf, "not on the skill menu: " + Person.Shown());
            Person.Tap<MatchGameMenuUI>(nameof(MatchGameMenuUI.OnCloseStaffSkillMenu));
            Assert.True(Person.WaitFor(() => main.gameObject.activeInHierarchy && !skill.gameObject.activeSelf, 2), "the switch left the skill menu");
            Person.Tap<MatchGameMenuUI>(nameof(MatchGameMenuUI.OnCloseMainMenu));
            Assert.True(Person.WaitFor(() => skill.gameObject.activeInHierarchy && !main.gameObject.activeSelf, 2), "the switch left the main menu");
            Person.Tap<MatchGameMenuUI>(nameof(MatchGameMenuUI.OnCloseStaffSkillMenu));
            Assert.True(Person.WaitFor(() => main.gameObject.activeInHierarchy, 2), "the switch left the skill menu");
            Person.Tap<MatchGameMenuUI>(nameof(MatchGameMenuUI.OnClickView));
            Assert.True(Person.WaitFor(() => game.curModuleType == Match.PlayModuleType.SingleView && game.GetGameState() != Match.StateType.PitchAndSteal, 10),
                "View does not play on: " + game.curModuleType + " " + game.GetGameState());

            Person.Tap<MatchGameMenuUI>(nameof(MatchGameMenuUI.OnClickWatchExit));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 2), "no leave box: " + Person.Shown());
            Assert.Contains(Manage.Utility.GetString(910331), Person.Labels<MessageBoxUI>());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Assert.True(Person.WaitFor(() => Person.Scene == "SeasonScene", 10), "the match was not left: " + Person.Shown());
            Assert.True(Person.Thrown() == "", "the match threw: " + Person.Thrown());
            Lobby.Enter();
        }
    }
}
