using UILib;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>Texts and messages: a message stays up for its time, and a checked
    /// mistake or refusal shows its own text.</summary>
    public class TextTests
    {
        [Fact]
        public void DefaultTimeMessageStaysOpen()
        {
            // One letter typed into the auction's name search: its check's message, of the shared close time.
            Lobby.Open(nameof(MainMenuSceneUI.OnScout), "PlayerRecruitScene");
            Person.Tap<PlayerRecruitLobbyItemUI>(nameof(PlayerRecruitLobbyItemUI.OnAuction));
            Lobby.Settle();
            Person.Type(Person.Screen<AuctionPlayerNameSearchUI>(), "input_NameInput", "L");
            var clock = System.Diagnostics.Stopwatch.StartNew();
            Person.Tap<AuctionPlayerNameSearchUI>(nameof(AuctionPlayerNameSearchUI.OnClickSearchName));
            Assert.True(MessageUI.main.isActive, "no message: " + Person.Shown());
            Assert.Contains("at least 2 characters", string.Join("|", System.Array.ConvertAll(MessageUI.main.GetComponentsInChildren<UILabel>(false), l => l.text)));
            // the close time runs on the clock: it ends that many seconds later, not at once
            Assert.True(Person.WaitFor(() => !MessageUI.main.isActive, 10), "the message never closes");
            float closeTime = GameCommonTBL.GetData(GameCommonData.POPUP_CLOSE_MAX) / 1000f;
            Assert.True(clock.Elapsed.TotalSeconds >= closeTime, "the message closed after " + clock.Elapsed.TotalSeconds + " s of its " + closeTime);
            Lobby.Home();
        }

        [Fact]
        public void FriendSearchForNoSuchTeamSaysSo()
        {
            // A search asks about the name typed; the server finds no team of it and the client
            // tells it with its message for a team that is not there.
            Lobby.Open(nameof(MainMenuSceneUI.OnFriend), "FriendScene");
            Person.Type(Person.Screen<FriendSceneUI>(), "input_Search", "Nobodies");
            Person.Tap<FriendSceneUI>(nameof(FriendSceneUI.OnClickSearch));
            Assert.Contains(Manage.Utility.GetStringFormat(913031, "Nobodies"), Person.Labels<MessageBoxUI>());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null && Person.Labels<MessageBoxUI>().Contains(Manage.Utility.GetString(961019)), 5),
                "no message for the team not there: " + Person.Shown());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Home();
        }

        [Fact]
        public void TeamNameCheckShowsItsOwnText()
        {
            // A new device: team creation, a name with a symbol (the client's check), then one too
            // short (the server's answer).
            string shown = Person.Run("wait 15;click LoginSceneUI.OnClick_EnterGame;wait 3;"
                + "click TeamSelectSceneUI_CPBL.OnSelectTeam1;click TeamSelectSceneUI_CPBL.OnCreateTeam_OK;wait 1;"
                + "click TeamSelectBoxUI.OnClose;wait 1;"
                + "type Owls!;click TeamNameSelectSceneUI.OnNext;wait 0.5;show MessageUI;"
                + "type A;click TeamNameSelectSceneUI.OnNext;wait 2;show TeamNameSelectSceneUI;quit",
                device: System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + System.Environment.ProcessId, "names"));
            Assert.Contains("label_Message: Only letters and numbers can be used.", shown);
            Assert.Contains("label_nameCheck: This team name cannot be used.", shown);
        }
    }
}
