using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Club missions, a club refusal, chat times and a friend found by name (issue 24), each from the
    /// lobby as a person goes: the day's check-in reaches the attendance mission and its reward is
    /// received; a chat line loaded again shows when it was said; a club name past the most is
    /// refused with a message; another person finds the team by name and
    /// asks it (Reds), the team accepts and ends the friendship.
    /// </summary>
    public class ClubMissionTests
    {
        static ClubManager club => Singleton<ClubManager>.Inst;

        [Fact]
        public void AttendanceReachesTheClubMissionAndItsRewardIsReceivedOnce()
        {
            Lobby.EnterClub();
            if (!club.dailyCheck.isCheck)
            {
                Lobby.TapClubActivity(1);
                Assert.True(Person.WaitFor(() => club.dailyCheck.isCheck, 5), "the check-in was not taken: " + Person.Shown());
            }
            Lobby.TapClubActivity(2);
            Assert.True(Person.WaitFor(() => Person.Scene == "MissionScene", 10), "no mission screen: " + Person.Shown());
            Lobby.Settle();
            MissionClubData row = MissionClubDailyTBL.GetData(1);   // check in to the club today
            Club.IMission attend = club.mission.lstDailyMission.Find(m => m.uID == row.uID);
            Assert.True(attend != null && attend.condition >= row.condition, "the check-in did not count: " + Person.Shown());
            Assert.Equal(Club.MissionState.Reward, attend.state);

            long points = club.clubBase.clubPoint;
            ClubMissionItem item = null;
            foreach (MonoBehaviour mb in Host.ActiveBehaviours())
                if (mb is ClubMissionItem i && (int)typeof(ClubMissionItem).GetField("uID", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(i) == row.uID) item = i;
            Assert.True(item != null, "no attendance mission row: " + Person.Shown());
            Host.Post(item.OnClickReceive);
            Assert.True(Person.WaitFor(() => Person.Screen<MessageItemBoxUI>() != null, 5), "no reward box: " + Person.Shown());
            Assert.True(Person.WaitFor(() => club.mission.lstDailyMission.Exists(m => m.uID == row.uID && m.state == Club.MissionState.Complete), 5), "the reward was not received: " + Person.Shown());
            // Asked again, the server has nothing left to give.
            Net.GProtocol.OnSend_R_CLUB_MISSION_REWARD(new System.Collections.Generic.List<int> { row.uID });
            Assert.True(Person.WaitFor(() => Person.Screen<MessageUI>() != null, 5), "a second reward was not refused: " + Person.Shown());
            Lobby.Home();
            Lobby.EnterClub();
            Assert.Equal(points + row.rewardCount, club.clubBase.clubPoint);
            Lobby.Home();
        }

        [Fact]
        public void ChatLineLoadedAgainShowsTheTimeItWasSaid()
        {
            Lobby.EnterClub();
            Person.Tap<ClubMainSceneUI>(nameof(ClubMainSceneUI.OnClickLiveTalk));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubChatBoxUI>() != null, 3), "no chat box: " + Person.Shown());
            string line = "Said at " + DateTime.Now.Ticks;
            Person.Type(Person.Screen<ClubChatBoxUI>(), "input_Chat", line);
            Person.Tap<ClubChatBoxUI>(nameof(ClubChatBoxUI.OnClickSend));
            Assert.True(Person.WaitFor(() => club.community.chatting.Exists(l => l.desc == line), 5), "the line did not come back: " + Person.Shown());
            // As if it had been said three hours ago: the list loaded again shows then, not now.
            GameServer.ClubData c = Lobby.Server.store.FindClub(club.clubBase.clubKey);
            DateTime said = DateTime.Now.AddHours(-3);
            c.chatSaid[c.chat.FindIndex(t => t.EndsWith(line))] = said;
            Lobby.Home();
            Lobby.EnterClub();
            Person.Tap<ClubMainSceneUI>(nameof(ClubMainSceneUI.OnClickLiveTalk));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubChatBoxUI>() != null, 3), "no chat box: " + Person.Shown());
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
            string name = club.clubBase.clubName;
            Person.Tap<ClubMainClubCardItemUI>(nameof(ClubMainClubCardItemUI.OnSetup));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubCreateBoxUI>() != null, 3), "no club setup box: " + Person.Shown());
            Person.Type(Person.Screen<ClubCreateBoxUI>(), "input_Name", "TheLongestClubNameOfAll");
            Person.Tap<ClubCreateBoxUI>(nameof(ClubCreateBoxUI.OnClickOK));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageUI>() != null, 5), "the refusal showed nothing: " + Person.Shown());
            Assert.Equal(name, club.clubBase.clubName);
            Lobby.Home();
        }

        [Fact]
        public void FriendFoundByNameIsAskedAcceptedAndDeleted()
        {
            Lobby.Enter();
            string device = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId, "reds");
            string shown = Person.Run("wait 15;click LoginSceneUI.OnClick_EnterGame;wait 3;click TeamSelectSceneUI_CPBL.OnSelectTeam1;click TeamSelectSceneUI_CPBL.OnCreateTeam_OK;wait 1;"
                + "click TeamSelectBoxUI.OnClose;wait 1;type Reds;click TeamNameSelectSceneUI.OnNext;wait 2;click PlayerSelectSceneUI.OnClickPlayerCard 1010;click PlayerSelectSceneUI.OnNext;"
                + "click PlayerSelectSceneUI.OnClickPlayerCard 1001;click PlayerSelectSceneUI.OnNext;wait 2;click TeamCreateStaffSceneUI.OnNext;wait 2;click TeamCreateFinalSceneUI.OnNext;wait 3;"
                + "click MessageLogoBoxUI.OnOk;wait 5;click MainMenuSceneUI.OnFriend;wait 3;type " + Lobby.TeamName + ";click FriendSceneUI.OnClickSearch;wait 1;click MessageBoxUI.OnOk;wait 2;"
                + "show FriendRelationListItem;click FriendRelationListItem.OnRequest;wait 2;quit", device);
            Assert.True(shown.Contains("label_name: " + Lobby.TeamName), "Reds did not find " + Lobby.TeamName + ": " + shown);

            Lobby.Open(nameof(MainMenuSceneUI.OnFriend), "FriendScene");
            Person.Tap<FriendRelationSceneUI>(nameof(FriendRelationSceneUI.OnToggleReceive));
            Assert.True(Person.WaitFor(() => Person.Screen<FriendRelationListItem>() != null, 3), "no request from Reds: " + Person.Shown());
            FriendManager friends = Singleton<FriendManager>.Inst;
            FriendRelationListItem asking = null;
            foreach (MonoBehaviour mb in Host.ActiveBehaviours())
                if (mb is FriendRelationListItem i && ((FriendData)typeof(FriendRelationListItem).GetField("data", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(i)).friendName == "Reds") asking = i;
            Assert.True(asking != null, "no request from Reds: " + Person.Shown());
            Host.Post(asking.OnAccept);
            Lobby.Settle();
            FriendData reds = friends.GetFriends(FriendType.Accept).friends.Find(f => f.friendName == "Reds");
            Assert.NotNull(reds);

            // The lineup view box's delete button sends this (the box opens from the friend list).
            Host.Post(() => Net.GProtocol.OnSend_R_FRIEND_DELETE(reds.friendDivision, reds.friendIndex));
            Assert.True(Person.WaitFor(() => friends.GetFriends(FriendType.Accept).friends.Find(f => f.friendName == "Reds") == null, 5), "Reds is still a friend: " + Person.Shown());
            Lobby.Home();
        }
    }
}
