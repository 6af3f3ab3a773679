// Stand-in for the game server: what an account keeps of its club missions (and of the step missions it finished).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Account
    {
        /// <summary>The day and the week (its Monday) the club mission flags and counts are of.</summary>
        public DateTime clubMissionDay, clubMissionWeek;
        /// <summary>The club missions whose reward the team took that day (daily) and that week (weekly).</summary>
        public List<int> clubDailyTaken = new List<int>(), clubWeeklyTaken = new List<int>();
        /// <summary>Games the team played that week (MissionHandlers.Count).</summary>
        public int clubWeekGames;
        /// <summary>The step missions the team finished (MissionHandlers): not offered again.</summary>
        public List<int> stepMissionsFinished = new List<int>();

        /// <summary>Starts the day's and the week's club mission flags and counts anew.</summary>
        public void ClubMissionNewDay()
        {
            DateTime today = DateTime.Today;
            DateTime monday = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
            if (clubMissionDay != today) { clubMissionDay = today; clubDailyTaken.Clear(); }
            if (clubMissionWeek != monday) { clubMissionWeek = monday; clubWeeklyTaken.Clear(); clubWeekGames = 0; }
        }
    }
}
