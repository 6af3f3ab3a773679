using System.Linq;
using Xunit;

// Screens that need their prefab data or table rows: each opens from the lobby as a
// person taps, shows its items and throws nothing.
namespace Game.Tests
{
    public class ScreenDataTests
    {
        /// <summary>Job: the attendance box opens on its monthly page with a day for each
        /// DailyGiftTBL row of the account's term.</summary>
        [Fact]
        public void AttendanceShowsTheDaysOfItsTerm()
        {
            Lobby.Enter();
            Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnAttendanceCheck));
            Lobby.Settle();
            Assert.NotNull(Person.Screen<DailyCheckUI>());
            int days = DailyGiftTBL.GetDataList(Singleton<UserBase>.Inst.dailyData.GetAttendanceTerm()).maxDay;
            Assert.Equal(days, Person.Screen<DailyCheckUI>().GetComponentsInChildren<Element_Daily>().Length);
            Person.Tap<DailyCheckBoxUI>(nameof(DailyCheckBoxUI.OnClose));
        }

        /// <summary>The name typed into the auction's search field (the field's onChange, as the
        /// prefab wires it) finds the cards of the players of that name.</summary>
        [Fact]
        public void TypedNameFindsItsPlayersInTheAuctionSearch()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnScout), "PlayerRecruitScene");
            Person.Tap<PlayerRecruitLobbyItemUI>(nameof(PlayerRecruitLobbyItemUI.OnAuction));
            Lobby.Settle();
            AuctionPlayerNameSearchUI search = Person.Screen<AuctionPlayerNameSearchUI>();
            UIInput input = search.GetComponentsInChildren<UIInput>().First(x => x.name == "Input_Name");
            input.value = "Liu";   // typed
            Person.Tap<AuctionPlayerNameSearchUI>(nameof(AuctionPlayerNameSearchUI.OnClickSearchName));
            Lobby.Settle();
            // the search tab's list of the players found
            AuctionListItemUI[] found = null;
            Assert.True(Person.WaitFor(() => Person.Screen<AuctionSearchUI>() != null
                && (found = Person.Screen<AuctionSearchUI>().GetComponentsInChildren<AuctionListItemUI>().Where(u => u.playerID > 0).ToArray()).Length > 0, 30),
                "nothing found: " + Person.Shown());
            Assert.All(found, u => Assert.Equal("Liu", PlayerTBL.GetData(u.playerID).lastName));
            // The search is cleared (the name searched would open the next visit on it).
            Person.Tap<PlayerRecruitAuctionSceneUI>(nameof(PlayerRecruitAuctionSceneUI.OnClickSearchClear));
            Lobby.Home();
        }
    }
}
