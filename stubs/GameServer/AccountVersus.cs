// Stand-in for the game server: the versus match tickets the account holds.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Account
    {
        /// <summary>Versus match tickets held, and when the refill under way began (a new account has
        /// no time yet and starts with full tickets).</summary>
        public int versusTickets;
        public DateTime versusTicketFrom;
        /// <summary>Versus action and simulation: the week (LobbyInfoHandlers.WeekNo) the rank points are
        /// of (0: none yet), the matches played before it, and the rank the last ended week left.</summary>
        public int[] versusWeek = new int[2], versusWeekPlays = new int[2], versusPrevRank = new int[2];
        /// <summary>Turn versus: the rival's lines in the match as the team's last play told them
        /// (the rival card's unique id to its values so far).</summary>
        public Dictionary<int, int[]> turnRivalBat = new Dictionary<int, int[]>(), turnRivalPit = new Dictionary<int, int[]>();
        /// <summary>Turn versus: the week (LobbyInfoHandlers.WeekNo) the active point and record are of (0: none
        /// yet), and that week's record (TurnVersus.WeeklyInfo.RecordType: hits, homeruns, steals, sacrifices, runs
        /// batted in, outs, strikeouts, scoreless halves pitched) summed over its half innings.</summary>
        public int turnWeek;
        public int[] turnWeekRecord = new int[8];
    }
}
