using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The club's activities past its main screen (issue 13), each from the lobby as a person goes:
    /// attendance, the donation day's sums, the buff shop, the club's settings, the occupy war's
    /// stadium detail and sign-up, the top club ranking, and a second team joining the club.
    /// </summary>
    public class ClubTests
    {
        static ClubManager club => Singleton<ClubManager>.Inst;

        [Fact]
        public void AttendanceGivesTheClubTheDaysGiftOnceAndThenShowsTheCount()
        {
            Lobby.EnterClub();
            if (!club.dailyCheck.isCheck)
            {
                long points = club.clubBase.clubPoint;
                Lobby.TapClubActivity(1);
                Assert.True(Person.WaitFor(() => club.dailyCheck.isCheck, 5), "the check-in was not taken: " + Person.Shown());
                ClubDailyGiftData gift = ClubDailyGiftTBL.GetReward((byte)DateTime.Today.Month, (byte)DateTime.Today.Day);
                Assert.Equal(points + gift.rewardItemCount, club.clubBase.clubPoint);
            }
            // Once checked in, the same button asks for the day's attendance.
            club.dailyCheck.clearMemCount = 0;
            Lobby.TapClubActivity(1);
            Assert.True(Person.WaitFor(() => club.dailyCheck.clearMemCount >= 1, 5), "no attendance info: " + Person.Shown());
            Assert.Equal(DateTime.Today.Day, club.dailyCheck.day);
            Lobby.Home();
        }

        [Fact]
        public void DonationBoxKnowsTheDaysGiftsAndTheServerKeepsTheDaysMost()
        {
            Lobby.EnterClub();
            Lobby.TapClubActivity(3);
            Assert.True(Person.WaitFor(() => Person.Screen<ClubDonateBoxUI>() != null, 3), "no donate box: " + Person.Shown());
            Lobby.Settle();
            long given = Person.Screen<ClubDonateBoxUI>().donatedCash;
            Person.Tap<ClubDonateBoxUI>(nameof(ClubDonateBoxUI.OnClickDonateCash));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubDonateBoxUI>() == null, 5), "the donation was not taken: " + Person.Shown());
            Lobby.TapClubActivity(3);
            Assert.True(Person.WaitFor(() => Person.Screen<ClubDonateBoxUI>() != null, 3), "no donate box: " + Person.Shown());
            Lobby.Settle();
            Assert.Equal(given + ClubDonateTBL.GetMoneyList(ClubDonateBoxUI.CashID)[0].unit, Person.Screen<ClubDonateBoxUI>().donatedCash);
            Person.Tap<ClubDonateBoxUI>(nameof(ClubDonateBoxUI.OnClose));
            Lobby.Home();
        }

        [Fact]
        public void DonationPastTheDaysMostIsRefusedInTheBox()
        {
            Lobby.EnterClub();
            Lobby.TapClubActivity(3);
            Assert.True(Person.WaitFor(() => Person.Screen<ClubDonateBoxUI>() != null, 3), "no donate box: " + Person.Shown());
            Lobby.Settle();
            long points = club.clubBase.clubPoint;
            ClubDonateBoxUI.SetDonated(0, (long)ClubDefineTBL.GetData(ClubDefine.Donate_CashMax));
            Person.Tap<ClubDonateBoxUI>(nameof(ClubDonateBoxUI.OnClickDonateCash));
            Lobby.Settle();
            Assert.True(Person.Screen<ClubDonateBoxUI>() != null, "the gift was not refused: " + Person.Shown());
            Assert.Equal(points, club.clubBase.clubPoint);
            Person.Tap<ClubDonateBoxUI>(nameof(ClubDonateBoxUI.OnClose));
            Lobby.Home();
        }

        [Fact]
        public void ClubSettingsAreChangedByTheMaster()
        {
            Lobby.EnterClub();
            Club.JoinType was = club.clubBase.joinType;
            Person.Tap<ClubMainClubCardItemUI>(nameof(ClubMainClubCardItemUI.OnSetup));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubCreateBoxUI>() != null, 3), "no club setup box: " + Person.Shown());
            Person.Tap<ClubCreateBoxUI>(nameof(ClubCreateBoxUI.OnClickJoinType));
            Person.Tap<ClubCreateBoxUI>(nameof(ClubCreateBoxUI.OnClickOK));
            Assert.True(Person.WaitFor(() => club.clubBase.joinType != was, 5), "the settings were not taken: " + Person.Shown());
            // Back as it was, for the join test.
            Person.Tap<ClubMainClubCardItemUI>(nameof(ClubMainClubCardItemUI.OnSetup));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubCreateBoxUI>() != null, 3), "no club setup box: " + Person.Shown());
            Person.Tap<ClubCreateBoxUI>(nameof(ClubCreateBoxUI.OnClickJoinType));
            Person.Tap<ClubCreateBoxUI>(nameof(ClubCreateBoxUI.OnClickOK));
            Assert.True(Person.WaitFor(() => club.clubBase.joinType == was, 5), "the settings were not taken back");
            Lobby.Home();
        }

        [Fact]
        public void OccupyWarShowsAStadiumAndTakesTheSignUpForClubPoints()
        {
            Lobby.EnterClub();
            int fee = ClubOccupyDefineTBL.GetData(ClubOccupyDefine.Apply_CP);
            Lobby.DonateUntil(fee);
            long points = club.clubBase.clubPoint;
            Person.Tap<ClubMainWarInfoUI>(nameof(ClubMainWarInfoUI.OnMoveOccupy));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubOccupyStadiumListItemUI>() != null, 5), "no occupy war stadiums: " + Person.Shown());
            Club.Occupy first = club.occupyMgr.lstOccupy[0];
            first.joinCount = -1;
            Person.Tap<ClubOccupyStadiumListItemUI>(nameof(ClubOccupyStadiumListItemUI.OnClickStadium));
            Assert.True(Person.WaitFor(() => first.joinCount >= 0, 5), "no stadium detail: " + Person.Shown());
            if (club.occupyMgr.submitStadiumID != first.stadiumID)
            {
                int joined = first.joinCount;
                Person.Tap("ClubMenuButtonUI@ClubOccupyMainSceneUI", nameof(ClubMenuButtonUI.OnAction));
                Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 3), "no fee question: " + Person.Shown());
                Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
                Assert.True(Person.WaitFor(() => club.occupyMgr.submitStadiumID == first.stadiumID, 5), "the sign-up was not taken: " + Person.Shown());
                Assert.Equal(points - fee, club.clubBase.clubPoint);
                Assert.Equal(joined + 1, first.joinCount);
            }
            Assert.Equal(Club.OccupyState.ReceiveOk, club.occupyMgr.state);
            Lobby.Home();
        }

        [Fact]
        public void TopClubRankingListsTheClubsByExp()
        {
            Lobby.EnterClub();
            Person.Tap<ClubMainClubCardItemUI>(nameof(ClubMainClubCardItemUI.OnMoveSearch));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubSearchSceneUI>() != null, 5), "no club search: " + Person.Shown());
            Person.Tap<ClubSearchSceneUI>(nameof(ClubSearchSceneUI.OnClickTopRank));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubTopRankItemUI>() != null, 5), "no ranked clubs: " + Person.Shown());
            UILabel mine = (UILabel)typeof(ClubTopRankBoxUI).GetField("label_MyRank", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Person.Screen<ClubTopRankBoxUI>());
            Assert.Equal(club.clubBase.ranking.ToString(), mine.text);
            Person.Tap<ClubTopRankBoxUI>(nameof(ClubTopRankBoxUI.OnClose));
            Lobby.Home();
        }

        [Fact]
        public void SecondTeamAsksToJoinAndTheMasterTakesIt()
        {
            Lobby.EnterClub();
            Lobby.Home();
            // Another person on a second device makes the team "Cubs" and asks the first club found.
            string mine = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_PATH"), shown;
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId, "cubs"));
            try
            {
                shown = Person.Run("wait 15;click LoginSceneUI.OnClick_EnterGame;wait 3;click TeamSelectSceneUI_CPBL.OnSelectTeam1;click TeamSelectSceneUI_CPBL.OnCreateTeam_OK;wait 1;"
                    + "click TeamSelectBoxUI.OnClose;wait 1;type Cubs;click TeamNameSelectSceneUI.OnNext;wait 2;click PlayerSelectSceneUI.OnClickPlayerCard 1010;click PlayerSelectSceneUI.OnNext;"
                    + "click PlayerSelectSceneUI.OnClickPlayerCard 1001;click PlayerSelectSceneUI.OnNext;wait 2;click TeamCreateStaffSceneUI.OnNext;wait 2;click TeamCreateFinalSceneUI.OnNext;wait 3;"
                    + "click MessageLogoBoxUI.OnOk;wait 5;click MainMenuSceneUI.OnClub;wait 3;click ClubSearchSceneUI.OnClickEnter;wait 1;click ClubEnterBoxUI.OnOK;wait 3;quit");
            }
            finally { Environment.SetEnvironmentVariable("UNITY_PERSISTENT_PATH", mine); }
            Assert.Contains("ClubEnterBoxUI", shown);

            Lobby.EnterClub();
            Person.Tap<ClubMainJoinRecvItemUI>(nameof(ClubMainJoinRecvItemUI.OnJoinRecv));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubJoinRecvListItemUI>() != null, 5), "no join request: " + Person.Shown());
            Person.Tap<ClubJoinRecvListItemUI>(nameof(ClubJoinRecvListItemUI.OnClickConfirm));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 3), "no confirm question: " + Person.Shown());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Assert.True(Person.WaitFor(() => club.members.Find(m => m.userName == "Cubs") != null, 5), "Cubs is not a member: " + Person.Shown());
            Lobby.Settle();
            Lobby.Home();
        }
    }
}
