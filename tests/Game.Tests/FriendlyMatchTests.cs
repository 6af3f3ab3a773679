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
    /// The friendly match: a friend on another device invites this team, the invite
    /// reaches this team's lobby, it is accepted, the friendly match screen opens on both devices
    /// with the teams the server sent, and the match the host starts is played on both devices
    /// (the server's room relaying each side's play) to the friendly result.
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

        /// <summary>Runs frames, a little wall-clock time between steps (paced: about the clock's
        /// pace, as the other device's idle screen), while the other device works, until done().</summary>
        static bool WaitReal(Func<bool> done, int seconds, bool paced = false)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done() && clock.Elapsed.TotalSeconds < seconds) { Person.Wait(0.1f); Thread.Sleep(paced ? 100 : 10); }
            return done();
        }

        [Fact]
        public void FriendsInviteIsAcceptedAndTheFriendlyMatchIsPlayedToItsResultOnBoth()
        {
            Lobby.Enter();
            LionsBecomeFriends();
            // This team has won a friendly before: a friendly has no rank points, so neither side is ranked.
            lock (Lobby.Server.gate) Lobby.Account.Record(GameServer.MatchRoomHandlers.FRIENDLY)[0]++;

            // Lions come on line and invite this team from their friend list; they stay on line
            // (their standard input kept open) while this team answers.
            var start = new ProcessStartInfo("dotnet") { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardOutput = true, RedirectStandardInput = true, UseShellExecute = false };
            start.Environment["UNITY_PERSISTENT_PATH"] = device;
            foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "UnityPlayer.dll"), "--tail", "0" }) start.ArgumentList.Add(a);
            using (Process lions = Process.Start(start))
            {
                var output = new System.Text.StringBuilder();
                lions.OutputDataReceived += (o, e) => { lock (output) output.AppendLine(e.Data); };
                lions.BeginOutputReadLine();
                Func<string> lionsShown = () => { lock (output) return output.ToString(); };
                // a tap goes in once its device has shown the screen it needs (what the device printed);
                // the friend list's row of this team is asked for with "show" until it is printed
                Func<string, Func<bool>> printed = text => () => lionsShown().Contains(text);
                Func<bool> listed = () => { lions.StandardInput.WriteLine("show FriendListItem"); return WaitReal(printed("label_name: " + Lobby.TeamName), 3); };
                foreach ((string line, Func<bool> ready) in new (string, Func<bool>)[] { ("wait 15", null), ("click LoginSceneUI.OnClick_EnterGame", null), ("wait 5", null),
                    ("click MainMenuSceneUI.OnFriend", printed("scene: MainMenuScene")), ("wait 3", null), ("click FriendSceneUI.OnClickListTab", printed("ui: FriendSceneUI")),
                    ("wait 2", null), ("click FriendListItem.OnMatch", listed), ("wait 1", null) })
                {
                    bool shown = ready == null || WaitReal(ready, 120);
                    if (!shown) lions.Kill(true);
                    Assert.True(shown, "no screen for \"" + line + "\" on Lions' device: " + lionsShown());
                    lions.StandardInput.WriteLine(line);
                }
                VersusInvitation invitation = Singleton<VersusManager>.Inst.vsInvitation;
                bool invited = WaitReal(() => invitation.isActive, 120);
                if (!invited) lions.Kill(true);
                Assert.True(invited, "no invite from Lions: " + Person.Shown() + lionsShown());
                Assert.Equal("Lions", invitation.userName);

                Person.Tap<MainBottomUI>(nameof(MainBottomUI.OnClick_Friend));
                Assert.True(Person.WaitFor(() => Person.Screen<FriendMatchAcceptBoxUI>() != null, 3), "no invite box: " + Person.Shown());
                Person.Tap<FriendMatchAcceptBoxUI>(nameof(FriendMatchAcceptBoxUI.OnAccept));
                Assert.True(WaitReal(() => Person.Scene == "VersusScene" && Person.Screen<FriendShipMatchMainUI>() != null, 20), "no friendly match screen: " + Person.Shown());
                // The inviter plays at home, this team away, as the server sent.
                Versus.MatchInfo match = Singleton<VersusManager>.Inst.vsFriendly.vsMatchInfo;
                Assert.True(match.awayTeam.isPlayTeam && match.awayTeam.teamName == Lobby.TeamName && match.homeTeam.teamName == "Lions", "teams: " + match.awayTeam.teamName + " at " + match.homeTeam.teamName);
                // Neither side has picked a roster: each plays its first (A).
                string rosters = Person.Labels<VersusMatchFriendBottom>();
                Assert.True(rosters.Contains(Manage.Utility.GetStringFormat(912017, "A")) && !rosters.Contains(Manage.Utility.GetStringFormat(912017, "B")), "rosters: " + rosters);

                // This team (away) says it is ready once the friendly match screen is up on the host's
                // device too; the host starts the match once the server has the ready (its word came
                // back here): both join the match room and play the one inning to the friendly result.
                Assert.True(WaitReal(() => lionsShown().Contains("ui: VersusMatchFriendBottom"), 60), "no friendly match screen on Lions' device: " + lionsShown());
                Person.Tap<VersusMatchFriendBottom>(nameof(VersusMatchFriendBottom.OnMatchStart));
                Assert.True(WaitReal(() => Singleton<VersusManager>.Inst.vsFriendly.setInfo.IsReady == 1, 30), "not ready: " + Person.Shown());
                lions.StandardInput.WriteLine("click VersusMatchFriendBottom.OnMatchStart");
                // Lions' frames run on through the match, not at the idle screen's pace, however slow
                // this side is: a wait is typed whenever they have begun the last one, to the results.
                int typed = 0, begun = 0;
                lions.OutputDataReceived += (o, e) => { if (e.Data == "> wait 6") Interlocked.Increment(ref begun); };
                Func<bool> lionsPlay = () => { if (Volatile.Read(ref begun) >= typed) { lions.StandardInput.WriteLine("wait 6"); typed++; } return true; };
                // what a screen of Lions' shows, asked again until it has the text (their frames at the idle pace)
                Func<string, string, bool> lionsSee = (ui, text) =>
                {
                    int from = lionsShown().Length;
                    Stopwatch every = Stopwatch.StartNew();
                    lions.StandardInput.WriteLine("show " + ui);
                    return WaitReal(() =>
                    {
                        if (every.ElapsedMilliseconds > 2000) { every.Restart(); lions.StandardInput.WriteLine("show " + ui); }
                        return lionsShown().Substring(from).Contains(text);
                    }, 30, true);
                };
                // The matching screen reads both teams unranked.
                string unranked = "label_ranking: " + Manage.Utility.GetString(EString.ui_fun_195) + " |", matching = "";
                Assert.True(WaitReal(() => lionsPlay() && Person.Screen<VersusMatchingUI>() != null && (matching = Person.Labels<VersusMatchingUI>()).Split(unranked).Length == 3, 60), "the matching screen reads: " + matching + Person.Shown());
                Assert.True(WaitReal(() => lionsPlay() && Person.Scene == "GamePlayScene", 60), "no match: " + Person.Shown());
                // This team's person keeps touching the screen of this match until the closer has
                // pitched, so the match does not hand the side to the AI: its pitches wait for him.
                int frames = 0;
                Match.GameManager game = null;
                Action touch = () => { if (game != null && Match.Instance.gameMgr == game && ++frames % 30 == 0) Host.Post(Input.Touch); };
                Host.FrameEnded += touch;
                try
                {
                    // This team taps through the match's intro (both lineups), then calls time, which
                    // the other side waits out, and sends in a bench batter: he bats on both.
                    bool pitch = WaitReal(() =>
                    {
                        lionsPlay();
                        game = Match.Instance.gameMgr;
                        Match.StateType state = game != null ? game.GetGameState() : Match.StateType.None;
                        if (state == Match.StateType.MatchInfo || state == Match.StateType.AttackLineupInfo || state == Match.StateType.DefenseLineupInfo) Host.Post(Input.Tap);
                        return state == Match.StateType.PitchAndSteal && Person.Screen<MatchGameMenuUI>() != null;
                    }, 120);
                    Assert.True(pitch && Person.Thrown() == "", "no pitch after the intro: " + Person.Shown() + Person.Thrown());
                    int calls = game.myTeam.pauseCount;
                    Assert.Equal(GameCommonTBL.GetData(GameCommonData.PVPSubstitueLimitCount), calls);
                    Person.Tap<MatchGameMenuUI>(nameof(MatchGameMenuUI.OnPlayerChange));
                    MatchPlayerChangeUI change = null;
                    Assert.True(WaitReal(() => lionsPlay() && (change = Person.Screen<MatchPlayerChangeUI>()) != null && change.state == MatchPlayerChangeUI.PopupState.Change, 10), "no player change: " + Person.Shown());
                    Assert.True(lionsSee("MessageUI", ": The other team is changing players. Please wait."), "Lions are not told to wait: " + lionsShown());
                    MatchPlayerChange.MatchChangePlayerSubPlayer bench = Array.Find(change.GetComponentsInChildren<MatchPlayerChange.MatchChangePlayerSubPlayer>(false), b => b.player.player.batterPos == PlayerPosition.Max);
                    Assert.True(bench != null, "no bench batter offered: " + Person.Labels<MatchPlayerChangeUI>());
                    Match.Player hitter = bench.player.player;
                    bench.GetComponentInChildren<SmallCardItem>().OnCardClick();
                    bench.OnChange();
                    Person.Tap<MatchPlayerChangeUI>(nameof(MatchPlayerChangeUI.OnClickOK));
                    Assert.True(WaitReal(() => lionsPlay() && game.myTeam.pauseCount == calls - 1 && !game.gameInfo.isMyPause && game.GetGameState() == Match.StateType.PitchAndSteal, 30),
                        "play does not go on after the pause: " + game.GetGameState() + " " + game.myTeam.pauseCount + " " + Person.Shown());
                    Assert.True(game.attackTeam.curBatter == hitter && lionsSee("MatchDetailViewUI", "batterDetailView/unit_PlayerBaseUI/label_Name: " + hitter.playerBase.name), "the pinch hitter does not bat on both: " + lionsShown());
                    // Fielding in the bottom half, this team brings in a reliever, then the closer at the
                    // same pitch: each takes the mound here and on Lions' device (their pitcher card names
                    // him); the closer pitches.
                    foreach (PlayerPosition role in new[] { PlayerPosition.RP, PlayerPosition.CP })
                    {
                        Assert.True(WaitReal(() => lionsPlay() && game.defenseTeam.isMyTeam && game.GetGameState() == Match.StateType.PitchAndSteal && Person.Screen<MatchGameMenuUI>() != null, 300),
                            "this team does not field for the " + role + ": " + game.GetGameState() + " " + Person.Shown() + Person.Thrown());
                        Person.Tap<MatchGameMenuUI>(nameof(MatchGameMenuUI.OnPlayerChange));
                        Assert.True(WaitReal(() => (change = Person.Screen<MatchPlayerChangeUI>()) != null && change.state == MatchPlayerChangeUI.PopupState.Change, 10), "no player change: " + Person.Shown());
                        MatchPlayerChange.MatchChangePlayerSubPlayer bullpen = Array.Find(change.GetComponentsInChildren<MatchPlayerChange.MatchChangePlayerSubPlayer>(false), b => b.player.lineupData.pitcher_pos == role);
                        Assert.True(bullpen != null, "no " + role + " in the bullpen");
                        Match.Player pitcher = bullpen.player.player;
                        bullpen.GetComponentInChildren<SmallCardItem>().OnCardClick();
                        bullpen.OnChange();
                        Person.Tap<MatchPlayerChangeUI>(nameof(MatchPlayerChangeUI.OnClickOK));
                        Assert.True(WaitReal(() => game.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_P) == pitcher && game.GetGameState() == Match.StateType.PitchAndSteal, 30),
                            "the " + role + " is not on the mound: " + game.defenseTeam.pitcher.playerBase.name + " " + game.GetGameState() + " " + Person.Shown() + Person.Thrown());
                        Assert.True(lionsSee("MatchDetailViewUI", "pitcherDetailView/unit_PlayerBaseUI/label_Name: " + pitcher.playerBase.name), "Lions do not face the " + role + " " + pitcher.playerBase.name + ": " + lionsShown());
                        if (role == PlayerPosition.CP)
                            Assert.True(WaitReal(() => lionsPlay() && pitcher.pitchCount > 0, 30), "the closer does not pitch: " + game.GetGameState() + " " + Person.Shown() + Person.Thrown());
                    }
                }
                finally { Host.FrameEnded -= touch; }
                bool ended = WaitReal(() => lionsPlay() && Person.Scene == "VersusScene" && Person.Screen<FriendShipMatchResultSceneUI>() != null, 900);
                // Lions see the same match through to their own result screen.
                bool lionsEnded = WaitReal(() => lionsPlay() && lionsShown().Contains("ui: FriendShipMatchResultSceneUI"), 120);
                lions.StandardInput.WriteLine("scene");
                lions.StandardInput.WriteLine("quit");
                if (!lions.WaitForExit(60000)) lions.Kill(true);
                Assert.True(ended, "no result: " + Person.Shown());
                Assert.True(Person.Thrown() == "", "the match threw: " + Person.Thrown());
                Assert.False(lionsShown().Contains("[Exception]"), "the match threw on Lions' device: " + lionsShown());
                Match.GameResult result = Singleton<VersusManager>.Inst.matchDataMgr.gameResult;
                Assert.True(result.gameScore != null && result.gameScore.inning >= 9, "the match did not reach its last inning");
                Assert.True(lionsEnded, "Lions saw no result: " + lionsShown());
            }
            Lobby.Home();
        }
    }
}
