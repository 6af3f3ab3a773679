using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The login job: a new account goes through team creation to the lobby, which shows
    /// the team the server keeps; the next start of the same account (the player program again, on
    /// the same device) waits for a touch (the state message gone with its panel) and goes straight
    /// to the lobby.
    /// </summary>
    public class LoginTests
    {
        [Fact]
        public void NewAccountCreatesItsTeamAndTheNextStartGoesToTheLobby()
        {
            Assert.Contains("TeamCreateScene", Lobby.FirstLogin());
            Assert.Equal(Lobby.TeamName, Singleton<UserBase>.Inst.TeamName);
            // The lobby's roster value sums its cards' prices: each card has its value, the starting ones too.
            Assert.True(Singleton<CardManager>.Inst.GetRosterPlayers(Roster.defRosterNo).TrueForAll(p => p.price > 0), "a roster card has no price: " + Person.Labels<MainMenuSceneUI>());

            string again = Person.Run("wait 20;show LoginSceneUI;click LoginSceneUI.OnClick_EnterGame;wait 5;scene;quit");
            Assert.DoesNotContain("label_StateMsg", again);
            Assert.DoesNotContain("scene: TeamCreateScene", again);
            Assert.Contains("scene: MainMenuScene", again);
        }
    }
}
