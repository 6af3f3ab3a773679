// Stand-in for the game server: the new and the returning user. A team is a new user for its first
// BENEFIT_DAYS days; a team logging in BENEFIT_DAYS or more after its last login is a returning user
// for as long. Meanwhile it takes one DailyNewGiftTBL gift a day and works through the
// MissionNewDailyTBL stages, one a day, each counted as the daily missions are (play, win, login).
// Each reply follows the client's reader field by field.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class NewUserHandlers
    {
        public const int BENEFIT_DAYS = 14, TERM = 0;
        public const byte NEW = 1, RETURN = 2;
        /// <summary>DailyNewGiftTBL: term, type, day, item, count. MissionNewDailyTBL: uid, term, type,
        /// stage, name, text, mission type, condition, item, count.</summary>
        const int GIFT_DAY = 2, GIFT_ITEM = 3, GIFT_COUNT = 4;
        const int STAGE = 3, STAGE_TYPE = 6, STAGE_CONDITION = 7, STAGE_ITEM = 8, STAGE_COUNT = 9;

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_DAILY_UPDATE_COMEBACK, OnGift);
            server.On(PROTOCOL_TYPE.R_COMEBACK_MISSION_REWARD, OnMissionReward);
        }

        /// <summary>The new or returning user's days begin: no gift taken, the first stage running.</summary>
        public static void Start(Account a, byte userCase)
        {
            a.benefitCase = userCase;
            a.benefitStart = a.benefitMissionDay = DateTime.Now;
            a.benefitGiftDay = DateTime.MinValue;
            a.benefitGifts = a.benefitMissionRecv = a.benefitMissionTold = 0;
            a.benefitMissionStep = (byte)(Stages(a).Count > 0 ? 1 : 0);
        }

        /// <summary>At login, before it is counted: a team back after BENEFIT_DAYS or more is a returning user.</summary>
        public static void OnLogin(Account a, DateTime now)
        {
            if (a.teamCreated && a.lastLogin > DateTime.MinValue && (now - a.lastLogin).TotalDays >= BENEFIT_DAYS)
            {
                Start(a, RETURN);
            }
        }

        static List<string[]> Gifts(Account a)
        {
            return Tables.Rows("DailyNewGiftTBL").FindAll(row => Tables.Int(row, 0) == TERM && Tables.Int(row, 1) == a.benefitCase);
        }

        static List<string[]> Stages(Account a)
        {
            return Tables.Rows("MissionNewDailyTBL").FindAll(row => Tables.Int(row, 1) == TERM && Tables.Int(row, 2) == a.benefitCase);
        }

        static DateTime End(Account a)
        {
            return a.benefitStart.AddDays(BENEFIT_DAYS);
        }

        /// <summary>New or returning while its days run and a gift or a stage's reward is left; else 0 (basic).</summary>
        public static byte UserCase(Account a)
        {
            if (a.benefitCase == 0 || DateTime.Now >= End(a))
            {
                return 0;
            }
            return a.benefitGifts < Gifts(a).Count || a.benefitMissionRecv < Stages(a).Count ? a.benefitCase : (byte)0;
        }

        /// <summary>A new day opens the next stage once the one before is rewarded.</summary>
        static void NewDay(Account a)
        {
            if (a.benefitMissionDay.Date != DateTime.Today)
            {
                a.benefitMissionDay = DateTime.Now;
                if (a.benefitMissionRecv >= a.benefitMissionStep && a.benefitMissionStep < Stages(a).Count)
                {
                    a.benefitMissionStep++;
                }
            }
        }

        /// <summary>The day's gift is not taken yet.</summary>
        public static bool GiftDue(Account a)
        {
            return UserCase(a) != 0 && a.benefitGifts < Gifts(a).Count && a.benefitGiftDay.Date != DateTime.Today;
        }

        static string[] Stage(Account a)
        {
            return Stages(a).Find(row => Tables.Int(row, STAGE) == a.benefitMissionStep);
        }

        /// <summary>The running stage's count today, as the daily missions count its type.</summary>
        public static int Cleared(Account a)
        {
            string[] stage = Stage(a);
            if (stage == null)
            {
                return 0;
            }
            int type = Tables.Int(stage, STAGE_TYPE);
            return type == MissionHandlers.LOGIN || a.missionDay.Date == DateTime.Today ? Math.Min(MissionHandlers.Progress(a, type), 255) : 0;
        }

        /// <summary>The running stage has reached its condition and its reward is not taken.</summary>
        public static bool StageDone(Account a)
        {
            NewDay(a);
            string[] stage = Stage(a);
            return UserCase(a) != 0 && stage != null && a.benefitMissionRecv < a.benefitMissionStep && Cleared(a) >= Tables.Int(stage, STAGE_CONDITION);
        }

        /// <summary>The new-user fields of the login and of the daily update: user case, term, gifts
        /// taken, stage running, its count, stages rewarded, seconds left.</summary>
        public static void Write(PacketWriter w, Account a)
        {
            NewDay(a);
            byte userCase = UserCase(a);
            w.Serialize(userCase);
            w.Serialize((byte)TERM);
            w.Serialize(a.benefitGifts);
            w.Serialize(a.benefitMissionStep);
            w.Serialize((byte)Cleared(a));
            w.Serialize(a.benefitMissionRecv);
            w.Serialize(userCase == 0 ? 0 : Clamp((End(a) - DateTime.Now).TotalSeconds));
        }

        /// <summary>Tells once a stage that its condition is reached (E_COMEBACK_MISSION_CHECK: its count).</summary>
        public static void TellStageDone(ClientSession s)
        {
            Account a = s.account;
            if (StageDone(a) && a.benefitMissionTold != a.benefitMissionStep)
            {
                a.benefitMissionTold = a.benefitMissionStep;
                s.Send(PROTOCOL_TYPE.E_COMEBACK_MISSION_CHECK, (byte)Cleared(a));
            }
        }

        /// <summary>The next day's gift of DailyNewGiftTBL, once a day: 4 when none is due.</summary>
        static void OnGift(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            if (!LoggedIn(s) || !GiftDue(a))
            {
                Fail(s, PROTOCOL_TYPE.A_DAILY_UPDATE_COMEBACK, 4);
                return;
            }
            string[] gift = Gifts(a).Find(row => Tables.Int(row, GIFT_DAY) == a.benefitGifts + 1);
            int item = gift != null ? Tables.Int(gift, GIFT_ITEM) : 0, count = gift != null ? Tables.Int(gift, GIFT_COUNT) : 0;
            a.benefitGifts++;
            a.benefitGiftDay = DateTime.Now;
            MissionHandlers.Pay(a, item, count);
            LobbyHandlers.Notice(s, Manage.NoticeType.NewDailyAttend, 0);
            s.Answer(PROTOCOL_TYPE.A_DAILY_UPDATE_COMEBACK, (byte)0, a.benefitGifts, item, count, a.point, a.cash, a.mileage);
        }

        /// <summary>The running stage's reward once its condition is reached: 1 when the stage asked is
        /// not the running one, 2 when it is not reached.</summary>
        static void OnMissionReward(ClientSession s, PacketRead r)
        {
            byte step = r.ReadByte();
            Account a = s.account;
            bool done = LoggedIn(s) && StageDone(a);
            if (!LoggedIn(s) || UserCase(a) == 0 || step != a.benefitMissionStep)
            {
                Fail(s, PROTOCOL_TYPE.A_COMEBACK_MISSION_REWARD);
                return;
            }
            if (!done)
            {
                Fail(s, PROTOCOL_TYPE.A_COMEBACK_MISSION_REWARD, 2);
                return;
            }
            string[] stage = Stage(a);
            int item = Tables.Int(stage, STAGE_ITEM), count = Tables.Int(stage, STAGE_COUNT);
            a.benefitMissionRecv = step;
            MissionHandlers.Pay(a, item, count);
            s.Answer(PROTOCOL_TYPE.A_COMEBACK_MISSION_REWARD, (byte)0, item, count, a.point, a.cash, a.mileage);
        }
    }
}
