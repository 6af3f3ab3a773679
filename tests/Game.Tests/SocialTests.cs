using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Club, friends, mail, missions, lucky ball and the shop (issue 13): each opens from the lobby
    /// with a tap and shows what the server stand-in answered.
    /// </summary>
    public class SocialTests
    {
        [Theory]
        [InlineData(nameof(MainMenuSceneUI.OnMail), "MailBoxScene")]
        [InlineData(nameof(MainMenuSceneUI.OnFriend), "FriendScene")]
        [InlineData(nameof(MainMenuSceneUI.OnMission), "MissionScene")]
        [InlineData(nameof(MainMenuSceneUI.OnStepMission), "StepMissionScene")]
        [InlineData(nameof(MainMenuSceneUI.OnRoulette), "RouletteScene")]
        [InlineData(nameof(MainMenuSceneUI.OnClub), "ClubScene")]
        public void ScreenOpensFromTheLobby(string lobbyButton, string scene)
        {
            Lobby.OpenAndHome(lobbyButton, scene);
        }

        [Fact]
        public void ShopOpensOverTheLobby()
        {
            Lobby.Enter();
            Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnShop));
            Assert.True(Person.WaitFor(() => Person.Screen<ShopPopUpUI>() != null, 5), "no shop: " + Person.Shown());
            Lobby.Settle();
        }
    }
}
