using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The lobby's days: the day's check-in and its streak, the new user's gift (taken on
    /// the first lobby) and mission stages, the daily event mission, and the lobby's guide.
    /// </summary>
    public class AttendanceTests
    {
        static long Money(E_GAME_MONEY type) => Singleton<UserBase>.Inst.GetMoney(type);

        static bool Mark(Manage.NoticeType type) => Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(type);

        /// <summary>The reward box a check or a mission shows, closed with its button.</summary>
        static string RewardBox()
        {
            Assert.True(Person.WaitFor(() => Person.Screen<MessageItemBoxExUI>() != null, 10), "no reward box: " + Person.Shown());
            string text = ((UILabel)typeof(MessageItemBoxExUI).GetField("label_Message", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Person.Screen<MessageItemBoxExUI>())).text;
            Person.Tap<MessageItemBoxExUI>(nameof(MessageItemBoxExUI.OnClick_Ok));
            return text;
        }

        static void CloseCheckIn()
        {
            Person.Tap<DailyCheckBoxUI>(nameof(DailyCheckBoxUI.OnClickClose));
            Assert.True(Person.Screen<DailyCheckBoxUI>() == null, "the check-in stays: " + Person.Shown());
        }

        /// <summary>The lobby's attendance button opens the check-in, which takes the day's check-in:
        /// the next DailyGiftTBL day, and after yesterday's check-in the streak's next day (day 3 pays
        /// its DailyContGiftTBL gift); the attendance mark goes off.</summary>
        [Fact]
        public void AttendanceTakesTheDaysGiftAndTheStreaksNextDay()
        {
            Lobby.Enter();
            GameServer.Account a = Lobby.Account;
            Assert.True(Mark(Manage.NoticeType.Attendance), "no check-in due at login");
            int day;
            long gold;   // the server's: a match's rewards before reach the top bar with the next answer that carries the gold
            lock (Lobby.Server.gate)
            {
                a.lastAttendance = DateTime.Today.AddDays(-1);   // the two days before were checked in
                a.attendanceStreak = 2;
                day = a.attendanceCount + 1;
                gold = a.point;
            }
            Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnAttendanceCheck));
            Assert.Equal(Manage.Utility.GetStringFormat(936018, day), RewardBox());
            Assert.Equal(Manage.Utility.GetStringFormat(936044, 3), RewardBox());   // the streak's gift, after the day's
            lock (Lobby.Server.gate)
            {
                Assert.Equal(day, a.attendanceCount);
                Assert.Equal(3, a.attendanceStreak);
            }
            Assert.Equal(3, Singleton<UserBase>.Inst.continueDailyData.attendCount);
            Assert.Equal(gold + DailyGiftTBL.GetDataList(DateTime.Now.Month).GetData(day).nItemValue + DailyContGiftTBL.GetDataList(1)[2].itemValue, Money(E_GAME_MONEY.eGM_POINT));
            Assert.False(Mark(Manage.NoticeType.Attendance), "the attendance mark stays");
            CloseCheckIn();
        }

        /// <summary>The streak bar's last milestone stands at the bar's end, whatever the bar's width
        /// against the number of milestones.</summary>
        [Fact]
        public void StreakBarsLastGiftStandsAtTheBarsEnd()
        {
            Lobby.Enter();
            Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnAttendanceCheck));
            Lobby.Settle();
            while (Person.Screen<MessageItemBoxExUI>() != null) RewardBox();
            ContinueDailyCheckUI check = Person.Screen<ContinueDailyCheckUI>();
            UISlider bar = (UISlider)typeof(ContinueDailyCheckUI).GetField("uiSlider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(check);
            var items = (List<ContinueDailyCheckItemUI>)typeof(ContinueDailyCheckUI).GetField("lstItemUI", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(check);
            ContinueDailyCheckItemUI last = items.OrderBy(i => i.attendCount).Last();
            Assert.Equal(Singleton<UserBase>.Inst.continueDailyData.maxCount, last.attendCount);
            Assert.Equal(bar.transform.localPosition.x + bar.backgroundWidget.width, last.transform.localPosition.x, 3);
            CloseCheckIn();
        }

        /// <summary>The monthly check-in's extra check-in buys a day of the month logged in but not
        /// checked in: the next DailyGiftTBL day at its cost in diamonds, paying its gift; with every
        /// login day checked in it says so and sends nothing.</summary>
        [Fact]
        public void ExtraCheckInBuysTheNextDayAtItsCost()
        {
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_CASH, 100);   // diamonds for the day's cost, whatever other tests spent
            GameServer.Account a = Lobby.Account;
            int day;
            lock (Lobby.Server.gate)
            {
                a.lastAttendance = DateTime.Today;   // checked in today, a login day of the month missed
                a.monthLoginCount = (byte)(a.attendanceCount + 1);
                a.dailyUpdateDay = DateTime.Today.AddDays(-1);
                day = a.attendanceCount + 1;
            }
            Lobby.OpenAndHome(nameof(MainMenuSceneUI.OnMission), "MissionScene");   // today's lobby
            DailyGiftData gift = DailyGiftTBL.GetDataList(DateTime.Now.Month).GetData(day);
            long cash = Money(E_GAME_MONEY.eGM_CASH), gold = Money(E_GAME_MONEY.eGM_POINT);
            Assert.True(cash >= gift.nCost, "too few diamonds: " + cash);
            Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnAttendanceCheck));
            Lobby.Settle();
            Person.Tap<DailyCheckUI>(nameof(DailyCheckUI.OnClickAddAttendance));
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Assert.Equal(Manage.Utility.GetStringFormat(936027, day), RewardBox());
            Assert.Equal(cash - gift.nCost + (gift.nItemUID == 2 ? gift.nItemValue : 0), Money(E_GAME_MONEY.eGM_CASH));
            Assert.Equal(gold + (gift.nItemUID == 1 ? gift.nItemValue : 0), Money(E_GAME_MONEY.eGM_POINT));
            lock (Lobby.Server.gate) Assert.Equal(day, a.attendanceCount);
            Person.Tap<DailyCheckUI>(nameof(DailyCheckUI.OnClickAddAttendance));   // every login day checked in
            Assert.True(Person.Screen<MessageUI>() != null && Person.Screen<MessageBoxUI>() == null, "no 'already checked in': " + Person.Shown());
            CloseCheckIn();
        }

        /// <summary>The daily event mission (Resources/server_events.txt) heads the daily missions and
        /// pays once the day's daily missions taken reach its count: refused before, paid once.</summary>
        [Fact]
        public void EventMissionPaysOnceTheDaysMissionsAreTaken()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnMission), "MissionScene");
            Person.Tap<MissionLobbyItemUI>(nameof(MissionLobbyItemUI.OnMission));
            Lobby.Settle();
            Func<MissionDailyEventData> ev = () => Singleton<MissionDailyManager>.Inst.m_EventmissionData;
            Assert.True(ev().bIsEvent && ev().nMaxCount == MissionDailyTBL.GetDataList().Count, "no event mission: " + ev().nMaxCount);
            long cash = Money(E_GAME_MONEY.eGM_CASH);
            int reward = ev().nEventItemCount;
            Host.Post(() => Net.GProtocol.OnSend_R_DAILY_MISSION_EVENT_REWARD());   // before the missions are taken
            Lobby.Settle();
            Assert.Equal(cash, Money(E_GAME_MONEY.eGM_CASH));
            Lobby.Home();

            GameServer.Account a = Lobby.Account;
            List<int> taken;
            lock (Lobby.Server.gate)
            {
                taken = new List<int>(a.missionRewarded);
                a.missionRewarded.Clear();
                a.missionRewarded.AddRange(MissionDailyTBL.GetDataList().Select(m => m.nUID));   // as if the day's missions were taken
            }
            try
            {
                Lobby.Open(nameof(MainMenuSceneUI.OnMission), "MissionScene");
                Person.Tap<MissionLobbyItemUI>(nameof(MissionLobbyItemUI.OnMission));
                Lobby.Settle();
                FieldInfo data = typeof(DailyMissionItem).GetField("data", BindingFlags.NonPublic | BindingFlags.Instance);
                DailyMissionItem row = Host.ActiveBehaviours().OfType<DailyMissionItem>().First(x => data.GetValue(x) == null);
                Host.Post(() => row.OnBtnClick());   // the event row's button
                Assert.True(Person.WaitFor(() => Person.Screen<MessageItemBoxUI>() != null, 10), "no reward: " + Person.Shown());
                Person.Tap<MessageItemBoxUI>(nameof(MessageItemBoxUI.OnClick_Ok));
                Lobby.Settle();
                long paid = Money(E_GAME_MONEY.eGM_CASH);
                Assert.Equal(cash + reward, paid);
                Assert.False(ev().bIsEvent, "the event row stays");
                Host.Post(() => Net.GProtocol.OnSend_R_DAILY_MISSION_EVENT_REWARD());   // again
                Lobby.Settle();
                Assert.Equal(paid, Money(E_GAME_MONEY.eGM_CASH));
            }
            finally
            {
                lock (Lobby.Server.gate)
                {
                    a.missionRewarded.Clear();
                    a.missionRewarded.AddRange(taken);
                }
            }
            Lobby.Home();
        }

        /// <summary>The bottom bar's guide button shows the lobby's guide marks; a mark's tap shows its
        /// StringGuideTBL text; closing goes back to the marks, then out.</summary>
        [Fact]
        public void GuideButtonShowsTheLobbysGuideTexts()
        {
            Lobby.Enter();
            Person.Tap<MainBottomUI>(nameof(MainBottomUI.OnRightClick));
            Assert.True(Person.WaitFor(() => Person.Screen<GuideMarkRC>() != null && Person.Screen<GuideViewUI>() != null, 3), "no guide marks: " + Person.Shown());
            Person.Tap("GuideMarkRC@recruit", nameof(GuideMarkRC.OnClickGuide));
            UILabel text = (UILabel)typeof(GuideViewUI).GetField("label_Guide", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Person.Screen<GuideViewUI>());
            Assert.Equal(StringGuideTBL.GetData(1, 2).szDesc[(int)GameSetting.Language], text.text);
            Person.Tap<GuideViewUI>(nameof(GuideViewUI.OnClickClose));
            Assert.True(Person.Screen<GuideMarkRC>() != null, "the marks are gone");
            Person.Tap<GuideViewUI>(nameof(GuideViewUI.OnClickClose));
            Assert.True(Person.Screen<GuideViewUI>() == null && Person.Screen<GuideMarkRC>() == null, "the guide stays: " + Person.Shown());
        }

        /// <summary>A new account is a new user: its first lobby opened the new user's check-in, which
        /// took the first DailyNewGiftTBL day (Lobby.Login closed it); a second ask the same day pays nothing.</summary>
        [Fact]
        public void NewAccountTookItsFirstNewUserGiftOnItsFirstLobby()
        {
            Lobby.Enter();
            NewDailyData daily = Singleton<UserBase>.Inst.newDailyData;
            Assert.Equal((int)NewDailyData.UserCase.NEW, daily.userCase);
            Assert.Equal(1, daily.attend_RecvCount);
            Assert.False(Mark(Manage.NoticeType.NewDailyAttend), "the new user's check-in mark stays");
            GameServer.Account a = Lobby.Account;
            long gold = Money(E_GAME_MONEY.eGM_POINT);
            Host.Post(() => Net.GProtocol.OnSend_R_DAILY_UPDATE_COMEBACK());
            Lobby.Settle();
            lock (Lobby.Server.gate) Assert.Equal(1, a.benefitGifts);
            Assert.Equal(gold, Money(E_GAME_MONEY.eGM_POINT));
        }

        /// <summary>The new user's first mission stage (log in) is reached by the login: the check-in's
        /// mission page takes its reward once; the next stage waits for the next day.</summary>
        [Fact]
        public void NewUserStageRewardIsTakenOnce()
        {
            Lobby.Enter();
            Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnAttendanceCheck));
            Assert.True(Person.WaitFor(() => Person.Screen<DailyCheckBoxUI>() != null, 5), "no check-in: " + Person.Shown());
            Person.Tap<DailyCheckBoxUI>(nameof(DailyCheckBoxUI.OnClickTap), (int)DailyCheckBoxTapType.NewDailyCheckMission);
            NewDailyMissionListItemUI first = Host.ActiveBehaviours().OfType<NewDailyMissionListItemUI>().FirstOrDefault(x => x.data.nMission_Stage == 1);
            Assert.True(first != null && first.missionState == NewDailyMissionListItemUI.MissionState.Reward, "stage 1 not to take: " + Person.Shown());
            long gold = Money(E_GAME_MONEY.eGM_POINT);
            Host.Post(() => first.OnClickGetReward());
            RewardBox();
            Assert.Equal(gold + first.data.nReward_Count, Money(E_GAME_MONEY.eGM_POINT));
            Assert.Equal(NewDailyMissionListItemUI.MissionState.Complete, first.missionState);
            Host.Post(() => Net.GProtocol.OnSend_R_COMEBACK_MISSION_REWARD());   // again
            Lobby.Settle();
            Assert.Equal(gold + first.data.nReward_Count, Money(E_GAME_MONEY.eGM_POINT));
            lock (Lobby.Server.gate) Assert.Equal(1, Lobby.Account.benefitMissionRecv);
            CloseCheckIn();
        }

        /// <summary>A day missed starts the streak again: the next day's check-in pays the day's gift
        /// and shows the streak at one (not the third day's gift); opened again the same day, it pays nothing.</summary>
        [Fact]
        public void StreakStartsAgainAfterAMissedDay()
        {
            Lobby.Enter();
            GameServer.Account a = Lobby.Account;
            int day;
            lock (Lobby.Server.gate)
            {
                a.lastAttendance = DateTime.Today.AddDays(-2);   // two days in a row, then a day missed
                a.attendanceStreak = 2;
                a.dailyUpdateDay = DateTime.Today.AddDays(-1);   // the lobby last looked yesterday
                day = a.attendanceCount + 1;
            }
            Lobby.OpenAndHome(nameof(MainMenuSceneUI.OnMission), "MissionScene");   // today's lobby
            Assert.True(Person.WaitFor(() => Mark(Manage.NoticeType.Attendance), 10), "no check-in due today");   // the daily update's notice comes when it comes
            Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnAttendanceCheck));
            Assert.Equal(Manage.Utility.GetStringFormat(936018, day), RewardBox());
            FieldInfo count = typeof(ContinueDailyCheckUI).GetField("label_AttendCount", BindingFlags.NonPublic | BindingFlags.Instance);
            Func<string> streak = () => ((UILabel)count.GetValue(Person.Screen<ContinueDailyCheckUI>())).text;
            Assert.True(Person.WaitFor(() => streak() == "1", 5), "the streak shows " + streak());
            CloseCheckIn();
            Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnAttendanceCheck));
            Lobby.Settle();
            Assert.True(Person.Screen<MessageItemBoxExUI>() == null && streak() == "1", "checked in again: " + Person.Shown());
            CloseCheckIn();
        }
    }
}
