using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The login job (issue 8): a new account goes through team creation to the lobby, which shows
    /// the team the server keeps; the next start of the same account goes straight to the lobby.
    /// </summary>
    public class LoginTests
    {
        [Fact]
        public void NewAccountCreatesItsTeamAndTheNextStartGoesToTheLobby()
        {
            Lobby.Enter();
            Assert.Contains("TeamCreateScene", Lobby.firstLogin);
            Assert.Equal(Lobby.TeamName, Singleton<UserBase>.Inst.TeamName);

            var again = Lobby.StartAndLogin();
            Assert.DoesNotContain("TeamCreateScene", again);
            Assert.Equal("MainMenuScene", Person.Scene);
            Assert.Equal(Lobby.TeamName, Singleton<UserBase>.Inst.TeamName);
        }
    }
}
