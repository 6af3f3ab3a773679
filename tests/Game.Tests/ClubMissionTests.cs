/*
 * Drives club missions, club member control, club chat times and friends from the lobby as a
 * person would. Each test taps screens through Person and Host, waits on the client managers with
 * Person.WaitFor, and checks or changes the server's copy only inside a lock on Lobby.Server.gate.
 * Where a second team is needed, Person.Run plays a command script on its own device folder under
 * the temp path and returns what that device showed, for assertions and failure messages. Server
 * data changed by a test (chat times, club points) is read by the client only after the screen is
 * reopened or the action is tried again. Each test ends with Lobby.Home so the next starts from
 * the lobby.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Club missions, a club refusal, chat times and a friend found by name, each from the
    /// lobby as a person goes: the day's check-in reaches the attendance mission and its reward is
    /// received; a chat line loaded again shows when it was said; a club name past the most is
    /// refused with a message; the leader changes another person's level (Jays) and expels them through
    /// the member menu; another person finds the team by name and asks it (Reds), the team accepts and
    /// ends the friendship from Reds' lineup.
    /// </summary>
    public class ClubMissionTests
    {
        /// <summary>
        /// An expression-bodied getter, so Singleton&lt;ClubManager&gt;.Inst is read anew on every
        /// use, including inside each WaitFor lambda.
        /// </summary>
        static ClubManager club => Singleton<ClubManager>.Inst;

        /// <summary>
        /// Passes whether or not today's check-in was already taken; the reward is then asked for
        /// twice, once through the row and once straight through the protocol, and club points may
        /// grow by the reward only once.
        /// </summary>
        [Fact]
        public void AttendanceReachesTheClubMissionAndItsRewardIsReceivedOnce()
        {
            Lobby.EnterClub();
            // A check-in already taken today is not taken again; otherwise the first club activity
            // takes it and the wait holds until the manager reports isCheck.
            if (!club.dailyCheck.isCheck)
            {
                Lobby.TapClubActivity(1);
                Assert.True(Person.WaitFor(() => club.dailyCheck.isCheck, 5), "the check-in was not taken: " + Person.Shown());
            }
            // The second club activity opens the mission scene; Settle lets its list load before
            // rows or states are read.
            Lobby.TapClubActivity(2);
            Assert.True(Person.WaitFor(() => Person.Scene == "MissionScene", 10), "no mission screen: " + Person.Shown());
            Lobby.Settle();
            MissionClubData row = MissionClubDailyTBL.GetData(1);   // check in to the club today
            // The table row and the client's daily mission are matched by uID; a condition at or
            // above the table's means the check-in counted, so the state must be Reward, not yet
            // Complete.
            Club.IMission attend = club.mission.lstDailyMission.Find(m => m.uID == row.uID);
            Assert.True(attend != null && attend.condition >= row.condition, "the check-in did not count: " + Person.Shown());
            Assert.Equal(Club.MissionState.Reward, attend.state);

            // Club points before the reward, compared at the end after the club is entered again.
            long points = club.clubBase.clubPoint;
            ClubMissionItem item = null;
            // The row's uID is a private field read by reflection; if several rows match, the last
            // one found is kept.
            foreach (MonoBehaviour mb in Host.ActiveBehaviours())
                if (mb is ClubMissionItem i && (int)typeof(ClubMissionItem).GetField("uID", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(i) == row.uID) item = i;
            Assert.True(item != null, "no attendance mission row: " + Person.Shown());
            // the row's state's button alone shows, with its text
            Assert.Equal(new[] { Manage.Utility.GetString(951005) }, item.GetComponentsInChildren<UILabel>().Where(l => l.name is "label_Receive" or "label_Move" or "label_Complete").Select(l => l.text));
            // The receive click goes through Host.Post like the other direct clicks here; the
            // reward box appearing is the sign it was handled.
            Host.Post(item.OnClickReceive);
            Assert.True(Person.WaitFor(() => Person.Screen<MessageItemBoxUI>() != null, 5), "no reward box: " + Person.Shown());
            // The mission's exp goes to the club: the box names it the club's exp (960007), not an item of the team's.
            Assert.Contains(Manage.Utility.GetString(960007) + " x " + row.expCount, Person.Labels<MessageItemBoxUI>());
            // Complete is the state the second ask below must meet, so the wait holds until the
            // client's mission reaches it.
            Assert.True(Person.WaitFor(() => club.mission.lstDailyMission.Exists(m => m.uID == row.uID && m.state == Club.MissionState.Complete), 5), "the reward was not received: " + Person.Shown());
            Lobby.Settle();   // the missions asked again after the reward
            // Asked again, the server has nothing left to give.
            Net.GProtocol.OnSend_R_CLUB_MISSION_REWARD(new System.Collections.Generic.List<int> { row.uID });
            Assert.True(Person.WaitFor(() => Person.Says(953004), 5), "a second reward was not refused: " + Person.Shown());
            // Leaving and entering the club again gives a fresh clubPoint: a second paid reward
            // would make it exceed points plus rewardCount.
            Lobby.Home();
            Lobby.EnterClub();
            Assert.Equal(points + row.rewardCount, club.clubBase.clubPoint);
            Lobby.Home();
        }

        /// <summary>The mission row of that uID on the missions screen.</summary>
        static ClubMissionItem MissionRow(int uID)
        {
            // The lookup is repeated inside WaitFor with a limit of 5, assigning item on each try,
            // so it holds the first row of that uID found by the try that succeeded, or null if
            // none was.
            ClubMissionItem item = null;
            Person.WaitFor(() => (item = Host.ActiveBehaviours().OfType<ClubMissionItem>().FirstOrDefault(i => (int)typeof(ClubMissionItem).GetField("uID", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(i) == uID)) != null, 5);
            Assert.True(item != null, "no mission row " + uID + ": " + Person.Shown());
            return item;
        }

        /// <summary>Move goes where the mission is done: the donation to the club lobby, the week's matches to the mode select.</summary>
        [Fact]
        public void MissionMoveGoesWhereTheMissionIsDone()
        {
            Lobby.EnterClub();
            Lobby.TapClubActivity(2);
            Assert.True(Person.WaitFor(() => Person.Scene == "MissionScene", 10), "no mission screen: " + Person.Shown());
            // Row 2 is on the daily tab; its Move is expected to leave the mission scene for the
            // club main screen.
            Host.Post(MissionRow(2).OnClickMove);   // donate to the club once today
            Assert.True(Person.WaitFor(() => Person.Screen<ClubMainSceneUI>() != null, 10), "the donation's Move stays: " + Person.Shown());
            // The mission scene is opened again from the club, since the first Move left it.
            Lobby.TapClubActivity(2);
            Assert.True(Person.WaitFor(() => Person.Scene == "MissionScene", 10), "no mission screen: " + Person.Shown());
            // Row 101 is looked for only after switching to the weekly tab.
            Person.Tap<ClubMissionUI>(nameof(ClubMissionUI.OnClickWeeklyTap));
            Host.Post(MissionRow(101).OnClickMove);   // play 10 games this week
            Assert.True(Person.WaitFor(() => Person.Scene == "GameModeScene", 10), "the matches' Move stays: " + Person.Shown());
            Lobby.Home();
        }

        [Fact]
        public void ChatLineLoadedAgainShowsTheTimeItWasSaid()
        {
            Lobby.EnterClub();
            Person.Tap<ClubMainSceneUI>(nameof(ClubMainSceneUI.OnClickLiveTalk));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubChatBoxUI>() != null, 3), "no chat box: " + Person.Shown());
            // Ticks make the text unique in the run, so matching by text finds only this post.
            string line = "Said at " + DateTime.Now.Ticks;
            Person.Type(Person.Screen<ClubChatBoxUI>(), "input_Chat", line);
            Person.Tap<ClubChatBoxUI>(nameof(ClubChatBoxUI.OnClickSend));
            Assert.True(Person.WaitFor(() => club.community.chatting.Exists(l => l.desc == line), 5), "the line did not come back: " + Person.Shown());
            // As if it had been said three hours ago: the list loaded again shows then, not now.
            DateTime said = DateTime.Now.AddHours(-3);
            // The server keeps each chat text and its time in the lists chat and chatSaid at the
            // same index; EndsWith lets the stored text carry something before the line.
            lock (Lobby.Server.gate)
            {
                GameServer.ClubData c = Lobby.Server.store.FindClub(club.clubBase.clubKey);
                c.chatSaid[c.chat.FindIndex(t => t.EndsWith(line))] = said;
            }
            // Leaving and entering the club again, then opening the chat, makes the client load
            // the chat with the changed time.
            Lobby.Home();
            Lobby.EnterClub();
            Person.Tap<ClubMainSceneUI>(nameof(ClubMainSceneUI.OnClickLiveTalk));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubChatBoxUI>() != null, 3), "no chat box: " + Person.Shown());
            // Each active chat row's visible labels are joined; the test passes if any one row
            // holds both the line and the time in HH:mm, e.g. a line posted at 14:05 is set to
            // 11:05 and must show 11:05.
            bool shown = false;
            foreach (MonoBehaviour mb in Host.ActiveBehaviours())
                if (mb is ClubChatItemUI row)
                {
                    string texts = string.Join("|", Array.ConvertAll(row.GetComponentsInChildren<UILabel>(false), l => l.text));
                    shown |= texts.Contains(line) && texts.Contains(said.ToString("HH:mm"));
                }
            Assert.True(shown, "the line does not show when it was said: " + Person.Shown());
            Lobby.Home();
        }

        [Fact]
        public void ClubNamePastTheMostIsRefusedWithAMessage()
        {
            Lobby.EnterClub();
            // The name before the attempt, expected unchanged after the refusal.
            string name = club.clubBase.clubName;
            Person.Tap<ClubMainClubCardItemUI>(nameof(ClubMainClubCardItemUI.OnSetup));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubCreateBoxUI>() != null, 3), "no club setup box: " + Person.Shown());
            // A name of 23 characters, expected to be past the club name limit.
            Person.Type(Person.Screen<ClubCreateBoxUI>(), "input_Name", "TheLongestClubNameOfAll");
            Person.Tap<ClubCreateBoxUI>(nameof(ClubCreateBoxUI.OnClickOK));
            // The refusal is looked for as a MessageUI; only the client's clubName is checked
            // afterwards.
            Assert.True(Person.WaitFor(() => Person.Screen<MessageUI>() != null, 5), "the refusal showed nothing: " + Person.Shown());
            Assert.Equal(name, club.clubBase.clubName);
            Lobby.Home();
        }

        /// <summary>The entry of that kind in the member menu of the member's row, the menu opened.</summary>
        static void TapMemberMenu(string member, ClubMemberControllMenuType kind)
        {
            // Every active member row is scanned; rows without a user are skipped, and if several
            // rows bear that name the last wins.
            ClubMemberControllItemUI row = null;
            foreach (MonoBehaviour mb in Host.ActiveBehaviours())
                if (mb is ClubMemberControllItemUI r && r.currUser != null && r.currUser.userName == member) row = r;
            Assert.True(row != null, "no row of " + member + ": " + Person.Shown());
            Lobby.Settle();
            // The menu is opened only once the row is found and the screen settled; its entries
            // are then searched for up to a wait of 2.
            Host.Post(row.OnOpenControllMenu);
            ClubMemberControllMenuItemUI entry = null;
            // Only active menu items under this row are searched, so entries of other rows' menus
            // never match.
            Person.WaitFor(() => (entry = Array.Find(row.GetComponentsInChildren<ClubMemberControllMenuItemUI>(false), e => e.controllType == kind)) != null, 2);
            Assert.True(entry != null, "no " + kind + " in the menu of " + member + ": " + Person.Shown());
            Host.Post(entry.OnControll);
            // Host.Step after the click gives the game one more step to act on it before the
            // caller looks for the box it opens.
            Host.Step();
        }

        [Fact]
        public void LeaderChangesAMembersLevelThenExpelsThem()
        {
            Lobby.EnterClub();
            // The folder is named by process id and team, keeping Jays' device apart from the
            // other scripted devices.
            string device = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId, "jays");
            // The script makes the team Jays, searches the club by the name the client holds and
            // asks to enter; its output is kept for the failure message.
            string shown = Person.Run("wait 15;click LoginSceneUI.OnClick_EnterGame;wait 3;click TeamSelectSceneUI_CPBL.OnSelectTeam1;click TeamSelectSceneUI_CPBL.OnCreateTeam_OK;wait 1;"
                + "click TeamSelectBoxUI.OnClose;wait 1;type Jays;click TeamNameSelectSceneUI.OnNext;wait 2;click PlayerSelectSceneUI.OnClickPlayerCard 1010;click PlayerSelectSceneUI.OnNext;"
                + "click PlayerSelectSceneUI.OnClickPlayerCard 1001;click PlayerSelectSceneUI.OnNext;wait 2;click TeamCreateStaffSceneUI.OnNext;wait 2;click TeamCreateFinalSceneUI.OnNext;wait 3;"
                + "click MessageLogoBoxUI.OnOk;wait 5;click MainMenuSceneUI.OnClub;wait 3;type " + club.clubBase.clubName + ";click ClubSearchSceneUI.OnClickSearch;wait 2;"
                + "click ClubSearchSceneUI.OnClickEnter;wait 1;click ClubEnterBoxUI.OnOK;wait 2;quit", device);
            GameServer.Account jays;
            GameServer.ClubData c;
            bool member;
            // The account and club objects are fetched once under the lock; later reads of their
            // fields take the lock again, since the server changes them.
            lock (Lobby.Server.gate)
            {
                jays = Lobby.Server.store.all.First(a => a.teamName == "Jays");
                c = Lobby.Server.store.FindClub(club.clubBase.clubKey);
            }
            // the join (a notice, no answer) has reached the server: Jays asks, or is in where the club takes all
            Assert.True(Person.WaitFor(() => { lock (Lobby.Server.gate) return c.joinRequests.Contains(jays.userKey) || c.members.Contains(jays.userKey); }, 30), "Jays did not ask to join: " + shown);
            Lobby.Home();
            Lobby.EnterClub();
            // Whether the club took Jays straight in decides if the request must be confirmed by
            // hand.
            lock (Lobby.Server.gate) member = c.members.Contains(jays.userKey);
            if (!member)
            {
                // Confirmation path: the join request list, its confirm, the question box, then
                // server membership; the request box is closed to return to the club main screen.
                Person.Tap<ClubMainJoinRecvItemUI>(nameof(ClubMainJoinRecvItemUI.OnJoinRecv));
                Assert.True(Person.WaitFor(() => Person.Screen<ClubJoinRecvListItemUI>() != null, 5), "no join request of Jays: " + Person.Shown());
                Person.Tap<ClubJoinRecvListItemUI>(nameof(ClubJoinRecvListItemUI.OnClickConfirm));
                Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 3), "no confirm box: " + Person.Shown());
                Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
                Assert.True(Person.WaitFor(() => { lock (Lobby.Server.gate) return c.members.Contains(jays.userKey); }, 5), "Jays was not taken in: " + Person.Shown());
                Lobby.Settle();
                Person.Tap<ClubJoinRecvBoxUI>(nameof(ClubJoinRecvBoxUI.OnClose));
            }
            // The member tab is reached through the UIActionButton found at that path; the wait
            // holds until the member screen shows and the client's member list has Jays.
            Host.Post(((UIActionButton)Host.FindActive("UIActionButton@TapUI#2")).OnClick);
            Assert.True(Person.WaitFor(() => Person.Screen<ClubMainMemberUI>() != null && club.members.Find(jays.userKey) != null, 5), "no member list with Jays: " + Person.Shown());
            // The team's own row (the club made in this run's session) shows its name and rank.
            ClubMemberControllItemUI own = (ClubMemberControllItemUI)typeof(ClubMainMemberUI).GetField("myUserItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Person.Screen<ClubMainMemberUI>());
            // A Func, so each WaitFor try reads the labels anew; the own row must show the team
            // name and a ranking other than "-".
            Func<string> ownRow = () => string.Join(" | ", Array.ConvertAll(own.GetComponentsInChildren<UILabel>(false), l => l.name + ": " + l.text));
            Assert.True(Person.WaitFor(() => ownRow().Contains(": " + Lobby.TeamName) && !ownRow().Contains("label_memberRanking: -"), 5), "the own row reads " + ownRow());
            // The member's detail shows the week tables: a day a cell, this week's and last's, of points and of donations.
            TapMemberMenu("Jays", ClubMemberControllMenuType.Detail);
            Assert.True(Person.WaitFor(() => Person.Screen<ClubDetailMemberInfoBoxUI>() != null, 5), "no member detail: " + Person.Shown());
            // Regex.Matches counts the week-name label in the box's joined labels, so exactly four
            // must be present.
            Assert.Equal(4, System.Text.RegularExpressions.Regex.Matches(Person.Labels<ClubDetailMemberInfoBoxUI>(), "label_WeekName: " + Manage.Utility.GetString(970321)).Count);
            Assert.Contains("Label_AcquisitionTitle: " + Manage.Utility.GetString(970319) + " | Label_DonationTitle: " + Manage.Utility.GetString(970320), Person.Labels<ClubDetailMemberInfoBoxUI>());
            // Closed through the static Close, then settled before the next menu opens on the same
            // row.
            ClubDetailMemberInfoBoxUI.Close();
            Lobby.Settle();

            TapMemberMenu("Jays", ClubMemberControllMenuType.ModifyAuth);
            Assert.True(Person.WaitFor(() => Person.Screen<ClubMemberAuthBoxUI>() != null, 3), "no level box: " + Person.Shown());
            // The box shows the member's level and the one picked.
            Assert.Contains("label_Auth: " + Club.Utility.GetAuthName(ClubMemberLevel.Athlete), Person.Labels<ClubMemberAuthBoxUI>());
            // Picking coach only changes the selected label; nothing is sent until OK.
            Person.Tap<ClubMemberAuthBoxUI>(nameof(ClubMemberAuthBoxUI.OnSelectCoach));
            Assert.Contains("label_SelectAuth: " + Club.Utility.GetAuthName(ClubMemberLevel.Coach), Person.Labels<ClubMemberAuthBoxUI>());
            Person.Tap<ClubMemberAuthBoxUI>(nameof(ClubMemberAuthBoxUI.OnClickOK));
            // The client's member shows Coach first; then the server's stored level is compared as
            // its byte value.
            Assert.True(Person.WaitFor(() => club.members.Find(jays.userKey).authLevel == ClubMemberLevel.Coach, 5), "the level did not change: " + Person.Shown());
            lock (Lobby.Server.gate) Assert.Equal((byte)ClubMemberLevel.Coach, c.Level(jays.userKey));

            // An expel costs DailyKick_CP club points: without them it is refused with a message.
            lock (Lobby.Server.gate) c.clubPoint = 0;
            // With no points the question still comes and only the answer is refused; Jays must
            // still be in the server's members.
            TapMemberMenu("Jays", ClubMemberControllMenuType.Withdraw);
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 3), "no expel question: " + Person.Shown());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageUI>() != null, 5), "the refusal showed nothing: " + Person.Shown());
            lock (Lobby.Server.gate)
            {
                Assert.Contains(jays.userKey, c.members);
                // Exactly DailyKick_CP points are given, so a paid expel leaves the club at 0, as
                // checked below.
                c.clubPoint = (long)ClubDefineTBL.GetData(ClubDefine.DailyKick_CP);
            }
            TapMemberMenu("Jays", ClubMemberControllMenuType.Withdraw);
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 3), "no expel question: " + Person.Shown());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            // The client list loses Jays first; then the server must have dropped the member,
            // cleared Jays' club key to 0 and spent the points.
            Assert.True(Person.WaitFor(() => club.members.Find(jays.userKey) == null, 5), "Jays is still listed: " + Person.Shown());
            lock (Lobby.Server.gate)
            {
                Assert.DoesNotContain(jays.userKey, c.members);
                Assert.Equal(0, jays.clubKey);
                Assert.Equal(0, c.clubPoint);
            }
            Lobby.Home();
        }

        [Fact]
        public void FriendFoundByNameIsAskedAcceptedAndDeleted()
        {
            Lobby.Enter();
            // The folder is named by process id and team, keeping Reds' device apart.
            string device = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId, "reds");
            // The script runs show FriendRelationListItem after the search and before the request,
            // so its output holds the listed rows' labels as found.
            string shown = Person.Run("wait 15;click LoginSceneUI.OnClick_EnterGame;wait 3;click TeamSelectSceneUI_CPBL.OnSelectTeam1;click TeamSelectSceneUI_CPBL.OnCreateTeam_OK;wait 1;"
                + "click TeamSelectBoxUI.OnClose;wait 1;type Reds;click TeamNameSelectSceneUI.OnNext;wait 2;click PlayerSelectSceneUI.OnClickPlayerCard 1010;click PlayerSelectSceneUI.OnNext;"
                + "click PlayerSelectSceneUI.OnClickPlayerCard 1001;click PlayerSelectSceneUI.OnNext;wait 2;click TeamCreateStaffSceneUI.OnNext;wait 2;click TeamCreateFinalSceneUI.OnNext;wait 3;"
                + "click MessageLogoBoxUI.OnOk;wait 5;click MainMenuSceneUI.OnFriend;wait 3;type " + Lobby.TeamName + ";click FriendSceneUI.OnClickSearch;wait 1;click MessageBoxUI.OnOk;wait 2;"
                + "show FriendRelationListItem;click FriendRelationListItem.OnRequest;wait 2;quit", device);
            Assert.True(shown.Contains("label_name: " + Lobby.TeamName), "Reds did not find " + Lobby.TeamName + ": " + shown);
            // The team found leads the recommend tab, once.
            string[] recommended = shown.Substring(shown.IndexOf("> show FriendRelationListItem")).Split('\n').Skip(1).TakeWhile(l => !l.StartsWith(">"))
                .Where(l => l.Contains("label_name: ")).Select(l => l.Substring(l.IndexOf("label_name: ") + 12).Trim()).ToArray();
            // The team must be the first name and appear only once.
            Assert.True(recommended.Length > 0 && recommended[0] == Lobby.TeamName && recommended.Count(n => n == Lobby.TeamName) == 1, "the recommend tab lists " + string.Join(", ", recommended));

            Lobby.Open(nameof(MainMenuSceneUI.OnFriend), "FriendScene");
            Person.Tap<FriendRelationSceneUI>(nameof(FriendRelationSceneUI.OnToggleReceive));
            Assert.True(Person.WaitFor(() => Person.Screen<FriendRelationListItem>() != null, 3), "no request from Reds: " + Person.Shown());
            FriendManager friends = Singleton<FriendManager>.Inst;
            FriendRelationListItem asking = null;
            // Rows are matched by the private data field's friend name, so a request row of
            // another team is never accepted here.
            foreach (MonoBehaviour mb in Host.ActiveBehaviours())
                if (mb is FriendRelationListItem i && ((FriendData)typeof(FriendRelationListItem).GetField("data", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(i)).friendName == "Reds") asking = i;
            Assert.True(asking != null, "no request from Reds: " + Person.Shown());
            Host.Post(asking.OnAccept);
            Lobby.Settle();
            // Looked for in the client's accepted list, which must now hold Reds.
            FriendData reds = friends.GetFriends(FriendType.Accept).friends.Find(f => f.friendName == "Reds");
            Assert.NotNull(reds);

            // Reds' lineup, opened from the friend list, deletes the friend; the box and the waiting screen close.
            Person.Tap<FriendSceneUI>(nameof(FriendSceneUI.OnClickListTab));
            FriendListItem listed = null;
            // A row's data may still be null while the list fills, hence the null-conditional
            // inside the wait.
            Person.WaitFor(() => (listed = Array.Find(Host.ActiveBehaviours().ToArray(), mb => mb is FriendListItem i
                && ((FriendData)typeof(FriendListItem).GetField("data", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(i))?.friendName == "Reds") as FriendListItem) != null, 3);
            Assert.True(listed != null, "Reds is not in the friend list: " + Person.Shown());
            Host.Post(listed.OnUserLineupView);
            Assert.True(Person.WaitFor(() => Person.Screen<UserLineupViewBoxUI>() != null, 5), "no lineup of Reds: " + Person.Shown());
            // the staff tab shows Reds' four staff (a slot shows the staff of its position)
            Person.Tap("LineupSelectTapUI@UserLineupViewBoxUI/root_object", nameof(LineupSelectTapUI.OnClickStaff));
            // Built from the server's staff of Reds with a position above 0, each as "label_Name:
            // name |"; there must be four, each appearing in the box's labels within a wait of 2.
            string[] staffNames;
            lock (Lobby.Server.gate) staffNames = Lobby.Server.store.all.First(a => a.teamName == "Reds").staffs.Where(st => st.position > 0).Select(st => "label_Name: " + StaffTBL.GetData(st.staffID).name + " |").ToArray();
            Assert.True(staffNames.Length == 4 && Person.WaitFor(() => staffNames.All(Person.Labels<UserLineupViewBoxUI>().Contains), 2), "Reds' staff tab shows no staff: " + Person.Labels<UserLineupViewBoxUI>());
            // the roster picker shows Reds' rosters: the first's overall, no second
            Person.Tap("LineupSelectTapUI@UserLineupViewBoxUI/root_object", nameof(LineupSelectTapUI.OnClickRoster));
            // The picker is found by its path under the lineup box's root, then must hold roster
            // data.
            RosterSelectBoxUI picker = Host.FindActive("RosterSelectBoxUI@UserLineupViewBoxUI/root_object") as RosterSelectBoxUI;
            Assert.True(picker != null && picker.userRosterInfo != null, "no picker of Reds' rosters: " + Person.Shown());
            // The expected overall is computed from the picker's own data for the default roster
            // number and must be above 0; the second roster must read "-".
            int overall = Manage.Utility.GetLineupTotalOverall(picker.userRosterInfo.FindRoster(Roster.defRosterNo).GetLineupPlayers());
            string rosters = string.Join(" | ", System.Array.ConvertAll(picker.GetComponentsInChildren<UILabel>(), l => l.name + ": " + l.text));
            Assert.True(overall > 0 && rosters.Contains("label_RosterA: " + overall + " |") && rosters.Contains("label_RosterB: -"), "Reds' rosters are not shown: " + rosters);
            Person.Tap("RosterSelectBoxUI@UserLineupViewBoxUI/root_object", nameof(RosterSelectBoxUI.OnClose));
            // The delete is sent from the lineup box; the client list must lose Reds and both the
            // box and the waiting screen must close.
            Person.Tap<UserLineupViewBoxUI>(nameof(UserLineupViewBoxUI.OnClickFriendDelete));
            Assert.True(Person.WaitFor(() => friends.GetFriends(FriendType.Accept).friends.Find(f => f.friendName == "Reds") == null, 5), "Reds is still a friend: " + Person.Shown());
            Assert.True(Person.WaitFor(() => Person.Screen<UserLineupViewBoxUI>() == null && Person.Screen<WaitingUI>() == null, 3), "the box or the waiting screen stays: " + Person.Shown());
            // The server is checked too: Reds' friends list no longer holds this team's key.
            lock (Lobby.Server.gate) Assert.DoesNotContain(Lobby.Account.userKey, Lobby.Server.store.all.First(a => a.teamName == "Reds").friends);
            Lobby.Home();
        }
    }
}
