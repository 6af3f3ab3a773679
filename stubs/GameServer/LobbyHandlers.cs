// Stand-in for the game server: the main lobby's requests (daily update, attendance, gifts, event
// popups, hot time) and the mailbox. Each reply follows the client's reader field by field.
using System;
using System.Collections.Generic;
using Net;

namespace GameServer
{
    public static class LobbyHandlers
    {
        const int MAIL_PAGE = 20;
        /// <summary>The DailyContGiftTBL term of the attendance streak.</summary>
        public const byte STREAK_TERM = 1;

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.N_DAILY_UPDATE, OnDailyUpdate);
            server.On(PROTOCOL_TYPE.R_EVENT_POPUP_INFO, OnEventPopupInfo);
            server.On(PROTOCOL_TYPE.R_HOTTIME_INFO, OnHotTimeInfo);
            server.On(PROTOCOL_TYPE.R_EVENT_RECV_REWARD, OnEventRecvReward);
            server.On(PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE, OnAttendance);
            server.On(PROTOCOL_TYPE.R_DAILY_GIFT_ADD, OnDailyGift);
            server.On(PROTOCOL_TYPE.R_MAIL_LIST, OnMailList);
            server.On(PROTOCOL_TYPE.R_MAIL_DELETE, OnMailDelete);
        }

        static bool LoggedIn(ClientSession s)
        {
            return s.account != null && s.account.teamCreated;
        }

        /// <summary>N_DAILY_UPDATE is answered with E_DAILY_UPDATE: the day's login state.</summary>
        static void OnDailyUpdate(ClientSession s, PacketRead r)
        {
            int eventPopupID = r.ReadInt32();
            r.ReadByte(); // lineup overall A
            r.ReadByte(); // lineup overall B
            if (!LoggedIn(s))
            {
                return;
            }
            Account a = s.account;
            DateTime now = DateTime.Now;
            LoginHandlers.CountLoginDay(a, now);
            // The first daily update of a day gives the day's login state (attendance, the new
            // user's gift) again; its notices come first, as the client reads them on this answer.
            bool changed = a.dailyUpdateDay.Date != now.Date;
            a.dailyUpdateDay = now;
            bool attendDue = a.lastAttendance.Date != now.Date;
            if (changed)
            {
                Notice(s, Manage.NoticeType.Attendance, attendDue ? 1 : 0);
                Notice(s, Manage.NoticeType.NewDailyAttend, NewUserHandlers.GiftDue(a) ? 1 : 0);
            }
            NewUserHandlers.TellStageDone(s);

            PacketWriter w = s.Packet(PROTOCOL_TYPE.E_DAILY_UPDATE);
            w.Serialize((byte)(changed ? 1 : 0));
            w.Serialize((byte)(attendDue ? 1 : 0)); // eLogin
            w.Serialize(a.monthLoginCount);
            w.Serialize((byte)0); // continued attendance count
            w.Serialize(Term()); // attendance term (DailyGiftTBL)
            w.Serialize(a.attendanceCount); // days checked in
            w.Serialize(STREAK_TERM);
            w.Serialize(Streak(a));
            w.Serialize((byte)0); // continued attendance term
            NewUserHandlers.Write(w, a);
            w.Serialize((byte)0); // special banners
            w.Serialize((byte)0); // overall product active
            w.Serialize((byte)0); // overall product id
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize((byte)(eventPopupID != ServerEvents.Version() ? 1 : 0)); // new event popup
            s.Answer(w);
        }

        /// <summary>The current events of Resources/server_events.txt, each in the account's state,
        /// and their version as the popup id the client reports back.</summary>
        static void OnEventPopupInfo(ClientSession s, PacketRead r)
        {
            byte isAuto = r.ReadByte();
            List<ServerEvents.Event> events = LoggedIn(s) ? ServerEvents.Current().FindAll(e => e.type < ServerEvents.TYPE_POPUP_END) : new List<ServerEvents.Event>();
            if (LoggedIn(s))
            {
                s.account.eventPopupID = ServerEvents.Version();
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_EVENT_POPUP_INFO);
            w.Serialize((byte)events.Count);
            foreach (ServerEvents.Event e in events)
            {
                w.Serialize(e.id);
                w.Serialize((byte)e.type);
                w.Serialize((byte)e.category);
                w.Serialize((byte)e.categorySub);
                w.Serialize((byte)e.extraValue);
                w.Serialize(e.value);
                w.Serialize(e.rewardItem);  // dest: the reward item
                w.Serialize(e.rewardCount); // src: its count
                w.Serialize(0);             // current count
                w.Serialize(0);             // total count
                w.Serialize(ServerEvents.Seconds(e));
                w.Serialize(ServerEvents.State(s.account, e));
            }
            w.Serialize(s.account != null ? s.account.eventPopupID : 0);
            w.Serialize(isAuto);
            s.Send(w);
        }

        /// <summary>A running login event's reward, once an account: it goes to the mailbox. 1 when
        /// no such event runs, 2 when the account has received it.</summary>
        static void OnEventRecvReward(ClientSession s, PacketRead r)
        {
            byte eventType = r.ReadByte();
            int eventUID = r.ReadInt32();
            ServerEvents.Event e = ServerEvents.All().Find(x => x.id == eventUID && x.type == eventType && x.type == ServerEvents.TYPE_LOGIN);
            byte result = !LoggedIn(s) || e == null || !ServerEvents.IsRunning(e) ? (byte)1
                : s.account.eventsRewarded.Contains(e.id) ? (byte)2 : (byte)0;
            if (result == 0)
            {
                s.account.eventsRewarded.Add(e.id);
                MailHandlers.Send(s.account, ShopHandlers.MAIL_SHOP, e.rewardItem, e.rewardCount, "");
                s.Save();
            }
            s.Send(PROTOCOL_TYPE.A_EVENT_RECV_REWARD, result, eventType, eventUID);
        }

        /// <summary>The running hot time bonuses of Resources/server_events.txt (the data holds no
        /// play-count hot time: the period list is empty).</summary>
        static void OnHotTimeInfo(ClientSession s, PacketRead r)
        {
            List<ServerEvents.Event> hot = ServerEvents.All().FindAll(e => e.type == ServerEvents.TYPE_HOTTIME_BONUS && ServerEvents.IsRunning(e));
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_HOTTIME_INFO);
            w.Serialize((byte)hot.Count);
            w.Serialize((byte)hot.Count);
            foreach (ServerEvents.Event e in hot)
            {
                w.Serialize((byte)e.category);    // mode
                w.Serialize((byte)e.categorySub); // detail
                w.Serialize(ServerEvents.Seconds(e));
                w.Serialize((byte)e.extraValue);  // type
                w.Serialize(e.value);
            }
            w.Serialize((byte)0);
            s.Send(w);
        }

        /// <summary>A lobby notice mark (E_CONTENTS_NOTI): its count set.</summary>
        public static void Notice(ClientSession s, Manage.NoticeType type, int count)
        {
            s.Send(PROTOCOL_TYPE.E_CONTENTS_NOTI, (byte)type, (byte)count);
        }

        /// <summary>The days checked in in a row, 0 once a day is missed.</summary>
        public static byte Streak(Account a)
        {
            return a.lastAttendance.Date >= DateTime.Today.AddDays(-1) ? a.attendanceStreak : (byte)0;
        }

        /// <summary>The DailyGiftTBL term of the check-in: the month (the client's monthly check-in,
        /// terms 1 to 12, which sells the days of the month logged in but not checked in).</summary>
        public static byte Term()
        {
            return (byte)DateTime.Now.Month;
        }

        /// <summary>The DailyGiftTBL row of a day of the month's check-in.</summary>
        static string[] DayGift(int day)
        {
            return Tables.Rows("DailyGiftTBL").Find(x => Tables.Int(x, 0) == Term() && Tables.Int(x, 1) == day);
        }

        /// <summary>Once a day: the month's attendance count goes up and pays the DailyGiftTBL gift of that day
        /// (gold, diamonds or mileage); the streak goes on from yesterday's (else starts again,
        /// as after its last DailyContGiftTBL day) and pays that day's gift; 1 when already attended today.</summary>
        static void OnAttendance(ClientSession s, PacketRead r)
        {
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_DAILY_UPDATE_ATTENDANCE);
            if (!LoggedIn(s) || s.account.lastAttendance.Date == DateTime.Now.Date)
            {
                w.Serialize((byte)1);
                s.Send(w);
                return;
            }
            Account a = s.account;
            List<string[]> streakDays = Tables.Rows("DailyContGiftTBL").FindAll(x => Tables.Int(x, 0) == STREAK_TERM);
            a.attendanceStreak = (byte)(Streak(a) > 0 && Streak(a) < streakDays.Count ? Streak(a) + 1 : 1);
            a.lastAttendance = DateTime.Now;
            a.attendanceCount++;
            string[] gift = DayGift(a.attendanceCount);
            int item = gift != null ? Tables.Int(gift, 2) : 0, value = gift != null ? Tables.Int(gift, 3) : 0;
            if (item == ShopHandlers.ITEM_GOLD) a.point += value;
            else if (item == ShopHandlers.ITEM_CASH) a.cash += value;
            else if (item == ShopHandlers.ITEM_MILEAGE) a.mileage += value;
            string[] streakGift = streakDays.Find(x => Tables.Int(x, 1) == a.attendanceStreak && Tables.Int(x, 2) > 0);
            if (streakGift != null)
            {
                MissionHandlers.Pay(a, Tables.Int(streakGift, 2), Tables.Int(streakGift, 3));
            }
            Notice(s, Manage.NoticeType.Attendance, 0);
            w.Serialize((byte)0);
            w.Serialize(Term()); // attendance term
            w.Serialize(a.attendanceCount);
            w.Serialize(a.attendanceStreak); // the streak (the client reads it before its term)
            w.Serialize(STREAK_TERM);
            w.Serialize(a.point);
            w.Serialize(a.cash);
            w.Serialize(a.mileage);
            s.Answer(w);
        }

        /// <summary>The extra check-in: the month's next day, for a day of the month logged in but not
        /// checked in, bought at its DailyGiftTBL cost in diamonds; pays that day's gift.</summary>
        static void OnDailyGift(ClientSession s, PacketRead r)
        {
            byte day = r.ReadByte();
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_DAILY_GIFT_ADD);
            string[] gift = LoggedIn(s) ? DayGift(day) : null;
            if (gift == null || day != s.account.attendanceCount + 1 || day > s.account.monthLoginCount || s.account.cash < Tables.Int(gift, 4))
            {
                w.Serialize((byte)1);
                s.Send(w);
                return;
            }
            Account a = s.account;
            a.cash -= Tables.Int(gift, 4);
            a.attendanceCount = day;
            MissionHandlers.Pay(a, Tables.Int(gift, 2), Tables.Int(gift, 3));
            w.Serialize((byte)0);
            w.Serialize(Term());
            w.Serialize(day);
            w.Serialize(a.point);
            w.Serialize(a.cash);
            w.Serialize(a.mileage);
            s.Answer(w);
        }

        static void OnMailList(ClientSession s, PacketRead r)
        {
            int page = r.ReadByte();
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_MAIL_LIST);
            if (!LoggedIn(s))
            {
                w.Serialize((byte)1);
                w.Serialize(0);
                w.Serialize((byte)0);
                w.Serialize(0);
                s.Send(w);
                return;
            }
            Account a = s.account;
            int first = Math.Max(0, page - 1) * MAIL_PAGE;
            int count = Math.Max(0, Math.Min(MAIL_PAGE, a.mails.Count - first));
            w.Serialize((byte)0);
            w.Serialize(a.mails.Count);
            w.Serialize((byte)count);
            for (int i = first; i < first + count; ++i)
            {
                Mail m = a.mails[i];
                w.Serialize(m.uid);
                w.Serialize(m.mailType);
                MailHandlers.WriteItem(w, m);
                // condition: a player card's enchant; a staff pack's staff grade (a new staff's)
                w.Serialize(MailHandlers.StaffPack(m.itemID) != null ? new Staff().grade : m.enchant);
                w.Serialize((short)Math.Max(0, 24 * 30 - (DateTime.Now - m.sent).TotalHours)); // hours left of 30 days
                w.Serialize(m.breakValue);
                w.Serialize(m.teamName);
            }
            w.Serialize(0); // piece event
            s.Send(w);
        }

        static void OnMailDelete(ClientSession s, PacketRead r)
        {
            int uid = r.ReadInt32();
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_MAIL_DELETE);
            int removed = LoggedIn(s) ? s.account.mails.RemoveAll(m => m.uid == uid) : 0;
            w.Serialize((byte)(removed > 0 ? 0 : 1));
            if (removed > 0)
            {
                w.Serialize(uid);
                s.Save();
            }
            s.Send(w);
        }
    }
}
