// Stand-in for the game server: the events it runs, read from Resources/server_events.txt (the
// server's own data): the lobby's event popup list, hot time, and each login event's reward.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace GameServer
{
    public static class ServerEvents
    {
        public const int TYPE_LOGIN = 0, TYPE_HOTTIME_BONUS = 2, TYPE_HOTTIME_COUNT = 3;
        /// <summary>The event popup shows the types below TYPE_POPUP_END (EventPopupData.EventType);
        /// the daily event mission is shown in the daily missions.</summary>
        public const int TYPE_POPUP_END = 9, TYPE_DAILY_MISSION = 10;
        public const byte STATE_ING = 0, STATE_COMPLETE = 1, STATE_PLANED = 2;

        public class Event
        {
            public int id, type, category, categorySub, extraValue, value, rewardItem, rewardCount;
            public DateTime start, end;
        }

        static List<Event> events;

        public static List<Event> All()
        {
            if (events == null)
            {
                List<Event> list = new List<Event>();
                string path = ServerHost.FindResource("server_events.txt");
                foreach (string line in path != null ? File.ReadAllLines(path) : new string[0])
                {
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    string[] c = line.Split('\t');
                    list.Add(new Event
                    {
                        id = int.Parse(c[0]), type = int.Parse(c[1]), category = int.Parse(c[2]), categorySub = int.Parse(c[3]),
                        extraValue = int.Parse(c[4]), value = int.Parse(c[5]), rewardItem = int.Parse(c[6]), rewardCount = int.Parse(c[7]),
                        start = DateTime.ParseExact(c[8], "yyyy-MM-dd", CultureInfo.InvariantCulture),
                        end = DateTime.ParseExact(c[9], "yyyy-MM-dd", CultureInfo.InvariantCulture).AddDays(1),
                    });
                }
                events = list;
            }
            return events;
        }

        /// <summary>The events not over yet (running or planned).</summary>
        public static List<Event> Current()
        {
            DateTime now = DateTime.Now;
            return All().FindAll(e => now < e.end);
        }

        /// <summary>The popup version: the highest id of the current events (0 with none).</summary>
        public static int Version()
        {
            int v = 0;
            foreach (Event e in Current()) v = Math.Max(v, e.id);
            return v;
        }

        public static bool IsRunning(Event e)
        {
            DateTime now = DateTime.Now;
            return e.start <= now && now < e.end;
        }

        /// <summary>Planned before its start; a login event whose reward the account has is complete.</summary>
        public static byte State(Account a, Event e)
        {
            if (!IsRunning(e)) return STATE_PLANED;
            return e.type == TYPE_LOGIN && a != null && a.eventsRewarded.Contains(e.id) ? STATE_COMPLETE : STATE_ING;
        }

        /// <summary>Seconds to the start of a planned event, else to its end.</summary>
        public static int Seconds(Event e)
        {
            DateTime now = DateTime.Now;
            return Reply.Clamp(((now < e.start ? e.start : e.end) - now).TotalSeconds);
        }
    }
}
