// Stand-in for the game server: daily missions (MissionDailyTBL: play, win, login), achievements
// (MissionAchievementTBL) and step missions (StepMissionTBL, step types as the daily ones).
// Progress is counted by the match handlers through MissionHandlers.Count.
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
            server.On(PROTOCOL_TYPE.R_STEP_MISSION_REWARD, OnStepMissionReward);
            server.On(PROTOCOL_TYPE.R_STEP_MISSION_FINISH, OnStepMissionFinish);
            server.On(PROTOCOL_TYPE.R_MISSION_LOBBY_INFO, OnLobbyInfo);
            server.On(PROTOCOL_TYPE.R_DAILY_MISSION_EVENT_REWARD, OnEventMissionReward);
            NewUserHandlers.Register(server);
        }

        /// <summary>The daily missions reached and not taken, and the achievements whose next level is
        /// reached (the lobby's notice counts).</summary>
        public static int RewardsWaiting(Account a, out int achievements)
        {
            NewDay(a);
            achievements = Tables.Rows("MissionAchievementTBL").FindAll(row => NextLevelReached(a, row)).Count;
            return Tables.Rows("MissionDailyTBL").FindAll(row => State(a, row) == 1).Count;
        }

        /// <summary>The daily event mission of Resources/server_events.txt running today, while its
        /// reward is not taken: the daily missions to take (value) and its reward.</summary>
        static ServerEvents.Event EventMission(Account a)
        {
            return a.eventMissionDay.Date == DateTime.Today ? null
                : ServerEvents.All().Find(e => e.type == ServerEvents.TYPE_DAILY_MISSION && ServerEvents.IsRunning(e));
        }

        /// <summary>The event mission's reward once the day's daily missions taken reach its count: 1
        /// when none runs (or it is taken), 2 when the count is not reached.</summary>
        static void OnEventMissionReward(ClientSession s, PacketRead r)
        {
            ServerEvents.Event e = LoggedIn(s) ? EventMission(s.account) : null;
            if (e == null)
            {
                Fail(s, PROTOCOL_TYPE.A_DAILY_MISSION_EVENT_REWARD);
                return;
            }
            Account a = s.account;
            NewDay(a);
            if (a.missionRewarded.Count < e.value)
            {
                Fail(s, PROTOCOL_TYPE.A_DAILY_MISSION_EVENT_REWARD, 2);
                return;
            }
            a.eventMissionDay = DateTime.Now;
            Pay(a, e.rewardItem, e.rewardCount);
            s.Answer(PROTOCOL_TYPE.A_DAILY_MISSION_EVENT_REWARD, (byte)0, e.rewardItem, e.rewardCount, a.point, a.cash, a.mileage);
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

        /// <summary>Counts n more of a daily mission type (play, win), and of the running step mission's step.</summary>
        public static void Count(Account a, int type, int n)
        {
            NewDay(a);
            int v;
            a.missionCount.TryGetValue(type, out v);
            a.missionCount[type] = v + n;
            CountStep(a, type, n);
            a.ClubMissionNewDay();
            if (type == PLAY) a.clubWeekGames += n;
        }

        /// <summary>The achievement's next level is reached (its progress meets that level's condition).</summary>
        static bool NextLevelReached(Account a, string[] row)
        {
            int level = AchievementLevel(a, Tables.Int(row, 0));
            return level < ACH_LEVELS && AchievementProgress(a, Tables.Int(row, ACH_TYPE)) >= Tables.Int(row, ACH_CONDITION + level);
        }

        /// <summary>The day's count of a daily mission type (a login counts once it is made).</summary>
        public static int Progress(Account a, int type)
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

        /// <summary>The mission lobby: daily missions taken, achievement levels cleared,
        /// collections rewarded, then the seconds to the weekly rank's end (next Monday).</summary>
        static void OnLobbyInfo(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s))
            {
                return;
            }
            Account a = s.account;
            NewDay(a);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_MISSION_LOBBY_INFO);
            w.Serialize((short)Tables.Rows("MissionDailyTBL").FindAll(row => State(a, row) == 2).Count);
            int levels = 0;
            foreach (int level in a.achievements.Values)
            {
                levels += level;
            }
            w.Serialize((short)levels);
            w.Serialize((short)a.collections.Count); // collections rewarded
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
            // the event mission: running, the daily missions it needs, those taken, its reward
            ServerEvents.Event e = EventMission(a);
            w.Serialize((byte)(e != null ? 1 : 0));
            w.Serialize((byte)(e != null ? e.value : 0));
            w.Serialize((byte)Math.Min(a.missionRewarded.Count, e != null ? e.value : 0));
            w.Serialize(e != null ? e.rewardItem : 0);
            w.Serialize(e != null ? e.rewardCount : 0);
            s.Send(w);
        }

        internal static void Pay(Account a, int itemID, int count)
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
            ServerEvents.Event e = EventMission(a); // the event mission: running, the daily missions taken toward it
            w.Serialize((byte)(e != null ? 1 : 0));
            w.Serialize((byte)Math.Min(a.missionRewarded.Count, e != null ? e.value : 0));
            w.Serialize(a.point);
            w.Serialize(a.cash);
            w.Serialize(a.mileage);
            s.Answer(w);
        }

        /// <summary>An achievement's count by MissionAchievementTBL type: 1 wins, 2 home runs (best
        /// homerun run), 3 strikeouts of the team's pitchers (their lines), 4 games, 5 days logged in.</summary>
        static int AchievementProgress(Account a, int type)
        {
            int wins = 0, games = 0, strikeOuts = 0;
            foreach (Card c in a.cards) strikeOuts += a.LineOf(true, c.uniqueID)[(int)PitcherRecord.Type.PStrikeOut];
            foreach (KeyValuePair<string, int[]> rec in a.records)
            {
                if (rec.Key == "homerun")
                {
                    continue;
                }
                wins += rec.Value[0];
                games += rec.Value[0] + rec.Value[1] + rec.Value[2];
            }
            int[] homerun;
            switch (type)
            {
                case 1: return wins;
                case 2: return a.records.TryGetValue("homerun", out homerun) ? homerun[0] : 0;
                case 3: return strikeOuts;
                case 4: return games;
                case 5: return a.totalLoginCount;
                default: return 0;
            }
        }

        static int AchievementLevel(Account a, int uid)
        {
            int level;
            a.achievements.TryGetValue(uid, out level);
            return level;
        }

        /// <summary>Achievements of MissionAchievementTBL: uid, the account's count, levels cleared.</summary>
        static void OnAchievementInfo(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s))
            {
                return;
            }
            List<string[]> rows = Tables.Rows("MissionAchievementTBL");
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_ACHIEVEMENT_INFO);
            w.Serialize((byte)rows.Count);
            foreach (string[] row in rows)
            {
                int uid = Tables.Int(row, 0);
                w.Serialize(uid);
                w.Serialize(AchievementProgress(s.account, Tables.Int(row, ACH_TYPE)));
                w.Serialize((byte)AchievementLevel(s.account, uid));
            }
            s.Send(w);
        }

        /// <summary>MissionAchievementTBL columns: type, the five conditions, then item and count per level.</summary>
        const int ACH_TYPE = 6, ACH_CONDITION = 8, ACH_REWARD = 13, ACH_LEVELS = 5;

        /// <summary>Clears the level each entry works on when its count reaches the level's condition
        /// (an entry repeated claims the next level), pays its reward and answers each level cleared.</summary>
        static void OnAchievementReward(ClientSession s, PacketRead r)
        {
            int count = r.ReadByte();
            List<int> uids = new List<int>();
            for (int i = 0; i < count; ++i)
            {
                uids.Add(r.ReadInt32());
                r.ReadByte();
            }
            if (!LoggedIn(s))
            {
                Fail(s, PROTOCOL_TYPE.A_ACHIEVEMENT_REWARD);
                return;
            }
            Account a = s.account;
            List<int[]> cleared = new List<int[]>();
            foreach (int uid in uids)
            {
                string[] row = Tables.Row("MissionAchievementTBL", uid);
                if (row == null)
                {
                    Fail(s, PROTOCOL_TYPE.A_ACHIEVEMENT_REWARD, 2);
                    return;
                }
                int level = AchievementLevel(a, uid);
                if (!NextLevelReached(a, row))
                {
                    continue;
                }
                a.achievements[uid] = level + 1;
                Pay(a, Tables.Int(row, ACH_REWARD + 2 * level), Tables.Int(row, ACH_REWARD + 2 * level + 1));
                cleared.Add(new int[] { uid, level });
            }
            if (cleared.Count == 0)
            {
                Fail(s, PROTOCOL_TYPE.A_ACHIEVEMENT_REWARD);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_ACHIEVEMENT_REWARD);
            w.Serialize((byte)0);
            w.Serialize((byte)cleared.Count);
            foreach (int[] c in cleared)
            {
                w.Serialize(c[0]);
                w.Serialize((byte)c[1]); // the level just cleared
            }
            w.Serialize((byte)0); // no forced completion
            w.Serialize(a.point);
            w.Serialize(a.cash);
            w.Serialize(a.mileage);
            s.Answer(w);
        }

        /// <summary>StepMissionTBL columns: mission, step, type, clear count, reward item and count, the card's enchant and level, cool time.</summary>
        const int STEP_ID = 1, STEP_TYPE = 2, STEP_CLEAR = 5, STEP_ITEM = 6, STEP_COUNT = 7, STEP_ENCHANT = 8, STEP_LEVEL = 9, STEP_COOLTIME = 14;

        static List<string[]> Steps(int mission)
        {
            return Tables.Rows("StepMissionTBL").FindAll(row => Tables.Int(row, 0) == mission);
        }

        /// <summary>The count that clears steps 1..step (the table's running total).</summary>
        static int StepSum(List<string[]> steps, int step)
        {
            int sum = 0;
            foreach (string[] row in steps)
            {
                if (Tables.Int(row, STEP_ID) <= step) sum += Tables.Int(row, STEP_CLEAR);
            }
            return sum;
        }

        /// <summary>The step the count works on: the first whose running total is above it (0 when all are reached).</summary>
        static string[] CurrentStep(Account a)
        {
            List<string[]> steps = Steps(a.stepMission);
            return steps.Find(row => StepSum(steps, Tables.Int(row, STEP_ID)) > a.stepMissionCount);
        }

        /// <summary>Counts n events of a type toward the running step mission while its current step is of that type.</summary>
        static void CountStep(Account a, int type, int n)
        {
            string[] step;
            while (n-- > 0 && a.stepMissionRunning && (step = CurrentStep(a)) != null && Tables.Int(step, STEP_TYPE) == type)
            {
                a.stepMissionCount++;
            }
        }

        /// <summary>The login of the day counts once toward a login step.</summary>
        static void CountStepLogin(Account a)
        {
            if (a.stepMissionRunning && a.stepMissionLoginDay.Date != DateTime.Today)
            {
                a.stepMissionLoginDay = DateTime.Today;
                CountStep(a, LOGIN, 1);
            }
        }

        /// <summary>The step mission offered to a team at login: its own, else the first of
        /// StepMissionDefineTBL that any user may start (user type 0, start enabled) and the team has not finished.</summary>
        public static int OfferedStepMission(Account a)
        {
            if (a.stepMission == 0)
            {
                string[] row = Tables.Rows("StepMissionDefineTBL").Find(x => Tables.Int(x, 1) == 0 && Tables.Int(x, 9) == 1 && !a.stepMissionsFinished.Contains(Tables.Int(x, 0)));
                a.stepMission = row == null ? 0 : Tables.Int(row, 0);
            }
            return a.stepMission;
        }

        /// <summary>The running step mission: id, player, skill, count, steps rewarded, shown, new flag,
        /// seconds to the next reward and to the end; result 1 when none runs.</summary>
        static void StepMissionAnswer(ClientSession s, PROTOCOL_TYPE answer)
        {
            Account a = s.account;
            if (a == null || !a.stepMissionRunning || a.stepMission == 0)
            {
                Fail(s, answer);
                return;
            }
            CountStepLogin(a);
            PacketWriter w = s.Packet(answer);
            w.Serialize((byte)0);
            w.Serialize(a.stepMission);
            w.Serialize(a.stepMissionPlayer);
            w.Serialize(a.stepMissionSkill);
            w.Serialize(a.stepMissionCount);
            w.Serialize((byte)a.stepMissionRecv);
            w.Serialize((byte)a.stepMissionRecv);
            w.Serialize((byte)0);
            w.Serialize(Clamp((a.stepMissionNext - DateTime.Now).TotalSeconds));
            w.Serialize(Clamp((a.stepMissionEnd - DateTime.Now).TotalSeconds));
            s.Answer(w);
        }

        /// <summary>Starts the offered step mission with the player of StepMissionPlayerListTBL at the chosen order.</summary>
        static void OnStepMissionStart(ClientSession s, PacketRead r)
        {
            int id = r.ReadInt32();
            int order = r.ReadByte();
            Account a = s.account;
            string[] define = Tables.Row("StepMissionDefineTBL", id);
            string[] player = Tables.Rows("StepMissionPlayerListTBL").Find(row => Tables.Int(row, 0) == id && Tables.Int(row, 1) == order);
            if (!LoggedIn(s) || define == null || a.stepMissionRunning || id != OfferedStepMission(a))
            {
                Fail(s, PROTOCOL_TYPE.A_STEP_MISSION_START, 2);
                return;
            }
            if (player == null)
            {
                Fail(s, PROTOCOL_TYPE.A_STEP_MISSION_START, 1);
                return;
            }
            a.stepMissionRunning = true;
            a.stepMissionPlayer = Tables.Int(player, 2);
            a.stepMissionSkill = Tables.Int(player, 3);
            a.stepMissionCount = a.stepMissionRecv = 0;
            a.stepMissionNext = DateTime.Now;
            a.stepMissionEnd = DateTime.Now.AddDays(Tables.Int(define, 4));
            a.stepMissionLoginDay = DateTime.MinValue;
            StepMissionAnswer(s, PROTOCOL_TYPE.A_STEP_MISSION_START);
        }

        /// <summary>Pays the next step once the count reaches its running total and its cool time
        /// is over: 1 the step is not the next one (or the mission ended), 2 not reached yet.</summary>
        static void OnStepMissionReward(ClientSession s, PacketRead r)
        {
            int step = r.ReadInt32();
            Account a = s.account;
            if (!LoggedIn(s) || !a.stepMissionRunning || step != a.stepMissionRecv + 1 || DateTime.Now >= a.stepMissionEnd)
            {
                Fail(s, PROTOCOL_TYPE.A_STEP_MISSION_REWARD, 1);
                return;
            }
            List<string[]> steps = Steps(a.stepMission);
            string[] row = steps.Find(x => Tables.Int(x, STEP_ID) == step);
            if (row == null)
            {
                Fail(s, PROTOCOL_TYPE.A_STEP_MISSION_REWARD, 1);
                return;
            }
            if (a.stepMissionCount < StepSum(steps, step) || DateTime.Now < a.stepMissionNext)
            {
                Fail(s, PROTOCOL_TYPE.A_STEP_MISSION_REWARD, 2);
                return;
            }
            a.stepMissionRecv = step;
            a.stepMissionNext = DateTime.Now.AddSeconds(Tables.Int(row, STEP_COOLTIME));
            Pay(a, Tables.Int(row, STEP_ITEM), Tables.Int(row, STEP_COUNT));
            s.Answer(PROTOCOL_TYPE.A_STEP_MISSION_REWARD, (byte)0, (byte)a.stepMissionRecv, Clamp((a.stepMissionNext - DateTime.Now).TotalSeconds), a.point, a.cash, a.mileage);
        }

        /// <summary>Ends the running step mission once every step is rewarded: the team gets its player
        /// card grown to the last step's enchant and level. 1 when none runs, 2 when a step is left.</summary>
        static void OnStepMissionFinish(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            if (!LoggedIn(s) || !a.stepMissionRunning)
            {
                Fail(s, PROTOCOL_TYPE.A_STEP_MISSION_FINISH, 1);
                return;
            }
            List<string[]> steps = Steps(a.stepMission);
            string[] last = steps.Find(x => Tables.Int(x, STEP_ID) == a.stepMissionRecv);
            if (last == null || steps.Exists(x => Tables.Int(x, STEP_ID) > a.stepMissionRecv))
            {
                Fail(s, PROTOCOL_TYPE.A_STEP_MISSION_FINISH, 2);
                return;
            }
            Card card = a.AddCard(a.stepMissionPlayer);
            card.skillUID = a.stepMissionSkill;
            card.enchant = (byte)Math.Max(1, Tables.Int(last, STEP_ENCHANT));
            int level = Tables.Int(last, STEP_LEVEL);
            a.stepMissionRunning = false;
            a.stepMissionsFinished.Add(a.stepMission);
            a.stepMission = 0;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_STEP_MISSION_FINISH);
            w.Serialize((byte)0);
            w.Serialize(card.uniqueID);
            w.Serialize(card.playerID);
            w.Serialize((byte)level);
            w.Serialize(card.recharter);
            w.Serialize(card.skillUID);
            w.Serialize(card.price);
            w.Serialize((byte)0); // not rented
            w.Serialize(card.trainingExp);
            w.Serialize(card.trainingPoint);
            w.Serialize((byte)0); // no equipment
            s.Answer(w);
        }
    }
}
