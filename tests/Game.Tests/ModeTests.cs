using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Game modes (issue 12): each mode scene opens from the mode select (or the lobby) with a tap
    /// and shows its lobby once the server stand-in has answered.
    /// </summary>
    public class ModeTests
    {
        [Theory]
        [InlineData(GameModeSelectUI.BTN.Season, "SeasonScene")]
        [InlineData(GameModeSelectUI.BTN.VersusSimul, "VersusScene")]
        [InlineData(GameModeSelectUI.BTN.VersusAction, "VersusScene")]
        [InlineData(GameModeSelectUI.BTN.TurnVersus, "TurnVersusScene")]
        [InlineData(GameModeSelectUI.BTN.Homerun, "HomerunScene")]
        [InlineData(GameModeSelectUI.BTN.Survival, "SurvivalScene")]
        public void ModeOpensFromTheModeSelect(GameModeSelectUI.BTN mode, string scene)
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeSceneUI>(nameof(GameModeSceneUI.OnClickAction), mode, null);
            Assert.True(Person.WaitFor(() => Person.Scene == scene, 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            Lobby.Home();
        }

        [Fact]
        public void IntegratedRecordsOpenFromTheModeSelect()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeSelectUI>(nameof(GameModeSelectUI.OnClickIntegrationRecord));
            Assert.True(Person.WaitFor(() => Person.Scene == "IntegrationRecordScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            Lobby.Home();
        }

        [Fact]
        public void RecruitOpensFromTheLobby()
        {
            Lobby.OpenAndHome(nameof(MainMenuSceneUI.OnScout), "PlayerRecruitScene");
        }
    }
}
