using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The friendly match (issue 12): a friend on another device invites this team, the invite
    /// reaches this team's lobby, it is accepted, and the friendly match screen opens on both
    /// devices with the teams the server sent.
    /// </summary>
    public class FriendlyMatchTests
    {
        static readonly string device = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId, "lions");

        /// <summary>The other person makes the team "Lions" and asks this team for friendship;
        /// this team takes it on from the Receive tab.</summary>
        static void LionsBecomeFriends()
        {
            string commands = "wait 15;click LoginSceneUI.OnClick_EnterGame;wait 3;click TeamSelectSceneUI_CPBL.OnSelectTeam1;click TeamSelectSceneUI_CPBL.OnCreateTeam_OK;wait 1;"
                + "click TeamSelectBoxUI.OnClose;wait 1;type Lions;click TeamNameSelectSceneUI.OnNext;wait 2;click PlayerSelectSceneUI.OnClickPlayerCard 1010;click PlayerSelectSceneUI.OnNext;"
                + "click PlayerSelectSceneUI.OnClickPlayerCard 1001;click PlayerSelectSceneUI.OnNext;wait 2;click TeamCreateStaffSceneUI.OnNext;wait 2;click TeamCreateFinalSceneUI.OnNext;wait 3;"
                + "click MessageLogoBoxUI.OnOk;wait 5;click MainMenuSceneUI.OnFriend;wait 3;click FriendRelationSceneUI.OnToggleRecommand;wait 1;show FriendRelationListItem;"
                + "click FriendRelationListItem.OnRequest;wait 2;quit";
            string shown = Person.Run(commands, device);
            Assert.True(shown.Contains("label_name: " + Lobby.TeamName), "Lions did not find " + Lobby.TeamName + ": " + shown);

            Lobby.Open(nameof(MainMenuSceneUI.OnFriend), "FriendScene");
            Person.Tap<FriendRelationSceneUI>(nameof(FriendRelationSceneUI.OnToggleReceive));
            FieldInfo data = typeof(FriendRelationListItem).GetField("data", BindingFlags.NonPublic | BindingFlags.Instance);
            FriendRelationListItem lions = null;
            Person.WaitFor(() => (lions = Array.Find(Host.ActiveBehaviours().ToArray(), mb => mb is FriendRelationListItem i && ((FriendData)data.GetValue(i)).friendName == "Lions") as FriendRelationListItem) != null, 3);
            Assert.True(lions != null, "no request from Lions: " + Person.Shown());
            Host.Post(lions.OnAccept);
            Lobby.Settle();
            Assert.NotNull(Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept).friends.Find(f => f.friendName == "Lions"));
            Lobby.Home();
        }

        /// <summary>Runs frames at the real pace while the other device works, until done().</summary>
        static bool WaitReal(Func<bool> done, int seconds)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done() && clock.Elapsed.TotalSeconds < seconds) { Person.Wait(0.1f); Thread.Sleep(50); }
            return done();
        }

        [Fact]
        public void FriendsInviteReachesTheLobbyAndTheFriendlyMatchScreenOpensForBoth()
        {
            Lobby.Enter();
            LionsBecomeFriends();

            // Lions come on line and invite this team from their friend list; they stay on line
            // (their standard input kept open) while this team answers.
            var start = new ProcessStartInfo("dotnet") { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardOutput = true, RedirectStandardInput = true, UseShellExecute = false };
            start.Environment["UNITY_PERSISTENT_PATH"] = device;
            foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "UnityPlayer.dll"), "--tail", "0" }) start.ArgumentList.Add(a);
            using (Process lions = Process.Start(start))
            {
                var shown = lions.StandardOutput.ReadToEndAsync();
                foreach (string line in new[] { "wait 15", "click LoginSceneUI.OnClick_EnterGame", "wait 5", "click MainMenuSceneUI.OnFriend", "wait 3",
                    "click FriendSceneUI.OnClickListTab", "wait 2", "click FriendListItem.OnMatch", "wait 1" })
                    lions.StandardInput.WriteLine(line);
                VersusInvitation invitation = Singleton<VersusManager>.Inst.vsInvitation;
                bool invited = WaitReal(() => invitation.isActive, 120);
                if (!invited) lions.Kill(true);
                Assert.True(invited, "no invite from Lions: " + Person.Shown() + (lions.HasExited ? shown.Result : ""));
                Assert.Equal("Lions", invitation.userName);

                Person.Tap<MainBottomUI>(nameof(MainBottomUI.OnClick_Friend));
                Assert.True(Person.WaitFor(() => Person.Screen<FriendMatchAcceptBoxUI>() != null, 3), "no invite box: " + Person.Shown());
                Person.Tap<FriendMatchAcceptBoxUI>(nameof(FriendMatchAcceptBoxUI.OnAccept));
                Assert.True(WaitReal(() => Person.Scene == "VersusScene" && Person.Screen<FriendShipMatchMainUI>() != null, 20), "no friendly match screen: " + Person.Shown());
                // The inviter plays at home, this team away, as the server sent.
                Versus.MatchInfo match = Singleton<VersusManager>.Inst.vsFriendly.vsMatchInfo;
                Assert.True(match.awayTeam.isPlayTeam && match.awayTeam.teamName == Lobby.TeamName && match.homeTeam.teamName == "Lions", "teams: " + match.awayTeam.teamName + " at " + match.homeTeam.teamName);

                Thread.Sleep(3000);
                lions.StandardInput.WriteLine("scene");
                lions.StandardInput.WriteLine("quit");
                Assert.True(lions.WaitForExit(60000), "Lions did not quit");
                Assert.Contains("FriendShipMatchMainUI (MainUI/VersusSceneUI/FriendShipMatchMainUI)", shown.Result);
            }
            Lobby.Home();
        }
    }
}
