using System;
using System.IO;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The club and the friends, each from the lobby as a person goes: a club is
    /// made (or entered), its main screen shows, a line is posted in its chat, gold is donated (the
    /// top bar shows what is left), its buffs, the occupy war's stadiums and its missions are shown;
    /// a friend is taken on and sent a gift; a team that takes on this team's request (told as sent, and asked again as waiting) sees it on line;
    /// the gifts sent to all friends at once are told in a sentence.
    /// </summary>
    public class ClubFriendTests
    {
        [Fact]
        public void ClubIsMadeAndItsMainScreenTakesChatDonationsAndShowsBuffs()
        {
            // The main screen waits for the club, its members and its community to load.
            Lobby.EnterClub();
            ClubManager club = Singleton<ClubManager>.Inst;
            Assert.Contains(club.members, m => m.userName == Lobby.TeamName && m.authLevel == ClubMemberLevel.Manager);

            Person.Tap<ClubMainSceneUI>(nameof(ClubMainSceneUI.OnClickLiveTalk));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubChatBoxUI>() != null, 3), "no chat box: " + Person.Shown());
            string line = "Batting practice at " + DateTime.Now.Ticks;
            Person.Type(Person.Screen<ClubChatBoxUI>(), "input_Chat", line);
            Person.Tap<ClubChatBoxUI>(nameof(ClubChatBoxUI.OnClickSend));
            Assert.True(Person.WaitFor(() => club.community.chatting.Exists(l => l.desc == line && l.writer == Lobby.TeamName), 5), "the line did not come back: " + Person.Shown());
            Person.Tap<ClubChatBoxUI>(nameof(ClubChatBoxUI.OnClose));

            // A donation of gold from the activity menu: the team pays, the club gains its points.
            long gold = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT), clubPoint = club.clubBase.clubPoint;
            Lobby.TapClubActivity(3);
            Assert.True(Person.WaitFor(() => Person.Screen<ClubDonateBoxUI>() != null, 3), "no donate box: " + Person.Shown());
            ClubDonateData row = ClubDonateTBL.GetMoneyList(ClubDonateBoxUI.GoldID)[0];
            Person.Tap<ClubDonateBoxUI>(nameof(ClubDonateBoxUI.OnClickDonateGold));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubDonateBoxUI>() == null, 5), "the donation was not taken: " + Person.Shown());
            Assert.Equal(gold - row.unit, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
            Assert.Equal(clubPoint + row.rewardValue1, club.clubBase.clubPoint);
            // The top bar shows the gold left.
            UILabel shownGold = MainTopUI.main.label_Gold.GetComponent<UILabel>();
            Assert.True(Person.WaitFor(() => shownGold.text.Trim() == Manage.Utility.GetMoneyText(gold - row.unit), 3), "the top bar shows " + shownGold.text);

            Person.Tap<ClubMainBuffInfoUI>(nameof(ClubMainBuffInfoUI.OnOpenBuffBox));
            Lobby.Settle();
            Assert.True(Person.Screen<ClubBuffBoxUI>() != null && Person.Screen<ClubBuffItemUI>() != null, "no buff slots: " + Person.Shown());
            Person.Tap<ClubBuffBoxUI>(nameof(ClubBuffBoxUI.OnClose));

            // The club's missions open in the mission screen.
            Lobby.TapClubActivity(2);
            Assert.True(Person.WaitFor(() => Person.Scene == "MissionScene", 10), "no mission screen: " + Person.Shown());
            Lobby.Settle();
            Assert.True(Person.Screen<ClubMissionUI>() != null && Person.Screen<ClubMissionItem>() != null, "no club missions: " + Person.Shown());
            Lobby.Home();

            // The occupy war screen opens from the club main screen and lists the stadiums.
            Lobby.Open(nameof(MainMenuSceneUI.OnClub), "ClubScene");
            Assert.True(Person.WaitFor(() => Person.Screen<ClubMainSceneUI>() != null, 10), "no club main screen: " + Person.Shown());
            Person.Tap<ClubMainWarInfoUI>(nameof(ClubMainWarInfoUI.OnMoveOccupy));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubOccupyStadiumListItemUI>() != null, 5), "no occupy war stadiums: " + Person.Shown());
            Assert.True(club.occupyMgr.lstOccupy.Count > 0 && club.occupyMgr.lstOccupy.TrueForAll(o => o.isVaildStadium), "stadiums unknown to ClubOccupyInfoTBL");
            Lobby.Home();
        }

        /// <summary>Another person (a second device against the same server) makes the team "Bears"
        /// and asks the first team its recommends for friendship.</summary>
        static void BearsAskForFriendship()
        {
            string device = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId, "bears");
            string commands = "wait 15;click LoginSceneUI.OnClick_EnterGame;wait 3;click TeamSelectSceneUI_CPBL.OnSelectTeam1;click TeamSelectSceneUI_CPBL.OnCreateTeam_OK;wait 1;"
                + "click TeamSelectBoxUI.OnClose;wait 1;type Bears;click TeamNameSelectSceneUI.OnNext;wait 2;click PlayerSelectSceneUI.OnClickPlayerCard 1010;click PlayerSelectSceneUI.OnNext;"
                + "click PlayerSelectSceneUI.OnClickPlayerCard 1001;click PlayerSelectSceneUI.OnNext;wait 2;click TeamCreateStaffSceneUI.OnNext;wait 2;click TeamCreateFinalSceneUI.OnNext;wait 3;"
                + "click MessageLogoBoxUI.OnOk;wait 5;click MainMenuSceneUI.OnFriend;wait 3;click FriendRelationSceneUI.OnToggleRecommand;wait 1;show FriendRelationListItem;"
                + "click FriendRelationListItem.OnRequest;wait 2;quit";
            string shown = Person.Run(commands, device);
            Assert.True(shown.Contains("label_name: " + Lobby.TeamName), "Bears did not find " + Lobby.TeamName + ": " + shown);
            Assert.True(shown.Contains("btn_Request: Add friend"), "the request button has no text: " + shown);
        }

        [Fact]
        public void FriendIsTakenOnAndSentAGift()
        {
            Lobby.Enter();
            BearsAskForFriendship();
            Lobby.Open(nameof(MainMenuSceneUI.OnFriend), "FriendScene");
            // the requests page opens on its recommend tab: the teams recommended, or its empty text
            string opened = Person.Labels<FriendRelationSceneUI>();
            Assert.True(opened.Contains("label_name: ") || opened.Contains("label_empty: " + Manage.Utility.GetString(961042)), "the requests page opens on no tab: " + opened);
            Person.Tap<FriendRelationSceneUI>(nameof(FriendRelationSceneUI.OnToggleReceive));
            Assert.True(Person.WaitFor(() => Person.Screen<FriendRelationListItem>() != null, 3), "no request from Bears: " + Person.Shown());
            Person.Tap<FriendRelationListItem>(nameof(FriendRelationListItem.OnAccept));
            Lobby.Settle();
            string after = Person.Labels<FriendRelationSceneUI>();   // the page stays on its received tab
            Assert.True(after.Contains("label_empty: " + Manage.Utility.GetString(961043)) || after.Contains(Manage.Utility.GetString(961035)), "the requests page left its received tab: " + after);
            FriendManager friends = Singleton<FriendManager>.Inst;
            Assert.NotNull(friends.GetFriends(FriendType.Accept).friends.Find(f => f.friendName == "Bears"));

            Person.Tap<FriendSceneUI>(nameof(FriendSceneUI.OnClickListTab));
            Assert.True(Person.WaitFor(() => Person.Screen<FriendListItem>() != null, 3), "no friend list: " + Person.Shown());
            // Bears' device has quit: the row reads off line, with its last login, not on line
            string bears = Person.Labels<FriendListItem>();
            Assert.True(bears.Contains("label_onoff: " + Manage.Utility.GetString(910062)) && !bears.Contains("label0: Online"), "Bears' row: " + bears);
            int points = friends.friendShipPoint;
            Person.Tap<FriendListItem>(nameof(FriendListItem.OnSend));
            Lobby.Settle();
            Assert.True(friends.friendShipPoint > points, "no friendship points for the gift: " + Person.Shown());
            Assert.False(friends.GetFriends(FriendType.Accept).friends.Find(f => f.friendName == "Bears").isSendOK, "the gift can be sent again today");
            if (Person.Screen<MessageBoxUI>() != null) Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            // the friendship reward with too few points for it is refused with a word
            lock (Lobby.Server.gate) Lobby.Account.friendShipPoint = 0;
            Person.Tap<FriendSceneUI>(nameof(FriendSceneUI.OnClickFriendshipReward));
            Assert.True(Person.WaitFor(() => Person.Says(970093, 1), 5), "no word of the refused reward: " + Person.Shown());
            // with the points of the list's next step (FriendRewardTBL) its reward is paid and the next step comes
            FriendRewardData step = friends.friendRewardData;
            Assert.True(step != null, "the friend list gives no next reward");
            long gold;
            lock (Lobby.Server.gate) { Lobby.Account.friendShipPoint = step.maxFriendshipPoint; gold = Lobby.Account.point; }
            if (Person.Screen<MessageBoxUI>() != null) Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Person.Tap<FriendSceneUI>(nameof(FriendSceneUI.OnClickFriendshipReward));
            Assert.True(Person.WaitFor(() => friends.friendRewardData != step, 5), "no next reward: " + Person.Shown());
            Assert.Equal(step.UID + 1, friends.friendRewardData.UID);
            Assert.Equal(GameServer.ShopHandlers.ITEM_GOLD, step.rewardID);
            lock (Lobby.Server.gate) Assert.Equal(gold + step.rewardAmount, Lobby.Account.point);
            Lobby.Home();
        }

        [Fact]
        public void TeamOnLineShowsOnToTheFriendWhoTakesItsRequest()
        {
            // Another person makes the team "Expos"; this team finds it by name and asks it.
            string device = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId, "expos");
            string login = "wait 15;click LoginSceneUI.OnClick_EnterGame;wait 3;";
            Person.Run(login + "click TeamSelectSceneUI_CPBL.OnSelectTeam1;click TeamSelectSceneUI_CPBL.OnCreateTeam_OK;wait 1;click TeamSelectBoxUI.OnClose;wait 1;type Expos;"
                + "click TeamNameSelectSceneUI.OnNext;wait 2;click PlayerSelectSceneUI.OnClickPlayerCard 1010;click PlayerSelectSceneUI.OnNext;click PlayerSelectSceneUI.OnClickPlayerCard 1001;"
                + "click PlayerSelectSceneUI.OnNext;wait 2;click TeamCreateStaffSceneUI.OnNext;wait 2;click TeamCreateFinalSceneUI.OnNext;wait 3;click MessageLogoBoxUI.OnOk;wait 3;quit", device);
            Lobby.Open(nameof(MainMenuSceneUI.OnFriend), "FriendScene");
            Person.Type(Person.Screen<FriendSceneUI>(), "input_Search", "Expos");
            Person.Tap<FriendSceneUI>(nameof(FriendSceneUI.OnClickSearch));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 3), "no search question: " + Person.Shown());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Assert.True(Person.WaitFor(() => Person.Screen<FriendRelationListItem>() != null, 5), "Expos was not found: " + Person.Shown());
            Person.Tap<FriendRelationListItem>(nameof(FriendRelationListItem.OnRequest));   // the team found leads the list
            Assert.True(Person.WaitFor(() => { lock (Lobby.Server.gate) return Lobby.Account.friendRequestsSent.Count > 0 && Lobby.Server.store.FindByUserKey(Lobby.Account.friendRequestsSent[^1]).teamName == "Expos"; }, 5),
                "Expos was not asked: " + Person.Shown());
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 5), "no word of the request: " + Person.Shown());
            Assert.Contains(Manage.Utility.GetStringFormat(912091, "Expos"), Person.Labels<MessageBoxUI>());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            // found and asked again: the request is already waiting
            Person.Type(Person.Screen<FriendSceneUI>(), "input_Search", "Expos");
            Person.Tap<FriendSceneUI>(nameof(FriendSceneUI.OnClickSearch));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 3), "no search question: " + Person.Shown());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Assert.True(Person.WaitFor(() => Person.Screen<FriendRelationListItem>() is FriendRelationListItem row && Array.Exists(row.GetComponentsInChildren<UILabel>(), l => l.text == "Expos"), 5), "Expos was not found again: " + Person.Shown());
            Person.Tap<FriendRelationListItem>(nameof(FriendRelationListItem.OnRequest));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 5), "no word of the second request: " + Person.Shown());
            Assert.Contains(Manage.Utility.GetString(961022), Person.Labels<MessageBoxUI>());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Home();

            // Expos takes the request on its device while this team is on line: its friend list shows it on.
            string shown = Person.Run(login + "wait 2;click MainMenuSceneUI.OnFriend;wait 3;click FriendRelationSceneUI.OnToggleReceive;wait 1;click FriendRelationListItem.OnAccept;wait 2;"
                + "click FriendSceneUI.OnClickListTab;wait 1;show FriendListItem;quit", device);
            Assert.Contains("label_name: " + Lobby.TeamName, shown);
            Assert.Contains("label_onoff: " + Manage.Utility.GetString(910061), shown);

            // The next day this team sends all its friends their gifts at once (Expos, and Bears when
            // FriendIsTakenOnAndSentAGift ran first): the word counts them in a sentence.
            lock (Lobby.Server.gate) Lobby.Account.friendGiftDay = DateTime.Now.AddDays(-1);
            Lobby.Open(nameof(MainMenuSceneUI.OnFriend), "FriendScene");
            Person.Tap<FriendSceneUI>(nameof(FriendSceneUI.OnClickListTab));
            Assert.True(Person.WaitFor(() => Person.Screen<FriendListItem>() != null, 3), "no friend list: " + Person.Shown());
            int friends = Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept).friendCount;
            Person.Tap<FriendListSceneUI>(nameof(FriendListSceneUI.OnSendAll));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 5), "no word of the gifts: " + Person.Shown());
            string said = Person.Labels<MessageBoxUI>();
            Assert.True(said.Contains(friends > 1 ? friends + " friends got " + friends + " mileage gifts." : "Expos got your mileage."), "the send-all's word: " + said);
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Home();
        }
    }
}
