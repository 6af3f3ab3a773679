using UILib;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>Texts and messages (issue 17): a message stays up for its time, and a checked
    /// mistake shows its own text.</summary>
    public class TextTests
    {
        [Fact]
        public void DefaultTimeMessageStaysOpen()
        {
            Lobby.Enter();
            Host.Post(() => MessageUI.Active(911054));   // "no quick ticket", the shared close time
            Person.Wait(1);
            Assert.True(MessageUI.main.isActive, "the message closed at once: " + Person.Shown());
            Assert.Contains("quick play ticket", string.Join("|", System.Array.ConvertAll(MessageUI.main.GetComponentsInChildren<UILabel>(false), l => l.text)));
            // the close time runs on the clock: it ends a few seconds later
            Assert.True(Person.WaitFor(() => !MessageUI.main.isActive, 6), "the message never closes");
        }

        [Fact]
        public void TeamNameCheckShowsItsOwnText()
        {
            // A new device: team creation, a name with a symbol (the client's check), then one too
            // short (the server's answer).
            string shown = Person.Run("wait 10;click LoginSceneUI.OnClick_EnterGame;wait 3;"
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
