using System.Linq;
using Xunit;

// Screens that need their prefab data or table rows (issue 19): each opens from the lobby as a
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

        /// <summary>The name typed into the auction's search field reaches the screen's search
        /// (the field's onChange, as the prefab wires it).</summary>
        [Fact]
        public void TypedNameReachesTheAuctionSearch()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnScout), "PlayerRecruitScene");
            Person.Tap<PlayerRecruitLobbyItemUI>(nameof(PlayerRecruitLobbyItemUI.OnAuction));
            Lobby.Settle();
            AuctionPlayerNameSearchUI search = Person.Screen<AuctionPlayerNameSearchUI>();
            UIInput input = search.GetComponentsInChildren<UIInput>().First(x => x.name == "Input_Name");
            input.value = "Liu";   // typed
            Assert.Equal("Liu", typeof(AuctionPlayerNameSearchUI).GetField("searchName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(search));
            Lobby.Home();
        }
    }
}
