// Stand-in for the game server: daily missions (MissionDailyTBL: play, win, login), achievements
// and step missions. Progress is counted by the match handlers through Missions.Count.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class MissionHandlers
    {
        /// <summary>Daily mission types of MissionDailyTBL's type column.</summary>
        public const int PLAY = 1, WIN = 2, LOGIN = 3;
        const int COL_UID = 0, COL_TYPE = 3, COL_CONDITION = 4, COL_ITEM = 5, COL_COUNT = 6;

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_DAILY_MISSION_INFO, OnDailyInfo);
            server.On(PROTOCOL_TYPE.R_DAILY_MISSION_REWARD, OnDailyReward);
            server.On(PROTOCOL_TYPE.R_ACHIEVEMENT_INFO, OnAchievementInfo);
            server.On(PROTOCOL_TYPE.R_ACHIEVEMENT_REWARD, OnAchievementReward);
            server.On(PROTOCOL_TYPE.R_STEP_MISSION_INFO, (s, r) => StepMissionAnswer(s, PROTOCOL_TYPE.A_STEP_MISSION_INFO));
            server.On(PROTOCOL_TYPE.R_STEP_MISSION_START, OnStepMissionStart);
            server.On(PROTOCOL_TYPE.R_STEP_MISSION_REWARD, (s, r) => { r.ReadInt32(); Fail(s, PROTOCOL_TYPE.A_STEP_MISSION_REWARD); });
            server.On(PROTOCOL_TYPE.R_STEP_MISSION_FINISH, (s, r) => Fail(s, PROTOCOL_TYPE.A_STEP_MISSION_FINISH));
            server.On(PROTOCOL_TYPE.R_MISSION_LOBBY_INFO, OnLobbyInfo);
        }

        /// <summary>Starts the day's counting over on the first request of a new day.</summary>
        static void NewDay(Account a)
        {
            if (a.missionDay.Date != DateTime.Now.Date)
            {
                a.missionDay = DateTime.Now;
                a.missionCount.Clear();
                a.missionRewarded.Clear();
            }
        }

        /// <summary>Counts n more of a daily mission type (play, win).</summary>
        public static void Count(Account a, int type, int n)
        {
            NewDay(a);
            int v;
            a.missionCount.TryGetValue(type, out v);
            a.missionCount[type] = v + n;
        }

        static int Progress(Account a, int type)
        {
            if (type == LOGIN)
            {
                return 1;
            }
            int v;
            a.missionCount.TryGetValue(type, out v);
            return v;
        }

        /// <summary>0 counting, 1 reached, 2 reward taken.</summary>
        static byte State(Account a, string[] row)
        {
            int uid = Tables.Int(row, COL_UID);
            if (a.missionRewarded.Contains(uid))
            {
                return 2;
            }
            return (byte)(Progress(a, Tables.Int(row, COL_TYPE)) >= Tables.Int(row, COL_CONDITION) ? 1 : 0);
        }

        /// <summary>The mission lobby: daily missions in all and reached or taken, achievements reached,
        /// then the seconds to the weekly rank's end (next Monday).</summary>
        static void OnLobbyInfo(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s))
            {
                return;
            }
            Account a = s.account;
            NewDay(a);
            List<string[]> rows = Tables.Rows("MissionDailyTBL");
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_MISSION_LOBBY_INFO);
            w.Serialize((short)rows.Count);
            w.Serialize((short)rows.FindAll(row => State(a, row) != 0).Count);
            w.Serialize((short)0); // no achievement row is reached in the stand-in's tables
            int days = ((int)DayOfWeek.Monday - (int)DateTime.Today.DayOfWeek + 7) % 7;
            w.Serialize(Clamp((DateTime.Today.AddDays(days == 0 ? 7 : days) - DateTime.Now).TotalSeconds));
            s.Send(w);
        }

        static void OnDailyInfo(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s))
            {
                return;
            }
            Account a = s.account;
            NewDay(a);
            List<string[]> rows = Tables.Rows("MissionDailyTBL");
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_DAILY_MISSION_INFO);
            w.Serialize((byte)0);
            w.Serialize((byte)rows.Count);
            foreach (string[] row in rows)
            {
                w.Serialize(Tables.Int(row, COL_UID));
                w.Serialize((byte)Math.Min(255, Progress(a, Tables.Int(row, COL_TYPE))));
                w.Serialize(State(a, row));
            }
            w.Serialize((byte)0); // no event mission
            w.Serialize((byte)a.missionRewarded.Count);
            w.Serialize((byte)0);
            w.Serialize(0);
            w.Serialize(Clamp((DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds));
            s.Send(w);
        }

        static void Pay(Account a, int itemID, int count)
        {
            if (itemID == ShopHandlers.ITEM_GOLD) a.point += count;
            else if (itemID == ShopHandlers.ITEM_CASH) a.cash += count;
            else if (itemID == ShopHandlers.ITEM_MILEAGE) a.mileage += count;
            else MailHandlers.Send(a, ShopHandlers.MAIL_SHOP, itemID, count, "");
        }

        /// <summary>Pays the reward of each reached mission once.</summary>
        static void OnDailyReward(ClientSession s, PacketRead r)
        {
            int count = r.ReadByte();
            List<int> ids = new List<int>();
            for (int i = 0; i < count; ++i)
            {
                ids.Add(r.ReadInt32());
            }
            if (!LoggedIn(s))
            {
                Fail(s, PROTOCOL_TYPE.A_DAILY_MISSION_REWARD);
                return;
            }
            Account a = s.account;
            NewDay(a);
            List<string[]> done = Tables.Rows("MissionDailyTBL").FindAll(row => ids.Contains(Tables.Int(row, COL_UID)) && State(a, row) == 1);
            if (done.Count == 0)
            {
                Fail(s, PROTOCOL_TYPE.A_DAILY_MISSION_REWARD, 2);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_DAILY_MISSION_REWARD);
            w.Serialize((byte)0);
            w.Serialize((byte)done.Count);
            foreach (string[] row in done)
            {
                a.missionRewarded.Add(Tables.Int(row, COL_UID));
                w.Serialize(Tables.Int(row, COL_UID));
            }
            w.Serialize((byte)done.Count);
            foreach (string[] row in done)
            {
                Pay(a, Tables.Int(row, COL_ITEM), Tables.Int(row, COL_COUNT));
                w.Serialize(Tables.Int(row, COL_ITEM));
                w.Serialize(Tables.Int(row, COL_COUNT));
            }
            w.Serialize((byte)0);
            w.Serialize((byte)0);
            w.Serialize(a.point);
            w.Serialize(a.cash);
            w.Serialize(a.mileage);
            s.Send(w);
            s.Save();
        }

        /// <summary>Achievements of MissionAchievementTBL with the account's count for each.</summary>
        static void OnAchievementInfo(ClientSession s, PacketRead r)
        {
            List<string[]> rows = Tables.Rows("MissionAchievementTBL");
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_ACHIEVEMENT_INFO);
            w.Serialize((byte)rows.Count);
            foreach (string[] row in rows)
            {
                int uid = Tables.Int(row, 0);
                int v = 0;
                if (s.account != null)
                {
                    s.account.missionCount.TryGetValue(-uid, out v);
                }
                w.Serialize(uid);
                w.Serialize(v);
                w.Serialize((byte)(s.account != null && s.account.missionRewarded.Contains(-uid) ? 1 : 0));
            }
            s.Send(w);
        }

        /// <summary>No achievement row is reached in the stand-in's tables: the reward is refused.</summary>
        static void OnAchievementReward(ClientSession s, PacketRead r)
        {
            int count = r.ReadByte();
            for (int i = 0; i < count; ++i)
            {
                r.ReadInt32();
                r.ReadByte();
            }
            Fail(s, PROTOCOL_TYPE.A_ACHIEVEMENT_REWARD);
        }

        /// <summary>Step missions come from StepMissionTBL; with no row, none runs (result 1).</summary>
        static void StepMissionAnswer(ClientSession s, PROTOCOL_TYPE answer)
        {
            Account a = s.account;
            if (a == null || !a.stepMissionRunning || a.stepMission == 0)
            {
                Fail(s, answer);
                return;
            }
            PacketWriter w = s.Packet(answer);
            w.Serialize((byte)0);
            w.Serialize(a.stepMission);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize((byte)0);
            w.Serialize((byte)0);
            w.Serialize((byte)0);
            w.Serialize(0);
            w.Serialize(0);
            s.Send(w);
        }

        static void OnStepMissionStart(ClientSession s, PacketRead r)
        {
            int id = r.ReadInt32();
            r.ReadByte();
            Account a = s.account;
            bool known = Tables.Rows("StepMissionTBL").Exists(row => Tables.Int(row, 0) == id);
            if (!LoggedIn(s) || !known || a.stepMissionRunning)
            {
                Fail(s, PROTOCOL_TYPE.A_STEP_MISSION_START);
                return;
            }
            a.stepMission = id;
            a.stepMissionRunning = true;
            StepMissionAnswer(s, PROTOCOL_TYPE.A_STEP_MISSION_START);
            s.Save();
        }
    }
}
