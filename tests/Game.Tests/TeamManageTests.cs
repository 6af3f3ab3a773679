using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Team management (issue 10): after login the pushes have filled the user's cards and roster,
    /// and each management screen opens from the team management lobby with its data answered.
    /// </summary>
    public class TeamManageTests
    {
        [Fact]
        public void LoginPushesFillTheRoster()
        {
            Lobby.Enter();
            // A team takes the field with nine batters and a pitcher from its roster.
            Assert.True(Singleton<CardManager>.Inst.GetRosterPlayers().Count >= 10, "roster: " + Singleton<CardManager>.Inst.GetRosterPlayers().Count);
        }

        [Theory]
        [InlineData(TeamManageSubScene.Type.PlayerInven)]
        [InlineData(TeamManageSubScene.Type.PlayerUpgrade)]
        [InlineData(TeamManageSubScene.Type.PlayerEnchant)]
        [InlineData(TeamManageSubScene.Type.PlayerTraining)]
        [InlineData(TeamManageSubScene.Type.PlayerAwaken)]
        [InlineData(TeamManageSubScene.Type.TeamUniform)]
        [InlineData(TeamManageSubScene.Type.StaffInven)]
        public void ScreenOpensFromTheTeamLobby(TeamManageSubScene.Type screen)
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnTeamManageMent), "TeamManageScene");
            Person.Tap<TeamManageLobbySceneUI>(nameof(TeamManageLobbySceneUI.OnClickSceneType), screen);
            Lobby.Settle();
            Assert.Equal(screen, Person.Screen<TeamManageScene>().sceneMgr.currentScene);
            Lobby.Home();
        }
    }
}
